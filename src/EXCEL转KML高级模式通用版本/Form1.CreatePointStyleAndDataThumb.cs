/*
 * Builds KML text for a set of point placemarks from the rows of dataGridView1. It takes column
 * choices and default styles from the form's combo boxes, checkboxes, numeric boxes and icon
 * controls. The single method first resets its field buffers, then sums the path length over all
 * rows. It then walks the rows again, and for each row with coordinates it appends a placemark to
 * kmldata and one or more styles to IconSyle. When a category column is chosen, the placemarks are
 * grouped into Folders through pointcolect and the method returns styles plus folders; otherwise
 * it returns styles plus the flat placemark list. Icon file paths met along the way are added to
 * pics once each.
 */
using System;
using System.Data.OleDb;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;
using DXJ.Teresa.GIS;
using ACCESS连接类;
using XmlExplorer;

using System.ServiceModel;


namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1
    {
        /// <summary>
        /// Builds the KML body for every coordinate row in the grid: style definitions come first,
        /// then placemarks. In category mode the placemarks are wrapped in one Folder per category.
        /// Returns null when the feature is blocked or no longitude/latitude column is chosen, so
        /// the caller must handle null. isThumb is passed only to the KMZ picture builder.
        /// </summary>
        public string createPointStyleAndData20151021(bool isThumb)
        {
            // When cantuse is set, the method stops before reading any control, so every field
            // keeps what the last run left in it. Unlike the column checks below, this path does
            // not touch button3.
            if (cantuse) { MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息"); return null; }
            // Convert.ToInt32 throws FormatException for text such as "" or "abc" in either box,
            // so both boxes must hold whole numbers before a run. TablehasLonStart is not read
            // again in this method.
            TablehasLonStart = System.Convert.ToInt32(textBox1.Text);
            // The row number typed in is 1-based and is lowered by one here. The loops then start
            // at LonLatStartRow - 1, so typing 3 starts at grid row 1.
            LonLatStartRow = System.Convert.ToInt32(textBox6.Text) - 1;

            // "无" means no column is chosen. button3 is enabled again so the user can retry after
            // fixing the setting.
            if (LongitudeColumncomboBox1.Text == "无") { MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！"); button3.Enabled = true; return null; }
            // Both column checks run before any buffer is cleared, so a rejected run leaves the
            // earlier output fields and lists as they were.
            if (LatitudeColumncomboBox1.Text == "无") { button3.Enabled = true; MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！"); return null; }
            // SelectedIndex is used directly as the column part of every dataGridView1[column,
            // row] lookup. Each combo's items must therefore list the grid columns in the same
            // order as the grid itself, or the wrong cells are read.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;//经度
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;//纬度
            // Each of these indexes is read from the grid only when its combo does not show "无".
            // With "无" selected the index is still stored, but the matching default control on the
            // form supplies the value instead.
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
            // kindtag is the column whose cell values decide Folder grouping. It is only read in
            // category mode, which is entered when comboBox1kindtag does not show "无".
            kindtag = comboBox1kindtag.SelectedIndex;




            // These lists are fields that outlive a call. Clearing them keeps the checked columns
            // of a previous run from being added a second time by the loops below.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            // Per-run text buffers are emptied first, because they are fields and still hold the
            // previous run's output.
            description = "";//保存描述的临时变量
            yyfg = "";
            kmldata = "";
            kmldata2 = "";
            // IconSyle collects the style text. Outside shared-icon mode each accepted row appends
            // to it, so without this reset the styles of the previous run would be returned again
            // in front of the new ones.
            IconSyle = "";
            plackname = "";



            // The checked column indexes are stored as strings and turned back into ints with
            // Convert.ToInt32 wherever they are used.
            for (int j = 0; j < IconNameColumns.Items.Count; j++) { if (IconNameColumns.GetItemChecked(j)) { pointnamearray.Add(j.ToString()); } }
            // Each loop records the position j of every checked item as a string. Position j is
            // later used as a grid column index, so each check list must list grid columns in grid
            // order. For example, checking the second and fourth items yields "1" and "3".
            for (int j = 0; j < IconInnerTextColumns.Items.Count; j++) { if (IconInnerTextColumns.GetItemChecked(j)) { pointdescriptionarray.Add(j.ToString()); } }
            // pointpicturearray and targetexcellist are filled here but not read again in this
            // method. The picture builders called below receive only the row index and, for the
            // KMZ form, isThumb.
            for (int j = 0; j < IconInnerImageColumns.Items.Count; j++) { if (IconInnerImageColumns.GetItemChecked(j)) { pointpicturearray.Add(j.ToString()); } }
            for (int j = 0; j < checkedListBoxTable.Items.Count; j++) { if (checkedListBoxTable.GetItemChecked(j)) { htmltablelist.Add(j.ToString()); } }
            for (int j = 0; j < targetexcelname.Items.Count; j++) { if (targetexcelname.GetItemChecked(j)) { targetexcellist.Add(j.ToString()); } }

            // The distance state is emptied before each run so that segments from a previous run
            // are not counted again.
            distanceList.Clear();//计算距离的东东
            // linedistance holds the newest segment length. starttoenddistance is the grand total
            // that the first pass produces, in whatever unit GetDistance returns; the placemark
            // text later labels it in metres.
            linedistance = 0.0d;//计算距离的东东
            starttoenddistance = 0.0d;//计算距离的东东
            // First pass over the rows. It sums the lengths of all consecutive segments into
            // starttoenddistance, and this total must exist before the second pass so that each
            // point can show "distance to the end" as total minus distance so far. Only a row with
            // both coordinates, followed by a row with both coordinates, adds a segment; the last
            // row adds none.
            for (int column1 = LonLatStartRow - 1; column1 < dataGridView1.RowCount; column1++) //累计起点到终点的总距离
            {
                // column1 starts at LonLatStartRow - 1, which is two below the typed start row, so
                // a typed 1 gives -1 and the grid indexer throws ArgumentOutOfRangeException. The
                // longitude null test comes first and short-circuits the ToString calls after it.
                // Example: three valid rows A, B and C, with segments A–B of 100 and B–C of 200,
                // give starttoenddistance 300, and row C adds nothing.
                if (dataGridView1[LongitudeColumn, column1].Value != null && dataGridView1[LongitudeColumn, column1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, column1].Value.ToString().Trim() != "")
                {

                    // The coordinate format is picked by checkbox in a fixed order: DMS, then PTK,
                    // then RTK, then plain decimal degrees. Only the first checked box applies.
                    // The same order is repeated in every coordinate and distance block below and
                    // must stay the same in all of them.
                    if (checkBox5DMS.Checked)
                    {
                        // The bound column1 < RowCount - 1 is tested first so that column1 + 1 is
                        // never read past the last grid row. On the last row the whole condition
                        // is false and no segment is added.
                        if (column1 < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, column1 + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, column1 + 1].Value.ToString().Trim() != "")

                        {
                            // GetDistance takes latitude before longitude for both points. The
                            // placemark coordinate text written below uses longitude before
                            // latitude.
                            linedistance = GetDistance(System.Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, column1].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, column1].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, column1 + 1].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, column1 + 1].Value.ToString()))); starttoenddistance += linedistance;
                        }

                    }
                    else if (PTKcheckBox5.Checked)
                    {
                        // Same segment test as the DMS branch. It is reached only when
                        // checkBox5DMS is unchecked and PTKcheckBox5 is checked.
                        if (column1 < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, column1 + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, column1 + 1].Value.ToString().Trim() != "")

                        {
                            linedistance = GetDistance(System.Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, column1].Value.ToString())), System.Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, column1].Value.ToString())), System.Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, column1 + 1].Value.ToString())), System.Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, column1 + 1].Value.ToString()))); starttoenddistance += linedistance;
                        }

                    }
                    else if (RTKcheckBox5.Checked)
                    {
                        // Reached only when neither DMS nor PTK is checked. The RTK converter is
                        // then used for both points of the segment.
                        if (column1 < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, column1 + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, column1 + 1].Value.ToString().Trim() != "")

                        {
                            // This sum must use the same converter as the placemark coordinates
                            // written later in the RTK branches, so that the total matches the
                            // plotted points.
                            linedistance = GetDistance(System.Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, column1].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, column1].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, column1 + 1].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, column1 + 1].Value.ToString()))); starttoenddistance += linedistance;
                        }

                    }
                    else
                    {
                        // Plain decimal-degree branch, taken when none of the three format boxes
                        // is checked.
                        if (column1 < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, column1 + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, column1 + 1].Value.ToString().Trim() != "")
                        {
                            linedistance = GetDistance(System.Convert.ToDouble(dataGridView1[LatitudeColumn, column1].Value.ToString()), System.Convert.ToDouble(dataGridView1[LongitudeColumn, column1].Value.ToString()), System.Convert.ToDouble(dataGridView1[LatitudeColumn, column1 + 1].Value.ToString()), System.Convert.ToDouble(dataGridView1[LongitudeColumn, column1 + 1].Value.ToString())); starttoenddistance += linedistance;
                        }
                    }
                }
            }



            // Emptied again after the total-length pass, so the per-point pass starts from an
            // empty segment list.
            distanceList.Clear();//计算距离的东东
            // fulldistance is not reset here. The plain-mode loop sets it back to zero after each
            // use instead.
            linedistance = 0.0d;//计算距离的东东
            // Category mode. Rows are grouped by the value in the kindtag column, and a new Folder
            // starts whenever that value differs from the previous row's. Grouping is by
            // consecutive runs only: a category that reappears later gets a second folder with the
            // same name. This branch returns early, so distance text is never added to placemarks
            // here.
            if (comboBox1kindtag.Text != "无") //分类存储的算法
            {

                // The first folder's name is taken from grid row 1, not from the first data row.
                temp1 = dataGridView1[kindtag, 1].Value.ToString();
                // This loop stops one row before the end of the grid (RowCount - 1), unlike the
                // plain loop further down, which runs to RowCount.
                for (int j = LonLatStartRow - 1; j < dataGridView1.RowCount - 1; j++)
                {

                    // The comparison is an exact match on the cell text, with no trimming, so "A"
                    // and "A " count as different categories. When row 1's value differs from that
                    // of the first row visited, that row takes the change branch at once. A Folder
                    // with no placemarks, named after row 1's value, is then written first.
                    if (dataGridView1[kindtag, j].Value.ToString() == temp1)
                    {

                        // The null test guards the ToString calls below. The description reset and
                        // style steps further down sit inside this block but outside the
                        // blank-coordinate test, so they also run for a row whose longitude cell
                        // is present but blank, even though no placemark is written for it.
                        if (dataGridView1[LongitudeColumn, j].Value != null)
                        {

                            // Both cells must be non-blank after trimming. A filled longitude with
                            // a blank latitude still skips the placemark for this row.
                            if (dataGridView1[LongitudeColumn, j].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, j].Value.ToString().Trim() != "")
                            {

                                // The name is computed once per row and reused below in the style
                                // ids, so the placemark and its styles carry the same prefix.
                                plackname = creatpointname(j);

                                // yyfg follows IsShareIconMode, while the style text below follows
                                // ShareIconCheckedBox.Checked. The id "ABC" only resolves when
                                // both agree, because the "ABC" style is built only in the
                                // checkbox branch.
                                if (!IsShareIconMode)
                                {
                                    // yyfg is the style id the placemark points to. It must match
                                    // the id of a style built further down for the same row: the
                                    // pair id "号塔", the normal-only id "号塔正常", a style cell from
                                    // the sheet, or the shared "ABC".
                                    if (isHightlightMode) { if (checkBoxXmlStyle.Checked) { yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, j].Value.ToString(); } else { yyfg = plackname + j.ToString() + "号塔"; } }
                                    else { yyfg = plackname + j.ToString() + "号塔正常"; }
                                }
                                else
                                { yyfg = "ABC"; }                              
                                // kmldata and kmldata2 are built side by side and differ only in
                                // their pictures: kmldata uses the KMZ picture markup (thumbnails
                                // allowed) and kmldata2 the plain picture markup.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                // kmldata2 gets the same name head as kmldata. In category mode it
                                // is overwritten just before the return, so only kmldata reaches
                                // the output.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                // Each checked description column adds its header text, a colon
                                // and this row's cell, in check-list order. For example, header
                                // Height and cell 35 give "<hr>Height:35</hr>".
                                for (int j1 = 0; j1 < pointdescriptionarray.Count; j1++)
                                { description = description + "<hr>" + dataGridView1.Columns[System.Convert.ToInt32(pointdescriptionarray[j1])].HeaderCell.Value.ToString() + ":" + dataGridView1[System.Convert.ToInt32(pointdescriptionarray[j1]), j].Value.ToString() + "</hr>"; }
                                // Excel2Html turns the cell text of each checked table column into
                                // HTML, which is appended after the plain description lines.
                                for (int k = 0; k < htmltablelist.Count; k++)
                                { description = description + Excel2Html(dataGridView1[System.Convert.ToInt32(htmltablelist[k]), j].Value.ToString()); }
                                // The advertisement text is added when the copy is not registered,
                                // and also when it is registered but checkBox1 is unchecked.
                                if (!isreg)
                                { description = description + System.Environment.NewLine + advertisement; } else if (!checkBox1.Checked) { description = description + System.Environment.NewLine + advertisement; }


                                // The same DMS, PTK, RTK, plain order as the distance pass decides
                                // how this placemark's coordinate text is converted.
                                if (checkBox5DMS.Checked)
                                {
                                    // The pieces are joined as name head, picture markup,
                                    // description, cadatend, style id, yyyy, "lon,lat" and qjzbsj.
                                    // The style id and the coordinate pair must stay in these
                                    // slots, between the field strings that surround them.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                    // The only difference from the kmldata line is
                                    // creatpointinnerpicture(j) in place of the KMZ builder, and
                                    // isThumb is not passed.
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;//不支持缩略图                                                                                                                                                                                                                                                                                                                              
                                }
                                else if (PTKcheckBox5.Checked)
                                {
                                    // PTKdmf2d is applied to longitude and latitude separately.
                                    // Its result goes into the coordinate text without a further
                                    // numeric parse.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;//不支持缩略图                                                                                                                                                                                                                                                                                                                              
                                }
                                else if (RTKcheckBox5.Checked)
                                {
                                    // RTK form of the same placemark. Longitude is written before
                                    // latitude here, the reverse of the GetDistance argument
                                    // order.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;//不支持缩略图                                                                                                                                                                                                                                                                                                                              
                                }
                                else
                                {
                                    // The cell text goes into the coordinate pair as it stands,
                                    // without trimming or parsing; cells "116.3" and "39.9" give
                                    // "116.3,39.9".
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, j].Value.ToString() + "," + dataGridView1[LatitudeColumn, j].Value.ToString() + qjzbsj;
                                    // Same raw coordinate text as the kmldata line, but with the
                                    // plain picture markup.
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, j].Value.ToString() + "," + dataGridView1[LatitudeColumn, j].Value.ToString() + qjzbsj;//不支持缩略图    
                                }
                            }
                            // description is built per row and has to be emptied here; otherwise
                            // the next placemark would carry this row's text as well.
                            description = "";//用这个保存描述的地方做别的用处，所以用完后要清空

                            // Every style field below follows the same fallback. When the combo is
                            // "无" (no column chosen), the value comes from the default control on
                            // the form. When a column is chosen, a non-blank cell overrides the
                            // default and a blank cell falls back to it.
                            if (NormalIconColorcomboBox7.Text == "无") { NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor); }
                            else if (dataGridView1[NormalIconColor, j].Value.ToString().Trim() != "") { if (checkBox5.Checked) { NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, j].Value.ToString()); } else { NormalIconColord = dataGridView1[NormalIconColor, j].Value.ToString(); } }
                            else { NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor); }
                            ////////////////默认图标缩放比例//////////////
                            if (NormalIconScalcomboBox6.Text == "无") { NormalIconScald = NormalIconScale.Value.ToString(); }
                            else if (dataGridView1[NormalIconScal, j].Value.ToString().Trim() != "")
                            {
                                // With checkBox6 checked, the cell value is treated as a quantity
                                // and scaled onto the default icon size: default + value /
                                // numericUpDown8 * numericUpDown6. For example, default 1, value
                                // 50, divisor 100 and factor 2 give 1 + 0.5 * 2 = 2. The cell must
                                // parse as a decimal, and a divisor of zero throws
                                // DivideByZeroException.
                                if (checkBox6.Checked) { NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, j].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString(); }
                                else { NormalIconScald = dataGridView1[NormalIconScal, j].Value.ToString(); }
                            }
                            else { if (checkBox6.Checked) { NormalIconScald = "0.0"; } else { NormalIconScald = NormalIconScale.Value.ToString(); } }
                            ////////////////默认图标缩放比例//////////////
                            ////////////////默认图标位置//////////////
                            if (NormalIconHrefcomboBox5.Text == "无") { NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString())) { pics.Add(NormalIcon.BackgroundImage.Tag.ToString()); } }
                            else if (dataGridView1[NormalIconHref, j].Value.ToString().Trim() != "") { NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, j].Value.ToString()); if (!pics.Contains(dataGridView1[NormalIconHref, j].Value.ToString())) { pics.Add(dataGridView1[NormalIconHref, j].Value.ToString()); } }
                            else { NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString())) { pics.Add(NormalIcon.BackgroundImage.Tag.ToString()); } }
                            ////////////////默认标签颜色//////////////
                            if (NormalLabelColorcomboBox1.Text == "无") { NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor); }
                            else if (dataGridView1[NormalLabelColor, j].Value.ToString().Trim() != "") { NormalLabelColord = dataGridView1[NormalLabelColor, j].Value.ToString(); }
                            else { NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor); }
                            ////////////////默认标签颜色//////////////
                            ////////////////默认标签缩放比例//////////////
                            if (NormalLabelScalcomboBox3.Text == "无") { NormalLabelScald = NormalLabelScale.Value.ToString(); }
                            else if (checkBox6.Checked) { if (dataGridView1[NormalLabelScal, j].Value.ToString().Trim() != "") { NormalLabelScald = NormalLabelScale.Value.ToString(); } else { NormalLabelScald = "0.0"; } }
                            else { NormalLabelScald = NormalLabelScale.Value.ToString(); }
                            ////////////////默认标签缩放比例//////////////
                            ////////////////高亮图标颜色//////////////
                            if (HighlightIconColorcomboBox9.Text == "无") { HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor); }
                            else if (dataGridView1[HighlightIconColor, j].Value.ToString().Trim() != "") { HighlightIconColord = dataGridView1[HighlightIconColor, j].Value.ToString(); }
                            else { HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor); }
                            ////////////////高亮图标颜色//////////////
                            ////////////////高亮图标缩放比例//////////////
                            if (HighlightIconScalecomboBox8.Text == "无") { HighlightIconScaled = HiglightIconScal.Value.ToString(); }
                            else if (dataGridView1[HighlightIconScale, j].Value.ToString().Trim() != "") { HighlightIconScaled = dataGridView1[HighlightIconScale, j].Value.ToString(); }
                            else { HighlightIconScaled = HiglightIconScal.Value.ToString(); }
                            ////////////////高亮图标缩放比例//////////////
                            ////////////////高亮图标位置//////////////
                            if (HighlightIconHrefcomboBox4.Text == "无") { HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString())) { pics.Add(HiglightIcon.BackgroundImage.Tag.ToString()); } }
                            else if (dataGridView1[HighlightIconHref, j].Value.ToString().Trim() != "") { HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, j].Value.ToString()); if (!pics.Contains(dataGridView1[HighlightIconHref, j].Value.ToString())) { pics.Add(dataGridView1[HighlightIconHref, j].Value.ToString()); } }
                            else { HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString())) { pics.Add(HiglightIcon.BackgroundImage.Tag.ToString()); } }
                            ////////////////高亮图标位置//////////////
                            ////////////////高亮标签颜色//////////////
                            if (HighlightLabelColorcomboBox11.Text == "无") { HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor); }
                            else if (dataGridView1[HighlightLabelColor, j].Value.ToString().Trim() != "") { HighlightLabelColord = dataGridView1[HighlightLabelColor, j].Value.ToString(); }
                            else { HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor); }
                            ////////////////高亮标签颜色//////////////
                            ////////////////高亮标签缩放比例//////////////
                            if (HighlightLabelScalecomboBox10.Text == "无") { HighlightLabelScaled = HiglightLabelScal.Value.ToString(); }
                            else if (dataGridView1[HighlightLabelScale, j].Value.ToString().Trim() != "") { HighlightLabelScaled = dataGridView1[HighlightLabelScale, j].Value.ToString(); }
                            else { HighlightLabelScaled = HiglightLabelScal.Value.ToString(); }
                            ////////////////高亮标签缩放比例//////////////
                            if (ShareIconCheckedBox.Checked)
                            {
                                // In shared-icon mode IconSyle is overwritten, not appended, on
                                // every row, so a single style with id "ABC" built from the form
                                // defaults is what remains. Per-row cell values do not affect it.
                                if (isHightlightMode)
                                { IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString()); }
                                else
                                { IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString()); }
                            }
                            else
                            {
                                // In highlight mode, three style pieces are appended per row. The
                                // piece built by creatzdyiconfrom uses the plain "号塔" id that yyfg
                                // points to. The normal and highlight styles use the same id with
                                // "正常" and "高亮" appended.
                                if (isHightlightMode)
                                {
                                    // The style ids include the row index j, so two rows with the
                                    // same point name still get separate styles.
                                    if (!checkBoxXmlStyle.Checked) { IconSyle = IconSyle + creatzdyiconfrom(plackname + j.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled); }
                                    else
                                    {
                                        // In XML-style mode the cells hold ready-made style text.
                                        // Each piece is appended only if IconSyle does not already
                                        // contain it, so rows that share a style add it once. The
                                        // check is a substring match on everything gathered so
                                        // far.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, j].Value.ToString())) { IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, j].Value.ToString(); }
                                        // String.Contains returns true for an empty string, so a
                                        // blank style cell never adds anything to IconSyle.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, j].Value.ToString())) { IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, j].Value.ToString(); }
                                        // The highlight cell is checked against everything
                                        // gathered so far, including the pair and normal text just
                                        // appended for this row.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, j].Value.ToString())) { IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, j].Value.ToString(); }
                                    }
                                }
                                else
                                { IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald); }
                            }
                        }    //如果是空值那么跳过本次循环，继续它之后的循环
                    }
                    else  //如果不是相同类别
                    {
                        // When the category changes, the points gathered so far are closed into a
                        // Folder named after the previous category and moved into pointcolect.
                        // Only then is temp1 switched to the new category, and kmldata is emptied
                        // so the current row starts the new folder.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";   //将上个kmldata封存起来
                        // temp1 changes only after the old folder has been closed, so the closed
                        // folder keeps the previous category's name.
                        temp1 = dataGridView1[kindtag, j].Value.ToString();
                        // Folders build up in pointcolect in the order in which the category runs
                        // occur in the grid.
                        pointcolect.Append(kmldata);//将kmldata记录到pointcollect里面再清空
                        // C# string concatenation treats null as an empty string, so the next
                        // kmldata + ... starts the new folder with no leftover text.
                        kmldata = null;  //清空kmldata，开始下一批的积累
                        // From here on, the row that caused the change is handled with the same
                        // steps as in the same-category branch. The two copies have to be changed
                        // together to keep both paths alike.
                        if (dataGridView1[LongitudeColumn, j].Value != null)
                        {

                            if (dataGridView1[LongitudeColumn, j].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, j].Value.ToString().Trim() != "")
                            {

                                // As in the other branch, the name is computed here and shared
                                // with the style ids built after it.
                                plackname = creatpointname(j);

                                if (!IsShareIconMode)
                                {
                                    // Same id choice as the same-category branch. With
                                    // checkBoxXmlStyle checked, the id comes straight from the
                                    // style-tag cell, so that cell must name a style present in
                                    // the collected text.
                                    if (isHightlightMode) { if (checkBoxXmlStyle.Checked) { yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, j].Value.ToString(); } else { yyfg = plackname + j.ToString() + "号塔"; } }
                                    else { yyfg = plackname + j.ToString() + "号塔正常"; }
                                }
                                else
                                { yyfg = "ABC"; }

                                // kmldata was set to null just above, so this line begins the new
                                // folder's placemark list with the current row.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                // kmldata2 is not reset at a category change and keeps growing
                                // across folders, but it is replaced before the return.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                // Description lines are built as in the other branch: header,
                                // colon and cell, each wrapped in <hr>.
                                for (int j1 = 0; j1 < pointdescriptionarray.Count; j1++)
                                { description = description + "<hr>" + dataGridView1.Columns[System.Convert.ToInt32(pointdescriptionarray[j1])].HeaderCell.Value.ToString() + ":" + dataGridView1[System.Convert.ToInt32(pointdescriptionarray[j1]), j].Value.ToString() + "</hr>"; }
                                // Table columns are converted by Excel2Html and appended after
                                // those lines.
                                for (int k = 0; k < htmltablelist.Count; k++)
                                { description = description + Excel2Html(dataGridView1[System.Convert.ToInt32(htmltablelist[k]), j].Value.ToString()); }
                                // The advertisement is appended unless the copy is registered and
                                // checkBox1 is checked.
                                if (!isreg)
                                { description = description + System.Environment.NewLine + advertisement; } else if (!checkBox1.Checked) { description = description + System.Environment.NewLine + advertisement; }


                                // Format choice for this row, in the same DMS, PTK, RTK, plain
                                // order used everywhere else.
                                if (checkBox5DMS.Checked)
                                {
                                    // DMS coordinates are converted by dmf2d, longitude first,
                                    // then latitude.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;//不支持缩略图                                                                                                                                                                                                                                                                                                                              
                                }
                                else if (PTKcheckBox5.Checked)
                                {
                                    // PTK coordinates are converted by PTKdmf2d, in the same
                                    // longitude-then-latitude order.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;//不支持缩略图                                                                                                                                                                                                                                                                                                                              
                                }
                                else if (RTKcheckBox5.Checked)
                                {
                                    // RTK coordinates are converted by RTKdmf2d, in the same
                                    // order.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;//不支持缩略图                                                                                                                                                                                                                                                                                                                              
                                }
                                else
                                {
                                    // Plain decimal degrees are copied from the cells unchanged.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, j].Value.ToString() + "," + dataGridView1[LatitudeColumn, j].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(j) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, j].Value.ToString() + "," + dataGridView1[LatitudeColumn, j].Value.ToString() + qjzbsj;//不支持缩略图    
                                }
                            }
                            // Reset for the next row, exactly as in the same-category branch.
                            description = "";//用这个保存描述的地方做别的用处，所以用完后要清空
                            // Icon colour fallback. With checkBox5 checked, a non-blank cell is
                            // passed to getColorFromLevelNumber, so that column holds a level
                            // value; otherwise the cell text itself is used as the colour.
                            if (NormalIconColorcomboBox7.Text == "无") { NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor); }
                            else if (dataGridView1[NormalIconColor, j].Value.ToString().Trim() != "") { if (checkBox5.Checked) { NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, j].Value.ToString()); } else { NormalIconColord = dataGridView1[NormalIconColor, j].Value.ToString(); } }
                            else { NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor); }
                            ////////////////默认图标缩放比例//////////////
                            if (NormalIconScalcomboBox6.Text == "无") { NormalIconScald = NormalIconScale.Value.ToString(); }
                            else if (dataGridView1[NormalIconScal, j].Value.ToString().Trim() != "")
                            {
                                // With checkBox6 checked, a blank scale cell gives "0.0" rather
                                // than the default. The same box makes the label scale "0.0" for a
                                // blank label-scale cell, while a filled one keeps the default
                                // label scale. Example: default 1.5, cell 20, divisor 10 and
                                // factor 0.5 give 1.5 + 2 * 0.5 = 2.5.
                                if (checkBox6.Checked) { NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, j].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString(); }
                                else { NormalIconScald = dataGridView1[NormalIconScal, j].Value.ToString(); }
                            }
                            else { if (checkBox6.Checked) { NormalIconScald = "0.0"; } else { NormalIconScald = NormalIconScale.Value.ToString(); } }
                            ////////////////默认图标缩放比例//////////////
                            ////////////////默认图标位置//////////////
                            if (NormalIconHrefcomboBox5.Text == "无") { NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString())) { pics.Add(NormalIcon.BackgroundImage.Tag.ToString()); } }
                            else if (dataGridView1[NormalIconHref, j].Value.ToString().Trim() != "") { NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, j].Value.ToString()); if (!pics.Contains(dataGridView1[NormalIconHref, j].Value.ToString())) { pics.Add(dataGridView1[NormalIconHref, j].Value.ToString()); } }
                            else { NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString())) { pics.Add(NormalIcon.BackgroundImage.Tag.ToString()); } }
                            ////////////////默认标签颜色//////////////
                            if (NormalLabelColorcomboBox1.Text == "无") { NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor); }
                            else if (dataGridView1[NormalLabelColor, j].Value.ToString().Trim() != "") { NormalLabelColord = dataGridView1[NormalLabelColor, j].Value.ToString(); }
                            else { NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor); }
                            ////////////////默认标签颜色//////////////
                            ////////////////默认标签缩放比例//////////////
                            if (NormalLabelScalcomboBox3.Text == "无") { NormalLabelScald = NormalLabelScale.Value.ToString(); }
                            else if (checkBox6.Checked) { if (dataGridView1[NormalLabelScal, j].Value.ToString().Trim() != "") { NormalLabelScald = NormalLabelScale.Value.ToString(); } else { NormalLabelScald = "0.0"; } }
                            else { NormalLabelScald = NormalLabelScale.Value.ToString(); }
                            ////////////////默认标签缩放比例//////////////
                            ////////////////高亮图标颜色//////////////
                            if (HighlightIconColorcomboBox9.Text == "无") { HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor); }
                            else if (dataGridView1[HighlightIconColor, j].Value.ToString().Trim() != "") { HighlightIconColord = dataGridView1[HighlightIconColor, j].Value.ToString(); }
                            else { HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor); }
                            ////////////////高亮图标颜色//////////////
                            ////////////////高亮图标缩放比例//////////////
                            if (HighlightIconScalecomboBox8.Text == "无") { HighlightIconScaled = HiglightIconScal.Value.ToString(); }
                            else if (dataGridView1[HighlightIconScale, j].Value.ToString().Trim() != "") { HighlightIconScaled = dataGridView1[HighlightIconScale, j].Value.ToString(); }
                            else { HighlightIconScaled = HiglightIconScal.Value.ToString(); }
                            ////////////////高亮图标缩放比例//////////////
                            ////////////////高亮图标位置//////////////
                            if (HighlightIconHrefcomboBox4.Text == "无") { HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString())) { pics.Add(HiglightIcon.BackgroundImage.Tag.ToString()); } }
                            else if (dataGridView1[HighlightIconHref, j].Value.ToString().Trim() != "") { HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, j].Value.ToString()); if (!pics.Contains(dataGridView1[HighlightIconHref, j].Value.ToString())) { pics.Add(dataGridView1[HighlightIconHref, j].Value.ToString()); } }
                            else { HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString())) { pics.Add(HiglightIcon.BackgroundImage.Tag.ToString()); } }
                            ////////////////高亮图标位置//////////////
                            ////////////////高亮标签颜色//////////////
                            if (HighlightLabelColorcomboBox11.Text == "无") { HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor); }
                            else if (dataGridView1[HighlightLabelColor, j].Value.ToString().Trim() != "") { HighlightLabelColord = dataGridView1[HighlightLabelColor, j].Value.ToString(); }
                            else { HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor); }
                            ////////////////高亮标签颜色//////////////
                            ////////////////高亮标签缩放比例//////////////
                            if (HighlightLabelScalecomboBox10.Text == "无") { HighlightLabelScaled = HiglightLabelScal.Value.ToString(); }
                            else if (dataGridView1[HighlightLabelScale, j].Value.ToString().Trim() != "") { HighlightLabelScaled = dataGridView1[HighlightLabelScale, j].Value.ToString(); }
                            else { HighlightLabelScaled = HiglightLabelScal.Value.ToString(); }
                            ////////////////高亮标签缩放比例//////////////
                            if (ShareIconCheckedBox.Checked)
                            {
                                // In shared mode this "ABC" style takes the full image path from
                                // the icon control's Tag, not the file name resolved into
                                // NormalIconHrefd for the per-row styles.
                                if (isHightlightMode)
                                { IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString()); }
                                else
                                { IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString()); }
                            }
                            else
                            {
                                // Per-row styles in the change branch use the same ids as in the
                                // same-category branch, so yyfg for this row finds its style.
                                if (isHightlightMode)
                                {
                                    // The row index j inside the ids keeps styles from different
                                    // folders apart, even when point names repeat across
                                    // categories.
                                    if (!checkBoxXmlStyle.Checked) { IconSyle = IconSyle + creatzdyiconfrom(plackname + j.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled); }
                                    else
                                    {
                                        // XML-style cells are deduplicated across the whole run,
                                        // not per folder, because IconSyle is shared by all
                                        // folders.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, j].Value.ToString())) { IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, j].Value.ToString(); }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, j].Value.ToString())) { IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, j].Value.ToString(); }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, j].Value.ToString())) { IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, j].Value.ToString(); }
                                    }
                                }
                                else
                                { IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald); }
                            }
                        }
                    }
                }
                // The last category never meets a change inside the loop, so its folder is closed
                // here. Without this step the final group would be lost.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>"; //做完循环后将所有 kmldata封存
                // If the loop never met a change, this is the only append, and one Folder named
                // after row 1's category holds every placemark.
                pointcolect.Append(kmldata); //最后一个记录
                // kmldata2 is reused here as the return value: all collected styles first, then
                // every folder. The per-row kmldata2 text built inside the loop is discarded in
                // this mode.
                kmldata2 = IconSyle + pointcolect.ToString();
                // The returned text puts IconSyle before pointcolect, so every style precedes
                // every folder.
                return kmldata2;
            }   //分类算法
            // Plain mode, used when no category column is chosen. Every row that has both
            // coordinates becomes one placemark, and its description fields are laid out as an
            // HTML table.
            for (int j = LonLatStartRow - 1; j < dataGridView1.RowCount; j++)
            {
                // This loop runs up to the last grid row, so unlike category mode the final row
                // can become a placemark.
                if (dataGridView1[LongitudeColumn, j].Value != null && dataGridView1[LongitudeColumn, j].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, j].Value.ToString().Trim() != "")
                {
                    // The name is computed once and reused for this row's style ids.
                    plackname = creatpointname(j);
                    // Style id selection, the same as in the category branches.
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode) { if (checkBoxXmlStyle.Checked) { yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, j].Value.ToString(); } else { yyfg = plackname + j.ToString() + "号塔"; } }
                        else { yyfg = plackname + j.ToString() + "号塔正常"; }
                    }
                    else
                    { yyfg = "ABC"; }
                    // Only kmldata is completed for each row in this mode; kmldata2 receives this
                    // head and nothing more.
                    kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                    kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                    // Each checked description column becomes a two-cell row, header then value;
                    // header Height and cell 35 give "<tr><td>Height</td><td>35</td></tr>".
                    for (int j1 = 0; j1 < pointdescriptionarray.Count; j1++)
                    { description = description + "<tr><td>" + dataGridView1.Columns[System.Convert.ToInt32(pointdescriptionarray[j1])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[System.Convert.ToInt32(pointdescriptionarray[j1]), j].Value.ToString() + "</td></tr>"; }
                    // The table wrap runs even when no description columns are checked, which
                    // gives an empty table.
                    description = "<table border=\"1\">" + description + "</table>";
                    // Excel2Html output is placed after the closing table tag, outside the table.
                    for (int k = 0; k < htmltablelist.Count; k++)
                    { description = description + Excel2Html(dataGridView1[System.Convert.ToInt32(htmltablelist[k]), j].Value.ToString()); }
                    // In plain mode only a line break is added under the same condition; no
                    // advertisement text is appended.
                    if (!isreg)
                    { description = description + System.Environment.NewLine; } else if (!checkBox1.Checked) { description = description + System.Environment.NewLine; }
                    // Unlike category mode, each format branch here also works out the per-point
                    // distances before writing the placemark.
                    if (checkBox5DMS.Checked)
                    {
                        // Same next-row test as the first pass, so a segment is added to
                        // distanceList for this row exactly when the first pass added one to
                        // starttoenddistance.
                        if (j < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, j + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, j + 1].Value.ToString().Trim() != "")
                        {
                            // distanceList holds one segment length per point handled so far,
                            // including the current point's segment to the next row.
                            linedistance = GetDistance(System.Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, j + 1].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, j + 1].Value.ToString()))); distanceList.Add(linedistance);
                            // Distance from the start is the sum of every segment except the
                            // newest one, which is the current point's own segment. For example,
                            // after segments of 100, 200 and 150 m the list holds three entries;
                            // the first two sum to 300 m from the start, 150 m goes to the next
                            // point, and the distance to the end is the total minus 300. The sum
                            // is rebuilt from scratch for each row, so fulldistance must be reset
                            // to zero afterwards.
                            for (int i1 = 0; i1 < distanceList.Count - 1; i1++) { fulldistance += (double)distanceList[i1]; }
                            // The distance lines are put in front of the table, so they appear at
                            // the top of the balloon. A row that has no valid next row gets no
                            // distance text at all.
                            if (distance_checkBox.Checked) { description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description; }
                            // fulldistance is a field shared by the four branches and must be zero
                            // before the next row's sum starts.
                            fulldistance = 0.0d;
                        }
                        // When distance_checkBox is checked, description already holds the
                        // distance lines at this point, so they end up inside the placemark text.
                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                    }
                    else if (PTKcheckBox5.Checked)
                    {
                        // PTK form of the next-row test.
                        if (j < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, j + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, j + 1].Value.ToString().Trim() != "")
                        {
                            // The segment length is added to distanceList before the sum below, so
                            // the Count - 1 bound leaves out this row's own segment.
                            linedistance = GetDistance(System.Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString())), System.Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString())), System.Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, j + 1].Value.ToString())), System.Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, j + 1].Value.ToString()))); distanceList.Add(linedistance);
                            // On the first row with a valid next row the list holds one entry and
                            // the sum stays 0, so that point shows 0 from the start.
                            for (int i1 = 0; i1 < distanceList.Count - 1; i1++) { fulldistance += (double)distanceList[i1]; }
                            // Distance to the end is starttoenddistance minus fulldistance. With a
                            // total of 300 and fulldistance 100, it shows 200.
                            if (distance_checkBox.Checked) { description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description; }
                            // Reset so the next row sums from zero.
                            fulldistance = 0.0d;
                        }
                        // The PTK placemark gets the same layout as in the other branches.
                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                    }
                    else if (RTKcheckBox5.Checked)
                    {
                        // RTK form of the next-row test.
                        if (j < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, j + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, j + 1].Value.ToString().Trim() != "")
                        {
                            // RTK segment, added to the list before the sum below.
                            linedistance = GetDistance(System.Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, j + 1].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, j + 1].Value.ToString()))); distanceList.Add(linedistance);
                            // Sum of every segment except the current one.
                            for (int i1 = 0; i1 < distanceList.Count - 1; i1++) { fulldistance += (double)distanceList[i1]; }
                            // Distance text is built from the same three values as in the other
                            // branches.
                            if (distance_checkBox.Checked) { description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description; }
                            // Reset so the next row sums from zero.
                            fulldistance = 0.0d;
                        }
                        // The RTK placemark gets the same layout as in the other branches.
                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + qjzbsj;
                    }
                    else
                    {
                        // Plain-degree form of the next-row test.
                        if (j < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, j + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, j + 1].Value.ToString().Trim() != "")
                        {
                            // Plain-degree segment, parsed with the current culture and added to
                            // the list before the sum below.
                            linedistance = GetDistance(System.Convert.ToDouble(dataGridView1[LatitudeColumn, j].Value.ToString()), System.Convert.ToDouble(dataGridView1[LongitudeColumn, j].Value.ToString()), System.Convert.ToDouble(dataGridView1[LatitudeColumn, j + 1].Value.ToString()), System.Convert.ToDouble(dataGridView1[LongitudeColumn, j + 1].Value.ToString())); distanceList.Add(linedistance);
                            // Sum of every segment except the current one.
                            for (int i1 = 0; i1 < distanceList.Count - 1; i1++) { fulldistance += (double)distanceList[i1]; }
                            // Distance text is built from the same three values as in the other
                            // branches.
                            if (distance_checkBox.Checked) { description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description; }
                            // Reset so the next row sums from zero.
                            fulldistance = 0.0d;
                        }
                        // The raw cell text forms the coordinate pair, longitude first.
                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(j, isThumb) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, j].Value.ToString() + "," + dataGridView1[LatitudeColumn, j].Value.ToString() + qjzbsj;
                    }
                    // Reset so the next row starts an empty description.
                    description = "";//用这个保存描述的地方做别的用处，所以用完后要清空
                    // The same fallback rules as in category mode apply to every style field here.
                    // In this loop, though, the raw icon-scale cell is trimmed before use, which
                    // the category branches do not do.
                    if (NormalIconColorcomboBox7.Text == "无") { NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor); }
                    else if (dataGridView1[NormalIconColor, j].Value.ToString().Trim() != "") { if (checkBox5.Checked) { NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, j].Value.ToString()); } else { NormalIconColord = dataGridView1[NormalIconColor, j].Value.ToString(); } }
                    else { NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor); }
                    ////////////////默认图标缩放比例//////////////
                    if (NormalIconScalcomboBox6.Text == "无") { NormalIconScald = NormalIconScale.Value.ToString(); }
                    else if (dataGridView1[NormalIconScal, j].Value.ToString().Trim() != "") { if (checkBox6.Checked) { NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, j].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString(); } else { NormalIconScald = (dataGridView1[NormalIconScal, j].Value.ToString()).Trim(); } }
                    else { if (checkBox6.Checked) { NormalIconScald = "0.0"; } else { NormalIconScald = NormalIconScale.Value.ToString(); } }
                    ////////////////默认图标缩放比例//////////////
                    ////////////////默认图标位置//////////////
                    if (NormalIconHrefcomboBox5.Text == "无") { NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString())) { pics.Add(NormalIcon.BackgroundImage.Tag.ToString()); } }
                    else if (dataGridView1[NormalIconHref, j].Value.ToString().Trim() != "") { NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, j].Value.ToString()); if (!pics.Contains(dataGridView1[NormalIconHref, j].Value.ToString())) { pics.Add(dataGridView1[NormalIconHref, j].Value.ToString()); } }
                    else { NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString())) { pics.Add(NormalIcon.BackgroundImage.Tag.ToString()); } }
                    ////////////////默认标签颜色//////////////
                    if (NormalLabelColorcomboBox1.Text == "无") { NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor); }
                    else if (dataGridView1[NormalLabelColor, j].Value.ToString().Trim() != "") { NormalLabelColord = dataGridView1[NormalLabelColor, j].Value.ToString(); }
                    else { NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor); }
                    ////////////////默认标签颜色//////////////
                    ////////////////默认标签缩放比例//////////////
                    if (NormalLabelScalcomboBox3.Text == "无") { NormalLabelScald = NormalLabelScale.Value.ToString(); }
                    else if (checkBox6.Checked) { if (dataGridView1[NormalLabelScal, j].Value.ToString().Trim() != "") { NormalLabelScald = NormalLabelScale.Value.ToString(); } else { NormalLabelScald = "0.0"; } }
                    else { NormalLabelScald = NormalLabelScale.Value.ToString(); }
                    ////////////////默认标签缩放比例//////////////
                    ////////////////高亮图标颜色//////////////
                    if (HighlightIconColorcomboBox9.Text == "无") { HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor); }
                    else if (dataGridView1[HighlightIconColor, j].Value.ToString().Trim() != "") { HighlightIconColord = dataGridView1[HighlightIconColor, j].Value.ToString(); }
                    else { HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor); }
                    ////////////////高亮图标颜色//////////////
                    ////////////////高亮图标缩放比例//////////////
                    if (HighlightIconScalecomboBox8.Text == "无") { HighlightIconScaled = HiglightIconScal.Value.ToString(); }
                    else if (dataGridView1[HighlightIconScale, j].Value.ToString().Trim() != "") { HighlightIconScaled = dataGridView1[HighlightIconScale, j].Value.ToString(); }
                    else { HighlightIconScaled = HiglightIconScal.Value.ToString(); }
                    ////////////////高亮图标缩放比例//////////////
                    ////////////////高亮图标位置//////////////
                    if (HighlightIconHrefcomboBox4.Text == "无") { HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString())) { pics.Add(HiglightIcon.BackgroundImage.Tag.ToString()); } }
                    else if (dataGridView1[HighlightIconHref, j].Value.ToString().Trim() != "") { HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, j].Value.ToString()); if (!pics.Contains(dataGridView1[HighlightIconHref, j].Value.ToString())) { pics.Add(dataGridView1[HighlightIconHref, j].Value.ToString()); } }
                    else { HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()); if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString())) { pics.Add(HiglightIcon.BackgroundImage.Tag.ToString()); } }
                    ////////////////高亮图标位置//////////////
                    ////////////////高亮标签颜色//////////////
                    if (HighlightLabelColorcomboBox11.Text == "无") { HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor); }
                    else if (dataGridView1[HighlightLabelColor, j].Value.ToString().Trim() != "") { HighlightLabelColord = dataGridView1[HighlightLabelColor, j].Value.ToString(); }
                    else { HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor); }
                    ////////////////高亮标签颜色//////////////
                    ////////////////高亮标签缩放比例//////////////
                    if (HighlightLabelScalecomboBox10.Text == "无") { HighlightLabelScaled = HiglightLabelScal.Value.ToString(); }
                    else if (dataGridView1[HighlightLabelScale, j].Value.ToString().Trim() != "") { HighlightLabelScaled = dataGridView1[HighlightLabelScale, j].Value.ToString(); }
                    else { HighlightLabelScaled = HiglightLabelScal.Value.ToString(); }
                    ////////////////高亮标签缩放比例//////////////
                    if (ShareIconCheckedBox.Checked)
                    {
                        // In plain mode the shared style uses the resolved NormalIconHrefd and
                        // HighlightIconHrefd, meaning bare file names, instead of the full image
                        // paths used in category mode.
                        if (isHightlightMode)
                        { IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString()); }
                        else
                        { IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString()); }
                    }
                    else
                    {
                        // Per-row styles use the same ids as in category mode, so each placemark's
                        // yyfg finds its style.
                        if (isHightlightMode)
                        {
                            // Three pieces per row in highlight mode: the creatzdyiconfrom piece,
                            // then the normal and highlight styles built from the values resolved
                            // above.
                            if (!checkBoxXmlStyle.Checked) { IconSyle = IconSyle + creatzdyiconfrom(plackname + j.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled); }
                            else
                            {
                                // Style-cell text is added only when IconSyle does not already
                                // contain it as a substring.
                                if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, j].Value.ToString())) { IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, j].Value.ToString(); }
                                // The normal style cell gets the same test, against text that may
                                // include this row's pair cell.
                                if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, j].Value.ToString())) { IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, j].Value.ToString(); }
                                // The highlight style cell gets the same test, against text that
                                // may include this row's pair and normal cells.
                                if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, j].Value.ToString())) { IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, j].Value.ToString(); }
                            }
                        }
                        else
                        { IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + j.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald); }
                    }
                }
            }
            // Result: all styles first, then all placemarks. kmldata2 is built in this mode but is
            // not part of the return value.
            return IconSyle + kmldata;
        }
    }
}
