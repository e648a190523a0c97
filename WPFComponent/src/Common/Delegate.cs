/*
 * Declares callback signatures for segment count and time changes, segment playback requests and
 * segment window updates, where segments travel as an observable SegmentInfo collection.
 */
using System;
using System.Collections.ObjectModel;
using WPFComponent.Model;

namespace WPFComponent.Common
{
    public delegate void SegmentCountChange(object sender, int count);

    public delegate void TimeChange(object sender, DateTime time);

    public delegate void DoSegmentPlayHandler(object sender, ObservableCollection<SegmentInfo> ocSegmentInfo, bool isCancel);
    /// <summary>
    /// The ref errorCode and errorDescription let the subscriber write a failure result back to the
    /// caller.
    /// </summary>
    public delegate void UpdateSegmentWndHandle(object sender,
                                              DateTime startTime, DateTime endTime,
                                              ObservableCollection<SegmentInfo> ocSegmentInfo, ref int errorCode, ref string errorDescription);
}
