/*
 * Turns the rows of dataGridView1 into KML placemarks, taking column choices, styles and the
 * coordinate format from form controls, and writes both a KMZ archive and a plain KML file at the
 * chosen path. Each usable row is appended twice: kmldata takes picture markup from
 * creatpointinnerpictureforkmz and goes into the archive, while kmldata2 takes
 * creatpointinnerpicture and is left on disk as the .kml. When a category column is chosen, runs
 * of consecutive rows with equal category text are wrapped in Folder elements; otherwise the
 * placemarks are written flat. Style blocks collect in IconSyle and are placed ahead of the
 * placemarks, and each placemark points to its style through the id held in yyfg. The form fields
 * used as buffers are cleared at the start, and pics, which lists the files for the archive, is
 * cleared once the archive is saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Writes the files for savefilename and returns a KML string; a missing longitude or
        /// latitude column returns an empty string after a message box. The path gets .kml appended
        /// when its extension is not exactly .kml, and the archive is saved beside it with the .kmz
        /// extension. The Document name inside both files comes from saveFileDialog1.FileName, not
        /// from this parameter, so the two can differ.
        /// </summary>
        public string createpoint2015627noxmlheader(String savefilename)
        {

            // A false cantuse only shows a notice. Nothing returns here, so the export carries on
            // either way.
            if (!cantuse)
                  System.Windows.Forms.MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");

            // The export button stays disabled while the file is built. Every return path turns it
            // back on, also after an exception.
            button3.Enabled = false;            
            // There is no catch block. A FormatException from the text boxes, a
            // NullReferenceException from an empty grid cell or an IO error from the file writes
            // leaves the method, and the finally block still runs first.
            try
            {

            // Convert.ToInt32 throws FormatException for non-numeric text such as "abc". An empty
            // text box also fails here, before any grid row is read.
            TablehasLonStart = System.Convert.ToInt32(textBox1.Text);
            // The box holds a one-based row number and this stores it zero-based. Both row loops
            // then start at LonLatStartRow - 1, so typing 3 gives LonLatStartRow 2 and the first
            // row read is grid index 1, the second row.
            LonLatStartRow = System.Convert.ToInt32(textBox6.Text) - 1;
            // The combo boxes use the text 未选定 to mark that no column is chosen. Both coordinate
            // columns are required, so either one left unselected ends the export before any state
            // is cleared or written.
            if (LongitudeColumncomboBox1.Text == "未选定")
            {
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                button3.Enabled = true;
                return "";
            }
            // Same check for the latitude column. The button is re-enabled before the message
            // shows, the reverse of the longitude branch, which makes no difference to the result.
            if (LatitudeColumncomboBox1.Text == "未选定")
            {
                button3.Enabled = true;
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return "";
            }






            // A combo box's SelectedIndex is used directly as a dataGridView1 column index. This
            // only holds if the combo items are listed in the same order as the grid columns.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;

            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

            // These style columns are read from the grid only when the matching combo's Text is
            // not 未选定, so a SelectedIndex of -1 for an unselected box is never used as a column
            // index.
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex; ;

            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex; ;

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

            // kindtag is the column whose text decides which Folder a row goes into. It is used
            // only when comboBox1kindtag is not 未选定.
            kindtag = comboBox1kindtag.SelectedIndex;

            // These lists and strings are form fields and persist between calls. Clearing them
            // here stops a second export from carrying placemarks, styles or description text over
            // from the first.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            pointcolect.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            kmldata2 = "";
            IconSyle = "";
            plackname = "";
            // Each checked item's position is stored as a string and turned back into a grid
            // column index with Convert.ToInt32 where it is used. With items 0 and 2 checked,
            // pointnamearray holds "0" and "2".
            for (int i = 0; i < this.IconNameColumns.Items.Count; i++)
            {
                if (this.IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }

            // Each checked column adds one header:value line to every placemark's description.
            for (int i = 0; i < this.IconInnerTextColumns.Items.Count; i++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }

            for (int i = 0; i < this.IconInnerImageColumns.Items.Count; i++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }

            // Each checked column's cell text is passed through Excel2Html and added to the
            // description.
            for (int i = 0; i < this.checkedListBoxTable.Items.Count; i++)
            {
                if (this.checkedListBoxTable.GetItemChecked(i))
                {
                    htmltablelist.Add(i.ToString());
                }
            }

           

            for (int i = 0; i < this.targetexcelname.Items.Count; i++)
            {
                if (this.targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }


            // Grouped path. Rows are compared with the current category in temp1, and a change
            // closes the current Folder. Only consecutive rows are grouped, so a category that
            // comes back after a different one gets a second Folder with the same name.
            if (comboBox1kindtag.Text != "未选定")
            {
                // The first folder name is seeded from the first row the loop reads.
                temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
                // Holds the closed folders of the plain kmldata2 stream, in step with pointcolect,
                // which holds the folders of the zipped kmldata stream.
                System.Text.StringBuilder plainFolders = new System.Text.StringBuilder();


                // The upper bound stops one short of RowCount. With RowCount 10 the last index
                // read is 8, so the grid's final row is never looked at in this path.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
                {
                    // A null category cell throws NullReferenceException here. The text comparison
                    // is exact, so "A" and "A " count as different categories.
                    if (dataGridView1[kindtag, i].Value.ToString() == temp1)
                    {
                        // A null longitude cell skips the row entirely. A latitude cell that is
                        // null while longitude is not would throw on ToString in the next check.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            // Both coordinates must be non-blank after trimming to produce a
                            // placemark. Note that the style steps further down sit outside this
                            // check, so they still run for a row with blank coordinates, using the
                            // plackname left by the previous placemark.
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {

                                // creatpointname(i) gives the text used both as the placemark name
                                // and as the base of its per-row style ids.
                                plackname = creatpointname(i);

                                // yyfg is the style id written into the placemark, and it must
                                // match an id placed in IconSyle below. Here the choice depends on
                                // IsShareIconMode, while the style block below depends on
                                // ShareIconCheckedBox.Checked, so the id ABC only resolves when
                                // the two agree.
                                if (!IsShareIconMode)
                                {
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            // With checkBoxXmlStyle checked, the id is read from
                                            // the column chosen in comboBoxPairStyletag. It must
                                            // match an id inside the XML style text taken from the
                                            // grid further down.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }
                                        else
                                        {
                                            // The row index is appended so the ids stay distinct
                                            // even when names repeat. For a name "T" on row 5 the
                                            // id is "T5" plus the suffix, and it matches the id
                                            // given to creatzdyiconfrom for that row.
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }
                                    }
                                    else
                                    {
                                        // Without highlight mode, the id carries the same suffix
                                        // as the single per-row style built near the end of the
                                        // loop body.
                                        yyfg = plackname + i.ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // ABC is the id given to the single shared style built further
                                    // down.
                                    yyfg = "ABC";
                                }


                                // A placemark is written as fixed fragments in a set order:
                                // conplacemarkname, the name, condescriptiontxt, then the
                                // description and coordinate parts added below. Both streams get
                                // the same opening.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;

                                // One entry per checked description column. A column with header
                                // "Height" and cell "30" adds "<hr>Height:30</hr>". A null header
                                // or cell value throws on ToString.
                                for (int j = 0; j < pointdescriptionarray.Count; j++)
                                {
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() +
                                        ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                                }

                                for (int j = 0; j < htmltablelist.Count; j++)
                                {

                                    // Appended after the header:value lines, in the order the
                                    // table columns were checked.
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[j]), i].Value.ToString());
                                }


                                // The advertisement is left out only when isreg is true and
                                // checkBox1 is checked. In every other case it is added after a
                                // newline.
                                if (!isreg)
                                {
                                    description = description + System.Environment.NewLine + advertisement;

                                }
                                else
                                {
                                    if (!checkBox1.Checked)
                                        description = description + System.Environment.NewLine + advertisement;
                                }

                                // The radio buttons are tested in this order, and the first
                                // checked one picks the converter applied to both coordinates.
                                // Longitude is written before latitude, separated by a comma,
                                // which is the order KML uses. The style id yyfg sits between
                                // cadatend and yyyy.
                                if (rB_dmsStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // No format selected: the cell text is written exactly as it
                                    // appears in the grid, without trimming.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }



                            }
                            // description is a field, so it must be emptied before the next row or
                            // that row's text would follow this one. From here to the end of the
                            // block, each value is resolved for the row and then used to build its
                            // style.
                            description = "";

                            // Every style value follows the same pattern. An unselected combo uses
                            // the form control's default. A selected combo uses the cell text, and
                            // falls back to the default when the cell is blank after trimming.
                            // ToHexColor turns a button's BackColor into the color string.
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    // With checkBox5 checked, the cell holds a level number and
                                    // getColorFromLevelNumber turns it into the color. Otherwise
                                    // the cell text is used as the color as it stands.
                                    if (checkBox5.Checked)
                                    {
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                    }
                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                                }
                            }

                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked)
                                    {
                                        // With checkBox6 checked, the cell value is scaled onto
                                        // the base icon scale as base + cell / numericUpDown8 *
                                        // numericUpDown6. For base 1, cell 50, numericUpDown8 100
                                        // and numericUpDown6 2 this gives 1 + 0.5 * 2 = 2.0.
                                        // decimal.Parse throws on non-numeric text, and
                                        // numericUpDown8 at zero throws DivideByZeroException.
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString(); ;
                                    }
                                }
                                else
                                {
                                    // A blank cell gives scale 0.0 when checkBox6 is checked and
                                    // the default scale when it is not.
                                    if (!checkBox6.Checked)
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    else
                                        NormalIconScald = "0.0";
                                }
                            }

                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // The default icon href is kept in the Tag of NormalIcon's
                                // BackgroundImage. A null image or Tag throws here.
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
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
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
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
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                // The label scale never takes the cell's value. With checkBox6
                                // checked, a non-blank cell gives the default scale and a blank
                                // cell gives 0.0, so the cell only decides whether the label is
                                // shown at its normal size.
                                if (checkBox6.Checked)
                                {
                                    if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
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
                            }

                            // The highlight values use the same default-or-cell pattern, but
                            // without the level-number or scaling options.
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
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
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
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
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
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
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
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
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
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


                            // Shared icon mode assigns IconSyle rather than appending to it, so
                            // after the loop it holds just the last call's result. That result
                            // uses only form control defaults under the id ABC, and the per-row
                            // values worked out above are not used.
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC",
                                        ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(),
                                        NormalIcon.BackgroundImage.Tag.ToString(),
                                        ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(),
                                        ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(),
                                        HiglightIcon.BackgroundImage.Tag.ToString(),
                                        ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());




                                }
                                else

                                    IconSyle = cr.creatzdyplacemarkstyle("ABC",
                                        ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(),
                                        NormalIcon.BackgroundImage.Tag.ToString(),
                                        ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());

                            }
                            else if (isHightlightMode)
                            {
                                // Without the XML option, each row adds three blocks:
                                // creatzdyiconfrom under the row's base id, a style built from the
                                // Normal values and a style built from the Highlight values. The
                                // last two get different suffixes on the same base id, and the
                                // first is the id the placemark refers to.
                                if (!checkBoxXmlStyle.Checked)
                                    IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(
                                        plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord,
                                        NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd,
                                                                                HighlightLabelColord, HighlightLabelScaled);

                                else
                                {
                                    // With the XML option, the three style cells hold ready-made
                                    // XML text. Each is appended only if that exact text is not
                                    // already somewhere in IconSyle, so rows that share a style
                                    // emit it once. A cell whose text already appears inside a
                                    // longer block is skipped as well.
                                    if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                    {

                                        IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                    }
                                    if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                    {
                                        IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                    }
                                    if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                    {
                                        IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                    }
                                }



                            }
                            else
                            {

                                // Normal mode: one style per row, under the same id that yyfg gave
                                // the placemark.
                                IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord,
                                                                                                 NormalIconScald, NormalIconHrefd, NormalLabelColord,
                                                                                                 NormalLabelScald);


                            }
                        }
                    }

                    else
                    {

                        // When the category changes, the placemarks collected so far are wrapped
                        // in a folder named after the previous category and appended to
                        // pointcolect. temp1 then moves to the new category. Setting kmldata to
                        // null restarts the next folder, since concatenating with null yields an
                        // empty start. The row is then read again under the new category.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                        temp1 = dataGridView1[kindtag, i].Value.ToString();
                        pointcolect.Append(kmldata);
                        plainFolders.Append(kmldata2);
                        kmldata = null;
                        kmldata2 = null;
                        i--;

                    }
                }
                // Closes the last category's folder, which the loop leaves open because no later
                // row triggers the change branch. SecurityElement.Escape replaces <, >, &, " and '
                // in the folder name with entities, so category text cannot break the XML.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                pointcolect.Append(kmldata);
                kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                plainFolders.Append(kmldata2);

                // Both documents wrap the same IconSyle around their own folders. kmldata3 gets
                // the archive variant and kmldata2 the plain one, and in this path both start with
                // kmlstartconname and end with </kml>.
                kmldata3 = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                kmldata2 = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + plainFolders.ToString() + "</Document></kml>";

                // The comparison is exact and case-sensitive. "route" becomes "route.kml",
                // "route.txt" becomes "route.txt.kml", and "route.KML" becomes "route.KML.kml".
                if (System.IO.Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename += ".kml";
                }

                // The archive variant is written to the .kml path first so it can be zipped.
                // File.WriteAllText without an encoding argument writes UTF-8 without a byte order
                // mark.
                System.IO.File.WriteAllText(savefilename, kmldata3);

                // Adds the KML to the list of files for the archive. Any other string entries
                // already in pics are zipped with it.
                pics.Add(savefilename);


                Ionic.Zip.ZipFile zip0;

                zip0 = new Ionic.Zip.ZipFile();

                System.Collections.Generic.IEnumerable<string> filenames = pics.OfType<string>();

                // OfType<string> keeps only the string entries of pics. Each file goes under a
                // "files" directory inside the archive.
                zip0.AddFiles(filenames, "files");

                // Path.ChangeExtension turns "route.kml" into "route.kmz", so the archive sits
                // beside the KML.
                zip0.Save(Path.ChangeExtension(savefilename, ".kmz"));

                File.Delete(savefilename);
                // The .kml path now receives the plain variant, so the folder ends up holding the
                // archive plus a loose KML with different picture markup.
                File.WriteAllText(savefilename, kmldata2);

                // Clearing pics stops a later export from zipping this run's files again.
                pics.Clear();


                filenames = pics.OfType<string>();
            }

            else

            {
                // Flat path. This loop runs up to RowCount itself, one row further than the
                // grouped loop, and a final row with a null longitude is skipped by the check
                // below.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    // Unlike the grouped path, every step for the row, including the style steps,
                    // sits inside both checks, so a row with blank coordinates adds nothing to the
                    // output.
                    if (dataGridView1[LongitudeColumn, i].Value != null)
                    {
                        if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {

                            // The name, the style id in yyfg and the placemark fragments are built
                            // exactly as in the grouped path.
                            plackname = creatpointname(i);

                            if (!IsShareIconMode)
                            {
                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked)
                                    {
                                        yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                    }
                                    else
                                    {
                                        yyfg = plackname + i.ToString() + "号塔";
                                    }
                                }
                                else
                                {
                                    yyfg = plackname + i.ToString() + "号塔正常";
                                }
                            }
                            else
                            {
                                yyfg = "ABC";
                            }

                            // Both streams get the same placemark opening. They differ only in the
                            // picture markup added below.
                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;

                            for (int j = 0; j < pointdescriptionarray.Count; j++)
                            {
                                description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() +
                                    ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                            }


                            for (int j = 0; j < htmltablelist.Count; j++)
                            {
                                description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[j]), i].Value.ToString());
                            }


                            // Same rule as the grouped path: only isreg together with a checked
                            // checkBox1 leaves the advertisement out.
                            if (!isreg)
                            {
                                description = description + System.Environment.NewLine + advertisement;

                            }
                            else
                            {
                                if (!checkBox1.Checked)
                                    description = description + System.Environment.NewLine + advertisement;
                            }


                            // Same format order as the grouped path; with no radio button checked,
                            // the raw cell text is written.
                            if (rB_dmsStyle.Checked)
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else if (rb_dfmne.Checked)
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                            }

                        // Emptied before the next row. Because this runs only for rows that have
                        // coordinates, plackname is always the current row's name in the style
                        // steps below.
                        description = "";

                        if (NormalIconColorcomboBox7.Text == "未选定")
                        {
                            NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                        }
                        else
                        {
                            if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                            {
                                if (checkBox5.Checked)
                                {
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                }
                                else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                }
                            }
                            else
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                        }

                        if (NormalIconScalcomboBox6.Text == "未选定")
                        {
                            NormalIconScald = NormalIconScale.Value.ToString();
                        }
                        else
                        {
                            if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                            {
                                if (checkBox6.Checked)
                                {
                                    // Same scaling formula as the grouped path, with the same
                                    // exceptions for non-numeric text and a zero numericUpDown8.
                                    NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    // The flat path trims the cell text before using it as the
                                    // scale.
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString().Trim();
                                }
                            }
                            else
                            {
                                if (!checkBox6.Checked)
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                else
                                    NormalIconScald = "0.0";
                            }
                        }


                        if (NormalIconHrefcomboBox5.Text == "未选定")
                        {
                            NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                        }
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
                        {
                            NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                        }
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
                        {
                            NormalLabelScald = NormalLabelScale.Value.ToString();
                        }
                        else
                        {
                            // As in the grouped path, the cell only switches the label between the
                            // default scale and 0.0.
                            if (checkBox6.Checked)
                            {
                                if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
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
                        }



                        if (HighlightIconColorcomboBox9.Text == "未选定")
                        {
                            HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                        }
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
                        {
                            HighlightIconScaled = HiglightIconScal.Value.ToString();
                        }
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
                        {
                            HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                        }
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
                        {
                            HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                        }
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
                        {
                            HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                        }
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


                        // Reassigned each row rather than appended, so only one shared ABC style
                        // remains once the loop ends.
                        if (ShareIconCheckedBox.Checked)
                        {
                            if (isHightlightMode)
                            {
                                IconSyle = cr.creatpointarraystyle("ABC",
                                    ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(),
                                    NormalIcon.BackgroundImage.Tag.ToString(),
                                    ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(),
                                    ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(),
                                    HiglightIcon.BackgroundImage.Tag.ToString(),
                                    ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());




                            }
                            else

                                IconSyle = cr.creatzdyplacemarkstyle("ABC",
                                    ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(),
                                    NormalIcon.BackgroundImage.Tag.ToString(),
                                    ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());

                        }
                        else if (isHightlightMode)
                        {
                            // Three blocks per row under the row's base id, as in the grouped
                            // path.
                            if (!checkBoxXmlStyle.Checked)
                                IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(
                                    plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord,
                                    NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd,
                                                                            HighlightLabelColord, HighlightLabelScaled);

                            else
                            {
                                // Each XML style cell is appended only when its exact text is not
                                // already in IconSyle.
                                if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                {

                                    IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                }
                                if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                {
                                    IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                }
                                if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                {
                                    IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                }
                            }



                        }
                        else
                        {

                            // One normal-only style per row, matching the id written into the
                            // placemark.
                            IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord,
                                                                                             NormalIconScald, NormalIconHrefd, NormalLabelColord,
                                                                                             NormalLabelScald);


                        }

                        }

                    }

                }

                // In the unfolded path kmldata holds only the style blocks followed by the
                // placemarks. The zipped KML is a whole document; the plain file left on disk is
                // wrapped with kmlstartconnameNoXmlHeader and a closing </Document>.
                kmldata = IconSyle + kmldata;

                // The Document name is taken from saveFileDialog1.FileName without its extension,
                // so it follows the dialog rather than savefilename.
                kmldata2 = kmlstartconnameNoXmlHeader + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) +
                          "</name>" + IconSyle + kmldata2 + "</Document>";

                // Same exact, case-sensitive extension check as the grouped path.
                if (System.IO.Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename += ".kml";
                }

                // The archive variant gets kmlstartconname, the styles and placemarks from
                // kmldata, and a closing </Document></kml>.
                System.IO.File.WriteAllText(savefilename, kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) +
                          "</name>" + kmldata + "</Document></kml>");

                // The KML joins whatever string entries are already in pics for the archive.
                pics.Add(savefilename);


                Ionic.Zip.ZipFile zip0;

                zip0 = new Ionic.Zip.ZipFile();

                System.Collections.Generic.IEnumerable<string> filenames = pics.OfType<string>();

                // Files go under a "files" directory inside the archive.
                zip0.AddFiles(filenames, "files");

                // The archive takes the .kmz extension in the same folder as the KML.
                zip0.Save(Path.ChangeExtension(savefilename, ".kmz"));

                File.Delete(savefilename);
                // The zipped KML is replaced on disk by the plain variant built above.
                File.WriteAllText(savefilename, kmldata2);

                // Emptied so the next export starts with no files to zip.
                pics.Clear();


                filenames = pics.OfType<string>();




            }
            }
            finally
            {
                // Runs on normal completion, on an early return and when an exception escapes, so
                // the export button never stays disabled.
                button3.Enabled = true;
            }

            // In the flat path this is IconSyle followed by the archive-variant placemarks, with
            // no Document wrapper. In the grouped path kmldata was last set to close the final
            // folder, so it holds only that last category's Folder element.
            return kmldata;
        }
    }
}
