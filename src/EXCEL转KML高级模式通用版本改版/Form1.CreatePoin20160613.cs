/*
 * Turns rows of dataGridView1 into point placemarks and saves them as KML packed into a KMZ with
 * the icon files they reference. A first pass sums segment lengths over the row range into
 * starttoenddistance. Then one of two paths runs. If comboBox1kindtag names a column, rows are
 * wrapped in Folders by category and saved through saveFileDialog1, and the method returns.
 * Otherwise each row becomes one placemark carrying distance lines and altitude, and the ticked
 * ogr2ogr conversions follow. Both paths share form fields such as kmldata, IconSyle, pics and
 * distanceList: most are reset near the start, and pics is cleared after zipping.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1
    {
        /// <summary>
        /// Builds a point KML/KMZ from grid rows startrow up to, but not including, endrow. With a
        /// category column chosen, rows are grouped into Folders and the method returns early.
        /// Otherwise every row becomes a top-level placemark that carries distances and altitude,
        /// and the optional GIS conversions run.
        /// </summary>
        public void createpoin20160613(int startrow, int endrow, String savepath) {
            // Convert.ToInt32 throws FormatException if the textbox is empty or holds text that is
            // not an integer. In that case the run stops here, before the longitude and latitude
            // checks below.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);//图层表头从之前的第几行开始，主要为FOLDER
            // The textbox holds a 1-based row number, so 1 is subtracted here. The distance pass
            // uses the same startrow..endrow range as the per-row pass.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;//经纬度字段从第几行开始

            #region 判断经纬度表头是否选择
            // Every early exit re-enables button3, so the user can start another run after a
            // rejected one.
            if (LongitudeColumncomboBox1.Text == "未选定")
            {
                // The method returns at this point, before the shared strings and lists are
                // cleared. kmldata, IconSyle and the lists keep whatever the previous run left in
                // them until the next run that passes both checks.
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                button3.Enabled = true;
                return;
            }
            // Longitude is checked first. When both combo boxes show "未选定", only the longitude
            // message appears.
            if (LatitudeColumncomboBox1.Text == "未选定")
            {
                // Here button3 is enabled before the message box is shown, not after. Either way
                // it is enabled by the time the method returns.
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
            #endregion

            #region 配置 各字段所在的列序号，将之，存储于加载入KML碎片后含有占位符的KML差分  替换表格
            // Each SelectedIndex is used directly as a grid column index for every row read below.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;//经度所在列
            // These indices are taken whatever the combo box shows. The branches below read a cell
            // through them only when the matching combo box text is not "未选定".
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;//纬度所在列
            // AltColumn is read only in the flat path, and only when AltcomBox is not on "未选定".
            // The grouped path writes no altitude.
            AltColumn = AltcomBox.SelectedIndex;
            // Each icon and label index below picks the grid column used for that style property.
            // It is used only when its combo box text is not "未选定". A blank cell still falls back
            // to the form control.
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;///正常图标颜色的字段
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;//正常图标比例的字段
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;//正常时，图标的图片位置
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;//高亮时，图标颜色的字段
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;//高亮时 图标比例的字段
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;//高亮时，图标图片文件的字段
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;//正常时，标签比例的字段
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;//正常时，标签颜色的字段
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;//高亮时，标签比例的字段
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;//高亮时，标签颜色的字段
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;//正常时，线颜色的字段
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;//正常时，线宽的字段
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;//高亮时，线颜色的字段
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;//高亮时，线宽的字段
            // kindtag is the grouping column. Its combo box text decides which of the two output
            // paths runs, and its cells supply the Folder names.
            kindtag = comboBox1kindtag.SelectedIndex;
            #endregion 

            // These containers and strings are form fields that survive between runs, so they are
            // cleared first. Otherwise placemarks, styles and distances from the last conversion
            // would be appended again.
            pointnamearray.Clear();//命名向量容器 初始化
            pointdescriptionarray.Clear();//标签内文本向量容器 初始化
            pointpicturearray.Clear();//标签内图片向量容器 初始化
            // targetexcellist is refilled below from the checked items of targetexcelname.
            // Clearing it first stops positions from the last run from piling up.
            targetexcellist.Clear();
            htmltablelist.Clear();
            // pointcolect collects the closed Folder blocks of the grouped path through Append.
            // Clearing it keeps Folders from an earlier grouped run out of this document.
            pointcolect.Clear();
            description = "";//标签内文本 字符串置空 
            yyfg = "";//要素名前缀字符串置空
            // kmldata accumulates placemark text. In the grouped path it is reset after each
            // Folder is closed. In the flat path it finally becomes the whole document string.
            kmldata = "";//KML片段字符串置空
            // kmldata2 is built in step with kmldata in the grouped path, using
            // creatpointinnerpicture for the picture part, and is later set to a full document
            // there. In the flat path only the name fragment is appended to it.
            kmldata2 = "";//另外KML片段字符串置空
            // IconSyle gathers the style XML. It is placed between the document name and the
            // placemarks, so every style appears before the styleUrl text that refers to it.
            IconSyle = "";//图标样式置空
            plackname = "";//命名变量置空
            distanceList.Clear();
            linedistance = 0;
            // starttoenddistance must start at 0 because the first pass only adds to it. Without
            // this reset, the total from the previous run would carry over and inflate every
            // distance-to-end figure.
            starttoenddistance = 0;

            #region 将要素命名向量容器初始化 ，得到哪些列被名字列表选中，并将它们加入到要素命名向量容器 中
            // Checked positions are stored as strings and turned back into column indices with
            // Convert.ToInt32 wherever they are read.
            for (int e = 0; e < IconNameColumns.Items.Count; e++)
            {
                // The item's position e is stored, and that value is later converted back and used
                // directly as a grid column index. So item e of this list stands for grid column
                // e.
                if (IconNameColumns.GetItemChecked(e))
                {
                    pointnamearray.Add(e.ToString());
                }
            }
            #endregion
            #region 将标签内文本向量容器初始化，并将标签内文本列表中被选中的列加入到 标签内文本向量容器 中
            // The description columns are stored in list order, and the fields appear in the
            // balloon in that same order, in both the grouped and the flat layout.
            for (int l = 0; l < IconInnerTextColumns.Items.Count; l++)
            {
                if (IconInnerTextColumns.GetItemChecked(l))
                {
                    pointdescriptionarray.Add(l.ToString());
                }
            }
            #endregion
            #region 将标签内图片向量容器初始化 ，并将 标签内图片列表中被选中的列加入到标签内图片向量容器中
            // Checked picture columns are recorded by position, in the same way as the name and
            // description columns above.
            for (int r = 0; r < IconInnerImageColumns.Items.Count; r++)
            {
                if (IconInnerImageColumns.GetItemChecked(r))
                {
                    pointpicturearray.Add(r.ToString());
                }
            }
            #endregion
            #region 将 标签内表格  容器初始化 并加入到   标签内表格  容器 中
            // Each column recorded here has its cell text passed through Excel2Html for every
            // placemark. The HTML is appended after the description fields, in list order.
            for (int r = 0; r < checkedListBoxTable.Items.Count; r++)
            {
                if (checkedListBoxTable.GetItemChecked(r))
                {
                    htmltablelist.Add(r.ToString());
                }
            }
            #endregion
            #region 将 附表字段列表_转换表格列表容器 容器初始化 并加入到  附表字段列表_转换表格列表容器  容器 中
            // Checked entries of targetexcelname are recorded by position in targetexcellist,
            // which was cleared above.
            for (int r = 0; r < targetexcelname.Items.Count; r++)
            {
                if (targetexcelname.GetItemChecked(r))
                {
                    targetexcellist.Add(r.ToString());
                }
            }
            #endregion


            //计算起点到终点的总距离
            distanceList.Clear();
            // linedistance is overwritten by each segment in the loop below, so its starting value
            // does not affect starttoenddistance.
            linedistance = 0;

            // First pass: adds up the distance of every consecutive pair of valid points into
            // starttoenddistance. The per-row pass needs this total to print the distance left to
            // the end point.
            for (int l = startrow; l < endrow; l++)
            {


                // Only the longitude cell is null-checked. A row with empty longitude or latitude
                // text is skipped and breaks the chain of segments.
                if (dataGridView1[LongitudeColumn, l].Value != null && dataGridView1[LongitudeColumn, l].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, l].Value.ToString().Trim() != "")  //经纬度所在列无值的为无效经纬度
                {
                    if (rB_dmsStyle.Checked)
                    {
                        // A segment is counted only when the next row also has both coordinates.
                        // The last grid row never starts a segment.
                        if (l < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, l + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, l + 1].Value).Trim() != "")
                        {

                            // GetDistance takes latitude before longitude for each point. The
                            // chosen radio button decides how each cell is turned into decimal
                            // degrees.
                            linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, l].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, l].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, l + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, l + 1].Value.ToString())));
                            // For four valid rows with segments of 100, 200 and 50 m,
                            // starttoenddistance ends at 350. The flat pass later subtracts the
                            // distance covered so far from this total.
                            starttoenddistance += linedistance;
                        }
                    }
                    else if (rb_dfmne.Checked)
                    {
                        // Convert.ToString turns a null cell into an empty string, so a next row
                        // whose cell is null ends the segment here instead of throwing.
                        if (l < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, l + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, l + 1].Value).Trim() != "")
                        {

                            linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, l].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, l].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, l + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, l + 1].Value.ToString())));
                            starttoenddistance += linedistance;
                        }
                    }
                    else if (rbDMSLikeDStyle.Checked)
                    {
                        if (l < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, l + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, l + 1].Value).Trim() != "")
                        {
                            // Each of the four branches computes the segment from row l to row l +
                            // 1 in the same way. Only the function that turns the cell text into
                            // degrees differs.
                            linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, l].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, l].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, l + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, l + 1].Value.ToString())));
                            starttoenddistance += linedistance;
                        }
                    }
                    else
                    {
                        if (l < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, l + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, l + 1].Value).Trim() != "")
                        {

                            // Without a format radio button, the cells are parsed as decimal
                            // degrees using the current culture's number format.
                            linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, l].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, l].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, l + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, l + 1].Value.ToString()));
                            starttoenddistance += linedistance;
                        }
                    }
                }
            }
            // linedistance and distanceList are reset because the per-row pass below rebuilds
            // them. starttoenddistance is left untouched on purpose.
            distanceList.Clear();
            linedistance = 0;
            // Any grouping column other than "未选定" sends the method down the grouped path. That
            // path ends with its own save, archive and return, so the flat code after this block
            // runs only without grouping.
            if (comboBox1kindtag.Text != "未选定")
            {

                // The first group name comes from startrow. Rows before
                // the first change of value are collected under that name.
                temp1 = dataGridView1[kindtag, startrow].Value.ToString();
                // A new Folder starts whenever the category differs from the previous group. For
                // category values A, A, B, A, three Folders are written, named A, B and A, and the
                // second A is not merged with the first.
                for (int row = startrow; row < endrow; row++)
                {
                    // A row whose category equals the current group keeps adding to kmldata. A
                    // different value closes the current Folder in the else branch.
                    if (dataGridView1[kindtag, row].Value.ToString() == temp1)
                    {
                        // A row with a null longitude cell adds no placemark and no style. Its
                        // category has already been compared, so it still counts toward the
                        // current group.
                        if (dataGridView1[LongitudeColumn, row].Value != null)
                        {
                            // With blank longitude or latitude text, no placemark is written, but
                            // the style code after this if still runs for the row. Its style ids
                            // then use the plackname left from the last row that set it.
                            if (dataGridView1[LongitudeColumn, row].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row].Value.ToString().Trim() != "")
                            {
                                // The name from creatpointname(row) is used both as the placemark
                                // name and as the prefix of this row's style ids.
                                plackname = creatpointname(row);

                                // yyfg becomes the styleUrl of the placemark. It must match the id
                                // of a style written into IconSyle below: "ABC" for the shared
                                // style, or the per-row "号塔" or "号塔正常" ids.
                                if (!IsShareIconMode)
                                {
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            // In XML-style mode the styleUrl text is taken as
                                            // written in the comboBoxPairStyletag column. It has
                                            // to match an id inside one of the style XML blocks
                                            // appended from the other style columns.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, row].Value.ToString();
                                        }
                                        else
                                        {
                                            // For example, plackname "A1" on row 5 gives "A15号塔".
                                            // The same expression is passed to creatzdyiconfrom
                                            // further down, which keeps the two in agreement.
                                            yyfg = plackname + row + "号塔";
                                        }
                                    }
                                    else
                                    {
                                        // Without highlight mode, the placemark points straight at
                                        // the normal style, whose id ends in "号塔正常", and no pair
                                        // style is built.
                                        yyfg = plackname + row + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // The styleUrl choice reads IsShareIconMode, while the style
                                    // block below reads ShareIconCheckedBox.Checked. The "ABC"
                                    // reference finds its style only when both agree.
                                    yyfg = "ABC";
                                }
                                //要素命名语句集合
                                //取得placemarkname 字符串 conplacemarkname 为前缀词 plackname为变量词  消除全局变量plackname在定义时赋给它初始值即名称列中最后一个选择列转成的字符串的情形
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                // kmldata2 gets the same placemark text as kmldata, except that
                                // its picture part comes from creatpointinnerpicture instead of
                                // creatpointinnerpictureforkmz.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                //取得Description字符串——取得 KML中的标签内文本的全部内容
                                //关联图片路径标签集合
                                for (int l = 0; l < pointdescriptionarray.Count; l++)
                                {
                                    // In this grouped path, description fields are written as
                                    // "<hr>header:value" pairs, not as table rows.
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[l])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[l]), row].Value.ToString() + "</hr>";
                                }
                                // Each checked table column adds the Excel2Html output of its cell
                                // after the hr fields. The output is appended as returned.
                                for (int l = 0; l < htmltablelist.Count; l++)
                                {
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[l]), row].Value.ToString());
                                }
                                // The advertisement text is appended unless the program is
                                // registered and checkBox1 is ticked.
                                if (!isreg)
                                {
                                    // Because description is cleared after each placemark, the
                                    // advertisement text goes only into this row's balloon and is
                                    // not repeated in later ones.
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    // checkBox1 is consulted only when isreg is true. An
                                    // unregistered run appends the text whatever checkBox1 says.
                                    if (!checkBox1.Checked)
                                    {
                                        description = description + System.Environment.NewLine + advertisement;
                                    }
                                }

                                // The placemark is assembled as name fragment, cadathead, picture
                                // part, description, cadatend, yyfg, yyyy, longitude, a comma and
                                // latitude, then qjzbsj. Longitude comes before latitude, which is
                                // the coordinate order KML uses.
                                if (rB_dmsStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;

                                }

                                else if (rb_dfmne.Checked)
                                {
                                    // The same layout as the branch above, with PTKdmf2d
                                    // converting both coordinates.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;

                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    // The same layout, with RTKdmf2d converting both coordinates.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                }
                                else
                                {


                                    // Raw cell text is written unchanged, including any
                                    // surrounding spaces. Trim was used only for the emptiness
                                    // test.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                                }
                            }

                            // description is cleared so the next placemark does not inherit this
                            // row's text.
                            description = "";
                            // Each style property follows the same rule. "未选定" means the form
                            // control's value is used. Otherwise the row's cell is used, and the
                            // control's value is the fallback when that cell is blank.
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                // The colour button's BackColor is the default. ToHexColor's
                                // result goes into NormalIconColord, the same field a typed cell
                                // colour fills, so creatzdyplacemarkstyle receives both in one
                                // place.
                                NormalIconColord = ToHexColor((Color)NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                // A non-blank cell is written as typed, with no check of its form.
                                // Only a blank cell falls back to the button colour.
                                if (dataGridView1[NormalIconColor, row].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked)
                                    {
                                        // With checkBox5 ticked, the cell holds a level number
                                        // that getColorFromLevelNumber maps to a colour, not a
                                        // colour value.
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());
                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();
                                    }
                                }
                                else
                                {
                                    NormalIconColord = ToHexColor((Color)NormalIconColorButton8.BackColor);
                                }
                            }
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                // NumericUpDown.Value is a decimal. ToString formats it with the
                                // current culture, and that text goes into the style as the scale.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                // The scale comes from one of three sources: the cell, scaled by
                                // the checkBox6 formula; the cell text as written; or, for a blank
                                // cell, "0.0" or the form default.
                                if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked)
                                    {
                                        // The decimal arithmetic evaluates as base + (cell /
                                        // numericUpDown8 * numericUpDown6). For example, base 1,
                                        // cell 50, numericUpDown8 100 and numericUpDown6 2 give 1
                                        // + 0.5 * 2 = 2. A zero in numericUpDown8 throws
                                        // DivideByZeroException.
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        // Without checkBox6, the cell text becomes the scale
                                        // exactly as written. It is not trimmed in this path.
                                        NormalIconScald = dataGridView1[NormalIconScal, row].Value.ToString();
                                    }
                                }
                                else if (checkBox6.Checked)
                                {
                                    // With checkBox6 ticked, a blank scale cell gives scale 0.0,
                                    // not the default.
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                            }
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // The href keeps only the file name because every file in pics is
                                // zipped to the archive root. The full path goes into pics, and
                                // the Contains check keeps each icon in the list once.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else
                            {
                                // A blank cell falls back to the NormalIcon image path, the same
                                // file used when no href column is chosen.
                                if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "")
                                {
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, row].Value.ToString());
                                    // Each Add is guarded by Contains, and the whole list passes
                                    // through DedupStringList again before zipping.
                                    if (!pics.Contains(dataGridView1[NormalIconHref, row].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[NormalIconHref, row].Value.ToString());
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
                            }
                            // Label colour cells are used as typed. The level-number mapping of
                            // checkBox5 applies only to the normal icon colour.
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor((Color)NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor((Color)NormalLabelColorbutton8.BackColor);
                                }
                            }
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                if (checkBox6.Checked)
                                {
                                    if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "")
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
                            // Highlight icon colour cells have no level-number option. The cell
                            // text or the HiglightIconColorButton colour is used directly.
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor((Color)HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor((Color)HiglightIconColorButton.BackColor);
                                }
                            }
                            // Highlight icon scale takes the cell text directly. The checkBox6
                            // formula applies only to the normal icon scale.
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                            }
                            // The highlight icon gets the same href handling as the normal icon:
                            // the file name goes into the style and the full path into pics.
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, row].Value.ToString());
                                    if (!pics.Contains(dataGridView1[HighlightIconHref, row].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[HighlightIconHref, row].Value.ToString());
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
                            }
                            // Highlight label colour follows the same rule: a non-blank cell as
                            // typed, otherwise the HiglightLabelColorbutton colour.
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor((Color)HiglightLabelColorbutton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor((Color)HiglightLabelColorbutton.BackColor);
                                }
                            }
                            // Highlight label scale takes the cell text when it is not blank,
                            // otherwise the HiglightLabelScal value.
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                            }
                            // In shared-icon mode IconSyle is replaced rather than appended, so
                            // the document holds a single "ABC" style built only from the form
                            // controls.
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode)//当前为高亮模式，要判断是用表格容器的样式还是线路要素自己的样式——根据 当前为高亮模式 和 表格容器的同上解析选项 这两个条件的联立判断
                                {
                                    // The shared style is built from the form controls alone. Its
                                    // icon arguments are the full BackgroundImage.Tag paths,
                                    // whereas the per-row styles receive file names only.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor((Color)NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor((Color)NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor((Color)HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor((Color)HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    // Without highlight mode, only a normal style is built, under
                                    // the same "ABC" id the placemarks point to.
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor((Color)NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor((Color)NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {
                                // Per-row styles are appended to IconSyle, so each valid row adds
                                // its own entries to the style block.
                                if (isHightlightMode)
                                {
                                    // A ticked checkBoxXmlStyle means the style XML comes from
                                    // grid cells rather than from creatzdyiconfrom and
                                    // creatzdyplacemarkstyle.
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        // Per-row mode appends a style pair for "号塔", with its
                                        // normal and highlight styles, named from plackname and
                                        // the row index. This makes the ids unique per row.
                                        IconSyle += creatzdyiconfrom(plackname + row + "号塔") + creatzdyplacemarkstyle(plackname + row + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + row + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // In XML-style mode the cells hold ready-made style XML.
                                        // The substring Contains check stops the same block from
                                        // being appended twice when several rows share it.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString();
                                        }

                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    // In normal-only mode each row adds a single style whose id
                                    // matches the "号塔正常" styleUrl set for yyfg.
                                    IconSyle += creatzdyplacemarkstyle(plackname + row + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }
                        }
                    }
                    else//新的文件夹段
                    
                    {
                        // The collected placemarks are wrapped in a Folder under the previous
                        // group name before temp1 switches to the new value.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        // temp1 takes the value that triggered the change, so this row becomes the
                        // first member of the new group.
                        temp1 = dataGridView1[kindtag, row].Value.ToString();
                        // pointcolect now holds this Folder. Later Folders follow it in grid
                        // order.
                        pointcolect.Append(kmldata);
                        // Setting kmldata to null is harmless for the concatenation below, because
                        // C# treats a null string operand as empty.
                        kmldata = null;

                        // From here the new group's first row is handled exactly as in the
                        // matching-category branch above. A change to placemark or style building
                        // has to be made in both branches, and in the flat path.
                        if (dataGridView1[LongitudeColumn, row].Value != null)
                        {
                            if (dataGridView1[LongitudeColumn, row].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row].Value.ToString().Trim() != "")
                            {
                                // As in the first branch, plackname names the placemark and
                                // prefixes this row's style ids.
                                plackname = creatpointname(row);

                                if (!IsShareIconMode)
                                {
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, row].Value.ToString();
                                        }
                                        else
                                        {
                                            yyfg = plackname + row + "号塔";
                                        }
                                    }
                                    else
                                    {
                                        yyfg = plackname + row + "号塔正常";
                                    }
                                }
                                else
                                {
                                    yyfg = "ABC";
                                }
                                //要素命名语句集合

                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                // kmldata2 is not reset when a Folder closes, so it keeps growing
                                // across groups while kmldata restarts with each group.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                //标签内容集合
                                for (int l = 0; l < pointdescriptionarray.Count; l++)
                                {
                                    // The grouped layout again writes "<hr>header:value" pairs,
                                    // the same as in the first branch.
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[l])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[l]), row].Value.ToString() + "</hr>";
                                }
                                for (int l = 0; l < htmltablelist.Count; l++)
                                {
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[l]), row].Value.ToString());
                                }
                                if (!isreg)
                                {
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (!checkBox1.Checked)
                                    {
                                        description = description + System.Environment.NewLine + advertisement;
                                    }
                                }

                                // The coordinate branches match the first branch one for one. The
                                // output is lon,lat text closed by qjzbsj.
                                if (rB_dmsStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;

                                }
                                else if (rb_dfmne.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;

                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                                }
                            }
                            // Clearing description here mirrors the first branch. The next row,
                            // whichever branch handles it, starts from an empty balloon.
                            description = "";
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                NormalIconColord = ToHexColor((Color)NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, row].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked)
                                    {
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());
                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();
                                    }
                                }
                                else
                                {
                                    NormalIconColord = ToHexColor((Color)NormalIconColorButton8.BackColor);
                                }
                            }
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked)
                                    {
                                        // This is the same rule as in the first branch. For base
                                        // 0.5, cell 10, numericUpDown8 10 and numericUpDown6 1,
                                        // the scale is 0.5 + 10 / 10 * 1 = 1.5.
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = dataGridView1[NormalIconScal, row].Value.ToString();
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
                            }
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // When no href column is chosen, the NormalIcon file goes into
                                // pics and its name into the style.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }

                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "")
                                {
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, row].Value.ToString());
                                    if (!pics.Contains(dataGridView1[NormalIconHref, row].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[NormalIconHref, row].Value.ToString());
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
                            }
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor((Color)NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor((Color)NormalLabelColorbutton8.BackColor);
                                }
                            }
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                if (checkBox6.Checked)
                                {
                                    if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "")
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
                                HighlightIconColord = ToHexColor((Color)HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor((Color)HiglightIconColorButton.BackColor);
                                }
                            }
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                            }
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, row].Value.ToString());
                                    if (!pics.Contains(dataGridView1[HighlightIconHref, row].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[HighlightIconHref, row].Value.ToString());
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
                            }
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor((Color)HiglightLabelColorbutton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor((Color)HiglightLabelColorbutton.BackColor);
                                }
                            }
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                            }
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode)//当前为高亮模式，要判断是用表格容器的样式还是线路要素自己的样式——根据 当前为高亮模式 和 表格容器的同上解析选项 这两个条件的联立判断
                                {
                                    // The shared style is replaced, not appended, so its final
                                    // content comes from the form controls as they stand.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor((Color)NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor((Color)NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor((Color)HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor((Color)HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor((Color)NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor((Color)NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {
                                if (isHightlightMode)
                                {
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        // The style ids again follow the yyfg naming: plackname,
                                        // row and a fixed suffix.
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + row + "号塔") + creatzdyplacemarkstyle(plackname + row + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + row + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // The XML blocks are compared as plain substrings of
                                        // IconSyle. A block that already occurs inside a longer
                                        // one is not added again.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    IconSyle += creatzdyplacemarkstyle(plackname + row + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }
                        }
                    }

                }
                // The loop only closes a Folder when the value changes, so the last group is
                // closed here.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                // If every row had the same category, pointcolect ends up with exactly one Folder,
                // appended here.
                pointcolect.Append(kmldata);

                // The filter offers only *.kml, although the result is repackaged as .kmz below.
                saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
                // Here the save dialog only gates the write and supplies the document name. The
                // file itself still goes to savepath. After a cancel, nothing is written.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Both document strings wrap the same style block and folders. Only kmldata3
                    // is written to disk.
                    kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension((saveFileDialog1.FileName)) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                    // kmldata2 receives the same document text as kmldata3. Only kmldata3 goes to
                    // disk.
                    kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension((saveFileDialog1.FileName)) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                    // The extension check is case-sensitive, so a path ending in ".KML" gets
                    // ".kml" appended.
                    if (System.IO.Path.GetExtension(savepath) != ".kml")
                    {
                        // A savepath with no extension, such as "route", becomes "route.kml".
                        // ChangeExtension below then gives "route.kmz" for the archive.
                        savepath += ".kml";
                    }
                    // File.WriteAllText with Encoding.UTF8 writes a byte order mark and replaces
                    // any file already at savepath.
                    System.IO.File.WriteAllText(savepath, kmldata3, Encoding.UTF8);
                    // The KML itself goes into pics so that it is zipped together with the icons
                    // it references.
                    pics.Add(savepath);


                    // A new archive object is created for this save, so the archive holds only the
                    // files listed in pics.
                    Ionic.Zip.ZipFile zipfiles1 = new Ionic.Zip.ZipFile();
                    // The deduplicated list replaces pics before its strings go to AddFiles.
                    pics = DedupStringList(pics);
                    var bbb1 = pics.OfType<string>();
                    // The empty directory argument puts every file at the archive root. This flat
                    // layout is what the file-name-only hrefs rely on.
                    zipfiles1.AddFiles(bbb1, "");
                    // The archive goes beside savepath under the same name with the .kmz
                    // extension.
                    zipfiles1.Save(System.IO.Path.ChangeExtension(savepath, ".kmz"));
                    // The loose .kml is deleted once the .kmz exists. The archive is then
                    // extracted into a folder named after the file.
                    System.IO.File.Delete(savepath);
                    unzip(System.IO.Path.ChangeExtension(savepath, ".kmz"), System.IO.Path.GetDirectoryName(savepath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(savepath));
                    // pics is cleared only when the dialog was accepted. After a cancel it keeps
                    // this run's icon paths, and they can reach the next run's archive.
                    pics.Clear();
                }
                button3.Enabled = true;
                return;
            }


            // Flat path: no grouping. Each valid row adds a placemark with distance info and
            // altitude to kmldata.
            for (int row = startrow; row < endrow; row++)
            {
                // Rows count as valid by the same test as in the first pass. This keeps
                // distanceList in step with the segments summed into starttoenddistance.
                if (dataGridView1[LongitudeColumn, row].Value != null && dataGridView1[LongitudeColumn, row].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, row].Value.ToString().Trim() != "")
                {
                    // plackname serves as both the placemark name and the per-row style id prefix,
                    // as in the grouped path.
                    plackname = creatpointname(row);

                    // The styleUrl selection matches the grouped path: "ABC", an XML-style tag
                    // from a cell, or an id built from plackname and row.
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode)
                        {
                            if (checkBoxXmlStyle.Checked)
                            {
                                yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, row].Value.ToString();
                            }
                            else
                            {
                                yyfg = plackname + row + "号塔";
                            }
                        }
                        else
                        {
                            yyfg = plackname + row + "号塔正常";
                        }
                    }
                    else
                    {
                        yyfg = "ABC";
                    }
                    //要素命名语句集合
                    //取得placemarkname 字符串 conplacemarkname 为前缀词 plackname为变量词  消除全局变量plackname在定义时赋给它初始值即名称列中最后一个选择列转成的字符串的情形
                    kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                    // In this path kmldata2 gets only the name fragment. The document written
                    // below is built from kmldata.
                    kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                    //取得Description字符串——取得 KML中的标签内文本的全部内容
                    //关联图片路径标签集合
                    for (int l = 0; l < pointdescriptionarray.Count; l++)
                    {
                        // Here the description fields form rows of a bordered HTML table, wrapped
                        // in the table tag just below.
                        description = description + "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[l])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[l]), row].Value.ToString() + "</td></tr>";
                    }
                    // The table wrapper is added even when no description column is checked, which
                    // gives an empty bordered table in the balloon.
                    description = "<table border=\"1\">" + description + "</table>";
                    for (int l = 0; l < htmltablelist.Count; l++)
                    {
                        // Excel2Html output follows the table, in the order of the checked
                        // columns.
                        description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[l]), row].Value.ToString());
                    }

                    // The advertisement rule is the same as in the grouped path: it is added
                    // unless isreg is true and checkBox1 is ticked.
                    if (!isreg)
                    {
                        description = description + System.Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if (!checkBox1.Checked)
                        {
                            description = description + System.Environment.NewLine + advertisement;
                        }
                    }
                    // Without an altitude column the altitude is 0. The altitudeMode text is taken
                    // from comboBox2 as it stands.
                    if (AltcomBox.Text == "未选定")
                    {
                        // altText closes the coordinates, altitudeMode, Point and Placemark. It
                        // takes the place of qjzbsj, which the grouped path uses to end each
                        // placemark.
                        altText = ",0</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                    }
                    else
                    {
                        // The altitude cell is written as text with no blank check. An empty cell
                        // gives "lon,lat," with nothing after the last comma.
                        altText = "," + dataGridView1[AltColumn, row].Value.ToString() + "</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                    }
                    // Each branch computes the distance lines first and then writes the placemark,
                    // so the lines are in description before it is placed into the placemark.
                    if (rB_dmsStyle.Checked)
                    {

                        // A distance is computed only when the next row has coordinates. The last
                        // valid point of a run gets no distance lines.
                        if (row < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, row + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, row + 1].Value).Trim() != "")
                        {
                            // linedistance is the segment from this row to the next. It is printed
                            // as the first of the three distance lines.
                            linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, row + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, row + 1].Value.ToString())));
                            // distanceList gains one entry for each row that starts a segment, so
                            // its last entry belongs to the current row.
                            distanceList.Add(linedistance);
                            // The sum leaves out the segment just added, which gives the distance
                            // from the start to this row. For segments 100, 200 and 50 m, the
                            // third row gets 300 m from the start and total − 300 to the end.
                            for (int dd = 0; dd < distanceList.Count - 1; dd++)
                            {
                                // fulldistance is not declared in this method. It keeps its value
                                // between rows unless reset, which is why it is set back to 0
                                // below.
                                fulldistance += (double)distanceList[dd];
                            }
                            // distanceList grows whether or not distance_checkBox is ticked. The
                            // figures for the rows that are shown still include every earlier
                            // segment.
                            if (distance_checkBox.Checked)
                            {
                                // The distance lines are put before the field table, so they show
                                // first in the balloon.
                                description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                            }
                            // fulldistance is rebuilt from distanceList for every row, so it must
                            // go back to 0 here.
                            fulldistance = 0;
                        }
                        // The same converter feeds the distance and the placemark position, so
                        // both come from one reading of each cell.
                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + altText;
                    }
                    else if (rb_dfmne.Checked)
                    {
                        if (row < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, row + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, row + 1].Value).Trim() != "")
                        {
                            // This segment uses PTKdmf2d, matching the first pass, so the per-row
                            // figures add up to starttoenddistance.
                            linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, row + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, row + 1].Value.ToString())));
                            distanceList.Add(linedistance);
                            for (int dd = 0; dd < distanceList.Count - 1; dd++)
                            {
                                fulldistance += (double)distanceList[dd];
                            }
                            if (distance_checkBox.Checked)
                            {
                                // starttoenddistance minus fulldistance is the distance still left
                                // to the end, because both were summed over the same segments.
                                description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                            }
                            fulldistance = 0;
                        }
                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + altText;
                    }
                    else if (rbDMSLikeDStyle.Checked)
                    {
                        if (row < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, row + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, row + 1].Value).Trim() != "")
                        {
                            // This segment uses RTKdmf2d, matching the first pass's
                            // rbDMSLikeDStyle branch.
                            linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, row + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, row + 1].Value.ToString())));
                            distanceList.Add(linedistance);
                            for (int dd = 0; dd < distanceList.Count - 1; dd++)
                            {
                                fulldistance += (double)distanceList[dd];
                            }
                            if (distance_checkBox.Checked)
                            {
                                description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                            }
                            fulldistance = 0;
                        }
                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + altText;
                    }
                    else
                    {
                        if (row < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, row + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, row + 1].Value).Trim() != "")
                        {
                            // Decimal-degree cells are parsed directly, as in the first pass's
                            // default branch.
                            linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, row].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, row].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, row + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, row + 1].Value.ToString()));
                            distanceList.Add(linedistance);
                            for (int dd = 0; dd < distanceList.Count - 1; dd++)
                            {
                                fulldistance += (double)distanceList[dd];
                            }
                            if (distance_checkBox.Checked)
                            {
                                description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                            }
                            fulldistance = 0;
                        }
                        // A row that starts no segment, such as the last valid row, is still
                        // written. It just has no distance lines.
                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + altText;
                    }

                    // description is cleared before the style code, so the next row starts its
                    // balloon empty.
                    description = "";
                    if (NormalIconColorcomboBox7.Text == "未选定")
                    {
                        NormalIconColord = ToHexColor((Color)NormalIconColorButton8.BackColor);
                    }
                    else
                    {
                        if (dataGridView1[NormalIconColor, row].Value.ToString().Trim() != "")
                        {
                            if (checkBox5.Checked)
                            {
                                // With checkBox5 ticked, the cell goes through
                                // getColorFromLevelNumber, as in the grouped path.
                                NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());
                            }
                            else
                            {
                                NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();
                            }
                        }
                        else
                        {
                            NormalIconColord = ToHexColor((Color)NormalIconColorButton8.BackColor);
                        }
                    }
                    if (NormalIconScalcomboBox6.Text == "未选定")
                    {
                        NormalIconScald = NormalIconScale.Value.ToString();
                    }
                    else
                    {
                        if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "")
                        {
                            if (checkBox6.Checked)
                            {
                                // The formula is the same as in the grouped path: base + cell /
                                // numericUpDown8 * numericUpDown6. The cell text must parse as a
                                // decimal, or decimal.Parse throws.
                                NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                            }
                            else
                            {
                                // This path trims the cell text before using it as the scale,
                                // unlike the grouped path.
                                NormalIconScald = dataGridView1[NormalIconScal, row].Value.ToString().Trim();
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
                    }
                    // The icon href rule in this path adds handling for web addresses. Local paths
                    // are still packed by file name.
                    if (NormalIconHrefcomboBox5.Text == "未选定")
                    {
                        NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                        if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                        {
                            pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                        }

                    }
                    else
                    {
                        // Hrefs starting with "http:" or "https:" are written as they are and are not added to
                        // pics, so they stay remote and are not packed into the KMZ.
                        if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "" && !(dataGridView1[NormalIconHref, row].Value.ToString().StartsWith("http:") || dataGridView1[NormalIconHref, row].Value.ToString().StartsWith("https:")))
                        {
                            NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, row].Value.ToString());
                            if (!pics.Contains(dataGridView1[NormalIconHref, row].Value.ToString()))
                            {
                                pics.Add(dataGridView1[NormalIconHref, row].Value.ToString());
                            }
                        }
                        else
                        {
                            // The else branch is reached for a blank cell or an http or https
                            // address. The two cases are told apart again here.
                            if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() == "")
                            {
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                NormalIconHrefd = dataGridView1[NormalIconHref, row].Value.ToString();

                            }
                        }
                    }
                    if (NormalLabelColorcomboBox1.Text == "未选定")
                    {
                        NormalLabelColord = ToHexColor((Color)NormalLabelColorbutton8.BackColor);
                    }
                    else
                    {
                        if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "")
                        {
                            NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();
                        }
                        else
                        {
                            NormalLabelColord = ToHexColor((Color)NormalLabelColorbutton8.BackColor);
                        }
                    }
                    if (NormalLabelScalcomboBox3.Text == "未选定")
                    {
                        NormalLabelScald = NormalLabelScale.Value.ToString();
                    }
                    else
                    {
                        if (checkBox6.Checked)
                        {
                            if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "")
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
                        HighlightIconColord = ToHexColor((Color)HiglightIconColorButton.BackColor);
                    }
                    else
                    {
                        if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "")
                        {
                            HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();
                        }
                        else
                        {
                            HighlightIconColord = ToHexColor((Color)HiglightIconColorButton.BackColor);
                        }
                    }
                    if (HighlightIconScalecomboBox8.Text == "未选定")
                    {
                        HighlightIconScaled = HiglightIconScal.Value.ToString();
                    }
                    else
                    {
                        if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "")
                        {
                            HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
                        }
                        else
                        {
                            HighlightIconScaled = HiglightIconScal.Value.ToString();
                        }
                    }
                    if (HighlightIconHrefcomboBox4.Text == "未选定")
                    {
                        HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                        if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                        {
                            pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                        }
                    }
                    else
                    {
                        // The highlight href uses the same local-versus-web split as the normal
                        // href above. Its scheme test runs on the trimmed text.
                        if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "" && !(dataGridView1[HighlightIconHref, row].Value.ToString().Trim().StartsWith("http:") || dataGridView1[HighlightIconHref, row].Value.ToString().Trim().StartsWith("https:")))
                        {
                            HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, row].Value.ToString());
                            if (!pics.Contains(dataGridView1[HighlightIconHref, row].Value.ToString()))
                            {
                                pics.Add(dataGridView1[HighlightIconHref, row].Value.ToString());
                            }
                        }
                        else
                        {
                            if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() == "")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                HighlightIconHrefd = (dataGridView1[HighlightIconHref, row].Value.ToString());
                            }
                        }
                    }
                    if (HighlightLabelColorcomboBox11.Text == "未选定")
                    {
                        HighlightLabelColord = ToHexColor((Color)HiglightLabelColorbutton.BackColor);
                    }
                    else
                    {
                        if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "")
                        {
                            HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();
                        }
                        else
                        {
                            HighlightLabelColord = ToHexColor((Color)HiglightLabelColorbutton.BackColor);
                        }
                    }
                    if (HighlightLabelScalecomboBox10.Text == "未选定")
                    {
                        HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                    }
                    else
                    {
                        if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "")
                        {
                            HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
                        }
                        else
                        {
                            HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                        }
                    }

                    // In shared mode the style takes the last computed hrefs, so the icon file
                    // comes from the final processed row.
                    if (ShareIconCheckedBox.Checked)
                    {
                        if (isHightlightMode)//当前为高亮模式，要判断是用表格容器的样式还是线路要素自己的样式——根据 当前为高亮模式 和 表格容器的同上解析选项 这两个条件的联立判断
                        {
                            // The shared style here gets NormalIconHrefd and HighlightIconHrefd,
                            // which are file names or web addresses, not the full Tag paths the
                            // grouped path passes.
                            IconSyle = cr.creatpointarraystyle("ABC", ToHexColor((Color)NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor((Color)NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor((Color)HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor((Color)HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                        }
                        else
                        {
                            // Without highlight mode, the shared "ABC" style carries only the
                            // normal icon and label settings.
                            IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor((Color)NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor((Color)NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                        }
                    }
                    else
                    {
                        if (isHightlightMode)
                        {
                            if (!checkBoxXmlStyle.Checked)
                            {
                                // Per-row style ids must stay in line with the yyfg naming above,
                                // or the placemark's styleUrl will not resolve.
                                IconSyle = IconSyle + creatzdyiconfrom(plackname + row + "号塔") + creatzdyplacemarkstyle(plackname + row + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + row + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                            }
                            else
                            {
                                // The substring check skips style XML already present in IconSyle,
                                // so rows that repeat a block add it only once.
                                if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString()))
                                {
                                    // Each of the three XML columns is checked on its own, so a
                                    // row can add one, two or all three blocks.
                                    IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, row].Value.ToString();
                                }
                                if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString()))
                                {
                                    IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, row].Value.ToString();
                                }
                                if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString()))
                                {
                                    IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, row].Value.ToString();
                                }
                            }
                        }
                        else
                        {
                            // Normal-only mode adds one style per valid row, whose id matches that
                            // row's yyfg.
                            IconSyle += creatzdyplacemarkstyle(plackname + row + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                        }
                    }
                }
            }

            // The document name comes from the save dialog's FileName as it was left, while the
            // file itself is written to savepath.
            kmldata = kmlstartconname + Path.GetFileNameWithoutExtension((saveFileDialog1.FileName)) + "</name>" + IconSyle + kmldata + "</Document></kml>";
            // The extended savepath feeds the pinyin name, the working file path and the .kmz name
            // below.
            if (System.IO.Path.GetExtension(savepath) != ".kml")
            {
                savepath += ".kml";
            }
            string pinyin;
            string mycurrentFilefulldir;
            // The pinyin form of the file name is used for the working copy and for every
            // conversion folder.
            pinyin = MyPinYin.PinYinConverter.Get(System.IO.Path.GetFileName(savepath));
            // mycurrentFilefulldir is savepath's folder joined with the pinyin name. That file,
            // not savepath, is written and zipped.
            mycurrentFilefulldir = System.IO.Path.GetDirectoryName(savepath) + Path.DirectorySeparatorChar + pinyin;//从savepath推出工具的当前工作目录

            // savepath itself is not written in this path. Only the pinyin-named copy and the
            // gisTemp copy are created.
            System.IO.File.WriteAllText(mycurrentFilefulldir, kmldata, Encoding.UTF8);


            // A second copy in gisTemp is the source file for every ogr2ogr conversion below.
            System.IO.File.WriteAllText(gisTemp + Path.DirectorySeparatorChar + pinyin, kmldata, Encoding.UTF8);
            // Each target folder is a format's base folder plus the pinyin name, so runs under
            // different file names use different folders.
            targetShpFolder = convertPathShpPoint + Path.DirectorySeparatorChar + pinyin;
            // One output folder per format is prepared even if its conversion is not ticked.
            if (!Directory.Exists(targetShpFolder))
                Directory.CreateDirectory(targetShpFolder);
            // CAD output goes under convertPathCadPoint and is produced as DXF below.
            targetCadFolder = convertPathCadPoint + Path.DirectorySeparatorChar + pinyin;
            if (!Directory.Exists(targetCadFolder))
                Directory.CreateDirectory(targetCadFolder);
            targetKmlFolder = convertPathKmlPoint + Path.DirectorySeparatorChar + pinyin;
            if (!Directory.Exists(targetKmlFolder))
                Directory.CreateDirectory(targetKmlFolder);
            // GML, GPX and MapInfo folders follow the same base-plus-pinyin pattern.
            targetGmlFolder = convertPathGmlPoint + Path.DirectorySeparatorChar + pinyin;
            if (!Directory.Exists(targetGmlFolder))
                Directory.CreateDirectory(targetGmlFolder);
            targetGpxFolder = convertPathGpxPoint + Path.DirectorySeparatorChar + pinyin;
            if (!Directory.Exists(targetGpxFolder))
                Directory.CreateDirectory(targetGpxFolder);
            targetMapinfoFolder = convertPathMapinfoPoint + Path.DirectorySeparatorChar + pinyin;
            if (!Directory.Exists(targetMapinfoFolder))
                Directory.CreateDirectory(targetMapinfoFolder);


            // checkBox8 to checkBox12 select SHP, DXF, GML, GPX and MapInfo output. Each
            // conversion reads the gisTemp copy and writes into its own target folder.
            if (checkBox8.Checked)
            {
                // The output name is the pinyin name with its extension changed. For a pinyin name
                // "abc" or "abc.kml", the shapefile is abc.shp inside targetShpFolder.
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.shp), System.IO.Path.ChangeExtension(targetShpFolder + Path.DirectorySeparatorChar + pinyin, ".shp"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                // The converted folder is moved next to savepath under a fixed suffix.
                // A folder of that name left there by an earlier run is replaced.
                MoveFolderReplacing(targetShpFolder, System.IO.Path.GetDirectoryName(savepath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(savepath) + "Shp文件");
            }
            if (checkBox9.Checked)
            {
                // The DXF output is moved to a folder ending in "CAD文件" next to savepath.
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.dxf), System.IO.Path.ChangeExtension(targetCadFolder + Path.DirectorySeparatorChar + pinyin, ".dxf"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                MoveFolderReplacing(targetCadFolder, System.IO.Path.GetDirectoryName(savepath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(savepath) + "CAD文件");
            }
            if (checkBox10.Checked)
            {
                // GML output uses the ".gml" extension and ends up in a folder ending in "GML文件".
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gml), System.IO.Path.ChangeExtension(targetGmlFolder + Path.DirectorySeparatorChar + pinyin, ".gml"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                MoveFolderReplacing(targetGmlFolder, System.IO.Path.GetDirectoryName(savepath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(savepath) + "GML文件");
            }
            if (checkBox11.Checked)
            {
                // GPX output uses ".gpx" and ends up in a folder ending in "Gpx文件".
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gpx), System.IO.Path.ChangeExtension(targetGpxFolder + Path.DirectorySeparatorChar + pinyin, ".gpx"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                MoveFolderReplacing(targetGpxFolder, System.IO.Path.GetDirectoryName(savepath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(savepath) + "Gpx文件");
            }
            if (checkBox12.Checked)
            {
                // MapInfo output is written as a ".tab" file and ends up in a folder ending in
                // "Mapinfo文件".
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.mapinfo), System.IO.Path.ChangeExtension(targetMapinfoFolder + Path.DirectorySeparatorChar + pinyin, ".tab"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                MoveFolderReplacing(targetMapinfoFolder, System.IO.Path.GetDirectoryName(savepath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(savepath) + "Mapinfo文件");
            }
            // The working KML is zipped with the collected icons, then deleted, leaving only the
            // .kmz beside savepath.
            pics.Add(mycurrentFilefulldir);
            // A new archive object is created for this run. Its entries come only from pics.
            Ionic.Zip.ZipFile zipfiles = new Ionic.Zip.ZipFile();
            // The deduplicated list replaces pics before it is handed to AddFiles.
            pics = DedupStringList(pics);
            var bbb = pics.OfType<string>();
            // The empty directory argument puts the pinyin-named KML at the archive root, next to
            // the icons its hrefs name.
            zipfiles.AddFiles(bbb, "");
            // The .kmz takes savepath's name, while the KML inside it keeps the pinyin name.
            zipfiles.Save(System.IO.Path.ChangeExtension(savepath, ".kmz"));
            // Only the working copy is deleted here. The gisTemp copy stays where it was written.
            System.IO.File.Delete(mycurrentFilefulldir);
            // pics is a field, so it is cleared to keep one run's icons out of the next archive.
            pics.Clear();
        }
    }
}
