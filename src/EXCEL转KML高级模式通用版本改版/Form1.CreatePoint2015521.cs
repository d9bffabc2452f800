/*
 * Turns rows of dataGridView1 into KML point placemarks and saves them twice: packed into a .kmz
 * archive, and as a plain .kml at the chosen path. createpoint2015521 first copies column choices
 * from the form's combo boxes and checked lists into fields. It then walks the grid, appending
 * each placemark to two parallel strings (kmldata for the archive, kmldata2 for the plain file)
 * and each row's style definitions to IconSyle. When a category column is chosen, runs of rows
 * with equal category text are wrapped in Folder elements; otherwise placemarks go straight into
 * the Document. The working text lives in Form1 fields, so they are reset at the start of each
 * run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using System.Linq;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the whole conversion for one save path. Apart from the two early returns for a
        /// missing coordinate column, it ends by writing a .kmz beside savefilename and a .kml at
        /// savefilename, adding ".kml" when that extension is absent. Cells are read with
        /// Value.ToString(), so a null cell in a column read that way throws
        /// NullReferenceException. The files are written only after the row loop finishes, so such
        /// a throw leaves nothing written.
        /// </summary>
        public void createpoint2015521(string savefilename)
        {
            // Both row settings go through Convert.ToInt32, which throws FormatException on
            // non-numeric text. LonLatStartRow is the entered number minus one, and both loops
            // begin at LonLatStartRow - 1, so entering 3 starts at grid row index 1. An entry
            // below 2 yields a negative index, which the grid indexer rejects.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // Both coordinate columns are mandatory: the placeholder "未选定" in either combo box
            // stops the run with a message box. These two returns are the only paths here that set
            // button3.Enabled back to true; the successful path leaves button3 untouched.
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
            // Each combo box's SelectedIndex is stored as a grid column index, so the combo items
            // are taken to follow the grid's column order. The style and category indexes are used
            // on a row only after the combo's Text is checked against "未选定", so a placeholder
            // selection never indexes the grid.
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
            kindtag = comboBox1kindtag.SelectedIndex;
            // These accumulators are Form1 fields that keep their text between runs. Emptying them
            // here stops a second conversion from repeating the first run's placemarks and styles.
            // pics is not cleared here; it is cleared after the archive is written.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            kmldata2 = "";
            IconSyle = "";
            plackname = "";
            pointcolect.Clear();
            // Each checked-list box becomes a list of item positions stored as strings; checking
            // the first and third items yields "0" and "2". Of these lists only
            // pointdescriptionarray is read in this method, where each string is parsed back with
            // Convert.ToInt32 and used directly as a grid column index.
            for (int u = 0; u < IconNameColumns.Items.Count; u++)
            {
                if (IconNameColumns.GetItemChecked(u))
                {
                    pointnamearray.Add(u.ToString());
                }
            }
            for (int w = 0; w < IconInnerTextColumns.Items.Count; w++)
            {
                if (IconInnerTextColumns.GetItemChecked(w))
                {
                    pointdescriptionarray.Add(w.ToString());
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            for (int m = 0; m < targetexcelname.Items.Count; m++)
            {
                if (targetexcelname.GetItemChecked(m))
                {
                    targetexcellist.Add(m.ToString());
                }
            }
            // With a category column chosen, placemarks are grouped into Folder elements by that
            // column's text. The else branch further down writes them ungrouped into the Document.
            // Both branches repeat the same per-row logic, with the differences noted at their
            // loops.
            if (comboBox1kindtag.Text != "未选定")
            {
                // The first folder's name is seeded from the loop's first row of the category
                // column. The cell must not be null, or ToString throws.
                temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
                // Declared locally, unlike pointcolect, so it starts empty on every run without an
                // explicit Clear.
                System.Text.StringBuilder plainFolders = new System.Text.StringBuilder();
                // This loop stops before the grid's last row (RowCount - 1), while the ungrouped
                // loop runs through RowCount. The mismatch branch decrements j, so the loop does
                // not advance on that pass. It cannot repeat forever, because once temp1 takes the
                // row's own value the same row matches on the next pass.
                for (int j = LonLatStartRow - 1; j < dataGridView1.RowCount - 1; j++)
                {
                    // Values are compared as text via ToString, so a number 1 and the string "1"
                    // fall into one group. Example: category cells A, A, B give a folder A holding
                    // the first two rows, then a folder B starting at the third.
                    if (dataGridView1[kindtag, j].Value.ToString() == temp1)
                    {
                        // Only a null longitude cell skips the row entirely. The style step below
                        // sits outside the blank-coordinate test, so a row whose coordinates are
                        // blank adds no placemark but still appends its style entries to IconSyle.
                        if (dataGridView1[LongitudeColumn, j].Value != null)
                        {
                            // Trim makes a cell holding only whitespace count as empty, so such
                            // rows produce no placemark.
                            if (dataGridView1[LongitudeColumn, j].Value.ToString().Trim() != "" &&
                                dataGridView1[LatitudeColumn, j].Value.ToString().Trim() != "")
                            {
                                // creatpointname builds the placemark name for row j, and the same
                                // plackname is reused below to form the row's style ids.
                                plackname = creatpointname(j);
                                // yyfg is the style id the placemark refers to, so it has to equal
                                // an id defined in IconSyle. In highlight mode it is the bare id
                                // passed to creatzdyiconfrom below; otherwise it is the "正常" style
                                // id. Example: plackname "P" on row 7 gives "P7号塔" or "P7号塔正常".
                                // Appending j keeps ids distinct when two rows share a name.
                                if (!IsShareIconMode)
                                {
                                    if (isHightlightMode)
                                    {
                                        yyfg = plackname + j.ToString() + "号塔";
                                    }
                                    else
                                    {
                                        yyfg = plackname + j.ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // "ABC" is the id given to the single shared style built when
                                    // ShareIconCheckedBox is checked.
                                    yyfg = "ABC";
                                }
                                // The name and description opening go into both outputs alike.
                                // Below, each output gets its own picture markup:
                                // creatpointinnerpictureforkmz for the archive and
                                // creatpointinnerpicture for the plain file. The rest of the
                                // placemark text is identical in both.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;

                                //描述部分开始
                                for (int k = 0; k < pointdescriptionarray.Count; k++)
                                {
                                    description = description + "<hr>" +
                                                  dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value
                                                      .ToString() + ":" +
                                                  dataGridView1[Convert.ToInt32(pointdescriptionarray[k]), j].Value.ToString() +
                                                  "</hr>";
                                }
                                // The advertisement text is appended unless isreg is true and
                                // checkBox1 is checked. Both of the other combinations reach one
                                // of these two identical appends.
                                if (!isreg)
                                {
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                else if (!checkBox1.Checked)
                                {
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                //描述部分结
                                if (rB_dmsStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j) + description +
                                              cadatend + yyfg + yyyy +
                                              dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," +
                                              dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend +
                                               yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," +
                                               dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j) + description +
                                              cadatend + yyfg + yyyy +
                                              PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," +
                                              PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend +
                                               yyfg + yyyy +
                                               PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," +
                                               PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j) + description +
                                              cadatend + yyfg + yyyy +
                                              RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," +
                                              RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend +
                                               yyfg + yyyy +
                                               RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," +
                                               RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // Raw mode copies the cells unchanged, so they must already
                                    // hold decimal degrees in the form KML expects.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j) + description +
                                              cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, j].Value.ToString() +
                                              "," + dataGridView1[LatitudeColumn, j].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend +
                                               yyfg + yyyy + dataGridView1[LongitudeColumn, j].Value.ToString() + "," +
                                               dataGridView1[LatitudeColumn, j].Value.ToString() + qjzbsj;
                                }
                            }
                            // Emptied for every row that gets this far, including rows with blank
                            // coordinates, so no description text carries into the next placemark.
                            description = "";
                            //自定义Icon部分开始
                            //正常状态下图片颜色
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, j].Value.ToString().Trim() != "")
                            {
                                // With checkBox5 checked, the cell is treated as a level number
                                // and passed through getColorFromLevelNumber instead of being used
                                // as a colour string. Only the normal icon colour has this
                                // mapping.
                                if (checkBox5.Checked)
                                {
                                    NormalIconColord =
                                        getColorFromLevelNumber(dataGridView1[NormalIconColor, j].Value.ToString());
                                }
                                else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, j].Value.ToString();
                                }
                            }
                            else
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            //正常状态下图片放大倍数
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, j].Value.ToString().Trim() != "")
                            {
                                // With checkBox6 checked, the cell is parsed as a decimal and
                                // turned into an increment over the default: default + cell /
                                // numericUpDown8 * numericUpDown6. Example: default 1, cell 50,
                                // numericUpDown8 100 and numericUpDown6 2 give 1 + 50 / 100 * 2 =
                                // 2. decimal.Parse uses the current culture and throws on
                                // non-numeric text, and numericUpDown8 at zero throws
                                // DivideByZeroException.
                                if (checkBox6.Checked)
                                {
                                    NormalIconScald =
                                        (NormalIconScale.Value +
                                         decimal.Parse(dataGridView1[NormalIconScal, j].Value.ToString())/
                                         numericUpDown8.Value*numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    // Without checkBox6, the cell's content never changes the icon
                                    // scale.
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                            }
                            else if (checkBox6.Checked)
                            {
                                NormalIconScald = "0.0";
                            }
                            else
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            //正常状态下图片地址
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            else if (dataGridView1[NormalIconHref, j].Value.ToString().Trim() != "")
                            {
                                NormalIconHrefd = dataGridView1[NormalIconHref, j].Value.ToString();
                            }
                            else
                            {
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            //自定义Icon部分结束
                            //自定义Label部分开始
                            //正常状态下文字颜色
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, j].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, j].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            //正常状态下文字放大倍数
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                if (dataGridView1[NormalLabelScal, j].Value.ToString().Trim() != "")
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }
                                else
                                {
                                    NormalLabelScald = "0.0";
                                }
                            }
                            else
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            //自定义Label部分结束
                            //自定义Highlight  Icon部分开始
                            //高亮状态下图片颜色
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, j].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, j].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            //高亮状态下图片放大倍数
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, j].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, j].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            //高亮状态下图片地址
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            else if (dataGridView1[HighlightIconHref, j].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = dataGridView1[HighlightIconHref, j].Value.ToString();
                            }
                            else
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            //自定义Highlight  Icon部分结束
                            //自定义Highlight  Label部分开始
                            //高亮状态下文字颜色
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, j].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, j].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            //高亮状态下文字放大倍数
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightLabelScale, j].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, j].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            //自定义Label部分结束
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor),
                                        NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(),
                                        ToHexColor(NormalLabelColorbutton8.BackColor),
                                        NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor),
                                        HiglightIconScal.Value.ToString(),
                                        HiglightIcon.BackgroundImage.Tag.ToString(),
                                        ToHexColor(HiglightLabelColorbutton.BackColor),
                                        HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC",
                                        ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(),
                                        NormalIcon.BackgroundImage.Tag.ToString(),
                                        ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else if (isHightlightMode)
                            {
                                IconSyle = IconSyle 
                                    + creatzdyiconfrom(plackname + j.ToString() + "号塔")
                                    + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常", NormalIconColord, NormalIconScald,
                                    NormalIconHrefd, NormalLabelColord, NormalLabelScald) +
                                           creatzdyplacemarkstyle(plackname + j.ToString() + "号塔高亮",
                                    HighlightIconColord, HighlightIconScaled, HighlightIconHrefd,
                                    HighlightLabelColord, HighlightLabelScaled);
                            }
                            else
                            {
                                IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常",
                                               NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord,
                                               NormalLabelScald);
                            }
                        }
                    }
                    else
                    {
                        // The category value changed. The accumulated placemarks are closed into a
                        // Folder named after the previous value, and temp1 moves to the new value.
                        // Setting kmldata to null is harmless, because concatenating null in C#
                        // yields the other operand. Grouping only works as intended when rows of a
                        // category are contiguous. A category that reappears later produces a
                        // second folder with the same name. The row is then read again under the
                        // new category.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                        temp1 = dataGridView1[kindtag, j].Value.ToString();
                        // Folders are appended in grid order of the category runs, one per run.
                        pointcolect.Append(kmldata);
                        plainFolders.Append(kmldata2);
                        kmldata = null;
                        kmldata2 = null;
                        j--;
                    }
                }
                // The loop ends with the last category still open, so its folder is closed here.
                // If the loop processed no row, an empty Folder named after the seeded temp1 is
                // still written. Escape replaces characters such as & and < with entities, so
                // "A&B" becomes "A&amp;B" and category text keeps the XML well formed.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                pointcolect.Append(kmldata);
                kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                plainFolders.Append(kmldata2);
                
                // Both documents share one IconSyle block: the packed one is assembled from
                // pointcolect, the plain one from plainFolders. The document name is the save
                // file's name without its extension.
                kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(savefilename) + "</name>" + IconSyle +
                           pointcolect + "</Document></kml>";
                kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(savefilename) + "</name>" + IconSyle +
                           plainFolders + "</Document></kml>";
                // The check is case-sensitive and looks only at the last extension: "out" becomes
                // "out.kml", "out.KML" becomes "out.KML.kml", and "out.txt" becomes "out.txt.kml".
                // The document name was taken before this change, so it never contains the
                // appended ".kml".
                if (Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename = savefilename + ".kml";
                }
                // The packed KML is written to disk only so it can be zipped. It is added to pics,
                // and the strings in pics go into the archive under a "files" folder. The archive
                // path swaps the last extension, so "out.txt.kml" gives "out.txt.kmz".
                // WriteAllText overwrites an existing file at its path.
                File.WriteAllText(savefilename, kmldata3);
                pics.Add(savefilename);
                using (var ss = new ZipFile())
                {
                    // OfType<string> skips entries that are not strings, including nulls.
                    var pic = pics.OfType<string>();
                    ss.AddFiles(pic, "files");
                    ss.Save(Path.ChangeExtension(savefilename, ".kmz"));
                }
                // The temporary packed KML is deleted and the plain version is written at the same
                // path. The finished outputs are the .kmz and a .kml whose placemarks carry
                // creatpointinnerpicture markup.
                File.Delete(savefilename);
                File.WriteAllText(savefilename, kmldata2);
                // Reached only after a successful save; an exception above leaves the entries of
                // pics in place.
                pics.Clear();
            }
            else
            {
                // Ungrouped branch: rows from the start index through the grid's last row are
                // considered, and placemarks accumulate directly in kmldata and kmldata2 with no
                // Folder wrapping.
                for (int j = LonLatStartRow - 1; j < dataGridView1.RowCount; j++)
                {
                    // All three conditions must hold before anything is produced for the row.
                    // Unlike the grouped branch, a row with blank coordinates therefore adds no
                    // style entries either. With && evaluated left to right, a null longitude cell
                    // is never dereferenced.
                    if (dataGridView1[LongitudeColumn, j].Value != null && dataGridView1[LongitudeColumn, j].Value.ToString().Trim()!="" && dataGridView1[LatitudeColumn, j].Value.ToString().Trim()!="")
                    {
                        // From here to the end of the style step the logic matches the grouped
                        // branch: name, style id in yyfg, description, coordinates, then per-row
                        // styles.
                        plackname = creatpointname(j);
                        if (!IsShareIconMode)
                        {
                            if (isHightlightMode)
                            {
                                yyfg = plackname + j.ToString() + "号塔";
                            }
                            else
                            {
                                yyfg = plackname + j.ToString() + "号塔正常";
                            }
                        }
                        else
                        {
                            yyfg = "ABC";
                        }
                        kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                        kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                        //描述部分开始
                        for (int k = 0; k < pointdescriptionarray.Count; k++)
                        {
                            description = description + "<hr>" +dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value.ToString() + ":" +dataGridView1[Convert.ToInt32(pointdescriptionarray[k]),j].Value.ToString() +"</hr>";
                        }
                        if (!isreg)
                        {
                            description = description + System.Environment.NewLine + advertisement;
                        }
                        else if (!checkBox1.Checked)
                        {
                            description = description + System.Environment.NewLine + advertisement;
                        }
                        //描述部分结
                        if (rB_dmsStyle.Checked)
                        {
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j)+ description + cadatend+ yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                            kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j)+ description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                        }
                        else if (rb_dfmne.Checked)
                        {
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                            kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                            kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                        }
                        else
                        {
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, j].Value.ToString() + "," + dataGridView1[LatitudeColumn, j].Value.ToString() + qjzbsj;
                            kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, j].Value.ToString() + "," + dataGridView1[LatitudeColumn, j].Value.ToString() + qjzbsj;
                        }
                        // Reset so the next row's description does not inherit this row's
                        // segments.
                        description = "";
                        //自定义Icon部分开始
                        //正常状态下图片颜色
                        if (NormalIconColorcomboBox7.Text == "未选定")
                        {
                            NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                        }
                        else if (dataGridView1[NormalIconColor, j].Value.ToString().Trim() != "")
                        {
                            if (checkBox5.Checked)
                            {
                                NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, j].Value.ToString());
                            }
                            else
                            {
                                NormalIconColord = dataGridView1[NormalIconColor, j].Value.ToString();
                            }
                        }
                        else
                        {
                            NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor); ;
                        }
                        //正常状态下图片放大倍数
                        if (NormalIconScalcomboBox6.Text == "未选定")
                        {
                            NormalIconScald = NormalIconScale.Value.ToString();
                        }
                        else if (dataGridView1[NormalIconScal, j].Value.ToString().Trim() != "")
                        {
                            if (checkBox6.Checked)
                            {
                                NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, j].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                            }
                            else
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                        }
                        else if (checkBox6.Checked)
                        {
                            NormalIconScald = "0.0";
                        }
                        else
                        {
                            NormalIconScald = NormalIconScale.Value.ToString();
                        }
                        //正常状态下图片地址
                        if (NormalIconHrefcomboBox5.Text == "未选定")
                        {
                            NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                        }
                        else if (dataGridView1[NormalIconHref, j].Value.ToString().Trim() != "")
                        {
                            NormalIconHrefd = dataGridView1[NormalIconHref, j].Value.ToString();
                        }
                        else
                        {
                            NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                        }
                        //自定义Icon部分结束

                        //自定义Label部分开始
                        //正常状态下文字颜色
                        if (NormalLabelColorcomboBox1.Text == "未选定")
                        {
                            NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                        }
                        else if (dataGridView1[NormalLabelColor, j].Value.ToString().Trim() != "")
                        {
                            NormalLabelColord = dataGridView1[NormalLabelColor, j].Value.ToString();
                        }
                        else
                        {
                            NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                        }
                        //正常状态下文字放大倍数
                        if (NormalLabelScalcomboBox3.Text == "未选定")
                        {
                            NormalLabelScald = NormalLabelScale.Value.ToString();
                        }
                        else if (checkBox6.Checked)
                        {
                            if (dataGridView1[NormalLabelScal, j].Value.ToString().Trim() != "")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                NormalLabelScald = "0.0";
                            }
                        }
                        else
                        {
                            NormalLabelScald = NormalLabelScale.Value.ToString();
                        }
                        //自定义Label部分结束
                        //自定义Highlight  Icon部分开始
                        //高亮状态下图片颜色
                        if (HighlightIconColorcomboBox9.Text == "未选定")
                        {
                            HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                        }
                        else if (dataGridView1[HighlightIconColor, j].Value.ToString().Trim() !="")
                        {
                            HighlightIconColord = dataGridView1[HighlightIconColor, j].Value.ToString();
                        }
                        else
                        {
                            HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                        }
                        //高亮状态下图片放大倍数
                        if (HighlightIconScalecomboBox8.Text == "未选定")
                        {
                            HighlightIconScaled = HiglightIconScal.Value.ToString();
                        }
                        else if (dataGridView1[HighlightIconScale, j].Value.ToString().Trim() != "")
                        {
                            HighlightIconScaled = dataGridView1[HighlightIconScale, j].Value.ToString();
                        }
                        else
                        {
                            HighlightIconScaled = HiglightIconScal.Value.ToString();
                        }
                        //高亮状态下图片地址
                        if (HighlightIconHrefcomboBox4.Text == "未选定")
                        {
                            HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                        }
                        else if (dataGridView1[HighlightIconHref, j].Value.ToString().Trim() !="")
                        {
                            HighlightIconHrefd = dataGridView1[HighlightIconHref, j].Value.ToString();
                        }
                        else
                        {
                            HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                        }
                        //自定义Highlight  Icon部分结束
                        //自定义Highlight  Label部分开始
                        //高亮状态下文字颜色
                        if (HighlightLabelColorcomboBox11.Text == "未选定")
                        {
                            HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                        }
                        else if (dataGridView1[HighlightLabelColor, j].Value.ToString().Trim() != "")
                        {
                            HighlightLabelColord = dataGridView1[HighlightLabelColor, j].Value.ToString();
                        }
                        else
                        {
                            HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                        }
                        //高亮状态下文字放大倍数
                        if (HighlightLabelScalecomboBox10.Text == "未选定")
                        {
                            HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                        }
                        else if (dataGridView1[HighlightLabelScale, j].Value.ToString().Trim() != "")
                        {
                            HighlightLabelScaled = dataGridView1[HighlightLabelScale, j].Value.ToString();
                        }
                        else
                        {
                            HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                        }
                        //自定义Label部分结束
                        if (ShareIconCheckedBox.Checked)
                        {
                            if (isHightlightMode)
                            {
                                IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                            }
                            else
                            {
                                IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                            }
                        }
                        else if (isHightlightMode)
                        {
                            IconSyle = IconSyle 
                                + creatzdyiconfrom(plackname + j.ToString() + "号塔")
                                + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) +creatzdyplacemarkstyle(plackname + j.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                        }
                        else
                        {
                            IconSyle = IconSyle+ creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                        }
                    }
                }
                // Only the dialog's filter is set here; the dialog is not shown in this method.
                saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
               // The Document takes its name from saveFileDialog1.FileName without the extension,
               // and the whole IconSyle block is placed before the placemarks.
               kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";
                kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata2 + "</Document></kml>";
                // Same case-sensitive rule as above: a name not ending in ".kml" gets it appended.
                if (Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename = savefilename + ".kml";
                }
                // Packs kmldata with pics into the .kmz under a "files" folder, then replaces the
                // temporary KML with the plain kmldata2 version.
                File.WriteAllText(savefilename, kmldata);
                pics.Add(savefilename);
                using (var ss = new ZipFile())
                {
                    var pic = pics.OfType<string>();
                    ss.AddFiles(pic, "files");
                    ss.Save(Path.ChangeExtension(savefilename, ".kmz"));
                }
                File.Delete(savefilename);
                File.WriteAllText(savefilename, kmldata2);
                // Cleared after the archive is built, so this run's files are not packed again
                // next time.
                pics.Clear();
            }

        }

    }

}
