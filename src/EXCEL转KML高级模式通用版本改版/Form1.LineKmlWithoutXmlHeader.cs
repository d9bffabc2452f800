/*
 * Turns the rows of dataGridView1 into KML Folder fragments with no XML declaration. One method
 * joins every usable row into a single path. The other writes one line placemark per segment. Both
 * first copy text boxes, combo-box indexes and checked-list choices into shared Form1 fields such
 * as the column indexes, pointnamearray, pointdescriptionarray, kmldata, linecolcet and
 * linestyletxt. They then walk the grid from the start row and convert coordinates with dmf2d,
 * PTKdmf2d, RTKdmf2d or not at all, by the checked radio button. The results are glued between
 * fragment fields such as conplacemarkname and lineplaceend. Style text from
 * cr.creatlinearraystyle is placed ahead of the placemarks in the returned Folder.
 */
using System;
using System.Windows.Forms;
using Ionic.Zip;
namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
       /// <summary>
       /// Builds one placemark whose LineString holds every row with non-blank coordinates, in grid
       /// order, under the single style "ABC". The placemark is returned inside a Folder named 线条.
       /// </summary>
       public string createLineKmlWithoutXmlHeader2016616(ZipFile z)
        {
            // Convert.ToInt32 throws FormatException if textBox1 or textBox6 holds no integer.
            // LonLatStartRow is the typed number minus one, and the row loops start one lower
            // still: typing 3 gives LonLatStartRow 2 and a first grid row index of 1.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);//获取区域
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // SelectedIndex is -1 when a combo box has nothing selected; the field keeps that
            // value, and indexing the grid with -1 throws.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;//将经度的列定下来
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;//设置纬度的列
            #region 确定列
            // These style column indexes are stored in the shared fields, but the continuous-line
            // build below reads none of them. It takes its line colours and widths from the
            // buttons and numeric boxes instead.
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;//获取正常图标颜色的列
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;//获取正常图标的比例的列
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;//获取正常图标颜色的列
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;//获取高亮图表颜色列
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;//获取高亮图表比例列
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;//获取高亮图表链接
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;//获取正常标签的比例列
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;//获取正常标签的颜色
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;//获取高亮标签比例列
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;//获取高亮标签颜色
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;//获取正常线条的颜色
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;//获取正常线条的比例
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;//获取高亮线条的颜色
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;//获取高亮线条的比例
            #endregion
            #region //这些列标题不定范围，所以一手工勾选方便计算机计算                  
            // The three lists are shared fields that still hold the previous run's choices.
            // Without clearing them, checked indexes would pile up across runs.
            pointnamearray.Clear();//清除点名数组
            pointdescriptionarray.Clear();//清除点描述数组
            pointpicturearray.Clear();//清除点的图片数组
            // Each checked item's position j is stored as a string and later parsed back with
            // Convert.ToInt32. It is then used directly as grid column index j.
            for (int j = 0; j < IconNameColumns.Items.Count; j++)
            {
                if (IconNameColumns.GetItemChecked(j))
                {
                    pointnamearray.Add(j.ToString());
                }
            }
            for (int j = 0; j < IconInnerTextColumns.Items.Count; j++)
            {
                if (IconInnerTextColumns.GetItemChecked(j))
                {
                    pointdescriptionarray.Add(j.ToString());
                }
            }
            for (int j = 0; j < IconInnerImageColumns.Items.Count; j++)
            {
                if (IconInnerImageColumns.GetItemChecked(j))
                {
                    pointpicturearray.Add(j.ToString());
                }
            }
            #endregion
            //合集数据
            kmldata = "";
            // linecolcet is reset here, but this method collects coordinates in mainkml and writes
            // its single placemark to kmldata.
            linecolcet = "";
            linestyletxt = "";
            //以上变量初始化完毕，接下来进行建模计算
            //根据点的列数确定KML的正文内需开始
            string mainkml = "";
            string placemarkdesc = "";
            // When isreg is false the advertisement comes first. The table wrapping below puts it
            // inside the table tags, ahead of the route sentence.
            if (!isreg)
            {
                placemarkdesc += advertisement;//如果不是注册版的话加上广告
            }
            // The route sentence names the first loop row (LonLatStartRow - 1) and row RowCount -
            // 3 as its ends, whichever rows actually have coordinates. With 10 grid rows the end
            // is row 7.
            placemarkdesc += "这是" + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + "的线路";//这是一条线路
            for (int j = 0; j < pointdescriptionarray.Count; j++)//内页底下的文
            {
                // Every description cell is read at row index aa, not at a loop row, so the one
                // placemark shows a single row's values. SecurityElement.Escape turns characters
                // such as < and & into entities, so header and value text cannot break the markup.
                placemarkdesc += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), aa].Value.ToString()) + "</td></tr>";
            }
            // The wrapping happens after the rows are added, so advertisement, route sentence and
            // rows all sit between the table tags. With no description columns, only the sentences
            // are inside.
            placemarkdesc = "<table border=\"1\">" + placemarkdesc + "</table>";
            // Rows run from LonLatStartRow - 1 up to, but not including, the grid's last row. Each
            // kept row adds one "lon,lat,height" line ending in CRLF, so three kept rows give
            // three lines in one coordinate list.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)//非整理模式，即三个选中列不是一个列才这样卡
            {
                #region 坐标线的拼装
                // Rows with an empty (null) or blank coordinate cell are skipped.
                if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != "")//当经纬度不为空时进行拼装
                {
                    // The height is chosen per row. When the combo shows 未选定, every point gets the
                    // numeric box value. Otherwise the value comes from this row's cell in column
                    // LineHight, an index that is assigned in the segment method, not here. An
                    // empty height cell makes Value.ToString() throw.
                    if (comboBoxLineHight.Text == "未选定" )//如果没有专门的高度列
                    {
                        LineHightd = LineHightNumbericUpdown.Value.ToString();
                    }
                    else//如果有专门的高度列
                    {
                        LineHightd = dataGridView1[LineHight, i].Value.ToString();
                    }
                    // The radio buttons are tested in a fixed order, and the first checked one
                    // picks the converter for both longitude and latitude. With none checked, the
                    // cell text is copied unchanged.
                    if (rB_dmsStyle.Checked)
                    {
                        mainkml += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + "\r\n";//转换为度后输出
                    }

                    else if (rb_dfmne.Checked)
                    {
                        mainkml += PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + "\r\n";
                    }
                    else if (rbDMSLikeDStyle.Checked)
                    {
                        mainkml += RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + "\r\n";
                    }
                    else
                    {
                        mainkml += dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + "\r\n";
                    }
                }
                #endregion
            }
            // The style id "ABC" must stay equal to the "#ABC" styleUrl written into the placemark
            // below. Its colours come from the two button back colours and its widths from the two
            // numeric boxes.
            linestyletxt = cr.creatlinearraystyle("ABC", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            // The placemark is glued from fragment fields: the name, then the description, which
            // is the table plus textBox2's text added unescaped. Next come the fixed styleUrl and
            // LineString tags, the altitudeMode taken from LineModecomboBox1's text, and the
            // coordinate lines, ending with lineplaceend.
            kmldata = conplacemarkname + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + placemarkdesc + textBox2.Text + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + mainkml + lineplaceend;
            // The style text comes before the single placemark. The result has no XML declaration
            // and no kml root element.
            return "<Folder><name>线条</name>" + linestyletxt + kmldata + "</Folder>";
        }
  

        /// <summary>
        /// Builds one line placemark per segment in up to three layouts, chosen by isSameColumn,
        /// isinsamexls and isSameRow. The flags are tested in separate ifs, so when several are
        /// true each layout's placemarks are appended in turn. Styles and placemarks are returned
        /// in a Folder named 线段.
        /// </summary>
        public string createLineSegmentKmlWithoutXmlHeader2016616(ZipFile z)//线段KML数据转换
        {
            #region 增加距离这一列  
            // dt refers to the same grid object as dataGridView1, so the column added through dt
            // is seen by every dataGridView1 access below.
            DataGridView dt = dataGridView1;
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();//增加列
            // sum is the index the new column takes. With 5 columns, sum is 4 and the column is
            // inserted at 4, so the former last column moves to index 5. Index 4 then names the
            // distance column for the writes below.
            int sum = dt.Columns.Count - 1;
            column.HeaderText = "当前点与下一点距离";
            dt.Columns.Insert(sum, column);//倒数第二列增加距离
            #endregion

            // When cantuse is true, only the message is shown and no field is reset. The Folder
            // returned at the end is then built from whatever linestyletxt and linecolcet already
            // hold.
            if (cantuse)//如果不是注册用户，则提示不能使用
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
            }
            else
            {
                button4.Enabled = false;//避免在转换过程中弄错参数
                #region //读取起始区域及各种图标的信息及列锁定
                TablehasLonStart = Convert.ToInt32(textBox1.Text);//开始转换的行数
                LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
                LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
                LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
                // The end columns are read only by the same-row layout, which draws from a row's
                // start pair to its end pair.
                endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;//将结束经度的列定下来
                endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;//设置结束纬度的列
                NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;//获取正常图标颜色的列
                NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;//获取正常图标的比例的列
                NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;//获取正常图标颜色的列
                HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;//获取高亮图表颜色列
                HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;//获取高亮图表比例列
                HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;//获取高亮图表链接
                NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;//获取正常标签的比例列
                NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;//获取正常标签的颜色
                HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;//获取高亮标签比例列
                HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;//获取高亮标签颜色
                NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;//获取正常线条的颜色
                NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;//获取正常线条的比例
                HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;//获取高亮线条的颜色
                HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;//获取高亮线条的比例
                // LineHight, set here, is also the height column that the continuous-line method
                // reads. LineHightMode is used only in the two layouts that choose an altitude
                // mode per row.
                LineHight = comboBoxLineHight.SelectedIndex;//高度
                // LonLatColumn is the cell holding a whole coordinate list; it is read only in the
                // isinsamexls layout.
                LonLatColumn = comboBox1LonLatarray.SelectedIndex;//总坐标
                LineHightMode = comboBox1LineMode.SelectedIndex;//高度模式
                #endregion

                #region //这些列标题不定范围，所以一手工勾选方便计算机计算                  
                // On this path the lists and the style and placemark strings are all emptied, so
                // each run starts with no leftover styles or placemarks.
                pointnamearray.Clear();//清除点名数组
                pointdescriptionarray.Clear();//清除点描述数组
                pointpicturearray.Clear();//清除点的图片数组
                kmldata = "";//清除临时KML数据
                linecolcet = "";//合集数据清空
                linestyletxt = "";//样式数据清空
                sameicon = true;
                for (int j = 0; j < IconNameColumns.Items.Count; j++)
                {
                    if (IconNameColumns.GetItemChecked(j))
                    {
                        pointnamearray.Add(j.ToString());
                    }
                }
                // The description columns here come from checkedListBox2, while the
                // continuous-line method reads IconInnerTextColumns.
                for (int j = 0; j < checkedListBox2.Items.Count; j++)
                {
                    if (checkedListBox2.GetItemChecked(j))
                    {
                        pointdescriptionarray.Add(j.ToString());
                    }
                }
                for (int j = 0; j < IconInnerImageColumns.Items.Count; j++)
                {
                    if (IconInnerImageColumns.GetItemChecked(j))
                    {
                        pointpicturearray.Add(j.ToString());
                    }
                }
                #endregion
                string placemarkdesc = "";//下面内容中的气球里的内容
                if (!isreg)
                {
                    placemarkdesc += advertisement;//如果不是注册版的话加上广告
                }
                // Same-column layout: consecutive rows are points, and each pair of usable
                // neighbours (i, i + 1) becomes one two-point LineString. A row with a blank
                // coordinate cell breaks the chain on both sides.
                if (isSameColumn)//同一列经纬度模式
                {
                    // i stops at RowCount - 3, so i + 1 is at most RowCount - 2 and never the
                    // grid's last row. With 10 rows and LonLatStartRow 1, the pairs run from (0,1)
                    // to (7,8).
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                    {
                        // A segment is built only when rows i and i + 1 both have non-empty
                        // longitude and latitude cells.
                        if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")//当经纬度不为空时进行拼装
                        {
                            // placemarkdesc is reset for each segment so the table holds only the
                            // description cells of row i, the segment's start row.
                            placemarkdesc = "";//下面内容中的气球里的内容
                            for (int j = 0; j < pointdescriptionarray.Count; j++)
                            {
                                placemarkdesc += "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</td></tr>";//插入气球里的文字
                            }
                            placemarkdesc = "<table border=\"1\">" + placemarkdesc + "</table>";
                            // The start point takes row i's height and the end point takes row i +
                            // 1's, so a segment can slope. With no height column, both ends share
                            // the numeric box value. An empty height cell throws before the
                            // distance column is removed.
                            if (comboBoxLineHight.Text == "未选定")//如果没有专门的高度列
                            {
                                LineHightd = LineHightNumbericUpdown.Value.ToString();
                                LineHightd1 = LineHightd;
                            }
                            else//如果有专门的高度列
                            {
                                LineHightd = dataGridView1[LineHight, i].Value.ToString();
                                LineHightd1 = dataGridView1[LineHight, i + 1].Value.ToString();
                            }
                            // Each format branch uses a single converter for its distance and for
                            // its coordinate text, so the measured length matches the drawn ends.
                            if (rB_dmsStyle.Checked)
                            {
                                string insertText = "这条线大概长约:";
                                double distince = Math.Round(GetDistance(Convert.ToDouble((dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()))), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()))), 2);
                                placemarkdesc = insertText + distince + "米" + placemarkdesc;
                                // The same rounded value is written as text into the distance
                                // column on row i, the segment's start row. The column, with its
                                // values, is removed before the method returns.
                                dt[sum, i].Value = Math.Round(GetDistance(Convert.ToDouble((dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()))), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()))), 2).ToString();
                                // The order of the text is: the row's picture markup, the distance
                                // sentence, then the table. "]]>" ends the text that cadathead
                                // begins.
                                placemarkdesc = cadathead + creatpointinnerpicture(i) + placemarkdesc + "]]>";
                                // The placemark is named "start到end" and points at "#lineshare".
                                // Its coordinate text is "lon,lat,h lon,lat,h1" with a space
                                // between the points, for example "116.1,39.9,10 116.2,39.8,12".
                                kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + placemarkdesc + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                            }
                            else if (rb_dfmne.Checked)
                            {
                                string insertText = "这条线大概长约:";
                                double distince = Math.Round(GetDistance(Convert.ToDouble((PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()))), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()))), 2);
                                placemarkdesc = insertText + distince + "米" + placemarkdesc;
                                placemarkdesc = cadathead + creatpointinnerpicture(i) + placemarkdesc + "]]>";
                                kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + placemarkdesc + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                            }
                            else if(rbDMSLikeDStyle.Checked)
                            {
                                string insertText = "这条线大概长约:";
                                double distince = Math.Round(GetDistance(Convert.ToDouble((RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()))), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()))), 2);
                                placemarkdesc = insertText + distince + "米" + placemarkdesc;
                                placemarkdesc = cadathead + creatpointinnerpicture(i) + placemarkdesc + "]]>";
                                dt[sum, i].Value=Math.Round(GetDistance(Convert.ToDouble((RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()))), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()))), 2).ToString();
                                kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + placemarkdesc + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                            }
                            else
                            {
                                string insertText = "这条线大概长约:";
                                // With no format selected, the cell text is parsed directly as
                                // degrees for the distance and is copied unchanged into the
                                // coordinates.
                                double distince = Math.Round(GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString())), 2);
                                //distince是两点间的直线距离
                                
                                placemarkdesc = insertText + distince + "米" + placemarkdesc;
                                placemarkdesc = cadathead + creatpointinnerpicture(i) + placemarkdesc + "]]>";
                                dt[sum, i].Value = Math.Round(GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString())), 2).ToString();
            
                                kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + placemarkdesc + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + " " + dataGridView1[LongitudeColumn, i + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, i + 1].Value.ToString() + "," + LineHightd1 + lineplaceend;
                            }
                            // Segments accumulate in linecolcet; kmldata holds only the latest
                            // one.
                            linecolcet += kmldata;
                        }
                    }//一列模式结束
                }
                // Sorted layout: each row already carries a full coordinate list in column
                // LonLatColumn. Each non-blank row becomes one placemark with its own style and
                // altitude mode.
                if (isinsamexls)//整理完毕的模式，也是一个经纬度列模式
                {
                    // This loop and the same-row loop run through the grid's last row (i <
                    // RowCount), unlike the same-column loop.
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)//整理列模式
                    {
                        if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")//当经纬度不为空时进行拼装
                        {
                            // The description starts each row with the advertisement only when
                            // isreg is false. The table tags added after the loop then wrap the
                            // advertisement and the rows together.
                            placemarkdesc = isreg ? "" : advertisement;
                            for (int j = 0; j < pointdescriptionarray.Count; j++)//内页底下的文
                            {
                                // Each row's description is built afresh from row i.
                                placemarkdesc += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString()) + "</td></tr>";
                            }
                            placemarkdesc = "<table border=\"1\">" + placemarkdesc + "</table>";
                            // The four line style values, the height and the altitude mode all
                            // follow one rule. A combo showing 未选定 takes the form control's value
                            // for every row; any other choice takes this row's cell in the chosen
                            // column.
                            if (NormalLineColorcomboBox13.Text == "未选定")
                            {
                                NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                            }
                            else
                            {
                                NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();//先执行
                            }
                            if (NormalLineScalecomboBox12.Text == "未选定")
                            {
                                NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                            }
                            if (HighlightLineColorcomboBox15.Text == "未选定")
                            {
                                HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                            }
                            else
                            {
                                HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                            }
                            if (HightlightLineScalecomboBox14.Text == "未选定")
                            {
                                HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                            }
                            else
                            {
                                HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                            }
                            if (comboBoxLineHight.Text == "未选定")
                            {
                                LineHightd = LineHightNumbericUpdown.Value.ToString();
                            }
                            else
                            {
                                LineHightd = dataGridView1[LineHight, i].Value.ToString();
                            }
                            if (comboBox1LineMode.Text == "未选定")
                            {
                                LineHightModed = LineModecomboBox1.Text;
                            }
                            else
                            {
                                LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                            }
                            // Without checkBoxXmlStyle, each row gets its own style named
                            // "linestyle" plus its index (row 7 gets "linestyle7"), built from the
                            // values just chosen. So 100 kept rows add 100 style blocks.
                            if (!checkBoxXmlStyle.Checked)//如果是非XML模式
                            {
                                linestyleurl = "linestyle" + i.ToString();//先保存好这个url
                                linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);//必须放后面，在确定前面颜色比例后面的数字画新的样式
                            }
                            else
                            {
                                // In XML-style mode the style id is taken from the
                                // comboBoxPairStyletag column. The style text itself is copied
                                // verbatim from three further columns.
                                linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();//样式标签保存
                                // A style cell is appended only if linestyletxt does not already
                                // contain its text, so rows that share a style add it once. The
                                // test is a plain substring check, so a cell whose text already
                                // appears inside an earlier style is skipped as well.
                                if (!linestyletxt.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                {
                                    linestyletxt += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();//样式加入,这里应该只取完整的一个样式
                                }
                                if (!linestyletxt.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                {
                                    linestyletxt += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();//样式加入,这里应该只取完整的一个样式
                                }
                                if (!linestyletxt.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                {
                                    linestyletxt += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();//样式加入,这里应该只取完整的一个样式
                                }
                            }
                            // The raw cell text is written only when no converter format is
                            // selected. The altitude-mode text is written as it is.
                            if (!rB_dmsStyle.Checked && !rb_dfmne.Checked && !rbDMSLikeDStyle.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + placemarkdesc + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, i].Value.ToString() + lineplaceend;
                            }
                            else if (rb_dfmne.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + placemarkdesc + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), PTKdmf2d) + lineplaceend;
                            }
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + placemarkdesc + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), RTKdmf2d) + lineplaceend;
                            }
                            else
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + placemarkdesc + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), dmf2d) + lineplaceend;
                            }
                            // The ",0" ending each point in the coordinate text becomes "," plus
                            // the height, so "116.1,39.9,0" with height 50 gives "116.1,39.9,50".
                            // The name and the description stay as they are.
                            int coordstart = kmldata.LastIndexOf(linemodend) + linemodend.Length;
                            // LastIndexOf picks the linemodend written just before the
                            // coordinates, so an earlier copy in the name or description is passed
                            // over. Only the tail from that point, which includes lineplaceend,
                            // goes through ZeroHeightsTo.
                            kmldata = kmldata.Substring(0, coordstart) + ZeroHeightsTo(kmldata.Substring(coordstart), LineHightd);
                            linecolcet += kmldata;
                        }
                    }//整理列模式结束
                }
                // Same-row layout: each row holds both ends, the start in LongitudeColumn and
                // LatitudeColumn and the end in endLongitudeColumn and endLatitudeColumn, and
                // becomes one two-point line.
                if (isSameRow)//采用同一行起点终点模式
                {
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)//同一行起点终点模式
                    {
                        // A row is used when its start longitude and latitude are non-blank; the
                        // end cells are read as they stand.
                        if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            placemarkdesc = "";
                            for (int j = 0; j < pointdescriptionarray.Count; j++)
                            {
                                // Descriptions here are a run of "<hr>header:value</hr>" items,
                                // escaped, with no table and no advertisement.
                                placemarkdesc += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                            }
                            if (NormalLineColorcomboBox13.Text == "未选定")
                            {
                                NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                            }
                            else
                            {
                                NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();//先执行
                            }
                            if (NormalLineScalecomboBox12.Text == "未选定")
                            {
                                NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                            }
                            if (HighlightLineColorcomboBox15.Text == "未选定")
                            {
                                HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                            }
                            else
                            {
                                HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                            }
                            if (HightlightLineScalecomboBox14.Text == "未选定")
                            {
                                HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                            }
                            else
                            {
                                HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                            }

                            if (comboBoxLineHight.Text == "未选定")
                            {
                                LineHightd = LineHightNumbericUpdown.Value.ToString();
                            }
                            else
                            {
                                LineHightd = dataGridView1[LineHight, i].Value.ToString();
                            }
                            if (comboBox1LineMode.Text == "未选定")
                            {
                                LineHightModed = LineModecomboBox1.Text;
                            }
                            else
                            {
                                LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                            }
                            // Every row in this layout gets its own style "linestyle" + i; there
                            // is no XML-style branch here.
                            linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                            // Same order as in the sorted mode: the raw cell text is written only
                            // when no converter format is selected.
                            if (!rB_dmsStyle.Checked && !rbDMSLikeDStyle.Checked && !rb_dfmne.Checked)
                            {
                                // Both ends use the same height LineHightd, so these segments are
                                // level. "#linestyle" + i is written directly before the
                                // conattiduemode fragment.
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + placemarkdesc + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + " " + dataGridView1[endLongitudeColumn, i].Value.ToString() + "," + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + LineHightd + lineplaceend;
                            }
                           
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + placemarkdesc + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            else if (rb_dfmne.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + placemarkdesc + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            else
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + placemarkdesc + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            placemarkdesc = "";
                            linecolcet += kmldata;
                        }
                    }
                }

                // For the single-column mode, one shared style "lineshare" built from the button
                // and numeric values is appended to linestyletxt, after any per-row styles. Every
                // single-column segment above points at "#lineshare".
                if (isSameColumn)
                {
                    linestyletxt = linestyletxt + cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
                }
            }
            // Count - 2 is the column inserted at sum, because one column was added after sum was
            // taken. With 5 original columns there are now 6, and index 4 is removed. This line
            // also runs on the cantuse path, and it is reached only if nothing above throws.
            dt.Columns.RemoveAt(dt.Columns.Count - 2);
            // The styles come before the placemarks in the Folder. When isSameColumn is set, the
            // shared "lineshare" style is the last of the styles.
            return "<Folder><name>线段</name>" + linestyletxt + linecolcet + "</Folder>";
        }


    
       
    }
}
