// Stand-in for Microsoft.Office.Interop.Excel (Excel automation over COM, which this machine lacks):
// a worksheet over an NPOI ISheet, with Excel's one-based row and column numbers.
using System;
using System.Globalization;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        private readonly IWorkbook book;
        internal readonly ISheet sheet;
        private readonly DataFormatter formatter = new DataFormatter(CultureInfo.CurrentCulture);
        private IFormulaEvaluator evaluator;

        internal Worksheet(IWorkbook book, ISheet sheet)
        {
            this.book = book;
            this.sheet = sheet;
        }

        /// <summary>Every cell of the sheet, from A1.</summary>
        public Range Cells
        {
            get
            {
                return new Range(this, 1, 1, book.SpreadsheetVersion.MaxRows, book.SpreadsheetVersion.MaxColumns);
            }
        }

        /// <summary>
        /// From the first to the last row and column that hold cells; A1 alone on an empty sheet,
        /// as in Excel.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int firstRow = -1, lastRow = -1, firstCol = -1, lastCol = -1;
                foreach (IRow row in sheet)
                {
                    if (row.FirstCellNum < 0)
                    {
                        continue;
                    }
                    if (firstRow < 0)
                    {
                        firstRow = row.RowNum;
                    }
                    lastRow = row.RowNum;
                    if (firstCol < 0 || row.FirstCellNum < firstCol)
                    {
                        firstCol = row.FirstCellNum;
                    }
                    if (row.LastCellNum - 1 > lastCol)
                    {
                        lastCol = row.LastCellNum - 1;
                    }
                }
                if (firstRow < 0)
                {
                    return new Range(this, 1, 1, 1, 1);
                }
                return new Range(this, firstRow + 1, firstCol + 1, lastRow + 1, lastCol + 1);
            }
        }

        /// <summary>The rectangle spanned by two ranges (in practice two Cells[r, c]).</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            Range a = (Range)Cell1;
            Range b = (Range)Cell2;
            return new Range(this, Math.Min(a.firstRow, b.firstRow), Math.Min(a.firstCol, b.firstCol),
                Math.Max(a.lastRow, b.lastRow), Math.Max(a.lastCol, b.lastCol));
        }

        /// <summary>The cell's text as Excel displays it, "" for an empty cell.</summary>
        internal string GetText(int row, int col)
        {
            IRow r = sheet.GetRow(row - 1);
            ICell cell = r == null ? null : r.GetCell(col - 1);
            if (cell == null)
            {
                return "";
            }
            if (evaluator == null)
            {
                evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            }
            return formatter.FormatCellValue(cell, evaluator);
        }

        /// <summary>
        /// Stores a value as Excel does when it is typed in: a leading apostrophe keeps the rest as
        /// text, a number becomes a number, an empty value clears the cell.
        /// </summary>
        internal void SetValue(int row, int col, object value)
        {
            IRow r = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
            ICell cell = r.GetCell(col - 1) ?? r.CreateCell(col - 1);
            string text = value == null ? "" : value.ToString();
            double number;
            if (text.Length == 0)
            {
                cell.SetBlank();
            }
            else if (text[0] == '\'')
            {
                cell.SetCellValue(text.Substring(1));
            }
            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                && !double.IsNaN(number) && !double.IsInfinity(number))
            {
                cell.SetCellValue(number);
            }
            else
            {
                cell.SetCellValue(text);
            }
        }
    }
}
