/*
 * Turns the rows of dataGridView1 into one text of style definitions followed by placemark
 * entries. It reads coordinates, names, descriptions, icons and style values from the columns
 * chosen in the form's combos and checked lists. The method first copies those choices into Form1
 * fields and resets its string buffers. It then runs a distance pass that totals the path length,
 * followed by an output pass that appends placemark text to kmldata and style text to IconSyle row
 * by row. With a category column the output pass closes a Folder into pointcolect at each change
 * of value; without one it can put distances in front of each description.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ACCESS连接类;
using XmlExplorer.Controls;
using CODECONVERT;
using DXJ.Teresa.GIS;
using Excel = Microsoft.Office.Interop.Excel;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Builds the style block and the placemark text for every usable grid row and returns them
        /// as one string, styles first. It returns null when the unregistered limit applies or when
        /// the longitude or latitude column is set to "无". With a category column it returns styles
        /// followed by one Folder per run of equal category values; without one it returns styles
        /// followed by flat placemarks.
        /// </summary>
        public string createPointStyleAndData20151021()
        {
            // cantuse is set outside this method. When it is true the method returns before any
            // field is reset, so the buffers still hold whatever the previous run left in them.
            if (cantuse)
            {
                // The caller gets null here, the same value returned when a coordinate column is
                // missing, so null alone does not say which check stopped the run.
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
                return null;
            }
            // LonLatStartRow is the typed value minus 1, and every loop below starts at
            // LonLatStartRow - 1. Typing 3 in textBox6 therefore makes row index 1 the first row
            // read.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // Convert.ToInt32 throws on empty or non-numeric text, and both parses run before the
            // coordinate-column checks. Typing 1 in textBox6 gives LonLatStartRow 0, so the loops
            // would start at row -1, which the grid indexer rejects with an exception; the entry
            // has to be at least 2.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // Both coordinate columns must be chosen before anything else is read, because every
            // later loop indexes the grid with them.
            if (LongitudeColumncomboBox1.Text == "无")
            {
                // The longitude check comes first, so when both columns are unset only this
                // message is shown and the latitude check is never reached.
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                // Re-enables the button so the user can set the columns and try again.
                button3.Enabled = true;
                return null;
            }
            // Reached only after a longitude column is chosen. It ends the same way, re-enabling
            // button3 and returning null.
            if (LatitudeColumncomboBox1.Text == "无")
            {
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return null;
            }
            // The SelectedIndex of each column combo is used directly as a grid column index. The
            // combo items must stay in the same order as the grid columns.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            // The style column indexes are captured now but used only for rows where the matching
            // combo's text is not "无"; that text test, not the index, decides whether the grid is
            // read at all.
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
            // kindtag is the category column that groups points into folders. Its text "无" turns
            // grouping off.
            kindtag = comboBox1kindtag.SelectedIndex;
            // These lists and strings are fields that collect results by concatenation. They are
            // cleared so that a second run does not repeat the first run's output.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            description = "";
            yyfg = "";
            // kmldata is the buffer that the ungrouped path returns and that the grouped path
            // wraps into folders, so it has to start empty.
            kmldata = "";
            kmldata2 = "";
            // IconSyle only grows in per-row and XML style modes; shared mode replaces it
            // outright, so clearing it matters most for the appending modes.
            IconSyle = "";
            plackname = "";
            // pointcolect receives the finished folders of grouped output; setting Length to 0
            // empties it for this run.
            pointcolect.Length = 0;
            // Checked positions are stored as strings and turned back into column indexes with
            // Convert.ToInt32 when they are used.
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            // These positions decide which columns appear in every description, in the order the
            // items are listed, not the order in which they were checked.
            for (int j = 0; j < IconInnerTextColumns.Items.Count; j++)
            {
                if (IconInnerTextColumns.GetItemChecked(j))
                {
                    pointdescriptionarray.Add(j.ToString());
                }
            }
            // Rebuilt on every run so that the stored picture column positions match the current
            // checks.
            for (int l = 0; l < IconInnerImageColumns.Items.Count; l++)
            {
                if (IconInnerImageColumns.GetItemChecked(l))
                {
                    pointpicturearray.Add(l.ToString());
                }
            }
            // Each checked column here holds cell text that Excel2Html turns into HTML appended to
            // the description.
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {
                if (checkedListBoxTable.GetItemChecked(i))
                {
                    htmltablelist.Add(i.ToString());
                }
            }
            // Kept in the same index-as-string form as the lists above.
            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }
            // First pass. It only sums the lengths of consecutive segments into
            // starttoenddistance, so that each point can later show its remaining distance to the
            // end.
            distanceList.Clear();
            // linedistance holds one segment at a time and is overwritten each time a segment is
            // measured.
            linedistance = 0;
            // starttoenddistance only grows during the pass, so it is zeroed first; the ungrouped
            // output later subtracts each point's distance-from-start from it.
            starttoenddistance = 0;
            // The pass starts at LonLatStartRow - 1 and covers the last grid row. A segment needs
            // a following row, so the last row adds nothing.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
                // Only the longitude cell is checked for null. The latitude cell is read with
                // ToString straight away, and the next row's cells with Convert.ToString.
                if (dataGridView1[LongitudeColumn, i].Value != null)
                {
                    // Both tests trim first, so a cell holding only spaces counts as blank and its
                    // row adds no segment.
                    if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != ""
                        && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // Coordinate formats are tried in this order: DMS, then PTK, then RTK,
                        // then plain decimal degrees. Only the first checked box takes effect, and
                        // the same order repeats in every pass below.
                        if (checkBox5DMS.Checked)
                        {
                            // A segment is measured only when the next row exists and both of its
                            // coordinate cells are non-blank.
                            if (i < dataGridView1.RowCount - 1 &&
                                Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                                Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                // GetDistance takes latitude before longitude for each point. The
                                // placemark coordinates written later use longitude first.
                                linedistance = this.GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                // A segment is added only when both of its ends are usable rows.
                                // For rows A, blank, C the blank row breaks the chain: neither A
                                // to blank nor blank to C is measured, so the stretch from A to C
                                // is left out of the total.
                                starttoenddistance +=linedistance ;
                            }
                        }
                        else if (PTKcheckBox5.Checked)
                        {
                            // Same test as the DMS branch; only the converter applied to each cell
                            // changes.
                            if (i < dataGridView1.RowCount - 1 &&
                                Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                                Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                linedistance = this.GetDistance(Convert.ToDouble(this.PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(this.PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),Convert.ToDouble(this.PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),Convert.ToDouble(this.PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                // Segments are summed in grid order, so the total is the length of
                                // the path drawn through the rows as listed, not the straight line
                                // from the first point to the last.
                                starttoenddistance += linedistance;
                            }
                        }
                        else if (RTKcheckBox5.Checked) 
                        {
                            if (i < dataGridView1.RowCount - 1 &&
                                Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                                Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                // RTKdmf2d takes the place of the other converters; the argument
                                // order stays latitude, longitude, next latitude, next longitude.
                                linedistance = this.GetDistance(Convert.ToDouble(this.RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),Convert.ToDouble(this.RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),Convert.ToDouble(this.RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                starttoenddistance += linedistance;
                            }
                        }
                        else
                        {
                            if (i < dataGridView1.RowCount - 1 &&
                                Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                                Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                linedistance = this.GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                starttoenddistance += linedistance;
                            }
                        }
                    }
                }
            }
            // Clears the list again before the output passes. The ungrouped pass appends one
            // segment per point to it and sums the earlier ones.
            distanceList.Clear();
            // Each use of linedistance below assigns it before reading it, so this only keeps the
            // field from holding the last segment of the distance pass.
            linedistance = 0;
            // Grouped output. Rows are read in order, and a new Folder starts each time the
            // category value differs from the one before it.
            if (this.comboBox1kindtag.Text != "无")
            {
                // The first folder's name is taken from grid row index 1, whatever the start row
                // is.
                this.temp1 = this.dataGridView1[this.kindtag, 1].Value.ToString();
                // This loop stops one row before the end of the grid, so the last grid row never
                // becomes a placemark in grouped output.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
                {
                    // The row belongs to the open folder, so its placemark is appended to the
                    // folder's pending text.
                    if (this.dataGridView1[this.kindtag, i].Value.ToString() == temp1)
                    {
                        // Apart from longitude, every chosen column must hold a value in each
                        // processed row: cells are read with Value.ToString() without a null test,
                        // and a null cell throws NullReferenceException.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            // A row with blank coordinates writes no placemark, but the style
                            // steps after this block still run for it.
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != ""
                                && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // The placemark name is also the prefix of the style ids built
                                // below. It is combined with the row index so that every row gets
                                // its own ids.
                                plackname = creatpointname(i);
                                // yyfg is the style reference written into the placemark. It must
                                // name an id that is actually emitted below. Per-row mode uses
                                // name+index+"号塔" for the pair style or name+index+"号塔正常" for the
                                // normal style, shared mode uses "ABC", and XML style mode reads
                                // the id from a grid column.
                                if (IsShareIconMode == false)
                                {
                                    // yyfg follows IsShareIconMode, while the style step below
                                    // follows ShareIconCheckedBox.Checked; the two have to agree,
                                    // or the placemarks name ids that no emitted style carries.
                                    if (isHightlightMode == true)
                                    {
                                        if (this.checkBoxXmlStyle.Checked == true)
                                        {
                                            // The cell in the column picked by
                                            // comboBoxPairStyletag has to equal an id found inside
                                            // one of the snippets appended from the
                                            // comboBoxPairStyle column.
                                            yyfg = this.dataGridView1[this.comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }
                                        else
                                        {
                                            // If creatpointname returns "T" for row 5, the
                                            // reference is "T5号塔", and the style step writes
                                            // "T5号塔", "T5号塔正常" and "T5号塔高亮" for that same row.
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }

                                    }
                                    else
                                    {
                                        // Without highlight mode only the normal style is written
                                        // for the row, so the reference names it directly.
                                        yyfg = plackname + i.ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // All placemarks share the one id written by the shared-style
                                    // call below.
                                    yyfg = "ABC";
                                }
                                // kmldata gets the picture markup from
                                // creatpointinnerpictureforkmz and kmldata2 gets it from
                                // creatpointinnerpicture. Both strings receive the same placemark
                                // so the two outputs stay row-aligned.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;

                                // The name sits between the fixed fragments conplacemarkname and
                                // condescriptiontxt; the description, style reference and
                                // coordinates follow in a later append to the same buffer.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                for (int k = 0; k < pointdescriptionarray.Count; k++)
                                {
                                    // In grouped output each description field becomes a
                                    // "<hr>header:value</hr>" line. The ungrouped path builds an
                                    // HTML table instead.
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[k]), i].Value.ToString() + "</hr>";
                                }
                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    // Each checked table column adds whatever HTML Excel2Html
                                    // returns for the cell, after all header:value lines of the
                                    // row.
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
                                }

                                // The advertisement text is appended unless the program is
                                // registered and checkBox1 is checked.
                                if (isreg == false)
                                {
                                    // advertisement is a form field; it is joined after a newline
                                    // at the end of the description.
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (checkBox1.Checked == false)
                                    {
                                        description = description + Environment.NewLine + advertisement;
                                    }
                                }


                                // The coordinate text is written as longitude,latitude, converted
                                // with the same format function that was chosen for the distances.
                                if (this.checkBox5DMS.Checked)
                                {
                                    // The placemark is finished with the description, cadatend,
                                    // the style reference, yyyy, the converted coordinates and
                                    // qjzbsj, in that order, and dmf2d runs on each coordinate
                                    // cell once per buffer.
                                    kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + this.dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + this.creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + this.dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (this.PTKcheckBox5.Checked)
                                {
                                    kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + this.PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + this.creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + this.PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (this.RTKcheckBox5.Checked)
                                {
                                    kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + this.RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + this.creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + this.RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // Plain mode writes the cell text without trimming, so spaces
                                    // around a coordinate end up inside the coordinate text.
                                    kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + this.creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            // description is a field, so it is cleared after each row. This keeps
                            // the next row from carrying over this row's text. It is also cleared
                            // for rows skipped for blank coordinates.
                            description = "";






                            #region icon属性
                            // Every style attribute follows the same fallback. When its column
                            // combo is "无", the value comes from the matching control. When the
                            // row's cell is non-blank, the cell is used. Otherwise the control
                            // value is used again.
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                // ToHexColor turns the button's BackColor into the colour text
                                // passed to the style builders.
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                            {
                                // With checkBox5 checked, the cell holds a level number that
                                // getColorFromLevelNumber turns into a colour. Without it, the
                                // cell text is used as the colour string as is.
                                if (checkBox5.Checked)
                                {
                                    // checkBox5 is a separate box from checkBox5DMS; it changes
                                    // only how the normal icon colour cell is read, and the
                                    // highlight colours always take their cell text as is.
                                    NormalIconColord = this.getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                }
                                else
                                {
                                    // The cell text becomes the colour unchanged, without trimming
                                    // or any check of its form.
                                    NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                }

                            }
                            else
                            {
                                // A blank cell gets the button colour, the same value as the "无"
                                // case.
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }






                            //图标尺寸是否为无
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                // The control's Value is turned into text with ToString, which
                                // uses the current culture's number format.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                            {
                                // This writes the cell to the debug output for every row that has
                                // a non-blank icon-scale cell, without stopping the loop.
                                System.Diagnostics.Debug.WriteLine(dataGridView1[NormalIconScal, i].Value.ToString());
                                // checkBox6 switches icon scale to proportional mode, where the
                                // cell has to hold a number; outside it the cell is copied as the
                                // scale text.
                                if (checkBox6.Checked)
                                {
                                    // Proportional scale is base + cell / numericUpDown8 *
                                    // numericUpDown6. With base 1, cell 50, numericUpDown8 100 and
                                    // numericUpDown6 2, the result is 1 + 50/100*2 = 2.
                                    // decimal.Parse throws on non-numeric cells, and a zero in
                                    // numericUpDown8 throws DivideByZeroException.
                                    NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / this.numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    // The cell text is used as the scale without trimming or
                                    // parsing.
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                }

                            }
                            else if (checkBox6.Checked)
                            {
                                // In proportional mode a blank cell gives scale 0.0, so that point
                                // is drawn with no visible icon instead of the default size.
                                NormalIconScald = "0.0";
                            }
                            else
                            {
                                // Outside proportional mode a blank cell falls back to the control
                                // value instead of 0.0.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }






                            //图标图片链接是否为无
                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // The style refers only to the file name, while pics collects each
                                // full source path once so that the image can be bundled
                                // alongside.
                                NormalIconHrefd = System.IO.Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                // The Contains check keeps pics free of duplicates when many rows
                                // share one icon.
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    // pics is not cleared in this method, so it also keeps paths
                                    // added by any earlier run.
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                // GetFileName keeps only the last path segment, so icons with the
                                // same file name in two different folders give the same href.
                                NormalIconHrefd = System.IO.Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                // A blank cell falls back to the button image. Its Tag has to hold
                                // the icon path; a missing BackgroundImage or Tag makes the
                                // property access or ToString throw.
                                NormalIconHrefd = System.IO.Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }






                            //标签颜色是否为无
                            if (NormalLabelColorcomboBox1.Text == "无")
                            {
                                // Label colour has no level lookup; non-blank cell text is used as
                                // the colour directly.
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }






                            //标签尺寸是否为无
                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                // Label scale never reads a number from the cell. In proportional
                                // mode the cell only decides between the control value (non-blank)
                                // and 0.0 (blank).
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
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
                                // With proportional mode off, the label scale column is never
                                // read.
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }






                            //图标颜色是否为无
                            if (HighlightIconColorcomboBox9.Text == "无")
                            {
                                // The highlight attributes feed only the "号塔高亮" style, yet they
                                // are worked out for every row in every mode.
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                            {
                                // Non-blank cell text becomes the highlight icon colour without
                                // conversion.
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }







                            //    图标尺寸是否为无
                            if (HighlightIconScalecomboBox8.Text == "无")
                            {
                                // The "无" case and a blank cell both end with HiglightIconScal's
                                // value.
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                            {
                                // Highlight icon scale takes the cell text directly: no
                                // proportional formula and no 0.0 for blank cells.
                                HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }






                            //图标链接是否是无
                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                // The highlight icon's full path is added to pics in the same way
                                // as the normal icon's.
                                HighlightIconHrefd = System.IO.Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                            {
                                // The style gets only the file name of the highlight icon cell,
                                // while pics keeps the full cell text.
                                HighlightIconHrefd = System.IO.Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                HighlightIconHrefd = System.IO.Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }






                            //    标签颜色是否为无
                            if (HighlightLabelColorcomboBox11.Text == "无")
                            {
                                // Highlight label colour follows the plain fallback, with no level
                                // lookup.
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);

                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();

                            }
                            else
                            {

                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }




                            //标签尺寸是否为无
                            if (HighlightLabelScalecomboBox10.Text == "无")
                            {
                                // HiglightLabelScal's value serves both the "无" case and blank
                                // cells.
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();

                            }
                            else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                            {
                                // Highlight label scale copies non-blank cell text as is, unlike
                                // the normal label scale, which never reads a number from its
                                // cell.
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();

                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();

                            }
                            #endregion

                            // Shared mode replaces IconSyle on every row with a single style whose
                            // id is "ABC". Only the last row's call remains, and all placemarks
                            // point at that id.
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode == true)
                                {
                                    // Shared mode builds its style from the form controls alone;
                                    // the per-row values worked out above are not passed, and the
                                    // icons are given as the full Tag paths rather than file
                                    // names.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());

                                }
                                else
                                {
                                    // Without highlight mode the shared style is a single normal
                                    // style under the same id.
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());

                                }
                            }
                            else
                            {
                                // These style steps sit outside the coordinate test, so in grouped
                                // output a row with blank coordinates still adds styles, named
                                // with its own row index and the plackname left from the last row
                                // that was placed.
                                if (isHightlightMode == true)
                                {
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        // Per-row mode appends three styles for each row.
                                        // creatzdyiconfrom builds the "号塔" pair, with normal
                                        // "号塔正常" and highlight "号塔高亮" styles built from the same
                                        // name+index. Those ids must match the yyfg reference set
                                        // above.
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // In XML style mode the cells hold ready-made style
                                        // markup. The Contains test appends each distinct snippet
                                        // once, however many rows repeat it.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            // Contains is a substring test on all style text so
                                            // far, so a snippet that already occurs inside a
                                            // longer appended snippet is not added again.
                                            IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                        }
   
   
                                    }
                                }
                                else
                                {
                                    // One style per row, matching the "号塔正常" reference chosen for
                                    // this mode.
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
   
                                }
                            }
                        }
                    }
                    else
                    {
                        // The category changed, so the pending placemarks are wrapped in a Folder
                        // named after the previous category before temp1 moves on to the new
                        // value.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        temp1 = this.dataGridView1[this.kindtag, i].Value.ToString();
                        // Folders are appended in the order categories appear, so a category that
                        // comes back later gets a second Folder with the same name: values A, A,
                        // B, A give folders A, B, A.
                        pointcolect.Append(kmldata);
                        // Setting kmldata to null is enough to restart it, because C# string
                        // concatenation treats null as an empty string.
                        kmldata = null;
                        // This is the first row of the new category. It goes through the same
                        // placemark and style steps as the same-category branch.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            // The first row of a new category is tested in the same way; if its
                            // coordinates are blank the new folder starts without a placemark for
                            // it.
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != ""
                                && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // From here to the end of this branch the steps repeat the
                                // same-category branch, so a change to one copy has to be made in
                                // the other as well.
                                plackname = creatpointname(i);
                                if (IsShareIconMode == false)
                                {
                                    if (isHightlightMode == true)
                                    {
                                        if (this.checkBoxXmlStyle.Checked == true)
                                        {
                                            yyfg = this.dataGridView1[this.comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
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
                                // kmldata was just set to null, so this starts the new folder's
                                // text. kmldata2 is not reset at a category change and keeps rows
                                // from every category until the final return text replaces it.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;

                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                for (int k = 0; k < pointdescriptionarray.Count; k++)
                                {
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[k]), i].Value.ToString() + "</hr>";
                                }
                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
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

                                if (checkBox5DMS.Checked)
                                {
                                    // DMS coordinates pass through dmf2d before they are written,
                                    // the same converter the distance pass used.
                                    kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + this.dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + this.creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + this.dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (this.PTKcheckBox5.Checked)
                                {
                                    kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + this.PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + this.creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + this.PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (this.RTKcheckBox5.Checked)
                                {
                                    kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + this.RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + this.creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + this.RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // Plain coordinate text is copied untrimmed here as well.
                                    kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + this.creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            // Cleared whether or not the row was placed, as in the other branch.
                            description = "";

                            #region icon属性
                            // As in the other branch, the style steps below run even when the new
                            // row's coordinates were blank.
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                        else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                        {
                            // The level lookup behind checkBox5 applies in this branch too.
                            if(checkBox5.Checked)
                            {
                                NormalIconColord=this.getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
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






                            //图标尺寸是否为无
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                            {
                                System.Diagnostics.Debug.WriteLine(dataGridView1[NormalIconScal, i].Value.ToString());
                                if (checkBox6.Checked)
                                {
                                    // Same proportional formula: base 1.5, cell 20, numericUpDown8
                                    // 40 and numericUpDown6 1 give 1.5 + 20/40*1 = 2.0.
                                    NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / this.numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    // Outside proportional mode the cell text is copied untrimmed
                                    // in this branch.
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                }

                            }
                            else if (checkBox6.Checked)
                            {
                                // A blank cell in proportional mode again yields 0.0.
                                NormalIconScald = "0.0";
                            }
                            else
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }






                            //图标图片链接是否为无
                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // As in the same-category branch, the style refers only to the
                                // file name.
                                NormalIconHrefd = System.IO.Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                // The cell's file name is used, and its full path is added to
                                // pics.
                                NormalIconHrefd = System.IO.Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                NormalIconHrefd = System.IO.Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }






                            //标签颜色是否为无
                            if (NormalLabelColorcomboBox1.Text == "无")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }






                            //标签尺寸是否为无
                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                // Label scale keeps the same rule as the first branch: the cell is
                                // checked only for blankness, and only in proportional mode.
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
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






                            //图标颜色是否为无
                            if (HighlightIconColorcomboBox9.Text == "无")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }







                            //    图标尺寸是否为无
                            if (HighlightIconScalecomboBox8.Text == "无")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }






                            //图标链接是否是无
                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                // The highlight style refers only to the file name, and pics
                                // collects the full path.
                                HighlightIconHrefd = System.IO.Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = System.IO.Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                HighlightIconHrefd = System.IO.Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }






                            //    标签颜色是否为无
                            if (HighlightLabelColorcomboBox11.Text == "无")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);

                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();

                            }
                            else
                            {

                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }




                            //标签尺寸是否为无
                            if (HighlightLabelScalecomboBox10.Text == "无")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();

                            }
                            else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();

                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();

                            }
                            #endregion

                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode == true)
                                {
                                    // Each row in shared mode rewrites IconSyle with the same
                                    // control-based style, so the text after the loop does not
                                    // depend on which row came last.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());

                                }
                                else
                                {
                                    // The non-highlight shared style is a single normal style
                                    // under "ABC", again built from the controls only.
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());

                                }
                            }
                            else
                            {
                                if (isHightlightMode == true)
                                {
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        // Per-row ids join plackname and the row index, so every
                                        // row gets three distinct styles even when names repeat.
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // The snippet test looks at IconSyle as built so far,
                                        // including styles added while earlier categories were
                                        // open.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                        }
   
   
                                    }
                                }
                                else
                                {
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
   
                                }
                            }
                        }
                    }
                }
                // The last category is never followed by a change, so its folder is closed and
                // appended after the loop.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                pointcolect.Append(kmldata);
                // Styles go before all the folders so that every style id is defined ahead of the
                // placemarks that refer to it.
                kmldata2 = IconSyle + pointcolect.ToString();
                // With all rows in one category the result is the styles plus a single Folder
                // named after the category value in row index 1.
                return kmldata2;
                
            }
            else
            {
                // Ungrouped output. Unlike the grouped loop, this one includes the last grid row.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    #region 数据判断及处理
                    // The && order matters. The longitude value is tested for null before ToString
                    // is called on it.
                    if (dataGridView1[LongitudeColumn, i].Value != null
                        && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != ""
                        && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                            // Here the whole row handling, style steps included, sits inside the
                            // coordinate test, so a row with blank coordinates adds neither a
                            // placemark nor a style.
                            plackname = creatpointname(i);
                            if (IsShareIconMode == false)
                            {
                                if (isHightlightMode == true)
                                {
                                    if (this.checkBoxXmlStyle.Checked == true)
                                    {
                                        yyfg = this.dataGridView1[this.comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                    }
                                    else
                                    {
                                        // With plackname "P" on row 3 the reference is "P3号塔".
                                        yyfg = plackname + i.ToString() + "号塔";
                                    }

                                }
                                else
                                {
                                    // The same "号塔正常" reference as in grouped output.
                                    yyfg = plackname + i.ToString() + "号塔正常";
                                }
                            }
                            else
                            {
                                yyfg = "ABC";
                            }

                            // kmldata2 is still built here, but only kmldata and IconSyle are
                            // returned on this path.
                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;

                            // kmldata2 gets only the name fragment on this path; no description or
                            // coordinates are appended to it.
                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                            // Rows follow list order: with checked fields Height and Type the
                            // table gets two rows, each header beside the row's value.
                            for (int k = 0; k < pointdescriptionarray.Count; k++)
                            {
                                // Each description field becomes one table row of header and
                                // value.
                                description = description + "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[k]), i].Value.ToString() + "</td></tr>";
                            }
                            // The field rows are wrapped in a bordered table, and any HTML from
                            // Excel2Html follows after it.
                            description = "<table border=\"1\">" + description + "</table>";
                            for (int k = 0; k < htmltablelist.Count; k++)
                            {
                                description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
                            }

                            // On this path only a newline is appended, and no advertisement text.
                            if (isreg == false)
                            {
                                description = description + Environment.NewLine;
                            }
                            else
                            {
                                // Registration and checkBox1 only decide whether the trailing
                                // newline is added on this path.
                                if (checkBox1.Checked == false)
                                {
                                    description = description + Environment.NewLine;
                                }

                            }
                            if (checkBox5DMS.Checked)
                            {
                                //添加距离计算代码20180108
                                if (i < dataGridView1.RowCount - 1 &&
                                Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                                Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    // The converter and the validity test are the same as in the
                                    // distance pass, so the segments listed here are the ones that
                                    // made up starttoenddistance.
                                    linedistance = this.GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    // distanceList gets one entry per point that has a following
                                    // point, so the last entry is always the segment that starts
                                    // at this point.
                                    distanceList.Add(linedistance);
                                    // The sum skips the last entry, so fulldistance is the path
                                    // length from the first point to this one. With segments 100,
                                    // 200 and 300, the third point has fulldistance 300, and with
                                    // a total of 600 its remaining distance is 600 - 300 = 300.
                                    for (int j = 0; j < distanceList.Count - 1; j++)
                                    {
                                        fulldistance += Convert.ToDouble(distanceList[j]);
                                    }
                                    // With two points a segment of 50 apart, the first shows next
                                    // 50, start 0 and end 50 - 0 = 50; the second has no usable
                                    // following row and gets no distance lines.
                                    if (distance_checkBox.Checked)
                                    {
                                        // The distance lines are put in front of the description
                                        // table. The last point has no next row, so it gets no
                                        // distance lines.
                                        description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + ((starttoenddistance - fulldistance).ToString()) + "米" + description;
                                    }
                                    // fulldistance is a field and is rebuilt from the list for
                                    // every point, so it must go back to zero here.
                                    fulldistance = 0;
                                }
                                // The placemark is appended whether or not a segment was measured;
                                // only the description text differs.
                                kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + this.dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else if (this.PTKcheckBox5.Checked)
                            {
                                //添加距离计算代码20180108
                                if (i < dataGridView1.RowCount - 1 &&
                                Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                                Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    // The PTK form of the segment step: the converted cells feed
                                    // GetDistance, and the result goes into distanceList.
                                    linedistance = this.GetDistance(Convert.ToDouble(this.PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(this.PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(this.PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(this.PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    distanceList.Add(linedistance);
                                    for (int j = 0; j < distanceList.Count - 1; j++)
                                    {
                                        fulldistance += Convert.ToDouble(distanceList[j]);
                                    }
                                    // distance_checkBox only controls display; the segment is
                                    // listed and summed either way, so the values shown for later
                                    // points do not depend on the box.
                                    if (distance_checkBox.Checked)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + ((starttoenddistance - fulldistance).ToString()) + "米" + description;
                                    }
                                    fulldistance = 0;
                                }
                                // PTKdmf2d converts the coordinates written into the placemark,
                                // longitude first.
                                kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + this.PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else if (this.RTKcheckBox5.Checked)
                            {

                                //添加距离计算代码20180108
                                if (i < dataGridView1.RowCount - 1 &&
                                Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                                Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    linedistance = this.GetDistance(Convert.ToDouble(this.RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    // The RTK segment is added to distanceList in the same way, so
                                    // the running sum keeps the same meaning in every coordinate
                                    // mode.
                                    distanceList.Add(linedistance);
                                    for (int j = 0; j < distanceList.Count - 1; j++)
                                    {
                                        fulldistance += Convert.ToDouble(distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + ((starttoenddistance - fulldistance).ToString()) + "米" + description;
                                    }
                                    fulldistance = 0;
                                }
                                // RTKdmf2d converts the coordinates written into the placemark.
                                kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + this.RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else
                            {
                                //添加距离计算代码20180108
                                if (i < dataGridView1.RowCount - 1 &&
                                Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                                Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    // Decimal mode parses the cells directly for the distance, but
                                    // writes the untrimmed cell text into the coordinates below.
                                    linedistance = this.GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                    distanceList.Add(linedistance);
                                    for (int j = 0; j < distanceList.Count - 1; j++)
                                    {
                                        fulldistance += Convert.ToDouble(distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + ((starttoenddistance - fulldistance).ToString()) + "米" + description;
                                    }
                                    fulldistance = 0;
                                }
                                kmldata = kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                            }

                        // Clears the description field so that the next row starts empty.
                        description = "";

                        #region icon属性
                        // The style attributes below use the same fallbacks as in grouped output.
                        if (NormalIconColorcomboBox7.Text == "无")
                        {
                            NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                        }
                        else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                        {
                            if (checkBox5.Checked)
                            {
                                NormalIconColord = this.getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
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






                        //图标尺寸是否为无
                        if (NormalIconScalcomboBox6.Text == "无")
                        {
                            NormalIconScald = NormalIconScale.Value.ToString();
                        }
                        else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                        {
                            if (checkBox6.Checked)
                            {
                                // decimal.Parse follows the current culture, so a cell such as 2.5
                                // parses only where the period is the decimal separator; blank
                                // cells never reach it because of the test above.
                                NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / this.numericUpDown8.Value * numericUpDown6.Value).ToString();
                            }
                            else
                            {
                                // The cell scale is trimmed here before use, unlike in the grouped
                                // branches.
                                NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString().Trim();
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






                        //图标图片链接是否为无
                        if (NormalIconHrefcomboBox5.Text == "无")
                        {
                            // pics collects the normal icon path for each placed row, and the
                            // Contains test keeps one copy of each.
                            NormalIconHrefd = System.IO.Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                            }

                        }
                        else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                        {
                            NormalIconHrefd = System.IO.Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                            if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                            {
                                pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                            }
                        }
                        else
                        {
                            NormalIconHrefd = System.IO.Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                            }
                        }






                        //标签颜色是否为无
                        if (NormalLabelColorcomboBox1.Text == "无")
                        {
                            NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                        }
                        else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                        {
                            NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                        }
                        else
                        {
                            NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                        }






                        //标签尺寸是否为无
                        if (NormalLabelScalcomboBox3.Text == "无")
                        {
                            NormalLabelScald = NormalLabelScale.Value.ToString();
                        }
                        else if (checkBox6.Checked)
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







                        //图标颜色是否为无
                        if (HighlightIconColorcomboBox9.Text == "无")
                        {
                            HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                        }
                        else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                        {
                            HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                        }
                        else
                        {
                            HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                        }







                        //    图标尺寸是否为无
                        if (HighlightIconScalecomboBox8.Text == "无")
                        {
                            HighlightIconScaled = HiglightIconScal.Value.ToString();
                        }
                        else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                        {
                            HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                        }
                        else
                        {
                            HighlightIconScaled = HiglightIconScal.Value.ToString();
                        }






                        //图标链接是否是无
                        if (HighlightIconHrefcomboBox4.Text == "无")
                        {
                            HighlightIconHrefd = System.IO.Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                            }

                        }
                        else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                        {
                            HighlightIconHrefd = System.IO.Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                            if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                            {
                                pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                            }
                        }
                        else
                        {
                            HighlightIconHrefd = System.IO.Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                            }
                        }






                        //    标签颜色是否为无
                        if (HighlightLabelColorcomboBox11.Text == "无")
                        {
                            HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);

                        }
                        else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                        {
                            HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();

                        }
                        else
                        {

                            HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                        }




                        //标签尺寸是否为无
                        if (HighlightLabelScalecomboBox10.Text == "无")
                        {
                            HighlightLabelScaled = HiglightLabelScal.Value.ToString();

                        }
                        else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                        {
                            HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();

                        }
                        else
                        {
                            HighlightLabelScaled = HiglightLabelScal.Value.ToString();

                        }
                        #endregion

                        if (ShareIconCheckedBox.Checked)
                        {
                            if (isHightlightMode == true)
                            {
                                // In shared mode the hrefs computed for this row are passed in,
                                // not the button images. The "ABC" style therefore ends up with
                                // the last row's icon file names.
                                IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());

                            }
                            else
                            {
                                // The non-highlight shared style also takes the last placed row's
                                // normal icon file name.
                                IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());

                            }
                        }
                        else
                        {
                            if (isHightlightMode == true)
                            {
                                if (checkBoxXmlStyle.Checked == false)
                                {
                                    // The ids built here match the "号塔" reference chosen for the
                                    // row above.
                                    IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                }
                                else
                                {
                                        // The three tests run in sequence, so the second and third
                                        // see any snippet the first one has just appended.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle +dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }

                                            if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                            {
                                                IconSyle = IconSyle +dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                            }

                                                if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                                {
                                                    IconSyle = IconSyle +dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                                }
                                        
                                        
                                }
                            }
                            else
                            {
                                        // Non-highlight per-row mode writes just the "号塔正常" style
                                        // that the reference names.
                                        IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);

                            }
                        }
                    }
                    #endregion
                }

                // Styles come before placemarks. On this path there is no Folder wrapping.
                return IconSyle + kmldata;
            }
        }

    }
}
