// Stand-in for Microsoft.Office.Interop.Excel (Excel automation over COM, which this machine lacks):
// a rectangle of cells of a worksheet, one-based.
using System;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly Worksheet sheet;
        internal readonly int firstRow, firstCol, lastRow, lastCol;
        // What Count counts: 0 cells, 1 rows (the Rows collection), 2 columns (Columns).
        private readonly int counting;

        internal Range(Worksheet sheet, int firstRow, int firstCol, int lastRow, int lastCol)
            : this(sheet, firstRow, firstCol, lastRow, lastCol, 0)
        {
        }

        private Range(Worksheet sheet, int firstRow, int firstCol, int lastRow, int lastCol, int counting)
        {
            this.sheet = sheet;
            this.firstRow = firstRow;
            this.firstCol = firstCol;
            this.lastRow = lastRow;
            this.lastCol = lastCol;
            this.counting = counting;
        }

        /// <summary>
        /// The cell at RowIndex, ColumnIndex counted from the range's top left cell. Reading gives
        /// that cell as a Range; assigning stores the value in it.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = firstRow + Convert.ToInt32(RowIndex) - 1;
                int c = firstCol + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(sheet, r, c, r, c);
            }
            set
            {
                sheet.SetValue(firstRow + Convert.ToInt32(RowIndex) - 1, firstCol + Convert.ToInt32(ColumnIndex) - 1, value);
            }
        }

        public Range Rows
        {
            get { return new Range(sheet, firstRow, firstCol, lastRow, lastCol, 1); }
        }

        public Range Columns
        {
            get { return new Range(sheet, firstRow, firstCol, lastRow, lastCol, 2); }
        }

        public int Count
        {
            get
            {
                int rows = lastRow - firstRow + 1;
                int cols = lastCol - firstCol + 1;
                return counting == 1 ? rows : counting == 2 ? cols : rows * cols;
            }
        }

        /// <summary>
        /// The displayed text of a one-cell range (numbers and dates as the cell's format shows
        /// them); null for a larger range.
        /// </summary>
        public object Text
        {
            get
            {
                if (firstRow != lastRow || firstCol != lastCol)
                {
                    return null;
                }
                return sheet.GetText(firstRow, firstCol);
            }
        }
    }
}
