/*
 * Drives the main window's table loading through its real handlers: each test writes a workbook or
 * CSV to a fresh temp folder, answers openFileDialog1 with that path or a cancel, then checks the
 * grid, the column pickers and the open flag. The grid carries an extra 未选定 column after the
 * file's headers, and the checked pickers list the same headers and sit on that placeholder after
 * each load. Reopening after the pickers were moved shows they are reset, and cancelling shows the
 * bound table is left as it was.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EXCEL转KML高级模式通用版本改版;
using NPOI.SS.UserModel;
using Xunit;

namespace ExcelToKml.Tests
{
    /// <summary>Loading a table into the main window's grid: 打开XLS, 文件 → 打开, 批量生成 → 打开模板表, the sheet list.</summary>
    public class TableLoadTests
    {
        /// <summary>
        /// The three headers the test sheets carry, followed by the placeholder column that the
        /// grid and pickers add.
        /// </summary>
        static readonly string[] Headers = { "名称", "经度", "纬度", "未选定" };
        /// <summary>Pickers that jobs test for the placeholder's text.</summary>
        static readonly string[] Chosen = { "AltcomBox", "comboBox1kindtag", "comboBox1PolygonName", "comboBox6PolorFillColor", "comboBox1半径", "comboBox5倾角" };

        /// <summary>A workbook with the sheets 站点 (two rows) and 线路 (three rows), headers 名称, 经度, 纬度.</summary>
        static string Workbook(string ext)
        {
            // Both the folder name and the file name hold Chinese text, and the folder prefix ends
            // in a space, so loading must cope with such paths.
            string path = TestFiles.TempFile("表格 ", "表格" + ext);
            IWorkbook book = TestFiles.NewWorkbook(path);
            TestFiles.AddSheet(book, "站点", Sheet("甲站", "乙站"));
            TestFiles.AddSheet(book, "线路", Sheet("一号线", "二号线", "三号线"));
            return TestFiles.Save(book, path);
        }

        static object[][] Sheet(params string[] names)
        {
            // Row 0 is the header; row i+1 holds names[i] at longitude 113.25 + i and latitude
            // 23.5 + i, so 二号线 sits at 114.25, 24.5.
            var rows = new List<object[]> { Headers.Take(3).ToArray<object>() };
            for (int i = 0; i < names.Length; i++) rows.Add(new object[] { names[i], 113.25 + i, 23.5 + i });
            return rows.ToArray();
        }

        /// <summary>Answers the next showing of openFileDialog1 with path (null cancels) while click runs; it shows once.</summary>
        static void Open(Form1 form, string path, Action click)
        {
            // Ui.Answer returns how often the dialog was shown; exactly one showing is required,
            // so a click that opens no dialog or two fails here.
            Assert.Equal(1, Ui.Answer(Ui.Field<OpenFileDialog>(form, "openFileDialog1"), path, click));
        }

        static DataTable Grid(Form1 form, params string[] headers)
        {
            DataGridView grid = Ui.Field<DataGridView>(form, "dataGridView1");
            Assert.Equal(headers, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToArray());
            return (DataTable)grid.DataSource;
        }

        static string[] Column(DataTable table, int column)
        {
            // Convert.ToString turns DBNull into an empty string, which is why blank cells read as
            // "" in the expected arrays.
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).ToArray();
        }

        /// <summary>The column pickers list the grid's headers, and those that default to the placeholder show it.</summary>
        static void Pickers(Form1 form, params string[] headers)
        {
            foreach (string name in new[] { "LatitudeColumncomboBox1", "LongitudeColumncomboBox1", "NormalIconColorcomboBox7", "comboBox1PolygonName", "comboBox1半径", "AltcomBox", "comboBox1kindtag", "comboBoxPairStyle", "comboBoxLineHight", "comboBox1" })
                Assert.Equal(headers, Ui.Field<ComboBox>(form, name).Items.Cast<string>().ToArray());
            foreach (string name in new[] { "IconNameColumns", "IconInnerTextColumns", "checkedListBox2", "targetexcelname" })
                Assert.Equal(headers, Ui.Field<CheckedListBox>(form, name).Items.Cast<string>().ToArray());
            Assert.Equal("未选定", Ui.Field<ComboBox>(form, "LatitudeColumncomboBox1").SelectedItem);
            Assert.Equal("未选定", Ui.Field<ComboBox>(form, "NormalIconColorcomboBox7").SelectedItem);
            foreach (string name in Chosen) Assert.Equal("未选定", Ui.Field<ComboBox>(form, name).SelectedItem);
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
                        // The .xls load yields one more row than the sheet's two data rows, and
                        // its cells are empty.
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
            // An upper-case extension, which the dialog lists too.
            string csv = TestFiles.TempFile("表格 ", "站点.CSV");
            File.WriteAllText(csv, "站名,X,Y,备注\r\n甲站,113.25,23.5,说明\r\n");
            Ui.Run(() =>
            {
                var form = new Form1();
                Open(form, xlsx, () => Ui.Menu(form, "文件", "打开").PerformClick());
                Assert.Equal(new[] { "甲站", "乙站", "" }, Column(Grid(form, Headers), 0));
                Pickers(form, Headers);
                // Moving every Chosen picker off the placeholder lets the next load prove it
                // resets them.
                foreach (string name in Chosen) Ui.Field<ComboBox>(form, name).SelectedIndex = 1;

                Open(form, csv, () => Ui.Menu(form, "文件", "打开").PerformClick());
                string[] headers = { "站名", "X", "Y", "备注", "未选定" };
                DataTable table = Grid(form, headers);
                // CSV values arrive as text, and the added 未选定 column is DBNull in the data row.
                Assert.Equal(new object[] { "甲站", "113.25", "23.5", "说明", DBNull.Value }, table.Rows[0].ItemArray);
                Assert.Equal(2, table.Rows.Count);
                Pickers(form, headers);
                // comboBoxPairStyletag is checked only after the CSV load, where it too lists the
                // new headers.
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
                Open(form, xls, () => Ui.Menu(form, "批量生成", "打开模板表").PerformClick());
                ListBox sheets = Ui.Field<ListBox>(form, "listBox1");
                // Sheets are listed by their names with a trailing $, in workbook order.
                Assert.Equal(new[] { "站点$", "线路$" }, sheets.Items.Cast<string>().ToArray());
                // Opening the template also loads the first sheet, with the same extra empty row
                // as the other loads.
                Assert.Equal(new[] { "甲站", "乙站", "" }, Column(Grid(form, Headers), 0));
                Pickers(form, Headers);

                sheets.SelectedIndex = 1;
                // The double-click handler is called directly with index 1 selected, so the 线路
                // sheet is loaded.
                Ui.Call(form, "listBox1_DoubleClick", sheets, EventArgs.Empty);
                DataTable table = Grid(form, Headers);
                // Unlike the first load, a sheet loaded from the list has no extra row: three
                // lines give three rows.
                Assert.Equal(new[] { "一号线", "二号线", "三号线" }, Column(table, 0));
                Assert.Equal(new[] { "23.5", "24.5", "25.5" }, Column(table, 2));
                Pickers(form, Headers);

                foreach (string name in Chosen) Ui.Field<ComboBox>(form, name).SelectedIndex = 1;
                Open(form, xls, () => Ui.Menu(form, "批量生成", "打开模板表").PerformClick());
                Pickers(form, Headers);

                // A .csv template is read by the text driver from its folder and its file name.
                string csv = TestFiles.TempFile("表格 ", "模板 表.csv");
                File.WriteAllText(csv, "名称,经度,纬度\r\n甲站,113.25,23.5\r\n");
                Open(form, csv, () => Ui.Menu(form, "批量生成", "打开模板表").PerformClick());
                // The CSV template yields only its one data row, with no extra blank row.
                Assert.Equal(new[] { "甲站" }, Column(Grid(form, Headers), 0));
                // The dialog lists a name with an upper-case extension too, and it opens the same way.
                string upper = TestFiles.TempFile("表格 ", "模板.CSV");
                File.WriteAllText(upper, "名称,经度,纬度\r\n乙站,114.25,24.5\r\n");
                Open(form, upper, () => Ui.Menu(form, "批量生成", "打开模板表").PerformClick());
                Assert.Equal(new[] { "乙站" }, Column(Grid(form, Headers), 0));
            });
        }

        [Fact]
        public void CancellingEachOpenDialogKeepsTheGrid()
        {
            string xls = Workbook(".xls");
            Ui.Run(() =>
            {
                var form = new Form1();
                Open(form, xls, () => Ui.Menu(form, "文件", "打开").PerformClick());
                DataTable table = Grid(form, Headers);

                Open(form, null, () => Ui.Menu(form, "文件", "打开").PerformClick());
                // The form is never shown in this test, and Button.PerformClick raises Click only
                // on a control that can be selected, so the open button's handler is called
                // directly.
                Open(form, null, () => Ui.Call(form, "button2_Click", form, EventArgs.Empty));
                Open(form, null, () => Ui.Menu(form, "批量生成", "打开模板表").PerformClick());
                // Assert.Same shows that none of the three cancels rebound the grid or replaced
                // its table.
                Assert.Same(table, Grid(form, Headers));
                // Three rows: the two data rows and the extra empty row from the first load.
                Assert.Equal(3, table.Rows.Count);
                Pickers(form, Headers);
            });
        }
    }
}
