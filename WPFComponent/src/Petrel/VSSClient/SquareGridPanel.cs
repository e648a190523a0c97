/*
 * Lays out a screen list's child controls as tiles, choosing the pattern from the ScreenListMode
 * dependency property. MeasureOverride gives every child the full available size and leaves the
 * panel's own desired size to the base class. The real geometry is settled only in
 * ArrangeOverride, which demands a finite size and passes it to one arrange helper per mode. Every
 * helper divides the final size into a grid of equal cells, gives chosen children multi-cell
 * blocks and fills the rest in row order. Any surplus children go in rows that start below the
 * panel's bottom edge.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFComponent.Petrel.VSSClient {
    public class SquareGridPanel : Panel {
        // Using a DependencyProperty as the backing store for ScreenListMode.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ScreenListModeProperty =
            DependencyProperty.Register("ScreenListMode", typeof(ScreenListMode), typeof(SquareGridPanel),
                new PropertyMetadata(ScreenListMode.Mode3X3));

        /// <summary>
        /// Registered with plain PropertyMetadata and no layout option, so a new value shows only
        /// when a later arrange pass reads it.
        /// </summary>
        public ScreenListMode ScreenListMode {
            get { return (ScreenListMode)GetValue(ScreenListModeProperty); }
            set { SetValue(ScreenListModeProperty, value); }
        }

        /// <summary>
        /// Children are measured against the whole available size, not their tile size, because
        /// tile sizes are known only once ArrangeOverride gets the final size.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize) {
            foreach (UIElement child in InternalChildren) {
                child.Measure(availableSize);
            }
            return base.MeasureOverride(availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize) {
            // Tile sizes are the final width and height divided by cell counts, so an infinite
            // side would give infinite tiles. The panel throws instead, with a message saying the
            // container's width and height must be definite values.
            if (double.IsInfinity(finalSize.Width) || double.IsInfinity(finalSize.Height))
            {
                throw new InvalidOperationException("容器的高度宽度必须为确定值");
            }
            // The five square modes share ArrangeXX, which derives the grid from the mode. Unknown
            // modes fall back to it as well and get a single tile.
            switch (ScreenListMode) {
                case ScreenListMode.Mode1X1:
                case ScreenListMode.Mode2X2:
                case ScreenListMode.Mode3X3:
                case ScreenListMode.Mode4X4:
                case ScreenListMode.Mode5X5:
                    ArrangeXX(finalSize);
                    break;
                // Passes 6 columns and 4 rows, so at 1200x800 every tile is 200x200.
                case ScreenListMode.Mode4X6:
                    ArrangeX_Y(finalSize, 6, 4);
                    break;
                case ScreenListMode.Mode1P5:
                    Arrange1P5(finalSize);
                    break;
                case ScreenListMode.Mode3P4:
                    Arrange3P4(finalSize);
                    break;
                case ScreenListMode.Mode1P7:
                    Arrange1P7(finalSize);
                    break;
                case ScreenListMode.Mode1P9:
                    Arrange1P9(finalSize);
                    break;
                case ScreenListMode.Mode2P8:
                    Arrange2P8(finalSize);
                    break;
                case ScreenListMode.Mode1P12:
                    Arrange1P12(finalSize);
                    break;
                case ScreenListMode.Mode4P9:
                    Arrange4P9(finalSize);
                    break;
                case ScreenListMode.Mode1P1P12:
                    Arrange1P1P12(finalSize);
                    break;
                case ScreenListMode.Mode1P16:
                    Arrange1P16(finalSize);
                    break;
                default:
                    ArrangeXX(finalSize);
                    break;

            }
            // The base implementation returns finalSize, so the panel claims the whole rectangle
            // it was given.
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// 5X5
        /// </summary>
        /// <param name="finalSize"></param>
        private void ArrangeXX(Size finalSize) {
            // Column and row count both come from the mode: 2X2 to 5X5 give 2 to 5, and any other
            // mode gives 1. Children beyond the grid continue in rows below the panel's area.
            // With no children nothing is arranged.
            if (this.Children.Count > 0) {
                int xSpanCount = 1;
                if (this.ScreenListMode == ScreenListMode.Mode2X2) {
                    xSpanCount = 2;
                }
                else if (this.ScreenListMode == ScreenListMode.Mode3X3) {
                    xSpanCount = 3;
                }
                else if (this.ScreenListMode == ScreenListMode.Mode4X4) {
                    xSpanCount = 4;
                }
                else if (this.ScreenListMode == ScreenListMode.Mode5X5) {
                    xSpanCount = 5;
                }

                // Example: Mode3X3 at 600x300 gives 200x100 tiles. Index 4 lands at column 1, row
                // 1, rectangle (200,100,200,100), and index 9 wraps to row 3 at y=300, just below
                // the panel.
                double width = finalSize.Width / xSpanCount;
                double height = finalSize.Height / xSpanCount;
                int i = 0, j = 0;
                for (int cnt = 0; cnt < this.Children.Count; cnt++) {
                    Rect r = new Rect(j * width, i * height, width, height);
                    this.InternalChildren[cnt].Arrange(r);
                    j++;
                    if (j == xSpanCount) {
                        i++;
                        j = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 4X6
        /// </summary>
        /// <param name="finalSize"></param>
        private void ArrangeX_Y(Size finalSize, int x, int y) {
            // Children go left to right, x per row. y only sets the tile height and does not limit
            // how many rows are filled, so child x*y and later fall below the panel.
            if (this.Children.Count > 0) {
                double width = finalSize.Width / x;
                double height = finalSize.Height / y;
                int i = 0, j = 0;
                for (int cnt = 0; cnt < this.Children.Count; cnt++) {
                    Rect r = new Rect(j * width, i * height, width, height);
                    this.InternalChildren[cnt].Arrange(r);
                    j++;
                    if (j == x) {
                        i++;
                        j = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 1P5
        /// </summary>
        /// <param name="finalSize"></param>
        private void Arrange1P5(Size finalSize) {
            // A 2x2 big tile in a 3x3 grid: two tiles fill the right column beside it and three
            // fill the bottom row, five small tiles in all.
            this.Arrange1PX(finalSize, 2, 2, 3, 3);
        }

        /// <summary>
        /// 3P4
        /// </summary>
        /// <param name="finalSize"></param>
        private void Arrange3P4(Size finalSize) {
            // Quarters a 4x4 grid: the first three children take the top-left, top-right and
            // bottom-left 2x2 blocks. From the fourth child on, tiles fill only the bottom-right
            // quadrant, starting at column 2, row 2.
            if (this.Children.Count > 0) {
                int colCnt = 4;
                int rowCnt = 4;
                double width = finalSize.Width / colCnt;
                double height = finalSize.Height / rowCnt;
                int i = 2, j = 2;
                for (int cnt = 0; cnt < this.Children.Count; cnt++) {
                    Rect r;
                    if (cnt == 0) {
                        r = new Rect(0, 0, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else if (cnt == 1) {
                        r = new Rect(width * 2, 0, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else if (cnt == 2) {
                        r = new Rect(0, height * 2, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else {
                        //此部分为从第4个子控件开始的2X2网格
                        r = new Rect(j * width, i * height, width, height);
                        this.InternalChildren[cnt].Arrange(r);

                        j++;
                        // Wrapping back to column 2 keeps the small tiles in the right half. After
                        // four of them i reaches 4, so an eighth or later child is placed below
                        // the panel in columns 2 and 3.
                        if (j == colCnt) {
                            j = 2;
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 1P7
        /// </summary>
        /// <param name="finalSize"></param>
        private void Arrange1P7(Size finalSize) {
            // A 3x3 big tile in a 4x4 grid leaves a right column of three and a bottom row of
            // four, seven small tiles.
            this.Arrange1PX(finalSize, 3, 3, 4, 4);
        }

        private void Arrange1P9(Size finalSize) {
            // A 4x4 big tile in a 5x5 grid: four tiles down the right column plus five across the
            // bottom row make nine.
            this.Arrange1PX(finalSize, 4, 4, 5, 5);
        }

        /// <summary>
        /// 1P7 1P9
        /// </summary>
        /// <param name="finalSize"></param>
        private void Arrange1PX(Size finalSize, int bigColCount, int bigRowCount, int colCount, int rowCount) {
            // Child 0 covers bigColCount by bigRowCount cells at the top-left. The rest first fill
            // the columns to its right row by row, then whole rows beneath it. i and j are the row
            // and column of the next small cell, starting just right of the big tile.
            if (this.Children.Count > 0) {
                double width = finalSize.Width / colCount;
                double height = finalSize.Height / rowCount;
                int i = 0, j = bigColCount;
                for (int cnt = 0; cnt < this.Children.Count; cnt++) {
                    Rect r;
                    if (cnt == 0) {
                        r = new Rect(0, 0, width * bigColCount, height * bigRowCount);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else {
                        if (i < bigRowCount) {
                            r = new Rect(j * width, i * height, width, height);
                            this.InternalChildren[cnt].Arrange(r);

                            j++;
                            if (j == colCount) {
                                i++;
                                // Once the row counter passes the big tile's bottom edge, rows
                                // restart at column 0 because nothing occupies the left any more.
                                // Trace for 1P5 (2,2,3,3): children 1 and 2 go to columns 2 of
                                // rows 0 and 1, then children 3 to 5 fill row 2 at columns 0, 1
                                // and 2.
                                if (i == bigRowCount) {
                                    j = 0;
                                }
                                else {
                                    j = bigColCount;
                                }
                            }
                        }
                        else {
                            r = new Rect(j * width, i * height, width, height);
                            this.InternalChildren[cnt].Arrange(r);

                            j++;
                            if (j == colCount) {
                                i++;
                                j = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 2P8
        /// </summary>
        /// <param name="finalSize"></param>
        private void Arrange2P8(Size finalSize) {
            // Children 0 and 1 split the top half of a 4x4 grid into two 2x2 blocks. The rest
            // start at row 2, column 0, four per row, so children 2 to 9 cover the bottom half and
            // any further ones fall below it.
            if (this.Children.Count > 0) {
                int colCnt = 4;
                int rowCnt = 4;
                double width = finalSize.Width / colCnt;
                double height = finalSize.Height / rowCnt;
                int i = 2, j = 0;
                for (int cnt = 0; cnt < this.Children.Count; cnt++) {
                    Rect r;
                    if (cnt == 0) {
                        r = new Rect(0, 0, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else if (cnt == 1) {
                        r = new Rect(width * 2, 0, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else {
                        r = new Rect(j * width, i * height, width, height);
                        this.InternalChildren[cnt].Arrange(r);

                        j++;
                        if (j == colCnt) {
                            j = 0;
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 1P12
        /// </summary>
        /// <param name="finalSize"></param>
        private void Arrange1P12(Size finalSize) {
            // A 2x2 big tile in a 4x4 grid: four tiles in the 2x2 area to its right plus eight in
            // the two full rows below make twelve.
            this.Arrange1PX(finalSize, 2, 2, 4, 4);
        }

        /// <summary>
        /// 4P9
        /// </summary>
        /// <param name="finalSize"></param>
        private void Arrange4P9(Size finalSize) {
            // In a 5x5 grid, children 0, 1, 4 and 5 get 2x2 blocks covering columns 0 to 3 of rows
            // 0 to 3. The other nine take column 4 of those rows, then all of row 4. Only small
            // children advance rowIndex and colIndex, so the big blocks use no counter cells.
            if (this.Children.Count > 0) {
                int colCnt = 5;
                int rowCnt = 5;
                double width = finalSize.Width / colCnt;
                double height = finalSize.Height / rowCnt;
                int lastRowIndex = 4;
                int rowIndex = 0;
                // colIndex starts at column 4, the value held in lastRowIndex. col2Index marks row
                // 3, from which finishing a row wraps to column 0 instead of back to column 4.
                int colIndex = lastRowIndex;
                int col2Index = 3;
                for (int cnt = 0; cnt < this.Children.Count; cnt++) {
                    Rect r;
                    if (cnt == 0) {
                        r = new Rect(0, 0, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else if (cnt == 1) {
                        r = new Rect(width * 2, 0, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else if (cnt == 4) {
                        r = new Rect(0, height * 2, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else if (cnt == 5) {
                        r = new Rect(width * 2, height * 2, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else {
                        // Trace: children 2 and 3 fill column 4 of rows 0 and 1. Child 6 fills row
                        // 2 and leaves rowIndex at 3 with colIndex back at 4. Child 7 fills row 3,
                        // column 4, and the wrap then moves to row 4, column 0, where children 8
                        // to 12 fill the bottom row. Later children continue below the panel.
                        if (rowIndex < col2Index) {
                            r = new Rect(colIndex * width, rowIndex * height, width, height);
                            this.InternalChildren[cnt].Arrange(r);

                            colIndex++;
                            if (colIndex == colCnt) {
                                colIndex = lastRowIndex;
                                rowIndex++;
                            }
                        }
                        else {
                            if (rowIndex >= col2Index) {
                                r = new Rect(colIndex * width, rowIndex * height, width, height);
                                this.InternalChildren[cnt].Arrange(r);

                                colIndex++;
                                if (colIndex == colCnt) {
                                    rowIndex++;
                                    colIndex = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In a 5x5 grid, child 0 is a 3x3 block at the top-left and child 7 a 2x2 block under it,
        /// in columns 0 and 1 of rows 3 and 4. The other twelve fill columns 3 and 4 for rows 0 to
        /// 2, then columns 2 to 4 for rows 3 and 4. colIndex2 starts from rowIndex's value, 3, used
        /// here as a column.
        /// </summary>
        private void Arrange1P1P12(Size finalSize) {
            if (this.Children.Count > 0) {
                int colCnt = 5;
                int rowCnt = 5;
                double width = finalSize.Width / colCnt;
                double height = finalSize.Height / rowCnt;
                int rowIndex = 3;
                int colIndex = 2;

                int rowIndex2 = 0;
                int colIndex2 = rowIndex;
                int row2Index2 = 3;
                for (int cnt = 0; cnt < this.Children.Count; cnt++) {
                    Rect r;
                    if (cnt == 0) {
                        r = new Rect(0, 0, width * 3, height * 3);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else if (cnt == 7) {
                        r = new Rect(0, height * 3, width * 2, height * 2);
                        this.InternalChildren[cnt].Arrange(r);
                    }
                    else {
                        if (rowIndex2 < row2Index2) {
                            r = new Rect(colIndex2 * width, rowIndex2 * height, width, height);
                            this.InternalChildren[cnt].Arrange(r);

                            colIndex2++;
                            if (colIndex2 == colCnt) {
                                colIndex2 = rowIndex;
                                rowIndex2++;
                                // When the third row beside the 3x3 block is done, the next cell
                                // is row 3, column 2, just right of child 7's block. Trace:
                                // children 1 to 6 fill rows 0 to 2 in pairs, child 7 skips the
                                // counters, children 8 to 10 fill row 3 and 11 to 13 fill row 4.
                                if (!(rowIndex2 < row2Index2)) {
                                    colIndex2 = colIndex;
                                }
                            }
                        }
                        else {
                            if (rowIndex2 >= row2Index2) {
                                r = new Rect(colIndex2 * width, rowIndex2 * height, width, height);
                                this.InternalChildren[cnt].Arrange(r);

                                colIndex2++;
                                if (colIndex2 == colCnt) {
                                    // Lower rows always restart at column 2, so children after
                                    // index 13 stack in columns 2 to 4 below the panel, never
                                    // under child 7's block.
                                    rowIndex2++;
                                    colIndex2 = colIndex;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 1P16
        /// </summary>
        /// <param name="finalSize"></param>
        private void Arrange1P16(Size finalSize) {
            // A 3x3 big tile in a 5x5 grid: two columns of three beside it and two full rows of
            // five below make sixteen.
            this.Arrange1PX(finalSize, 3, 3, 5, 5);
        }
    }
}
