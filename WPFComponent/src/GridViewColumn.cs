/*
 * Extends the WPF GridViewColumn with a MinWidth dependency property and enforces it. Every change
 * to Width passes through OnPropertyChanged, which raises Width to MinWidth when it falls below.
 * MinWidth defaults to NaN, and any comparison with NaN is false, so a column without MinWidth is
 * never clamped.
 */
using System;
using System.Windows;

namespace WPFComponent
{
    public class GridViewColumn : System.Windows.Controls.GridViewColumn
    {
        #region public properties
        [System.ComponentModel.Category("Item")]
        public double MinWidth
        {
            set { SetValue(MinWidthProperty, value); }
            get { return (double)GetValue(MinWidthProperty); }
        }
        #endregion
        #region public method
        /// <summary>
        /// Every Width change is clamped here, so clamping also happens when the user drags the
        /// column header, and no outside subscription keeps the column alive.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == System.Windows.Controls.GridViewColumn.WidthProperty)
            {
                this.SetRangeColumnToBounds();
            }
        }
        #endregion
        #region private method
        /// <summary>
        /// 设置列宽调整的最大值和最小值
        /// </summary>
        private double SetRangeColumnToBounds()
        {
            double tmpDeltaWidth;
            double minWidth = MinWidth;
            tmpDeltaWidth = this.Width;
            // An auto-sized column has a NaN Width, which also compares false here, so it is left
            // alone.
            if (this.Width < minWidth)
            {
                // Assigning Width re-enters OnPropertyChanged once; on that pass Width equals
                // minWidth and the check fails. Example: MinWidth 50 and a drag to 30 make Width
                // 50, and the method returns 20.
                this.Width = minWidth;
            }
            tmpDeltaWidth = this.Width - tmpDeltaWidth;

            return tmpDeltaWidth;
        }
        #endregion
        #region private properties
        /// <summary>
        /// Only Width changes trigger clamping, so raising MinWidth above the current Width takes
        /// effect on the next Width change.
        /// </summary>
        public static readonly DependencyProperty MinWidthProperty = DependencyProperty.Register("MinWidth", typeof(double), typeof(GridViewColumn), new PropertyMetadata(Double.NaN));
        #endregion
    }
}
