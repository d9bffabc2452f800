/*
 * Builds the KML body for point placemarks from the rows of dataGridView1, using the columns and
 * options picked on the form, and returns the style markup followed by the placemark markup, or
 * null when an early check stops it. It first copies the control settings into instance fields and
 * empties the shared buffers. A first pass then adds up the legs between consecutive points into
 * starttoenddistance. A second pass either groups placemarks into Folder elements by runs of equal
 * values in the category column, or, with no category column, writes one placemark per row with an
 * HTML table description and optional distance lines that depend on that total. For each
 * placemark, the styleUrl id in yyfg and the style entries appended to IconSyle are built from the
 * same name, row index and suffix, and icon source paths are gathered into pics. All output is
 * kept in fields rather than locals, so kmldata, kmldata2, IconSyle and the selection lists can
 * still be read on the instance after the call returns.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        //创建点的样式及数据 20151021
        public string createPointStyleAndData20151021()
        {
            // Returns null when cantuse is set, before any field is reset, so callers must check
            // for null and the previous output fields are left as they were.
            if (cantuse != false)
            {
                // Nothing on the form is changed on this exit, and button3 is not touched here,
                // unlike the two column checks further down.
                System.Windows.Forms.MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
                return null;
            }

              // Convert.ToInt32 throws FormatException if these boxes are not whole numbers, and
              // this happens before the column checks below.
              TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
                // The box holds a 1-based row number. Loops start at LonLatStartRow-1, so an entry
                // of 2 gives LonLatStartRow 1 and a first grid index of 0.
                LonLatStartRow = Convert.ToInt32(this.textBox6.Text)-1;
            // Both coordinate combos are tested by their Text against 未选定 before any index is
            // read. Longitude is checked first, so when neither is set only the longitude message
            // appears.
            if (this.LongitudeColumncomboBox1.Text == "未选定")
            {
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                // The button is re-enabled only on these two early exits, so the user can retry
                // after picking the columns.
                this.button3.Enabled = true;
                // By the time this exit is reached, textBox1 and textBox6 have already been parsed
                // into TablehasLonStart and LonLatStartRow, so those two fields change even though
                // the run stops here. An entry of 1 in textBox6 gives a first grid index of -1,
                // which the grid indexer rejects, so the row number must be at least 2.
                return null;



            }
            // This check is reached only when longitude is set, so its message covers the case
            // where latitude alone is missing.
            if (this.LatitudeColumncomboBox1.Text == "未选定")
            {
                this.button3.Enabled = true;
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return null;
            }

            // SelectedIndex is used directly as a grid column index. This relies on the combo
            // items being listed in the same order as the grid columns.
            this.LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            this.LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            // The style combos are read in the same way. Each stored index is used as a grid
            // column only when the matching combo's Text is not 未选定, and the per-row style steps
            // test that text before they read a cell.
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
            // kindtag is -1 when nothing is picked. It is only used further down, when the combo
            // text is not "未选定".
            this.kindtag = this.comboBox1kindtag.SelectedIndex;
            
            // These buffers are instance fields and are appended to for every row, so they must be
            // emptied first or output from an earlier run would leak into this one.
            this.pointnamearray.Clear();
            this.pointdescriptionarray.Clear();
            this.pointpicturearray.Clear();
            this.targetexcellist.Clear();
            this.htmltablelist.Clear();
            this.pointcolect.Clear();
            this.description = "";
            this.yyfg = "";
            this.kmldata = "";
            this.kmldata2 = "";
            // IconSyle collects style markup across rows in the non-shared modes, so it must start
            // empty. In shared mode it is overwritten on each row, and this reset only shows in
            // the result when no row is written at all.
            this.IconSyle = "";
            // pics is not in this reset list, so icon paths gathered by earlier calls stay in it,
            // and the Contains checks further down skip them.
            this.plackname = "";

            // Each checked list box contributes the positions of its ticked items. A position is
            // later used as a grid column index, which works only while the list items are listed
            // in grid column order.
            for (int r = 0; r < this.IconNameColumns.Items.Count; r++)
            {
                // GetItemChecked is read item by item in ascending order, so each list comes out
                // in item order with no duplicate positions.
                if (this.IconNameColumns.GetItemChecked(r))
                {
                    // Checked positions are stored as strings and turned back into column indexes
                    // with Convert.ToInt32 wherever they are used.
                    this.pointnamearray.Add(r.ToString());
                }
            }
            // pointdescriptionarray sets which fields go into the description text and in what
            // order. That order follows the list items, not the order in which they were ticked.
            for (int r = 0; r < this.IconInnerTextColumns.Items.Count; r++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(r))
                {
                    this.pointdescriptionarray.Add(r.ToString());
                }
            }
            // pointpicturearray is not read again in this method. It stays on the instance after
            // the call.
            for (int r = 0; r < this.IconInnerImageColumns.Items.Count; r++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(r))
                {
                    this.pointpicturearray.Add(r.ToString());
                }
            }
            // Each column in htmltablelist is passed cell by cell to Excel2Html, and the result is
            // appended after the field text in both paths.
            for (int r = 0; r < this.checkedListBoxTable.Items.Count; r++)
            {
                if (checkedListBoxTable.GetItemChecked(r))
                {
                    this.htmltablelist.Add(r.ToString());
                }
            }
            // targetexcellist is rebuilt on every call but is not read again in this method.
            for (int r = 0; r < this.targetexcelname.Items.Count; r++)
            {

                if (this.targetexcelname.GetItemChecked(r))
                {
                    this.targetexcellist.Add(r.ToString());
                }

            }

            // This first pass only adds up the whole route length into starttoenddistance. The
            // pass that builds placemarks needs that total so it can print the distance to the end
            // point.
            this.distanceList.Clear();
            this.starttoenddistance = 0;
            // linedistance holds one leg at a time. It is overwritten for each pair of rows
            // instead of being summed.
            this.linedistance = 0;
            // The range includes the last grid row, but the j < RowCount - 1 guards below make
            // sure that row is never paired with a following row.
            for (int j = this.LonLatStartRow-1; j < this.dataGridView1.RowCount; j++)
            {

                // Only the longitude cell is checked for null. The latitude cell and the cells of
                // the next row are converted to strings without that check.
                if (this.dataGridView1[this.LongitudeColumn, j].Value != null && this.dataGridView1[this.LongitudeColumn, j].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, j].Value.ToString().Trim() != "")
                {//发现有一个字段带空格，就解析不出来，搞得我郁闷了几天！

                    // The coordinate format is chosen by radio buttons in a fixed order:
                    // rB_dmsStyle, then rb_dfmne, then rbDMSLikeDStyle. With none of them checked,
                    // the cells are read as plain decimal numbers. Every later pass uses the same
                    // order, so a row is parsed the same way for its distance as for its
                    // placemark.
                    if (this.rB_dmsStyle.Checked == true)
                    {

                        // Each leg runs from this row to the next one, so the last row has no leg.
                        if (j < this.dataGridView1.RowCount - 1)
                        {
                            // A leg is added only when the next row also has both coordinate
                            // texts. Convert.ToString turns a null cell into an empty string, so a
                            // missing value in the next row just skips the leg. For example, rows
                            // A, B, blank, C give only the leg A-B. B is never measured against C
                            // because B's neighbour is the blank row, and C starts a new leg to
                            // the row after it.
                            if (Convert.ToString(this.dataGridView1[this.LongitudeColumn, j + 1].Value).Trim() != "" && Convert.ToString(this.dataGridView1[this.LatitudeColumn, j + 1].Value).Trim() != "")
                            {
                                // GetDistance takes latitude before longitude for both points. The
                                // KML coordinates further down are written the other way round, as
                                // longitude,latitude.
                                this.linedistance = GetDistance(Convert.ToDouble(dmf2d(this.dataGridView1[this.LatitudeColumn, j].Value.ToString())), Convert.ToDouble(dmf2d(this.dataGridView1[this.LongitudeColumn, j].Value.ToString())), Convert.ToDouble(dmf2d(this.dataGridView1[this.LatitudeColumn, j + 1].Value.ToString())), Convert.ToDouble(dmf2d(this.dataGridView1[this.LongitudeColumn, j + 1].Value.ToString())));
                                // starttoenddistance is set back to zero before this pass and is
                                // only added to here.
                                starttoenddistance = starttoenddistance + this.linedistance;

                            }

                        }
                    }
                    else if (this.rb_dfmne.Checked == true)
                    {
                        if (j < this.dataGridView1.RowCount - 1)
                        {
                            if (Convert.ToString(this.dataGridView1[this.LongitudeColumn, j + 1].Value).Trim() != "" && Convert.ToString(this.dataGridView1[this.LatitudeColumn, j + 1].Value).Trim() != "")
                            {
                                // Same leg sum as above, but each cell is parsed with PTKdmf2d for
                                // the rb_dfmne format.
                                this.linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(this.dataGridView1[this.LatitudeColumn, j].Value.ToString())), Convert.ToDouble(PTKdmf2d(this.dataGridView1[this.LongitudeColumn, j].Value.ToString())), Convert.ToDouble(PTKdmf2d(this.dataGridView1[this.LatitudeColumn, j + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(this.dataGridView1[this.LongitudeColumn, j + 1].Value.ToString())));
                                starttoenddistance = starttoenddistance + this.linedistance;
                            }
                        }
                    }
                    else if (this.rbDMSLikeDStyle.Checked == true)
                    {
                        if (j < this.dataGridView1.RowCount - 1)
                        {
                            if (Convert.ToString(this.dataGridView1[this.LongitudeColumn, j + 1].Value).Trim() != "" && Convert.ToString(this.dataGridView1[this.LatitudeColumn, j + 1].Value).Trim() != "")
                            {
                                // Same leg sum, with cells parsed by RTKdmf2d for the
                                // rbDMSLikeDStyle format.
                                this.linedistance = GetDistance(Convert.ToDouble(this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, j].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, j].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, j + 1].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, j + 1].Value.ToString())));
                                starttoenddistance = starttoenddistance + this.linedistance;
                            }
                        }
                    }
                    else
                    {
                        if (j < this.dataGridView1.RowCount - 1)
                        {
                            if (Convert.ToString(this.dataGridView1[this.LongitudeColumn, j + 1].Value).Trim() != "" && Convert.ToString(this.dataGridView1[this.LatitudeColumn, j + 1].Value).Trim() != "")
                            {
                                this.linedistance = GetDistance(Convert.ToDouble(this.dataGridView1[this.LatitudeColumn, j].Value.ToString()), Convert.ToDouble(this.dataGridView1[this.LongitudeColumn, j].Value.ToString()), Convert.ToDouble(this.dataGridView1[this.LatitudeColumn, j + 1].Value.ToString()), Convert.ToDouble(this.dataGridView1[this.LongitudeColumn, j + 1].Value.ToString()));
                                starttoenddistance = starttoenddistance + this.linedistance;

                            }
                        }
                    }
                }
            }
            // The first pass leaves linedistance set to the last leg, so it is zeroed here before
            // any placemark is built.
            this.distanceList.Clear();
            this.linedistance = 0;
            //取得类型列的值
            if (this.comboBox1kindtag.Text != "未选定")
            {

                // The first folder name is taken from the start row of the category column.
                this.temp1 = this.dataGridView1[this.kindtag, this.LonLatStartRow - 1].Value.ToString();

                // In category mode the loop stops one row before the end, so the last grid row
                // never becomes a placemark on this path.
                for (int i = this.LonLatStartRow-1; i < this.dataGridView1.RowCount - 1; i++)
                {
                    // Folders follow runs of equal category values in consecutive rows. Any change
                    // closes the current folder, so a value that comes back later opens a second
                    // folder with the same name.
                    if (this.dataGridView1[this.kindtag, i].Value.ToString() == this.temp1)
                    {
                        // The category cell was already read with ToString just above, so the
                        // category column must have a value on every row from the start row to the
                        // row before the last. A null longitude skips the whole row, including its
                        // style entries.
                        if (this.dataGridView1[this.LongitudeColumn, i].Value != null)
                        {
                            // When this inner test fails, no placemark is written. The description
                            // reset and the style steps after it still run for row i, using the
                            // plackname left over from the last placemark that was written.
                            if (this.dataGridView1[this.LongitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // In category mode placemarks carry no distance text; legs are
                                // only written into descriptions in the path without categories.
                                plackname = this.creatpointname(i);
                                // IsShareIconMode decides which id the placemark refers to. The
                                // style markup is chosen separately further down, by
                                // ShareIconCheckedBox.Checked, so the two settings have to agree
                                // for the ABC reference to find its style.
                                if (this.IsShareIconMode == false)
                                {
                                    if (this.isHightlightMode == true)
                                    {
                                        // The XML-style checkbox only matters in highlight mode.
                                        // Without highlight, the id is always built from the name
                                        // and the row index.
                                        if (this.checkBoxXmlStyle.Checked == false)
                                        {
                                            // yyfg is the styleUrl target. It has to match,
                                            // character for character, the ids built from
                                            // plackname + row index + the same suffix in the style
                                            // step below. Otherwise the placemark points to a
                                            // style that does not exist.
                                            yyfg = plackname + (i).ToString() + "号塔";
                                        }
                                        else
                                        {
                                            // In XML-style mode the style id is read from a cell.
                                            // The style markup itself comes from other columns,
                                            // appended further down.
                                            yyfg = this.dataGridView1[this.comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }

                                    }
                                    else
                                    {
                                        // Without highlight, the styleUrl points straight at the
                                        // normal style, so this row needs no pair entry.
                                        yyfg = plackname + (i).ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // Shared mode uses one style with the id "ABC", which is the
                                    // id passed to cr when IconSyle is built below.
                                    yyfg = "ABC";
                                }
                                // kmldata uses the picture markup for KMZ packaging, and kmldata2
                                // uses creatpointinnerpicture. Both get the same name and
                                // description.
                                this.kmldata = this.kmldata + conplacemarkname + plackname + condescriptiontxt;
                                this.kmldata2 = this.kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                // Each ticked column adds one fragment. For example, with columns
                                // Name and Height ticked and values A and 12, the text becomes
                                // <hr>Name:A</hr><hr>Height:12</hr>. A null header or cell value
                                // throws when ToString is called on it.
                                for (int s = 0; s < this.pointdescriptionarray.Count; s++)
                                {

                                    // Category mode writes each field as header:value wrapped in
                                    // hr tags. The path without categories builds an HTML table
                                    // instead.
                                    this.description = this.description + "<hr>" + this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[s])].HeaderCell.Value.ToString() + ":" + this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[s]), i].Value.ToString() + "</hr>";


                                }
                                // Excel2Html output for every ticked table column comes after all
                                // the header:value fragments, whatever order the two lists were
                                // ticked in.
                                for (int s = 0; s < this.htmltablelist.Count; s++)
                                {

                                    // A null cell in a table column throws at ToString before
                                    // Excel2Html is called.
                                    this.description = this.description + Excel2Html(this.dataGridView1[Convert.ToInt32(this.htmltablelist[s]), i].Value.ToString());

                                }
                                //注册过不出现广告信息了吧！
                                if (this.isreg == false)
                                {
                                    // The advertisement is added when the program is not
                                    // registered, or when it is registered and checkBox1 is left
                                    // unticked.
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (this.checkBox1.Checked == false)
                                    {
                                        description = description + Environment.NewLine + advertisement;
                                    }

                                }

                                if (this.rB_dmsStyle.Checked == true)
                                {
                                    // Coordinates are written as longitude,latitude, the order KML
                                    // expects, with each DMS cell converted by dmf2d.
                                    this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    this.kmldata2 = this.kmldata2 + cadathead + this.creatpointinnerpicture(i) + this.description + cadatend + this.yyfg + yyyy + this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (this.rb_dfmne.Checked == true)
                                {
                                    // Every placemark is assembled from the same sequence of
                                    // pieces: conplacemarkname, name and condescriptiontxt first,
                                    // then cadathead, picture markup, description, cadatend, style
                                    // id, yyyy, coordinates and qjzbsj. The coordinate pair always
                                    // sits between yyyy and qjzbsj.
                                    this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    this.kmldata2 = this.kmldata2 + cadathead + this.creatpointinnerpicture(i) + this.description + cadatend + this.yyfg + yyyy + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (this.rbDMSLikeDStyle.Checked == true)
                                {
                                    this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    this.kmldata2 = this.kmldata2 + cadathead + this.creatpointinnerpicture(i) + this.description + cadatend + this.yyfg + yyyy + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // In decimal mode the cell text is written exactly as ToString
                                    // returns it. Trim is used only in the emptiness tests, so
                                    // spaces inside a cell end up in the coordinates.
                                    this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    this.kmldata2 = this.kmldata2 + cadathead + this.creatpointinnerpicture(i) + this.description + cadatend + this.yyfg + yyyy + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            // description is a field shared across rows and has to be emptied
                            // after each placemark, or the next row would start with this row's
                            // text.
                            this.description = "";
                            if (this.NormalIconColorcomboBox7.Text == "未选定")
                            {
                                // When no colour column is picked, or the cell is empty, the
                                // colour falls back to the button's BackColor turned into hex.
                                NormalIconColord = this.ToHexColor(this.NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                // The cell is read with ToString before Trim, so in this step a
                                // null cell throws instead of falling back to the button colour.
                                // Only empty or whitespace text falls back.
                                if (this.dataGridView1[this.NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    // checkBox5 only affects the normal icon colour. Label and
                                    // highlight colours are always taken as they are typed.
                                    if (checkBox5.Checked == true)
                                    {
                                        // With checkBox5 ticked, the cell holds a level number
                                        // that getColorFromLevelNumber maps to a colour, instead
                                        // of holding a colour string.
                                        NormalIconColord = getColorFromLevelNumber(this.dataGridView1[this.NormalIconColor, i].Value.ToString());
                                    }
                                    else
                                    {
                                        // Without checkBox5 the cell text is used exactly as
                                        // typed, with no trimming or conversion.
                                        NormalIconColord = this.dataGridView1[this.NormalIconColor, i].Value.ToString();
                                    }

                                }
                                else
                                {
                                    NormalIconColord = this.ToHexColor(this.NormalIconColorButton8.BackColor);
                                }
                            }
                            // When no scale column is chosen, every placemark gets the value of
                            // the NormalIconScale control.
                            if (this.NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = this.NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (this.dataGridView1[this.NormalIconScal, i].Value.ToString().Trim() != "")
                                {

                                    if (checkBox6.Checked == true)
                                    {
                                        // Scale = base + value / numericUpDown8 * numericUpDown6.
                                        // For example, base 1, cell 50, numericUpDown8 100 and
                                        // numericUpDown6 2 give 1 + 50/100*2 = 2. decimal.Parse
                                        // throws on text that is not a number, and a zero in
                                        // numericUpDown8 throws DivideByZeroException.
                                        NormalIconScald = (this.NormalIconScale.Value + decimal.Parse(this.dataGridView1[this.NormalIconScal, i].Value.ToString())/ numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        // Without checkBox6 the cell is copied as text, so the
                                        // scale is not checked as a number here. The path without
                                        // categories trims this value; this branch does not.
                                        NormalIconScald = this.dataGridView1[this.NormalIconScal, i].Value.ToString();
                                    }

                                }
                                else
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        // In scaled mode an empty cell gives scale 0.0 instead of
                                        // falling back to the base scale.
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = this.NormalIconScale.Value.ToString();
                                    }
                                    
                                }

                            }
                            if (this.NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // The style href holds only the file name. The full source path
                                // goes into pics so the file can be gathered later, and the
                                // Contains check keeps each path in the list only once.
                                NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                                // pics keeps full paths in the order they are first seen. The
                                // check is plain string equality, so the same file written with
                                // different case or separators is added twice.
                                if (pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());

                                }
                            }
                            else
                            {
                                // An empty cell falls back to the NormalIcon image, the same
                                // source used when no column is picked.
                                if (this.dataGridView1[this.NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    // Path.GetFileName keeps the part after the last separator, so
                                    // C:\icons\a.png gives a.png. Two files with the same name in
                                    // different folders therefore give the same href.
                                    NormalIconHrefd = Path.GetFileName(this.dataGridView1[this.NormalIconHref, i].Value.ToString());
                                    // The duplicate check compares the same raw cell text that
                                    // gets added, so no string is added to pics twice by this
                                    // method.
                                    if (pics.Contains(this.dataGridView1[this.NormalIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(this.dataGridView1[this.NormalIconHref, i].Value.ToString());

                                    }
                                }
                                else
                                {
                                    // The NormalIcon control must have a BackgroundImage whose Tag
                                    // holds a path. That Tag feeds both the href and pics, and a
                                    // missing image or Tag throws here.
                                    NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                                    if (pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                    {
                                        pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());

                                    }
                                }
                            }
                            // Label colour follows the same fallback rule as icon colour but has
                            // no level-number option, so non-empty cell text is always used
                            // directly.
                            if (this.NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = this.ToHexColor(this.NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (this.dataGridView1[this.NormalLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = this.dataGridView1[this.NormalLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = this.ToHexColor(this.NormalLabelColorbutton8.BackColor);
                                }
                            }
                            if (this.NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                // With checkBox6 ticked, the label cell only switches the label on
                                // or off: a non-empty cell gives the base scale, and an empty one
                                // gives 0.0. The cell's number itself is never used.
                                if (checkBox6.Checked == true)
                                {
                                    if (this.dataGridView1[this.NormalLabelScal, i].Value.ToString().Trim() != "")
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
                                    // Without checkBox6 the label scale cell is ignored
                                    // completely, and the NormalLabelScale control decides the
                                    // scale.
                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }


                            }
                            // The highlight values are worked out for every row, but only the
                            // highlight branch of the style step below writes them out.
                            if (this.HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = this.ToHexColor(this.HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightIconColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = this.dataGridView1[this.HighlightIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = this.ToHexColor(this.HiglightIconColorButton.BackColor);
                                }
                            }
                            // Highlight icon scale has no checkBox6 formula. A non-empty cell is
                            // copied as text, and an empty one falls back to HiglightIconScal.
                            if (this.HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = this.HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightIconScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = this.dataGridView1[this.HighlightIconScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                            }
                            // The highlight icon source is handled like the normal one, so its
                            // path also goes into pics even when highlight mode is off.
                            if (this.HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());

                                }
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightIconHref, i].Value.ToString().Trim() != "")
                                {

                                    HighlightIconHrefd = Path.GetFileName(this.dataGridView1[this.HighlightIconHref, i].Value.ToString());
                                    if (pics.Contains(this.dataGridView1[this.HighlightIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(this.dataGridView1[this.HighlightIconHref, i].Value.ToString());

                                    }
                                }
                                else
                                {
                                    HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                    if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false)
                                    {
                                        pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());

                                    }
                                }
                            }
                            if (this.HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = this.ToHexColor(this.HiglightLabelColorbutton.BackColor);
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = this.dataGridView1[this.HighlightLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = this.ToHexColor(this.HiglightLabelColorbutton.BackColor);
                                }
                            }
                            // Highlight label scale takes the cell text as it is, without the
                            // on/off rule that applies to the normal label.
                            if (this.HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = this.HiglightLabelScal.Value.ToString();
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightLabelScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = this.dataGridView1[this.HighlightLabelScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = this.HiglightLabelScal.Value.ToString();
                                }
                            }
                            // Shared mode builds its style from the form's controls alone, so
                            // colour, scale and icon cells picked in the combos do not change the
                            // shared style. Only the placemark text above comes from the row,
                            // although cell icon paths still go into pics.
                            if (this.ShareIconCheckedBox.Checked == true)
                            {
                                if (this.isHightlightMode == true)
                                {
                                    // Shared mode replaces IconSyle on every row instead of
                                    // appending, so the output holds exactly one "ABC" style. The
                                    // icon path passed here is the full Tag path, not the file
                                    // name.
                                    this.IconSyle = this.cr.creatpointarraystyle("ABC", this.ToHexColor(this.NormalIconColorButton8.BackColor), this.NormalIconScale.Value.ToString(), Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString()), this.ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString(), this.ToHexColor(this.HiglightIconColorButton.BackColor), this.HiglightIconScal.Value.ToString(), Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString()), this.ToHexColor(this.HiglightLabelColorbutton.BackColor), this.HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    // Without highlight, the shared style is a single normal style
                                    // under ABC, with no highlight pair.
                                    this.IconSyle = this.cr.creatzdyplacemarkstyle("ABC", this.ToHexColor(this.NormalIconColorButton8.BackColor), this.NormalIconScale.Value.ToString(), Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString()), this.ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString());


                                }
                            }
                            else
                            {
                                // Per-row ids are unique because the row index is part of each id.
                                // With plackname P and row 7, the ids are P7号塔, P7号塔正常 and P7号塔高亮.
                                if (this.isHightlightMode == true)
                                {
                                    if (this.checkBoxXmlStyle.Checked == false)
                                    {
                                        // Highlight mode writes three entries per row: the pair
                                        // from creatzdyiconfrom under the "号塔" id, then the normal
                                        // ("号塔正常") and highlight ("号塔高亮") styles it refers to.
                                        this.IconSyle = this.IconSyle + this.creatzdyiconfrom(this.plackname + (i).ToString() + "号塔") + this.creatzdyplacemarkstyle(this.plackname + (i).ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + this.creatzdyplacemarkstyle(this.plackname + (i).ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // Cells in XML-style mode contain ready-made style markup.
                                        // Substring Contains stops the same block from being added
                                        // twice when rows share a style, but any cell whose text
                                        // already appears somewhere in IconSyle is skipped as
                                        // well.
                                        if (this.IconSyle.Contains(this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            this.IconSyle = this.IconSyle + this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, i].Value.ToString();

                                        }
                                        // Each of the three cells is checked on its own. A row
                                        // whose pair style is new but whose normal style was
                                        // already added contributes only the pair text.
                                        if (this.IconSyle.Contains(this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            this.IconSyle = this.IconSyle + this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();

                                        }
                                        // An empty style cell never adds anything, because every
                                        // string contains the empty string, so Contains returns
                                        // true for it.
                                        if (this.IconSyle.Contains(this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            this.IconSyle = this.IconSyle + this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();

                                        }
                                    }
                                }
                                else
                                {
                                    // Without highlight, each row gets only its "号塔正常" style,
                                    // which matches yyfg at 211.
                                    this.IconSyle = this.IconSyle + this.creatzdyplacemarkstyle(this.plackname + (i).ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);

                                }

                            }
                        }
                    }
                    else
                    {

                        // When the category changes, the rows gathered so far are wrapped in a
                        // Folder named after the previous category. temp1 is updated to the new
                        // value only after that.
                        this.kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(this.temp1) + "</name>" + this.kmldata + "</Folder>";
                        this.temp1 = this.dataGridView1[this.kindtag, i].Value.ToString();
                        // For example, categories A, A, B, A in rows 0 to 3 give three folders: A
                        // with rows 0 and 1, B with row 2, and A with row 3. The last of these is
                        // closed after the loop. Escape turns XML special characters into
                        // entities, so a category A&B is written as A&amp;B.
                        this.pointcolect.Append(this.kmldata);//集合放置菜单文件夹
                        // Setting this to null is enough because in C# concatenating null with a
                        // string gives the string, so the next append starts the new folder from
                        // empty.
                        this.kmldata = null;

                        // The row that changes the category is written in this branch, so it
                        // becomes the first placemark of the new folder, not the last one of the
                        // old folder.
                        if (this.dataGridView1[this.LongitudeColumn, i].Value != null)
                        {
                            if (this.dataGridView1[this.LongitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                plackname = this.creatpointname(i);




                                // The id rules here repeat those of the continuing branch, so the
                                // first row of a folder gets the same styleUrl scheme as the rows
                                // after it.
                                if (this.IsShareIconMode == false)
                                {
                                    if (this.isHightlightMode == true)
                                    {
                                        if (this.checkBoxXmlStyle.Checked == false)
                                        {
                                            yyfg = plackname + (i).ToString() + "号塔";
                                        }
                                        else
                                        {
                                            // This reads the same id column as the continuing
                                            // branch, so folder changes do not affect how XML
                                            // style ids are chosen.
                                            yyfg = this.dataGridView1[this.comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }

                                    }
                                    else
                                    {
                                        yyfg = plackname + (i).ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    yyfg = "ABC";
                                }
                                // From here the category-change branch repeats the per-row work at
                                // 194-531 for the row that opened the new folder.
                                this.kmldata = this.kmldata + conplacemarkname + plackname + condescriptiontxt; ;
                                // kmldata was set to null just before, so this first append gives
                                // the placemark text alone. kmldata2 was not reset and keeps
                                // growing across folders.
                                this.kmldata2 = this.kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                for (int s = 0; s < this.pointdescriptionarray.Count; s++)
                                {

                                    this.description = this.description + "<hr>" + this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[s])].HeaderCell.Value.ToString() + ":" + this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[s]), i].Value.ToString() + "</hr>";


                                }
                                for (int s = 0; s < this.htmltablelist.Count; s++)
                                {
                                    this.description = this.description + Excel2Html(this.dataGridView1[Convert.ToInt32(this.htmltablelist[s]), i].Value.ToString());

                                }
                                //注册过不出现广告信息了吧！
                                if (this.isreg == false)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else
                                {

                                    if (this.checkBox1.Checked == false)
                                    {
                                        description = description + Environment.NewLine + advertisement;
                                    }

                                }

                                // The first row of a folder uses the same format order as the rows
                                // that follow it. A parser changed here but not in the other
                                // branch would make coordinates inside one folder inconsistent.
                                if (this.rB_dmsStyle.Checked == true)
                                {

                                    this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    this.kmldata2 = this.kmldata2 + cadathead + this.creatpointinnerpicture(i) + this.description + cadatend + yyfg + yyyy + this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (this.rb_dfmne.Checked == true)
                                {
                                    this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    this.kmldata2 = this.kmldata2 + cadathead + this.creatpointinnerpicture(i) + this.description + cadatend + this.yyfg + yyyy + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (this.rbDMSLikeDStyle.Checked == true)
                                {
                                    this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    this.kmldata2 = this.kmldata2 + cadathead + this.creatpointinnerpicture(i) + this.description + cadatend + this.yyfg + yyyy + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;

                                }
                                else
                                {
                                    this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    this.kmldata2 = this.kmldata2 + cadathead + this.creatpointinnerpicture(i) + this.description + cadatend + this.yyfg + yyyy + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            this.description = "";
                            // The per-row style step is duplicated in this branch. Any change to a
                            // fallback rule has to be made here, in the continuing branch and in
                            // the path without categories, to keep ids and styles in step.
                            if (this.NormalIconColorcomboBox7.Text == "未选定")
                            {
                                NormalIconColord = this.ToHexColor(this.NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                // Same fallback chain as in the continuing branch: no column
                                // picked, or an empty cell, gives the NormalIconColorButton8
                                // colour.
                                if (this.dataGridView1[this.NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked == true)
                                    {
                                        NormalIconColord = getColorFromLevelNumber(this.dataGridView1[this.NormalIconColor, i].Value.ToString());
                                    }
                                    else
                                    {
                                        NormalIconColord = this.dataGridView1[this.NormalIconColor, i].Value.ToString();
                                    }

                                }
                                else
                                {
                                    NormalIconColord = this.ToHexColor(this.NormalIconColorButton8.BackColor);
                                }
                            }
                            if (this.NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = this.NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (this.dataGridView1[this.NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        // For example, base 1, cell 50, numericUpDown8 at 200 and
                                        // numericUpDown6 at 4 give 1 + 50/200*4 = 2. decimal.Parse
                                        // reads the cell with the current culture, so its decimal
                                        // separator must match the system settings.
                                        NormalIconScald = (this.NormalIconScale.Value + decimal.Parse(this.dataGridView1[this.NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = this.dataGridView1[this.NormalIconScal, i].Value.ToString();
                                    }

                                }
                                else
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = this.NormalIconScale.Value.ToString();
                                    }

                                }

                            }
                            if (this.NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // As in the branches at 328 and 1094, the icon href is the bare
                                // file name.
                                NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                                if (pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());

                                }
                            }
                            else
                            {
                                if (this.dataGridView1[this.NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    // A href taken from a cell keeps only the file name, and its
                                    // full path goes into pics.
                                    NormalIconHrefd = Path.GetFileName(this.dataGridView1[this.NormalIconHref, i].Value.ToString());
                                    if (pics.Contains(this.dataGridView1[this.NormalIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(this.dataGridView1[this.NormalIconHref, i].Value.ToString());

                                    }
                                }
                                else
                                {
                                    NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                                    if (pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                    {
                                        pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());

                                    }
                                }
                            }
                            if (this.NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = this.ToHexColor(this.NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (this.dataGridView1[this.NormalLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = this.dataGridView1[this.NormalLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = this.ToHexColor(this.NormalLabelColorbutton8.BackColor);
                                }
                            }
                            if (this.NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                // The label on/off rule applies to the first row of a folder as
                                // well, so an empty label cell gives scale 0.0 there too.
                                if (checkBox6.Checked == true)
                                {
                                    if (this.dataGridView1[this.NormalLabelScal, i].Value.ToString().Trim() != "")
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
                            if (this.HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = this.ToHexColor(this.HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightIconColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = this.dataGridView1[this.HighlightIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = this.ToHexColor(this.HiglightIconColorButton.BackColor);
                                }
                            }
                            if (this.HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = this.HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightIconScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = this.dataGridView1[this.HighlightIconScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                            }
                            if (this.HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                // The highlight href is the file name, and the full Tag path
                                // goes into pics.
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());

                                }
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightIconHref, i].Value.ToString().Trim() != "")
                                {

                                    HighlightIconHrefd = Path.GetFileName(this.dataGridView1[this.HighlightIconHref, i].Value.ToString());
                                    if (pics.Contains(this.dataGridView1[this.HighlightIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(this.dataGridView1[this.HighlightIconHref, i].Value.ToString());

                                    }
                                }
                                else
                                {
                                    HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                    if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false)
                                    {
                                        pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());

                                    }
                                }
                            }
                            if (this.HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = this.ToHexColor(this.HiglightLabelColorbutton.BackColor);
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = this.dataGridView1[this.HighlightLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = this.ToHexColor(this.HiglightLabelColorbutton.BackColor);
                                }
                            }
                            if (this.HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = this.HiglightLabelScal.Value.ToString();
                            }
                            else
                            {
                                if (this.dataGridView1[this.HighlightLabelScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = this.dataGridView1[this.HighlightLabelScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = this.HiglightLabelScal.Value.ToString();
                                }
                            }
                            // Shared mode rebuilds the same ABC style on every row, and only the
                            // last build stays in IconSyle.
                            if (this.ShareIconCheckedBox.Checked == true)
                            {
                                if (this.isHightlightMode == true)
                                {
                                    // The shared style is built from the button colours, the scale
                                    // controls and the file names of the two icon images' Tag
                                    // paths, so it comes out the same on every row.
                                    this.IconSyle = this.cr.creatpointarraystyle("ABC", this.ToHexColor(this.NormalIconColorButton8.BackColor), this.NormalIconScale.Value.ToString(), Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString()), this.ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString(), this.ToHexColor(this.HiglightIconColorButton.BackColor), this.HiglightIconScal.Value.ToString(), Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString()), this.ToHexColor(this.HiglightLabelColorbutton.BackColor), this.HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    this.IconSyle = this.cr.creatzdyplacemarkstyle("ABC", this.ToHexColor(this.NormalIconColorButton8.BackColor), this.NormalIconScale.Value.ToString(), Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString()), this.ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString());


                                }
                            }
                            else
                            {
                                if (this.isHightlightMode == true)
                                {
                                    if (this.checkBoxXmlStyle.Checked == false)
                                    {
                                        // With three entries per row, N placemarks in this mode
                                        // give 3N style entries, even when several rows have
                                        // identical settings.
                                        this.IconSyle = this.IconSyle + this.creatzdyiconfrom(this.plackname + (i).ToString() + "号塔") + this.creatzdyplacemarkstyle(this.plackname + (i).ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + this.creatzdyplacemarkstyle(this.plackname + (i).ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        if (this.IconSyle.Contains(this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            this.IconSyle = this.IconSyle + this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, i].Value.ToString();

                                        }
                                        if (this.IconSyle.Contains(this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            this.IconSyle = this.IconSyle + this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();

                                        }
                                        // As in the continuing branch, an empty style cell is
                                        // never appended, because Contains of the empty string is
                                        // always true.
                                        if (this.IconSyle.Contains(this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            this.IconSyle = this.IconSyle + this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();

                                        }
                                    }
                                }
                                else
                                {
                                    this.IconSyle = this.IconSyle + this.creatzdyplacemarkstyle(this.plackname + (i).ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);


                                }

                            }
                        }
                    }

                }
                // This closes the last open folder, which the loop never closes because no
                // category change follows it.
                this.kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(this.temp1) + "</name>" + this.kmldata + "</Folder>";
                this.pointcolect.Append(this.kmldata);
                // Category output is all styles first, then every folder. kmldata2 is replaced by
                // this, so the plain-picture placemarks built into it earlier are not returned.
                this.kmldata2 = this.IconSyle + this.pointcolect.ToString();
                // If the loop writes no row, the result is IconSyle plus a single Folder named
                // after the first category, with nothing inside it.
                return kmldata2;
            }

            // Path without categories. It covers every row through the last one, and kmldata2 is
            // filled but not returned.
            for (int i = this.LonLatStartRow-1; i < this.dataGridView1.RowCount; i++)
            {
                // The longitude null test comes first, so a row with a null longitude is skipped
                // before any ToString call on its cells. The latitude cell is converted without
                // that guard.
                if (this.dataGridView1[this.LongitudeColumn, i].Value != null && this.dataGridView1[this.LongitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i].Value.ToString().Trim() != "")
                {
                    // creatpointname gives the placemark name, which is also the prefix of this
                    // row's style ids. If it returns the same name for two rows, the row index
                    // still keeps their ids apart.
                    plackname = this.creatpointname(i);

                    if (this.IsShareIconMode == false)
                    {
                        if (this.isHightlightMode == true)
                        {
                            if (this.checkBoxXmlStyle.Checked == false)
                            {
                                yyfg = plackname + (i).ToString() + "号塔";
                            }
                            else
                            {
                                // In XML-style mode the id cell is used exactly as written, so it
                                // has to match the id inside one of the style blocks appended from
                                // the style columns.
                                yyfg = this.dataGridView1[this.comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                            }

                        }
                        else
                        {
                            yyfg = plackname + (i).ToString() + "号塔正常";
                        }
                    }
                    else
                    {
                        yyfg = "ABC";
                    }
                    // kmldata2 gets the name here, but in this path it receives no description,
                    // coordinates or closing text afterwards.
                    this.kmldata = this.kmldata + conplacemarkname + plackname + condescriptiontxt; ;
                    this.kmldata2 = this.kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                    for (int s = 0; s < this.pointdescriptionarray.Count; s++)
                    {

                        // Fields are written as rows of a bordered HTML table: the header cell in
                        // the first column and the value in the second.
                        this.description = this.description + "<tr><td>" + this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[s])].HeaderCell.Value.ToString() + "</td><td>" + this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[s]), i].Value.ToString() + "</td></tr>";


                    }
                    // The table wrapper is added even when no description column is ticked, so
                    // every placemark here carries at least an empty bordered table.
                    this.description = "<table border=\"1\">" + this.description + "</table>";
                    // Excel2Html output is placed after the closing table tag, outside the
                    // bordered table.
                    for (int s = 0; s < this.htmltablelist.Count; s++)
                    {
                        this.description = this.description + Excel2Html(this.dataGridView1[Convert.ToInt32(this.htmltablelist[s]), i].Value.ToString());

                    }
                    // In this path only a line break is added, never the advertisement.
                    if (this.isreg == false)
                    {
                        description = description + Environment.NewLine;
                    }
                    else
                    {
                        if (this.checkBox1.Checked == false)
                        {
                            description = description + Environment.NewLine;
                        }

                    }
                    // The legs measured here follow the same rule as the first pass, so they add
                    // up to starttoenddistance.
                    if (this.rB_dmsStyle.Checked == true)
                    {
                        // The last row has no next point, so no distance text is written for it.
                        if (i < this.dataGridView1.RowCount - 1)
                        {
                            // The next row's cells go through Convert.ToString, which gives an
                            // empty string for null, so the last point before a gap gets no
                            // distance lines.
                            if (Convert.ToString(this.dataGridView1[this.LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(this.dataGridView1[this.LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                this.linedistance = GetDistance(Convert.ToDouble(dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString())));

                                // distanceList gets this leg, from this row to the next, one entry
                                // per row that has a following point.
                                this.distanceList.Add(this.linedistance);
                                // Adding up every entry except the one just added gives the
                                // distance from the first point to this one. For example, legs 100
                                // and 250 followed by a new leg give 350 at the third point.
                                for (int d = 0; d < this.distanceList.Count - 1; d++)
                                {
                                    this.fulldistance = this.fulldistance + (double)this.distanceList[d];

                                }
                                // With legs of 100, 250 and 150 the total is 500. At the third
                                // point fulldistance is 350, so the text shows 150 to the next
                                // point, 350 from the start and 150 to the end.
                                if (this.distance_checkBox.Checked == true)
                                {
                                    // Distance to the end is the route total from the first pass
                                    // minus the distance from the start. The distance lines are
                                    // put in front of the table.
                                    this.description = "距离下一点" + this.linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + this.fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (this.starttoenddistance - this.fulldistance).ToString() + "米" + description;

                                }
                                // fulldistance is summed again from the list for every row, so it
                                // must be zeroed each time or the sums would pile up.
                                this.fulldistance = 0;
                            }
                        }
                        // The DMS placemark is appended whether or not a leg was measured, so the
                        // last row still gets a placemark, just without distance lines.
                        this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;

                    }
                    else if (this.rb_dfmne.Checked == true)
                    {
                        if (i < this.dataGridView1.RowCount - 1)
                        {
                            if (Convert.ToString(this.dataGridView1[this.LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(this.dataGridView1[this.LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                // Same as the DMS case, with PTKdmf2d parsing both points.
                                this.linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString())));

                                this.distanceList.Add(this.linedistance);
                                for (int d = 0; d < this.distanceList.Count - 1; d++)
                                {
                                    this.fulldistance = this.fulldistance + (double)this.distanceList[d];

                                }
                                if (this.distance_checkBox.Checked == true)
                                {
                                    this.description = "距离下一点" + this.linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + this.fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (this.starttoenddistance - this.fulldistance).ToString() + "米" + description;

                                }
                                this.fulldistance = 0;
                            }
                        }
                        // As in the DMS case, the placemark is written even when the row has no
                        // following point.
                        this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                    }
                    else if (this.rbDMSLikeDStyle.Checked == true)
                    {
                        if (i < this.dataGridView1.RowCount - 1)
                        {
                            if (Convert.ToString(this.dataGridView1[this.LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(this.dataGridView1[this.LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                // Same as the DMS case, with RTKdmf2d parsing both points.
                                this.linedistance = GetDistance(Convert.ToDouble(this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString())));

                                this.distanceList.Add(this.linedistance);
                                for (int d = 0; d < this.distanceList.Count - 1; d++)
                                {
                                    this.fulldistance = this.fulldistance + (double)this.distanceList[d];

                                }
                                if (this.distance_checkBox.Checked == true)
                                {
                                    this.description = "距离下一点" + this.linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + this.fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (this.starttoenddistance - this.fulldistance).ToString() + "米" + description;

                                }
                                this.fulldistance = 0;
                            }
                        }
                        // The coordinates are converted again here for the placemark, separately
                        // from the conversion used for the distance.
                        this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()) + qjzbsj;
                    }
                    else
                    {
                        if (i < this.dataGridView1.RowCount - 1)
                        {
                            if (Convert.ToString(this.dataGridView1[this.LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(this.dataGridView1[this.LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                // Decimal case: the cells are parsed directly, with no DMS
                                // conversion.
                                this.linedistance = GetDistance(Convert.ToDouble(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()), Convert.ToDouble(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()), Convert.ToDouble(this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString()));

                                this.distanceList.Add(this.linedistance);
                                for (int d = 0; d < this.distanceList.Count - 1; d++)
                                {
                                    this.fulldistance = this.fulldistance + (double)this.distanceList[d];

                                }
                                if (this.distance_checkBox.Checked == true)
                                {
                                    this.description = "距离下一点" + this.linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + this.fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (this.starttoenddistance - this.fulldistance).ToString() + "米" + description;

                                }
                                this.fulldistance = 0;
                            }
                        }
                        // Only kmldata is appended in this path. It uses the KMZ picture markup.
                        this.kmldata = this.kmldata + cadathead + this.creatpointinnerpictureforkmz(i) + this.description + cadatend + this.yyfg + yyyy + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + qjzbsj;
                    }
                    this.description = "";
                    //设置正常图标颜色
                    if (this.NormalIconColorcomboBox7.Text == "未选定")
                    {
                        // Same fallback chain as in category mode: no column picked, or an empty
                        // cell, gives the button colour.
                        NormalIconColord = this.ToHexColor(this.NormalIconColorButton8.BackColor);
                    }
                    else
                    {
                        if (this.dataGridView1[this.NormalIconColor, i].Value.ToString().Trim() != "")
                        {
                            if (checkBox5.Checked == true)
                            {
                                // getColorFromLevelNumber gets the untrimmed cell text. Trim is
                                // used only in the emptiness test.
                                NormalIconColord = getColorFromLevelNumber(this.dataGridView1[this.NormalIconColor, i].Value.ToString());
                            }
                            else
                            {
                                NormalIconColord = this.dataGridView1[this.NormalIconColor, i].Value.ToString();
                            }

                        }
                        else
                        {
                            NormalIconColord = this.ToHexColor(this.NormalIconColorButton8.BackColor);
                        }
                    }
                    //设置正常图标比例
                    if (this.NormalIconScalcomboBox6.Text == "未选定")
                    {
                        NormalIconScald = this.NormalIconScale.Value.ToString();
                    }
                    else
                    {
                        if (this.dataGridView1[this.NormalIconScal, i].Value.ToString().Trim() != "")
                        {
                            if (checkBox6.Checked==true)
                            {
                                // Same scale formula as at 304. Here the cell text is not shown in
                                // a message box first.
                                NormalIconScald = (this.NormalIconScale.Value + decimal.Parse(this.dataGridView1[this.NormalIconScal, i].Value.ToString())/numericUpDown8.Value*numericUpDown6.Value).ToString();
                            }
                            else
                            {
                                // This path trims the scale cell before using it, so spaces around
                                // the number do not reach the style.
                                NormalIconScald = this.dataGridView1[this.NormalIconScal, i].Value.ToString().Trim();
                            }
                            
                        }
                        else
                        {
                            if (checkBox6.Checked == true)
                            {
                                // An empty scale cell with checkBox6 ticked gives 0.0 here as
                                // well, not the base value from NormalIconScale.
                                NormalIconScald = "0.0";
                            }
                            else
                            {
                                NormalIconScald = this.NormalIconScale.Value.ToString();
                            }

                        }

                    }
                    if (this.NormalIconHrefcomboBox5.Text == "未选定")
                    {
                        NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                        if (pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()) == false)
                        {
                            pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());

                        }

                    }
                    else
                    {
                        if (this.dataGridView1[this.NormalIconHref, i].Value.ToString().Trim() != "")
                        {
                            NormalIconHrefd = Path.GetFileName(this.dataGridView1[this.NormalIconHref, i].Value.ToString());
                            if (pics.Contains(this.dataGridView1[this.NormalIconHref, i].Value.ToString()) == false)
                            {
                                pics.Add(this.dataGridView1[this.NormalIconHref, i].Value.ToString());

                            }
                        }
                        else
                        {
                            NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                            if (pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()) == false)
                            {
                                pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());

                            }
                        }
                    }

                    if (this.NormalLabelColorcomboBox1.Text == "未选定")
                    {
                        NormalLabelColord = this.ToHexColor(this.NormalLabelColorbutton8.BackColor);
                    }
                    else
                    {
                        if (this.dataGridView1[this.NormalLabelColor, i].Value.ToString().Trim() != "")
                        {
                            NormalLabelColord = this.dataGridView1[this.NormalLabelColor, i].Value.ToString();
                        }
                        else
                        {
                            NormalLabelColord = this.ToHexColor(this.NormalLabelColorbutton8.BackColor);
                        }
                    }
                    if (this.NormalLabelScalcomboBox3.Text == "未选定")
                    {
                        NormalLabelScald = NormalLabelScale.Value.ToString();
                    }
                    else
                    {
                        if (checkBox6.Checked == true)
                        {
                            // A non-empty label cell only switches the label on. Its own text is
                            // never copied into the style.
                            if (this.dataGridView1[this.NormalLabelScal, i].Value.ToString().Trim() != "")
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
                    if (this.HighlightIconColorcomboBox9.Text == "未选定")
                    {
                        HighlightIconColord = this.ToHexColor(this.HiglightIconColorButton.BackColor);
                    }
                    else
                    {
                        if (this.dataGridView1[this.HighlightIconColor, i].Value.ToString().Trim() != "")
                        {
                            HighlightIconColord = this.dataGridView1[this.HighlightIconColor, i].Value.ToString();
                        }
                        else
                        {
                            HighlightIconColord = this.ToHexColor(this.HiglightIconColorButton.BackColor);
                        }
                    }
                    if (this.HighlightIconScalecomboBox8.Text == "未选定")
                    {
                        HighlightIconScaled = this.HiglightIconScal.Value.ToString();
                    }
                    else
                    {
                        if (this.dataGridView1[this.HighlightIconScale, i].Value.ToString().Trim() != "")
                        {
                            HighlightIconScaled = this.dataGridView1[this.HighlightIconScale, i].Value.ToString();
                        }
                        else
                        {
                            HighlightIconScaled = this.HiglightIconScal.Value.ToString();
                        }
                    }
                    if (this.HighlightIconHrefcomboBox4.Text == "未选定")
                    {
                        // A missing HiglightIcon image or Tag throws here, even when highlight
                        // mode is off, because the href is resolved for every row.
                        HighlightIconHrefd = Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString());
                        if (pics.Contains(this.HiglightIcon.BackgroundImage.Tag.ToString()) == false)
                        {
                            pics.Add(this.HiglightIcon.BackgroundImage.Tag.ToString());

                        }
                    }
                    else
                    {
                        
                        // As with the normal icon, a non-empty cell path replaces the HiglightIcon
                        // image for this row only.
                        if (this.dataGridView1[this.HighlightIconHref, i].Value.ToString().Trim() != "" )
                        {
                            
                            HighlightIconHrefd = Path.GetFileName(this.dataGridView1[this.HighlightIconHref, i].Value.ToString());
                            if (pics.Contains(this.dataGridView1[this.HighlightIconHref, i].Value.ToString()) == false)
                            {
                                pics.Add(this.dataGridView1[this.HighlightIconHref, i].Value.ToString());

                            }
                        }
                        else
                        {
                            HighlightIconHrefd = Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString());
                            if (pics.Contains(this.HiglightIcon.BackgroundImage.Tag.ToString()) == false)
                            {
                                pics.Add(this.HiglightIcon.BackgroundImage.Tag.ToString());

                            }
                        }
                        
                    }
                    if (this.HighlightLabelColorcomboBox11.Text == "未选定")
                    {
                        HighlightLabelColord = this.ToHexColor(this.HiglightLabelColorbutton.BackColor);
                    }
                    else
                    {
                        if (this.dataGridView1[this.HighlightLabelColor, i].Value.ToString().Trim() != "")
                        {
                            HighlightLabelColord = this.dataGridView1[this.HighlightLabelColor, i].Value.ToString();
                        }
                        else
                        {
                            HighlightLabelColord = this.ToHexColor(this.HiglightLabelColorbutton.BackColor);
                        }
                    }
                    if (this.HighlightLabelScalecomboBox10.Text == "未选定")
                    {
                        HighlightLabelScaled = this.HiglightLabelScal.Value.ToString();
                    }
                    else
                    {
                        if (this.dataGridView1[this.HighlightLabelScale, i].Value.ToString().Trim() != "")
                        {
                            HighlightLabelScaled = this.dataGridView1[this.HighlightLabelScale, i].Value.ToString();
                        }
                        else
                        {
                            HighlightLabelScaled = this.HiglightLabelScal.Value.ToString();
                        }
                    }

                    if (this.ShareIconCheckedBox.Checked == true)
                    {
                        if (this.isHightlightMode == true)
                        {
                            // Unlike the category path, the shared style here gets the resolved
                            // href file names, not the full Tag paths.
                            this.IconSyle = this.cr.creatpointarraystyle("ABC", this.ToHexColor(this.NormalIconColorButton8.BackColor), this.NormalIconScale.Value.ToString(), NormalIconHrefd, this.ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString(), this.ToHexColor(this.HiglightIconColorButton.BackColor), this.HiglightIconScal.Value.ToString(), HighlightIconHrefd, this.ToHexColor(this.HiglightLabelColorbutton.BackColor), this.HiglightLabelScal.Value.ToString());
                        }
                        else
                        {
                            // The shared ABC style uses this row's NormalIconHrefd. Because
                            // IconSyle is rebuilt on every row, the icon of the last row written
                            // decides the shared icon.
                            this.IconSyle = this.cr.creatzdyplacemarkstyle("ABC", this.ToHexColor(this.NormalIconColorButton8.BackColor), this.NormalIconScale.Value.ToString(), this.NormalIconHrefd, this.ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString());


                        }
                    }
                    else
                    {
                        if (this.isHightlightMode == true)
                        {
                            if (this.checkBoxXmlStyle.Checked == false)
                            {
                                // Ids follow the same row-index scheme as in category mode, and
                                // yyfg for this row was built with the matching suffix above.
                                this.IconSyle = this.IconSyle + this.creatzdyiconfrom(this.plackname + (i).ToString() + "号塔") + this.creatzdyplacemarkstyle(this.plackname + (i).ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + this.creatzdyplacemarkstyle(this.plackname + (i).ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                            }
                            else
                            {
                                if (this.IconSyle.Contains(this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, i].Value.ToString()) == false)
                                {
                                    this.IconSyle = this.IconSyle + this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, i].Value.ToString();

                                }
                                if (this.IconSyle.Contains(this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()) == false)
                                {
                                    this.IconSyle = this.IconSyle + this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();

                                }
                                // An empty cell here is never appended, because every string
                                // contains the empty string.
                                if (this.IconSyle.Contains(this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()) == false)
                                {
                                    this.IconSyle = this.IconSyle + this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();

                                }
                            }
                        }
                        else
                        {
                            // Without highlight, each row's normal style is appended under the
                            // same 号塔正常 id that yyfg was given for this row.
                            this.IconSyle = this.IconSyle + this.creatzdyplacemarkstyle(this.plackname + (i).ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);

                        }

                    }
                }
            }
            // Styles go before the placemarks so that every styleUrl refers to a style already in
            // the document.
            return IconSyle + this.kmldata;

        }
    }
   
}
