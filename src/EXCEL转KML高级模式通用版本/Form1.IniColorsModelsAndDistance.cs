/*
 * Loads and saves the form's settings in INI files, opens the icon and colour pickers, and turns
 * grid rows into 3D model placemarks for KML. The INI reader walks the control tree recursively
 * and restores each control from a section chosen by its type, keyed by the control's Name. The
 * three model builders share the same flow. Each copies combo-box indexes into form fields, resets
 * the shared accumulators (modelcollection, modelist and the column lists), then emits one
 * km.creat3dplacemark fragment per qualifying grid row. The button handler packs the fragments
 * with the model and texture files into a KMZ. The two CreatModelStyleAndData2015105 overloads
 * return the fragment and leave the file paths in pics for their caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Interop;
using System.Web.Script.Serialization;
using System.Web.Script.Serialization;
using System.Resources;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Ionic.Zip;
using 大地坐标解算;
using 读取EXCEL;
using XmlExplorer;
using System.Xml.XPath;
using Teresa.Locate;
using BaseStationMarker;
using CellInfo;
using AxonDataAccess;
using KMLPOINTDIALOG;
using MapABC;
using System.Management;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Restores control state from the INI file at iniFilePath1, starting at cls and recursing
        /// into every container. The fixed block above the loop runs again at every recursion
        /// level, so colours, icons and columncount are reread once per container visited.
        /// </summary>
        public void readfrominiOnlyChecked(Control cls, string iniFilePath1)
        {

            // A new INIClass is built on each call, including each recursive call, always over the
            // same file path.
            读取EXCEL.INIClass ini = new 读取EXCEL.INIClass(iniFilePath1);

            // Each colour is stored as the integer ARGB value, so Color.FromArgb(int) rebuilds it,
            // for example -16776961 for opaque blue. A missing or blank key makes Convert.ToInt32
            // throw FormatException.
            NormalIconColorButton8.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", NormalIconColorButton8.Name)));
            NormalLabelColorbutton8.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", NormalLabelColorbutton8.Name)));
            HiglightLabelColorbutton.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", HiglightLabelColorbutton.Name)));
            HiglightIconColorButton.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", HiglightIconColorButton.Name)));
            NormalLineColorButton8.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", NormalLineColorButton8.Name)));
            HighLightLineColorbutton9.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", HighLightLineColorbutton9.Name)));
            pfillcolorbutton20.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", pfillcolorbutton20.Name)));
            outerlinecolorbutton21.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", outerlinecolorbutton21.Name)));
            button20.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button20.Name)));
            button21.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button21.Name)));
            button22.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button22.Name)));
            button23.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button23.Name)));
            button24.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button24.Name)));
            button25.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button25.Name)));
            button26.BackColor = Color.FromArgb(Convert.ToInt32(ini.IniReadValue("color", button26.Name)));
            // The stored icon path is split on both '\' and '/'. Only its last two segments, the
            // subfolder and the file name, are kept, and they are rebuilt under the program's 图标
            // folder. A value with fewer than two segments makes the index Length - 2 go out of
            // range.
            string[] nicontaglist = ini.IniReadValue("normalicon", "tag").Split(new Char[] { '\\', '/' });
            NormalIcon.BackgroundImage = System.Drawing.Image.FromFile(Application.StartupPath + "\\图标\\" + nicontaglist[nicontaglist.Length - 2] + "\\" + nicontaglist[nicontaglist.Length - 1]);
            string[] hicontaglist = ini.IniReadValue("higlighticon", "tag").Split(new Char[] { '\\', '/' });
            HiglightIcon.BackgroundImage = System.Drawing.Image.FromFile(Application.StartupPath + "\\图标\\" + hicontaglist[hicontaglist.Length - 2] + "\\" + hicontaglist[hicontaglist.Length - 1]);
            // The full rebuilt path is put on the image's Tag, so code that later reads the Tag
            // gets a path relative to the current program folder, not the one stored in the INI.
            NormalIcon.BackgroundImage.Tag = Application.StartupPath + "\\图标\\" + nicontaglist[nicontaglist.Length - 2] + "\\" + nicontaglist[nicontaglist.Length - 1]; ;
            HiglightIcon.BackgroundImage.Tag = Application.StartupPath + "\\图标\\" + hicontaglist[hicontaglist.Length - 2] + "\\" + hicontaglist[hicontaglist.Length - 1]; ;

            // columncount comes from key count in section datacolumncount and must parse as an
            // integer.
            columncount = Convert.ToInt32(ini.IniReadValue("datacolumncount", "count"));


            // Only direct children of cls are visited here. Nested children are reached through
            // the recursive call below.
            foreach (Control c in cls.Controls)
            {

                // NumericUpDown is a container of its own inner controls, so it is matched in this
                // HasChildren branch, after its children have been visited.
                if (c.HasChildren)
                {
                    readfrominiOnlyChecked(c, iniFilePath1);
                    if (c.GetType() == typeof(System.Windows.Forms.NumericUpDown))
                    {
                        NumericUpDown numericUpDown1 = c as NumericUpDown;
                        // A blank value leaves the current Value unchanged. Otherwise the text
                        // must parse as a decimal inside the control's Minimum and Maximum, or the
                        // Value setter throws.
                        if (ini.IniReadValue("numberupdow", numericUpDown1.Name).Trim() != "")
                        {

                            numericUpDown1.Value = Convert.ToDecimal(ini.IniReadValue("numberupdow", numericUpDown1.Name));
                        }
                    }
                }
                else
                {
                    if (c.GetType() == typeof(System.Windows.Forms.ComboBox))
                    {
                        ComboBox c1 = c as ComboBox;
                        // The stored index is applied only when the list has more than one item
                        // and the value is neither "-1" nor blank, so a one-item list keeps its
                        // current selection.
                        if (c1.Items.Count > 1 && ini.IniReadValue("combox", c1.Name) != "-1" && ini.IniReadValue("combox", c1.Name).Trim() != "")
                        {
                            c1.SelectedIndex = Convert.ToInt32(ini.IniReadValue("combox", c1.Name));

                        }

                    }
                    if (c.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        TextBox t1 = c as TextBox;
                        // A missing key yields whatever IniReadValue returns for it, and that
                        // replaces the text box contents.
                        t1.Text = ini.IniReadValue("textbox", t1.Name);
                    }
                    if (c.GetType() == typeof(System.Windows.Forms.CheckedListBox))
                    {
                        CheckedListBox clb1 = c as CheckedListBox;
                        string[] clbsp = null;
                        // The stored value is a comma list of checked item positions, for example
                        // "0,2" checks the first and third items. IconInnerTextColumns is skipped
                        // entirely. Items are only ever checked here, never unchecked, so earlier
                        // checks remain.
                        clbsp = ini.IniReadValue("checkedlistbox", clb1.Name).Split(new Char[] { ',' });
                        if (clb1.Name != "IconInnerTextColumns")
                        {
                            for (int i2 = 0; i2 < clb1.Items.Count; i2++)
                            {
                                if (clbsp.Contains(i2.ToString()))
                                {
                                    clb1.SetItemChecked(i2, true);
                                }
                            }
                        }
                    }
                    if (c.GetType() == typeof(System.Windows.Forms.CheckBox))
                    {
                        CheckBox ck1 = c as CheckBox;
                        // The comparison is exact and case-sensitive: only the text "true" checks
                        // the box, and every other value clears it.
                        if (ini.IniReadValue("checkbox", ck1.Name) == "true")
                        {
                            ck1.Checked = true;
                        }
                        else
                        {
                            ck1.Checked = false;
                        }


                    }
                    if (c.GetType() == typeof(System.Windows.Forms.RadioButton))
                    {
                        RadioButton rb = c as RadioButton;
                        // Radio buttons are matched against "True" with a capital T. Any other
                        // value, including "true", clears the button.
                        if (ini.IniReadValue("radiobutton", rb.Name) == "True")
                        {
                            rb.Checked = true;
                        }
                        else
                        {
                            rb.Checked = false;
                        }

                    }

                }




            }

            // After the restore, a checked default-model box points the shared model path at the
            // bundled model\SUPreview2.dae under the program folder, overriding any restored text.
            if (chkboxModelDefault.Checked)
            {
                ShareModePathtextBox2.Text = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar + "SUPreview2.dae";
            }

        }

        /// <summary>
        /// 保存配置到INI文件
        /// </summary>

        private void button6_Click(object sender, EventArgs e)
        {

            // Saves the whole form's settings through savetoini after the user picks a file.
            saveFileDialog1.Filter = "INI配置文件|*.ini";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string mapiniName = saveFileDialog1.FileName;
                // The extension check is case-sensitive, so "set.INI" becomes "set.INI.ini".
                if (Path.GetExtension(mapiniName) != ".ini")
                {
                    mapiniName += ".ini";

                }
                // An existing file is deleted first, so no keys from it remain unless savetoini
                // writes them again.
                if (File.Exists(mapiniName))
                {
                    File.Delete(mapiniName);
                    savetoini(this, mapiniName);
                }
                else
                {
                    savetoini(this, mapiniName);
                }
            }
            // The message is shown even when the dialog was cancelled and nothing was saved.
            MessageBox.Show("保存设置完成");
        }

        /// <summary>
        /// 从选定的INI文件读取信息
        /// </summary>
        public void readINIFile()
        {
            // Opens an INI file chosen in a dialog and restores every control from it. Nothing
            // happens on cancel.
            openFileDialog1.Filter = "ini文件|*.ini";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                readfromini(this, openFileDialog1.FileName);
            }
        }
        public void readINIFile(String inifilename)
        {
            // Restores the form from the given INI path without showing a dialog.
            readfromini(this, inifilename);
        }
        /// <summary>
        /// 从选定的INi文件中读取信息并选择其中选定的复选框
        /// </summary>
        /// <param name="inifilename"></param>
        public void readINIFileOnlyChecked(String inifilename)
        {
            // Passes the path to readfrominiOnlyChecked, which covers combo boxes, text boxes,
            // list boxes, check boxes, radio buttons, numeric boxes, colours and icons.
            readfrominiOnlyChecked(this, inifilename);
        }
        /// <summary>
        /// 从选定的INI文件读取配置信息
        /// </summary>
        public void button7_Click(object sender, EventArgs e)
        {
            // When cantuse is set, the handler shows the restriction message and returns before
            // any dialog opens.
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            openFileDialog1.Filter = "ini文件|*.ini";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                readfromini(this, openFileDialog1.FileName);
            }
        }



        private void NormalLabelColorcomboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void NormalIcon_Click(object sender, EventArgs e)
        {
            // The icon window is shown non-modally and gets this form through forma1, which
            // distinguishes the normal-icon window from the highlight one set up through forma4.
            图标配制 t;
            t = new 图标配制();
            t.forma1 = this;
            t.Text = "正常显示时的图标";

            t.Show();
            // The button is disabled after the window opens, so a second click cannot open another
            // window while it stays disabled.
            NormalIcon.Enabled = false;

        }
        private void HiglightIcon_Click(object sender, EventArgs e)
        {
            图标配制 t;

            t = new 图标配制();
            // The highlight window gets the form through forma4 rather than forma1, which is how
            // the same 图标配制 class tells the two uses apart.
            t.forma4 = this;
            t.Text = "高亮显示时的图标";
            t.Show();
            HiglightIcon.Enabled = false;
        }
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // IsShareIconMode mirrors ShareIconCheckedBox, whichever control raised the event.
            if (ShareIconCheckedBox.Checked)
                IsShareIconMode = true;
            else
                IsShareIconMode = false;
        }


        //设置文字的“正常”颜色
        private void NormalLabelColorbutton8_Click(object sender, EventArgs e)
        {
            // Each colour button stores its chosen colour in its own BackColor. The INI save and
            // restore read that BackColor back. Cancelling the dialog keeps the old colour.
            if (colorDialog1.ShowDialog() == DialogResult.OK)
                NormalLabelColorbutton8.BackColor = colorDialog1.Color;
        }

        //设置“正常”图标的的颜色
        private void NormalIconColorButton8_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
                NormalIconColorButton8.BackColor = colorDialog1.Color;
        }
        //设置文字的“高亮”颜色
        private void HiglightLabelColorbutton_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
                HiglightLabelColorbutton.BackColor = colorDialog1.Color;
        }
        //设置“高亮”图标颜色
        private void HiglightIconColorButton_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
                HiglightIconColorButton.BackColor = colorDialog1.Color;

        }



        /// <summary>
        /// Builds a KMZ holding one 3D model placemark per qualifying row, together with the model
        /// files it references. When cantuse is set, it returns at once with a message.
        /// </summary>
        public void CreatModelButton_Click(object sender, EventArgs e)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            // The button stays disabled for the run and is re-enabled at the end of the method.
            CreatModelButton.Enabled = false;
            // Both text boxes must hold integers or Convert.ToInt32 throws. SelectedIndex values
            // are -1 for combo boxes with no selection.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            modelHeadingIndex = this.modelHeadingcomboBox2.SelectedIndex;
            // The shared accumulators are emptied so fragments and file paths from an earlier run
            // are not written again.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            modelist.Clear();
            modelcollection = "";
            // An empty shared-model path falls back to the bundled SUPreview2.dae.
            if (ShareModePathtextBox2.Text == "")
            {
                ShareModePathtextBox2.Text = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar + "SUPreview2.dae";
            }

            // Checked positions are stored as strings, for example checking items 1 and 3 of
            // IconNameColumns gives "1" and "3".
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());

                }
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            // The first row read is textBox6 minus 2, because one is taken off when LonLatStartRow
            // is set and another here. For example, textBox6 = 3 gives LonLatStartRow 2, so r
            // starts at 1, the second grid row.
            for (int r = LonLatStartRow - 1; r < dataGridView1.RowCount; r++)//数据如果不需要跳过表头目次row应设置为0
            {
                // A row qualifies only when its longitude cell is non-null and not blank, and its
                // model cell is not "无".
                if (dataGridView1[LongitudeColumn, r].Value != null && dataGridView1[LongitudeColumn, r].Value.ToString().Trim() != "" && dataGridView1[ModelColumnscomboBox1.SelectedIndex, r].Value.ToString() != "无")
                {
                    // In shared mode, every placemark names the same model file and the full path
                    // enters modelist once. The placemark gets only the file name, because the
                    // archive stores its files flat.
                    if (isShare3dModel)
                    {

                        modelforldertemp = System.IO.Path.GetFileName(ShareModePathtextBox2.Text);
                        if (modelist.Contains(ShareModePathtextBox2.Text) == false && ShareModePathtextBox2.Text.Trim() != "")
                            modelist.Add(ShareModePathtextBox2.Text);


                    }
                    else
                    {
                        //模型目录
                        modelforldertemp = ModelSourceFoldertextBox2.Text + "\\" + dataGridView1[this.ModelColumnscomboBox1.SelectedIndex, r].Value.ToString();
                        // Per-row models are built from the source folder plus the cell text, for
                        // example "D:\m" and "a.dae" give "D:\m\a.dae". That path is added once,
                        // skipping blank cells, and the placemark keeps just "a.dae".
                        if (modelist.Contains(modelforldertemp) == false && dataGridView1[this.ModelColumnscomboBox1.SelectedIndex, r].Value.ToString().Trim() != "")
                            modelist.Add(modelforldertemp);
                        modelforldertemp = System.IO.Path.GetFileName(modelforldertemp);


                    }
                    // The placemark name comes from creatpointname for this row, with "模型"
                    // appended.
                    plackname = creatpointname(r);
                    // The heading combo box text "无" means there is no heading column. In that
                    // case, or when the heading cell is empty, the heading is "0".
                    if (modelHeadingcomboBox2.Text != "无")
                    {

                        if (dataGridView1[modelHeadingIndex, r].Value.ToString() != "")
                        {
                            modelHeadingText = dataGridView1[modelHeadingIndex, r].Value.ToString();
                        }
                        else
                        {
                            modelHeadingText = "0";
                        }
                    }
                    else
                    {
                        modelHeadingText = "0";
                    }

                    // DMS input is converted to decimal degrees. Without any format checkbox, the
                    // cell text is written to the KML as it stands.
                    if (checkBox5DMS.Checked)
                    {
                        modellatlon = dmf2d(dataGridView1[LongitudeColumn, r].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, r].Value.ToString());
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, modellatlon, modelHeadingText);
                    }
                    else if (PTKcheckBox5.Checked)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, PTKdmf2d(dataGridView1[LongitudeColumn, r].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, r].Value.ToString()), modelHeadingText);
                    }
                    else if (RTKcheckBox5.Checked)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, RTKdmf2d(dataGridView1[LongitudeColumn, r].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, r].Value.ToString()), modelHeadingText);
                    }
                    else
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, dataGridView1[LongitudeColumn, r].Value.ToString() + "," + dataGridView1[LatitudeColumn, r].Value.ToString(), modelHeadingText);
                    }
                }
            }
            // Nothing is written if the save dialog is cancelled, but the placemarks built above
            // stay in modelcollection until the next run.
            saveFileDialog1.Filter = "KML文件|*.kml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string savekml = saveFileDialog1.FileName;
                // The extension check is case-sensitive, so "out.KML" gets ".kml" appended.
                if (Path.GetExtension(savekml) != ".kml")
                {
                    savekml += ".kml";

                }
                // The document is the header, the file name without extension, a closing name tag,
                // the fragments and the footer. The closing tag means km.modekmlhead must end
                // inside an open name element.
                string allkml2 = km.modekmlhead + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + modelcollection + km.modekmlend;
                File.WriteAllText(savekml, allkml2);
                // The temporary KML is listed with the models so it is packed into the archive
                // next to them.
                modelist.Add(savekml);
                if (chkboxModelDefault.Checked)
                {
                    savepathsplit = ShareModePathtextBox2.Text.Split(new char[] { '\\' });
                    // The textures are taken from the full folder that holds the default model,
                    // for example "...\model\texture0.png", so the current directory does not matter.
                    modelist.Add(Path.GetDirectoryName(ShareModePathtextBox2.Text) + "\\texture0.png");
                    modelist.Add(Path.GetDirectoryName(ShareModePathtextBox2.Text) + "\\texture1.png");
                    modelist.Add(Path.GetDirectoryName(ShareModePathtextBox2.Text) + "\\texture2.png");
                    modelist.Add(Path.GetDirectoryName(ShareModePathtextBox2.Text) + "\\texture3.png");
                    modelist.Add(Path.GetDirectoryName(ShareModePathtextBox2.Text) + "\\texture4.png");
                }

                // AddFiles with an empty directory name puts every file at the archive root, which
                // matches the bare file names written into the placemarks. Each listed file must
                // exist when it is added.
                ZipFile zip = new ZipFile();
                IEnumerable<string> b = modelist.OfType<string>();
                zip.AddFiles(b, "");
                // ChangeExtension swaps the extension, so "C:\out\site.kml" is saved as
                // "C:\out\site.kmz".
                zip.Save(Path.ChangeExtension(savekml, ".kmz"));

                // The plain KML is deleted once the KMZ exists, and modelist is emptied for the
                // next run.
                File.Delete(savekml);
                modelist.Clear();
                b = modelist.OfType<string>();
            }
            CreatModelButton.Enabled = true;
        }
        /// <summary>
        /// Builds the same model placemarks as the button handler but returns the fragment string
        /// instead of saving. The file paths go into pics, which is not cleared here, so the caller
        /// owns its contents. It returns null when cantuse is set.
        /// </summary>
        public string CreatModelStyleAndData2015105(double toweroffsetx, double toweroffsety)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return null;
            }


            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            modelHeadingIndex = this.modelHeadingcomboBox2.SelectedIndex;
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            modelist.Clear();
            modelcollection = "";
            if (ShareModePathtextBox2.Text == "")
            {
                ShareModePathtextBox2.Text = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar + "SUPreview2.dae";
            }

            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());

                }
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            for (int r = LonLatStartRow - 1; r < dataGridView1.RowCount; r++)//数据如果不需要跳过表头目次row应设置为0
            {
                // Unlike the button handler, this loop does not skip rows whose model cell is "无".
                if (dataGridView1[LongitudeColumn, r].Value != null && dataGridView1[LongitudeColumn, r].Value.ToString().Trim() != "")
                {
                    if (isShare3dModel)
                    {

                        modelforldertemp = System.IO.Path.GetFileName(ShareModePathtextBox2.Text);
                        // Contains keeps each model path in pics once, even across calls, since
                        // pics carries over between them.
                        if (pics.Contains(ShareModePathtextBox2.Text) == false && ShareModePathtextBox2.Text.Trim() != "")
                            pics.Add(ShareModePathtextBox2.Text);


                    }
                    else
                    {
                        //模型目录
                        modelforldertemp = ModelSourceFoldertextBox2.Text + "\\" + dataGridView1[this.ModelColumnscomboBox1.SelectedIndex, r].Value.ToString();
                        if (pics.Contains(modelforldertemp) == false && dataGridView1[this.ModelColumnscomboBox1.SelectedIndex, r].Value.ToString().Trim() != "")
                            pics.Add(modelforldertemp);
                        modelforldertemp = System.IO.Path.GetFileName(modelforldertemp);


                    }
                    plackname = creatpointname(r);
                    if (modelHeadingcomboBox2.Text != "无")
                    {

                        if (dataGridView1[modelHeadingIndex, r].Value.ToString() != "")
                        {
                            modelHeadingText = dataGridView1[modelHeadingIndex, r].Value.ToString();
                        }
                        else
                        {
                            modelHeadingText = "0";
                        }
                    }
                    else
                    {
                        modelHeadingText = "0";
                    }

                    // The DMS, PTK and RTK branches convert each coordinate through its own
                    // routine, and the first checked box wins.
                    if (checkBox5DMS.Checked)
                    {
                        modellatlon = dmf2d(dataGridView1[LongitudeColumn, r].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, r].Value.ToString());
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, modellatlon, modelHeadingText);
                    }
                    else if (PTKcheckBox5.Checked)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, PTKdmf2d(dataGridView1[LongitudeColumn, r].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, r].Value.ToString()), modelHeadingText);
                    }
                    else if (RTKcheckBox5.Checked)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, RTKdmf2d(dataGridView1[LongitudeColumn, r].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, r].Value.ToString()), modelHeadingText);
                    }
                    else
                    {
                        // In plain decimal mode, the offsets are subtracted from the cell values.
                        // For example, lon 113.5 with toweroffsetx 0.001 gives 113.499. The DMS,
                        // PTK and RTK branches ignore the offsets.
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, (Convert.ToDouble(dataGridView1[LongitudeColumn, r].Value) - toweroffsetx) + "," + (Convert.ToDouble(dataGridView1[LatitudeColumn, r].Value) - toweroffsety), modelHeadingText);
                    }
                }
            }
            // The texture paths are added on every call without a duplicate check, so repeated
            // calls add them to pics again.
            if (chkboxModelDefault.Checked)
            {
                // The array holds the model's directory and file name, so index Length - 2 is
                // always the directory. For example, "C:\app\model\SUPreview2.dae" yields
                // "C:\app\model\texture0.png" and so on.
                savepathsplit = new string[] { Path.GetDirectoryName(ShareModePathtextBox2.Text), Path.GetFileName(ShareModePathtextBox2.Text) };

                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture0.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture1.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture2.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture3.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture4.png");
            }
            // Only the placemark fragments are returned, with no KML header or footer around them.
            return modelcollection;
        }


        /// <summary>
        /// Same as the offset overload, but the plain-decimal branch writes the cell text unchanged
        /// instead of parsing and shifting it.
        /// </summary>
        public string CreatModelStyleAndData2015105()
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return null;
            }


            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            modelHeadingIndex = this.modelHeadingcomboBox2.SelectedIndex;
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            modelist.Clear();
            modelcollection = "";
            if (ShareModePathtextBox2.Text == "")
            {
                ShareModePathtextBox2.Text = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar + "SUPreview2.dae";
            }

            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());

                }
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            for (int r = LonLatStartRow - 1; r < dataGridView1.RowCount; r++)//数据如果不需要跳过表头目次row应设置为0
            {
                // Rows are filtered only on a non-blank longitude cell. Model cells reading "无"
                // still produce placemarks.
                if (dataGridView1[LongitudeColumn, r].Value != null && dataGridView1[LongitudeColumn, r].Value.ToString().Trim() != "")
                {
                    if (isShare3dModel)
                    {

                        modelforldertemp = System.IO.Path.GetFileName(ShareModePathtextBox2.Text);
                        if (pics.Contains(ShareModePathtextBox2.Text) == false && ShareModePathtextBox2.Text.Trim() != "")
                            pics.Add(ShareModePathtextBox2.Text);


                    }
                    else
                    {
                        //模型目录
                        modelforldertemp = ModelSourceFoldertextBox2.Text + "\\" + dataGridView1[this.ModelColumnscomboBox1.SelectedIndex, r].Value.ToString();
                        if (pics.Contains(modelforldertemp) == false && dataGridView1[this.ModelColumnscomboBox1.SelectedIndex, r].Value.ToString().Trim() != "")
                            pics.Add(modelforldertemp);
                        modelforldertemp = System.IO.Path.GetFileName(modelforldertemp);


                    }
                    plackname = creatpointname(r);
                    if (modelHeadingcomboBox2.Text != "无")
                    {

                        if (dataGridView1[modelHeadingIndex, r].Value.ToString() != "")
                        {
                            modelHeadingText = dataGridView1[modelHeadingIndex, r].Value.ToString();
                        }
                        else
                        {
                            modelHeadingText = "0";
                        }
                    }
                    else
                    {
                        modelHeadingText = "0";
                    }

                    if (checkBox5DMS.Checked)
                    {
                        modellatlon = dmf2d(dataGridView1[LongitudeColumn, r].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, r].Value.ToString());
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, modellatlon, modelHeadingText);
                    }
                    else if (PTKcheckBox5.Checked)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, PTKdmf2d(dataGridView1[LongitudeColumn, r].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, r].Value.ToString()), modelHeadingText);
                    }
                    else if (RTKcheckBox5.Checked)
                    {
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, RTKdmf2d(dataGridView1[LongitudeColumn, r].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, r].Value.ToString()), modelHeadingText);
                    }
                    else
                    {

                        // The cell text goes into the coordinate string as it stands, so any
                        // format the cell holds reaches the KML.
                        modelcollection += km.creat3dplacemark(plackname + "模型", modelforldertemp, dataGridView1[LongitudeColumn, r].Value.ToString() + "," + dataGridView1[LatitudeColumn, r].Value.ToString(), modelHeadingText);


                    }
                }
            }
            if (chkboxModelDefault.Checked)
            {
                savepathsplit = new string[] { Path.GetDirectoryName(ShareModePathtextBox2.Text), Path.GetFileName(ShareModePathtextBox2.Text) };

                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture0.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture1.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture2.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture3.png");
                pics.Add(savepathsplit[savepathsplit.Length - 2] + "\\texture4.png");
            }
            return modelcollection;
        }
        #region 求两个经纬度之间的距离
        /// <summary>
        /// Converts degrees to radians, for example 180 gives Math.PI and 90 gives about 1.5708.
        /// </summary>
        static double rad(double d)
        {
            return d * Math.PI / 180.0;
        }
        /// <summary>
        /// 求两个已知坐标之间的距离（经纬度）
        /// </summary>
        /// <param name="lat1">第一个点纬度</param>
        /// <param name="lng1">第一个点经度</param>
        /// <param name="lat2">第二个点纬度</param>
        /// <param name="lng2">第二个点经度</param>
        public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
        {
            // Uses the haversine formula. a and b are the latitude and longitude differences in
            // radians, and the result is the central angle times EARTH_RADIUS, so its unit is that
            // constant's unit.
            double radLat1 = rad(lat1);
            double radLat2 = rad(lat2);
            double a = radLat1 - radLat2;
            double b = rad(lng1) - rad(lng2);

            // For two equator points 1° of longitude apart, a is 0 and b is 0.0174533. sin(b/2)
            // squared is 7.615e-5, its square root is 0.0087265, and 2·asin of that is 0.0174533
            // radians.
            double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));
            result = result * EARTH_RADIUS;
            // Rounds to five decimal places. Math.Round uses round-half-to-even by default, so an
            // exact midpoint goes to the even digit.
            result = Math.Round(result * 100000) / 100000;
            return result;
        }
        /// <summary>
        /// 根据距离和方位角计算目标点的经纬度
        /// </summary>
        private string ConvertDistanceToLogLat(float distance, string logLatPtStr, double angle)
        {
            // The input is "lon,lat", optionally wrapped in parentheses. The "(" is stripped from
            // the first part and the ")" from the second, and both must parse as doubles.
            string[] mathArray = logLatPtStr.Split(new char[] { ',' });
            double longitude = Convert.ToDouble(mathArray[0].Replace("(", ""));
            double latitude = Convert.ToDouble(mathArray[1].Replace(")", ""));
            // 每一纬度的距离都差不多，约为111km；
            // 每一经度的距离纬度有关，在赤道上最长，两极处为0；
            double lonCha = longitude + distance * Math.Sin(angle * Math.PI / 180) / (111 * Math.Cos(latitude * Math.PI / 180));
            // Latitude moves by distance / 111 along the north component. For example, 1.11 at
            // angle 0 adds 0.01. Near ±90 latitude, the longitude divisor above approaches zero
            // and the longitude shift grows without bound.
            double latCha = latitude + distance * Math.Cos(angle * Math.PI / 180) / 111;

            string result = lonCha.ToString() + "," + latCha.ToString();
            return result;
        }

        /// <summary>
        /// Applies the same flat offset to separate longitude and latitude strings. When isdfm is
        /// true, both are first converted through dmf2d. The result carries a third ",0" part so it
        /// fits a KML coordinate triple.
        /// </summary>
        private string ConvertDistanceToLogLat(float distance, string logPtStr, string LatPtStr, double angle, bool isdfm)
        {

            if (isdfm)
            {
                double longitude2 = Convert.ToDouble((dmf2d(logPtStr)));
                double latitude2 = Convert.ToDouble((dmf2d(LatPtStr)));
                // 每一纬度的距离都差不多，约为111km；
                // 每一经度的距离纬度有关，在赤道上最长，两极处为0；
                double lonCha2 = longitude2 + distance * Math.Sin(angle * Math.PI / 180) / (111 * Math.Cos(latitude2 * Math.PI / 180));
                double latCha2 = latitude2 + distance * Math.Cos(angle * Math.PI / 180) / 111;

                string result2 = lonCha2.ToString() + "," + latCha2.ToString() + ",0";
                return result2;
            }
            // Without the isdfm flag, both strings must already be decimal degrees that parse in
            // the current culture.
            double longitude = Convert.ToDouble(logPtStr);
            double latitude = Convert.ToDouble(LatPtStr);
            // 每一纬度的距离都差不多，约为111km；
            // 每一经度的距离纬度有关，在赤道上最长，两极处为0；
            double lonCha = longitude + distance * Math.Sin(angle * Math.PI / 180) / (111 * Math.Cos(latitude * Math.PI / 180));
            double latCha = latitude + distance * Math.Cos(angle * Math.PI / 180) / 111;

            // Output uses default double formatting, for example 113.52 and 22.51 give
            // "113.52,22.51,0".
            string result = lonCha.ToString() + "," + latCha.ToString() + ",0";
            return result;
        }
        #endregion
    }
}
