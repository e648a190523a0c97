/*
 * Tracks drag state for one tree view from its mouse handlers. OnMouseDown records the start point
 * and whether the left button went down. OnMouseMove calls DraggingHandler once, when the pointer
 * has moved far enough with the button still held. OnMouseUp and OnMouseLeave reset the state. The
 * caller must hook all four handlers to the same tree view; without OnMouseDown, no drag is ever
 * reported.
 */
using System.Windows;
using System.Windows.Input;
using WPFComponent.Common;

namespace WPFComponent
{
    /// <summary>
    /// TreeView 的拖动判断：左键按下后移动超过系统拖动距离即开始拖动，通知一次 DraggingHandler
    /// </summary>
    public class TreeViewDragCtrl
    {
        private TreeView _treeView = null;
        private Point _startPoint;
        private bool _isMouseDown = false;
        private bool _isDragging = false;

        public TreeViewDragCtrl(TreeView treeView)
        {
            _treeView = treeView;
        }

        public TreeViewDragingHandler DraggingHandler { get; set; }

        public void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A right or middle press clears the flag, which cancels any pending left-button drag.
            _isMouseDown = (e.ChangedButton == MouseButton.Left);
            _isDragging = false;
            _startPoint = e.GetPosition(_treeView);
        }

        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            // _isDragging blocks repeat notifications for the rest of a press. The LeftButton
            // check covers a release that OnMouseUp did not see.
            if (!_isMouseDown || _isDragging || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Vector delta = e.GetPosition(_treeView) - _startPoint;
            // Either axis alone is enough. If both system distances are 4, a move of (4, 0) starts
            // a drag, while (3, 3) does not.
            if (System.Math.Abs(delta.X) >= SystemParameters.MinimumHorizontalDragDistance
                || System.Math.Abs(delta.Y) >= SystemParameters.MinimumVerticalDragDistance)
            {
                _isDragging = true;
                if (DraggingHandler != null)
                {
                    DraggingHandler(_treeView);
                }
            }
        }

        public void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            _isMouseDown = false;
            _isDragging = false;
        }

        public void OnMouseLeave(object sender, MouseEventArgs e)
        {
            _isMouseDown = false;
            _isDragging = false;
        }
    }
}
