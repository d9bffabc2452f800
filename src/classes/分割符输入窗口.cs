/*
 * Splits the first sheet of an Excel workbook into numbered workbooks at the rows that contain a
 * typed keyword. okButton_Click checks the keyword, asks for the file and reports the count that
 * SplitFile returns. SplitFile walks the rows once and keeps one open target workbook, saving it
 * through save each time a new one starts; copyCell moves each value and holdsKeyword runs the
 * test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace EXCEL转KML高级模式通用版本改版
{
    /// <summary>
    /// 工具 → 单表以关键字所在行分割成多表: the user types the separator (a keyword), confirms, and
    /// chooses the table (an Excel file) to split. Every row holding the keyword in one of its
    /// cells starts a new table; the rows before the first such row make the first table. Each
    /// table is saved beside the chosen file as name_1.xls, name_2.xls, ... (the same format).
    /// </summary>
    public class 分割符输入窗口 : Form
    {
        private Label label1;
        private TextBox keywordTextBox;
        private Button okButton;
        private OpenFileDialog openFileDialog1;

        public 分割符输入窗口()
        {
            this.label1 = new Label();
            this.keywordTextBox = new TextBox();
            this.okButton = new Button();
            this.openFileDialog1 = new OpenFileDialog();

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "分割符(关键字):";
            this.keywordTextBox.Location = new System.Drawing.Point(130, 12);
            this.keywordTextBox.Size = new System.Drawing.Size(160, 21);
            this.okButton.Location = new System.Drawing.Point(300, 10);
            this.okButton.Size = new System.Drawing.Size(60, 25);
            this.okButton.Text = "确定";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            this.openFileDialog1.Filter = "EXCEL文件|*.xls;*.xlsx";

            this.Controls.Add(this.label1);
            this.Controls.Add(this.keywordTextBox);
            this.Controls.Add(this.okButton);
            this.AcceptButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(375, 48);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "单表以关键字所在行分割成多表";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // An empty keyword is refused because every string contains "", so each row would
            // become its own table.
            if (this.keywordTextBox.Text == "")
            {
                MessageBox.Show("请输入分割符");
                return;
            }
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                int count = SplitFile(this.openFileDialog1.FileName, this.keywordTextBox.Text);
                MessageBox.Show("已经分割成" + count + "个表");
            }
        }

        /// <summary>
        /// Splits the first sheet of the workbook at path at the rows holding keyword and returns
        /// the number of tables written.
        /// </summary>
        private int SplitFile(string path, string keyword)
        {
            IWorkbook source;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                source = WorkbookFactory.Create(fs);
            }
            ISheet sheet = source.GetSheetAt(0);
            int count = 0;
            IWorkbook target = null;
            ISheet targetSheet = null;
            int targetRow = 0;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                // Rows that were never created come back null and are skipped, so the copies are
                // packed: source rows 0, 1 and 5 become rows 0, 1 and 2.
                if (row == null)
                {
                    continue;
                }
                // The first existing row always opens a table, and a keyword row saves the open
                // one and starts the next. Rows A, K1, B, K2, C with the keyword in K1 and K2 give
                // [A], [K1, B], [K2, C] and a count of 3.
                if (target == null || holdsKeyword(row, keyword))
                {
                    if (target != null)
                    {
                        // Pre-increment numbers the first file _1.
                        save(target, path, ++count);
                    }
                    // The new workbook follows the source's extension so that its format matches
                    // the name save gives it: .xlsx gets XSSF, and anything else gets HSSF.
                    target = path.ToLowerInvariant().EndsWith(".xlsx") ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
                    targetSheet = target.CreateSheet(sheet.SheetName);
                    targetRow = 0;
                }
                IRow newRow = targetSheet.CreateRow(targetRow++);
                // Only cells that exist are enumerated, and each keeps its ColumnIndex, so empty
                // columns stay in place; only values are copied.
                foreach (ICell cell in row)
                {
                    copyCell(cell, newRow.CreateCell(cell.ColumnIndex));
                }
            }
            // The last open table is saved here. target stays null only when the sheet has no
            // existing rows, and then the count is 0 and no file is written.
            if (target != null)
            {
                save(target, path, ++count);
            }
            return count;
        }

        private static bool holdsKeyword(IRow row, string keyword)
        {
            foreach (ICell cell in row)
            {
                // The test runs on each cell's ToString text and is case-sensitive, so numbers
                // match by their printed form.
                if (cell.ToString().Contains(keyword))
                {
                    return true;
                }
            }
            return false;
        }

        private static void copyCell(ICell from, ICell to)
        {
            // Formula cells are copied as their cached result, not as formulas.
            CellType type = from.CellType == CellType.Formula ? from.CachedFormulaResultType : from.CellType;
            if (type == CellType.Numeric)
            {
                to.SetCellValue(from.NumericCellValue);
            }
            else if (type == CellType.Boolean)
            {
                to.SetCellValue(from.BooleanCellValue);
            }
            else if (type == CellType.String)
            {
                to.SetCellValue(from.StringCellValue);
            }
            else if (type != CellType.Blank)
            {
                to.SetCellValue(from.ToString());
            }
        }

        private static void save(IWorkbook workbook, string path, int number)
        {
            // For sites.xlsx and number 2 this gives sites_2.xlsx in the same folder;
            // FileMode.Create overwrites any file of that name.
            string file = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + number + Path.GetExtension(path));
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }
    }
}
