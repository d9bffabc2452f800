using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace 读取EXCEL
{
    /// <summary>
    /// Reads the first sheet of a workbook into a table and writes tables and grids to a workbook,
    /// with NPOI.
    /// </summary>
    public static class NPOIExcelHelper
    {
        /// <summary>
        /// An Excel 97-2003 (.xls) workbook's first sheet. Any other file throws, which is how
        /// openXlsUseNPOI knows to try Import2007.
        /// </summary>
        public static DataTable Import(string strFileName)
        {
            using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
            {
                return SheetToTable(new HSSFWorkbook(fs).GetSheetAt(0));
            }
        }

        /// <summary>An Excel 2007 (.xlsx) workbook's first sheet.</summary>
        public static DataTable Import2007(string strFileName)
        {
            using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
            {
                return SheetToTable(new XSSFWorkbook(fs).GetSheetAt(0));
            }
        }

        /// <summary>
        /// The grid in the first sheet: the column header texts in row 1, the rows below. The row
        /// headers and the new-row placeholder are left out.
        /// </summary>
        public static void DataGridViewToExcelNoHeaderRow(DataGridView dgv, string strFileName)
        {
            IWorkbook book = NewWorkbook(strFileName);
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(0);
            for (int j = 0; j < dgv.Columns.Count; j++)
            {
                header.CreateCell(j).SetCellValue(dgv.Columns[j].HeaderText);
            }
            int r = 1;
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                if (dgv.Rows[i].IsNewRow)
                {
                    continue;
                }
                IRow row = sheet.CreateRow(r++);
                for (int j = 0; j < dgv.Columns.Count; j++)
                {
                    SetCell(row, j, dgv[j, i].Value);
                }
            }
            Save(book, strFileName);
        }

        /// <summary>
        /// The table in the first sheet: the column names in row 1, the rows below, with no title
        /// line above them.
        /// </summary>
        public static void DataTableToExcelNoHeaderText(DataTable dtSource, string strFileName)
        {
            IWorkbook book = NewWorkbook(strFileName);
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(0);
            for (int j = 0; j < dtSource.Columns.Count; j++)
            {
                header.CreateCell(j).SetCellValue(dtSource.Columns[j].ColumnName);
            }
            for (int i = 0; i < dtSource.Rows.Count; i++)
            {
                IRow row = sheet.CreateRow(i + 1);
                for (int j = 0; j < dtSource.Columns.Count; j++)
                {
                    SetCell(row, j, dtSource.Rows[i][j]);
                }
            }
            Save(book, strFileName);
        }

        /// <summary>
        /// The first row gives the column names (a repeated name gets a number appended); each
        /// later row that holds any value becomes a row of text values.
        /// </summary>
        private static DataTable SheetToTable(ISheet sheet)
        {
            DataTable dt = new DataTable();
            IRow headerRow = sheet.GetRow(sheet.FirstRowNum);
            if (headerRow == null)
            {
                return dt;
            }
            int cellCount = headerRow.LastCellNum;
            for (int j = 0; j < cellCount; j++)
            {
                string name = CellText(headerRow.GetCell(j));
                string unique = name;
                for (int k = 1; name.Length > 0 && dt.Columns.Contains(unique); k++)
                {
                    unique = name + k;
                }
                dt.Columns.Add(unique, typeof(string));
            }
            for (int i = sheet.FirstRowNum + 1; i <= sheet.LastRowNum; i++)
            {
                IRow row = sheet.GetRow(i);
                if (row == null)
                {
                    continue;
                }
                DataRow dataRow = dt.NewRow();
                bool hasValue = false;
                for (int j = 0; j < cellCount; j++)
                {
                    string text = CellText(row.GetCell(j));
                    if (text.Length > 0)
                    {
                        dataRow[j] = text;
                        hasValue = true;
                    }
                }
                if (hasValue)
                {
                    dt.Rows.Add(dataRow);
                }
            }
            return dt;
        }

        /// <summary>
        /// A cell's value as text: numbers in full (not as the sheet rounds them for display),
        /// dates as dates, formulas by their last calculated value.
        /// </summary>
        private static string CellText(ICell cell)
        {
            if (cell == null)
            {
                return "";
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        return cell.DateCellValue.ToString();
                    }
                    return cell.NumericCellValue.ToString();
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue.ToString();
                default:
                    return "";
            }
        }

        private static IWorkbook NewWorkbook(string strFileName)
        {
            if (Path.GetExtension(strFileName).ToLowerInvariant() == ".xlsx")
            {
                return new XSSFWorkbook();
            }
            return new HSSFWorkbook();
        }

        /// <summary>Numbers stay numbers; anything else is written as its text; empty stays blank.</summary>
        private static void SetCell(IRow row, int column, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return;
            }
            TypeCode code = Type.GetTypeCode(value.GetType());
            if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
            {
                row.CreateCell(column).SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                row.CreateCell(column).SetCellValue(value.ToString());
            }
        }

        private static void Save(IWorkbook book, string strFileName)
        {
            using (FileStream fs = new FileStream(strFileName, FileMode.Create, FileAccess.Write))
            {
                book.Write(fs);
            }
        }
    }
}
