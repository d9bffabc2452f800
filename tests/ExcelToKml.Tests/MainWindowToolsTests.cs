/*
 * Drives the main window through its settings, database, coordinate and window-opening actions,
 * and checks what each leaves in the grid, the combo boxes, the message boxes, files on disk and
 * started programs. Every test runs inside Ui.Run, and most run inside a MessageBoxAnswerer whose
 * Texts the assertions compare as an exact ordered list, so one extra message fails a test. Tables
 * come from Xls and Mdb, which write fresh temporary files. Controls are reached by field name
 * through Ui.Field and handlers are called by name with Ui.Call, so renaming a control or a
 * handler breaks these tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EXCEL转KML高级模式通用版本改版;
using Xunit;

namespace ExcelToKml.Tests
{
    /// <summary>Main window: settings (INI), the database tabs, the coordinate tools, the other windows.</summary>
    public class MainWindowToolsTests
    {
        #region helpers

        /// <summary>An .xls whose first row holds the column names.</summary>
        static string Xls(params object[][] rows)
        {
            // The file name ends in 表.xls under a fresh temporary name, so tests never share a
            // workbook.
            return TestFiles.Workbook(TestFiles.TempFile("mainwindow-", "表.xls"), rows);
        }

        /// <summary>An Access database as the OleDb stand-in serves it: an SQLite file named .mdb.</summary>
        static string Mdb()
        {
            // The file is created by SQLite under an .mdb name; the form's database code reads it
            // as its Access source.
            string path = TestFiles.TempFile("mainwindow-", "站点库.mdb");
            using (var c = new SQLiteConnection("Data Source=" + path))
            {
                c.Open();
                // 站点 gets two rows and 线路 none. The tests expect the tables listed in creation
                // order (站点, 线路) and the 站点 columns in declared order.
                foreach (string sql in new[] {
                    "create table 站点 (编号 text, 名称 text, 高度 real, 备注 text)",
                    "insert into 站点 values ('A1', '甲站', 12.5, '一')",
                    "insert into 站点 values ('B2', '乙站', 30, '二')",
                    "create table 线路 (线名 text, 长度 real)" })
                    new SQLiteCommand(sql, c).ExecuteNonQuery();
            }
            // The connection is disposed before the path is returned, so the form opens a file
            // that nothing else holds.
            return path;
        }

        static DataGridView Grid(Form1 form)
        {
            // Every grid assertion goes through this private field, which the form's database, SQL
            // and coordinate actions all write into.
            return Ui.Field<DataGridView>(form, "dataGridView1");
        }

        static string Cell(Form1 form, int column, int row)
        {
            // Invariant culture makes numbers read back as "12.5" or "30" whatever the machine's
            // locale is.
            return Convert.ToString(Grid(form)[column, row].Value, CultureInfo.InvariantCulture);
        }

        /// <summary>Picks an icon in the icon picker the button opens.</summary>
        static void PickIcon(Form1 form, string handler, string icon)
        {
            // The handler opens the picker first; Ui.PickIcon then chooses the named file in it.
            Ui.Call(form, handler, form, EventArgs.Empty);
            Ui.PickIcon(icon);
        }

        /// <summary>What the INI code saves of each control, by control name.</summary>
        static Dictionary<string, string> States(Control parent, Dictionary<string, string> into = null)
        {
            // One dictionary is threaded through the recursion, so a nested control whose name
            // repeats overwrites the earlier entry.
            into = into ?? new Dictionary<string, string>();
            foreach (Control c in parent.Controls)
            {
                // The checks are exclusive and go from most to least specific; anything else, such
                // as a panel, records nothing but is still searched for children.
                if (c is ComboBox) into[c.Name] = c.Text;
                else if (c is CheckedListBox) into[c.Name] = string.Join(",", ((CheckedListBox)c).CheckedIndices.Cast<int>());
                else if (c is TextBox) into[c.Name] = c.Text;
                else if (c is CheckBox) into[c.Name] = ((CheckBox)c).Checked.ToString();
                else if (c is RadioButton) into[c.Name] = ((RadioButton)c).Checked.ToString();
                else if (c is NumericUpDown) into[c.Name] = ((NumericUpDown)c).Value.ToString(CultureInfo.InvariantCulture);
                else if (c is Button) into[c.Name] = ((Button)c).BackColor.ToArgb() + " " + (c.BackgroundImage == null ? "" : c.BackgroundImage.Tag);
                // A NumericUpDown is made of child controls of its own, which would otherwise add
                // extra entries next to its Value.
                if (!(c is NumericUpDown)) States(c, into);
            }
            return into;
        }

        /// <summary>
        /// These libc calls exist only on Unix-like systems, so StartedProgramsOutput works only
        /// there.
        /// </summary>
        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int open(string path, int flags, int mode);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>
        /// Runs body with this process's standard output sent to a file, so that what the programs it starts
        /// (the Explorer stand-in) print can be read; waits until count lines came.
        /// </summary>
        static string[] StartedProgramsOutput(Action body, int count)
        {
            // A fresh file per call means the lines read later come only from this body.
            string log = TestFiles.TempFile("mainwindow-", "stdout.txt");
            // Flushing first keeps text already buffered by Console from landing in the capture
            // file.
            Console.Out.Flush();
            // dup(1) keeps a copy of the real standard output so it can be put back; the mode 0644
            // is given in octal.
            int saved = dup(1), file = open(log, 1 | 64 | 512, Convert.ToInt32("644", 8)); // O_WRONLY|O_CREAT|O_TRUNC
            dup2(file, 1);
            // After dup2, descriptor 1 refers to the file, so the separate descriptor is no longer
            // needed.
            close(file);
            try { body(); }
            finally { Console.Out.Flush(); dup2(saved, 1); close(saved); }
            var watch = Stopwatch.StartNew();
            string[] lines;
            // Started programs print on their own schedule, so the file is polled every 50 ms for
            // up to 5 s; after that the lines found so far are returned and the caller's count
            // check fails.
            while ((lines = File.ReadAllLines(log)).Length < count && watch.ElapsedMilliseconds < 5000)
                System.Threading.Thread.Sleep(50);
            return lines;
        }

        /// <summary>Copies a data file of the program from the build output to Application.StartupPath.</summary>
        static void InstallBesideProgram(string name)
        {
            // Overwrites any earlier copy, so tests may install the same file more than once.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(Application.StartupPath, name), true);
        }

        #endregion

        #region jobs

        [Fact]
        public void SettingsSavedAndReadBackWithButtonsAndMenus()
        {
            // One data row: column 0 is the name, column 1 the longitude, column 2 the latitude.
            string xls = Xls(new object[] { "名称", "经度", "纬度" }, new object[] { "甲", 113.25, 23.125 });
            // The second path has no extension on purpose, because the menu save appends ".ini" to
            // it.
            string a = TestFiles.TempFile("mainwindow-", "设置.ini"), b = TestFiles.TempFile("mainwindow-", "设置2");
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                {
                    // The window is never shown; its handlers are driven directly while it stays
                    // hidden.
                    var first = new Form1();
                    Ui.OpenTable(first, xls);
                    PickIcon(first, "NormalIcon_Click", "red-pushpin.png");
                    PickIcon(first, "HiglightIcon_Click", "ylw-pushpin.png");
                    Ui.Field<Button>(first, "NormalIconColorButton8").BackColor = System.Drawing.Color.FromArgb(10, 20, 30);
                    Ui.Field<CheckBox>(first, "checkBox1").Checked = true;
                    Ui.Field<CheckBox>(first, "ShareIconCheckedBox").Checked = false;
                    Ui.Field<TextBox>(first, "textBox2").Text = "说明 a=b";
                    Ui.Field<ComboBox>(first, "LongitudeColumncomboBox1").SelectedIndex = 1;
                    Ui.Field<ComboBox>(first, "LatitudeColumncomboBox1").SelectedIndex = 2;
                    Ui.Field<ComboBox>(first, "LineModecomboBox1").SelectedIndex = 3;
                    Ui.Field<CheckedListBox>(first, "IconInnerTextColumns").SetItemChecked(2, true);
                    Ui.Field<RadioButton>(first, "InSameRowradioButton2").Checked = true;
                    Ui.Field<RadioButton>(first, "rB_dmsStyle").Checked = true;
                    Ui.Field<NumericUpDown>(first, "NormalIconScale").Value = 2.5m;
                    // Snapshot of every control's state after the changes above; both reloaded
                    // windows must match it exactly.
                    var saved = States(first);
                    // The button's state string ends with the image Tag, so the picked icon is
                    // stored by its path under 图标/pushpin.
                    Assert.EndsWith("图标/pushpin/red-pushpin.png", saved["NormalIcon"]);

                    // 保存设置 (disabled by the trial: its handler), then 设置 → 读取ini脚本 in a new window.
                    Ui.Answer(first.saveFileDialog1, a, () => Ui.Call(first, "button6_Click", first, EventArgs.Empty));
                    // A fresh window only has defaults, so any setting the INI file misses shows
                    // up as a difference in States.
                    var second = new Form1();
                    Ui.Answer(Ui.Field<OpenFileDialog>(second, "openFileDialog1"), a, Ui.Menu(second, "设置", "读取ini脚本").PerformClick);
                    Assert.Equal(saved, States(second));

                    // 设置 → 保存ini脚本 (".ini" is added), then 读取配制 in a third window.
                    Ui.Answer(second.saveFileDialog1, b, Ui.Menu(second, "设置", "保存ini脚本").PerformClick);
                    var third = new Form1();
                    // button7_Click is public and is called directly with the ".ini" path that the
                    // save produced.
                    Ui.Answer(Ui.Field<OpenFileDialog>(third, "openFileDialog1"), b + ".ini", () => third.button7_Click(third, EventArgs.Empty));
                    Assert.Equal(saved, States(third));
                    // Beyond the Tag checked by States, the icon image itself must be loaded from
                    // the stored path.
                    Assert.NotNull(third.NormalIcon.BackgroundImage);
                    // Each of the two saves shows the same message, and the two reads show none.
                    Assert.Equal(new[] { "保存设置完成", "保存设置完成" }, boxes.Texts);
                }
            });
        }

        [Fact]
        public void DatabaseTableJoinedToGridByKey()
        {
            // The key 站号 is in column 2; the rows are in B2, A1 order, the reverse of the
            // database.
            string xls = Xls(new object[] { "经度", "纬度", "站号", "说明" },
                new object[] { 113.25, 23.125, "B2", "x" }, new object[] { 114.5, 22.5, "A1", "y" });
            string mdb = Mdb();
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    Ui.OpenTable(form, xls);
                    // button28_Click loads the chosen database into the join tab and lists its
                    // tables in comboBox1database.
                    Ui.Answer(Ui.Field<OpenFileDialog>(form, "openFileDialog1"), mdb, () => Ui.Call(form, "button28_Click", form, EventArgs.Empty));
                    var tables = Ui.Field<ComboBox>(form, "comboBox1database");
                    Assert.Equal(new object[] { "站点", "线路" }, tables.Items.Cast<object>());
                    // Picking a table fills the column list with that table's fields in declared
                    // order.
                    tables.SelectedIndex = 0;
                    Assert.Equal(new object[] { "编号", "名称", "高度", "备注" }, Ui.Field<CheckedListBox>(form, "checkedListBox1database").Items.Cast<object>());
                    Ui.Field<ComboBox>(form, "comboBox1name").SelectedIndex = 0;  // 编号
                    Ui.Field<ComboBox>(form, "comboBox1").SelectedIndex = 2;      // 站号
                    // Joins each grid row to the database record whose 编号 equals the row's 站号.
                    Ui.Call(form, "button29_Click", form, EventArgs.Empty);

                    // The joined table keeps the grid's row order, puts the database fields first
                    // and then the grid's columns, and suffixes each column name with its
                    // position.
                    Assert.Equal(new[] { "B2", "乙站", "30", "二", "113.25", "23.125", "B2" }, Row(form, 0, "编号0", "名称1", "高度2", "备注3", "经度4", "纬度5", "站号6"));
                    Assert.Equal(new[] { "A1", "甲站", "12.5", "一", "114.5", "22.5", "A1" }, Row(form, 1, "编号0", "名称1", "高度2", "备注3", "经度4", "纬度5", "站号6"));
                    Assert.Equal(2, ((DataTable)Grid(form).DataSource).Rows.Count);
                    // The coordinate combo boxes are refilled with the renamed columns after the
                    // join.
                    Assert.Contains("经度4", Ui.Field<ComboBox>(form, "LongitudeColumncomboBox1").Items.Cast<object>());

                    // Another table opened in the same window joins into a table of its own; a key
                    // with no database record is left out.
                    Ui.OpenTable(form, Xls(new object[] { "站号", "经度" }, new object[] { "A1", 100.0 }, new object[] { "C3", 101.0 }));
                    // Index 0 is now 站号, because the newly opened table's columns replace the
                    // earlier ones in this combo box; the key field 编号 stays selected.
                    Ui.Field<ComboBox>(form, "comboBox1").SelectedIndex = 0;      // 站号
                    Ui.Call(form, "button29_Click", form, EventArgs.Empty);
                    // C3 has no record and is dropped, which leaves A1 as the only row and
                    // renumbers the columns from 0 again.
                    Assert.Equal(new[] { "A1", "甲站", "12.5", "一", "A1" }, Row(form, 0, "编号0", "名称1", "高度2", "备注3", "站号4"));
                    Assert.Equal(1, ((DataTable)Grid(form).DataSource).Rows.Count);
                }
            });
        }

        static string[] Row(Form1 form, int row, params string[] columns)
        {
            DataTable table = (DataTable)Grid(form).DataSource;
            // Values are looked up by column name, so the suffixed names from the join must be
            // given exactly.
            return columns.Select(n => Convert.ToString(table.Rows[row][n], CultureInfo.InvariantCulture)).ToArray();
        }

        [Fact]
        public void SqlRunFromDatabaseIntoGrid()
        {
            string mdb = Mdb();
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    // button30_Click opens the database on the SQL tab and lists its tables in
                    // comboBox3.
                    Ui.Answer(Ui.Field<OpenFileDialog>(form, "openFileDialog1"), mdb, () => Ui.Call(form, "button30_Click", form, EventArgs.Empty));
                    var tables = Ui.Field<ComboBox>(form, "comboBox3");
                    Assert.Equal(new object[] { "站点", "线路" }, tables.Items.Cast<object>());
                    // Index 1 is 线路, so its two fields appear in checkedListBox1.
                    tables.SelectedIndex = 1;
                    Assert.Equal(new object[] { "线名", "长度" }, Ui.Field<CheckedListBox>(form, "checkedListBox1").Items.Cast<object>());

                    Ui.Field<TextBox>(form, "textBox3SQL").Text = "select 名称, 高度 from 站点 where 高度 > 20";
                    // The query result replaces the grid's data source; only 乙站 (30) passes the
                    // filter, while 甲站 (12.5) does not.
                    Ui.Call(form, "button31_Click", form, EventArgs.Empty);
                    Assert.Equal("名称", Grid(form).Columns[0].HeaderText);
                    Assert.Equal("乙站", Cell(form, 0, 0));
                    Assert.Equal("30", Cell(form, 1, 0));
                    Assert.Equal(1, ((DataTable)Grid(form).DataSource).Rows.Count);
                    // The coordinate combo boxes take the result's column names, so they can be
                    // pointed at query columns.
                    Assert.Contains("高度", Ui.Field<ComboBox>(form, "LatitudeColumncomboBox1").Items.Cast<object>());
                }
            });
        }

        [Fact]
        public void Button34ShiftsEveryRowsCoordinatesInTheGrid()
        {
            // The second row sits at latitude 60, where cos is 0.5, which doubles the longitude
            // shift and separates it clearly from the first row's.
            string xls = Xls(new object[] { "名称", "经度", "纬度" }, new object[] { "甲", 113.25, 23.125 }, new object[] { "乙", 114.5, 60.0 });
            Ui.Run(() =>
            {
                var form = new Form1();
                Ui.OpenTable(form, xls);
                Ui.Field<ComboBox>(form, "LongitudeColumncomboBox1").SelectedIndex = 1;
                Ui.Field<ComboBox>(form, "LatitudeColumncomboBox1").SelectedIndex = 2;
                // Moves every row's coordinates by the same fixed offset.
                Ui.Call(form, "button34_Click", form, EventArgs.Empty);
                // 0.00824 km at bearing 84.15°, 111 km a degree of latitude.
                double north = 0.00824 * Math.Cos(84.15 * Math.PI / 180) / 111, east = 0.00824 * Math.Sin(84.15 * Math.PI / 180) / 111;
                // Worked numbers: east ≈ 0.00824 × 0.9948 / 111 ≈ 7.385e-5°, divided by cos
                // 23.125° ≈ 0.9197 gives ≈ 8.03e-5° of longitude; north ≈ 0.00824 × 0.1019 / 111 ≈
                // 7.57e-6° of latitude.
                Assert.Equal(113.25 + east / Math.Cos(23.125 * Math.PI / 180), double.Parse(Cell(form, 1, 0), CultureInfo.InvariantCulture), 9);
                Assert.Equal(23.125 + north, double.Parse(Cell(form, 2, 0), CultureInfo.InvariantCulture), 9);
                Assert.Equal(114.5 + east / Math.Cos(60 * Math.PI / 180), double.Parse(Cell(form, 1, 1), CultureInfo.InvariantCulture), 9);
                Assert.Equal(60 + north, double.Parse(Cell(form, 2, 1), CultureInfo.InvariantCulture), 9);
                // The line after the data has no coordinates and must stay empty rather than
                // receive an offset.
                Assert.Equal("", Cell(form, 1, 2));
            });
        }

        [Fact]
        public void ProjectionRadiosConvertTheGridOncePerChoice()
        {
            string xls = Xls(new object[] { "名称", "经度", "纬度" }, new object[] { "甲", 116.404, 39.915 });
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    Ui.OpenTable(form, xls);
                    Ui.Field<ComboBox>(form, "LongitudeColumncomboBox1").SelectedIndex = 1;
                    Ui.Field<ComboBox>(form, "LatitudeColumncomboBox1").SelectedIndex = 2;
                    var toGcj = Ui.Field<RadioButton>(form, "radioButton3");
                    // PerformClick checks the radio and converts every row's coordinates in the
                    // grid in place.
                    toGcj.PerformClick();
                    Assert.Equal(116.41024449916938, double.Parse(Cell(form, 1, 0), CultureInfo.InvariantCulture), 7);
                    Assert.Equal(39.91640428150164, double.Parse(Cell(form, 2, 0), CultureInfo.InvariantCulture), 7);
                    // A second click on the already checked radio only shows the message and
                    // leaves the grid as it was.
                    toGcj.PerformClick();
                    Assert.Equal(116.41024449916938, double.Parse(Cell(form, 1, 0), CultureInfo.InvariantCulture), 7);
                    Assert.Equal(new[] { "已经选中，请不要反复选中" }, boxes.Texts);
                    // Converting back through the other radio restores the input to 7 decimal
                    // places, which also shows that the conversion was applied only once.
                    Ui.Field<RadioButton>(form, "radioButton2").PerformClick();
                    Assert.Equal(116.404, double.Parse(Cell(form, 1, 0), CultureInfo.InvariantCulture), 7);
                    Assert.Equal(39.915, double.Parse(Cell(form, 2, 0), CultureInfo.InvariantCulture), 7);
                    // The name column is not touched by the conversion.
                    Assert.Equal("甲", Cell(form, 0, 0));
                }
            });
        }

        [Fact]
        public void MenusAndButtonsOpenTheirWindowsFoldersAndManual()
        {
            Ui.Run(() =>
            {
                // The 帮助 menu opens this manual from Application.StartupPath, so it must be
                // installed there first.
                InstallBesideProgram("EXCEL转KML专家使用说明书2016924.doc");
                using (new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    // The actions run once the window is shown inside Application.Run, so the
                    // windows they open have a running message loop; the handler closes everything
                    // at the end, and that ends Run.
                    form.Shown += delegate
                    {
                        // The output folders sit at the root of the first logical drive.
                        string root = Directory.GetLogicalDrives()[0];
                        string manual = Path.Combine(Application.StartupPath, "EXCEL转KML专家使用说明书2016924.doc");
                        string[] printed = StartedProgramsOutput(() =>
                        {
                            foreach (string item in new[] { "查看缓存目录", "查看生成的目录", "查看生成的AotoCad文件目录", "查看生成的Shp文件目录" })
                            {
                                Ui.Menu(form, "查看", item).PerformClick();
                                // Each click starts a separate process, and the pause lets each
                                // one print before the next starts, so the lines come out in click
                                // order.
                                System.Threading.Thread.Sleep(200); // one at a time, in order
                            }
                            Ui.Menu(form, "帮助", "world文档").PerformClick();
                        }, 5);
                        Assert.Equal(new[] {
                            "explorer: " + root + "gisTempFile",
                            "explorer: " + root + "gisCovnertFile",
                            "explorer: " + Path.Combine(root + "gisCovnertFile", "AutoCad"),
                            "explorer: " + Path.Combine(root + "gisCovnertFile", "Eris Shape"),
                            "explorer: " + manual }, printed);
                        Assert.True(File.Exists(manual));

                        var opened = new List<Form>();
                        // Records the forms that a click adds to Application.OpenForms, so opened
                        // lists new windows in click order.
                        Action<Action> opens = click =>
                        {
                            var before = Application.OpenForms.Cast<Form>().ToList();
                            click();
                            opened.AddRange(Application.OpenForms.Cast<Form>().Except(before));
                        };
                        opens(() => Ui.Menu(form, "帮助", "软件注册").PerformClick());
                        opens(() => Ui.Field<Button>(form, "button1").PerformClick());
                        opens(() => Ui.Menu(form, "工具", "GPS相片转谷歌").PerformClick());
                        opens(() => Ui.Menu(form, "工具", "单表以关键字所在行分割成多表").PerformClick());
                        // Setting Checked raises the box's change handler just as a click does.
                        opens(() => Ui.Field<CheckBox>(form, "checkBox1").Checked = true);
                        // The five actions add four windows in all, so one of them opens none.
                        Assert.Equal(new[] { typeof(EXCEL转KML高级模式通用版本改版.Form2), typeof(KML处理专家.关于), typeof(photo2kml.Form3), typeof(分割符输入窗口) },
                            opened.Select(f => f.GetType()));
                        // Closing the opened windows and then the main form lets Application.Run
                        // return.
                        foreach (Form f in opened) f.Close();
                        form.Close();
                    };
                    Application.Run(form);
                }
            });
        }

        #endregion

        #region rules

        [Fact]
        public void DatabaseAndCoordinateToolsRefuseOrFallBack()
        {
            Ui.Run(() =>
            {
                // The fallback database point.mdb must be beside the program for the cancelled
                // choice to open it.
                InstallBesideProgram("point.mdb");
                using (var boxes = new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    // 选择数据库 cancelled: the program's own point.mdb (empty) is listed instead.
                    Ui.Answer(Ui.Field<OpenFileDialog>(form, "openFileDialog1"), null, () => Ui.Call(form, "button30_Click", form, EventArgs.Empty));
                    // The default database holds no tables, so the list stays empty and a single
                    // message is shown.
                    Assert.Empty(Ui.Field<ComboBox>(form, "comboBox3").Items);
                    Assert.Equal(new[] { "未选定法选择数据库，使用默认数据库，选择数据库功能为专业版本功能" }, boxes.Texts);

                    // SQL that fails is shown; the grid keeps what it had.
                    string mdb = Mdb();
                    Ui.Answer(Ui.Field<OpenFileDialog>(form, "openFileDialog1"), mdb, () => Ui.Call(form, "button30_Click", form, EventArgs.Empty));
                    Ui.Field<TextBox>(form, "textBox3SQL").Text = "select * from 站点";
                    // A valid query first puts the 站点 rows into the grid.
                    Ui.Call(form, "button31_Click", form, EventArgs.Empty);
                    Ui.Field<TextBox>(form, "textBox3SQL").Text = "select * from 没有这个表";
                    Ui.Call(form, "button31_Click", form, EventArgs.Empty);
                    // The error text is shown as the last message and names the missing table.
                    Assert.Contains("没有这个表", boxes.Texts.Last());
                    // The grid still shows the first query's rows.
                    Assert.Equal("A1", Cell(form, 0, 0));

                    // A projection radio with no coordinate columns chosen converts nothing and unchecks itself.
                    var fresh = new Form1();
                    var toGcj = Ui.Field<RadioButton>(fresh, "radioButton3");
                    toGcj.PerformClick();
                    // With no coordinate columns chosen, the handler unchecks the radio again, so
                    // a later click is treated as a first choice.
                    Assert.False(toGcj.Checked);
                    Assert.Equal("请设置经度所在列和纬度所在列", boxes.Texts.Last());
                }
            });
        }


        [Fact]
        public void SplitWindowSplitsTheTableAtEachRowHoldingTheKeyword()
        {
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                {
                    // The keyword row sits second in the data; its 经度 cell is empty.
                    string xls = Xls(new object[] { "名称", "经度" }, new object[] { "甲", 116.1 }, new object[] { "分段", "" }, new object[] { "乙", 116.2 }, new object[] { "丙", 116.3 });
                    var window = new 分割符输入窗口();
                    Ui.Field<TextBox>(window, "keywordTextBox").Text = "分段";
                    // okButton_Click asks for the workbook and splits it by the keyword typed in
                    // keywordTextBox.
                    Ui.Answer(Ui.Field<OpenFileDialog>(window, "openFileDialog1"), xls, () => Ui.Call(window, "okButton_Click", window, EventArgs.Empty));

                    Assert.Equal("已经分割成2个表", boxes.Texts.Last());
                    // The parts are written beside the source as <name>_1.xls, <name>_2.xls and so
                    // on.
                    string first = Path.ChangeExtension(xls, null) + "_1.xls", second = Path.ChangeExtension(xls, null) + "_2.xls";
                    using (var fs = File.OpenRead(first))
                        Assert.Equal(2, new NPOI.HSSF.UserModel.HSSFWorkbook(fs).GetSheetAt(0).PhysicalNumberOfRows);
                    using (var fs = File.OpenRead(second))
                    {
                        var sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(fs).GetSheetAt(0);
                        // The keyword row starts the second part, and no header row is copied into
                        // it.
                        Assert.Equal(new[] { "分段", "乙", "丙" }, Enumerable.Range(0, 3).Select(r => sheet.GetRow(r).GetCell(0).StringCellValue).ToArray());
                    }
                }
            });
        }
        #endregion
    }
}
