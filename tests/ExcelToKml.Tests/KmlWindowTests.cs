using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using KML处理专家;
using NPOI.SS.UserModel;
using WindowsApplication1;
using XmlExplorer.Controls;
using Xunit;

namespace ExcelToKml.Tests
{
    /// <summary>
    /// The jobs of the KML window KML处理专家.EXCEL和KML相互转换, run from its menus and buttons on
    /// KML and KMZ files written here, and the KML reading rules they rest on.
    /// </summary>
    public class KmlWindowTests
    {
        /// <summary>Two points (with and without altitude), a line, a polygon with a hole.</summary>
        internal const string Kml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<kml xmlns=""http://www.opengis.net/kml/2.2""><Document><name>测试</name>
<Style id=""红线""><LineStyle><color>ff0000ff</color><width>3</width></LineStyle></Style>
<Placemark><name>北京站</name><description>火车站</description><Point><coordinates>116.427,39.903,50</coordinates></Point></Placemark>
<Placemark><name>天安门</name><Point><coordinates>
  116.3975,39.9087
</coordinates></Point></Placemark>
<Placemark><name>长安街</name><styleUrl>#红线</styleUrl><LineString><altitudeMode>clampToGround</altitudeMode><coordinates>116.30,39.90,0
	116.35,39.905,0   116.40,39.91,0</coordinates></LineString></Placemark>
<Placemark><name>故宫</name><description>博物院</description><Polygon><outerBoundaryIs><LinearRing><coordinates>116.39,39.91,0 116.40,39.91,0 116.40,39.92,0 116.39,39.92,0 116.39,39.91,0</coordinates></LinearRing></outerBoundaryIs>
<innerBoundaryIs><LinearRing><coordinates>116.394,39.914 116.396,39.914 116.396,39.916 116.394,39.914</coordinates></LinearRing></innerBoundaryIs></Polygon></Placemark>
</Document></kml>";

        /// <summary>Two line segments that continue each other, and a repeated point.</summary>
        const string Segments = @"<kml xmlns=""http://www.opengis.net/kml/2.2""><Document>
<Placemark><name>一段</name><LineString><coordinates>116.30,39.90,0 116.31,39.90,0</coordinates></LineString></Placemark>
<Placemark><name>二段</name><LineString><coordinates>116.31,39.90,0 116.32,39.91,0</coordinates></LineString></Placemark>
<Placemark><name>甲</name><Point><coordinates>116.1,39.1,0</coordinates></Point></Placemark>
<Placemark><name>乙</name><Point><coordinates>116.1,39.1,0</coordinates></Point></Placemark>
<Placemark><name>丙</name><Point><coordinates>116.2,39.2,0</coordinates></Point></Placemark>
</Document></kml>";

        static readonly XNamespace K = TestFiles.K;

        static string Write(string dir, string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        static string Kmz(string dir, string name, string kml)
        {
            string path = Path.Combine(dir, name);
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.AddEntry("doc.kml", kml);
                zip.Save(path);
            }
            return path;
        }

        /// <summary>The first sheet of a workbook, every cell as text.</summary>
        internal static List<string[]> ReadXls(string path)
        {
            var rows = new List<string[]>();
            using (var fs = File.OpenRead(path))
            {
                ISheet sheet = WorkbookFactory.Create(fs).GetSheetAt(0);
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    rows.Add(row == null ? new string[0] : Enumerable.Range(0, row.LastCellNum).Select(j => row.GetCell(j) == null ? "" : row.GetCell(j).ToString()).ToArray());
                }
            }
            return rows;
        }

        static List<object[]> ReadDb(string path, string sql)
        {
            var rows = new List<object[]>();
            using (var c = new SQLiteConnection("Data Source=" + path))
            {
                c.Open();
                using (var r = new SQLiteCommand(sql, c).ExecuteReader())
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        r.GetValues(row);
                        rows.Add(row);
                    }
            }
            return rows;
        }

        /// <summary>Rows of a table, -1 while the table is not there yet.</summary>
        static long Count(string path, string table)
        {
            try { return (long)ReadDb(path, "select count(*) from " + table)[0][0]; }
            catch (SQLiteException) { return -1; }
        }

        /// <summary>Pumps the window's messages until done() holds (jobs on a worker thread).</summary>
        static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done());
        }

        static void Click(EXCEL和KML相互转换 w, string item)
        {
            Ui.Field<ToolStripMenuItem>(w, item).PerformClick();
        }

        /// <summary>文件 → 旧版kml转excel, keeping the current database.</summary>
        static EXCEL和KML相互转换 OpenOld(string kml)
        {
            var w = new EXCEL和KML相互转换();
            using (var d = new MessageBoxAnswerer(DialogResult.No, kml))
                Click(w, "打开kmlToolStripMenuItem");
            return w;
        }

        /// <summary>文件 → 超级kml转excel: the file into the three grids.</summary>
        static EXCEL和KML相互转换 OpenSuper(string kml)
        {
            var w = new EXCEL和KML相互转换();
            using (var d = new MessageBoxAnswerer(kml))
            {
                Click(w, "超级kml转excelToolStripMenuItem");
                Assert.Equal(new[] { "完成" }, d.Texts);
            }
            return w;
        }

        /// <summary>Opens the KML with 旧版kml转excel, runs a menu item that saves a KML, reads it.</summary>
        static XDocument Convert(string menuItem, string kml = Kml)
        {
            string dir = TestFiles.NewFolder("kmlwin-"), output = Path.Combine(dir, "结果.kml");
            string input = Write(dir, "测试.kml", kml);
            Ui.Run(() =>
            {
                var w = OpenOld(input);
                using (var d = new MessageBoxAnswerer(output))
                {
                    Click(w, menuItem);
                    Assert.Equal(new[] { "ok" }, d.Texts);
                }
            });
            return XDocument.Load(output);
        }

        static void Invoke(EXCEL和KML相互转换 w, string handler)
        {
            Ui.Call(w, handler, null, EventArgs.Empty);
        }

        #region 打开、统计
        [Fact]
        public void OpeningAKmlWithOrWithoutANewDatabaseCountsPointsLinesAndPolygons()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "测试.kml", Kml);
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                using (var d = new MessageBoxAnswerer(DialogResult.Yes, Path.Combine(dir, "调查"), kml))
                    Click(w, "打开kmlToolStripMenuItem");
                Assert.True(File.Exists(Path.Combine(dir, "调查.mdb")));
                Assert.EndsWith("当前数据库为:" + Path.Combine(dir, "调查.mdb") + Environment.NewLine + kml, Ui.Field<TextBox>(w, "textBox1").Text);
                Assert.Equal(kml, Ui.Field<TextBox>(w, "textBox4").Text);
                Assert.Equal("2", Ui.Field<TextBox>(w, "numberofpointtextBox3").Text);
                Assert.Equal("1", Ui.Field<TextBox>(w, "numberoflinetextBox4").Text);
                Assert.Equal("1", Ui.Field<TextBox>(w, "numberoflinearringtextBox5").Text);

                using (var d = new MessageBoxAnswerer(DialogResult.No, kml))
                    Click(w, "打开kmlToolStripMenuItem");
                Assert.Equal(Application.StartupPath + "\\原始数据.mdb", Ui.Field<string>(w, "datapath"));
            });
        }

        [Fact]
        public void ChangingTheDatabaseCopiesTheEmptyOne()
        {
            string dir = TestFiles.NewFolder("kmlwin-");
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                using (var d = new MessageBoxAnswerer(DialogResult.Yes, Path.Combine(dir, "新库")))
                    Invoke(w, "button23_Click");
                Assert.Equal(Path.Combine(dir, "新库.mdb"), Ui.Field<string>(w, "datapath"));
                // The same name again replaces that database with the empty one.
                File.WriteAllText(Path.Combine(dir, "新库.mdb"), "old");
                using (var d = new MessageBoxAnswerer(DialogResult.Yes, Path.Combine(dir, "新库")))
                    Invoke(w, "button23_Click");
            });
            Assert.Equal(new FileInfo(Path.Combine(Application.StartupPath, "原始数据.mdb")).Length, new FileInfo(Path.Combine(dir, "新库.mdb")).Length);
        }

        [Fact]
        public void ElevationRequestFollowsTheFirstLine()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "测试.kml", Kml);
            Ui.Run(() =>
            {
                var w = OpenOld(kml);
                using (var d = new MessageBoxAnswerer())
                {
                    Invoke(w, "button24_Click");
                    Assert.Equal(new[] { "https://maps.googleapis.com/maps/api/elevation/xml?path=39.90,116.30|39.905,116.35|39.91,116.40&samples=200" }, d.Texts);
                }
            });
        }
        #endregion

        #region 导出excel
        [Fact]
        public void KmlToExcelWritesPointLineAndPolygonTablesInDegreesMinutesSeconds()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "测试.kml", Kml);
            Ui.Run(() =>
            {
                var w = OpenOld(kml);
                Ui.Field<CheckBox>(w, "checkBox1").Checked = true;
                using (var d = new MessageBoxAnswerer(Path.Combine(dir, "线.xls"), Path.Combine(dir, "面"), Path.Combine(dir, "点")))
                {
                    Click(w, "导出线文件格式的excelToolStripMenuItem");
                    Click(w, "导出面文件格式的excelToolStripMenuItem");
                    Click(w, "导出点文件格式的excelToolStripMenuItem");
                    Assert.Equal(3, d.Texts.Count(t => t.EndsWith(".xls 保存成功")));
                }
            });
            List<string[]> points = ReadXls(Path.Combine(dir, "点.xls"));
            Assert.Equal(new[] { "名称", "经度", "纬度", "高度", "描述" }, points[0]);
            Assert.Equal(new[] { "北京站", "116°25′37.2″", "39°54′10.8″", "50", "火车站" }, points[1]);
            Assert.Equal(new[] { "天安门", "116°23′51″", "39°54′31.32″", "0", "" }, points[2]);
            List<string[]> lines = ReadXls(Path.Combine(dir, "线.xls"));
            Assert.Equal(4, lines.Count);
            Assert.Equal(new[] { "长安街", "3", "116°24′0″", "39°54′36″", "0", "" }, lines[3]);
            List<string[]> polygons = ReadXls(Path.Combine(dir, "面.xls"));
            Assert.Equal(10, polygons.Count);
            Assert.Equal(new[] { "故宫", "外边界", "1", "116°23′24″", "39°54′36″", "0", "博物院" }, polygons[1]);
            Assert.Equal(new[] { "故宫", "内边界1", "4", "116°23′38.4″", "39°54′50.4″", "0", "" }, polygons[9]);
        }

        [Fact]
        public void SuperOpenReadsAKmzIntoTheThreeGridsThatTheExportsWrite()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kmz = Kmz(dir, "测试.kmz", Kml);
            Ui.Run(() =>
            {
                var w = OpenSuper(kmz);
                Assert.Equal(3, Ui.Field<DataGridView>(w, "dataGridView3").RowCount);
                using (var d = new MessageBoxAnswerer(Path.Combine(dir, "点"), Path.Combine(dir, "线")))
                {
                    Click(w, "导出点文件格式的excelToolStripMenuItem");
                    Invoke(w, "button3_Click_1");
                }
            });
            Assert.Equal(new[] { new[] { "名称", "经度", "纬度", "高程", "描述" }, new[] { "北京站", "116.427", "39.903", "50", "火车站" }, new[] { "天安门", "116.3975", "39.9087", "0", "" } },
                ReadXls(Path.Combine(dir, "点.xls")));
            Assert.Equal(new[] { new[] { "名称", "坐标", "描述" }, new[] { "长安街", "116.30,39.90,0 116.35,39.905,0 116.40,39.91,0", "" } },
                ReadXls(Path.Combine(dir, "线.xls")));
        }

        [Fact]
        public void LineTableWritesOneWorkbookPerLineWithGcjTurnedIntoWgs()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "段.kml", Segments);
            Ui.Run(() =>
            {
                var w = OpenSuper(kml);
                Assert.True(Ui.Field<CheckBox>(w, "checkBox2").Checked);
                using (var d = new MessageBoxAnswerer(dir))
                    Invoke(w, "button5_Click_1");
            });
            // Forward GCJ-02 of (116.29393801, 39.89874939) gives back (116.30, 39.90).
            Assert.Equal(new[] { "经度", "纬度" }, ReadXls(Path.Combine(dir, "一段0.xls"))[0]);
            Assert.Equal(new[] { "116.29393801", "39.89874939" }, ReadXls(Path.Combine(dir, "一段0.xls"))[1]);
            Assert.Equal(3, ReadXls(Path.Combine(dir, "二段1.xls")).Count);
        }

        [Fact]
        public void SegmentTableTakesTheFirstPointOfEachSegmentAndRefusesASingleLine()
        {
            string dir = TestFiles.NewFolder("kmlwin-");
            string one = Write(dir, "一条.kml", Kml), two = Write(dir, "两段.kml", Segments);
            string table = Path.Combine(Application.StartupPath, "二段.xls");
            Ui.Run(() =>
            {
                var w = OpenSuper(one);
                using (var d = new MessageBoxAnswerer())
                {
                    Invoke(w, "button6_Click_1");
                    Assert.Equal(new[] { "这是线条不是线段，请用导出线表" }, d.Texts);
                }
                w = OpenSuper(two);
                Ui.Field<CheckBox>(w, "checkBox2").Checked = false;
                using (var d = new MessageBoxAnswerer(DialogResult.Cancel))
                {
                    Invoke(w, "button6_Click_1");
                    Assert.Equal(new[] { "已经生成文件：" + table }, d.Texts);
                }
            });
            Assert.Equal(new[] { new[] { "经度", "纬度" }, new[] { "116.30", "39.90" }, new[] { "116.31", "39.90" } }, ReadXls(table));
            File.Delete(table);
        }

        [Fact]
        public void SegmentTableWithAllPointsListsEveryPointOfEverySegment()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "两段.kml", Segments);
            string table = Path.Combine(Application.StartupPath, "二段.xls");
            Ui.Run(() =>
            {
                var w = OpenSuper(kml);
                Ui.Field<CheckBox>(w, "checkBox2").Checked = false;
                using (var d = new MessageBoxAnswerer(DialogResult.OK))
                {
                    Invoke(w, "button7_Click_1");
                    Assert.Equal(new[] { "已经生成文件：" + table, table }, d.Texts);
                }
            });
            Assert.Equal(new[] { "116.30", "116.31", "116.31", "116.32" }, ReadXls(table).Skip(1).Select(r => r[0]));
            File.Delete(table);
        }

        [Fact]
        public void PointExportWithoutRepeatsLeavesOutARepeatedPoint()
        {
            // 丁 shares its longitude with 甲 and its latitude with 丙, and is kept.
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "点.kml", Segments.Replace("</Document>", "<Placemark><name>丁</name><Point><coordinates>116.1,39.2,0</coordinates></Point></Placemark></Document>"));
            Ui.Run(() =>
            {
                var w = OpenSuper(kml);
                using (var d = new MessageBoxAnswerer(Path.Combine(dir, "去重")))
                    Invoke(w, "button10_Click_1");
            });
            Assert.Equal(new[] { "名称", "甲", "丙", "丁" }, ReadXls(Path.Combine(dir, "去重.xls")).Select(r => r[0]));
        }

        [Fact]
        public void PointGridGoesToAnSqliteDatabase()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "测试.kml", Kml);
            Ui.Run(() =>
            {
                var w = OpenSuper(kml);
                using (var d = new MessageBoxAnswerer(Path.Combine(dir, "点库")))
                    Invoke(w, "button8_Click_1");
            });
            Assert.Equal(new[] { "北京站|116.427|39.903|50|火车站", "天安门|116.3975|39.9087|0|" },
                ReadDb(Path.Combine(dir, "点库.db"), "select 名称, 经度, 纬度, 高程, 描述 from 经纬度数据库").Select(r => string.Join("|", r)));
        }

        [Fact]
        public void PointGridGoesToAnRmapPointsTable()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "测试.kml", Kml);
            Ui.Run(() =>
            {
                var w = OpenSuper(kml);
                using (var d = new MessageBoxAnswerer(Path.Combine(dir, "rmap.db")))
                    Invoke(w, "button9_Click_1");
            });
            Assert.Equal(new[] { "北京站|39.903|116.427", "天安门|39.9087|116.3975" },
                ReadDb(Path.Combine(dir, "rmap.db"), "select name, lat, lon from points").Select(r => string.Join("|", r)));
        }
        #endregion

        #region 数据处理
        [Fact]
        public void PointsJoinIntoOneLine()
        {
            XDocument doc = Convert("kML点连成线ToolStripMenuItem");
            Assert.Equal(new[] { "北京站到天安门" }, TestFiles.Names(doc));
            Assert.Equal(new[] { "116.427,39.903,50 116.3975,39.9087" }, TestFiles.Coordinates(doc, "LineString"));
            Assert.Equal("#ABC", (string)doc.Descendants(K + "Placemark").Single().Element(K + "styleUrl"));
            Assert.Single(doc.Descendants(K + "StyleMap"), s => (string)s.Attribute("id") == "ABC");
        }

        [Fact]
        public void NeighbouringPointsJoinIntoSegments()
        {
            XDocument doc = Convert("kML点连成多段线ToolStripMenuItem", Segments);
            Assert.Equal(new[] { "甲到乙", "乙到丙" }, TestFiles.Names(doc));
            Assert.Equal(new[] { "116.1,39.1,0 116.1,39.1,0", "116.1,39.1,0 116.2,39.2,0" }, TestFiles.Coordinates(doc, "LineString"));
        }

        [Fact]
        public void PointsCloseIntoAPolygon()
        {
            XDocument doc = Convert("kML点连成面ToolStripMenuItem");
            Assert.Equal(new[] { "116.427,39.903,50 116.3975,39.9087 116.427,39.903,50" }, TestFiles.Coordinates(doc, "outerBoundaryIs"));
        }

        [Fact]
        public void LinesSplitIntoPoints()
        {
            XDocument doc = Convert("kML线拆成点ToolStripMenuItem");
            Assert.Equal(new[] { "长安街-1", "长安街-2", "长安街-3" }, TestFiles.Names(doc));
            Assert.Equal(new[] { "116.30,39.90,0", "116.35,39.905,0", "116.40,39.91,0" }, TestFiles.Coordinates(doc, "Point"));
        }

        [Fact]
        public void PolygonsSplitIntoPointsWithoutTheClosingPoint()
        {
            XDocument doc = Convert("kML面拆成点ToolStripMenuItem");
            Assert.Equal(7, TestFiles.Names(doc).Length);
            Assert.Equal(new[] { "116.39,39.91,0", "116.40,39.91,0", "116.40,39.92,0", "116.39,39.92,0", "116.394,39.914", "116.396,39.914", "116.396,39.916" },
                TestFiles.Coordinates(doc, "Point"));
        }

        [Fact]
        public void LinesSplitIntoSegments()
        {
            XDocument doc = Convert("kML线分解成多条线ToolStripMenuItem");
            Assert.Equal(new[] { "长安街第1段", "长安街第2段" }, TestFiles.Names(doc));
            Assert.Equal(new[] { "116.30,39.90,0 116.35,39.905,0", "116.35,39.905,0 116.40,39.91,0" }, TestFiles.Coordinates(doc, "LineString"));
        }

        [Fact]
        public void PolygonBoundariesSplitIntoSegments()
        {
            XDocument doc = Convert("kML面分解成多条线ToolStripMenuItem");
            Assert.Equal(Enumerable.Range(1, 7).Select(i => "故宫第" + i + "段"), TestFiles.Names(doc));
            Assert.Equal("116.396,39.916 116.394,39.914", TestFiles.Coordinates(doc, "LineString").Last());
        }

        [Fact]
        public void LineBufferIsAClosedOutlineAHundredMetresAway()
        {
            XDocument doc = Convert("kML线输出缓冲线ToolStripMenuItem");
            Assert.Equal(new[] { "长安街缓冲线" }, TestFiles.Names(doc));
            double[][] p = TestFiles.Coordinates(doc, "LineString").Single().Split(' ')
                .Select(c => c.Split(',').Take(2).Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).ToArray();
            Assert.Equal(7, p.Length);
            Assert.Equal(p[0], p[6]);
            // The start point moved 100 m square to the first segment, to its left (north-west).
            double kx = 111320 * Math.Cos(39.905 * Math.PI / 180), ky = 110574;
            double dx = (p[0][0] - 116.30) * kx, dy = (p[0][1] - 39.90) * ky;
            Assert.InRange(Math.Sqrt(dx * dx + dy * dy), 99.9, 100.1);
            Assert.True(dx < 0 && dy > 0);
            Assert.InRange(dx * (0.05 * kx) + dy * (0.005 * ky), -5, 5);
        }
        #endregion

        #region MIF、ACCESS、3D
        [Fact]
        public void KmlToMifWritesPointsLinesAndRegions()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "测试.kml", Kml);
            Ui.Run(() =>
            {
                var w = OpenOld(kml);
                using (var d = new MessageBoxAnswerer(Path.Combine(dir, "点.mif"), Path.Combine(dir, "线.mif"), Path.Combine(dir, "面.mif")))
                {
                    Click(w, "kML点转MIFToolStripMenuItem");
                    Click(w, "kML线转MIFToolStripMenuItem");
                    Click(w, "kML面转MIFToolStripMenuItem");
                }
            });
            Func<string, string[]> data = f => File.ReadAllLines(Path.Combine(dir, f)).SkipWhile(l => l != "Data").Skip(2).ToArray();
            Assert.StartsWith("Version 300", File.ReadAllText(Path.Combine(dir, "点.mif")));
            Assert.Equal(new[] { "Point 116.427 39.903", "    Symbol (35,0,12)", "Point 116.3975 39.9087", "    Symbol (35,0,12)" }, data("点.mif"));
            Assert.Equal(new[] { "Pline 3", "116.30 39.90", "116.35 39.905", "116.40 39.91", "    Pen (1,2,0)" }, data("线.mif"));
            string[] region = data("面.mif");
            Assert.Equal(new[] { "Region 2", "  5" }, region.Take(2));
            Assert.Equal("  4", region[7]);
            Assert.Equal("116.394 39.914", region[11]);
        }

        [Fact]
        public void KmlToAccessFillsPointLineAndPolygonTables()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "测试.kml", Kml), mdb = Path.Combine(dir, "库.mdb");
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                using (var d = new MessageBoxAnswerer(DialogResult.Yes, Path.Combine(dir, "库"), kml))
                    Click(w, "打开kmlToolStripMenuItem");
                using (var d = new MessageBoxAnswerer())
                {
                    Click(w, "kML面导入ACCESSToolStripMenuItem");
                    Click(w, "kML线导入ACCESSToolStripMenuItem");
                    WaitFor(() => d.Texts.Contains("you are clever"));
                    Click(w, "kML点导入ACCESSToolStripMenuItem");
                    WaitFor(() => Count(mdb, "点") == 2);
                }
            });
            Assert.Equal("北京站|火车站|116.427|39.903|50", string.Join("|", ReadDb(mdb, "select * from 点 order by 名称")[0]));
            Assert.Equal("长安街||3|116.30,39.90,0 116.35,39.905,0 116.40,39.91,0", string.Join("|", ReadDb(mdb, "select * from 线").Single()));
            Assert.Equal("故宫|博物院|5|116.39,39.91,0 116.40,39.91,0 116.40,39.92,0 116.39,39.92,0 116.39,39.91,0|116.394,39.914 116.396,39.914 116.396,39.916 116.394,39.914",
                string.Join("|", ReadDb(mdb, "select * from 面").Single()));
        }

        [Fact]
        public void KmlTo3DIsLockedAndBehindTheGatePutsTheModelOnEachPoint()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "测试.kml", Kml);
            Ui.Run(() =>
            {
                var w = OpenOld(kml);
                using (var d = new MessageBoxAnswerer())
                {
                    Click(w, "kML点转3DToolStripMenuItem");
                    Invoke(w, "button20_Click"); // 查找定位 shares the is3 gate
                    Assert.Equal(new[] { "此为高级版本的功能，注册后才能使用", "此为最高级版本的功能，请购买高级版本后使用" }, d.Texts);
                }
                // Behind the gate: what pointto3d runs when is3 is set.
                File.WriteAllText(Path.Combine(dir, "3d.kml"), Ui.Field<KML转换类>(w, "KM").kmlpointto3D(Ui.Field<string>(w, "kmltxt"), "c:\\SUPreview2.dae"));
            });
            XDocument doc = XDocument.Load(Path.Combine(dir, "3d.kml"));
            Assert.Equal(new[] { "北京站", "天安门" }, TestFiles.Names(doc));
            XElement model = doc.Descendants(K + "Model").First();
            Assert.Equal("116.427", (string)model.Descendants(K + "longitude").Single());
            Assert.Equal("39.903", (string)model.Descendants(K + "latitude").Single());
            Assert.Equal("c:\\SUPreview2.dae", (string)model.Descendants(K + "href").Single());
        }
        #endregion

        #region 批量
        static string BatchFolder(string dir)
        {
            string folder = Path.Combine(dir, "源");
            Directory.CreateDirectory(Path.Combine(folder, "子"));
            Write(folder, "甲.kml", Kml);
            Kmz(Path.Combine(folder, "子"), "乙.kmz", Segments);
            File.WriteAllText(Path.Combine(folder, "说明.txt"), "");
            return folder;
        }

        [Fact]
        public void BatchToAccessIsLockedAndBehindTheGateFillsTheBatchTables()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), folder = BatchFolder(dir), mdb = Path.Combine(dir, "批量.mdb");
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                using (var d = new MessageBoxAnswerer(DialogResult.Yes, Path.Combine(dir, "批量"), null))
                    Click(w, "打开kmlToolStripMenuItem");
                using (var d = new MessageBoxAnswerer())
                {
                    Click(w, "kmlkmz批量转accessToolStripMenuItem");
                    Assert.Equal(new[] { "注册后才能使用" }, d.Texts);
                }
                // Behind the gate: button21_Click holds the same code without the check.
                using (var d = new MessageBoxAnswerer(folder))
                {
                    Invoke(w, "button21_Click");
                    WaitFor(() => d.Texts.Contains("you are clever"));
                    Assert.Equal("2", d.Texts[0]);
                }
                Assert.EndsWith("完成2个文件", Ui.Field<TextBox>(w, "textBox2").Text);
            });
            Assert.Equal(new[] { "甲", "乙", "丙", "北京站", "天安门" }, ReadDb(mdb, "select 名称 from 批量导入点").Select(r => r[0]));
            Assert.Equal(new[] { "一段", "二段", "长安街" }, ReadDb(mdb, "select 名称 from 批量导入线").Select(r => r[0]));
            Assert.Equal(Path.Combine(folder, "甲.kml"), ReadDb(mdb, "select 文件名 from 批量导入面").Single()[0]);
        }

        [Fact]
        public void BatchSplitIsLockedAndBehindTheGateWritesAKmlPerGeometry()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), folder = BatchFolder(dir), output = Path.Combine(dir, "出");
            Directory.CreateDirectory(output);
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                using (var d = new MessageBoxAnswerer(DialogResult.Yes, Path.Combine(dir, "批量"), null))
                    Click(w, "打开kmlToolStripMenuItem");
                using (var d = new MessageBoxAnswerer())
                {
                    Click(w, "批量分割kmlToolStripMenuItem");
                    Assert.Equal(new[] { "注册后才能使用" }, d.Texts);
                }
                // Behind the gate: button22_Click holds the same code without the check.
                using (var d = new MessageBoxAnswerer(folder, output))
                {
                    Invoke(w, "button22_Click");
                    WaitFor(() => d.Texts.Contains("you are clever"));
                }
            });
            Assert.Equal(new[] { "乙_点.kml", "乙_线.kml", "甲_点.kml", "甲_线.kml", "甲_面.kml" },
                Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(new[] { "故宫" }, TestFiles.Names(XDocument.Load(Path.Combine(output, "甲_面.kml"))));
            Assert.Equal(new[] { "一段", "二段" }, TestFiles.Names(XDocument.Load(Path.Combine(output, "乙_线.kml"))));
        }

        [Fact]
        public void BatchToExcelIsLockedAndBehindTheGateListsEveryPlacemark()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), folder = BatchFolder(dir);
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                using (var d = new MessageBoxAnswerer())
                {
                    Click(w, "kmlkmz批量转excelToolStripMenuItem");
                    Assert.Equal(new[] { "注册后才能使用" }, d.Texts);
                }
                // Behind the gate: the search the handler's thread runs.
                DataGridView grid = Ui.Field<DataGridView>(w, "dataGridView1");
                Assert.Equal(2, new filesearch().SearchFiletodatagridview(folder, new[] { ".kml", ".kmz" }, grid));
                string[] rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value).ToArray();
                Assert.Equal(9, rows.Length);
                Assert.Equal("一段|116.30,39.90,0 116.31,39.90,0", rows[0]);
                Assert.Equal("天安门|116.3975,39.9087", rows[6]);
            });
        }

        [Fact]
        public void ExcelTablesOfAFolderTurnIntoOneKmlThroughTheMainWindow()
        {
            // The folder's name holds "&", which its Document name keeps.
            string dir = TestFiles.NewFolder("kmlwin-"), folder = Path.Combine(dir, "表格&1");
            Directory.CreateDirectory(Path.Combine(folder, "线面"));
            TestFiles.Workbook(Path.Combine(folder, "点.xls"), new[] { "地标名", "描述文本", "经度", "纬度", "高程", "图标颜色", "图标大小", "图标路径", "标签颜色", "标签大小" },
                new[] { "北京站", "火车站", "116.427", "39.903", "50", "ff00ffff", "1.2", "http://maps.google.com/mapfiles/kml/pushpin/red-pushpin.png", "ffffffff", "1" });
            TestFiles.Workbook(Path.Combine(folder, "线面", "线.xls"), new[] { "线路名", "线路坐标串", "描述文本", "线路颜色", "线路大小", "AltitudfeMode" },
                new[] { "长安街", "116.30,39.90,0 116.35,39.905,0", "大街", "ff0000ff", "3", "clampToGround" });
            TestFiles.Workbook(Path.Combine(folder, "线面", "面.xls"), new[] { "多边形名称", "多边形描述", "外环坐标", "内环坐标", "外边框颜色", "外边线大小", "填充颜色", "海拔模式" },
                new[] { "故宫", "博物院", "116.39,39.91,0 116.40,39.91,0 116.40,39.92,0 116.39,39.91,0", "", "ff00ff00", "2", "7f00ff00", "clampToGround" });
            TestFiles.Workbook(Path.Combine(folder, "其他.xls"), new[] { "名称", "值" }, new[] { "无关", "1" });
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                using (var d = new MessageBoxAnswerer(folder))
                {
                    Click(w, "本软件导出的excel逆向转换kmlToolStripMenuItem");
                    Assert.Equal(new[] { "已经生成相应的KML文件，请在刚选择的目录中查看结果" }, d.Texts);
                }
            });
            XDocument doc = XDocument.Load(Path.Combine(folder, "表格&1.kml"));
            Assert.Equal(folder, (string)doc.Root.Element(K + "Document").Element(K + "name"));
            Assert.Equal(new[] { "北京站", "故宫", "长安街" }, TestFiles.Names(doc).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(new[] { "116.427,39.903,0" }, TestFiles.Coordinates(doc, "Point"));
            Assert.Equal(new[] { "116.30,39.90,0 116.35,39.905,0" }, TestFiles.Coordinates(doc, "LineString"));
            Assert.Equal(new[] { "116.39,39.91,0 116.40,39.91,0 116.40,39.92,0 116.39,39.91,0" }, TestFiles.Coordinates(doc, "Polygon"));
            Assert.Contains(doc.Descendants(K + "IconStyle"), s => (string)s.Element(K + "color") == "ff00ffff"
                && (string)s.Element(K + "Icon").Element(K + "href") == "http://maps.google.com/mapfiles/kml/pushpin/red-pushpin.png");
            Assert.Contains(doc.Descendants(K + "PolyStyle"), s => (string)s.Element(K + "color") == "7f00ff00");
        }
        #endregion

        #region 新版kml转excel、表格、关于
        [Fact]
        public void NewKmlToExcelWritesTheThreeTemplatesBesideTheKmz()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Kmz(dir, "测试.kmz", Kml);
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                Ui.Field<CheckBox>(w, "checkBox1").Checked = true;
                using (var d = new MessageBoxAnswerer(kml))
                {
                    Click(w, "新版kml转excelToolStripMenuItem");
                    Assert.StartsWith("已经生成文件：", d.Texts.Single());
                }
            });
            string folder = Path.Combine(dir, "测试");
            Assert.Equal(new[] { "北京站", "火车站", "116°25′37.2″", "39°54′10.8″", "50", "ffffffff", "1", "http://maps.google.com/mapfiles/kml/pushpin/ylw-pushpin.png", "ffffffff", "1" },
                ReadXls(Path.Combine(folder, "测试_点.xls"))[1]);
            Assert.Equal(new[] { "长安街", "116.30,39.90,0 116.35,39.905,0 116.40,39.91,0", "", "ff0000ff", "3", "clampToGround" },
                ReadXls(Path.Combine(folder, "测试_线.xls"))[1]);
            Assert.Equal(new[] { "故宫", "博物院", "116.39,39.91,0 116.40,39.91,0 116.40,39.92,0 116.39,39.92,0 116.39,39.91,0", "116.394,39.914 116.396,39.914 116.396,39.916 116.394,39.914" },
                ReadXls(Path.Combine(folder, "测试_面.xls"))[1].Take(4));
        }

        [Fact]
        public void HtmlTableGoesToExcel()
        {
            string dir = TestFiles.NewFolder("kmlwin-");
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                Ui.Field<TextBox>(w, "textBox3").Text = "<p>x</p><table><tr><th>名称</th><th>经度</th></tr><tr><td>北京站</td><td>116.427</td></tr></table>";
                using (var d = new MessageBoxAnswerer(Path.Combine(dir, "表.xls")))
                    Invoke(w, "button1_Click_1");
            });
            Assert.Equal(new[] { new[] { "名称", "经度" }, new[] { "北京站", "116.427" } }, ReadXls(Path.Combine(dir, "表.xls")));
        }

        [Fact]
        public void AboutWindowOpensFromTheMenu()
        {
            Ui.Run(() =>
            {
                var w = new EXCEL和KML相互转换();
                using (var d = new MessageBoxAnswerer())
                {
                    Click(w, "关于我们ToolStripMenuItem1");
                    Assert.Contains("本软件为未注册版本", d.Texts.Single());
                }
            });
        }
        #endregion

        #region KML 读取规则
        const string Mixed = @"<kml xmlns=""http://www.opengis.net/kml/2.2""><Document><Folder>
<StyleMap id=""对""><Pair><key>normal</key><styleUrl>#常</styleUrl></Pair><Pair><key>highlight</key><styleUrl>#亮</styleUrl></Pair></StyleMap>
<Style id=""常""><LineStyle><color>ff123456</color><width>5</width></LineStyle></Style>
<Placemark><name>组合</name><styleUrl>#对</styleUrl><MultiGeometry>
 <Point><coordinates>116.1,39.1</coordinates></Point>
 <LineString><coordinates>
   116.1,39.1,10
   116.2,39.2,20
 </coordinates></LineString>
 <Polygon><outerBoundaryIs><LinearRing><coordinates>116,39 116.1,39 116.1,39.1 116,39</coordinates></LinearRing></outerBoundaryIs></Polygon>
</MultiGeometry></Placemark>
<Placemark><name>空</name></Placemark>
</Folder></Document></kml>";

        [Fact]
        public void ConversionsReadEveryGeometryOfAMultiGeometryWithOrWithoutAltitude()
        {
            var km = new KML转换类();
            Assert.Equal(1, km.numberofpoint(Mixed));
            Assert.Equal(1, km.numberofline(Mixed));
            Assert.Equal(1, km.numberoflinearring(Mixed));
            Assert.Equal(0, km.numberofpoint(null));
            // The main window hands over bare placemarks, one after another.
            string fragment = "<Placemark><name>甲</name><LineString><coordinates>1,2 3,4\n5,6</coordinates></LineString></Placemark>"
                + "<Placemark><name>乙</name><LineString><coordinates>7,8,9\t10,11,12</coordinates></LineString></Placemark>";
            XElement kml = XElement.Parse("<kml xmlns='" + K.NamespaceName + "'>" + km.kmllinetomanylines(fragment, "S") + "</kml>");
            Assert.Equal(new[] { "甲第1段", "甲第2段", "乙第1段" }, kml.Elements(K + "Placemark").Select(p => (string)p.Element(K + "name")));
            Assert.Equal(new[] { "1,2 3,4", "3,4 5,6", "7,8,9 10,11,12" }, kml.Descendants(K + "coordinates").Select(c => c.Value));
            Assert.All(kml.Descendants(K + "styleUrl"), s => Assert.Equal("#S", s.Value));
        }

        [Fact]
        public void TablesReadEveryGeometryOfAMultiGeometryWithTheStyleOfItsStyleMap()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "组合.kml", Mixed);
            List<DataTable> t = null;
            Ui.Run(() => t = new TabbedXmlExplorerWindow().Open(kml, false));
            Assert.Equal("组合|116.1|39.1|0|", string.Join("|", t[0].Rows[0].ItemArray));
            Assert.Equal("组合|116.1,39.1,10 116.2,39.2,20|", string.Join("|", t[1].Rows.Cast<DataRow>().Single().ItemArray));
            Assert.Equal("116,39 116.1,39 116.1,39.1 116,39", t[2].Rows.Cast<DataRow>().Single()["坐标"]);

            Ui.Run(() => { using (new MessageBoxAnswerer()) new KMLtoEXCEL().LoadDiskKM(kml); });
            Assert.Equal(new[] { "组合", "116.1,39.1,10 116.2,39.2,20", "", "ff123456", "5", "clampToGround" }, ReadXls(Path.Combine(dir, "组合", "组合_线.xls"))[1]);
        }

        [Fact]
        public void DegreesMinutesSecondsCarryRoundedSecondsIntoMinutesAndDegrees()
        {
            string dir = TestFiles.NewFolder("kmlwin-"), kml = Write(dir, "进位.kml",
                "<kml><Placemark><name>甲</name><Point><coordinates>116.9999999,-0.5</coordinates></Point></Placemark></kml>");
            Ui.Run(() =>
            {
                var km = new KML转换类 { isDFMOK = true };
                using (var d = new MessageBoxAnswerer(Path.Combine(dir, "甲.xls")))
                    km.kmlpointtoexcel(File.ReadAllText(kml));
                using (var d = new MessageBoxAnswerer())
                    new KMLtoEXCEL { isDFM = true }.LoadDiskKM(kml);
            });
            Assert.Equal(new[] { "甲", "117°0′0″", "-0°30′0″" }, ReadXls(Path.Combine(dir, "甲.xls"))[1].Take(3));
            Assert.Equal(new[] { "117°0′0″", "-0°30′0″" }, ReadXls(Path.Combine(dir, "进位", "进位_点.xls"))[1].Skip(2).Take(2));
        }
        #endregion
    }
}
