/*
 * These tests open a three-row workbook in the main window, run its line-generating handlers, and
 * check the KML, Excel and GIS files those handlers write. Most tests build a fresh folder and
 * table with MakeTable. Inside Ui.Run they open the table through OpenTable, set further controls,
 * and call a handler through Ui.CallSaving with the output path. MessageBoxAnswerer collects
 * message texts so the success message 已经生成 can be checked. After the window is disposed,
 * Placemarks, Text, Coordinates and Style read the written KML back. The last test calls
 * PolylineBuffer directly and checks the bend of its left offset line against ellipsoid
 * metre-per-degree formulas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DXJ.Teresa.GIS.Buffer;
using EXCEL转KML高级模式通用版本改版;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using Xunit;

namespace ExcelToKml.Tests
{
    /// <summary>
    /// The line jobs of the main window: 生成线段 (button4) in its layouts, 生成线条 (button5), 生成三相线
    /// (button35), the 生成 menu's 生成线段 and 生成线 with their GIS exports, the line colour buttons; and
    /// the rules of the three-phase offset (PolylineBuffer).
    /// </summary>
    public class LineTests
    {
        /// <summary>
        /// Column order matters here. The tests write grid cells by index: 0 for 名称, 1 and 2 for 经度
        /// and 纬度, 6 for 坐标串. They also expect the exported distance column at index Header.Length,
        /// which is eight.
        /// </summary>
        static readonly string[] Header = { "名称", "经度", "纬度", "高度", "终点经度", "终点纬度", "坐标串", "线色" };

        // A route near Beijing, east then north; each row also holds a segment of its own (end columns)
        // and a whole line in one cell, and a line colour.
        static readonly object[][] Rows =
        {
            new object[] { "A", 116.1, 39.9, 10, 116.15, 39.95, "116.1,39.9,0 116.2,39.9,0", "ff0000ff" },
            new object[] { "B", 116.2, 39.9, 20, 116.25, 39.95, "116.2,39.9,0 116.2,40.0,0", "ff00ff00" },
            new object[] { "C", 116.2, 40.0, 30, 116.3, 40.05, "116.2,40.0,0 116.3,40.0,0", "ffff0000" },
        };

        static string MakeTable(string dir)
        {
            // The header row is prepended to the three data rows, so the sheet has four rows and
            // row r+1 holds Rows[r]. Callers use the returned string as the table path.
            return TestFiles.Workbook(Path.Combine(dir, "线路.xls"), new object[][] { Header }.Concat(Rows).ToArray());
        }

        /// <summary>
        /// Opens the table in a main window (not shown) the way 打开 (button2_Click) does, with the file
        /// dialog answered; chooses the longitude and latitude columns and names the lines by 名称.
        /// </summary>
        static Form1 OpenTable(string xls)
        {
            var form = new Form1();
            // Reading Handle creates the window handle without showing the form, so the controls
            // exist as native windows before the table is loaded into them.
            IntPtr handle = form.Handle;
            Ui.OpenTable(form, xls);
            Choose(form, "LongitudeColumncomboBox1", "经度");
            Choose(form, "LatitudeColumncomboBox1", "纬度");
            // Item 0 is the first column, 名称. The expected names such as A到B and A线1C are built
            // from its values.
            Ui.Field<CheckedListBox>(form, "IconNameColumns").SetItemChecked(0, true);
            return form;
        }

        static void Choose(Form1 form, string combo, string header)
        {
            ComboBox box = Ui.Field<ComboBox>(form, combo);
            // If the header is not among the items, IndexOf gives -1 and the box is left with no
            // selection rather than throwing.
            box.SelectedIndex = box.Items.IndexOf(header);
        }

        static List<XmlElement> Placemarks(string kml)
        {
            var doc = new XmlDocument();
            doc.Load(kml);
            // The placemarks come back in document order at any depth, and the tests index into
            // this list by position.
            return doc.GetElementsByTagName("Placemark").Cast<XmlElement>().ToList();
        }

        /// <summary>
        /// Only the first descendant with the tag is read. An element without one makes the indexer
        /// return null and the call throws.
        /// </summary>
        static string Text(XmlElement e, string tag) { return e.GetElementsByTagName(tag)[0].InnerText.Trim(); }

        static string[] Coordinates(XmlElement placemark)
        {
            // The tuples are compared as written, so number formatting counts: 40 and 40.0 are
            // different strings.
            return TestFiles.Tuples(Text(placemark, "coordinates"));
        }

        /// <summary>The normal colour and width of a StyleMap id, through its 正常 Style.</summary>
        static string[] Style(string kml, string id)
        {
            var doc = new XmlDocument();
            doc.Load(kml);
            // Single throws unless exactly one Style carries the StyleMap id followed by 正常.
            XmlElement style = doc.GetElementsByTagName("Style").Cast<XmlElement>().Single(s => s.GetAttribute("id") == id + "正常");
            // The result is always a pair: index 0 is the aabbggrr colour and index 1 is the line
            // width.
            return new[] { Text(style, "color"), Text(style, "width") };
        }

        [Fact]
        public void SegmentsFromRowPairsWithRowHeightsAndDistanceTable()
        {
            string dir = TestFiles.NewFolder("linetests-"), xls = MakeTable(dir), kml = Path.Combine(dir, "线段.kml");
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                {
                    Form1 form = OpenTable(xls);
                    // With 高度 as the height column, each row's height becomes the altitude of its
                    // points, which is why the expected tuples end in 10, 20 and 30.
                    Choose(form, "comboBoxLineHight", "高度");
                    // This also writes 线段.xls next to the KML, with a distance for each row.
                    Ui.Field<CheckBox>(form, "exportDistExcelChk").Checked = true;
                    Ui.CallSaving(form, "button4_Click", kml);
                    Assert.Contains("已经生成", boxes.Texts);
                    // After the job the grid holds nine columns, one more than the header.
                    Assert.Equal(Header.Length + 1, Ui.Field<DataGridView>(form, "dataGridView1").ColumnCount);
                    form.Dispose();
                }
            });
            List<XmlElement> marks = Placemarks(kml);
            // Consecutive row pairs give the segments, so three rows make two, each named after
            // its first row, then 到, then its second row.
            Assert.Equal(new[] { "A到B", "B到C" }, marks.Select(m => Text(m, "name")));
            Assert.Equal(new[] { "116.1,39.9,10", "116.2,39.9,20" }, Coordinates(marks[0]));
            Assert.Equal(new[] { "116.2,39.9,20", "116.2,40,30" }, Coordinates(marks[1]));
            Assert.All(marks, m => Assert.Equal("#lineshare", Text(m, "styleUrl")));
            // With no colour control touched, both segments share one style with colour ff00a5ff
            // and width 1.5.
            Assert.Equal(new[] { "ff00a5ff", "1.5" }, Style(kml, "lineshare"));
            // These distances match great-circle lengths on a sphere of radius 6378137 m. For
            // example, B to C is 0.1° of latitude, which gives 11131.95 m.
            Assert.Contains("8540.04米", Text(marks[0], "description"));

            using (var fs = File.OpenRead(Path.Combine(dir, "线段.xls")))
            {
                ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                // The distance column stands before the loader's last column "未选定".
                int col = Header.Length;
                Assert.Equal("当前点与下一点距离", sheet.GetRow(0).GetCell(col).StringCellValue);
                // Row 1 is A's data row and holds the distance from A to B. Row 2 holds the
                // distance from B to C.
                Assert.Equal("8540.04", sheet.GetRow(1).GetCell(col).ToString());
                Assert.Equal("11131.95", sheet.GetRow(2).GetCell(col).ToString());
                Assert.Equal("A", sheet.GetRow(1).GetCell(0).ToString());
            }
        }

        [Fact]
        public void SegmentLayoutsOfOneRowAndOfOneCellTakeEachRowsStyleHeightAndText()
        {
            string dir = TestFiles.NewFolder("linetests-"), xls = MakeTable(dir), rowKml = Path.Combine(dir, "同行.kml"), cellKml = Path.Combine(dir, "单元格.kml"), equatorKml = Path.Combine(dir, "赤道.kml"), dmsKml = Path.Combine(dir, "度分秒.kml");
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                {
                    Form1 form = OpenTable(xls);
                    Choose(form, "comboBoxLineHight", "高度");
                    // Each row's 线色 value then becomes the colour of that row's own line style.
                    Choose(form, "NormalLineColorcomboBox13", "线色");
                    // Checking 名称 as inner text puts that column into each line's description.
                    Ui.Field<CheckedListBox>(form, "IconInnerTextColumns").SetItemChecked(0, true);

                    // In the same-row layout each row is one segment: from its 经度/纬度 to the end
                    // columns chosen in the second pair of boxes, with the row height at both
                    // ends.
                    Ui.Field<RadioButton>(form, "InSameRowradioButton2").Checked = true;
                    Choose(form, "LongitudeColumncomboBox2", "终点经度");
                    Choose(form, "LatitudeColumncomboBox2", "终点纬度");
                    Ui.CallSaving(form, "button4_Click", rowKml);

                    // In the cell layout each row's line is the whole coordinate string in 坐标串.
                    Ui.Field<RadioButton>(form, "radioButton1isinsamexls").Checked = true;
                    Choose(form, "comboBox1LonLatarray", "坐标串");
                    Ui.CallSaving(form, "button4_Click", cellKml);

                    // A name holding "&" and a line at latitude 0.5: only the heights of 0 change.
                    var grid = Ui.Field<DataGridView>(form, "dataGridView1");
                    // The DataGridView indexer takes the column first, so [0, 2] is row C's name
                    // and [6, 2] is its coordinate cell.
                    grid[0, 2].Value = "丙&丁";
                    grid[6, 2].Value = "9.2,0.5,0 9.3,0.5,0";
                    Ui.CallSaving(form, "button4_Click", equatorKml);
                    // Each of the three runs shows 已经生成 once.
                    Assert.Equal(3, boxes.Texts.Count(t => t == "已经生成"));

                    // Degrees, minutes and seconds in the cell: each point's longitude and latitude become degrees.
                    grid[6, 2].Value = "116°12′0″,40°0′0″,0 116°18′0″,40°0′0″,0";
                    // This option reads the cell as degrees, minutes and seconds. For example,
                    // 116°12′0″ is 116.2 and 116°18′0″ is 116.3, which matches the expected
                    // tuples.
                    Ui.Field<RadioButton>(form, "rB_dmsStyle").Checked = true;
                    Ui.CallSaving(form, "button4_Click", dmsKml);
                    form.Dispose();
                }
            });
            List<XmlElement> rows = Placemarks(rowKml);
            Assert.Equal(new[] { "A", "B", "C" }, rows.Select(m => Text(m, "name")));
            // Row B's segment runs from its start columns (116.2,39.9) to its end columns
            // (116.25,39.95), both at B's height of 20.
            Assert.Equal(new[] { "116.2,39.9,20", "116.25,39.95,20" }, Coordinates(rows[1]));
            // Row B's placemark uses linestyle1, whose colour is B's 线色 and whose width is still
            // the default 1.5.
            Assert.Equal("#linestyle1", Text(rows[1], "styleUrl"));
            Assert.Equal(new[] { "ff00ff00", "1.5" }, Style(rowKml, "linestyle1"));

            List<XmlElement> cells = Placemarks(cellKml);
            Assert.Equal(new[] { "116.2,40.0,30", "116.3,40.0,30" }, Coordinates(cells[2]));
            // The style id is taken from the placemark's styleUrl without its leading #.
            Assert.Equal(new[] { "ffff0000", "1.5" }, Style(cellKml, Text(cells[2], "styleUrl").TrimStart('#')));
            // Each line's description (a table) holds its own row.
            Assert.Equal("名称C", Text(cells[2], "description"));

            XmlElement equator = Placemarks(equatorKml)[2];
            // The file loads and the name reads back with its &, so the ampersand was stored as
            // valid XML.
            Assert.Equal("丙&丁", Text(equator, "name"));
            // The cell's zero heights become 30, row C's height, while longitude and latitude stay
            // as typed.
            Assert.Equal(new[] { "9.2,0.5,30", "9.3,0.5,30" }, Coordinates(equator));
            Assert.Equal(new[] { "116.2,40,30", "116.3,40,30" }, Coordinates(Placemarks(dmsKml)[2]));
        }

        [Fact]
        public void OneLineThroughAllRows()
        {
            string dir = TestFiles.NewFolder("linetests-"), xls = MakeTable(dir), kml = Path.Combine(dir, "线条.kml");
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                {
                    Form1 form = OpenTable(xls);
                    Choose(form, "comboBoxLineHight", "高度");
                    Ui.CallSaving(form, "button5_Click", kml);
                    Assert.Contains("已经生成", boxes.Texts);
                    form.Dispose();
                }
            });
            // One line joins all rows in order and is named after the first and last rows with 到
            // between them.
            XmlElement line = Placemarks(kml).Single();
            Assert.Equal("A到C", Text(line, "name"));
            Assert.Equal(new[] { "116.1,39.9,10", "116.2,39.9,20", "116.2,40,30" }, Coordinates(line));
            Assert.Equal("#ABC", Text(line, "styleUrl"));
        }

        [Fact]
        public void ThreePhaseLineIsTheRouteAndTwoLinesToItsLeftWithTheirSegments()
        {
            string dir = TestFiles.NewFolder("linetests-"), xls = MakeTable(dir), kml = Path.Combine(dir, "三相线.kml"), packedKml = Path.Combine(dir, "三相线度分秒.kml");
            // The value is captured by the lambda so the assertions after Ui.Run can use the 线间距
            // box's distance.
            double d = 0;
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                {
                    Form1 form = OpenTable(xls);
                    // The invariant culture is used so the decimal point parses the same on any
                    // machine.
                    d = double.Parse(Ui.Field<TextBox>(form, "textBox3").Text, CultureInfo.InvariantCulture);
                    Ui.CallSaving(form, "button35_Click", kml);
                    // The route written as packed degrees, minutes and seconds (the third format) is turned into degrees.
                    var grid = Ui.Field<DataGridView>(form, "dataGridView1");
                    // In the packed format 116.0600 means 116°06′00″, which is 116.1, and 39.5400
                    // is 39.9. The route is therefore the same as the degree table.
                    string[,] packed = { { "116.0600", "39.5400" }, { "116.1200", "39.5400" }, { "116.1200", "40.0000" } };
                    // Columns 1 and 2 are 经度 and 纬度, so each of the three rows gets its packed
                    // pair.
                    for (int r = 0; r < 3; r++) { grid[1, r].Value = packed[r, 0]; grid[2, r].Value = packed[r, 1]; }
                    Ui.Field<RadioButton>(form, "rbDMSLikeDStyle").Checked = true;
                    Ui.CallSaving(form, "button35_Click", packedKml);
                    form.Dispose();
                }
            });
            List<XmlElement> marks = Placemarks(kml);
            // The three whole lines come first, then two segments for each line, because each line
            // has three points. That makes nine placemarks.
            Assert.Equal(new[] { "A线1C", "A线2C", "A线3C", "A线1C第1段", "A线1C第2段", "A线2C第1段", "A线2C第2段", "A线3C第1段", "A线3C第2段" },
                marks.Select(m => Text(m, "name")));
            // The route itself keeps the table's positions, and every point sits at height 25.
            Assert.Equal(new[] { "116.1,39.9,25", "116.2,39.9,25", "116.2,40,25" }, Coordinates(marks[0]));
            // Reading the packed format yields exactly the same route tuples as plain degrees.
            Assert.Equal(Coordinates(marks[0]), Coordinates(Placemarks(packedKml)[0]));
            // The route runs east along 39.9 first: the second and third lines lie north of it (its left),
            // at the 线间距 box's distance and twice that, at their own heights.
            for (int n = 1; n <= 2; n++)
            {
                string[] line = Coordinates(marks[n]);
                Assert.Equal(3, line.Length);
                // The first segment runs due east, so at the first point the offset moves only the
                // latitude, by n times the distance, and the longitude stays at 116.1.
                Assert.Equal(39.9 + n * d, TestFiles.Numbers(line[0])[1], 9);
                Assert.Equal(116.1, TestFiles.Numbers(line[0])[0], 9);
                Assert.EndsWith(n == 1 ? ",35" : ",50", line[0]);
            }
            // marks[6] is A线2C第2段, which is the second and third points of the second line.
            Assert.Equal(new[] { Coordinates(marks[1])[1], Coordinates(marks[1])[2] }, Coordinates(marks[6]));
            Assert.Equal(new[] { "#ABC", "#ABC1", "#ABC2" }, marks.Take(3).Select(m => Text(m, "styleUrl")));
            // The colours are aabbggrr, so the defaults are red for the route, green for the
            // second line and yellow for the third.
            Assert.Equal(new[] { "ff0000ff", "ff00ff00", "ff00ffff" }, new[] { "ABC", "ABC1", "ABC2" }.Select(id => Style(kml, id)[0]));
        }

        [Fact]
        public void LineColourButtonsAndWidthsStyleTheLines()
        {
            string dir = TestFiles.NewFolder("linetests-"), xls = MakeTable(dir), line = Path.Combine(dir, "线条.kml"), phases = Path.Combine(dir, "三相线.kml");
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                {
                    Form1 form = OpenTable(xls);
                    string[] buttons = { "NormalLineColorButton8", "HighLightLineColorbutton9", "firstline", "secondline", "thirdline" };
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        // Button i gets red 0x10·(i+1), green 0x20 and blue 0x30. For example, the
                        // first button's colour is written as ff302010.
                        Ui.Answer(Ui.Field<ColorDialog>(form, "colorDialog1"), Color.FromArgb(0x10 * (i + 1), 0x20, 0x30),
                            () => Ui.Call(form, buttons[i] + "_Click", null, EventArgs.Empty));
                    }
                    // These set the normal width to 4 and the highlight width to 6, which are read
                    // back from the 正常 and 高亮 styles.
                    Ui.Field<NumericUpDown>(form, "NormalLineScalnumericUpDown6").Value = 4;
                    Ui.Field<NumericUpDown>(form, "HighlighLineScalnumericUpDown8").Value = 6;
                    Ui.CallSaving(form, "button5_Click", line);
                    Ui.CallSaving(form, "button35_Click", phases);
                    form.Dispose();
                }
            });
            // KML colours are aabbggrr.
            Assert.Equal(new[] { "ff302010", "4" }, Style(line, "ABC"));
            var doc = new XmlDocument();
            doc.Load(line);
            // The highlight style carries the StyleMap id followed by 高亮. It got the second
            // button's colour, red 0x20.
            XmlElement high = doc.GetElementsByTagName("Style").Cast<XmlElement>().Single(s => s.GetAttribute("id") == "ABC高亮");
            Assert.Equal("ff302020", Text(high, "color"));
            Assert.Equal("6", Text(high, "width"));
            // The firstline, secondline and thirdline buttons colour the three-phase styles with
            // red 0x30, 0x40 and 0x50.
            Assert.Equal(new[] { "ff302030", "ff302040", "ff302050" }, new[] { "ABC", "ABC1", "ABC2" }.Select(id => Style(phases, id)[0]));
        }

        [Fact]
        public void GenerateMenuLineItemsWriteKmlAndGisFiles()
        {
            string dir = TestFiles.NewFolder("linetests-"), xls = MakeTable(dir);
            // Eight random hex digits start every output name, and the GIS folder names are built
            // from these names.
            string name = "l" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string segKml = Path.Combine(dir, name + "seg.kml"), lineKml = Path.Combine(dir, name + "line.kml"), dmsKml = Path.Combine(dir, name + "dms.kml");
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                {
                    Form1 form = OpenTable(xls);
                    // The menu items write their GIS files under the folders that Form1_Load sets up.
                    Ui.Call(form, "Form1_Load", form, EventArgs.Empty);
                    // CAD (checkBox9) is refused in the trial; shp, gml, gpx and MapInfo are not.
                    foreach (string c in new[] { "checkBox8", "checkBox10", "checkBox11", "checkBox12" }) Ui.Field<CheckBox>(form, c).Checked = true;
                    Ui.Field<CheckBox>(form, "exportDistExcelChk").Checked = true;
                    Choose(form, "comboBoxLineHight", "高度");
                    Ui.CallSaving(form, "生成线段ToolStripMenuItem_Click", segKml);
                    DataGridView grid = Ui.Field<DataGridView>(form, "dataGridView1");
                    // After the segment job the name column still reads A, B, C.
                    Assert.Equal(new[] { "A", "B", "C" }, Enumerable.Range(0, 3).Select(r => grid[0, r].Value.ToString()));
                    Ui.CallSaving(form, "生成线ToolStripMenuItem_Click", lineKml);
                    // Saving again under the same names replaces the GIS folders of the first run.
                    Ui.CallSaving(form, "生成线段ToolStripMenuItem_Click", segKml);
                    Ui.CallSaving(form, "生成线ToolStripMenuItem_Click", lineKml);
                    // In degrees:minutes:seconds the distance table gets its lengths too.
                    grid[1, 0].Value = "116:06:00"; grid[2, 0].Value = "39:54:00";
                    grid[1, 1].Value = "116:12:00"; grid[2, 1].Value = "39:54:00";
                    grid[1, 2].Value = "116:12:00"; grid[2, 2].Value = "40:00:00";
                    Ui.Field<RadioButton>(form, "rb_dfmne").Checked = true;
                    Ui.CallSaving(form, "生成线段ToolStripMenuItem_Click", dmsKml);
                    // Without a latitude column it stops at its message and takes its distance column out again.
                    int columns = grid.ColumnCount;
                    Choose(form, "LatitudeColumncomboBox1", "未选定");
                    // This is called without a save answer because the job stops at its message
                    // before any dialog.
                    Ui.Call(form, "生成线段ToolStripMenuItem_Click", null, EventArgs.Empty);
                    Assert.Equal(columns, grid.ColumnCount);
                    form.Dispose();
                }
            });
            Assert.Equal(new[] { "A到B", "B到C" }, Placemarks(segKml).Select(m => Text(m, "name")));
            Assert.Equal(new[] { "116.2,39.9,20", "116.2,40,30" }, Coordinates(Placemarks(segKml)[1]));
            Assert.Equal("A到C", Text(Placemarks(lineKml).Single(), "name"));
            Assert.Equal(new[] { "116.1,39.9,10", "116.2,39.9,20", "116.2,40,30" }, Coordinates(Placemarks(lineKml).Single()));
            // The distance table is written next to the KML under the same name with .xls.
            using (var fs = File.OpenRead(Path.ChangeExtension(segKml, ".xls")))
                Assert.Equal("8540.04", new HSSFWorkbook(fs).GetSheetAt(0).GetRow(1).GetCell(Header.Length).ToString());
            using (var fs = File.OpenRead(Path.ChangeExtension(dmsKml, ".xls")))
                Assert.Equal("8540.04", new HSSFWorkbook(fs).GetSheetAt(0).GetRow(1).GetCell(Header.Length).ToString());

            // Segments give two features of two points each, and the single line gives one feature
            // of three points.
            foreach (var job in new[] { new { kml = segKml, suffix = "线段文件", lines = 2, points = 2 }, new { kml = lineKml, suffix = "线文件", lines = 1, points = 3 } })
            {
                // Each format's folder is the KML path without extension, then Shp, Mapinfo, GML
                // or Gpx, then the job's suffix.
                string stem = Path.Combine(dir, Path.GetFileNameWithoutExtension(job.kml));
                Assert.NotEmpty(Directory.GetFiles(stem + "Shp" + job.suffix, "*.shp"));
                Assert.NotEmpty(Directory.GetFiles(stem + "Mapinfo" + job.suffix, "*.tab"));
                var gml = new XmlDocument();
                gml.Load(Directory.GetFiles(stem + "GML" + job.suffix, "*.gml").Single());
                // There is one GML featureMember, in the OGR namespace, per written line.
                Assert.Equal(job.lines, gml.GetElementsByTagName("featureMember", "http://ogr.maptools.org/").Count);
                var gpx = new XmlDocument();
                gpx.Load(Directory.GetFiles(stem + "Gpx" + job.suffix, "*.gpx").Single());
                XmlNodeList routes = gpx.GetElementsByTagName("rte");
                Assert.Equal(job.lines, routes.Count);
                // The first route's point count equals the point count of one line.
                Assert.Equal(job.points, ((XmlElement)routes[0]).GetElementsByTagName("rtept").Count);
            }
        }

        [Fact]
        public void AtABendTheOffsetLinesMeetAtTheDistanceFromBothSegments()
        {
            // The offset distance is given in degrees.
            const double d = 0.0001;
            // East then north (a left turn): the corner moves north by d and west by d on the ground.
            string text = PolylineBuffer.GetLeftBufferEdgeCoordsToKMLPlacemark("116.1,39.9,0\r\n116.2,39.9,0\r\n116.2,40.0,0\r\n", d);
            Assert.Matches(@"^([-0-9.]+,[-0-9.]+,0\r\n){3}$", text);
            double[] corner = TestFiles.Points(text)[1];
            // Along the first, eastward segment the left offset is north by d degrees of latitude,
            // and the corner keeps that.
            Assert.Equal(39.9 + d, corner[1], 10);
            // The westward shift must equal the northward shift in metres, to the millimetre. Here
            // d is about 11.10 m, which is about 0.00013° of longitude at 39.9°.
            Assert.Equal(d * MetresPerDegreeOfLatitude(39.9), (116.2 - corner[0]) * MetresPerDegreeOfLongitude(39.9), 3);
        }

        // WGS-84 radii of curvature along the meridian and the parallel, per degree.
        static double MetresPerDegreeOfLatitude(double lat)
        {
            // 0.00669437999014 is the WGS-84 eccentricity squared, and w is 1 − e²·sin²φ.
            double s = Math.Sin(lat * Math.PI / 180), w = 1 - 0.00669437999014 * s * s;
            // The meridian radius is a(1−e²)/w^1.5, and π/180 turns it into metres per degree. At
            // 39.9° this is about 111031 m.
            return 6378137.0 * (1 - 0.00669437999014) / (w * Math.Sqrt(w)) * Math.PI / 180;
        }

        static double MetresPerDegreeOfLongitude(double lat)
        {
            double s = Math.Sin(lat * Math.PI / 180), w = 1 - 0.00669437999014 * s * s;
            // N = a/√w times cos φ is the radius of the parallel. Per degree at 39.9° it is about
            // 85519 m.
            return 6378137.0 / Math.Sqrt(w) * Math.Cos(lat * Math.PI / 180) * Math.PI / 180;
        }
    }
}
