/*
 * Builds KML placemark documents from the rows of dataGridView1 and packages them as KMZ archives.
 * The three createpoint20151021 overloads differ only in the arguments they pass to
 * createPointStyleAndData20151021. Each wraps that builder's result in a KML header and footer,
 * writes a .kml, zips it with the paths gathered in pics into a .kmz, and deletes the .kml.
 * createpoint2015107 does the whole job itself: it reads column and style choices from the form's
 * controls, builds placemark and style text row by row in form fields, and leaves both a .kmz and
 * a separate .kml. Every method shares the pics list, which is emptied once the archive has been
 * written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using 读取EXCEL;
using OpenExcel;
using ioopm.Calibration;
using System.IO;
using System.Linq;
using Ionic.Zip;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        //http://developers.google.com/kml/documentation/kmlreference?hl=zh-CN#coordinateelements
        public void createpoint20151021(string savefilename)
        {
            // The list is emptied first, so at zip time it holds only the paths added during the
            // builder call below plus the KML file itself.
            pics.Clear();
            // This only shows a notice. The export continues whether or not cantuse is set.
            if (cantuse)
            {
                System.Windows.Forms.MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            // This returns the style and placemark text that goes between the document name and
            // the closing tags.
            string yb = createPointStyleAndData20151021();
            StringBuilder sb = new StringBuilder();
            // kmlstartconname must end with an open name element, because only the closing tag is
            // added here. The name comes from saveFileDialog1.FileName without its extension, not
            // from the savefilename argument.
            sb.Append(kmlstartconname + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>");
            sb.Append(yb);
            sb.Append("</Document></kml>");
            // The check is case-sensitive. For example, "route" becomes "route.kml" and later
            // "route.kmz", "route.txt" becomes "route.txt.kml" and then "route.txt.kmz", and
            // "route.KML" becomes "route.KML.kml".
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename = savefilename + ".kml";
            }
            // WriteAllText creates the file or overwrites it, so an existing .kml at this path is
            // replaced.
            System.IO.File.WriteAllText(savefilename, sb.ToString());
            // The KML has to be in the list so that it is stored inside the archive next to any
            // referenced images.
            pics.Add(savefilename);
            ZipFile a = new ZipFile();
            // Duplicate paths are removed before the files are added to the zip, so the same file
            // is not added to the archive twice.
            pics = DedupStringList(pics);
            IEnumerable<string> aa = pics.OfType<string>();
            try
            {
                // An empty directory path places every file at the root of the archive under its
                // own file name.
                a.AddFiles(aa, "");
                a.Save(Path.ChangeExtension(savefilename, ".kmz"));
                // The loose .kml is deleted only after the .kmz has been saved. If adding or
                // saving throws, the .kml stays on disk and the exception text is shown instead.
                System.IO.File.Delete(savefilename);
            }
            catch (Exception ewr)
            {
                System.Windows.Forms.MessageBox.Show(ewr.ToString());
            }
            // Clearing here keeps paths from this export out of the next one. This matters because
            // other methods add to pics without clearing it first.
            pics.Clear();
            aa = pics.OfType<string>();
        }
        public void createpoint20151021(string savefilename,bool isThumb)
        {
            // This has the same flow as the single-argument overload. Only the builder call
            // differs, because the isThumb flag is passed through to it.
            pics.Clear();
            if (cantuse)
            {
                System.Windows.Forms.MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            // isThumb is handed unchanged to the builder overload, which decides what to do with
            // it.
            string yb = createPointStyleAndData20151021(isThumb);
            StringBuilder sb = new StringBuilder();
            sb.Append(kmlstartconname + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>");
            sb.Append(yb);
            sb.Append("</Document></kml>");
            // This is the same case-sensitive extension rule as in the first overload, so a name
            // without ".kml" gets the suffix added.
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename = savefilename + ".kml";
            }
            System.IO.File.WriteAllText(savefilename, sb.ToString());
            pics.Add(savefilename);
            ZipFile a = new ZipFile();
            // Duplicates are removed here for the same reason as in the first overload.
            pics = DedupStringList(pics);
            IEnumerable<string> aa = pics.OfType<string>();
            try
            {
                // Files go to the archive root. Any failure is reported in a message box rather
                // than thrown.
                a.AddFiles(aa, "");
                a.Save(Path.ChangeExtension(savefilename, ".kmz"));
                System.IO.File.Delete(savefilename);
            }
            catch (Exception ewr)
            {
                System.Windows.Forms.MessageBox.Show(ewr.ToString());
            }
            // The list is reset so that the next export starts without this run's files.
            pics.Clear();
            aa = pics.OfType<string>();
        }
        public void createpoint20151021(string savefilename, int picw, int pich)
        {
            // This has the same flow as the other overloads. The two integers are only forwarded
            // to the builder.
            pics.Clear();
            if (cantuse)
            {
                System.Windows.Forms.MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            // picw and pich are passed to the builder unchanged. This method does not check them
            // or use them itself.
            string yb = createPointStyleAndData20151021(picw, pich);
            StringBuilder sb = new StringBuilder();
            sb.Append(kmlstartconname + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>");
            sb.Append(yb);
            sb.Append("</Document></kml>");
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename = savefilename + ".kml";
            }
            System.IO.File.WriteAllText(savefilename, sb.ToString());
            pics.Add(savefilename);
            ZipFile a = new ZipFile();
            // Duplicate paths are removed before zipping, as in the other overloads.
            pics = DedupStringList(pics);
            IEnumerable<string> aa = pics.OfType<string>();
            try
            {
                // All listed files go to the archive root. The .kml is deleted only if the save
                // succeeds.
                a.AddFiles(aa, "");
                a.Save(Path.ChangeExtension(savefilename, ".kmz"));
                System.IO.File.Delete(savefilename);
            }
            catch (Exception ewr)
            {
                System.Windows.Forms.MessageBox.Show(ewr.ToString());
            }
            pics.Clear();
            aa = pics.OfType<string>();
        }
        public void createpoint2015107(string savefilename)
        {
            // The button stays disabled while the export runs. The finally block re-enables it on
            // every exit path, including the early returns and any exception thrown below.
            this.button3.Enabled = false;
            try
            {
            // Convert.ToInt32 throws on text that is not numeric. No catch follows, so the
            // exception leaves the method after the finally block has re-enabled the button.
            this.TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
            // The value typed is treated as 1-based. The loop below subtracts one more, so
            // entering 3 stores 2 here and starts the loop at row index 1.
            this.LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            // The "无" (none) entry means no column was chosen. Without a longitude column no
            // placemark can be positioned, so the method stops here.
            if (this.LongitudeColumncomboBox1.Text == "无")
            {
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                this.button3.Enabled = true;
                return;
            }
            if (this.LatitudeColumncomboBox1.Text == "无")
            {
                this.button3.Enabled = true;
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
            // Each combo's SelectedIndex is used directly as a dataGridView1 column index. The
            // combo items must therefore be in the same order as the grid columns.
            this.LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            this.LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            this.NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            this.NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            this.NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            this.HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            this.HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            this.HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            this.NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            this.NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            this.HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            this.HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            this.NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            this.NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            this.HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            this.HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            // The per-export lists and the text buffers are reset, because they are form fields
            // and would otherwise still hold the previous run's output.
            this.pointnamearray.Clear();
            this.pointdescriptionarray.Clear();
            this.pointpicturearray.Clear();
            this.targetexcellist.Clear();
            this.description = "";
            this.yyfg = "";
            this.kmldata = "";
            this.kmldata2 = "";
            this.IconSyle = "";
            this.plackname = "";
            // The indices of the checked columns are stored as strings. The description loop
            // converts them back with Convert.ToInt32.
            for (int i = 0; i < this.IconNameColumns.Items.Count; i++)
            {
                if (this.IconNameColumns.GetItemChecked(i))
                {
                    this.pointnamearray.Add(i.ToString());
                }
            }
            for (int j = 0; j < this.IconInnerTextColumns.Items.Count; j++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(j))
                {
                    this.pointdescriptionarray.Add(j.ToString());
                }
            }
            for (int k = 0; k < this.IconInnerImageColumns.Items.Count; k++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(k))
                {
                    this.pointpicturearray.Add(k.ToString());
                }
            }
            for (int l = 0; l < this.targetexcelname.Items.Count; l++)
            {
                if (this.targetexcelname.GetItemChecked(l))
                {
                    this.targetexcellist.Add(l.ToString());
                }
            }
            // A row is used only if its longitude cell is non-null and non-blank and its latitude
            // cell is non-blank. Other rows produce no placemark and no style.
            for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
            {
                if (this.dataGridView1[this.LongitudeColumn, i].Value != null && this.dataGridView1[this.LongitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i].Value.ToString().Trim() != "")
                {
                    // This builds the label for row i. Together with the row index it also forms
                    // the style ids, so two rows with the same label still get different ids.
                    this.plackname = this.creatpointname(i);
                    // yyfg becomes the styleUrl target. It must equal an id created in the style
                    // block further down: in highlight mode it is the id passed to
                    // creatzdyiconfrom, otherwise the normal style's id, and in shared mode the
                    // single "ABC" style. The styleUrl choice depends on the IsShareIconMode and
                    // isHightlightMode fields, while the styles depend on ShareIconCheckedBox and
                    // HighlightModeCheckedBox, so the two pairs have to agree.
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode)
                        {
                            this.yyfg = this.plackname + i + "号塔";
                        }
                        else
                        {
                            this.yyfg = this.plackname + i + "号塔正常";
                        }
                    }
                    else
                    {
                        this.yyfg = "ABC";
                    }
                    // There are two parallel documents. kmldata goes into the .kmz and kmldata2
                    // becomes the standalone .kml, so every placemark is appended to both.
                    this.kmldata = this.kmldata + conplacemarkname + this.plackname + condescriptiontxt;
                    this.kmldata2 = this.kmldata2 + conplacemarkname + this.plackname + condescriptiontxt;
                    // Each checked column adds a segment in the form "<hr>Header:value</hr>". For
                    // example, a column headed Height with a cell value of 35 adds
                    // "<hr>Height:35</hr>".
                    for (int j = 0; j < this.pointdescriptionarray.Count; j++)
                    {
                        this.description = this.description + "<hr>" + this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                    }
                    // The advertisement is appended unless the copy is registered and checkBox1 is
                    // ticked.
                    if (!this.isreg)
                    {
                        this.description = this.description + Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if (!this.checkBox1.Checked)
                        {
                            this.description = this.description + Environment.NewLine + advertisement;
                        }
                    }
                    // The coordinate conversion is chosen by priority: DMS first, then PTK, then
                    // RTK, and otherwise the cell text is copied as it is. Longitude comes first
                    // and altitude is fixed at 0, which is the KML coordinate order.
                    if (this.checkBox5DMS.Checked)
                    {
                        // The KMZ copy uses creatpointinnerpictureforkmz and the standalone copy
                        // uses creatpointinnerpicture, so the two documents can build their
                        // picture markup differently for the same row.
                        this.kmldata += "<![CDATA[" + this.creatpointinnerpictureforkmz(i) + this.description + " ]]></description><styleUrl>#" + this.yyfg + "</styleUrl><Point><coordinates>" + this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + ",0</coordinates></Point></Placemark>";
                        this.kmldata2 += "<![CDATA[" + this.creatpointinnerpicture(i) + this.description + " ]]></description><styleUrl>#" + this.yyfg + "</styleUrl><Point><coordinates>" + this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + ",0</coordinates></Point></Placemark>";
                    }
                    else
                        if (this.PTKcheckBox5.Checked)
                        {
                            this.kmldata += "<![CDATA[" + this.creatpointinnerpictureforkmz(i) + this.description + " ]]></description><styleUrl>#" + this.yyfg + "</styleUrl><Point><coordinates>" + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + ",0</coordinates></Point></Placemark>";
                            this.kmldata2 += "<![CDATA[" + this.creatpointinnerpicture(i) + this.description + " ]]></description><styleUrl>#" + this.yyfg + "</styleUrl><Point><coordinates>" + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + ",0</coordinates></Point></Placemark>";
                        }
                        else
                            if (this.RTKcheckBox5.Checked)
                            {
                                this.kmldata += "<![CDATA[" + this.creatpointinnerpictureforkmz(i) + this.description + " ]]></description><styleUrl>#" + this.yyfg + "</styleUrl><Point><coordinates>" + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + ",0</coordinates></Point></Placemark>";
                                this.kmldata2 += "<![CDATA[" + this.creatpointinnerpicture(i) + this.description + " ]]></description><styleUrl>#" + this.yyfg + "</styleUrl><Point><coordinates>" + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + ",0</coordinates></Point></Placemark>";
                            }
                            else
                            {
                                this.kmldata += "<![CDATA[" + this.creatpointinnerpictureforkmz(i) + this.description + " ]]></description><styleUrl>#" + this.yyfg + "</styleUrl><Point><coordinates>" + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + ",0</coordinates></Point></Placemark>";
                                this.kmldata2 += "<![CDATA[" + this.creatpointinnerpicture(i) + this.description + " ]]></description><styleUrl>#" + this.yyfg + "</styleUrl><Point><coordinates>" + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + ",0</coordinates></Point></Placemark>";
                            }
                    // The description is cleared after both placemarks have used it, so that one
                    // row's text does not carry into the next row.
                    this.description = "";
                    // Each style property below follows the same rule. If the combo is "无", the
                    // form's default control is used. Otherwise the chosen column's cell is used
                    // if it is non-blank, and the default control is the fallback.
                    if (this.NormalIconColorcomboBox7.Text == "无")
                    {
                        this.NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);//正常Icon颜色
                    }
                    else
                    {
                        if (this.dataGridView1[this.NormalIconColor, i].Value.ToString().Trim() != "")
                        {
                            this.NormalIconColord = this.dataGridView1[this.NormalIconColor, i].Value.ToString();
                        }
                        else
                        {
                            this.NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                        }
                    }
                    if (this.NormalIconScalcomboBox6.Text == "无")
                    {
                        this.NormalIconScald = this.NormalIconScale.Value.ToString();//正常Icon缩放
                    }
                    else
                    {
                        if (this.dataGridView1[this.NormalIconScal, i].Value.ToString().Trim() != "")
                        {
                            this.NormalIconScald = this.dataGridView1[this.NormalIconScal, i].Value.ToString();
                        }
                        else
                        {
                            this.NormalIconScald = this.NormalIconScale.Value.ToString();//正常Icon缩放
                        }
                    }
                    if (this.NormalIconHrefcomboBox5.Text == "无")
                    {
                        // The icon reference is read from the Tag of the preview control's
                        // background image, so that image must have a Tag set.
                        this.NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();//正常Icon样式
                    }
                    else
                    {
                        if (this.dataGridView1[this.NormalIconHref, i].Value.ToString().Trim() != "")
                        {
                            this.NormalIconHrefd = this.dataGridView1[this.NormalIconHref, i].Value.ToString() + "";
                        }
                        else
                        {
                            this.NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                        }
                    }
                    if (this.NormalLabelColorcomboBox1.Text == "无") 
                    {
                        this.NormalLabelColord = ToHexColor(this.NormalLabelColorbutton8.BackColor);//正常Icon名字颜色
                    }
                    else
                    {
                        if (this.dataGridView1[this.NormalLabelColor, i].Value.ToString().Trim() != "")
                        {
                            this.NormalLabelColord = this.dataGridView1[this.NormalLabelColor, i].Value.ToString();
                        }
                        else
                        {
                            this.NormalLabelColord = ToHexColor(this.NormalLabelColorbutton8.BackColor);
                        }
                    }
                    if (this.NormalLabelScalcomboBox3.Text == "无")
                    {
                        this.NormalLabelScald = this.NormalLabelScale.Value.ToString();
                    }
                    else
                    {
                        if (this.dataGridView1[this.NormalLabelScal, i].Value.ToString().Trim() != "")
                        {
                            this.NormalLabelScald = this.dataGridView1[this.NormalLabelScal, i].Value.ToString();
                        }
                        else
                        {
                            this.NormalLabelScald = this.NormalLabelScale.Value.ToString();
                        }
                    }
                    if (this.HighlightIconColorcomboBox9.Text == "无")
                    {
                        this.HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);//高亮Icon颜色
                    }
                    else
                    {
                        if (this.dataGridView1[this.HighlightIconColor, i].Value.ToString().Trim() != "")
                        {
                            this.HighlightIconColord = this.dataGridView1[this.HighlightIconColor, i].Value.ToString();
                        }
                        else
                        {
                            this.HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                        }
                    }
                    if (this.HighlightIconScalecomboBox8.Text == "无")
                    {
                        this.HighlightIconScaled = this.HiglightIconScal.Value.ToString();//高亮Icon缩放
                    }
                    else
                    {
                        if (this.dataGridView1[this.HighlightIconScale, i].Value.ToString().Trim() != "")
                        {
                            this.HighlightIconScaled = this.dataGridView1[this.HighlightIconScale, i].Value.ToString();
                        }
                        else
                        {
                            this.HighlightIconScaled = this.HiglightIconScal.Value.ToString();//高亮Icon缩放
                        }
                    }
                    if (this.HighlightIconHrefcomboBox4.Text == "无")
                    {
                        this.HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();//高亮Icon样式
                    }
                    else
                    {
                        if (this.dataGridView1[this.HighlightIconHref, i].Value.ToString().Trim() != "")
                        {
                            this.HighlightIconHrefd = this.dataGridView1[this.HighlightIconHref, i].Value.ToString();
                        }
                        else
                        {
                            this.HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                        }
                    }
                    if (this.HighlightLabelColorcomboBox11.Text == "无")
                    {
                        this.HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);//高亮标号颜色
                    }
                    else
                    {
                        if (this.dataGridView1[this.HighlightLabelColor, i].Value.ToString().Trim() != "")
                        {
                            this.HighlightLabelColord = this.dataGridView1[this.HighlightLabelColor, i].Value.ToString();
                        }
                        else
                        {
                            this.HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                        }
                    }
                    if (this.HighlightLabelScalecomboBox10.Text == "无")
                    {
                        this.HighlightLabelScaled = this.HiglightLabelScal.Value.ToString();//高亮标号缩放
                    }
                    else
                    {
                        if (this.dataGridView1[this.HighlightLabelScale, i].Value.ToString().Trim() != "")
                        {
                            this.HighlightLabelScaled = this.dataGridView1[this.HighlightLabelScale, i].Value.ToString();
                        }
                        else
                        {
                            this.HighlightLabelScaled = this.HiglightLabelScal.Value.ToString();
                        }
                    }
                    // In shared mode IconSyle is replaced on every row with the same "ABC" style
                    // built only from the form defaults, so it appears once. The per-row values
                    // computed above are not used in this mode.
                    if (this.ShareIconCheckedBox.Checked)
                    {
                        if (this.HighlightModeCheckedBox.Checked)
                        {
                            this.IconSyle = cr.creatpointarraystyle(
                                "ABC", ToHexColor(this.NormalIconColorButton8.BackColor),
                                this.NormalIconScale.Value.ToString(), this.NormalIcon.BackgroundImage.Tag.ToString(),
             ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString(),
             ToHexColor(this.HiglightIconColorButton.BackColor), this.HiglightIconScal.Value.ToString(),
             this.HiglightIcon.BackgroundImage.Tag.ToString(),
             ToHexColor(this.HiglightLabelColorbutton.BackColor), this.HiglightLabelScal.Value.ToString());
                        }
                        else
                        {
                            this.IconSyle = cr.creatzdyplacemarkstyle(
                                "ABC", ToHexColor(this.NormalIconColorButton8.BackColor),
                                this.NormalIconScale.Value.ToString(), this.NormalIcon.BackgroundImage.Tag.ToString(),
             ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString());
                        }
                    }
                    else
                    {
                        if (this.HighlightModeCheckedBox.Checked)
                        {
                            // In highlight mode each row gets its own entry from creatzdyiconfrom
                            // plus a normal style and a highlight style. The suffixes "正常" and
                            // "高亮" tell the two styles apart, and the row index keeps the ids
                            // unique.
                            this.IconSyle = this.IconSyle + this.creatzdyiconfrom(this.plackname + i + "号塔") + this.creatzdyplacemarkstyle(this.plackname + i + "号塔正常", this.NormalIconColord, this.NormalIconScald, this.NormalIconHrefd, this.NormalLabelColord, this.NormalLabelScald) + this.creatzdyplacemarkstyle(this.plackname + i + "号塔高亮", this.HighlightIconColord, this.HighlightIconScaled, this.HighlightIconHrefd, this.HighlightLabelColord, this.HighlightLabelScaled);
                        }
                        else
                        {
                            // Otherwise each row adds only its normal style, whose id matches the
                            // yyfg value set for non-highlight mode.
                            this.IconSyle += this.creatzdyplacemarkstyle(this.plackname + i + "号塔正常", this.NormalIconColord, this.NormalIconScald, this.NormalIconHrefd, this.NormalLabelColord, this.NormalLabelScald);
                        }
                    }
                }
            }
            // All styles are placed ahead of all placemarks inside the same document, so each
            // styleUrl refers to a style defined earlier in the file.
            this.kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>" + this.IconSyle + this.kmldata + "</Document></kml>";
            this.kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>" + this.IconSyle + this.kmldata2 + "</Document></kml>";
            // This applies the same case-sensitive ".kml" suffix rule as the other methods.
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename = savefilename + ".kml";
            }
            System.IO.File.WriteAllText(savefilename, this.kmldata);
            // pics is not cleared at the start of this method. The archive gets whatever the list
            // already held, plus this KML.
            this.pics.Add(savefilename);
            ZipFile zip = new ZipFile();
            IEnumerable<string> ip = pics.OfType<string>();
            // Every file is placed in a "files" folder inside the archive, the KML included. There
            // is no catch here, so a zip failure propagates after the finally block runs.
            zip.AddFiles(ip, "files");
            zip.Save(Path.ChangeExtension(savefilename, ".kmz"));
            // The KMZ version of the .kml is deleted, and the standalone version is then written
            // to the same path. The result is a .kmz plus a .kml that contains kmldata2.
            System.IO.File.Delete(savefilename);
            System.IO.File.WriteAllText(savefilename, this.kmldata2);
            // The list is emptied so that the next export does not reuse this run's files.
            pics.Clear();
            ip = pics.OfType<string>();
            }
            finally
            {
                // The button is re-enabled however the try block ends, whether it completes,
                // returns early or throws.
                this.button3.Enabled = true;
            }
        }
    }
}
