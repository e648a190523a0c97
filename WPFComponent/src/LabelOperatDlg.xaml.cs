/*
 * Edits or deletes one RecordLabel in a modal dialog. The constructor copies the record's
 * description into the Description property and its time into _labelTime. The caller supplies
 * DoModifyLabel and DoDeleteLabel callbacks, which receive the label ID and report success as 0.
 * The modify checkbox works as a toggle: checking it starts editing, and unchecking it commits
 * through the modify callback. A successful delete sets DialogResult to true. A non-zero OwnerHwnd
 * is passed to Utility.EnableWindow with 0 on load and 1 on close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using WPFComponent.Common;
using WPFComponent.VideoTimeBarData;



namespace WPFComponent
{
    /// <summary>
    /// LabelOperatDlg.xaml 的交互逻辑
    /// </summary>
    public partial class LabelOperatDlg : Window
    {
        #region 私有变量
        private const int SUCCESSED = 0;

        private const string STR_MODIFY = "StrModify";
        private const string STR_OK = "StrOK";

        private System.DateTime _labelTime = System.DateTime.Now;
        private System.Func<long, string, int> _doModifyLabel = null;
        private System.Func<long, int> _doDeleteLabel = null;
        private IntPtr _ownerHwnd = IntPtr.Zero;
        private RecordLabel _recordLabel = null;
        #endregion

        public LabelOperatDlg(RecordLabel recordLabel)
        {
            _recordLabel = recordLabel;
            // Edits change Description only; _recordLabel.Description is updated only after the
            // modify callback reports success.
            Description = recordLabel.Description;
            _labelTime = recordLabel.Time;
            InitializeComponent();
            GlobalInfo.SetCurrentLanguage(Resources);
        }

        #region 依赖项
        /// <summary>
        /// Defaults to an empty string, which chkModify_Click rejects when committing.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
        DependencyProperty.Register("Description", typeof(string), typeof(LabelOperatDlg), new PropertyMetadata(string.Empty));

        public string Description
        {
            set { SetValue(DescriptionProperty, value); }
            get { return (string)GetValue(DescriptionProperty); }
        }

        public System.DateTime LabelTime
        {
            set { _labelTime = value; }
            get { return _labelTime; }
        }

        /// <summary>
        /// Receives the label ID and the new description; 0 (SUCCESSED) counts as success, and any
        /// other value keeps the checkbox in edit mode.
        /// </summary>
        public System.Func<long, string, int> DoModifyLabel
        {
            set { _doModifyLabel = value; }
        }

        /// <summary>
        /// Receives the label ID and returns 0 on success; chkDelete_Click calls it directly, so it
        /// must be assigned before the delete control can be clicked.
        /// </summary>
        public System.Func<long, int> DoDeleteLabel
        {
            set { _doDeleteLabel = value; }
        }

        public IntPtr OwnerHwnd
        {
            set { _ownerHwnd = value; }
            get { return _ownerHwnd; }
        }

        #endregion

        //关闭按钮
        private void PicButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        //拖动标签对话框
        private void NineImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Element_MouseEnter(object sender, MouseEventArgs e)
        {
            // Only CheckBox senders get the hover brush; other senders are ignored.
            if (sender is CheckBox)
            {
                CheckBox tmpCheckBox = sender as CheckBox;
                tmpCheckBox.Foreground = Resources["HotTextBrush"] as SolidColorBrush;
            }

        }

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private	 void Element_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if (sender is System.Windows.Controls.CheckBox)
			{
				System.Windows.Controls.CheckBox tmpCheckBox = sender as System.Windows.Controls.CheckBox;
				tmpCheckBox.Foreground = Resources["NormalTextBrush"] as System.Windows.Media.SolidColorBrush;
				
			}	
		}

        /// <summary>
        /// 点击修改按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkModify_Click(object sender, RoutedEventArgs e)
        {
            CheckBox tmpCheckBox = sender as CheckBox;

            // A checked box means editing has started: the caption becomes the localized OK text,
            // and the next click, which unchecks the box, commits the change.
            if (tmpCheckBox.IsChecked == true)
            {
                string strOK = GlobalInfo.GetControlText(STR_OK);
                tmpCheckBox.Content = strOK;
            }
            else
            {
                // When the description is empty, the box is checked again so editing continues,
                // and a message tells the user that a description is required.
                if (!string.IsNullOrEmpty(Description))
                {
                    //标签描述不为空则修改
                    if (null != _doModifyLabel)
                    {
                        int iResult = _doModifyLabel(_recordLabel.ID, Description);
                        // On success the caption returns to the localized Modify text and the
                        // record is updated to the saved text; on failure the box is checked again
                        // so the user can retry.
                        if (SUCCESSED == iResult)
                        {
                            string strModify = GlobalInfo.GetControlText(STR_MODIFY);
                            tmpCheckBox.Content = strModify;
                            _recordLabel.Description = Description;
                        }
                        else
                        {
                            tmpCheckBox.IsChecked = true;
                        }

                    }
                }
                else
                {
                    tmpCheckBox.IsChecked = true;
                    MsgBoxUtility.ShowLableDesNotNull(this);
                }


            }
        }

        /// <summary>
        /// 点击删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkDelete_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true closes the dialog and makes ShowDialog return true,
            // which is allowed only on a window opened with ShowDialog; a non-zero result leaves
            // the dialog open.
            int iResult = _doDeleteLabel(_recordLabel.ID);
            if (SUCCESSED == iResult)
            {
                DialogResult = true;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Works as in the message box: 0 on load and 1 on close, and only when a native handle
            // was supplied.
            if (_ownerHwnd != IntPtr.Zero)
            {
                Utility.EnableWindow(_ownerHwnd, 0);
            }
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            if (_ownerHwnd != IntPtr.Zero)
            {
                Utility.EnableWindow(_ownerHwnd, 1);
            }
        }

    }
}
