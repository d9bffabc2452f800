// Stand-in for Microsoft.Office.Interop.Excel (Excel automation over COM, which this machine lacks):
// the open workbooks. Open reads an .xls or .xlsx file with NPOI; Add starts an empty workbook.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly List<Workbook> list = new List<Workbook>();

        /// <summary>
        /// Reads the workbook into memory, so the file is not kept open. The optional arguments
        /// (passed as Missing.Value) change nothing here.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
            object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin,
            object Delimiter, object Editable, object Notify, object Converter, object AddToMru,
            object Local, object CorruptLoad)
        {
            IWorkbook book;
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(Filename)))
            {
                book = WorkbookFactory.Create(ms);
            }
            Workbook wb = new Workbook(this, book, Path.GetFullPath(Filename));
            list.Add(wb);
            return wb;
        }

        /// <summary>
        /// A new workbook with one empty worksheet, as xlWBATWorksheet gives. Its format is chosen
        /// when it is saved, from the file name.
        /// </summary>
        public Workbook Add(object Template)
        {
            IWorkbook book = new HSSFWorkbook();
            book.CreateSheet("Sheet1");
            Workbook wb = new Workbook(this, book, null);
            list.Add(wb);
            return wb;
        }

        /// <summary>One-based, in the order the workbooks were opened or added.</summary>
        public Workbook this[object Index]
        {
            get { return list[Convert.ToInt32(Index) - 1]; }
        }

        /// <summary>Closes all workbooks without saving.</summary>
        public void Close()
        {
            list.Clear();
        }

        internal void Remove(Workbook wb)
        {
            list.Remove(wb);
        }
    }
}
