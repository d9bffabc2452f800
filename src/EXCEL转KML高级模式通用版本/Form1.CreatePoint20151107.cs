/*
 * Turns the rows of dataGridView1 into KML placemarks and saves them, with the icon files they
 * use, as a .kmz archive whose path comes from saveFileDialog1. createpoint20151107 first copies
 * the form's combo-box and checked-list choices into Form1 fields and empties the text and list
 * fields left from the previous run. It then walks the rows once to total the route length in
 * starttoenddistance. A second walk builds the placemark text in kmldata, the style text in
 * IconSyle and the icon paths in pics, choosing the style id yyfg before each placemark so that
 * the placemark and its style share one name. With a category column the placemarks are grouped
 * into Folder elements collected in pointcolect; otherwise they stay flat and may carry distance
 * lines. The finished document is written as a .kml, packed with pics into a .kmz beside it, and
 * the .kml is then deleted.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows.Forms;
using System.Text.RegularExpressions; //调用正则表达式库
using System.Data.OleDb;
namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the placemark document from the grid rows and packs it with its icons into a
        /// .kmz. With a category column chosen, consecutive rows that share a category go into one
        /// Folder. With no category column, points are written flat and can carry segment and
        /// cumulative distances.
        /// </summary>
        public void createpoint20151107()
        {
            // Disabled for the length of the run. Every path that leaves early, or finishes, turns
            // it back on.
            button3.Enabled = false;
            // textBox1 and textBox6 must both hold whole numbers. Convert.ToInt32 parses with the
            // current culture and throws FormatException on an empty box, on letters or on a
            // decimal such as "2.5". That happens before any field below is reset, so a failure
            // here leaves the state of the previous run untouched.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);

            // The text box holds a one-based row number. The loops below start at LonLatStartRow -
            // 1, so an entry of 3 makes them start at grid row index 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // "无" means no column was picked. Longitude and latitude are both required, so the run
            // stops here, and the button is turned back on first so the user can retry.
            if (LongitudeColumncomboBox1.Text == "无")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                button3.Enabled = true;
                return;
            }
            // Like the longitude check, this only catches the item whose text is "无". A combo box
            // with nothing selected shows other text, passes the check, and reports SelectedIndex
            // -1, which the grid indexer rejects as soon as the first pass reads a cell.
            if (LatitudeColumncomboBox1.Text == "无")
            {
                // Here the button is turned on before the message is shown, while above it is
                // turned on after. MessageBox.Show does not return until the box is closed, so
                // either order leaves the button usable once the user dismisses the message.
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
            // Each SelectedIndex is used directly as a grid column index later on. The order of
            // items in these combo boxes must therefore match the order of the grid's columns.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            // AltColumn is read only in flat mode, and only when AltcomBox does not show "无". The
            // icon and label indexes below follow the same pattern: each is used as a column only
            // when its own combo box text is not "无". The position of the "无" item itself is
            // therefore never used to read a cell.
            AltColumn = AltcomBox.SelectedIndex;
            // The cells of this column give the normal icon colour. With checkBox5 ticked they are
            // read as level numbers and mapped through getColorFromLevelNumber; otherwise they
            // must already hold colour text.
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            // The cells of this column give the normal icon scale. With checkBox6 ticked they are
            // numbers fed into the proportional formula; otherwise the cell text is copied as the
            // scale.
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            // The cells of this column hold icon file paths. Each non-blank path is added to pics
            // for packing and is referred to in the style by its file name alone.
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;
            // The three highlight values are worked out for every row. They reach IconSyle only
            // when highlight mode is on, shared mode is off and XML styles are not used; shared
            // highlight styles take the form controls instead.
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;

            // Label scale from a column works differently from icon scale. With checkBox6 ticked,
            // only whether the cell is blank matters. With it unticked, the cell is not read at
            // all and the form value is used for every row.
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;

            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;

            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            // kindtag is the category column. It is read only when comboBox1kindtag does not show
            // "无", and that same test is what selects grouped mode further down.
            kindtag = comboBox1kindtag.SelectedIndex;
            // These fields keep their values between runs. They are cleared here so that one
            // export does not carry text, styles or distances into the next.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            // In grouped mode pointcolect receives one closed Folder string for each run of equal
            // categories. Its text is placed after IconSyle in the saved document.
            pointcolect.Clear();
            description = "";
            yyfg = "";
            // kmldata is the placemark buffer in both modes. In grouped mode it holds only the
            // folder that is still open; in flat mode it holds every placemark and finally the
            // whole document.
            kmldata = "";
            kmldata2 = "";
            // IconSyle collects Style text in row order. In the saved document it sits ahead of
            // the placemarks or folders.
            IconSyle = "";
            plackname = "";
            // pics is not emptied here. Icon paths stay in it until a save completes, and
            // DedupStringList removes repeated paths just before packing.
            distanceList.Clear();
            linedistance = 0;
            // starttoenddistance must start at 0 because the first pass only adds to it. The flat
            // pass later subtracts each point's distance from the start to get its distance to the
            // end.
            starttoenddistance = 0;

            // Indexes of the checked columns are stored as strings and turned back into column
            // numbers with Convert.ToInt32 wherever they are used.
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                // The position i of a checked item is used as the grid column number, so each of
                // these list boxes must list the columns in the grid's order. An unchecked list
                // leaves its array empty, and the matching step further down adds nothing.
                if (IconNameColumns.GetItemChecked(i) == true)
                {
                    pointnamearray.Add(i.ToString());

                }
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i) == true)
                {
                    // The loop runs in ascending item order, so the header:value entries appear in
                    // column order, not in the order the boxes were ticked.
                    pointdescriptionarray.Add(i.ToString());

                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i) == true)
                {
                    pointpicturearray.Add(i.ToString());

                }
            }
            // These columns are passed through Excel2Html and appended to each point's
            // description.
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {
                if (checkedListBoxTable.GetItemChecked(i) == true)
                {
                    // These table columns are added after all the header:value entries of a row,
                    // again in ascending column order.
                    htmltablelist.Add(i.ToString());

                }
            }
            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i) == true)
                {
                    targetexcellist.Add(i.ToString());

                }
            }

            // First pass: it only adds up starttoenddistance, the total length of the route. The
            // second pass needs this total to work out the "distance to end" figure for each
            // point.
            distanceList.Clear();
            // Both passes start at LonLatStartRow - 1, which is two below the number typed into
            // textBox6. That number must therefore be at least 2: an entry of 1 gives row index
            // -1, and the grid indexer throws on it.
            linedistance = 0;
            //检查整表的长度
            //评估最大得总距离
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
                // A row takes part only when both of its coordinates are non-blank. Only the
                // longitude cell is checked for null, so a null latitude cell throws here.
                if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                {
                    // The coordinate formats are tried in the order DMS, PTK, RTK, plain decimal.
                    // The first box that is checked decides how the cells are read.
                    if (checkBox5DMS.Checked == true)//DMS
                    {
                        // A segment is counted only when a next row exists and that row has both
                        // coordinates. The last row, and any row followed by a blank one, adds
                        // nothing.
                        if (i < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                        {

                            // GetDistance receives latitude before longitude for both ends.
                            // Placemark coordinates further down are written the other way round,
                            // as longitude,latitude.
                            linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                           Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                           Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                            // starttoenddistance sums every valid segment. For rows A, B, a blank
                            // row, C and D, the total is AB + CD: B has no valid next row, the
                            // blank row fails the outer test, and so the gap between B and C is
                            // never counted.
                            starttoenddistance += linedistance;

                        }

                    }
                    else if (PTKcheckBox5.Checked == true)
                    {
                        // The DMS test above reads the next row through Convert.ToString, which
                        // turns a null cell into "". This test calls ToString on the next cells
                        // directly, so they must be non-null. The && order matters: the i <
                        // RowCount - 1 test runs first, so row i + 1 is never read past the last
                        // row.
                        if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                        {

                            // Each branch reads the same four cells, the latitude and longitude of
                            // rows i and i + 1, and converts them the same way as the placemark
                            // coordinates written later. The total therefore matches the points
                            // that are drawn.
                            linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                           Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                           Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                            starttoenddistance += linedistance;

                        }
                    }
                    else if (RTKcheckBox5.Checked == true)
                    {
                        // Every format uses the same bound and blank tests, so which segments are
                        // counted does not depend on the chosen format, only on which rows hold
                        // coordinates.
                        if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                        {

                            linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                           Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                           Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                            // In this pass linedistance is only scratch space for one segment. The
                            // running total lives in starttoenddistance.
                            starttoenddistance += linedistance;

                        }
                    }
                    else
                    {
                        if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                        {

                            linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()),
                           Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()),
                           Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                            starttoenddistance += linedistance;

                        }
                    }




                }

            }
            // The first pass leaves linedistance holding the last segment, so it is reset before
            // points are written.
            distanceList.Clear();
            linedistance = 0;
            // Grouped mode: every change of value in the category column closes one Folder and
            // opens the next.
            if (comboBox1kindtag.Text != "无")
            {
                // The first folder takes its name from grid row 1 of the category column, not from
                // the configured start row.
                temp1 = dataGridView1[kindtag, 1].Value.ToString();
                // This loop stops at RowCount - 2, one row earlier than the flat loop, so the last
                // grid row is never visited in grouped mode. A grid with fewer than two rows
                // throws already when temp1 is read from row 1 above.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
                {
                    // Same category as the open folder: the point is appended to kmldata. A
                    // different category goes to the else branch, which closes the current folder
                    // first.
                    if (dataGridView1[kindtag, i].Value.ToString() == temp1)
                    {
                        // The category comparison above runs before this null test, so every
                        // visited row needs a non-null category cell. Only a change from the
                        // previous visited row is detected. For example, categories A, A, B, A
                        // give three folders named A, B and A, not two.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            // Only this inner test needs both coordinates. The style step further
                            // down sits outside it, so a row whose longitude cell is blank but not
                            // null writes no placemark, yet still reads its style cells, appends
                            // styles and adds icon paths to pics.
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // plackname is set once per written row and then reused for the
                                // style ids below. yyfg and the style names are therefore built
                                // from the same value.
                                plackname = creatpointname(i);

                                // yyfg becomes the style reference written into the placemark. It
                                // is a per-row id built from the point name and row index, a style
                                // id read from a column, or the single shared id "ABC".
                                if (IsShareIconMode == false)//如果是共享图标模式的话，需要通过创建公共图标来实现。
                                {
                                    // isHightlightMode decides between a pair of styles per row,
                                    // one normal and one highlight, and a single normal style. The
                                    // id chosen here names the pair or the single style to match.
                                    if (isHightlightMode == true)
                                    {
                                        if (checkBoxXmlStyle.Checked == true)
                                        {
                                            // In XML-style mode the id is read from the
                                            // comboBoxPairStyletag column, while the style text is
                                            // taken from the comboBoxPairStyle column further
                                            // down. These are separate combo boxes, so the id in
                                            // one cell and the style text in the other are linked
                                            // only by what the sheet contains.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }
                                        else
                                        {
                                            // The id joins the name and the zero-based grid index
                                            // with no separator. The name "T" at grid row 4 gives
                                            // "T4号塔", which is the same text the pair style at the
                                            // end of this row is built with.
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }

                                    }
                                    else
                                    {
                                        // Without highlight mode the placemark refers to the
                                        // single "号塔正常" style that this row appends to IconSyle
                                        // further down.
                                        yyfg = plackname + i.ToString() + "号塔正常";
                                    }

                                }
                                else
                                {
                                    // The id and the shared style are chosen by different flags:
                                    // IsShareIconMode here, and ShareIconCheckedBox.Checked where
                                    // the "ABC" style is built. The two must agree for the shared
                                    // style to be present in the document.
                                    yyfg = "ABC";//共享模式标识符
                                }








                                // Two copies are built at the same time. kmldata gets pictures
                                // linked for the packed .kmz. kmldata2 gets them through
                                // creatpointinnerpicture.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                // conplacemarkname and condescriptiontxt surround the name. The
                                // picture, description, style id and coordinates are added once
                                // the description below has been built.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;



                                // For a chosen column whose header is "Height" and whose cell is
                                // "30", the entry is "<hr>Height:30</hr>". A cell whose Value is
                                // null throws on ToString.
                                for (int j = 0; j < pointdescriptionarray.Count; j++)
                                {
                                    // Each chosen column adds one "header:value" entry. The column
                                    // header is read through HeaderCell.Value, so a header with no
                                    // value throws.
                                    description += "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";

                                }
                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    // Excel2Html receives the raw cell text. Its result is added
                                    // after all header:value entries, once per checked table
                                    // column.
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());

                                }

                                // The advertisement text is appended unless the tool is registered
                                // and checkBox1 is ticked.
                                if (isreg == false)
                                {
                                    // The advertisement goes after the columns and tables, behind
                                    // a newline. In flat mode, any distance lines are later put in
                                    // front of all of this.
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (checkBox1.Checked == false)
                                    {
                                        description = description + System.Environment.NewLine + advertisement;
                                    }
                                }
                                // The placemark is finished in one expression: picture text,
                                // description, cadatend, the style id, yyyy, then the coordinates
                                // and qjzbsj. Grouped mode writes only longitude,latitude, with no
                                // altitude part.
                                if (checkBox5DMS.Checked == true)//DMS
                                {
                                    // Longitude comes first, then latitude, in the coordinate
                                    // text. dmf2d turns the DMS cell into a decimal value before
                                    // it is written.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (PTKcheckBox5.Checked == true)
                                {
                                    // PTKdmf2d converts longitude and latitude separately. Each
                                    // result is inserted as text, so the coordinate format is
                                    // whatever the converter returns.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (RTKcheckBox5.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // The plain branch copies the cell text unchanged, so a value
                                    // such as " 116.39" keeps its leading space in the coordinate
                                    // text. Only the blank test trims.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            // The description is emptied after each row so the next placemark does
                            // not inherit this row's text.
                            description = "";
                            // The style fields follow one rule. "无" takes the value set on the
                            // form, a non-blank cell takes the cell, and a blank cell falls back
                            // to the form value.
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                // Every style value is worked out again for each row. A combo box
                                // setting therefore affects all rows alike, while a cell value
                                // affects only its own row.
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                // Value.ToString() needs a non-null cell. A null cell throws here,
                                // whereas an empty or all-space string falls through to the form
                                // default.
                                if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked == true)
                                    {
                                        // With checkBox5 ticked, the cell holds a level number,
                                        // and getColorFromLevelNumber maps it to a colour.
                                        // Otherwise the cell must already hold a colour string.
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                    }
                                    else
                                    {
                                        // The cell text is used as the colour exactly as written,
                                        // with no trimming or checking.
                                        NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                    }

                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                                }

                            }
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                // NumericUpDown.Value is a decimal, and its ToString follows the
                                // current culture. For example, 1.5 becomes "1,5" where the comma
                                // is the decimal mark.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        // Scale = base + cell / numericUpDown8 * numericUpDown6.
                                        // For example, base 1.0, cell 50, divisor 100 and factor 2
                                        // give 1.0 + 0.5 * 2 = 2.0. numericUpDown8 must not be 0,
                                        // or the decimal division throws. The cell must parse as a
                                        // decimal.
                                        NormalIconScald = (NormalIconScale.Value + (decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value) * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        // Without checkBox6 the scale cell is copied untrimmed
                                        // here. The flat-mode copy of this step trims it.
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                    }

                                }
                                else
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        // When proportional scaling is on, a row with a blank
                                        // scale cell gets scale 0.0 instead of the base scale.
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }

                                }

                            }
                            if (NormalIconHrefcomboBox5.Text == "无")
                            {

                                // The style refers to the icon by file name only, while pics keeps
                                // the full source path. The archive stores files at its root, so
                                // the file name is what resolves inside the .kmz.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                // pics keeps the full source path so the file can be read for
                                // packing. The Contains test keeps one entry per exact path text,
                                // so "C:\a\t.png" and "c:\a\t.png" count as two.
                                if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    // GetFileName keeps only the last part of the path:
                                    // "D:\icons\tower.png" becomes "tower.png", the name the style
                                    // uses for the icon inside the archive.
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                    if (pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                    }

                                }
                                else
                                {
                                    // A blank cell falls back to the form icon, whose path is kept
                                    // in the Tag of NormalIcon's BackgroundImage. That image and
                                    // its Tag must be set, or the ToString call here throws.
                                    NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                    if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                    {
                                        pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                    }

                                }
                            }

                            if (NormalLabelColorcomboBox1.Text == "无")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    // Label colours from cells are copied raw. checkBox5's
                                    // level-number mapping applies only to the icon colour.
                                    NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                                }

                            }

                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                // With checkBox6 ticked, the cell only decides between the base
                                // label scale and 0.0. Its numeric value is not used.
                                if (checkBox6.Checked == true)
                                {
                                    if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
                                    {
                                        NormalLabelScald = NormalLabelScale.Value.ToString();
                                    }
                                    else
                                    {
                                        // With checkBox6 ticked, a blank label-scale cell sets the
                                        // label scale to "0.0", the same value a blank icon-scale
                                        // cell gets above.
                                        NormalLabelScald = "0.0";
                                    }
                                }
                                else
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }


                            }

                            if (HighlightIconColorcomboBox9.Text == "无")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                                {
                                    // Highlight icon colours come straight from the cell, with no
                                    // level-number mapping even when checkBox5 is ticked.
                                    HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                                }

                            }
                            if (HighlightIconScalecomboBox8.Text == "无")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                                {
                                    // Highlight icon scales are copied raw, with no proportional
                                    // formula even when checkBox6 is ticked.
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }

                            }

                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                // The highlight icon joins pics the same way as the normal icon,
                                // so both image files are packed. If both point at the same path,
                                // Contains keeps one entry.
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    if (pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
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







                            // The highlight label colour and scale complete the ten per-row
                            // values, five normal and five highlight, that the style calls below
                            // take.
                            if (HighlightLabelColorcomboBox11.Text == "无")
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

                            if (HighlightLabelScalecomboBox10.Text == "无")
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
                            // In shared mode IconSyle is replaced, not appended to. After the loop
                            // it holds the single "ABC" style built from the form controls.
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                if (isHightlightMode == true)
                                {
                                    // Shared highlight styles use only form controls. The per-row
                                    // values worked out above play no part in IconSyle here,
                                    // although the icon paths they added stay in pics.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {
                                if (isHightlightMode == true)
                                {

                                    // Three styles are written per row. One is the pair named
                                    // "...号塔", the other two are its normal and highlight
                                    // variants. The pair's name matches the yyfg set above.
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        // The ids contain the grid index i, and each index is
                                        // visited once, so this branch needs no Contains test.
                                        // IconSyle grows by three styles for every row that
                                        // reaches this step.
                                        IconSyle = IconSyle +
                                            creatzdyiconfrom(plackname + i.ToString() + "号塔") +
                                            creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald)
                                            + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled); ;
                                    }
                                    else
                                    {
                                        // In XML-style mode the columns hold ready-made style
                                        // text. The Contains checks keep a style that several rows
                                        // share from being written twice.
                                        if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            // String.Contains("") is true, so an empty style cell
                                            // appends nothing. The test is a substring match: text
                                            // already present inside a longer style block is not
                                            // added again.
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                        }


                                    }
                                }
                                else
                                {
                                    // One style per row, named from the same plackname and i as
                                    // yyfg, so each placemark points at its own style.
                                    IconSyle += creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }


                        }
                    }
                    else
                    {
                        // The category has changed. The folder built so far is closed under the
                        // old name, then temp1 takes the new category.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        // If the first visited row differs from grid row 1, this branch runs on
                        // the first iteration while kmldata is still "", and the document opens
                        // with an empty Folder named after row 1's category. For example, a typed
                        // start row of 5 begins at index 3. If row 3's category is not row 1's,
                        // that empty folder appears first.
                        temp1 = dataGridView1[kindtag, i].Value.ToString();
                        // pointcolect keeps the closed folders in the order the category changes
                        // occur, which is grid order.
                        pointcolect.Append(kmldata);
                        // In C#, concatenating a null string gives the same result as an empty
                        // one. Setting null here therefore starts the next folder empty.
                        kmldata = null;
                        // From here on, the row is handled exactly as in the matching-category
                        // branch above. The two copies must be kept in step whenever either one
                        // changes.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                plackname = creatpointname(i);

                                if (IsShareIconMode == false)//如果是共享图标模式的话，需要通过创建公共图标来实现。
                                {
                                    if (isHightlightMode == true)
                                    {
                                        if (checkBoxXmlStyle.Checked == true)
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
                                    yyfg = "ABC";//共享模式标识符
                                }








                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                // kmldata2 is not reset at a category change, so it keeps growing
                                // across all folders.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;



                                for (int j = 0; j < pointdescriptionarray.Count; j++)
                                {
                                    description += "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";

                                }
                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());

                                }



                                if (isreg == false)
                                {
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (checkBox1.Checked == false)
                                    {
                                        description = description + System.Environment.NewLine + advertisement;
                                    }
                                }
                                if (checkBox5DMS.Checked == true)//DMS
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (PTKcheckBox5.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (RTKcheckBox5.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            description = "";
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked == true)
                                    {
                                        // getColorFromLevelNumber receives the raw cell text. The
                                        // blank test above trims, but the value passed on is not
                                        // trimmed.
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
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {

                                if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        // The formula is the same as in the other branch. For
                                        // example, base 1.0, cell 25, divisor 100 and factor 4
                                        // give 1.0 + 0.25 * 4 = 2.0. decimal.Parse reads the cell
                                        // with the current culture.
                                        NormalIconScald = (NormalIconScale.Value + (decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value) * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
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
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }

                                }

                            }
                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // The style refers to the icon by file name only, and the source
                                // path is added to pics so it is packed at the archive root.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                    if (pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                    }

                                }
                                else
                                {
                                    NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                    if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                    {
                                        pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                    }

                                }
                            }

                            if (NormalLabelColorcomboBox1.Text == "无")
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

                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                if (checkBox6.Checked == true)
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

                            if (HighlightIconColorcomboBox9.Text == "无")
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
                            if (HighlightIconScalecomboBox8.Text == "无")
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


                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                // The highlight icon is referred to by file name, and its source
                                // path is added to pics.
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    if (pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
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







                            if (HighlightLabelColorcomboBox11.Text == "无")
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

                            if (HighlightLabelScalecomboBox10.Text == "无")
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
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                if (isHightlightMode == true)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {
                                if (isHightlightMode == true)
                                {

                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        IconSyle = IconSyle +
                                            creatzdyiconfrom(plackname + i.ToString() + "号塔") +
                                            creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald)
                                            + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled); ;
                                    }
                                    else
                                    {
                                        // The three style cells are read from the columns picked
                                        // in comboBoxPairStyle, comboBoxNormalStyrl and
                                        // comboBoxHightligtStyle. A null cell in any of them
                                        // throws on ToString.
                                        if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                        }


                                    }
                                }
                                else
                                {
                                    IconSyle += creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }

                        }
                    }

                }
                // The loop only closes a folder when the category changes, so the last folder is
                // closed here.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                // If the loop visited no row at all, kmldata is still "" here, and this appends
                // one empty Folder named after row 1's category.
                pointcolect.Append(kmldata);
                // Only *.kml is listed here, unlike the flat-mode filter, which also lists *.kmz.
                saveFileDialog1.Filter = "KML或KMZ文件|*.kml";

                // Cancelling skips the whole block below. Nothing is written, pics keeps this
                // run's icon paths, and the button is turned back on afterwards.
                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // pointcolect is concatenated through its ToString. The style block is placed
                    // ahead of all the folders.
                    kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect + "</Document></kml>";
                    // kmldata2 is overwritten with the same text as kmldata3, since both are built
                    // from IconSyle and pointcolect. The folders in pointcolect were made from
                    // kmldata.
                    kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect + "</Document></kml>";
                    // The document name written above is the chosen file name without its
                    // extension: "D:\out\line.kml" gives "line".
                    string a = saveFileDialog1.FileName;
                    // ".kml" is appended unless the name already ends with exactly that. The
                    // comparison is case-sensitive, so "x.KML" becomes "x.KML.kml".
                    if (Path.GetExtension(a) != ".kml")
                    {
                        a += ".kml";
                    }

                    // File.WriteAllText replaces any file already at this path and writes UTF-8
                    // without a byte order mark.
                    File.WriteAllText(a, kmldata3);
                    // The .kml file goes into the archive together with the icons, then is deleted
                    // once the .kmz is saved.
                    pics.Add(a);
                    // A fresh DotNetZip ZipFile is made for each save, and only the entries of
                    // pics go into it.
                    Ionic.Zip.ZipFile atozip = new Ionic.Zip.ZipFile();//这里是没有底图的

                    // Duplicates are removed before packing. pics can hold the same path more than
                    // once, for example the .kml file added by an earlier run.
                    pics = DedupStringList(pics);
                    // OfType<string> yields only string entries, so any other object in pics is
                    // left out of the archive.
                    var c = pics.OfType<string>();
                    // The empty directory argument places every file at the archive root. Two
                    // icons with the same file name from different folders would collide.
                    atozip.AddFiles(c, "");
                    // Path.ChangeExtension swaps the last extension, so "D:\out\line.kml" becomes
                    // "D:\out\line.kmz", saved next to the .kml. Every path in pics must name a
                    // readable file by this point, since each file's content is packed.
                    atozip.Save(Path.ChangeExtension(a, ".kmz"));
                    // The .kml is deleted only after Save returns, so it is already inside the
                    // archive. For "D:\out\line.kml", the next step unpacks "D:\out\line.kmz" into
                    // the folder "D:\out\line".
                    File.Delete(a);
                    // The new .kmz is also unpacked into a folder named after the file, next to
                    // it.
                    unzip(Path.ChangeExtension(a, ".kmz"), Path.GetDirectoryName(a) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(a));
                    // Cleared so the next export packs only the icons it uses.
                    pics.Clear();


                }
                // Reached whether the dialog was accepted or cancelled.
                button3.Enabled = true;
            }
            else
            {
                // Flat mode: no folders, and distances can be added to each placemark's
                // description.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {


                    // The flat loop runs up to the last grid row. A null longitude skips the row
                    // entirely. Unlike grouped mode, the style step here also sits inside the
                    // blank-coordinate test, so a blank row adds no style and no icon path.
                    if (dataGridView1[LongitudeColumn, i].Value != null)
                    { if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            plackname = creatpointname(i);
                            if (IsShareIconMode == false)//如果是共享图标模式的话，需要通过创建公共图标来实现。
                            {
                                if (isHightlightMode == true)
                                {
                                    if (checkBoxXmlStyle.Checked == true)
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
                                yyfg = "ABC";//共享模式标识符
                            }
                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                            for (int j = 0; j < pointdescriptionarray.Count; j++)
                            {
                                description += "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                            }
                            for (int k = 0; k < htmltablelist.Count; k++)
                            {
                                description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());

                            }
                            if (isreg == false)
                            {
                                description = description + System.Environment.NewLine + advertisement;
                            }
                            else
                            {
                                if (checkBox1.Checked == false)
                                {
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                            }
                            // altText closes the coordinates, Point and Placemark. Without an
                            // altitude column the altitude is 0, and the altitude mode comes from
                            // comboBox2.
                            if (AltcomBox.Text == "无")
                            {
                                // With no altitude column, longitude 116.39 and latitude 39.9 give
                                // the coordinate text "116.39,39.9,0", followed by the
                                // altitudeMode typed or picked in comboBox2.
                                altText = ",0" + "</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode>" + "</Point></Placemark>";
                            }
                            else
                            {
                                // The altitude cell is inserted as written. A null cell throws,
                                // and a blank one leaves "lon,lat," with nothing after the last
                                // comma.
                                altText = "," + dataGridView1[AltColumn, i].Value.ToString() + "</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode>" + "</Point></Placemark>";
                            }





                            // The segment is measured before the placemark is written, so the
                            // distance lines can be put in front of this row's description.
                            if (checkBox5DMS.Checked == true)//DMS
                            {
                                // The segment measured is from this row to the next one. The last
                                // row, or a row followed by a blank one, gets no distance text.
                                if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                {
                                    // This uses the same cells and converter as the first pass, so
                                    // each segment here equals the one this row added to
                                    // starttoenddistance.
                                    linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                  Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                  Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    // distanceList holds one segment per point so far, with this
                                    // point's onward segment last. Summing all but the last gives
                                    // the distance from the start to this point. For example, with
                                    // [100, 200, 150], the distance from the start is 300 and the
                                    // distance to the end is the total minus 300.
                                    distanceList.Add(linedistance);
                                    // With segments 100, 200 and 150 (total 450), the first three
                                    // rows show 0, 100 and 300 from the start and 450, 350 and 150
                                    // to the end. The last row adds no segment and shows no
                                    // distance text. The last "to end" figure equals that row's
                                    // own segment, up to rounding.
                                    for (int a = 0; a < distanceList.Count - 1; a++)
                                    {
                                        fulldistance += (double)distanceList[a];
                                    }

                                    // distanceList and fulldistance are filled whether or not
                                    // distance_checkBox is ticked. The box only decides whether
                                    // the three lines are written.
                                    if (distance_checkBox.Checked == true)
                                    {
                                        // The distance lines go in front of the description
                                        // already built for this row.
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine +
                                            "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine +
                                            "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    // fulldistance is summed again from distanceList on every row,
                                    // so it must return to 0 afterwards.
                                    fulldistance = 0;//距离累加置0

                                }
                                // Flat placemarks end with altText rather than qjzbsj, which adds
                                // the altitude, the altitudeMode and the closing tags.
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;

                            }
                            else if (PTKcheckBox5.Checked == true)
                            {
                                if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                  Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                  Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    distanceList.Add(linedistance);
                                    for (int a = 0; a < distanceList.Count - 1; a++)
                                    {
                                        fulldistance += (double)distanceList[a];
                                    }

                                    if (distance_checkBox.Checked == true)
                                    {
                                        // The last "米" is followed directly by the earlier
                                        // description, with no line break, so the first column
                                        // entry starts on the same line as the distance to the
                                        // end.
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine +
                                            "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine +
                                            "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0;//距离累加置0

                                }
                                // The PTK and RTK branches repeat the DMS steps with their own
                                // converters. Any change to the distance text must be made in all
                                // four branches.
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;

                            }
                            else if (RTKcheckBox5.Checked == true)
                            {
                                if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                  Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                  Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    distanceList.Add(linedistance);
                                    for (int a = 0; a < distanceList.Count - 1; a++)
                                    {
                                        fulldistance += (double)distanceList[a];
                                    }

                                    if (distance_checkBox.Checked == true)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine +
                                            "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine +
                                            "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0;//距离累加置0

                                }
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                            }
                            else
                            {
                                if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()),
                                  Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()),
                                  Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                    distanceList.Add(linedistance);
                                    for (int a = 0; a < distanceList.Count - 1; a++)
                                    {
                                        fulldistance += (double)distanceList[a];
                                    }

                                    if (distance_checkBox.Checked == true)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine +
                                            "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine +
                                            "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0;//距离累加置0

                                }
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + ","
                                    + dataGridView1[LatitudeColumn, i].Value.ToString() + altText;
                            }

                            // Cleared after the placemark is written, so distance text and columns
                            // do not carry into the next row.
                            description = "";
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked == true)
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
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        // This is the same scaling formula as above. It carries
                                        // the same rule that numericUpDown8 must not be 0.
                                        NormalIconScald = (NormalIconScale.Value + (decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value) * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString().Trim();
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
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }

                                }

                            }
                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // Icon paths are gathered the same way as in grouped mode, but
                                // only for rows that produced a placemark.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                    if (pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                    }

                                }
                                else
                                {
                                    NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                    if (pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()) == false)
                                    {
                                        pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                    }
                                }
                            }
                            if (NormalLabelColorcomboBox1.Text == "无")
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
                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                if (checkBox6.Checked == true)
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

                            if (HighlightIconColorcomboBox9.Text == "无")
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
                            if (HighlightIconScalecomboBox8.Text == "无")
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

                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()) == false)
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    if (pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()) == false)
                                    {
                                        pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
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







                            if (HighlightLabelColorcomboBox11.Text == "无")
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

                            if (HighlightLabelScalecomboBox10.Text == "无")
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
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                // IconSyle is replaced on each row, so the shared style ends up
                                // with the NormalIconHrefd and HighlightIconHrefd of the last
                                // written row. When the icon columns vary from row to row, the
                                // shared style uses that last row's icons.
                                if (isHightlightMode == true)
                                {
                                    // Unlike grouped mode, the shared style here takes the icon
                                    // file names worked out for this row, not the full Tag paths.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {
                                if (isHightlightMode == true)
                                {

                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        IconSyle = IconSyle +
                                            creatzdyiconfrom(plackname + i.ToString() + "号塔") +
                                            creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald)
                                            + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled); ;
                                    }
                                    else
                                    {
                                        if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                        }


                                    }
                                }
                                else
                                {
                                    IconSyle += creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }

                        }

                    }



                }
                // The filter offers .kml and .kmz. Any name not ending in ".kml" still gets ".kml"
                // appended below.
                saveFileDialog1.Filter = "KML&KMZ文件|*.kml;*.kmz";


                // Cancelling writes nothing. kmldata and IconSyle keep their text in the fields
                // until the next run clears them.
                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // In flat mode the placemarks in kmldata are wrapped directly, with no Folder
                    // elements.
                    kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";
                    string a = saveFileDialog1.FileName;
                    if (Path.GetExtension(a) != ".kml")
                    {
                        a += ".kml";
                    }

                    // kmldata now holds the whole document, no longer just the placemarks.
                    File.WriteAllText(a, kmldata);
                    // The .kml path joins pics only for this archive, and pics is cleared at the
                    // end of the block.
                    pics.Add(a);
                    Ionic.Zip.ZipFile atozip = new Ionic.Zip.ZipFile();//这里是没有底图的
                    pics = DedupStringList(pics);
                    var c = pics.OfType<string>();
                    atozip.AddFiles(c, "");
                    atozip.Save(Path.ChangeExtension(a, ".kmz"));
                    // Flat mode ends after deleting the .kml and clearing pics. The unpacked
                    // folder that grouped mode creates is not made here.
                    File.Delete(a);
                    pics.Clear();

                }
                button3.Enabled = true;
            }



        }

    }
}
