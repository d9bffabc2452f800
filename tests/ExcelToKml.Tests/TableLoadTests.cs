using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EXCEL转KML高级模式通用版本改版;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace ExcelToKml.Tests
{
    /// <summary>Loading a table into the main window's grid: 打开XLS, 文件 → 打开, 批量生成 → 打开模板表, the sheet list.</summary>
    public class TableLoadTests
    {
        static readonly string[] Headers = { "名称", "经度", "纬度", "未选定" };

        /// <summary>A workbook with the sheets 站点 (two rows) and 线路 (three rows), headers 名称, 经度, 纬度.</summary>
        static string Workbook(string ext)
        {
            IWorkbook book = ext == ".xlsx" ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            Sheet(book.CreateSheet("站点"), "甲站", "乙站");
            Sheet(book.CreateSheet("线路"), "一号线", "二号线", "三号线");
            string path = TempFile("表格" + ext);
            using (var fs = File.Create(path)) book.Write(fs);
            return path;
        }

        static void Sheet(ISheet sheet, params string[] names)
        {
            IRow header = sheet.CreateRow(0);
            for (int c = 0; c < 3; c++) header.CreateCell(c).SetCellValue(Headers[c]);
            for (int i = 0; i < names.Length; i++)
            {
                IRow row = sheet.CreateRow(i + 1);
                row.CreateCell(0).SetCellValue(names[i]);
                row.CreateCell(1).SetCellValue(113.25 + i);
                row.CreateCell(2).SetCellValue(23.5 + i);
            }
        }

        static string TempFile(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "表格 " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        /// <summary>Answers the next showing of the dialog: opens path, or cancels when path is null. Counts the answers.</summary>
        sealed class DialogAnswerer
        {
            public int Answered;
            public DialogAnswerer(OpenFileDialog dialog, string path)
            {
                var timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    var name = (ComboBox)Private(dialog, "fileNameComboBox");
                    if (name == null || !name.Visible) return;
                    timer.Dispose();
                    Answered++;
                    if (path == null) ((Button)Private(dialog, "cancelButton")).PerformClick();
                    else { name.Text = path; ((Button)Private(dialog, "openSaveButton")).PerformClick(); }
                };
                timer.Start();
            }

            static object Private(FileDialog dialog, string field)
            {
                return typeof(FileDialog).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            }
        }

        static void Open(Form1 form, string path, Action click)
        {
            var answer = new DialogAnswerer(Ui.Field<OpenFileDialog>(form, "openFileDialog1"), path);
            click();
            Assert.Equal(1, answer.Answered);
        }

        static void ClickMenu(Form1 form, string menu, string item)
        {
            ToolStripMenuItem top = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == menu);
            top.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
        }

        static DataTable Grid(Form1 form, params string[] headers)
        {
            DataGridView grid = Ui.Field<DataGridView>(form, "dataGridView1");
            Assert.Equal(headers, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray());
            return (DataTable)grid.DataSource;
        }

        static string[] Column(DataTable table, int column)
        {
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).ToArray();
        }

        /// <summary>The column pickers list the grid's headers, and those that default to the placeholder show it.</summary>
        static void Pickers(Form1 form, params string[] headers)
        {
            foreach (string name in new[] { "LatitudeColumncomboBox1", "LongitudeColumncomboBox1", "NormalIconColorcomboBox7", "comboBox1PolygonName", "comboBox1半径" })
                Assert.Equal(headers, Ui.Field<ComboBox>(form, name).Items.Cast<string>().ToArray());
            foreach (string name in new[] { "IconNameColumns", "IconInnerTextColumns", "checkedListBox2" })
                Assert.Equal(headers, Ui.Field<CheckedListBox>(form, name).Items.Cast<string>().ToArray());
            Assert.Equal("未选定", Ui.Field<ComboBox>(form, "LatitudeColumncomboBox1").SelectedItem);
            Assert.Equal("未选定", Ui.Field<ComboBox>(form, "NormalIconColorcomboBox7").SelectedItem);
            Assert.True(Ui.Field<bool>(form, "isXlsFileOpen"));
        }

        [Fact]
        public void OpenXlsButtonLoadsTheFirstSheetIntoTheGridAndThePickers()
        {
            string xls = Workbook(".xls");
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    form.Shown += delegate
                    {
                        Open(form, xls, () => Ui.Field<Button>(form, "button2").PerformClick());
                        DataTable table = Grid(form, Headers);
                        Assert.Equal(new[] { "甲站", "乙站", "" }, Column(table, 0));
                        Assert.Equal(new[] { "113.25", "114.25", "" }, Column(table, 1));
                        Pickers(form, Headers);
                        Assert.Equal(xls, Ui.Field<TextBox>(form, "textBox4").Text);
                        form.Close();
                    };
                    Application.Run(form);
                }
            });
        }

        [Fact]
        public void FileOpenMenuLoadsXlsxThenCsvAndThePickersHoldOnlyTheLastHeaders()
        {
            string xlsx = Workbook(".xlsx");
            string csv = TempFile("站点.csv");
            File.WriteAllText(csv, "站名,X,Y,备注\r\n\"甲,站\",113.25,23.5,\"说\"\"明\"\"\"\r\n", new UTF8Encoding(true));
            Ui.Run(() =>
            {
                var form = new Form1();
                Open(form, xlsx, () => ClickMenu(form, "文件", "打开"));
                Assert.Equal(new[] { "甲站", "乙站", "" }, Column(Grid(form, Headers), 0));
                Pickers(form, Headers);

                Open(form, csv, () => ClickMenu(form, "文件", "打开"));
                string[] headers = { "站名", "X", "Y", "备注", "未选定" };
                DataTable table = Grid(form, headers);
                Assert.Equal(new object[] { "甲,站", "113.25", "23.5", "说\"明\"", DBNull.Value }, table.Rows[0].ItemArray);
                Assert.Equal(2, table.Rows.Count);
                Pickers(form, headers);
                Assert.Equal(headers, Ui.Field<ComboBox>(form, "comboBoxPairStyletag").Items.Cast<string>().ToArray());
            });
        }

        [Fact]
        public void TemplateXlsListsItsSheetsAndADoubleClickLoadsTheSecond()
        {
            string xls = Workbook(".xls");
            Ui.Run(() =>
            {
                var form = new Form1();
                Open(form, xls, () => ClickMenu(form, "批量生成", "打开模板表"));
                ListBox sheets = Ui.Field<ListBox>(form, "listBox1");
                Assert.Equal(new[] { "站点$", "线路$" }, sheets.Items.Cast<string>().ToArray());
                Assert.Equal(new[] { "甲站", "乙站", "" }, Column(Grid(form, Headers), 0));
                Pickers(form, Headers);

                sheets.SelectedIndex = 1;
                Ui.Call(form, "listBox1_DoubleClick", sheets, EventArgs.Empty);
                DataTable table = Grid(form, Headers);
                Assert.Equal(new[] { "一号线", "二号线", "三号线" }, Column(table, 0));
                Assert.Equal(new[] { "23.5", "24.5", "25.5" }, Column(table, 2));
                Pickers(form, Headers);
            });
        }

        [Fact]
        public void TemplateCsvReadsQuotedFieldsOfAChineseWindowsFile()
        {
            // Excel on Chinese Windows saves CSV in code page 936; a quoted field may hold commas,
            // doubled quotes and a line break.
            string csv = TempFile("模板 表.csv");
            File.WriteAllBytes(csv, Encoding.GetEncoding(936).GetBytes(
                "名称,经度,纬度,备注\r\n\"甲,站\",113.25,23.5,\"第一行\r\n第二行\"\r\n乙站,114.25,24.5,\"\"\"引号\"\"\"\r\n"));
            Ui.Run(() =>
            {
                var form = new Form1();
                Open(form, csv, () => ClickMenu(form, "批量生成", "打开模板表"));
                string[] headers = { "名称", "经度", "纬度", "备注", "未选定" };
                DataTable table = Grid(form, headers);
                Assert.Equal(new[] { "甲,站", "乙站" }, Column(table, 0));
                Assert.Equal(new[] { "113.25", "114.25" }, Column(table, 1));
                Assert.Equal(new[] { "第一行\r\n第二行", "\"引号\"" }, Column(table, 3));
                Pickers(form, headers);
                Assert.Equal(csv, Ui.Field<string>(form, "filename"));
            });
        }

        [Fact]
        public void CancellingEachOpenDialogKeepsTheGrid()
        {
            string xls = Workbook(".xls");
            Ui.Run(() =>
            {
                var form = new Form1();
                Open(form, xls, () => ClickMenu(form, "文件", "打开"));
                DataTable table = Grid(form, Headers);

                Open(form, null, () => ClickMenu(form, "文件", "打开"));
                Open(form, null, () => Ui.Call(form, "button2_Click", form, EventArgs.Empty));
                Open(form, null, () => ClickMenu(form, "批量生成", "打开模板表"));
                Assert.Same(table, Grid(form, Headers));
                Assert.Equal(3, table.Rows.Count);
                Pickers(form, Headers);
            });
        }
    }
}
