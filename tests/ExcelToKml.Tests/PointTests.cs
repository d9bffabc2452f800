/*
 * Drives the main window Form1 on a UI thread through Ui.Run, setting its column pickers and check
 * lists as a user would. It answers the save dialog and message boxes, then checks the KMZ, KML
 * and GIS files that the point jobs leave on disk. Each test builds its workbook in a folder from
 * TestFiles.NewFolder. Message box texts come from MessageBoxAnswerer and are checked after the
 * form work ends. ReadKmz splits a KMZ into its KML, its entry names and its distinct icon hrefs,
 * so every test can check that each href names a packed file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using EXCEL转KML高级模式通用版本改版;
using Xunit;

namespace ExcelToKml.Tests
{
    /// <summary>Points to KML and KMZ from the main window (生成点, 生成 → 生成点 and their settings).</summary>
    public class PointTests
    {
        /// <summary>
        /// Qualifies every KML element name the assertions look up; without it Descendants would
        /// find nothing in the namespaced KML.
        /// </summary>
        static readonly XNamespace Kml = TestFiles.K;

        [Fact]
        public void PointButtonMakesKmzWithNamesTextPicturesExcelTablesDistancesAndAltitude()
        {
            string dir = TestFiles.NewFolder("points-");
            string photo = Path.Combine(dir, "Photo_A.JPG");
            // An 800×600 JPEG gives the job a real picture to shrink; the KMZ is later expected to
            // hold Photo_AThumbnail.jpg made from it.
            using (var bmp = new Bitmap(800, 600)) bmp.Save(photo, System.Drawing.Imaging.ImageFormat.Jpeg);
            string sheet = Path.Combine(dir, "杆塔.xlsx");
            // A second workbook that the 表格 column points at; its cells 杆塔 and 12 must turn up as
            // table cells in the first placemark's description.
            TestFiles.Workbook(sheet, new[] { "项目", "数量" }, new[] { "杆塔", "12" });
            string table = Path.Combine(dir, "点表.xlsx");
            // Columns 0–5 are 名称, 经度, 纬度, 高度, 图片, 表格, and these positions are the indices picked
            // and ticked below; row 乙 leaves picture and table empty, so only 甲 carries them.
            TestFiles.Workbook(table, new[] { "名称", "经度", "纬度", "高度", "图片", "表格" },
                new[] { "甲", "116.1", "39.1", "10", photo, sheet },
                new[] { "乙", "116.2", "39.2", "20", "", "" });
            string target = Path.Combine(dir, "结果.kml");
            List<string> boxes = null;
            // The work runs in the Shown handler, after Form1_Load has run, and closing the form
            // ends Application.Run so the answerer's texts can be read.
            Ui.Run(() =>
            {
                using (var answerer = new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    form.Shown += delegate
                    {
                        Ui.OpenTable(form, table);
                        // Combo indices follow the sheet's column order: 1 is 经度, 2 is 纬度, 3 is
                        // 高度.
                        Combo(form, "LongitudeColumncomboBox1").SelectedIndex = 1;
                        Combo(form, "LatitudeColumncomboBox1").SelectedIndex = 2;
                        Combo(form, "AltcomBox").SelectedIndex = 3;
                        List(form, "IconNameColumns").SetItemChecked(0, true);
                        List(form, "IconInnerTextColumns").SetItemChecked(0, true);
                        // Item 4 is the 图片 column and item 5 of checkedListBoxTable is the 表格
                        // column, so 甲's photo goes into its description and the linked workbook
                        // becomes a table.
                        List(form, "IconInnerImageColumns").SetItemChecked(4, true);
                        List(form, "checkedListBoxTable").SetItemChecked(5, true);
                        // Button.PerformClick does nothing for a control that cannot be selected,
                        // so the tab pages holding button3 are selected first.
                        BringToFront(form.button3);
                        // Ui.Answer makes the save dialog return target and then runs the click,
                        // which writes the output.
                        Ui.Answer(form.saveFileDialog1, target, form.button3.PerformClick);
                        form.Close();
                    };
                    Application.Run(form);
                    boxes = answerer.Texts;
                }
            });

            // The success box is required as well as the files, so a job that writes output and
            // then reports an error still fails.
            Assert.Contains("已经生成点文件", boxes);
            // No .kml stays in the folder: with pictures and tables the job packs the KML into a
            // KMZ with the same stem.
            Assert.Empty(Directory.GetFiles(dir, "*.kml"));
            var kmz = ReadKmz(Path.ChangeExtension(target, ".kmz"));
            var marks = kmz.Kml.Descendants(Kml + "Placemark").ToList();
            // Placemarks keep row order and take their names from the ticked 名称 column.
            Assert.Equal(new[] { "甲", "乙" }, marks.Select(m => (string)m.Element(Kml + "name")));
            // Coordinates are lon,lat,alt with the altitude from 高度; 10 and 20 appear as written
            // in the sheet, without decimals.
            Assert.Equal(new[] { "116.1,39.1,10", "116.2,39.2,20" }, marks.Select(m => (string)m.Descendants(Kml + "coordinates").Single()));
            // Every placemark points at the shared style id ABC; the icon test checks what the
            // styles behind it hold.
            Assert.All(marks, m => Assert.Equal("#ABC", (string)m.Element(Kml + "styleUrl")));
            string first = (string)marks[0].Element(Kml + "description");
            // The picture is linked by a relative path to a thumbnail named from the photo's stem
            // plus Thumbnail.jpg, so Photo_A.JPG becomes ./Photo_AThumbnail.jpg; the text is
            // matched exactly, spacing included.
            Assert.Contains("<img  src=\"./Photo_AThumbnail.jpg\">", first);
            Assert.Contains("<tr><td>名称</td><td>甲</td></tr>", first);
            // The regex takes any distance from 14080 up to just under 14090 metres with a
            // fractional part, pinning the distance from 甲 to 乙 to that ten-metre band.
            Assert.Matches("距离下一点1408\\d\\.\\d+米", first);
            Assert.Contains("<td>杆塔</td>", first);
            Assert.Contains("<td>12</td>", first);
            // Each description, the last one included, carries the 软件作者 text.
            Assert.All(marks, m => Assert.Contains("软件作者", (string)m.Element(Kml + "description")));
            Assert.Contains("Photo_AThumbnail.jpg", kmz.Entries);
            // Hrefs come out in document order: the normal icon ylw-pushpin.png set by Form1_Load,
            // then the highlight icon red-pushpin.png.
            Assert.Equal(new[] { "ylw-pushpin.png", "red-pushpin.png" }, kmz.Hrefs);
            // Subset checks that every href names a KMZ entry, so no icon points at a file outside
            // the archive.
            Assert.Subset(new HashSet<string>(kmz.Entries), new HashSet<string>(kmz.Hrefs));
        }

        [Fact]
        public void PointMenuMakesKmzAndTheChosenGisFilesButRefusesDxf()
        {
            string dir = TestFiles.NewFolder("points-");
            string table = Path.Combine(dir, "点表.xlsx");
            // Colon form with hemisphere letters: 116:06:00E reads as 116 + 6/60 = 116.1 and
            // 39:06:00N as 39.1.
            TestFiles.Workbook(table, new[] { "名称", "经度", "纬度" },
                new[] { "甲", "116:06:00E", "39:06:00N" },
                new[] { "乙", "116:12:00E", "39:12:00N" });
            // An eight-hex-digit suffix from a new GUID makes the output stem differ on every run;
            // the GIS file names are derived from it through pinyin.
            string name = "站点" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string target = Path.Combine(dir, name + ".kml");
            List<string> boxes = null;
            Ui.Run(() =>
            {
                using (var answerer = new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    // The form is not shown here, so its Load event never fires; Form1_Load is
                    // called directly so the state it sets up exists before the menu job runs.
                    Ui.Call(form, "Form1_Load", form, EventArgs.Empty);
                    Ui.OpenTable(form, table);
                    Combo(form, "LongitudeColumncomboBox1").SelectedIndex = 1;
                    Combo(form, "LatitudeColumncomboBox1").SelectedIndex = 2;
                    // rb_dfmne selects the reading needed for the colon-separated values.
                    Ui.Field<RadioButton>(form, "rb_dfmne").Checked = true;
                    List(form, "IconNameColumns").SetItemChecked(0, true);
                    // checkBox8 to checkBox12 choose the GIS exports; all five are ticked.
                    foreach (string box in new[] { "checkBox8", "checkBox9", "checkBox10", "checkBox11", "checkBox12" })
                        Ui.Field<CheckBox>(form, box).Checked = true;
                    // checkBox9 does not keep its tick, and the absent CAD文件 folder checked at the
                    // end ties it to the DXF export the test expects to be refused.
                    Assert.False(Ui.Field<CheckBox>(form, "checkBox9").Checked);
                    // The menu item runs the point job with the save dialog answered the same way
                    // as for button3.
                    Ui.Answer(form.saveFileDialog1, target, Ui.Field<ToolStripMenuItem>(form, "生成点ToolStripMenuItem").PerformClick);
                    boxes = answerer.Texts;
                }
            });

            // The prompt comes up and the job still reports success.
            Assert.Contains("未注册版本,限制使用,是否立即注册？", boxes);
            Assert.Contains("已经生成点文件", boxes);
            var kmz = ReadKmz(Path.ChangeExtension(target, ".kmz"));
            // No altitude column is picked, so every third value is 0.
            Assert.Equal(new[] { "116.1,39.1,0", "116.2,39.2,0" }, kmz.Kml.Descendants(Kml + "coordinates").Select(c => (string)c));
            Assert.Subset(new HashSet<string>(kmz.Entries), new HashSet<string>(kmz.Hrefs));
            // The GIS files take the pinyin of the KML file name without its extension, while
            // their folders keep the Chinese stem plus a suffix such as Shp文件.
            string pinyin = Path.GetFileNameWithoutExtension(MyPinYin.PinYinConverter.Get(name + ".kml"));
            string Output(string folder, string ext) => Path.Combine(dir, name + folder, pinyin + ext);
            // A shapefile header alone is 100 bytes, so a larger file holds geometry as well.
            Assert.True(new FileInfo(Output("Shp文件", ".shp")).Length > 100);
            Assert.True(File.Exists(Output("Shp文件", ".dbf")));
            // One featureMember per row, matched by local name so the GML namespace need not be
            // known.
            Assert.Equal(2, XDocument.Load(Output("GML文件", ".gml")).Descendants().Count(e => e.Name.LocalName == "featureMember"));
            var gpx = XDocument.Load(Output("Gpx文件", ".gpx"));
            // GPX waypoints keep row order and the 名称 values.
            Assert.Equal(new[] { "甲", "乙" }, gpx.Root.Elements(gpx.Root.Name.Namespace + "wpt").Select(w => (string)w.Element(gpx.Root.Name.Namespace + "name")));
            Assert.True(File.Exists(Output("Mapinfo文件", ".tab")));
            // The DXF export is refused, so no CAD folder is created at all.
            Assert.False(Directory.Exists(Path.Combine(dir, name + "CAD文件")));
        }

        [Fact]
        public void IconPickersColourButtonsScaleBoxesAndSelectAllButtonsShapeThePoints()
        {
            string dir = TestFiles.NewFolder("points-");
            string table = Path.Combine(dir, "点表.xlsx");
            TestFiles.Workbook(table, new[] { "名称", "经度", "纬度" }, new[] { "甲", "116.1", "39.1" });
            string target = Path.Combine(dir, "icons.kml");
            // Colours for the normal icon, normal label, highlight icon and highlight label
            // buttons, in that order.
            var colours = new[] { Color.FromArgb(0x12, 0x34, 0x56), Color.FromArgb(0x65, 0x43, 0x21), Color.FromArgb(1, 2, 3), Color.FromArgb(0xa0, 0xb0, 0xc0) };
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    form.Shown += delegate
                    {
                        Ui.OpenTable(form, table);
                        Combo(form, "LongitudeColumncomboBox1").SelectedIndex = 1;
                        Combo(form, "LatitudeColumncomboBox1").SelectedIndex = 2;
                        // For each check list, select-all and invert are tested: with three
                        // columns, select-all gives {0,1,2}, unticking 0 leaves {1,2}, and invert
                        // leaves {0}.
                        foreach (var (list, all, invert) in new[] { ("IconNameColumns", "button10", "button11"), ("IconInnerTextColumns", "button13", "button12"),
                            ("IconInnerImageColumns", "button15", "button14"), ("checkedListBoxTable", "button33", "button32") })
                        {
                            CheckedListBox box = List(form, list);
                            BringToFront(box);
                            Ui.Field<Button>(form, all).PerformClick();
                            Assert.Equal(box.Items.Count, box.CheckedIndices.Count);
                            box.SetItemChecked(0, false);
                            Ui.Field<Button>(form, invert).PerformClick();
                            Assert.Equal(new[] { 0 }, box.CheckedIndices.Cast<int>());
                        }
                        // Only the name and inner-text lists keep column 0; picture and table are
                        // turned off so column 0 is not used as a picture path or a table
                        // workbook.
                        List(form, "IconInnerImageColumns").SetItemChecked(0, false);
                        List(form, "checkedListBoxTable").SetItemChecked(0, false);

                        // The icons are swapped against the Form1_Load defaults, so the href order
                        // red then ylw shows that the picks took effect.
                        PickIcon(form, form.NormalIcon, "red-pushpin.png");
                        PickIcon(form, form.HiglightIcon, "ylw-pushpin.png");
                        string[] buttons = { "NormalIconColorButton8", "NormalLabelColorbutton8", "HiglightIconColorButton", "HiglightLabelColorbutton" };
                        for (int i = 0; i < 4; i++)
                        {
                            BringToFront(Ui.Field<Button>(form, buttons[i]));
                            // Ui.Answer makes colorDialog1 return colours[i] when the button opens
                            // it; the chosen colour then shows up in the matching style.
                            Ui.Answer(Ui.Field<ColorDialog>(form, "colorDialog1"), colours[i], Ui.Field<Button>(form, buttons[i]).PerformClick);
                        }
                        string[] scales = { "NormalIconScale", "NormalLabelScale", "HiglightIconScal", "HiglightLabelScal" };
                        for (int i = 0; i < 4; i++)
                            Ui.Field<NumericUpDown>(form, scales[i]).Value = 2.5m + i;
                        BringToFront(form.button3);
                        Ui.Answer(form.saveFileDialog1, target, form.button3.PerformClick);
                        form.Close();
                    };
                    Application.Run(form);
                }
            });

            var kmz = ReadKmz(Path.ChangeExtension(target, ".kmz"));
            Assert.Equal("甲", (string)kmz.Kml.Descendants(Kml + "Placemark").Single().Element(Kml + "name"));
            XElement Style(string id) => kmz.Kml.Descendants(Kml + "Style").Single(s => (string)s.Attribute("id") == id);
            string[] Values(XElement s) => new[] { "IconStyle", "LabelStyle" }.SelectMany(k => new[] { (string)s.Element(Kml + k).Element(Kml + "color"), (string)s.Element(Kml + k).Element(Kml + "scale") }).ToArray();
            // KML colours are aabbggrr: FromArgb(0x12,0x34,0x56) is opaque with red 12, green 34
            // and blue 56, written ff563412.
            Assert.Equal(new[] { "ff563412", "2.5", "ff214365", "3.5" }, Values(Style("ABC正常")));
            // The highlight style gets the third and fourth colours and scales.
            Assert.Equal(new[] { "ff030201", "4.5", "ffc0b0a0", "5.5" }, Values(Style("ABC高亮")));
            Assert.Equal(new[] { "red-pushpin.png", "ylw-pushpin.png" }, kmz.Hrefs);
            Assert.Subset(new HashSet<string>(kmz.Entries), new HashSet<string>(kmz.Hrefs));
        }

        [Fact]
        public void WithoutLongitudeOrLatitudeColumnBothPointJobsSayWhyAndWriteNothing()
        {
            string dir = TestFiles.NewFolder("points-");
            string table = Path.Combine(dir, "点表.xlsx");
            TestFiles.Workbook(table, new[] { "名称", "经度", "纬度" }, new[] { "甲", "116.1", "39.1" });
            string target = Path.Combine(dir, "空.kml");
            List<string> boxes = null;
            Ui.Run(() =>
            {
                using (var answerer = new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    // The form is not shown, so Load never fires; the two icons are set directly
                    // instead of calling Form1_Load.
                    SetIconsAsFormLoadDoes(form);
                    Ui.OpenTable(form, table);
                    // DialogAnswerer answers the save dialog with target if either job opens it;
                    // even so, nothing may be written.
                    using (new DialogAnswerer(form.saveFileDialog1, target))
                    {
                        Combo(form, "LatitudeColumncomboBox1").SelectedIndex = 2;
                        // Only latitude is set, so this job must refuse; button3 is still enabled
                        // afterwards, so a refusal does not leave the button unusable.
                        Ui.Call(form, "button3_Click", form.button3, EventArgs.Empty);
                        Assert.True(form.button3.Enabled);
                        // Latitude goes back to 未选定 and only longitude is set, the mirror case,
                        // sent through the menu.
                        Combo(form, "LatitudeColumncomboBox1").SelectedIndex = Combo(form, "LatitudeColumncomboBox1").Items.IndexOf("未选定");
                        Combo(form, "LongitudeColumncomboBox1").SelectedIndex = 1;
                        Ui.Field<ToolStripMenuItem>(form, "生成点ToolStripMenuItem").PerformClick();
                    }
                    boxes = answerer.Texts;
                }
            });

            // The texts differ: the button's refusal names 经度 and the menu's names 经纬度, and
            // exactly these two boxes appear, in that order.
            Assert.Equal(new[] { "开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！",
                "开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！" }, boxes);
            // Searching every subfolder shows that no file exists anywhere under the folder except
            // the table.
            Assert.Equal(new[] { table }, Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
        }

        /// <summary>
        /// Category folders (comboBox1kindtag): a folder starts with the first row (not the second), and in a
        /// KMZ every icon href names a file packed in it, for the shared style "ABC" and for the styles of
        /// each row (icons from a column, also in rows that open a new folder); a category holding "&"
        /// still makes a well-formed folder name. Both point jobs, with the two degree-minute-second forms.
        /// </summary>
        [Fact]
        public void CategoryFoldersStartAtTheFirstRowAndEveryIconHrefNamesAFileInTheKmz()
        {
            string dir = TestFiles.NewFolder("points-");
            // Two 32×32 PNGs serve as icons named in the 图标 column; row 乙 has none.
            string blue = Path.Combine(dir, "Blue-Dot.png"), green = Path.Combine(dir, "Green.png");
            using (var bmp = new Bitmap(32, 32)) { bmp.Save(blue, System.Drawing.Imaging.ImageFormat.Png); bmp.Save(green, System.Drawing.Imaging.ImageFormat.Png); }
            string table = Path.Combine(dir, "点表.xlsx");
            // Columns 1–2 hold degree-sign coordinates and 3–4 the same places as 116.0600-style
            // values; column 5 is the category and 6 the icon path.
            TestFiles.Workbook(table, new[] { "名称", "经度", "纬度", "经度2", "纬度2", "类别", "图标" },
                new[] { "甲", "116°6′0″", "39°6′0″", "116.0600", "39.0600", "A", blue },
                new[] { "乙", "116°12′0″", "39°12′0″", "116.1200", "39.1200", "B&b", "" },
                new[] { "丙", "116°18′0″", "39°18′0″", "116.1800", "39.1800", "C", green });
            var runs = new List<Kmz>();
            Ui.Run(() =>
            {
                using (new MessageBoxAnswerer())
                {
                    var form = new Form1();
                    SetIconsAsFormLoadDoes(form);
                    Ui.OpenTable(form, table);
                    // Index 5 is the 类别 column, so rows are grouped into folders by category.
                    Combo(form, "comboBox1kindtag").SelectedIndex = 5;
                    List(form, "IconNameColumns").SetItemChecked(0, true);
                    // Each pass runs the button job on the degree-sign columns and the menu job on
                    // the 116.0600-style columns, first with the shared icon and then without,
                    // giving four KMZs in the order button, menu, button, menu.
                    foreach (bool shared in new[] { true, false })
                    {
                        Ui.Field<CheckBox>(form, "ShareIconCheckedBox").Checked = shared;
                        Combo(form, "NormalIconHrefcomboBox5").SelectedIndex = shared ? 7 : 6;
                        Combo(form, "LongitudeColumncomboBox1").SelectedIndex = 1;
                        Combo(form, "LatitudeColumncomboBox1").SelectedIndex = 2;
                        Ui.Field<RadioButton>(form, "rB_dmsStyle").Checked = true;
                        // The target name carries the shared flag so the four runs write distinct
                        // files.
                        string target = Path.Combine(dir, "button" + shared + ".kml");
                        Ui.Answer(form.saveFileDialog1, target, () => Ui.Call(form, "button3_Click", form.button3, EventArgs.Empty));
                        runs.Add(ReadKmz(Path.ChangeExtension(target, ".kmz")));
                        // Beside the KMZ, a folder named after its stem holds the default icon
                        // ylw-pushpin.png.
                        Assert.True(File.Exists(Path.Combine(dir, "button" + shared, "ylw-pushpin.png")));

                        Combo(form, "LongitudeColumncomboBox1").SelectedIndex = 3;
                        Combo(form, "LatitudeColumncomboBox1").SelectedIndex = 4;
                        // rbDMSLikeDStyle reads 116.0600 as 116° 06′ 00″, so 116.1200 becomes 116
                        // + 12/60 = 116.2.
                        Ui.Field<RadioButton>(form, "rbDMSLikeDStyle").Checked = true;
                        target = Path.Combine(dir, "menu" + shared + ".kml");
                        Ui.Answer(form.saveFileDialog1, target, Ui.Field<ToolStripMenuItem>(form, "生成点ToolStripMenuItem").PerformClick);
                        runs.Add(ReadKmz(Path.ChangeExtension(target, ".kmz")));
                    }
                }
            });

            Assert.Equal(4, runs.Count);
            foreach (Kmz kmz in runs)
            {
                // The first Folder in document order must be A, the category of row 甲.
                Assert.Equal("A", (string)kmz.Kml.Descendants(Kml + "Folder").First().Element(Kml + "name"));
                // Only folders that hold placemarks directly are compared, so any enclosing folder
                // is ignored.
                var folders = kmz.Kml.Descendants(Kml + "Folder").Where(f => f.Elements(Kml + "Placemark").Any()).ToList();
                // B&b comes back intact, so the ampersand was escaped when the folder name was
                // written.
                Assert.Equal(new[] { "A", "B&b", "C" }, folders.Select(f => (string)f.Element(Kml + "name")));
                Assert.Equal(new[] { "甲", "乙", "丙" }, folders.Select(f => (string)f.Element(Kml + "Placemark").Element(Kml + "name")));
                // Both coordinate forms give the same decimal degrees, for example 39°18′0″ =
                // 39.3.
                Assert.Equal(new[] { "116.1,39.1,0", "116.2,39.2,0", "116.3,39.3,0" }, kmz.Kml.Descendants(Kml + "coordinates").Select(c => (string)c));
                Assert.Subset(new HashSet<string>(kmz.Entries), new HashSet<string>(kmz.Hrefs));
            }
            // runs[0] is the button run with the shared icon: only the normal and highlight
            // defaults are referenced.
            Assert.Equal(new[] { "ylw-pushpin.png", "red-pushpin.png" }, runs[0].Hrefs);
            // runs[2] is the button run without sharing, where rows take their icons from the 图标
            // column.
            Assert.Contains("Green.png", runs[2].Hrefs);
        }

        // ---- helpers ----

        sealed class Kmz
        {
            public XDocument Kml;
            public List<string> Entries;
            public List<string> Hrefs;
        }

        /// <summary>
        /// Unpacks the archive with TestFiles.ReadZip and takes its KML through TestFiles.KmlOf;
        /// Distinct keeps the first occurrence of each href, so order checks see icons in the order
        /// the document first uses them.
        /// </summary>
        static Kmz ReadKmz(string path)
        {
            Dictionary<string, byte[]> zip = TestFiles.ReadZip(path);
            var kmz = new Kmz { Kml = TestFiles.KmlOf(zip), Entries = zip.Keys.ToList() };
            kmz.Hrefs = kmz.Kml.Descendants(Kml + "href").Select(h => (string)h).Distinct().ToList();
            return kmz;
        }

        /// <summary>
        /// Reach Form1's controls by field name through Ui.Field.
        /// </summary>
        static ComboBox Combo(Form1 form, string name) => Ui.Field<ComboBox>(form, name);
        static CheckedListBox List(Form1 form, string name) => Ui.Field<CheckedListBox>(form, name);

        /// <summary>The two icons Form1_Load puts on the icon buttons (without counting a start).</summary>
        static void SetIconsAsFormLoadDoes(Form1 form)
        {
            // Icons come from 图标\pushpin under the test's startup path; each image's Tag carries
            // its full path, as it does after an icon is picked.
            string set = Path.Combine(Application.StartupPath, "图标", "pushpin");
            form.NormalIcon.BackgroundImage = Image.FromFile(Path.Combine(set, "ylw-pushpin.png"));
            form.NormalIcon.BackgroundImage.Tag = Path.Combine(set, "ylw-pushpin.png");
            form.HiglightIcon.BackgroundImage = Image.FromFile(Path.Combine(set, "red-pushpin.png"));
            form.HiglightIcon.BackgroundImage.Tag = Path.Combine(set, "red-pushpin.png");
        }

        /// <summary>Selects the tab pages holding a control, as a user does before clicking in it.</summary>
        static void BringToFront(Control control)
        {
            // Walks up the parents and selects each TabPage in its TabControl, so every tab level
            // around the control is opened.
            for (Control c = control; c != null; c = c.Parent)
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
        }

        /// <summary>Clicks an icon button and picks an icon in the window 图标配制 that it opens.</summary>
        static void PickIcon(Form1 form, Button button, string icon)
        {
            BringToFront(button);
            // PerformClick returns while the 图标配制 window is open, with the button disabled until
            // Ui.PickIcon has chosen an icon.
            button.PerformClick();
            Assert.False(button.Enabled);
            Ui.PickIcon(icon);
            Assert.True(button.Enabled);
            // The picked file's name is read back from the background image's Tag.
            Assert.Equal(icon, Path.GetFileName((string)button.BackgroundImage.Tag));
        }
    }
}
