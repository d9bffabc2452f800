// Stand-in for Microsoft.Office.Interop.Excel (Excel automation over COM, which this machine lacks):
// a workbook held as an NPOI IWorkbook. It is saved as .xlsx when the file name ends so, as .xls
// otherwise, and as an HTML page when xlHtml is asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly Workbooks owner;
        private readonly string fullName;
        private readonly Sheets sheets;
        internal IWorkbook book;

        internal Workbook(Workbooks owner, IWorkbook book, string fullName)
        {
            this.owner = owner;
            this.book = book;
            this.fullName = fullName;
            sheets = new Sheets(this);
        }

        public Sheets Worksheets
        {
            get { return sheets; }
        }

        public bool Saved { get; set; }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout,
            object Local)
        {
            string fileName = Filename.ToString();
            if (FileFormat is XlFileFormat && (XlFileFormat)FileFormat == XlFileFormat.xlHtml)
            {
                WriteHtml(fileName);
            }
            else
            {
                Write(fileName);
            }
            Saved = true;
        }

        /// <summary>Writes a copy; the workbook's own saved state does not change.</summary>
        public void SaveCopyAs(object Filename)
        {
            Write(Filename.ToString());
        }

        /// <summary>
        /// SaveChanges true saves to Filename when one is given, else over the file the workbook
        /// was opened from.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                Write(Filename is string ? (string)Filename : fullName);
            }
            owner.Remove(this);
        }

        private void Write(string fileName)
        {
            bool xlsx = Path.GetExtension(fileName).ToLowerInvariant() == ".xlsx";
            IWorkbook target = book;
            if (xlsx != (book is XSSFWorkbook))
            {
                target = xlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
                CopyValues(book, target);
            }
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                target.Write(fs);
            }
        }

        /// <summary>
        /// Copies every sheet's cell values, with each number's display format, into a workbook of
        /// the other file format.
        /// </summary>
        private static void CopyValues(IWorkbook from, IWorkbook to)
        {
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            for (int s = 0; s < from.NumberOfSheets; s++)
            {
                ISheet src = from.GetSheetAt(s);
                ISheet dst = to.CreateSheet(src.SheetName);
                foreach (IRow row in src)
                {
                    IRow newRow = dst.CreateRow(row.RowNum);
                    foreach (ICell cell in row)
                    {
                        ICell c = newRow.CreateCell(cell.ColumnIndex);
                        switch (cell.CellType)
                        {
                            case CellType.Numeric:
                                c.SetCellValue(cell.NumericCellValue);
                                string format = cell.CellStyle.GetDataFormatString();
                                if (format != null && format != "General")
                                {
                                    ICellStyle style;
                                    if (!styles.TryGetValue(format, out style))
                                    {
                                        style = to.CreateCellStyle();
                                        style.DataFormat = to.CreateDataFormat().GetFormat(format);
                                        styles.Add(format, style);
                                    }
                                    c.CellStyle = style;
                                }
                                break;
                            case CellType.String:
                                c.SetCellValue(cell.StringCellValue);
                                break;
                            case CellType.Boolean:
                                c.SetCellValue(cell.BooleanCellValue);
                                break;
                            case CellType.Formula:
                                c.SetCellFormula(cell.CellFormula);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each worksheet's used range as an HTML table of the cells' displayed text.
        /// </summary>
        private void WriteHtml(string fileName)
        {
            StringBuilder html = new StringBuilder();
            html.AppendLine("<html>");
            html.AppendLine("<head>");
            html.AppendLine("<meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\" />");
            html.AppendLine("<title>" + Escape(Path.GetFileNameWithoutExtension(fileName)) + "</title>");
            html.AppendLine("</head>");
            html.AppendLine("<body>");
            for (int s = 1; s <= sheets.Count; s++)
            {
                Worksheet ws = (Worksheet)sheets[s];
                Range used = ws.UsedRange;
                int rows = used.Rows.Count;
                int cols = used.Columns.Count;
                html.AppendLine("<table border=1 cellpadding=0 cellspacing=0>");
                for (int r = 1; r <= rows; r++)
                {
                    html.Append("<tr>");
                    for (int c = 1; c <= cols; c++)
                    {
                        html.Append("<td>" + Escape(((Range)used[r, c]).Text.ToString()) + "</td>");
                    }
                    html.AppendLine("</tr>");
                }
                html.AppendLine("</table>");
                html.AppendLine("<br>");
            }
            html.AppendLine("</body>");
            html.AppendLine("</html>");
            File.WriteAllText(fileName, html.ToString(), new UTF8Encoding(false));
        }

        private static string Escape(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }
    }

    /// <summary>A workbook's worksheets, one-based.</summary>
    public class Sheets
    {
        private readonly Workbook workbook;
        private readonly Dictionary<int, Worksheet> made = new Dictionary<int, Worksheet>();

        internal Sheets(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count
        {
            get { return workbook.book.NumberOfSheets; }
        }

        public object this[object Index]
        {
            get
            {
                int i = Convert.ToInt32(Index);
                Worksheet ws;
                if (!made.TryGetValue(i, out ws))
                {
                    ws = new Worksheet(workbook.book, workbook.book.GetSheetAt(i - 1));
                    made.Add(i, ws);
                }
                return ws;
            }
        }
    }
}
