/*
 * Declares callback signatures for tree view, button, checkbox and menu clicks, filtering,
 * downloads, labels, record locks, sync and search. Most carry an int tag or a record or label ID.
 * Those returning int or long hand a result from the subscriber back to the raiser; when several
 * handlers are attached, only the last one's return value reaches it.
 */
using System;
using System.Windows;
using WPFComponent.Model;

namespace WPFComponent.Common

{
    public delegate void TreeViewMouseEventHandler(object sender, int tag);
    public delegate void NodeCollapseHandler(object sender, int tag);
    public delegate void NodeExpanderHandler(object sender, int tag);
    public delegate void DoDownloadHandler(object sender, DateTime startTime, DateTime endTime);
    public delegate int ModifyLabelHandler(object sender, long labelId, string discription);
    public delegate long CreateLabelHandler(object sender, DateTime labelTime, string description, int labelType);
    public delegate int DeleteLabelHandler(object sender, long labelId);
    public delegate void ButtonClickHandler(object sender, int tag, string btnName);
    public delegate void FilterTypeChangedHandler(object sender, int checkedTypesSum);
    public delegate void CheckBoxClickHandler(object sender, int tag, string chkName);
    public delegate void MenuitemClickHandler(object sender, int tag, string miHeader);
    public delegate long UnlockRecordHandler(object sender, long lockId);
    public delegate long LockRecordHandler(object sender,DateTime startTime, DateTime endTime);
    public delegate void SyncChangeHandler(object sender, bool isSync);
    public delegate int AddLabelClickHandler(object sender, long recordId);
    public delegate long PreUnlockHandler(object sender, long lockId);
    public delegate long PreLockHandler(object sender, long recordId);
    public delegate int LabelClickHandler(object sender, long recordId);
    /// <summary>
    /// Both DateTime parameters are ref, so a handler can adjust the range in place and return
    /// whether it holds; GetTimesHandler repeats this shape.
    /// </summary>
    public delegate bool CheckTimesHandler(object sender, ref DateTime startTime, ref DateTime endTime);
    public delegate bool GetTimesHandler(object sender, ref DateTime startTime, ref DateTime endTime);
    public delegate void TreeViewDragingHandler(object sender);
    public delegate bool CheckDateTimeHandler(DateTime dateTime);
    /// <summary>
    /// Takes sender plus an args object, while DoSearchRecordHandler below takes only the search
    /// time.
    /// </summary>
    public delegate void DoSearchRecordEventHandler(object sender, DoSearchRecordEventArgs e);
    public delegate void DoSearchRecordHandler(DateTime searchTime);

    public delegate void ListBoxMouseEventHandler(int picId);
}
