/*
 * Builds tower tables in temporary folders, loads them into a main window, runs the 3D-model,
 * one-click and batch handlers behind their saving or folder dialogs, and checks the files they
 * write. The KMZ archives are unpacked with TestFiles.ReadZip into a name-to-bytes map, and the
 * KML inside is read with TestFiles.KmlOf; the helpers here pick out models, their hrefs and the
 * top-level folder names. Open and Choose set the same column choices every test depends on: name
 * column 0, longitude 1, latitude 2 and heading 4. Handlers are called by name with a null sender.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using EXCEL转KML高级模式通用版本改版;
using Xunit;

namespace ExcelToKml.Tests
{
    /// <summary>
    /// 3D models, the one-click KMZ jobs and the batch jobs of the main window, on tables made here.
    /// The trial disables most of them, so their handlers are called behind the gate.
    /// </summary>
    public class ModelAndBatchTests
    {
        /// <summary>
        /// KML namespace shared with TestFiles; every element lookup here must use it.
        /// </summary>
        static readonly XNamespace K = TestFiles.K;
        /// <summary>
        /// Column order used by every table here; Open and Choose select by these positions.
        /// </summary>
        static readonly string[] Header = { "名称", "经度", "纬度", "模型", "方向" };
        /// <summary>
        /// The five textures that go with the default model; each KMZ holding that model is
        /// expected to carry all five.
        /// </summary>
        static readonly string[] Textures = { "texture0.png", "texture1.png", "texture2.png", "texture3.png", "texture4.png" };

        /// <summary>Three towers; the first sheet row holds the column names.</summary>
        static string Towers(string folder, string name)
        {
            // T1 and T3 share a.dae, so a job that packs each row's model must add that file once
            // only.
            object[][] rows =
            {
                new object[] { "T1", 116.1, 39.1, "a.dae", 10.0 },
                new object[] { "T2", 116.2, 39.2, "b.dae", 20.0 },
                new object[] { "T3", 116.3, 39.3, "a.dae", 30.0 },
            };
            // The header row is put in front of the data rows, so it ends up as the sheet's first
            // row.
            return TestFiles.Workbook(Path.Combine(folder, name), new object[][] { Header }.Concat(rows).ToArray());
        }

        /// <summary>
        /// A main window holding the table the way 打开 (button2_Click) leaves it (Ui.LoadTable); then the
        /// name, coordinate and heading columns chosen.
        /// </summary>
        static Form1 Open(string xls)
        {
            var form = new Form1();
            // Reading Handle creates the window handle before the table is loaded, while the form
            // itself stays hidden.
            IntPtr handle = form.Handle;
            Ui.LoadTable(form, xls);
            Choose(form);
            // Index 4 is the 方向 column, which becomes each model's heading.
            Ui.Field<ComboBox>(form, "modelHeadingcomboBox2").SelectedIndex = 4;
            return form;
        }

        static void Choose(Form1 form)
        {
            // Column 0 (名称) supplies point and placemark names.
            Ui.Field<CheckedListBox>(form, "IconNameColumns").SetItemChecked(0, true);
            Ui.Field<ComboBox>(form, "LongitudeColumncomboBox1").SelectedIndex = 1;
            Ui.Field<ComboBox>(form, "LatitudeColumncomboBox1").SelectedIndex = 2;
        }

        static void Answer(Form1 form, string dialog, string path, Action run)
        {
            // Looked up as CommonDialog so the same helper serves save, open and folder dialogs.
            Ui.Answer(Ui.Field<CommonDialog>(form, dialog), path, run);
        }

        static void Handler(Form1 form, string name)
        {
            // A null sender is passed; the handlers called this way do not need it.
            Ui.Call(form, name, null, EventArgs.Empty);
        }

        static List<XElement> Models(XDocument kml)
        {
            // Descendants gathers models at any depth, in document order.
            return kml.Descendants(K + "Model").ToList();
        }

        /// <summary>The names of the document's top-level folders, in order.</summary>
        static string[] Folders(XDocument kml)
        {
            // Only direct Folder children of Document are read, so nested folders are left out.
            return kml.Root.Element(K + "Document").Elements(K + "Folder").Select(f => f.Element(K + "name").Value).ToArray();
        }

        static string[] Hrefs(XDocument kml)
        {
            return Models(kml).Select(m => m.Element(K + "Link").Element(K + "href").Value).ToArray();
        }

        static byte[] DefaultModelFile(string name)
        {
            // The default model files ship in the model folder beside the program.
            return File.ReadAllBytes(Path.Combine(Application.StartupPath, "model", name));
        }

        [Fact]
        public void CreatModelButtonPacksOneDefaultTowerModelPerRowIntoAKmz()
        {
            Ui.Run(() =>
            {
                string dir = TestFiles.NewFolder("models-");
                Form1 form = Open(Towers(dir, "塔.xls"));
                // With this box checked every row gets SUPreview2.dae, whatever its 模型 column
                // says.
                Ui.Field<CheckBox>(form, "chkboxModelDefault").Checked = true;
                // Sharing the model is on by default, so one copy serves all three rows.
                Assert.True(Ui.Field<CheckBox>(form, "ShareModelcheckBox1").Checked);
                Answer(form, "saveFileDialog1", Path.Combine(dir, "模型.kml"), () => Handler(form, "CreatModelButton_Click"));

                // Only the KMZ is left next to the table; the .kml chosen in the dialog names the
                // archive and is not kept.
                Assert.Equal(new[] { "塔.xls", "模型.kmz" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray());
                var kmz = TestFiles.ReadZip(Path.Combine(dir, "模型.kmz"));
                Assert.Equal(DefaultModelFile("SUPreview2.dae"), kmz["SUPreview2.dae"]);
                foreach (string t in Textures) Assert.Equal(DefaultModelFile(t), kmz[t]);
                XDocument kml = TestFiles.KmlOf(kmz);
                // The document is named after the chosen file without its extension.
                Assert.Equal("模型", kml.Root.Element(K + "Document").Element(K + "name").Value);
                // Each placemark is named after its row's name with 模型 added.
                Assert.Equal(new[] { "T1模型", "T2模型", "T3模型" }, Models(kml).Select(m => m.Parent.Element(K + "name").Value));
                Assert.Equal(new[] { "SUPreview2.dae", "SUPreview2.dae", "SUPreview2.dae" }, Hrefs(kml));
                XElement second = Models(kml)[1];
                Assert.Equal("116.2", second.Element(K + "Location").Element(K + "longitude").Value);
                Assert.Equal("39.2", second.Element(K + "Location").Element(K + "latitude").Value);
                // Worked example: row T2 gives 116.2, 39.2 and heading 20.
                Assert.Equal("20", second.Element(K + "Orientation").Element(K + "heading").Value);
                Assert.True(Ui.Field<Button>(form, "CreatModelButton").Enabled);

                // Packed degrees, minutes and seconds (the third format) are turned into degrees.
                Form1 packed = Open(TestFiles.Workbook(Path.Combine(dir, "度分秒.xls"), new object[][] { Header, new object[] { "T1", "116.1200", "39.3000", "a.dae", 10.0 } }));
                Ui.Field<CheckBox>(packed, "chkboxModelDefault").Checked = true;
                Ui.Field<RadioButton>(packed, "rbDMSLikeDStyle").Checked = true;
                Answer(packed, "saveFileDialog1", Path.Combine(dir, "度分秒.kml"), () => Handler(packed, "CreatModelButton_Click"));
                XElement location = Models(TestFiles.KmlOf(TestFiles.ReadZip(Path.Combine(dir, "度分秒.kmz"))))[0].Element(K + "Location");
                // "116.1200" is 116°12′00″, which is 116.2°; "39.3000" is 39°30′00″, which is
                // 39.5°.
                Assert.Equal(new[] { "116.2", "39.5" }, new[] { location.Element(K + "longitude").Value, location.Element(K + "latitude").Value });
            });
        }

        [Fact]
        public void ThreeDLineMenuPacksEachRowsModelAndTheTexturesOfTheModelFolder()
        {
            Ui.Run(() =>
            {
                string dir = TestFiles.NewFolder("models-");
                string models = Path.Combine(dir, "models");
                Directory.CreateDirectory(models);
                File.Copy(Path.Combine(Application.StartupPath, "model", "SUPreview2.dae"), Path.Combine(models, "a.dae"));
                // b.dae is a copy of a.dae with one value changed, so the two model files differ
                // in content.
                File.WriteAllText(Path.Combine(models, "b.dae"), File.ReadAllText(Path.Combine(models, "a.dae")).Replace("30</float_array>", "40</float_array>"));
                using (var texture = new Bitmap(2, 2))
                    foreach (string t in Textures) texture.Save(Path.Combine(models, t), ImageFormat.Png);
                Form1 form = Open(Towers(dir, "塔.xls"));
                Ui.Field<CheckBox>(form, "chkboxModelDefault").Checked = true;
                // With sharing off and column 3 chosen, each row uses the model file named in its
                // own 模型 cell.
                Ui.Field<CheckBox>(form, "ShareModelcheckBox1").Checked = false;
                Ui.Field<ComboBox>(form, "ModelColumnscomboBox1").SelectedIndex = 3;
                // button8_Click sets the model folder, which the test then checks in
                // ModelSourceFoldertextBox2.
                Answer(form, "folderBrowserDialog1", models, () => Handler(form, "button8_Click"));
                Answer(form, "openFileDialog1", Path.Combine(models, "a.dae"), () => Handler(form, "button9_Click"));
                Assert.Equal(models, Ui.Field<TextBox>(form, "ModelSourceFoldertextBox2").Text);

                // The menu item is found by its text under 生成, so renaming either entry breaks
                // this lookup.
                ToolStripItem menu = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(i => i.Text == "生成")
                    .DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "生成三维架空线路");
                Answer(form, "saveFileDialog1", Path.Combine(dir, "line.kml"), menu.PerformClick);

                Assert.False(File.Exists(Path.Combine(dir, "line.kml")));
                var kmz = TestFiles.ReadZip(Path.Combine(dir, "line.kmz"));
                // Each model file is packed once, even though a.dae is named twice, together with
                // the KML and every texture from the model folder.
                Assert.Equal(new[] { "a.dae", "b.dae", "line.kml" }.Concat(Textures).OrderBy(n => n, StringComparer.Ordinal), kmz.Keys.OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(File.ReadAllBytes(Path.Combine(models, "b.dae")), kmz["b.dae"]);
                Assert.Equal(File.ReadAllBytes(Path.Combine(models, "texture3.png")), kmz["texture3.png"]);
                XDocument kml = TestFiles.KmlOf(kmz);
                // Hrefs follow the rows: a.dae, b.dae, a.dae.
                Assert.Equal(new[] { "a.dae", "b.dae", "a.dae" }, Hrefs(kml));
                Assert.Equal(new[] { "10", "20", "30" }, Models(kml).Select(m => m.Element(K + "Orientation").Element(K + "heading").Value));
            });
        }

        [Fact]
        public void OneClickButtonPacksPointsLinesAndTowersInOneKmz()
        {
            Ui.Run(() =>
            {
                string dir = TestFiles.NewFolder("models-");
                Form1 form = Open(Towers(dir, "塔.xls"));
                // Form1_Load shows message boxes, so it runs inside an answerer.
                using (new MessageBoxAnswerer()) Ui.Call(form, "Form1_Load", form, EventArgs.Empty);
                Answer(form, "saveFileDialog1", Path.Combine(dir, "全部.kml"), () => Handler(form, "button36_Click"));

                Assert.False(File.Exists(Path.Combine(dir, "全部.kml")));
                var kmz = TestFiles.ReadZip(Path.Combine(dir, "全部.kmz"));
                Assert.Equal(new[] { "SUPreview2.dae", "red-pushpin.png", "ylw-pushpin.png" }.Concat(Textures).OrderBy(n => n, StringComparer.Ordinal),
                    kmz.Keys.Where(n => !n.EndsWith(".kml")).OrderBy(n => n, StringComparer.Ordinal));
                XDocument kml = TestFiles.KmlOf(kmz);
                Assert.Equal(new[] { "116.1,39.1,0", "116.2,39.2,0", "116.3,39.3,0" }, TestFiles.Coordinates(kml, "Point"));
                // The first line string joins the first two points at altitude 25.
                Assert.Equal("116.1,39.1,25 116.2,39.2,25", TestFiles.Coordinates(kml, "LineString").First());
                Assert.Equal(new[] { "SUPreview2.dae", "SUPreview2.dae", "SUPreview2.dae" }, Hrefs(kml));
                // The towers are set off by the handler's -0.00007 from the points.
                Assert.Equal("116.10007", Models(kml)[0].Element(K + "Location").Element(K + "longitude").Value);

                // In category mode a second run holds only its own folders, and every icon it names is packed.
                Ui.Field<ComboBox>(form, "comboBox1kindtag").SelectedIndex = 3;
                Answer(form, "saveFileDialog1", Path.Combine(dir, "分类1.kml"), () => Handler(form, "button36_Click"));
                Answer(form, "saveFileDialog1", Path.Combine(dir, "分类2.kml"), () => Handler(form, "button36_Click"));
                var again = TestFiles.ReadZip(Path.Combine(dir, "分类2.kmz"));
                XDocument sorted = TestFiles.KmlOf(again);
                Assert.Contains("b.dae", Folders(sorted));
                // The second run produces the same folders as the first, so nothing is carried
                // over from the earlier run.
                Assert.Equal(Folders(TestFiles.KmlOf(TestFiles.ReadZip(Path.Combine(dir, "分类1.kmz")))), Folders(sorted));
                // Every icon href in the KML must exist as an entry in the same archive.
                Assert.All(sorted.Descendants(K + "Icon").Select(i => i.Element(K + "href").Value), h => Assert.Contains(h, again.Keys));
            });
        }

        [Fact]
        public void OneClickMenusPackPointsWithTheLineOrSegmentsAndTheTowers()
        {
            Ui.Run(() =>
            {
                string dir = TestFiles.NewFolder("models-");
                Form1 form = Open(Towers(dir, "塔.xls"));
                using (new MessageBoxAnswerer()) Ui.Call(form, "Form1_Load", form, EventArgs.Empty);
                Answer(form, "saveFileDialog1", Path.Combine(dir, "线.kml"), () => Handler(form, "一键生成点线ToolStripMenuItem_Click"));
                Answer(form, "saveFileDialog1", Path.Combine(dir, "线段.kml"), () => Handler(form, "一键生成点线段ToolStripMenuItem_Click"));
                Answer(form, "saveFileDialog1", Path.Combine(dir, "模型.kml"), () => Handler(form, "一键生成点线段模型ToolStripMenuItem_Click"));

                var line = TestFiles.ReadZip(Path.Combine(dir, "线.kmz"));
                // Inside the archive the KML is stored as X.kml next to the two pushpin icons.
                Assert.Equal(new[] { "X.kml", "red-pushpin.png", "ylw-pushpin.png" }.OrderBy(n => n, StringComparer.Ordinal), line.Keys.OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(new[] { "点", "线条" }, Folders(TestFiles.KmlOf(line)));
                Assert.Single(TestFiles.KmlOf(line).Descendants(K + "LineString"));

                var segments = TestFiles.ReadZip(Path.Combine(dir, "线段.kmz"));
                Assert.Equal(new[] { "点", "线段" }, Folders(TestFiles.KmlOf(segments)));
                // Three points give two segments.
                Assert.Equal(2, TestFiles.KmlOf(segments).Descendants(K + "LineString").Count());

                var towers = TestFiles.ReadZip(Path.Combine(dir, "模型.kmz"));
                Assert.Equal(new[] { "点", "线段", "模型" }, Folders(TestFiles.KmlOf(towers)));
                // The model job still holds one point per row next to its segments and models.
                Assert.Equal(3, TestFiles.KmlOf(towers).Descendants(K + "Point").Count());
                Assert.Equal(new[] { "SUPreview2.dae", "SUPreview2.dae", "SUPreview2.dae" }, Hrefs(TestFiles.KmlOf(towers)));
                Assert.Equal(DefaultModelFile("SUPreview2.dae"), towers["SUPreview2.dae"]);
                foreach (string t in Textures) Assert.True(towers.ContainsKey(t), t);

                // A .csv template leaves no blank row under the data, so the last point's next row is the grid's new-row line.
                string csv = Path.Combine(dir, "站点.csv");
                File.WriteAllText(csv, "名称,经度,纬度\r\n甲,116.1,39.1\r\n乙,116.2,39.2\r\n");
                // Opening the template replaces the table, so Choose must be applied again before
                // the next job.
                Answer(form, "openFileDialog1", csv, () => Ui.Menu(form, "批量生成", "打开模板表").PerformClick());
                Choose(form);
                Answer(form, "saveFileDialog1", Path.Combine(dir, "站点.kml"), () => Handler(form, "一键生成点线段ToolStripMenuItem_Click"));
                // Only the two data rows become points; the grid's new-row line is not taken as a
                // third.
                Assert.Equal(new[] { "116.1,39.1,0", "116.2,39.2,0" }, TestFiles.Coordinates(TestFiles.KmlOf(TestFiles.ReadZip(Path.Combine(dir, "站点.kmz"))), "Point"));
            });
        }

        [Fact]
        public void BatchButtonConvertsEveryXlsOfAFolderAndItsSubfolders()
        {
            Ui.Run(() =>
            {
                string dir = TestFiles.NewFolder("models-");
                string sub = Path.Combine(dir, "子目录");
                Directory.CreateDirectory(sub);
                Towers(dir, "甲.xls");
                Towers(sub, "乙.xls");
                // A file that is not a table must be skipped and left as it is.
                File.WriteAllText(Path.Combine(dir, "说明.txt"), "not a table");
                Form1 form = Open(Path.Combine(dir, "甲.xls"));
                using (new MessageBoxAnswerer()) Ui.Call(form, "Form1_Load", form, EventArgs.Empty);
                // These boxes switch on the point, line and segment outputs written for each
                // table.
                foreach (string box in new[] { "checkBox2", "checkBox3", "checkBox4" }) Ui.Field<CheckBox>(form, box).Checked = true;
                Answer(form, "folderBrowserDialog1", dir, () => Handler(form, "button16_Click"));

                // The button's text is set to the number of tables converted: the two .xls files
                // across both folders.
                Assert.Equal("2", Ui.Field<Button>(form, "button16").Text);
                // Each table's outputs are written beside it: <name>.kmz, <name>线条.kml and
                // <name>线段.kml.
                Assert.Equal(new[] { "甲.kmz", "甲.xls", "甲线条.kml", "甲线段.kml", "说明.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(new[] { "乙.kmz", "乙.xls", "乙线条.kml", "乙线段.kml" }, Directory.GetFiles(sub).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                XDocument points = TestFiles.KmlOf(TestFiles.ReadZip(Path.Combine(sub, "乙.kmz")));
                Assert.Equal(new[] { "T1", "T2", "T3" }, TestFiles.Names(points));
                Assert.Equal(2, XDocument.Load(Path.Combine(sub, "乙线段.kml")).Descendants(K + "LineString").Count());
                // The line file has a single coordinates element holding all three points at
                // altitude 0.
                Assert.Equal("116.1,39.1,0 116.2,39.2,0 116.3,39.3,0", string.Join(" ",
                    TestFiles.Tuples(XDocument.Load(Path.Combine(sub, "乙线条.kml")).Descendants(K + "coordinates").Single().Value)));
            });
        }

        [Fact]
        public void TemplateOpensWithItsNoneColumnAndDrivesTheBatchOverItsFolder()
        {
            Ui.Run(() =>
            {
                string dir = TestFiles.NewFolder("models-");
                Towers(dir, "甲.xls");
                Towers(dir, "乙.xls");
                var form = new Form1();
                IntPtr handle = form.Handle;
                using (new MessageBoxAnswerer()) Ui.Call(form, "Form1_Load", form, EventArgs.Empty);
                // button17_Click opens the template table and adds a 无 column at the end.
                Answer(form, "openFileDialog1", Path.Combine(dir, "甲.xls"), () => Handler(form, "button17_Click"));
                Assert.Equal(Header.Concat(new[] { "无" }), Ui.Field<DataGridView>(form, "dataGridView1").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                // The normal icon href combo box is set to the added 无 column.
                Assert.Equal("无", Ui.Field<ComboBox>(form, "NormalIconHrefcomboBox5").Text);

                Choose(form);
                foreach (string box in new[] { "checkBox2", "checkBox3", "checkBox4" }) Ui.Field<CheckBox>(form, box).Checked = true;
                // The combined output goes to Application.StartupPath, named after the batch
                // folder, and is deleted in finally so later runs do not find it.
                string combined = Path.Combine(Application.StartupPath, Path.GetFileName(dir) + ".kml");
                try
                {
                    // Yes answers the question about opening the folder.
                    using (var boxes = new MessageBoxAnswerer { Answer = DialogResult.Yes })
                    {
                        Handler(form, "以此模板批量生成ToolStripMenuItem_Click");
                        Assert.Equal(new[] { "已经生成,是否打开所在文件夹" }, boxes.Texts);
                    }
                    XDocument all = XDocument.Load(combined);
                    Assert.Equal(Path.GetFileName(dir), all.Root.Element(K + "Document").Element(K + "name").Value);
                    // Each table's two segments and its line, each with a style of the file.
                    Assert.Equal(6, all.Descendants(K + "LineString").Count());
                    // Every styleUrl must point to an element id in the same file, so no style is
                    // left dangling after combining.
                    Assert.All(all.Descendants(K + "styleUrl"), u => Assert.Contains(all.Descendants(), st => "#" + (string)st.Attribute("id") == u.Value));
                }
                finally { File.Delete(combined); }
                foreach (string table in new[] { "甲", "乙" })
                {
                    XDocument points = TestFiles.KmlOf(TestFiles.ReadZip(Path.Combine(dir, table + ".kmz")));
                    Assert.Equal(new[] { "T1", "T2", "T3" }, TestFiles.Names(points));
                    // Icons come out in the order ylw-pushpin.png, then red-pushpin.png.
                    Assert.Equal(new[] { "ylw-pushpin.png", "red-pushpin.png" }, points.Descendants(K + "Icon").Select(i => i.Element(K + "href").Value));
                }
            });
        }

        [Fact]
        public void TemplateBatchWithoutATemplateAsksForOne()
        {
            Ui.Run(() =>
            {
                var form = new Form1();
                using (var boxes = new MessageBoxAnswerer())
                {
                    // With no template open the menu asks for one and writes nothing.
                    Handler(form, "以此模板批量生成ToolStripMenuItem_Click");
                    Assert.Equal(new[] { "请确定是否打开模板表并且设置好参数" }, boxes.Texts);
                }
            });
        }

        /// <summary>
        /// Every KMZ job dedupes its file list with DedupStringList before zipping: the paths it gives
        /// back must be the files as written, since Linux file names are case-sensitive.
        /// </summary>
        [Fact]
        public void DedupStringListDropsCaseDuplicatesAndKeepsThePathsAsWritten()
        {
            // The second entry differs only in case and surrounding spaces, so it is dropped; the
            // empty entry is dropped too, and the first spelling is kept.
            ArrayList list = Form1.DedupStringList(new ArrayList { "/Data/Icon.png", " /data/icon.PNG ", "", "/Data/b.dae" });
            Assert.Equal(new object[] { "/Data/Icon.png", "/Data/b.dae" }, list.ToArray());
        }
    }
}
