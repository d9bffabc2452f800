/*
 * Turns the rows of dataGridView1 into a KML document of point placemarks, then packs it with
 * every icon file the styles refer to into a .kmz beside the chosen path. createpoint20151107
 * first copies the column choices from the form's combo boxes and checked lists into shared
 * fields, clears the module-level buffers, and sums the route length over all rows that have
 * coordinates. Then it takes one of two paths. With a category column chosen, it writes
 * consecutive runs of equal category values into named Folders. Otherwise it writes the placemarks
 * directly, each optionally headed by distance lines. For each placemark it builds a style id, the
 * balloon text and the coordinates, plus either a matching per-row style or one shared style, and
 * it collects icon paths in pics along the way. A save dialog then names the output; the KML is
 * written, zipped with the icons and deleted, and in grouped mode the archive is also unpacked
 * into a folder.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows.Forms;
using System.IO;
using Ionic.Zip;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        //使用表头模式创建点
        public void createpoint20151107()
        {
            // The button is disabled while a run is in progress so a second click cannot start a
            // parallel run. Each early return below turns it back on, and so does the finally
            // block at the end of the method, also after an exception.
            button3.Enabled = false;//防抖
            // Everything up to the end runs inside this try, so an exception from a bad cell, a
            // failed number parse or a file error still reaches the finally block. The exception
            // is not caught here and goes on to the caller. Non-numeric text in textBox1 or
            // textBox6 makes Convert.ToInt32 throw before any buffer is touched. A value below 1
            // in textBox6 makes the loops start at a negative row index, which the grid indexer
            // rejects with an exception.
            try
            {
            // The value is read here but not used anywhere else in this method.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // The text box takes a 1-based row number and this stores it 0-based. Every loop then
            // starts one lower again, at LonLatStartRow - 1. Entering 3, for example, gives
            // LonLatStartRow = 2, and the loops start at grid row index 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // Longitude and latitude columns are the only required settings. Every other column
            // falls back to a button colour, a numeric default or a default icon when it is left
            // as "未选定".
            if(LongitudeColumncomboBox1.Text=="未选定")
            {
                // Both checks compare the visible Text with the placeholder "未选定", not the
                // SelectedIndex, so the placeholder item must carry exactly that text. The method
                // returns before any shared field is reset, so the previous run's buffers stay as
                // they were until the next successful start.
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                button3.Enabled = true;
                return;
            }
            // Latitude is tested second, so when both columns are missing only the longitude
            // message appears. Either missing column stops the run.
            if (LatitudeColumncomboBox1.Text == "未选定")
            {
                button3.Enabled = true;
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
            /*****************************重置变量开始********************************************/
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            // Each SelectedIndex is later used directly as a grid column index, so the items of
            // every column combo box must follow the grid's column order. An index stored while a
            // box shows "未选定" is harmless, because each read of these fields in this method first
            // tests the box's Text for the placeholder and takes a default instead.
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;//纬度
            // AltColumn is only read in plain mode, and only when AltcomBox names a column.
            // Grouped placemarks close their coordinates through qjzbsj and take no height from
            // the sheet.
            AltColumn = AltcomBox.SelectedIndex;//高度

            // Each of these three normal-icon settings is resolved per row further down. When the
            // combo box shows the placeholder, the value comes from the matching form control.
            // When the cell holds text, the value comes from this column. When the cell is blank,
            // the form control is used again.
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;//正常状态图标颜色
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;//正常状态图标比例
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;//正常状态图标href

            // The highlight set mirrors the normal set, but its cell values are always used
            // verbatim. The level-number colour of checkBox5 and the proportional scale of
            // checkBox6 apply only to the normal icon.
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;

            // The normal label scale column is only tested for blank or filled, and only when
            // checkBox6 is on. Its numeric content is never read into the scale.
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;

            // Highlight label colour and scale are copied from their columns as written. A blank
            // cell falls back to the HiglightLabel controls.
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;

            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;//正常线条颜色
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;//正常线条比例

            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;//高亮线条颜色
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;//高亮线条比例

            // This is only meaningful when comboBox1kindtag is not "未选定". In that case it names
            // the column whose value splits rows into folders.
            kindtag = comboBox1kindtag.SelectedIndex;

            // These lists and strings are module-level and are reset on every run. Without this, a
            // second conversion would append to the styles, placemarks and column picks left over
            // from the first.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            pointcolect.Clear();
            // description is built afresh for each placemark and cleared after use, so it has to
            // start empty. Any leftover text would be placed in front of the first balloon.
            description = "";
            // yyfg holds the style id of the placemark being written, and plackname holds its name
            // as returned by creatpointname for that row.
            yyfg = "";
            // In grouped mode kmldata holds only the current folder's placemarks until the folder
            // is closed, and kmldata2 gathers a parallel copy built with creatpointinnerpicture.
            // In plain mode kmldata collects every placemark and finally becomes the whole
            // document.
            kmldata = "";
            kmldata2 = "";
            // IconSyle gathers all style XML, and that XML is placed before the placemarks in the
            // saved document. Per-row styles are appended to it, while a shared style replaces it.
            IconSyle = "";
            plackname = "";
            // Distance state is reset so the route total below starts at zero on every run.
            distanceList.Clear();
            linedistance = 0;
            starttoenddistance = 0;

            // The loop counters are declared once up front and reused by the loops further down.
            int i = 0;
            int j = 0;
            int k = 0;
            int l = 0;
            int m = 0;
            int n = 0;
            int o = 0;
            int s = 0;
            int t = 0;
            int u = 0;
            int v = 0;
            int w = 0;
            int x = 0;
            int ap = 0;
            int at = 0;
            // A checked item's position is stored as a string. It is turned back into a column
            // index later with Convert.ToInt32, so checked-list order must follow grid column
            // order.
            for (i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            // The balloon loops walk this list front to back, so fields appear in grid column
            // order, whatever order the boxes were ticked in.
            for (j = 0; j < IconInnerTextColumns.Items.Count; j++)
            {
                if (IconInnerTextColumns.GetItemChecked(j))
                {
                    pointdescriptionarray.Add(j.ToString());
                }
            }
            // Picture columns are gathered by the same position-as-text rule as the name columns.
            for (k = 0; k < IconInnerImageColumns.Items.Count; k++)
            {
                if (IconInnerImageColumns.GetItemChecked(k))
                {
                    pointpicturearray.Add(k.ToString());
                }
            }
            // Each column ticked here has its cell passed to Excel2Html for every written row. The
            // resulting HTML follows the header:value lines in the balloon.
            for (l = 0; l < checkedListBoxTable.Items.Count; l++)
            {
                if (checkedListBoxTable.GetItemChecked(l))
                {
                    htmltablelist.Add(l.ToString());
                }
            }
            // The checked positions of targetexcelname go into targetexcellist by the same rule.
            for (o = 0; o < targetexcelname.Items.Count; o++)
            {
                if (targetexcelname.GetItemChecked(o))
                {
                    targetexcellist.Add(o.ToString());
                }
            }
            //以上是检测用户选择状态


            /////关于线条距离计算
            distanceList.Clear();
            // starttoenddistance is still at the zero set above. This pass only adds to it, and
            // the writing loops later subtract from it per point.
            linedistance = 0;
            // The start matches the later writing loops, so the total covers the same rows that
            // become placemarks.
            for (ap = LonLatStartRow - 1; ap < dataGridView1.RowCount; ap++)
            {
                // A null longitude cell is skipped outright. An empty or blank one is rejected by
                // the check just below.
                if (dataGridView1[LongitudeColumn, ap].Value != null)
                {
                    // A row counts only when both coordinate cells hold non-blank text. The
                    // plain-mode writing loop applies the same two-step test from the same start
                    // row, so the total covers exactly the legs between rows it writes.
                    if (dataGridView1[LongitudeColumn, ap].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, ap].Value.ToString().Trim() != "")
                    {
                        // The checked format radio button picks the converter applied to every
                        // coordinate cell: dmf2d, PTKdmf2d, RTKdmf2d, or none when no format
                        // button is checked. The writing loops test the buttons in the same order,
                        // so distances and written coordinates read the cells the same way.
                        if (rB_dmsStyle.Checked)
                        {
                            // The ap < RowCount - 1 test stops the look-ahead at ap + 1 from
                            // running off the grid. A row whose next row lacks coordinates adds
                            // nothing, so a gap in the sheet breaks the route into separate
                            // stretches that are still summed together.
                            if (ap < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, ap + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, ap + 1].Value).Trim() != "")
                            {
                                // GetDistance takes latitude before longitude for each point. The
                                // placemarks, by contrast, write longitude first, so the two
                                // orders must not be swapped when editing.
                                linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, ap].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, ap].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, ap + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, ap + 1].Value.ToString())));
                                // Only the route total survives this pass. linedistance is
                                // overwritten on every leg.
                                starttoenddistance += linedistance;
                            }
                        }
                        else if (rb_dfmne.Checked)
                        {
                            if (ap < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, ap + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, ap + 1].Value).Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, ap].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, ap].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, ap + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, ap + 1].Value.ToString())));
                                starttoenddistance += linedistance;
                            }
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            // The same leg, with RTKdmf2d converting each of the four cells.
                            if (ap < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, ap + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, ap + 1].Value).Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, ap].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, ap].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, ap + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, ap + 1].Value.ToString())));
                                starttoenddistance += linedistance;
                            }
                        }
                        else
                        {
                            if (ap < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, ap + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, ap + 1].Value).Trim() != "")
                            {
                                // Worked example: four consecutive rows with legs of 100, 200 and
                                // 300 metres leave starttoenddistance at 600. The fourth row adds
                                // nothing because it has no next row with coordinates.
                                linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, ap].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, ap].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, ap + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, ap + 1].Value.ToString()));
                                starttoenddistance += linedistance;
                            }
                        }
                    }
                }
            }
            // The list and leg length are reset again so the second pass collects per-point legs
            // from scratch. starttoenddistance is deliberately kept.
            distanceList.Clear();
            linedistance = 0;
            //以上线条距离计算

            ////////////单个点集对象保存
            if (comboBox1kindtag.Text != "未选定")
            {
                // The first folder name is taken from the start row. The loop below compares
                // every row against this value.
                temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();//表头的值
                // Unlike the plain mode loop, this one stops before the last grid row, so that row
                // is never written in grouped mode.
                for (at = LonLatStartRow - 1; at < dataGridView1.RowCount - 1; at++)
                {
                    //////////////////盘点标点
                    if (dataGridView1[kindtag, at].Value.ToString() == temp1)
                    {
                        // Rows are grouped by consecutive runs, not by distinct values. Categories
                        // A, A, B, B, A give three folders named A, B and A, so the sheet has to
                        // be sorted by the category column to get one folder per value. The
                        // comparison is exact text, so "A" and "A " start different folders.
                        if (dataGridView1[LongitudeColumn, at].Value != null)
                        {
                            // Only the placemark text depends on this test. The clearing of
                            // description and the whole style block below sit outside it, so a row
                            // with a non-null but blank coordinate still adds styles under its own
                            // row index and the last plackname set.
                            if (dataGridView1[LongitudeColumn, at].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, at].Value.ToString().Trim() != "")
                            {
                                /*********标记参数变化*************/
                                plackname = creatpointname(at);
                                // yyfg is the style id this placemark points to. It must equal the
                                // id of the style generated for the same row further down:
                                // plackname + row index + "号塔" for a highlight pair, or the same
                                // plus "正常" for a single style. Changing one without the other
                                // leaves placemarks pointing at missing styles.
                                if (IsShareIconMode == false)
                                {
                                    // The style id chosen here has to match the style block
                                    // further down. yyfg follows IsShareIconMode, while that block
                                    // follows ShareIconCheckedBox.Checked, so the two settings
                                    // need to agree for every placemark to find its style. With
                                    // highlight mode on, the id names a pair; otherwise it names
                                    // the single normal style.
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked == false)
                                        {
                                            // Example: a plackname of "T" at row index 5 gives the
                                            // id "T5号塔", and the style block then adds "T5号塔",
                                            // "T5号塔正常" and "T5号塔高亮". The row index keeps the ids
                                            // distinct even when two rows yield the same name.
                                            yyfg = plackname + Convert.ToString(at) + "号塔";//自定义
                                        }
                                        else
                                        {
                                            // With XML styles taken from the sheet, the style id
                                            // comes from a cell. The style blocks themselves come
                                            // from the columns chosen in comboBoxPairStyle,
                                            // comboBoxNormalStyrl and comboBoxHightligtStyle, so
                                            // the id column has to name one of those blocks.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, at].Value.ToString();
                                        }
                                    }
                                    else
                                    {
                                        // Without highlight mode the id names only the normal
                                        // style. In the example above that would be "T5号塔正常".
                                        yyfg = plackname + Convert.ToString(at) + "号塔正常";//自定义
                                    }
                                }
                                else//即共享使用一个样本
                                {
                                    // In shared mode every placemark points to the single style
                                    // created under the id "ABC" below.
                                    yyfg = "ABC";//自定义
                                }
                                /*********标记参数变化*************/


                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt; ;
                                // Each placemark opens with conplacemarkname, the name from
                                // creatpointname, and condescriptiontxt. The name is inserted
                                // exactly as returned, and kmldata2 receives the same opening.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt; ;
                                //建立该点的内部数据
                                for (s = 0; s < pointdescriptionarray.Count; s++)
                                {
                                    // Each selected column adds one "header:value" line to the
                                    // balloon. A null cell here or in the header throws, because
                                    // ToString is called on it.
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[s])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[s]), at].Value.ToString() + "</hr>";
                                }
                                // Every ticked table column is converted by Excel2Html and
                                // appended after the header:value lines, in grid column order.
                                for (t = 0; t < htmltablelist.Count; t++)
                                {
                                    /*****表格增强模式*****/
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[t]), at].Value.ToString());
                                    /*****表格增强模式*****/
                                }

                                //关于广告内容
                                if (isreg == false)
                                {
                                    // The advertisement text is appended, after a CRLF, unless
                                    // isreg is true and checkBox1 is checked. The two branches add
                                    // the same text.
                                    description = description + "\r\n" + advertisement;
                                }
                                else if (checkBox1.Checked == false)
                                {
                                    description = description + "\r\n" + advertisement;
                                }
                                //填充完属性同时填充经纬度,
                                if (rB_dmsStyle.Checked)
                                {
                                    // Coordinates are written longitude first, then latitude, into
                                    // the point. qjzbsj closes the placemark, so no altitude
                                    // column is used in grouped mode.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(at) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                    // The kmldata2 copy differs only in its picture part, which
                                    // comes from creatpointinnerpicture instead of
                                    // creatpointinnerpictureforkmz. Both are joined in this order:
                                    // cadathead, picture, description, cadatend, the style id,
                                    // yyyy, "longitude,latitude", then qjzbsj.
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(at) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked)
                                {
                                    // The same placemark, with PTKdmf2d applied to both
                                    // coordinates, so the KML holds the converted numbers rather
                                    // than the cell text.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(at) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(at) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    // The same placemark, with both coordinates converted by
                                    // RTKdmf2d.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(at) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(at) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // Without a format button the cell text goes into the
                                    // coordinates unchanged and untrimmed. It must already be in
                                    // the numeric form the viewer reads.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(at) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, at].Value.ToString() + "," + dataGridView1[LatitudeColumn, at].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(at) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, at].Value.ToString() + "," + dataGridView1[LatitudeColumn, at].Value.ToString() + qjzbsj;
                                }
                            }
                            //处理完data参数数值再清空此数值作为后续点的属性参数描述
                            description = "";
                            //给每个点附上样式属性
                            //正常
                            //塔颜色
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                // Each style property is resolved in three steps. If the combo box
                                // shows "未选定", the form control is used. If the row's cell holds
                                // non-blank text, that cell is used. If the cell is blank, the
                                // form control is used again. A null cell in a chosen column
                                // raises an exception at ToString, which ends the run through the
                                // finally block.
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, at].Value.ToString().Trim() != "")
                            {
                                // With checkBox5 checked, the cell holds a level number that
                                // getColorFromLevelNumber turns into a colour. Otherwise the cell
                                // text is copied verbatim and must already be a colour the viewer
                                // accepts.
                                if (checkBox5.Checked)
                                {
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, at].Value.ToString());
                                }
                                else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, at].Value.ToString();
                                }

                            }
                            else
                            {
                                // Example: with a colour column chosen, a row whose cell is only
                                // spaces gets ToHexColor of NormalIconColorButton8.BackColor,
                                // exactly as if no column had been chosen.
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            //塔比例
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                // The base scale is the control's decimal Value turned to text
                                // with the current culture. A culture with a decimal comma writes
                                // "1,5" rather than "1.5".
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, at].Value.ToString().Trim() != "")
                            {
                                // With checkBox6 checked, the icon scale grows from the base in
                                // proportion to the cell value: base + value / numericUpDown8 *
                                // numericUpDown6. For example, base 1, value 50, numericUpDown8 =
                                // 100 and numericUpDown6 = 2 gives 1 + 0.5 × 2 = 2. numericUpDown8
                                // must not be 0, otherwise the decimal division throws. A
                                // non-numeric cell throws in Convert.ToDecimal.
                                if (checkBox6.Checked)
                                {
                                    NormalIconScald = (NormalIconScale.Value + Convert.ToDecimal(dataGridView1[NormalIconScal, at].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    // Without checkBox6 the cell text becomes the scale verbatim.
                                    // In grouped mode it is not trimmed, so surrounding spaces
                                    // reach the style.
                                    NormalIconScald = dataGridView1[NormalIconScal, at].Value.ToString();
                                }

                            }
                            else
                            {
                                // In proportional mode a blank cell yields scale 0.0, so rows
                                // without a value get a zero-sized icon instead of the default
                                // size.
                                if (checkBox6.Checked)
                                {
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                                
                            }
                            //塔href
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // The style stores only the file name, while pics keeps the full
                                // path. After packing, each icon sits at the archive root next to
                                // the KML, where that bare name resolves. Example: a Tag of
                                // D:\icons\tower.png gives the href "tower.png". Two icons from
                                // different folders with the same file name would collide at the
                                // root, so icon file names need to be distinct.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                // The Contains check keeps pics free of repeats when many rows
                                // share one icon. DedupStringList runs again before packing.
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                                
                            }
                            else if (dataGridView1[NormalIconHref, at].Value.ToString().Trim() != "")
                            {
                                // A cell href may be a full path; GetFileName keeps only its last
                                // segment for the style. The cell text as written is what pics
                                // stores and what AddFiles later packs, so it must point to a
                                // readable file.
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, at].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, at].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, at].Value.ToString()); 
                                }
                                
                            }
                            else
                            {
                                // A blank href cell falls back to the default icon's path, just as
                                // an unchosen href column does.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                                
                            }

                            //处理文字
                            //文字颜色
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                // The normal label colour is taken from the cell as written. The
                                // level-number conversion of checkBox5 applies to the icon colour
                                // only.
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, at].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, at].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            //文字比例
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                // With checkBox6 on, the label scale does not grow with the cell
                                // value. A filled cell gets the base NormalLabelScale, and a blank
                                // one gets "0.0", matching the zero icon scale, so blank rows show
                                // neither icon nor label. With checkBox6 off, the label column's
                                // content is not read at all.
                                if (dataGridView1[NormalLabelScal, at].Value.ToString().Trim() != "")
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

                            //高亮
                            //塔颜色
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                // The highlight colour, scale, icon and label follow the same
                                // three-step fallback as the normal set, using the HiglightIcon
                                // and HiglightLabel controls as defaults.
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, at].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, at].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            //塔比例
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, at].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, at].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            //塔href
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                // The highlight icon is registered in pics just like the normal
                                // one. When both states use the same file, the Contains check
                                // keeps a single entry.
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                                
                            }
                            else if (dataGridView1[HighlightIconHref, at].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, at].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, at].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, at].Value.ToString());
                                }
                                
                            }
                            else
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                                
                            }

                            //文字颜色
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, at].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, at].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            //文字比例
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightLabelScale, at].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, at].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }

                            // Shared mode replaces IconSyle rather than appending to it, so the
                            // output carries exactly one "ABC" style however many rows there are.
                            // It is built only from the form controls; per-row cell values are
                            // ignored.
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode)
                                {
                                    // creatpointarraystyle produces a normal/highlight pair under
                                    // "ABC". creatzdyplacemarkstyle produces a single style, and
                                    // is used when highlight mode is off.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString()
                                    , ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());

                                }

                            }
                            else
                            {
                                // Per-row styles are appended. IconSyle grows by three blocks for
                                // each row in built-in highlight mode and by one block without
                                // highlight mode; in XML style mode it grows only by blocks not
                                // already contained.
                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        // creatzdyiconfrom builds the pair that the placemark
                                        // references by plackname + row + "号塔". The two styles
                                        // after it carry the "正常" and "高亮" ids the pair is
                                        // expected to reference, so all three suffixes must stay
                                        // in step with yyfg above.
                                        IconSyle += creatzdyiconfrom(plackname + at.ToString() + "号塔") +
                                            creatzdyplacemarkstyle(plackname + at.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) +
                                            creatzdyplacemarkstyle(plackname + at.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // Style XML read from cells is added once only. Rows that
                                        // repeat the same block do not duplicate it, and the check
                                        // is a plain substring test against everything already
                                        // gathered.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, at].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, at].Value.ToString();
                                        }
                                        // The pair, normal and highlight blocks are tested one by
                                        // one, so a row can add some of its three blocks and skip
                                        // the others already present.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, at].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, at].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, at].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, at].Value.ToString();
                                        }
                                    }

                                }
                                else
                                {
                                    // In the single-style case only the "正常" style is added, and
                                    // its id matches the yyfg built for this row without highlight
                                    // mode.
                                    IconSyle += creatzdyplacemarkstyle(plackname + at.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The category changed. Close the current group as a Folder named after
                        // the previous value, move it into pointcolect, and start collecting the
                        // new group from this row.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        // temp1 must be updated only after the closing Folder has been named with
                        // the old value.
                        temp1 = dataGridView1[kindtag, at].Value.ToString();//下一个表的表头值
                        // pointcolect keeps the closed folders in the order their runs appear in
                        // the grid, and it is later inserted whole into the Document.
                        pointcolect.Append(kmldata);
                        // The row that triggered the change is written below, into the new group.
                        kmldata = null;
                        ///////再盘点标点
                        if (dataGridView1[LongitudeColumn, at].Value != null)
                        {
                            // kmldata was just set to null, and C# string concatenation treats
                            // null as empty, so the new folder's text starts with this row's
                            // placemark. From here the row is handled as in the same-group branch
                            // above.
                            if (dataGridView1[LongitudeColumn, at].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, at].Value.ToString().Trim() != "")
                            {
                                /*********标记参数变化*************/
                                plackname = creatpointname(at);
                                // The style id follows the same rule as the same-group branch:
                                // "ABC" in shared mode, the cell value in XML style mode, and
                                // otherwise plackname plus the row index plus "号塔", with or
                                // without "正常".
                                if (IsShareIconMode == false)
                                {
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked == false)
                                        {
                                            yyfg = plackname + Convert.ToString(at) + "号塔";//自定义
                                        }
                                        else
                                        {
                                            // The id column comboBoxPairStyletag is read without a
                                            // placeholder check, so its SelectedIndex has to point
                                            // at a real grid column whenever XML styles are used.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, at].Value.ToString();
                                        }
                                    }
                                    else
                                    {
                                        yyfg = plackname + Convert.ToString(at) + "号塔正常";//自定义
                                    }
                                }
                                else//即共享使用一个样本
                                {
                                    yyfg = "ABC";//自定义
                                }
                                /*********标记参数变化*************/


                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt; ;
                                // kmldata2 is not reset at a category change, so it keeps every
                                // folder's placemarks in one flat run. It is replaced after the
                                // save dialog by the full document string.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt; ;
                                //建立该点的内部数据
                                for (m = 0; m < pointdescriptionarray.Count; m++)
                                {
                                    // Each ticked column adds one entry built from the header and
                                    // the cell. Example: header "H" with a cell of "35" adds
                                    // "<hr>H:35</hr>".
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[m])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[m]), at].Value.ToString() + "</hr>";
                                }
                                // Table columns follow the plain fields, and Excel2Html turns each
                                // one into HTML.
                                for (n = 0; n < htmltablelist.Count; n++)
                                {
                                    /*****表格增强模式*****/
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[n]), at].Value.ToString());
                                    /*****表格增强模式*****/
                                }

                                //关于广告内容
                                if (isreg == false)
                                {
                                    description = description + "\r\n" + advertisement;
                                }
                                else if (checkBox1.Checked == false)
                                {
                                    description = description + "\r\n" + advertisement;
                                }
                                //填充完属性同时填充经纬度,
                                if (rB_dmsStyle.Checked)
                                {
                                    // Grouped mode writes no distance lines into the balloon. The
                                    // per-point distance text is produced only by the plain-mode
                                    // loop, although the route total above is computed in both
                                    // modes.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(at) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(at) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked)
                                {
                                    // The same placemark, with both coordinates converted by
                                    // PTKdmf2d.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(at) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(at) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    // The same placemark, with both coordinates converted by
                                    // RTKdmf2d.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(at) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(at) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, at].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, at].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // The raw coordinate text is written unchanged when no format
                                    // button is checked.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(at) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, at].Value.ToString() + "," + dataGridView1[LatitudeColumn, at].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(at) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, at].Value.ToString() + "," + dataGridView1[LatitudeColumn, at].Value.ToString() + qjzbsj;
                                }
                            }
                            //处理完data参数数值再清空此数值作为后续点的属性参数描述
                            description = "";
                            //给每个点附上样式属性
                            //正常
                            //塔颜色
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                // The first row of a new folder gets its styles by the same rules
                                // as every other row. Folder boundaries do not affect style ids,
                                // which depend only on the name and the row index.
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, at].Value.ToString().Trim() != "")
                            {
                                if (checkBox5.Checked)
                                {
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, at].Value.ToString());
                                }
                                else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, at].Value.ToString();
                                }

                            }
                            else
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            //塔比例
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, at].Value.ToString().Trim() != "")
                            {
                                if (checkBox6.Checked)
                                {
                                    // Example: NormalIconScale 0.8, a cell of 20, numericUpDown8
                                    // at 10 and numericUpDown6 at 0.5 give 0.8 + 20 / 10 × 0.5 =
                                    // 1.8.
                                    NormalIconScald = (NormalIconScale.Value + Convert.ToDecimal(dataGridView1[NormalIconScal, at].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    NormalIconScald = dataGridView1[NormalIconScal, at].Value.ToString();
                                }

                            }
                            else
                            {
                                if (checkBox6.Checked)
                                {
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                            }
                            //塔href
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // As in the branch above, the style href is the bare file name
                                // and the full path goes into pics, also for a cell-supplied href.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                                
                            }
                            else if (dataGridView1[NormalIconHref, at].Value.ToString().Trim() != "")
                            {
                                // The cell path is added to pics exactly as written. Only
                                // identical text is recognised as already present.
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, at].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, at].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, at].Value.ToString());
                                }
                            }
                            else
                            {
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                                
                            }

                            //处理文字
                            //文字颜色
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, at].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, at].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            //文字比例
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                // This is the same checkBox6 label rule: a filled cell gives the
                                // base label scale, and a blank cell gives "0.0".
                                if (dataGridView1[NormalLabelScal, at].Value.ToString().Trim() != "")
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

                            //高亮
                            //塔颜色
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, at].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, at].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            //塔比例
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, at].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, at].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            //塔href
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                // As in the branch above, the highlight href is the file name and
                                // the full path is added to pics.
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, at].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, at].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, at].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, at].Value.ToString());
                                }
                            }
                            else
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }

                            //文字颜色
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                // The highlight label colour for the new folder's first row is
                                // copied from its cell, with the button colour as the fallback.
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, at].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, at].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            //文字比例
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightLabelScale, at].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, at].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }

                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString()
                                    , ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());

                                }

                            }
                            else
                            {
                                // Per-row styles use the row index, so ids from different folders
                                // do not collide even when names repeat across categories.
                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        IconSyle += creatzdyiconfrom(plackname + at.ToString() + "号塔") +
                                            creatzdyplacemarkstyle(plackname + at.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) +
                                            creatzdyplacemarkstyle(plackname + at.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, at].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, at].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, at].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, at].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, at].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, at].Value.ToString();
                                        }
                                    }

                                }
                                else
                                {
                                    IconSyle += creatzdyplacemarkstyle(plackname + at.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }
                        }
                    }
                }
                // The loop closes a folder only when the value changes, so the last group is
                // closed and appended here.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                // This close runs even when no row was written, and then it appends a Folder with
                // only a name.
                pointcolect.Append(kmldata);

                // Only *.kml is offered here, although the file finally left on disk is the .kmz.
                saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
                // Cancelling writes nothing. The buffers built above are dropped at the next run's
                // reset, but pics keeps the icon paths gathered so far, because it is cleared only
                // after a save.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The document name is the chosen file name without its extension. Styles come
                    // first, then all folders, inside a single Document.
                    kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                    // kmldata2 is rebuilt from the same parts as kmldata3. Only kmldata3 is
                    // written to disk.
                    kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                    // fileName is the working path for writing, zipping and extracting. The
                    // document name above was already taken from the dialog's FileName before any
                    // ".kml" is added.
                    string fileName = saveFileDialog1.FileName;

                    // The comparison is case-sensitive. Any other extension gets ".kml" added
                    // rather than replaced. Choosing "a.kmz", for example, writes "a.kmz.kml" and
                    // later packs it as "a.kmz.kmz"; "a.KML" becomes "a.KML.kml".
                    if (Path.GetExtension(fileName) != ".kml")
                    {
                        fileName = fileName + ".kml";
                    }
                    // The KML is written to disk first because the zip step only adds files from
                    // paths.
                    File.WriteAllText(fileName, kmldata3);

                    //KML图片也加进
                    pics.Add(fileName);
                    /***********单-批量模式不同处理方法************/
                    using (ZipFile zip = new ZipFile())
                    {
                        // Duplicate paths are removed before packing. Adding the same entry name
                        // twice to a ZipFile throws.
                        pics = DedupStringList(pics);
                        // OfType<string> hands AddFiles only the string entries of pics, in their
                        // current order, with the KML path among them.
                        IEnumerable<string> files = pics.OfType<string>();
                        // The empty directory argument puts every file at the archive root, which
                        // is what the bare file names in the styles rely on.
                        zip.AddFiles(files, "");
                        // The archive takes the KML's path with its extension changed to .kmz. An
                        // existing file with that name is overwritten.
                        zip.Save(Path.ChangeExtension(fileName, ".kmz"));
                    }
                    // The loose KML is removed once packed, so only the .kmz remains beside it.
                    File.Delete(fileName);
                    /***********单-批量模式不同处理方法************/
                    unzip(Path.ChangeExtension(fileName, ".kmz"), Path.GetDirectoryName(fileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(fileName));
                    // pics is cleared so the next run does not pack this run's icons again.
                    pics.Clear();
                }

            }
            else//普通处理模式（以上是关于分类数据集的模式）
            {
                // This loop runs to the last grid row, unlike the grouped loop.
                for (u = LonLatStartRow - 1; u < dataGridView1.RowCount; u++)
                {
                    // Every row from the start row to the last grid row is visited. A row whose
                    // longitude cell is null produces no output at all.
                    if (dataGridView1[LongitudeColumn, u].Value != null)
                    {
                        // Unlike grouped mode, everything for a row sits inside this test,
                        // including the style block, so a row with a blank coordinate adds neither
                        // a placemark nor a style.
                        if (dataGridView1[LongitudeColumn, u].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, u].Value.ToString().Trim() != "")
                        {
                            /*********标记参数变化*************/
                            plackname = creatpointname(u);
                            // The style id rules are those of grouped mode, and the row index u
                            // keeps the ids distinct.
                            if (IsShareIconMode == false)
                            {
                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        yyfg = plackname + Convert.ToString(u) + "号塔";//自定义
                                    }
                                    else
                                    {
                                        yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, u].Value.ToString();
                                    }
                                }
                                else
                                {
                                    yyfg = plackname + Convert.ToString(u) + "号塔正常";//自定义
                                }
                            }
                            else//即共享使用一个样本
                            {
                                yyfg = "ABC";//自定义
                            }
                            /*********标记参数变化*************/


                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt; ;
                            // In this mode kmldata2 receives only the placemark openings. The rest
                            // of each placemark goes to kmldata alone, and kmldata is what gets
                            // written.
                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt; ;
                            //建立该点的内部数据
                            for (v = 0; v < pointdescriptionarray.Count; v++)
                            {
                                description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[v])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[v]), u].Value.ToString() + "</hr>";
                            }
                            for (w = 0; w < htmltablelist.Count; w++)
                            {
                                /*****表格增强模式*****/
                                description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[w]), u].Value.ToString());
                            }

                            //关于广告内容
                            if (isreg == false)
                            {
                                description = description + "\r\n" + advertisement;
                            }
                            else if (checkBox1.Checked == false)
                            {
                                description = description + "\r\n" + advertisement;
                            }
                            //插入高度的判断
                            if (AltcomBox.Text == "未选定")
                            {
                                // altText closes the coordinates and the placemark, taking the
                                // place of qjzbsj from grouped mode. Without an altitude column
                                // the height is 0. Example: comboBox2 showing relativeToGround and
                                // a cell of 35 give
                                // ",35</coordinates><altitudeMode>relativeToGround</altitudeMode></Point></Placemark>".
                                altText = ",0</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                            }
                            else
                            {
                                // The altitude cell and comboBox2's text are inserted unchanged.
                                // The cell must hold a value on every written row, and comboBox2
                                // must show a value KML accepts for altitudeMode.
                                altText = ","+dataGridView1[AltColumn, u].Value.ToString()+"</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                            }

                            //填充完属性同时填充经纬度,
                            if (rB_dmsStyle.Checked)
                            {
                                //*********填充距离下一个点距离
                                if (u < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, u + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, u + 1].Value).Trim() != "")
                                {
                                    // The leg from this row to the next is measured with the same
                                    // converter as the written coordinates. It is added to
                                    // distanceList, which grows by one entry for each row whose
                                    // next row has coordinates.
                                    linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, u].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, u].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, u + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, u + 1].Value.ToString())));//单位米
                                    distanceList.Add(linedistance);
                                    // Count - 1 leaves out the leg just added, which starts at
                                    // this point.
                                    for (x = 0; x < distanceList.Count - 1; x++)
                                    {
                                        // Worked example with legs of 100, 200 and 300 and a
                                        // starttoenddistance of 600: at the second point
                                        // distanceList is [100, 200] and fulldistance sums only
                                        // the first entry, to 100. The balloon then reads 200 to
                                        // the next point, 100 from the start and 500 to the end.
                                        fulldistance += (double)distanceList[x];
                                    }
                                    // The last row has no next row, so it gets no distance text
                                    // even with distance_checkBox on. The legs are still computed
                                    // and stored when the box is off; only the text is left out.
                                    if (distance_checkBox.Checked == true)
                                    {
                                        // The distance lines are put in front of the field text,
                                        // so they appear at the top of the balloon. Values are in
                                        // metres as GetDistance returns them, unrounded.
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    // fulldistance is reset because it is recomputed from the list
                                    // for each point, not carried forward.
                                    fulldistance = 0;
                                }
                                //*********填充距离下一个点距离
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(u) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, u].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, u].Value.ToString()) + altText;
                            }
                            else if (rb_dfmne.Checked)
                            {
                                //*********填充距离下一个点距离
                                if (u < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, u + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, u + 1].Value).Trim() != "")
                                {
                                    // The same distance step, with PTKdmf2d applied to all four
                                    // cells.
                                    linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, u].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, u].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, u + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, u + 1].Value.ToString())));//单位米
                                    distanceList.Add(linedistance);
                                    for (x = 0; x < distanceList.Count - 1; x++)
                                    {
                                        fulldistance += (double)distanceList[x];
                                    }
                                    if (distance_checkBox.Checked == true)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0;
                                }
                                //*********填充距离下一个点距离
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(u) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, u].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, u].Value.ToString()) + altText;
                            }
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                //*********填充距离下一个点距离
                                if (u < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, u + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, u + 1].Value).Trim() != "")
                                {
                                    // The same distance step, with RTKdmf2d applied to all four
                                    // cells.
                                    linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, u].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, u].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, u + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, u + 1].Value.ToString())));//单位米
                                    distanceList.Add(linedistance);
                                    for (x = 0; x < distanceList.Count - 1; x++)
                                    {
                                        fulldistance += (double)distanceList[x];
                                    }
                                    if (distance_checkBox.Checked == true)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0;
                                }
                                //*********填充距离下一个点距离
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(u) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, u].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, u].Value.ToString()) + altText;
                            }
                            else
                            {
                                //*********填充距离下一个点距离
                                if (u < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, u + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, u + 1].Value).Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, u].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, u].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, u + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, u + 1].Value.ToString()));//单位米
                                    distanceList.Add(linedistance);
                                    for (x = 0; x < distanceList.Count - 1; x++)
                                    {
                                        fulldistance += (double)distanceList[x];
                                    }
                                    if (distance_checkBox.Checked == true)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0;
                                }
                                //*********填充距离下一个点距离
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(u) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, u].Value.ToString() + "," + dataGridView1[LatitudeColumn, u].Value.ToString() + altText;
                            }
                            //处理完data参数数值再清空此数值作为后续点的属性参数描述
                            description = "";
                            //给每个点附上样式属性
                            //正常
                            //塔颜色
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                // The normal icon colour follows the same three-step rule as in
                                // grouped mode, including the level-number option of checkBox5.
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, u].Value.ToString().Trim() != "")
                            {
                                if (checkBox5.Checked)
                                {
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, u].Value.ToString());
                                }
                                else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, u].Value.ToString();
                                }

                            }
                            else
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            //塔比例
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, u].Value.ToString().Trim() != "")
                            {
                                // This is the same proportional scale rule as in grouped mode.
                                // Here the plain cell value is trimmed before use.
                                if (checkBox6.Checked)
                                {
                                    // Example: a base of 1 with a cell of "0" gives a scale of 1,
                                    // while a blank cell gives "0.0". A zero value and a missing
                                    // value therefore look different on the map.
                                    NormalIconScald = (NormalIconScale.Value + Convert.ToDecimal(dataGridView1[NormalIconScal, u].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    NormalIconScald = dataGridView1[NormalIconScal, u].Value.ToString().Trim();
                                }

                            }
                            else
                            {
                                if (checkBox6.Checked)
                                {
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                            }
                            //塔href
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // Href resolution and pics registration match the grouped
                                // branches: the file name goes into the style and the full path
                                // goes into pics.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[NormalIconHref, u].Value.ToString().Trim() != "")
                            {
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, u].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, u].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, u].Value.ToString());
                                }
                            }
                            else
                            {
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }

                            //处理文字
                            //文字颜色
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, u].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, u].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            //文字比例
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                // This is the same label-scale rule as in grouped mode: a filled
                                // cell keeps the base scale, and a blank cell gets "0.0".
                                if (dataGridView1[NormalLabelScal, u].Value.ToString().Trim() != "")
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

                            //高亮
                            //塔颜色
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, u].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, u].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            //塔比例
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, u].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, u].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            //塔href
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, u].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, u].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, u].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, u].Value.ToString());
                                }
                            }
                            else
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }

                            //文字颜色
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, u].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, u].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            //文字比例
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightLabelScale, u].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, u].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }

                            // In plain mode the shared style uses the icon file names resolved for
                            // the current row rather than the stored full paths. Because IconSyle
                            // is replaced on every row, the last row's icons win.
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString()
                                        , ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());

                                }

                            }
                            else
                            {
                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        // Each written row appends its own three blocks, so a
                                        // sheet of 1000 written rows produces 3000 style blocks in
                                        // highlight mode.
                                        IconSyle += creatzdyiconfrom(plackname + u.ToString() + "号塔") +
                                            creatzdyplacemarkstyle(plackname + u.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) +
                                            creatzdyplacemarkstyle(plackname + u.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, u].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, u].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, u].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, u].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, u].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, u].Value.ToString();
                                        }
                                    }

                                }
                                else
                                {
                                    IconSyle += creatzdyplacemarkstyle(plackname + u.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }

                            }
                        }
                    }

                }



                // Either extension can be picked in the dialog, but anything other than ".kml"
                // still gets ".kml" added below.
                saveFileDialog1.Filter = "KML&KMZ文件|*.kml;*.kmz";
                // Cancelling writes nothing and leaves pics filled for the next run, where the
                // Contains checks keep repeats out.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Plain mode puts the placemarks straight into the Document, with no folders.
                    kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";
                    // Here the document string replaces kmldata itself, so kmldata now holds the
                    // complete document written below.
                    string fileName = saveFileDialog1.FileName;

                    if (Path.GetExtension(fileName) != ".kml")
                    {
                        fileName = fileName + ".kml";
                    }
                    // The same write-pack-delete sequence as grouped mode follows, but the archive
                    // is not extracted afterwards.
                    File.WriteAllText(fileName, kmldata);
                    //KML图片也加进
                    pics.Add(fileName);
                    /***********单-批量模式不同处理方法************/
                    using (ZipFile zip = new ZipFile())
                    {
                        // At this point pics holds every icon path gathered on the way plus the
                        // KML path added last, so the archive carries the KML and all icons at its
                        // root.
                        pics = DedupStringList(pics);
                        IEnumerable<string> files = pics.OfType<string>();
                        zip.AddFiles(files, "");
                        // The .kmz replaces any existing file of that name. The loose KML is
                        // deleted only after Save returns, so a failed save leaves the .kml on
                        // disk.
                        zip.Save(Path.ChangeExtension(fileName, ".kmz"));
                    }
                    File.Delete(fileName);
                    /***********单-批量模式不同处理方法************/
                    pics.Clear();
                }

            }
            
            }
            finally
            {
                // The button is turned back on when the method ends, also after an exception.
                button3.Enabled = true;
            }
        }
        
    }



}
