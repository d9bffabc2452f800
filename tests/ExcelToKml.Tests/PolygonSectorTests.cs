/*
 * Runs the polygon and base-station jobs of Form1 through their handlers without showing the
 * window, then reads the written KML and checks rings, folders, style ids and colours. Open loads
 * the workbook into the grid, Pick and Tick set column pickers and check boxes, and Ui.CallSaving
 * answers the save dialog with the target before invoking a handler. Sector rings are checked by
 * geometry: Offset turns each arc point into a distance and bearing from the site, and
 * AssertSector compares them with the radius and with bearings spread evenly over the half-power
 * angle around the azimuth. The last test opens the GIS exports with ogrinfo.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using EXCEL转KML高级模式通用版本改版;
using Xunit;

namespace ExcelToKml.Tests
{
    /// <summary>生成面 (button18_Click, 生成 → 生成多边形) and 生成基站 (button19_Click, 生成 → 生成基站).</summary>
    public class PolygonSectorTests
    {
        /// <summary>
        /// KML namespace for every element lookup below.
        /// </summary>
        static readonly XNamespace K = TestFiles.K;

        /// <summary>A Form1 with the table in its grid, loaded as button2_Click does once its dialog has given the path (Ui.LoadTable).</summary>
        static Form1 Open(string xls)
        {
            var form = new Form1();
            Ui.LoadTable(form, xls);
            return form;
        }

        /// <summary>
        /// SelectedIndex follows the sheet's column order: 1 is 经度, 2 is 纬度.
        /// </summary>
        static void Pick(Form1 form, string combo, int column) { Ui.Field<ComboBox>(form, combo).SelectedIndex = column; }
        static void Tick(Form1 form, string box, bool on) { Ui.Field<CheckBox>(form, box).Checked = on; }

        static XElement[] Placemarks(XDocument doc) { return doc.Descendants(K + "Placemark").ToArray(); }
        /// <summary>
        /// Value of the first descendant with that KML name, however deeply it is nested under the
        /// element.
        /// </summary>
        static string Text(XElement e, string name) { return e.Descendants(K + name).First().Value; }
        static string Style(XDocument doc, string id, string part)
        {
            // Color text of one part, such as PolyStyle or LineStyle, of the single Style with
            // that id; Single throws if the id is missing or repeated.
            return doc.Descendants(K + "Style").Single(s => (string)s.Attribute("id") == id).Element(K + part).Element(K + "color").Value;
        }

        /// <summary>A ring's points as (lon, lat, alt).</summary>
        static double[][] Ring(XElement placemark)
        {
            // TestFiles.Points parses the coordinates text into one array per tuple.
            return TestFiles.Points(Text(placemark, "coordinates"));
        }

        /// <summary>Distance (m) and bearing (degrees clockwise from north, 0–360) on the WGS-84 ellipsoid, locally flat.</summary>
        static void Offset(double lon0, double lat0, double lon, double lat, out double metres, out double bearing)
        {
            // WGS-84 semi-major axis in metres and first eccentricity squared.
            const double a = 6378137.0, e2 = 0.00669437999014;
            // Uses the mean latitude of the two points; w is 1 − e²·sin²φ, shared by both radii.
            double phi = (lat0 + lat) / 2 * Math.PI / 180, w = 1 - e2 * Math.Sin(phi) * Math.Sin(phi);
            // The meridian radius of curvature a(1−e²)/w^1.5 turns the latitude difference into
            // metres north.
            double north = (lat - lat0) * Math.PI / 180 * a * (1 - e2) / Math.Pow(w, 1.5);
            // The prime-vertical radius a/√w times cos φ turns the longitude difference into
            // metres east, about 85 km per degree at 39.9°.
            double east = (lon - lon0) * Math.PI / 180 * a / Math.Sqrt(w) * Math.Cos(phi);
            metres = Math.Sqrt(north * north + east * east);
            // Atan2(east, north) measures clockwise from north; adding 360 and taking the
            // remainder maps −90 (due west) to 270.
            bearing = (Math.Atan2(east, north) * 180 / Math.PI + 360) % 360;
        }

        /// <summary>The arc of a sector ring (site, arc…, site): each point at radius, bearings from start to end clockwise.</summary>
        static void AssertSector(double[][] ring, double lon, double lat, double alt, double radius, double azimuth, double angle)
        {
            // The ring opens and closes at the site with its altitude, making a closed slice.
            Assert.Equal(new[] { lon, lat, alt }, ring[0]);
            Assert.Equal(new[] { lon, lat, alt }, ring[ring.Length - 1]);
            // Drops the two site points, leaving only the arc.
            double[][] arc = ring.Skip(1).Take(ring.Length - 2).ToArray();
            Assert.True(arc.Length >= 2);
            for (int k = 0; k < arc.Length; k++)
            {
                Offset(lon, lat, arc[k][0], arc[k][1], out double metres, out double bearing);
                // The 0.1% tolerance lets a 500 m radius fall between 499.5 and 500.5 m, which
                // absorbs the flat approximation.
                Assert.InRange(metres, radius * 0.999, radius * 1.001);
                // Bearings step evenly from azimuth − angle/2 to azimuth + angle/2: for azimuth
                // 120 and angle 60 the first arc point is at 90 and the last at 150.
                double expected = azimuth - angle / 2 + angle * k / (arc.Length - 1);
                // Maps the difference into −180 to 180 before the 0.05° test, so an expected −30
                // and a measured 330 count as equal.
                Assert.InRange(((bearing - expected) % 360 + 540) % 360 - 180, -0.05, 0.05);
                // Every arc point carries the site altitude.
                Assert.Equal(alt, arc[k][2]);
            }
        }

        // ---- 生成面 ----

        [Fact]
        public void PolygonMenuWritesAllRowsAsOneClosedRingWithTheButtonColours()
        {
            string dir = TestFiles.NewFolder("polygons-"), kml = Path.Combine(dir, "面.kml");
            // Three rows with the same name make up a single polygon.
            string xls = TestFiles.Workbook(Path.Combine(dir, "table.xls"), new[] { "名称", "经度", "纬度" },
                new[] { "甲", "116.0", "39.0" }, new[] { "甲", "116.1", "39.0" }, new[] { "甲", "116.1", "39.1" });
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                using (Form1 form = Open(xls))
                {
                    Pick(form, "LongitudeColumncomboBox1", 1);
                    Pick(form, "LatitudeColumncomboBox1", 2);
                    // BackColor is set directly instead of through the colour dialog;
                    // 0x11,0x22,0x33 must come out as ff332211.
                    Ui.Field<Button>(form, "pfillcolorbutton20").BackColor = Color.FromArgb(0x11, 0x22, 0x33);
                    Ui.Field<Button>(form, "outerlinecolorbutton21").BackColor = Color.FromArgb(0x44, 0x55, 0x66);
                    // This height becomes the third value of every ring point.
                    Ui.Field<NumericUpDown>(form, "LineHightNumbericUpdown").Value = 7;
                    // The menu handler is called here, and its only box must be 已经生成.
                    Ui.CallSaving(form, "生成多边形ToolStripMenuItem_Click", kml);
                    Assert.Equal(new[] { "已经生成" }, boxes.Texts);
                }
            });
            XDocument doc = XDocument.Load(kml);
            XElement only = Assert.Single(Placemarks(doc));
            // Four points from three rows: the first point is appended to close the ring.
            Assert.Equal(new[] { new[] { 116.0, 39.0, 7 }, new[] { 116.1, 39.0, 7 }, new[] { 116.1, 39.1, 7 }, new[] { 116.0, 39.0, 7 } }, Ring(only));
            Assert.Equal("#polygonstyleshare", Text(only, "styleUrl"));
            Assert.Equal("ff332211", Style(doc, "polygonstyleshare", "PolyStyle"));
            Assert.Equal("ff665544", Style(doc, "polygonstyleshare", "LineStyle"));
        }

        [Fact]
        public void PolygonGroupsRowsIntoOneRingPerNameOfTheFirstColumn()
        {
            string dir = TestFiles.NewFolder("polygons-"), kml = Path.Combine(dir, "分组.kml");
            string xls = TestFiles.Workbook(Path.Combine(dir, "table.xls"), new[] { "名称", "经度", "纬度" },
                new[] { "甲", "116.0", "39.0" }, new[] { "甲", "116.1", "39.0" }, new[] { "甲", "116.1", "39.1" },
                new[] { "乙&丁", "117.0", "40.0" }, new[] { "乙&丁", "117.1", "40.0" }, new[] { "乙&丁", "117.1", "40.1" });
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                using (Form1 form = Open(xls))
                {
                    Pick(form, "LongitudeColumncomboBox1", 1);
                    Pick(form, "LatitudeColumncomboBox1", 2);
                    // Rows are grouped into one polygon per name in the first column.
                    Ui.Field<RadioButton>(form, "InSameColumnradioButtonAndName").Checked = true;
                    Ui.CallSaving(form, "button18_Click", kml);
                }
            });
            XElement[] marks = Placemarks(XDocument.Load(kml));
            // Names keep first-seen order, and 乙&丁 survives with its ampersand.
            Assert.Equal(new[] { "甲", "乙&丁" }, marks.Select(m => Text(m, "name")).ToArray());
            // In this mode each ring holds just its three rows, without the first point repeated,
            // and altitude is 0.
            Assert.Equal(new[] { new[] { 116.0, 39.0, 0 }, new[] { 116.1, 39.0, 0 }, new[] { 116.1, 39.1, 0 } }, Ring(marks[0]));
            Assert.Equal(new[] { new[] { 117.0, 40.0, 0 }, new[] { 117.1, 40.0, 0 }, new[] { 117.1, 40.1, 0 } }, Ring(marks[1]));
        }

        [Fact]
        public void PolygonFillFollowsTheLevelNumbersWhenGradingIsOn()
        {
            string dir = TestFiles.NewFolder("polygons-"), kml = Path.Combine(dir, "等级.kml");
            // Level4 is 20 on a new window: 25 is at its top level, red. The first row is above
            // the start row 3, and its 1 (blue once Level1 is 1) is no part of the polygon.
            string xls = TestFiles.Workbook(Path.Combine(dir, "table.xls"), new[] { "名称", "经度", "纬度", "等级" }, new[] { "说明", "", "", "1" },
                new[] { "甲", "116.0", "39.0", "25" }, new[] { "甲", "116.1", "39.0", "25" }, new[] { "甲", "116.1", "39.1", "25" });
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                using (Form1 form = Open(xls))
                {
                    Pick(form, "LongitudeColumncomboBox1", 1);
                    Pick(form, "LatitudeColumncomboBox1", 2);
                    // Index 3 is the 等级 column, which drives the fill colour.
                    Pick(form, "comboBox6PolorFillColor", 3);
                    Tick(form, "checkBox5", true);
                    Ui.Field<TextBox>(form, "textBox6").Text = "3";
                    Ui.Field<NumericUpDown>(form, "Level1numericUpDown9").Value = 1;
                    // Confirms the control holds 1 before the job reads it.
                    Assert.Equal(1, Ui.Field<NumericUpDown>(form, "Level1numericUpDown9").Value);
                    Ui.CallSaving(form, "button18_Click", kml);
                }
            });
            // ff0000ff is opaque red in aabbggrr order, the colour of the top level for 25.
            Assert.Equal("ff0000ff", Style(XDocument.Load(kml), "polygonstyleshare", "PolyStyle"));
        }

        [Fact]
        public void PolygonPerCellRingsGoIntoCategoryFoldersWithGradedColours()
        {
            string dir = TestFiles.NewFolder("polygons-"), kml = Path.Combine(dir, "分类.kml");
            // Each cell holds a whole closed ring as lon,lat,alt tuples separated by spaces.
            string ring1 = "116,39,0 116.1,39,0 116.1,39.1,0 116,39,0";
            string ring2 = "117,40,0 117.1,40,0 117.1,40.1,0 117,40,0";
            string ring3 = "118,41,0 118.1,41,0 118.1,41.1,0 118,41,0";
            // On a new window the grading thresholds are 20, 10, 5, 0 for button20 … button23.
            string xls = TestFiles.Workbook(Path.Combine(dir, "table.xls"), new[] { "名称", "坐标", "分类", "值" },
                new[] { "一", ring1, "林地", "25" }, new[] { "二", ring2, "林地", "7" }, new[] { "三", ring3, "水&面", "1" });
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                using (Form1 form = Open(xls))
                {
                    // radioButton1isinsamexls takes every ring from a single cell of the chosen
                    // column.
                    Ui.Field<RadioButton>(form, "radioButton1isinsamexls").Checked = true;
                    Pick(form, "comboBox1LonLatarray", 1);
                    // Column 2 groups placemarks into folders by category.
                    Pick(form, "comboBox1kindtag", 2);
                    Pick(form, "comboBox6PolorFillColor", 3);
                    // checkBox7 turns on graded colours from the 值 column; button21 is left
                    // unchanged because no value falls in its band.
                    Tick(form, "checkBox7", true);
                    Ui.Field<CheckedListBox>(form, "IconNameColumns").SetItemChecked(0, true);
                    Ui.Field<Button>(form, "button20").BackColor = Color.FromArgb(0x10, 0x20, 0x30);
                    Ui.Field<Button>(form, "button22").BackColor = Color.FromArgb(0x40, 0x50, 0x60);
                    Ui.Field<Button>(form, "button23").BackColor = Color.FromArgb(0x70, 0x80, 0x90);
                    Ui.CallSaving(form, "button18_Click", kml);
                }
            });
            XDocument doc = XDocument.Load(kml);
            XElement[] folders = doc.Descendants(K + "Folder").ToArray();
            // Two folders in first-seen order; 水&面 keeps its ampersand.
            Assert.Equal(new[] { "林地", "水&面" }, folders.Select(f => f.Element(K + "name").Value).ToArray());
            Assert.Equal(new[] { "一", "二" }, folders[0].Elements(K + "Placemark").Select(m => Text(m, "name")).ToArray());
            Assert.Equal(new[] { "三" }, folders[1].Elements(K + "Placemark").Select(m => Text(m, "name")).ToArray());
            // The cell's ring text is copied into coordinates unchanged.
            Assert.Equal(ring2, Text(folders[0].Elements(K + "Placemark").ElementAt(1), "coordinates"));
            // Each placemark gets its own style, numbered from 0 in row order across folders; row
            // 二's 7 is at least 5 and below 10, so it takes button22's 0x40,0x50,0x60, written
            // b2605040.
            Assert.Equal(new[] { "#polygonstyle0", "#polygonstyle1", "#polygonstyle2" }, Placemarks(doc).Select(m => Text(m, "styleUrl")).ToArray());
            // 70% opacity: b2.
            Assert.Equal(new[] { "b2302010", "b2605040", "b2908070" },
                new[] { 0, 1, 2 }.Select(i => Style(doc, "polygonstyle" + i, "PolyStyle")).ToArray());
        }

        // ---- 生成基站 ----

        static readonly string[] SiteHeader = { "站名", "经度", "纬度", "半径", "高度", "方向角", "半功率角", "线色", "线宽", "填充" };

        /// <summary>
        /// Maps 站名 to the name list and columns 1–6 to longitude, latitude, radius, height, azimuth
        /// and half-power angle; 线色, 线宽 and 填充 stay unpicked unless a test picks them.
        /// </summary>
        static void PickSectorColumns(Form1 form)
        {
            Pick(form, "LongitudeColumncomboBox1", 1);
            Pick(form, "LatitudeColumncomboBox1", 2);
            Pick(form, "comboBox1半径", 3);
            Pick(form, "comboBox2高度", 4);
            Pick(form, "comboBox3方向角", 5);
            Pick(form, "comboBox4半功率角", 6);
            Ui.Field<CheckedListBox>(form, "IconNameColumns").SetItemChecked(0, true);
        }

        [Fact]
        public void SiteButtonWritesThreeSectorsPerRowWithTheSharedStyle()
        {
            string dir = TestFiles.NewFolder("polygons-"), kml = Path.Combine(dir, "基站.kml");
            // Row 站一 is radius 500 m, height 30, azimuth 120 and half-power angle 60; its style
            // cells are blank.
            string xls = TestFiles.Workbook(Path.Combine(dir, "table.xls"), SiteHeader,
                new[] { "站一", "116.3", "39.9", "500", "30", "120", "60", "", "", "" },
                new[] { "站二", "121.5", "31.2", "1200", "45", "300", "20", "", "", "" });
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                using (Form1 form = Open(xls))
                {
                    PickSectorColumns(form);
                    Ui.Field<Button>(form, "pfillcolorbutton20").BackColor = Color.FromArgb(0x11, 0x22, 0x33);
                    Ui.CallSaving(form, "button19_Click", kml);
                    Assert.Equal(new[] { "生成基站成功" }, boxes.Texts);
                }
            });
            XDocument doc = XDocument.Load(kml);
            XElement[] marks = Placemarks(doc);
            // Three placemarks per row, in row order, all named after their site.
            Assert.Equal(new[] { "站一", "站一", "站一", "站二", "站二", "站二" }, marks.Select(m => Text(m, "name")).ToArray());
            Assert.All(marks, m => Assert.Equal("#polygonstyleshare", Text(m, "styleUrl")));
            Assert.Equal("ff332211", Style(doc, "polygonstyleshare", "PolyStyle"));
            // The row's sector, then the two that 单点扇区 adds at azimuths 0 and 240.
            AssertSector(Ring(marks[0]), 116.3, 39.9, 30, 500, 120, 60);
            AssertSector(Ring(marks[1]), 116.3, 39.9, 30, 500, 0, 60);
            AssertSector(Ring(marks[2]), 116.3, 39.9, 30, 500, 240, 60);
            AssertSector(Ring(marks[3]), 121.5, 31.2, 45, 1200, 300, 20);
            // Site two's own azimuth of 300 does not move its extra sectors, which stay at 0 and
            // 240.
            AssertSector(Ring(marks[5]), 121.5, 31.2, 45, 1200, 240, 20);
        }

        [Fact]
        public void SiteButtonGivesEachRowItsOwnStyleFromItsCells()
        {
            // Three outputs from one form: without 单点扇区, with it from the button, and with it from
            // the menu, whose file name gets a random suffix.
            string dir = TestFiles.NewFolder("polygons-"), kml = Path.Combine(dir, "基站样式.kml"), repeated = Path.Combine(dir, "单点扇区.kml");
            string menuKml = Path.Combine(dir, "sites" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".kml");
            string xls = TestFiles.Workbook(Path.Combine(dir, "table.xls"), SiteHeader,
                new[] { "站一", "116.3", "39.9", "500", "30", "120", "60", "ff0000ff", "3", "7f00ff00" },
                new[] { "站二", "121.5", "31.2", "800", "30", "10", "40", "ffff0000", "2", "7f0000ff" });
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                using (Form1 form = Open(xls))
                {
                    // Form1_Load runs before the columns are picked.
                    Ui.Call(form, "Form1_Load", form, EventArgs.Empty);
                    PickSectorColumns(form);
                    // Columns 7–9 give each row's line colour, line width and fill, taken from the
                    // cells as written.
                    Pick(form, "comboBox3PolygonOutColor", 7);
                    Pick(form, "comboBox5PolyonLineWidth", 8);
                    Pick(form, "comboBox6PolorFillColor", 9);
                    Tick(form, "checkBox5基站重复", false);
                    // With sharing off, each row gets its own style instead of polygonstyleshare.
                    Tick(form, "ShareIconCheckedBox", false);
                    Ui.CallSaving(form, "button19_Click", kml);
                    // With 单点扇区 each row's two extra sectors take the row's style, from the button and from 生成 → 生成基站.
                    Tick(form, "checkBox5基站重复", true);
                    Ui.CallSaving(form, "button19_Click", repeated);
                    Ui.CallSaving(form, "生成基站ToolStripMenuItem_Click", menuKml);
                }
            });
            foreach (string file in new[] { repeated, menuKml })
            {
                XElement[] three = Placemarks(XDocument.Load(file));
                // Each row's three sectors reuse that row's style: 0, 0, 0 and then 1, 1, 1.
                Assert.Equal(new[] { 0, 0, 0, 1, 1, 1 }.Select(r => "#polygonstyle" + r), three.Select(m => Text(m, "styleUrl")));
                AssertSector(Ring(three[4]), 121.5, 31.2, 30, 800, 0, 40);
                AssertSector(Ring(three[5]), 121.5, 31.2, 30, 800, 240, 40);
            }
            XDocument doc = XDocument.Load(kml);
            XElement[] marks = Placemarks(doc);
            Assert.Equal(new[] { "#polygonstyle0", "#polygonstyle1" }, marks.Select(m => Text(m, "styleUrl")).ToArray());
            // The fill 7f0000ff from row 二's cell is written unchanged, alpha included.
            Assert.Equal("7f0000ff", Style(doc, "polygonstyle1", "PolyStyle"));
            Assert.Equal("ffff0000", Style(doc, "polygonstyle1", "LineStyle"));
            // The first style's line width is 3, from row 一's 线宽 cell.
            Assert.Equal("3", doc.Descendants(K + "Style").First().Descendants(K + "width").Single().Value);
            // Without 单点扇区, marks[1] is row 二's only sector, at its own azimuth of 10.
            AssertSector(Ring(marks[1]), 121.5, 31.2, 30, 800, 10, 40);
        }

        [Fact]
        public void SiteButtonPutsTheExtraSectorsOfADegreeMinuteSecondSiteAtZeroAnd240()
        {
            string dir = TestFiles.NewFolder("polygons-"), kml = Path.Combine(dir, "度分秒.kml"), menuKml = Path.Combine(dir, "dms" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".kml");
            // 116°18′0″ is 116.3 and 39°54′0″ is 39.9 in decimal degrees.
            string xls = TestFiles.Workbook(Path.Combine(dir, "table.xls"), SiteHeader,
                new[] { "站一", "116°18′0″", "39°54′0″", "500", "30", "120", "60", "", "", "" });
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                using (Form1 form = Open(xls))
                {
                    Ui.Call(form, "Form1_Load", form, EventArgs.Empty);
                    PickSectorColumns(form);
                    // rB_dmsStyle reads the degree-sign form.
                    Ui.Field<RadioButton>(form, "rB_dmsStyle").Checked = true;
                    Ui.CallSaving(form, "button19_Click", kml);
                    Ui.CallSaving(form, "生成基站ToolStripMenuItem_Click", menuKml);
                }
            });
            // The ring's two ends are the site in degrees, as its arcs are, from the button and
            // from 生成 → 生成基站.
            foreach (string file in new[] { kml, menuKml })
            {
                XElement[] marks = Placemarks(XDocument.Load(file));
                // Three sectors from the single row.
                Assert.Equal(3, marks.Length);
                double[] azimuths = { 120, 0, 240 };
                // The sectors come in order: the row's azimuth 120, then 0 and 240.
                for (int s = 0; s < 3; s++)
                    AssertSector(Ring(marks[s]), 116.3, 39.9, 30, 500, azimuths[s], 60);
            }
        }

        [Fact]
        public void SiteMenuWritesTheKmlAndItsGisExports()
        {
            string dir = TestFiles.NewFolder("polygons-"), kml = Path.Combine(dir, "sites" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".kml");
            string xls = TestFiles.Workbook(Path.Combine(dir, "table.xls"), SiteHeader,
                new[] { "站一", "116.3", "39.9", "500", "30", "120", "60", "", "", "" },
                new[] { "站二", "121.5", "31.2", "800", "30", "10", "40", "", "", "" });
            string shp = null, dxf = null, tab = null, gml = null;
            Ui.Run(() =>
            {
                using (var boxes = new MessageBoxAnswerer())
                using (Form1 form = Open(xls))
                {
                    // Form1_Load names the GIS folders; the trial then disables the menu item.
                    Ui.Call(form, "Form1_Load", form, EventArgs.Empty);
                    PickSectorColumns(form);
                    Tick(form, "checkBox5基站重复", false);
                    // Drops any boxes shown before the job so that only the job's box is compared.
                    boxes.Texts.Clear();
                    Ui.CallSaving(form, "生成基站ToolStripMenuItem_Click", kml);
                    Assert.Equal(new[] { "生成基站成功" }, boxes.Texts);
                    string name = Path.GetFileNameWithoutExtension(kml);
                    // The GIS outputs take the KML's stem and go to the folders that Form1_Load
                    // stored in the convertPath fields.
                    shp = Path.Combine(Ui.Field<string>(form, "convertPathShp"), name + ".shp");
                    dxf = Path.Combine(Ui.Field<string>(form, "convertPathCad"), name + ".dxf");
                    tab = Path.Combine(Ui.Field<string>(form, "convertPathMapinfo"), name + ".tab");
                    gml = Path.Combine(Ui.Field<string>(form, "convertPathGml"), name + ".gml");
                }
            });
            // Without 单点扇区, one sector a row and no empty placemarks.
            XElement[] marks = Placemarks(XDocument.Load(kml));
            // Two rows give two placemarks.
            Assert.Equal(2, marks.Length);
            AssertSector(Ring(marks[1]), 121.5, 31.2, 30, 800, 10, 40);
            // GPX holds no polygons: ogr2ogr leaves that file without features.
            foreach (string gis in new[] { shp, dxf, tab, gml })
            {
                // ogrinfo -al -so prints a summary of every layer, including its feature count and
                // geometry type; it must be on the PATH.
                var info = Process.Start(new ProcessStartInfo("ogrinfo", "-al -so \"" + gis + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                string summary = info.StandardOutput.ReadToEnd();
                info.WaitForExit();
                // One feature per row in each format.
                Assert.Contains("Feature Count: 2", summary);
                // The shapefile must hold 3D polygons, since the ring points carry altitude 30.
                if (gis == shp) Assert.Contains("Geometry: 3D Polygon", summary);
            }
        }
    }
}
