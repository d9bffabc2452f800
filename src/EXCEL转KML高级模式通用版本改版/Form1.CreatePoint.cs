/*
 * Turns the rows of dataGridView1 into KML point placemarks and writes them to disk, and in two
 * cases packs the result with collected files into a KMZ. createpoint2015107 and createpoint first
 * copy the user's choices from the form's combo boxes and checked list boxes into fields. They
 * then walk the grid from the chosen start row, skip rows without coordinates, and build up
 * placemark text in kmldata and kmldata2 and style text in IconSyle. After the loop the styles are
 * placed ahead of the placemarks, between the kmlstartconname header and the closing Document and
 * kml tags. The file name gets a .kml extension when it lacks one, and the text is written.
 * createpoint20151021 takes its body ready-made from createPointStyleAndData20151021,
 * createpoint2015107 also zips and keeps a second text variant, and createpoint only writes the
 * KML and reports completion through isok.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        #region
        /// <summary>
        /// Wraps the body returned by createPointStyleAndData20151021 in the KML header and footer
        /// and writes it as a .kml. It then zips that file together with every path in pics into a
        /// .kmz beside it and deletes the .kml. Only the zip step is guarded, so a failure while
        /// writing the .kml reaches the caller.
        /// </summary>
        public void createpoint20151021(string savefilename)
        {
            // pics is emptied first, so the archive holds only what is added during this call plus
            // the .kml added below.
            pics.Clear();
            // The notice appears only when cantuse is true, and conversion carries on after it is
            // dismissed.
            if (cantuse == true)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            // These locals shadow the form's kmldata and kmldata2 fields, so this method leaves
            // those fields as they are.
            string kmldata = createPointStyleAndData20151021();
            StringBuilder kmldata2 = new StringBuilder();
            // The document name comes from saveFileDialog1.FileName, not from savefilename, so the
            // two can differ; a dialog file named line1.kml makes the header end in line1</name>.
            kmldata2.Append(kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>");
            kmldata2.Append(kmldata);
            kmldata2.Append("</Document></kml>");


            // The extension test is case-sensitive: a.kml is kept, a becomes a.kml, and a.KML
            // becomes a.KML.kml.
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename = savefilename + ".kml";
            }

            // WriteAllText replaces any existing file at that path and writes UTF-8 without a byte
            // order mark.
            File.WriteAllText(savefilename, kmldata2.ToString());




            // The .kml joins the zip list so that it ends up inside the KMZ.
            pics.Add(savefilename);
            ZipFile zip2 = new ZipFile();
            // The list is replaced by the result of DedupStringList before the archive is filled;
            // DotNetZip throws when two added files would map to the same entry name.
            pics = DedupStringList(pics);
            var mypics = pics.OfType<string>(); //secnod stay is include images


            #region 打包图片
            try
            {
                // An empty folder argument puts every file at the archive root, so two different
                // files with the same file name would collide there.
                zip2.AddFiles(mypics, "");
                // Path.ChangeExtension swaps only the last extension, so x.kml becomes x.kmz in
                // the same folder.
                zip2.Save(Path.ChangeExtension(savefilename, ".kmz"));
                // The .kml is removed only after the archive has been saved; if AddFiles or Save
                // throws, the catch runs and the .kml stays on disk.
                File.Delete(savefilename);
            }
            catch (Exception error)
            {
                // The full exception text, stack trace included, is shown, and execution continues
                // to the clearing of pics.
                MessageBox.Show(error.ToString());
            }
            #endregion
            // Clearing pics here keeps this export's paths out of the next one.
            pics.Clear();
            mypics = pics.OfType<string>();
        }
        #endregion
        /// <summary>
        /// Checks the coordinate columns, then builds two full KML texts from the grid: kmldata,
        /// whose row descriptions use creatpointinnerpictureforkmz, and kmldata2, which uses
        /// creatpointinnerpicture. kmldata is written, zipped with pics under the archive folder
        /// files, and then deleted. kmldata2 is written afterwards to the same .kml path, so a .kmz
        /// and a .kml both remain. Style ids include the row index, so each converted row gets its
        /// own styles unless shared icons are on.
        /// </summary>
        public void createpoint2015107(string savefilename)
        {
             
              // button3 is turned off before any work, and the finally block turns it back on, so
              // it returns after a parse error, an early return or any other exception.
              button3.Enabled = false;
              try
              {
                // Convert.ToInt32 throws FormatException on non-numeric text; that exception
                // leaves the method after finally has run.
                TablehasLonStart = Convert.ToInt32(textBox1.Text);
                // The row box is one-based, and the loop subtracts one more: a value of 5 gives
                // LonLatStartRow 4 and a first grid row index of 3. The box must hold at least 2,
                // or the first index is negative.
                LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
                // The 未选定 item counts as no column chosen; without both a longitude and a latitude
                // column nothing can be placed, so the run stops here.
                if (LongitudeColumncomboBox1.Text == "未选定")
                {
                    MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                    button3.Enabled = true;
                    return;
                }
                if (LatitudeColumncomboBox1.Text == "未选定")
                {
                    button3.Enabled = true;
                    MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                    return;
                }

                // SelectedIndex is used as the grid column index in every cell lookup below.
                LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
                LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

                // These style indices are read as grid columns only when the matching combo box
                // text is not 未选定; otherwise the value comes from a button colour, a numeric
                // control or an icon tag.
                NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
                NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
                NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;


                HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
                HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
                HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;



                NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
                NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;

                HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
                HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;


                NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
                NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;

                HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
                HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;



                // These lists and string accumulators are form fields that keep their contents
                // between exports, and the loop only appends to them, so they are reset here.
                pointnamearray.Clear();
                pointdescriptionarray.Clear();
                pointpicturearray.Clear();
                targetexcellist.Clear();
                this.description = "";
                this.yyfg = "";
                this.kmldata = "";
                this.kmldata2 = "";
                this.IconSyle = "";
                plackname = "";


                // Each checked list box adds the positions of its checked items as strings, which
                // are turned back into column indices with Convert.ToInt32 when used; checking
                // items 0 and 2 gives "0" and "2".
                for (int p = 0; p < IconNameColumns.Items.Count; p++)
                {
                    if (IconNameColumns.GetItemChecked(p) == true)
                    {
                        pointnamearray.Add(p.ToString());
                    }
                }
                for (int p = 0; p < IconInnerTextColumns.Items.Count; p++)
                {
                    if (IconInnerTextColumns.GetItemChecked(p) == true)
                    {
                        pointdescriptionarray.Add(p.ToString());
                    }
                }
                for (int p = 0; p < IconInnerImageColumns.Items.Count; p++)
                {
                    if (IconInnerImageColumns.GetItemChecked(p) == true)
                    {
                        pointpicturearray.Add(p.ToString());
                    }
                }
                for (int p = 0; p < targetexcelname.Items.Count; p++)
                {
                    if (targetexcelname.GetItemChecked(p) == true)
                    {
                        targetexcellist.Add(p.ToString());
                    }
                }



                #region 开始转换 for (int i = 0; i < dataGridView1.RowCount; i++)

                // Rows run from LonLatStartRow - 1 to the last grid row. A row is skipped when its
                // longitude cell is null or blank or its latitude text is blank, and a skipped row
                // adds neither placemark nor style.
                for (int i = (LonLatStartRow - 1); i < (dataGridView1.RowCount); i++)
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // The name from creatpointname is used both as the visible placemark name
                        // and as the stem of the style id.
                        plackname = creatpointname(i);
                        // yyfg is the style reference written into the placemark. With per-row
                        // styles and highlighting it is name + row index + 号塔, the same id later
                        // passed to creatzdyiconfrom; without highlighting it gets 正常 added. Row 7
                        // named A1 gives A17号塔 or A17号塔正常, and shared icons use the single id ABC.
                        if (IsShareIconMode == false)
                        {
                            if (isHightlightMode == true)
                            {
                                
                                yyfg = plackname  + i.ToString() + "号塔" ;
                            }
                            else
                            {
                                yyfg = plackname  + i.ToString() + "号塔" +"正常";
                            }
                        }
                        else
                        {
                            yyfg = "ABC";
                        }
                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;

                            // Checked description columns are appended in list order, each as
                            // <hr>header:value</hr>; a Height column holding 30 adds
                            // <hr>Height:30</hr>.
                            for (int j = 0; j < pointdescriptionarray.Count; j++)
                            {
                                description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                            }
                            // advertisement is appended when isreg is false, and also when isreg
                            // is true but checkBox1 is unchecked; only isreg true with checkBox1
                            // checked leaves it out.
                            if (isreg == false)
                            {
                                description = description + Environment.NewLine + advertisement;
                            }
                            else
                            {
                                if (checkBox1.Checked == false)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }
                            }
                            // The first checked radio button picks the converter applied to both
                            // coordinate cells, written as longitude,latitude, the order KML uses.
                            // When none is checked, the cell text is copied unchanged.
                            if (rB_dmsStyle.Checked == true)
                            {
                                // kmldata takes creatpointinnerpictureforkmz output and kmldata2
                                // takes creatpointinnerpicture output; the rest of each pair of
                                // lines is identical.
                                this.kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                this.kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else if (rb_dfmne.Checked == true)
                            {
                                this.kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                this.kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else if (rbDMSLikeDStyle.Checked == true)
                            {
                                this.kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                this.kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else
                            {
                                this.kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                this.kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                            }
                            // description is a form field shared by all rows, so it must be
                            // emptied here or this row's text would run into the next placemark.
                            description = "";

                            #region MyRegion 样式
                            // The ten style values below follow one rule. If the combo shows 未选定,
                            // the control default is used: a button colour through ToHexColor, a
                            // numeric control's Value, or an icon's BackgroundImage.Tag. Otherwise
                            // the cell in the chosen column is used, and a blank cell falls back
                            // to that same default.
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            { NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor); }
                            else
                            {
                                // The cell text is passed on untrimmed; only text that is empty
                                // after Trim triggers the fallback.
                                if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                                }
                            }


                            if (NormalIconScalcomboBox6.Text == "未选定")
                            { NormalIconScald = NormalIconScale.Value.ToString(); }
                            else
                            {
                                if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                }
                                else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                            }

                            // The icon default is the Tag of NormalIcon's background image as
                            // text, so both the image and its Tag must be set before exporting.
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            { NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString(); }
                            else
                            {
                                if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    NormalIconHrefd = dataGridView1[NormalIconHref, i].Value.ToString();
                                }
                                else
                                {
                                    NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                                }
                            }

                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            { NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor); }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                                }
                            }
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            { NormalLabelScald = NormalLabelScale.Value.ToString(); }
                            else
                            {
                                if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelScald = dataGridView1[NormalLabelScal, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }
                            }

                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            { HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor); }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                                }
                            }
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            { HighlightIconScaled = HiglightIconScal.Value.ToString(); }
                            else
                            {
                                if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                            }

                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            { HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString(); }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                                }
                            }

                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            { HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor); }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                                }
                            }
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            { HighlightLabelScaled = HiglightLabelScal.Value.ToString(); }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                            }
                        #endregion
                        // Style output here depends on the two check boxes, while yyfg above
                        // depends on IsShareIconMode and isHightlightMode. The ids line up only
                        // when those fields match the boxes.
                        if (ShareIconCheckedBox.Checked==true)
                        {
                            if (HighlightModeCheckedBox.Checked == true)
                            {
                                // In shared mode IconSyle is replaced, not appended, on every
                                // converted row, so it ends as one ABC style built only from
                                // control defaults; the per-row values resolved above are not
                                // used.
                                IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(),
                                    ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                            }
                            else
                            {
                                IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                            }
                        }
                        else
                        {
                            // Per-row mode appends to IconSyle, so the output holds one style set
                            // for each converted row.
                            if (HighlightModeCheckedBox.Checked == true)
                            {
                                // With highlighting, creatzdyiconfrom gets the same id as yyfg and
                                // is followed by the 正常 and 高亮 styles, filled with the values
                                // resolved for this row.
                                IconSyle = IconSyle + creatzdyiconfrom(plackname  + i.ToString()  +"号塔")
                                                      + creatzdyplacemarkstyle(plackname  + i.ToString()  +"号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald)
                                                      + creatzdyplacemarkstyle(plackname  + i.ToString()  +"号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                            }
                            else
                            {
                                IconSyle = IconSyle + creatzdyplacemarkstyle(plackname  + i.ToString() +"号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                            }
                        }

                    }

                // Both texts share the same header and IconSyle, with the styles placed before the
                // placemarks.
                this.kmldata = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";
                this.kmldata2 = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata2 + "</Document></kml>";

                
                if (Path.GetExtension(savefilename) != ".kml")
                {
                savefilename = savefilename + ".kml";
                    }
                // kmldata, the variant built with creatpointinnerpictureforkmz, is written first
                // because it is the one that goes into the archive.
                File.WriteAllText(savefilename, kmldata);
                pics.Add(savefilename);
                ZipFile zip2 = new ZipFile();
                pics = DedupStringList(pics);
                var mypics = pics.OfType<string>(); //secnod stay is include images
                // Unlike createpoint20151021, entries are placed in a folder named files inside
                // the archive, the .kml included.
                zip2.AddFiles(mypics, "files");
                zip2.Save(Path.ChangeExtension(savefilename, ".kmz"));
                // Deleting the .kml frees the path for the second write below. No catch is
                // present, so a zip failure skips the rest and goes straight to finally.
                File.Delete(savefilename);




            // kmldata2 goes to the same .kml path after the archive is saved, so the user keeps a
            // .kmz built from kmldata and a plain .kml built from kmldata2.
            File.WriteAllText(savefilename, kmldata2);




                // pics is emptied only when everything above succeeded; after an exception its
                // paths remain for the next export.
                pics.Clear();
                mypics = pics.OfType<string>();
              }
              finally
              {
                button3.Enabled = true;
              }
            
        }
        /// <summary>
        /// Builds one KML text from the grid and writes it to savefilename, with no zipping. isok
        /// is false while the method runs and becomes true only after the file is written, so any
        /// exception leaves it false. Unlike createpoint2015107, there is no column check or button
        /// handling, and style ids leave out the row index. When isconnectotherline is checked, it
        /// records start points and link targets in lists that grow across calls.
        /// </summary>
        public void createpoint(string savefilename)
        {
            isok = false;
            // The form caption shows the target path during conversion.
            this.Text = savefilename;
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // The one-based rule is the same as in createpoint2015107: the first grid row visited
            // is the box value minus 2, and the first-point lookup below reads that same row.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;


            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;



            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;

            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;


            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;

            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;



            // These fields are reset on every call, but firstxlsname, firstlon, firstlat,
            // startlon, startlat and xlsnametag are not, so each call adds to what earlier calls
            // left.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            this.description = "";
            this.yyfg = "";
            this.kmldata = "";
            this.IconSyle = "";
            plackname = "";


            for (int p = 0; p < IconNameColumns.Items.Count; p++)
            {
                if (IconNameColumns.GetItemChecked(p) == true)
                {
                    pointnamearray.Add(p.ToString());
                }
            }
            for (int p = 0; p < IconInnerTextColumns.Items.Count; p++)
            {
                if (IconInnerTextColumns.GetItemChecked(p) == true)
                {
                    pointdescriptionarray.Add(p.ToString());
                }
            }
            for (int p = 0; p < IconInnerImageColumns.Items.Count; p++)
            {
                if (IconInnerImageColumns.GetItemChecked(p) == true)
                {
                    pointpicturearray.Add(p.ToString());
                }
            }
            for (int p = 0; p < targetexcelname.Items.Count; p++)
            {
                if (targetexcelname.GetItemChecked(p) == true)
                {
                    targetexcellist.Add(p.ToString());
                }
            }


            // When linking to other sheets, this export's own name and its first row's coordinates
            // are added once per call, so the three lists stay index-aligned.
            if (isconnectotherline.Checked == true)
            {
                // The key is the save file name without extension, trimmed: Line A.kml gives Line
                // A.
                firstxlsname.Add((Path.GetFileNameWithoutExtension(savefilename)).Trim());
                firstlon.Add(dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString().Trim());
                firstlat.Add(dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString().Trim());

            }

            #region 开始转换 for (int i = 0; i < dataGridView1.RowCount; i++)

            for (int i = (LonLatStartRow - 1); i < (dataGridView1.RowCount); i++)
            {

                // A row with a non-blank cell in the column chosen by targetexcelnamecomboBox1
                // adds its coordinate text and the trimmed target name to three parallel lists.
                // This check comes before the coordinate test, so a row with a target but blank
                // coordinates is still recorded, and these coordinates are stored untrimmed.
                if (isconnectotherline.Checked == true && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value != null && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim() != "")
                {
                    startlon.Add(dataGridView1[LongitudeColumn, i].Value.ToString());
                    startlat.Add(dataGridView1[LatitudeColumn, i].Value.ToString());
                    xlsnametag.Add(dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim());
                }

                // The skip rule is the same as in createpoint2015107: the longitude cell must be
                // non-null and non-blank, and the latitude text non-blank.
                if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                {
                    plackname = creatpointname(i);
                    if (IsShareIconMode == false)
                    {
                        if (isHightlightMode == true)
                        {
                            // The id has no row index, so row 7 named A1 gives A1号塔 or A1号塔正常, and
                            // two rows with the same name share one id.
                            yyfg = plackname + "号塔";
                        }
                        else
                        {
                            yyfg = plackname + "号塔正常";
                        }
                    }
                    else
                    {
                       yyfg ="ABC";
                    }

                    kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                    kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;


                    for (int j = 0; j < pointdescriptionarray.Count; j++)
                    {
                        description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                    }

                    if (isreg == false)
                    {
                        description = description + Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if (checkBox1.Checked == false)
                        {
                            description = description + Environment.NewLine + advertisement;
                        }
                    }
                    if (rB_dmsStyle.Checked == true)
                    {
                        // All four coordinate branches pass creatpointinnerpicture to both texts;
                        // only the converter differs: dmf2d, PTKdmf2d, RTKdmf2d, or the raw text
                        // when no radio button matches.
                        this.kmldata = kmldata + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                        this.kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                    }
                    else if (rb_dfmne.Checked == true)
                    {
                        this.kmldata = kmldata + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                        this.kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                    }
                    else if (rbDMSLikeDStyle.Checked == true)
                    {
                        this.kmldata = kmldata + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                        this.kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                    }
                    else
                    {
                        this.kmldata = kmldata + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                        this.kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                    }
                    description = "";

                    #region MyRegion 样式
                    // Here a chosen column always supplies the value, even when its cell is blank;
                    // only the normal label scale below falls back to the default.
                    if (NormalIconColorcomboBox7.Text == "未选定")
                    { NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor); }
                    else
                    { NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString(); }


                    if (NormalIconScalcomboBox6.Text == "未选定")
                    { NormalIconScald = NormalIconScale.Value.ToString(); }
                    else
                    { NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString(); }

                    if (NormalIconHrefcomboBox5.Text == "未选定")
                    { NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString(); }
                    else
                    { NormalIconHrefd = dataGridView1[NormalIconHref, i].Value.ToString(); }

                    if (NormalLabelColorcomboBox1.Text == "未选定")
                    { NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor); }
                    else
                    { NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString(); }
                    // Convert.ToString turns a null cell into an empty string, so a null or blank
                    // label-scale cell falls back to NormalLabelScale.Value.
                    if (NormalLabelScalcomboBox3.Text == "未选定")
                    { NormalLabelScald = NormalLabelScale.Value.ToString(); }
                    else
                    { NormalLabelScald = Convert.ToString(dataGridView1[NormalLabelScal, i].Value).Trim() != "" ? dataGridView1[NormalLabelScal, i].Value.ToString() : NormalLabelScale.Value.ToString(); }

                    if (HighlightIconColorcomboBox9.Text == "未选定")
                    { HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor); }
                    else
                    { HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString(); }
                    if (HighlightIconScalecomboBox8.Text == "未选定")
                    { HighlightIconScaled = HiglightIconScal.Value.ToString(); }
                    else
                    { HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString(); }

                    if (HighlightIconHrefcomboBox4.Text == "未选定")
                    { HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString(); }
                    else
                    { HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString(); }

                    if (HighlightLabelColorcomboBox11.Text == "未选定")
                    { HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor); }
                    else
                    { HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString(); }
                    if (HighlightLabelScalecomboBox10.Text == "未选定")
                    { HighlightLabelScaled = HiglightLabelScal.Value.ToString(); }
                    else
                    { HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString(); }
                    #endregion
                    // Per-row styles are appended only for converted rows, and their ids match
                    // yyfg above because both depend on IsShareIconMode and isHightlightMode.
                    if (this.IsShareIconMode == false)
                    {




                        if (this.isHightlightMode == true)
                        {
                            this.IconSyle = this.IconSyle + this.creatzdyiconfrom(plackname + "号塔")
                                          + this.creatzdyplacemarkstyle(plackname + "号塔正常", this.NormalIconColord, this.NormalIconScald, this.NormalIconHrefd, this.NormalLabelColord, this.NormalLabelScald)
                                          + this.creatzdyplacemarkstyle(plackname + "号塔高亮", this.HighlightIconColord, this.HighlightIconScaled, this.HighlightIconHrefd, this.HighlightLabelColord, this.HighlightLabelScaled);
                        }
                        else
                        {
                           this.IconSyle = this.IconSyle + this.creatzdyplacemarkstyle(plackname + "号塔正常", this.NormalIconColord, this.NormalIconScald, this.NormalIconHrefd, this.NormalLabelColord, this.NormalLabelScald);
                        }
                    }
                }
                // This check sits outside the coordinate test, so it runs for every visited row,
                // converted or skipped. Each pass overwrites IconSyle with an ABC style built from
                // control defaults. If the loop visits no rows, IconSyle stays empty.
                if (IsShareIconMode==true)
                {
                    if (this.isHightlightMode == true)
                    {
                        IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(),
                            ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                    }
                    else
                    {
                        IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                    }
                }
               
            }
            #endregion

            // The output is header, then styles, then placemarks, then the closing tags; the
            // header name comes from saveFileDialog1.FileName rather than savefilename.
            this.kmldata = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";

            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename = savefilename + ".kml";
            }
            // The same case-sensitive .kml check as in the other methods applies above, and
            // WriteAllText replaces any existing file.
            File.WriteAllText(savefilename, kmldata);
            isok = true;
        }
        #endregion
    }
}
