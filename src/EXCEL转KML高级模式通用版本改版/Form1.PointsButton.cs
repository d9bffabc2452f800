/*
 * Turns the grid rows of dataGridView1 into KML placemarks and packs them with their icon files
 * into a .kmz archive when the convert button is clicked. It first reads the chosen columns from
 * the combo boxes and checked list boxes, and clears the form-level fields it builds into. A first
 * pass over the grid adds up segment lengths into starttoenddistance. A second pass builds each
 * row's description, coordinates and style id, and adds matching style text to IconSyle. With a
 * category column chosen, consecutive rows are grouped into folders through pointcolect; otherwise
 * each point gets distance text and an altitude. After a save dialog, the styles are placed ahead
 * of the placemarks, the document is written as UTF-8 and zipped with the paths in pics, and the
 * written document is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
{
/// <summary>
/// Handles the convert button. It builds placemark text for every row that has coordinates, writes
/// the document, packs it with the icon files into a .kmz archive, and then removes the plain .kml
/// file.
/// </summary>
public void button3_Click(object sender, EventArgs e)
         {
            #region 功能限制区域 开始
            // This block only shows a message. Execution goes on to the conversion either way.
            if (cantuse)
            {
                // The box is modal, so the button is disabled only after the user closes it.
                // Nothing else happens in this branch, and the same message appears on every click
                // while cantuse is true.
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            #endregion
             // The button is disabled while the conversion runs. Each return path shown sets it
             // back to enabled before leaving.
             button3.Enabled = false;
             // The try has no catch. A parse, grid or file error thrown anywhere below still
             // leaves through the finally block, which re-enables the button, but the closing
             // success message is then skipped and the exception reaches the caller.
             try
             {


             // Convert.ToInt32 throws FormatException if the text box holds anything that is not a
             // whole number.
             TablehasLonStart = Convert.ToInt32(textBox1.Text);//设置标题起始行
             // The text box is 1-based and the loops below subtract one more. For example, typing
             // 3 gives LonLatStartRow 2, and the loops start at grid row index 1.
             LonLatStartRow = Convert.ToInt32(textBox6.Text)-1;//设置经纬度起始行
             // "未选定" is the placeholder text meaning no column was picked. Both longitude and
             // latitude must be picked before any row is read.
             if (LongitudeColumncomboBox1.Text=="未选定")
             {
                 // By the time this early return runs, both start-row values have already been
                 // parsed and stored in their form fields. No list or text field has been cleared
                 // yet.
                 MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                 
                 // The finally block also runs on this return and sets the same property again, so
                 // the button ends up enabled either way.
                 button3.Enabled = true;

                 return;
             }
             // This test runs only after a longitude column was chosen, so at most one of the two
             // warnings appears per click.
             if (LatitudeColumncomboBox1.Text == "未选定")
             {
                 button3.Enabled = true;
                 MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                 return;
             }
             // SelectedIndex is used directly as a grid column index, so every column combo box
             // must list its items in the same order as the grid's columns.
             LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;//设置经度所在的列
             // The first pass and both output branches read the longitude and latitude columns on
             // every row they visit, so these two indexes must point at real grid columns.
             LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;//设置纬度所在的列
             // AltColumn is read only in the plain branch, and only when AltcomBox does not show
             // the placeholder text; category mode writes no altitude of its own.
             AltColumn = AltcomBox.SelectedIndex;//设置高度所在的位置
             // Each style column index from here on is used only after its combo box text has been
             // compared with the placeholder. An unpicked box's index therefore never addresses a
             // grid cell.
             NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;//设置图标颜色所在的列
             // With checkBox6 checked, the numbers in this column are scaled before use. Otherwise
             // the cell text is written as the icon scale unchanged.
             NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;//设置图标比例所在列
             // A path found in this column goes into the style as a bare file name, and its full
             // text goes into pics for packing. In the plain branch, cells that start with a web
             // prefix are the one exception.
             NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;//设置图标地址所在列
             // The highlight columns feed only the highlight half of a style pair. Without
             // isHightlightMode their values are still worked out for each row but written to no
             // style, although the highlight icon file is still added to pics.
             HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;//设置高亮图标颜色所在列
             HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;//设置高亮图标比例所在列
             HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;//设置高亮图标地址
             // Under checkBox6 this column only decides whether a row's label scale is the dialog
             // default or 0.0. The number in the cell is never written.
             NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;//设置标签参数所在列
             // Label colours from this column are copied as text. Unlike the icon colour, they get
             // no level-number mapping.
             NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;//设置标签颜色所在列
             HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;//设置高亮标签标签比例所在列
             HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;//设置高亮标签颜色所在列
             NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;//设置正常情况下路线的颜色所在列
             NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;//设置正常情况下路线的比例尺数据所在列
             HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;//设置高亮情况下路线的颜色数据所在列
             HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;//设置高亮情况下路线的比例尺数据所在列
             // kindtag is read here, but category mode is chosen later by the combo box text, not
             // by this index.
             kindtag = comboBox1kindtag.SelectedIndex;//设置类型分程序文件夹依据列

             // Per-run state is reset here so a second click does not append to the previous run's
             // output.
             pointnamearray.Clear();//清空点名数组
             // The lists cleared here are refilled from the checked list boxes just below, so a
             // column unchecked since the last click no longer appears in the output.
             pointdescriptionarray.Clear();//清空点参数数组
             pointpicturearray.Clear();//清空点图片数组
             targetexcellist.Clear();//清空生成对象数组
             htmltablelist.Clear();//清空html显示数据
             // description is a form field rather than a local. Each row appends to it, so it has
             // to start empty here and is emptied again after every row.
             description = "";//清空点属性输出值
             yyfg = "";//清空名称标识值
             kmldata = "";//清空kml文件
             kmldata2 = "";//清空kml备份文件
             // In non-shared mode IconSyle is appended to once per row. In shared mode it is
             // overwritten on every row, so clearing it here matters mainly for the appending
             // case.
             IconSyle = "";//清空图标样式文件
             plackname = "";//清空标记名称
             distanceList.Clear();//清除距离数组
             // pointcolect receives one finished folder string per run of equal categories, and it
             // is read only in category mode.
             pointcolect.Clear();//清空分类文件夹
             linedistance = 0;//清除距离

             // The first pass only ever adds to starttoenddistance, so without this reset the
             // previous click's total would be included in every distance-to-end value.
             starttoenddistance = 0;//测试起点到终点的距离

            //设置生成数据对象以及内容
             for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                // Item i of each checked list box is taken to be grid column i. The index is
                // stored as text and converted back with Convert.ToInt32 where a list is read.
                if (IconNameColumns.GetItemChecked(i))//如果某一行被选中
                {
                    pointnamearray.Add(i.ToString());//将选中的所在的列加入到集合中     
                }
            }
             // The indexes are gathered by walking the items in order, so description fields
             // appear in the order of the list box, not the order in which they were checked.
             for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
             {
                 if (IconInnerTextColumns.GetItemChecked(i))//如果某一行被选中
                 {
                    
                     pointdescriptionarray.Add(i.ToString());//将选中的  字段序号加入到集合中

                 }
             }
             for (int i = 0; i <IconInnerImageColumns.Items.Count ; i++)
             {
                 if (IconInnerImageColumns.GetItemChecked(i))//如果某一行被选中
                 {
                    
                     pointpicturearray.Add(i.ToString());//将选中的  图片序号加入到集合中

                 }
             }

             // For every placemark, each index in htmltablelist names a column whose cell text is
             // passed to Excel2Html. The result is appended after the header:value fields.
             for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
             {
                 if (checkedListBoxTable.GetItemChecked(i))//如果某一行被选中
                 {
                     htmltablelist.Add(i.ToString());//将选中的所在的行加入到集合中     
                 }
             }


             for (int i = 0; i < targetexcelname.Items.Count; i++)
             {
                 if (targetexcelname.GetItemChecked(i))//如果某一行被选中
                 {
                     targetexcellist.Add(i.ToString());//将选中的所在的行加入到集合中     
                 }
             }
             #region  计算从起点到终点的距离
             // First pass: this adds up the whole path length so each point can later show its
             // remaining distance as starttoenddistance minus the distance already covered.
             distanceList.Clear();//清除距离
             linedistance = 0;
            // Only the longitude cell is tested for null. The latitude cell is read with ToString
            // as it is; a null next-row cell counts as blank.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
               // A row whose longitude cell is null is skipped entirely. The previous row then
               // sees a blank next row, so it adds no segment either.
               if (dataGridView1[LongitudeColumn, i].Value != null)
                    {
                        // ToString is called on the current row's latitude cell directly. That
                        // cell must therefore hold a value whenever the longitude cell does, or a
                        // NullReferenceException ends the run.
                        if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            // The format radio buttons are tested in a fixed order: the first
                            // checked one decides. Decimal degrees are assumed when none of the
                            // three is checked.
                            if (rB_dmsStyle.Checked)//如果是度分秒的话  直接将其转换为小数度
                            {
                                // The guard keeps i + 1 inside the grid. The last row only
                                // contributes as the end point of the previous segment.
                                if (i < dataGridView1.RowCount - 1)//最后一行不需要转换
                                {
                                    if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                    {
                                        // GetDistance takes latitude before longitude for each
                                        // point. Each coordinate is first converted with the
                                        // helper that matches the selected input format.
                                        linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                        // A segment is added only when both ends have non-blank
                                        // coordinates. A blank row therefore drops the two
                                        // segments that touch it.
                                        starttoenddistance = starttoenddistance + linedistance;
                                    }
                                }
                            }
                            else if (rb_dfmne.Checked)
                            {
                                if (i < dataGridView1.RowCount - 1)//最后一行不需要转换
                                {
                                    if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                    {
                                        // Same as the first branch, using PTKdmf2d for this
                                        // coordinate format.
                                        linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                        starttoenddistance = starttoenddistance + linedistance;
                                    }
                                }
                            }
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                if (i < dataGridView1.RowCount - 1)//最后一行不需要转换
                                {
                                    if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                    {
                                        // Same as the first branch, using RTKdmf2d for this
                                        // coordinate format.
                                        linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                        starttoenddistance = starttoenddistance + linedistance;
                                    }
                                }
                            }
                            else
                            {
                                if (i < dataGridView1.RowCount - 1)//最后一行不需要转换
                                {
                                    if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                    {
                                        linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                        // The total is in whatever unit GetDistance returns. The
                                        // plain branch later prints it, and the values derived
                                        // from it, with the 米 suffix.
                                        starttoenddistance = starttoenddistance + linedistance;
                                    }
                                }

                            }
                        }
                    }
                
            }
             #endregion
             //设置距离数组 和当前行进距离
            distanceList.Clear();//清空距离判断数组
            // The category branch below never reads linedistance or distanceList. Only the plain
            // branch fills them per point.
            linedistance = 0;//清空前后两个点距
            #region 自动分类别输出模式
            // Category mode expects rows with the same category to be next to each other. A new
            // folder starts each time the value changes. For example, categories A, A, B, A
            // produce the folders A, B, A.
            if (comboBox1kindtag.Text != "未选定")//有选择类别那就以类别的父文件夹分类输出不同类型的样式
            {
                // The first folder name comes from the start row.
                temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();

                // The loop stops one row early because the grid's last row is the empty new-entry
                // row. The plain branch below runs to RowCount instead.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)//添加打点预备数据 将父文件夹都处理好  这个最后一行是个空行就少处理一行
                {
                   // Rows in the current category are appended to kmldata. The else branch closes
                   // the folder and starts a new one.
                   if (dataGridView1[kindtag, i].Value.ToString() == temp1)//如果类别相同
                    {
                        #region 计算数据并添加到容器集合容器集合
                        // The style values below are worked out for every row whose longitude cell
                        // is non-null, even when the coordinates are blank and no placemark was
                        // added for that row.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            // Blank here means empty after Trim, so a cell that holds only spaces
                            // counts as missing and produces no placemark.
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // plackname is also part of every generated style id, so the
                                // styleUrl set in yyfg and the style written later must be built
                                // from the same value.
                                plackname = creatpointname(i);//生成点的名称


                                // The styleUrl is chosen by IsShareIconMode, while the style block
                                // further down is chosen by ShareIconCheckedBox.Checked. The two
                                // must agree for every placemark's reference to have a matching
                                // style in IconSyle.
                                if (!IsShareIconMode)//如果不是共用图标样式的话
                                {
                                    #region 判断是否为高亮模式
                                    // isHightlightMode decides whether each placemark refers to a
                                    // pair style or straight to a normal style. The style block
                                    // below makes the same choice, so the ids line up.
                                    if (isHightlightMode)//如果是使用高亮模式的话
                                    {
                                        if (checkBoxXmlStyle.Checked)//检查是否使用读取样式表的方式来生成样式
                                        {
                                            // In style-table mode, the style reference is taken
                                            // as-is from the chosen column and must match an id
                                            // inside the style text read from the other columns.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();//改动2013/12/20
                                        }
                                        else
                                        {
                                            // The row index keeps ids unique when two rows have
                                            // the same name. The suffixes 号塔正常 and 号塔高亮 are
                                            // appended to this id further down.
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }

                                    }
                                    else
                                    {
                                        // For example, a row at index 5 whose generated name is P
                                        // gets the id P5号塔正常. The non-highlight style branch
                                        // builds exactly that id for the same row.
                                        yyfg = plackname + i.ToString() + "号塔正常";
                                    }
                                    #endregion



                                }
                                else
                                {
                                    // Shared-style mode always uses the id ABC, which matches the
                                    // single style generated with that id below.
                                    yyfg = "ABC";//改动2013/12/20
                                }



                                // kmldata holds the current folder's placemarks. kmldata2 collects
                                // all placemarks across folders with local picture paths.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                // Both strings get the same opening. They differ only in which
                                // picture helper fills the description further down.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;//加名称加开始字段

                                // Each selected column's header cell and data cell are read with
                                // ToString directly, so a null value in a selected column throws
                                // here.
                                for (int j = 0; j < pointdescriptionarray.Count; j++)//添加文本描述数据
                                {

                                    // Each selected column becomes one <hr> line in the form
                                    // header:value.
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                                }
                                // The HTML produced for the selected columns follows all the
                                // header:value lines, in column order, and comes before the
                                // advertisement.
                                for (int m = 0; m < htmltablelist.Count; m++)
                                {
                                    // Excel2Html is called on each selected cell's text and its
                                    // result is appended after the text fields.
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[m]), i].Value.ToString());

                                }
                                // The advertisement text is added unless the copy is registered
                                // and checkBox1 is checked.
                                if (isreg == false)
                                {
                                    // Environment.NewLine separates the advertisement text from
                                    // the fields that come before it in the description.
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (checkBox1.Checked == false)
                                    {
                                        description = description + Environment.NewLine + advertisement;//使用内存中字符串数据
                                    }


                                }



                                // The placemark string is assembled in a fixed order: the opening
                                // fragment, the picture HTML, the description, the closing
                                // fragment, the style reference, another fragment, then
                                // longitude,latitude and the closing fragment qjzbsj. Category
                                // mode adds no altitude of its own.
                                if (rB_dmsStyle.Checked)//如果是度分秒的话
                                {
                                    // Longitude comes before latitude here, the reverse of the
                                    // GetDistance argument order. The kmz version embeds the
                                    // picture paths used inside the archive.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked)
                                {
                                    // The layout is the same as in the branch above, with PTKdmf2d
                                    // converting each coordinate before it is written.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    // The layout is the same as in the branch above, with RTKdmf2d
                                    // converting each coordinate before it is written.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // In decimal mode the cell text is copied into the coordinates
                                    // unchanged, without trimming or parsing, so any spaces around
                                    // the number are written too.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }

                            }
                            // Reset per row. Otherwise the next placemark would repeat this row's
                            // description.
                            description = "";//清空参数
                            #region 计算几个图标样式值
                            // Every style value follows a three-way rule: placeholder text uses
                            // the dialog default, a non-blank cell uses the cell, and a blank cell
                            // falls back to the default. The exceptions are noted where they
                            // occur.
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                // When no column is picked, the button's colour is the default.
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);//如果没有设置值就按原设置对话大小
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                // getColorFromLevelNumber turns the cell text into the colour
                                // string for the style. Only the normal icon colour offers this
                                // mapping; checkBox5 affects nothing else.
                                if (checkBox5.Checked == true)
                                {
                                    // With checkBox5 checked, the cell is treated as a level
                                    // number and mapped to a colour. Otherwise the cell text is
                                    // used as the colour value as it is.
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());

                                }
                                else
                                {
                                    // The cell text is used as the colour unchanged. It should
                                    // therefore be in the same form that ToHexColor returns for
                                    // the default, because either one may reach the same style.
                                    NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                }


                            }
                            else
                            {

                                // A selected but empty colour cell gets the button's colour, so
                                // one column can mix per-row colours with the default.
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                // NumericUpDown.Value is a decimal. Its ToString uses the current
                                // culture, so the decimal separator in the written scale follows
                                // the machine's settings.
                                NormalIconScald = NormalIconScale.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                if (checkBox6.Checked == true)
                                {
                                    // Scale = base + cell / numericUpDown8 × numericUpDown6. For
                                    // example, base 1, cell 50, divisor 100 and factor 2 give 1 +
                                    // 0.5 × 2 = 2. A zero divisor throws DivideByZeroException,
                                    // and non-numeric cell text throws FormatException.
                                    NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    // Without checkBox6 the cell text becomes the scale as it is,
                                    // untrimmed and unparsed.
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                }
                            }
                            else
                            {
                                if (checkBox6.Checked == true)
                                {
                                    // With scaling on, an empty cell gives scale 0.0 rather than
                                    // the default.
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    // Without checkBox6, a blank cell falls back to the dialog's
                                    // normal icon scale.
                                    NormalIconScald = NormalIconScale.Value.ToString();//如果数据中的参数为空则使用默认设定
                                }
                            }
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // The image Tag holds the full source path. The style only gets
                                // the file name because every file is added at the archive root
                                // below, so the bare name resolves inside the .kmz.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());//如果没有设置值就按原设置
                                // pics is the list of files to pack. Contains keeps one entry per
                                // exact path string, and DedupStringList runs again before
                                // zipping.
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    // The full path from the image Tag is what gets packed. Only
                                    // its file name appears in the style, so the packed entry and
                                    // the href match by name.
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                // A cell holding a path is treated like the default icon: the name
                                // goes into the style and the full path into the pack list.
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());//添加图片路径到容器集合
                                }
                            }
                            else
                            {

                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());//如果数据中的参数为空则使用默认设定
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }
                            }
                            // Label colours use the cell text as-is. Unlike the icon colour, they
                            // have no level-number mapping.
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                // The cell text is copied as the label colour with no trimming.
                                NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                            }
                            else
                            {

                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (checkBox6.Checked == true)
                            {
                                // This branch depends only on whether the cell is blank. A
                                // non-blank cell still gives the control's default label scale,
                                // and a blank cell gives 0.0.
                                if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }
                                else
                                {
                                    NormalLabelScald = "0.0";//如果数据中的参数为空则使用默认设定
                                }
                            }
                            else
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            // The highlight colour and scale use the cell text directly. Neither
                            // checkBox5 nor checkBox6 affects the highlight values.
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {

                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                // A highlight scale cell is never run through the checkBox6
                                // formula that the normal icon scale uses.
                                HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();//如果数据中的参数为空则使用默认设定
                            }
                            // Highlight icon files are added to pics in the same way as normal
                            // icons, whether or not a highlight style is written for this row.
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());//如果没有设置值就按原设置
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                // As with the normal icon, the style gets only the file name, and
                                // the full cell text is what gets packed.
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());//添加图片路径到容器集合
                                }
                            }
                            else
                            {

                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }//如果数据中的参数为空则使用默认设定
                            }
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                            }
                            else
                            {

                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                // Highlight label scale cells are used directly, unlike the normal
                                // label scale, whose cell only chooses between the default and
                                // 0.0.
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                            }
                            else
                            {

                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();//如果数据中的参数为空则使用默认设定
                            }
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                //设置样式数据
                                if (isHightlightMode)
                                {
                                    // Shared mode rebuilds one ABC style on every row from the
                                    // dialog values only, so per-row cell values are not used in
                                    // the style.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()), ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());

                                }
                                else
                                {
                                    // This call goes to the cr object, while the per-row branch
                                    // calls the form's own creatzdyplacemarkstyle. Both are passed
                                    // the id, icon colour, icon scale, icon file name, label
                                    // colour and label scale in that order.
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()), ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString()); //在后面生成单一样式

                                }
                            }
                            else
                            {
                                // This branch appends styles per row, so IconSyle grows with every
                                // row that reaches it.
                                if (isHightlightMode)
                                {
                                    // Three styles are added for each row. Their ids are the row's
                                    // prefix with no suffix, with 号塔正常, and with 号塔高亮.
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        // This writes a pair style plus a normal and a highlight
                                        // style for every row. The three ids share the prefix set
                                        // in yyfg.
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);    //在后面生成自定义图标样式
                                    }
                                    else
                                    {
                                        // Style text from the cells is appended only when it is
                                        // not already present as a substring, so rows that share a
                                        // style add it once.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();//检查是否已经添加过了，如果添加过了就不再添加
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();//检查是否已经添加过了，如果添加过了就不再添加
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();//检查是否已经添加过了，如果添加过了就不再添加
                                        }
                                    }
                                }
                                else
                                {
                                    // A single style per row is added under the 号塔正常 id, matching
                                    // the styleUrl chosen above for non-highlight rows.
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald); //在后面生成单一样式
                                }
                            }
                            #endregion 
                        }
                        #endregion                  
                    }
                    else
                    {
                        #region 添加父文件夹类型名称
                        // When the category changes, the collected placemarks are wrapped as a
                        // folder under the previous name before temp1 moves to the new one.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";

                        // The category cell is read with ToString on every visited row. Each row
                        // from the start row to the last data row therefore needs a non-null
                        // category value.
                        temp1 = dataGridView1[kindtag, i].Value.ToString();//重置父文件夹名称

                        // Folders are collected in row order in pointcolect.
                        pointcolect.Append(kmldata);//将每次得到的子文件夹加入pointcolect中

                        #endregion

                        #region 计算数据并添加到容器集合容器集合

                         // Concatenating a null string in C# treats it as empty, so the current
                         // row starts the new folder cleanly.
                         kmldata = null;//清空容器中的内容
                        // From here on, this branch repeats the placemark and style steps of the
                        // matching-category branch for the first row of the new folder, with the
                        // pack-list differences noted below.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                plackname = creatpointname(i);//生成点的名称


                                if (!IsShareIconMode)//如果不是共用图标样式的话
                                {
                                    #region 判断是否为高亮模式
                                    if (isHightlightMode)//如果是使用高亮模式的话
                                    {
                                        if (checkBoxXmlStyle.Checked)//检查是否使用读取样式表的方式来生成样式
                                        {
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();//改动2013/12/20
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
                                    #endregion



                                }
                                else
                                {
                                    yyfg = "ABC";//改动2013/12/20
                                }



                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;//加名称加开始字段

                                for (int j = 0; j < pointdescriptionarray.Count; j++)//添加文本描述数据
                                {

                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                                }
                                for (int m = 0; m < htmltablelist.Count; m++)
                                {
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[m]), i].Value.ToString());

                                }
                                if (isreg == false)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (checkBox1.Checked == false)
                                    {
                                        description = description + Environment.NewLine + advertisement;//使用内存中字符串数据
                                    }


                                }



                                if (rB_dmsStyle.Checked)//如果是度分秒的话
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

                            }
                            description = "";//清空参数
                            #region 计算几个图标样式值
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);//如果没有设置值就按原设置对话大小
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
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

                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                if (checkBox6.Checked == true)
                                {
                                    NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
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
                                    NormalIconScald = NormalIconScale.Value.ToString();//如果数据中的参数为空则使用默认设定
                                }
                            }
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());//如果没有设置值就按原设置
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                // This branch adds the path without the Contains test used
                                // elsewhere, so the path is added once for each new-folder row
                                // that names it. pics goes through DedupStringList before the
                                // archive is built.
                                pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());//添加图片路径到容器集合

                            }
                            else
                            {

                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());//如果数据中的参数为空则使用默认设定
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }
                            }
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                            }
                            else
                            {

                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (checkBox6.Checked == true)
                            {
                                if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }
                                else
                                {
                                    NormalLabelScald = "0.0";//如果数据中的参数为空则使用默认设定
                                }
                            }
                            else
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {

                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();//如果数据中的参数为空则使用默认设定
                            }
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());//如果没有设置值就按原设置
                                // Here too the default highlight icon path is added without a
                                // Contains test, as are the two highlight paths below.
                                pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());//添加图片路径到容器集合
                            }
                            else
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());//如果数据中的参数为空则使用默认设定
                                pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                            }
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();//如果数据中的参数为空则使用默认设定
                            }
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                //设置样式数据
                                if (isHightlightMode)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()), ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());

                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()), ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString()); //在后面生成单一样式

                                }
                            }
                            else
                            {
                                if (isHightlightMode)
                                {
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);    //在后面生成自定义图标样式
                                    }
                                    else
                                    {
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();//检查是否已经添加过了，如果添加过了就不再添加
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();//检查是否已经添加过了，如果添加过了就不再添加
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();//检查是否已经添加过了，如果添加过了就不再添加
                                        }
                                    }
                                }
                                else
                                {
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald); //在后面生成单一样式
                                }
                            }
                            #endregion 
                        }
                        #endregion
                    }
                  
                }
                #region 收尾工作并保存和生成文件
                // The loop only closes a folder when the category changes, so the last folder is
                // closed here.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";//给最后一个子文件夹生成数据
                // temp1 starts at the start row's category, so at least one folder is written,
                // even when none of its rows had coordinates.
                pointcolect.Append(kmldata);//将最后一个文件夹加入将原点容器中
                // In category mode the filter lists only .kml files. The plain branch also lists
                // .kmz.
                saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
                // A cancelled dialog skips writing and packing. The button is still re-enabled,
                // and the success message still appears afterwards.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The document name is the chosen file name without its extension. Styles go
                    // before the folders so the ids exist ahead of the styleUrl references.
                    kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                    // kmldata2 is rebuilt here from the same parts as kmldata3, so at this point
                    // both hold the same document text.
                    kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";

                    // saveFileDialog1.FileName is the full path the user chose. Only its name
                    // without extension was used inside the document.
                    string targetFile = saveFileDialog1.FileName;//获取文件名称 如果不含kml或kmz后缀则添加kml后缀后生成文件
                    // Any other extension gets .kml appended. For example, a.kmz becomes
                    // a.kmz.kml, and the archive below becomes a.kmz.kmz.
                    if (Path.GetExtension(targetFile) != ".kml")
                    {
                        targetFile = targetFile + ".kml";
                    }
                    // Encoding.UTF8 makes WriteAllText put a byte-order mark at the start of the
                    // file. Any existing file at targetFile is overwritten.
                    System.IO.File.WriteAllText(targetFile, kmldata3, System.Text.Encoding.UTF8);
                    // The document itself is packed together with the icons.
                    pics.Add(targetFile);
                    // DotNetZip's ZipFile gathers the entries and writes the archive only when
                    // Save is called below.
                    Ionic.Zip.ZipFile zipfile = new Ionic.Zip.ZipFile();
                    // The document's own path was added just before this step, so it goes through
                    // the same duplicate pass as the icon paths.
                    pics = DedupStringList(pics);
                    // OfType<string> passes on only the items that are strings.
                    IEnumerable<string> files = pics.OfType<string>();


                    // The empty directory argument places every file at the archive root. Two
                    // source files with the same name would therefore map to the same entry name.
                    zipfile.AddFiles(files, "");
                    // targetFile ends in .kml at this point, so ChangeExtension only swaps that
                    // ending. For example, report.kml in a folder becomes report.kmz in the same
                    // folder.
                    zipfile.Save(Path.ChangeExtension(targetFile, ".kmz"));
                    // Only the .kmz is kept. The plain .kml is deleted once it has been packed.
                    System.IO.File.Delete(targetFile);
                    // The archive is extracted into a folder named after the file, next to it.
                    unzip(Path.ChangeExtension(targetFile, ".kmz"), Path.GetDirectoryName(targetFile) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(targetFile));//生成一个文件夹便于使用

                    // pics is cleared only after a save, so a cancelled dialog keeps this run's
                    // icon paths for the next click.
                    pics.Clear();


                }
                // The finally block sets this again when the method leaves.
                button3.Enabled = true;
                #endregion

            }
            #endregion
             else
                {
                 #region 普通生成不分类别信息
                    #region 添加打点数据部分
                    // Plain mode runs through RowCount, including the last grid row. The null test
                    // below skips it when it is empty.
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)//添加打点预备数据
                    {
                        #region 计算数据并添加到容器集合容器集合
                        // && short-circuits, so ToString is only reached after the longitude cell
                        // is known to be non-null.
                        if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {
                                // Plain mode tests null, blank longitude and blank latitude in one
                                // condition. The style block below therefore runs only for rows
                                // that produced a placemark, unlike in category mode.
                                plackname = creatpointname(i);//生成点的名称


                                if (!IsShareIconMode)//如果不是共用图标样式的话
                                {
                                    #region 判断是否为高亮模式
                                    if (isHightlightMode)//如果是使用高亮模式的话
                                    {
                                        if (checkBoxXmlStyle.Checked)//检查是否使用读取样式表的方式来生成样式
                                        {
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();//改动2013/12/20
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
                                    #endregion



                                }
                                else
                                {
                                    yyfg = "ABC";//改动2013/12/20
                                }



                                // Without category folders, every placemark is appended to the
                                // single kmldata string, which later becomes the body of the
                                // document.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;//加名称加开始字段
                                for (int j = 0; j < pointdescriptionarray.Count; j++)//添加文本描述数据
                                {
                                    // Unlike category mode, the fields go into table rows here.
                                    description = description + "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</td></tr>";
                                }
                                // The table is closed before the HTML blocks and the advertisement
                                // are appended, so those appear below it.
                                description = "<table border=\"1\">" + description + "</table>";
                                // The HTML blocks from Excel2Html are added after the closing
                                // table tag, so they sit below the field table in the balloon.
                                for (int m = 0; m < htmltablelist.Count; m++)
                                {
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[m]), i].Value.ToString());

                                }
                                if (isreg == false)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (checkBox1.Checked == false)
                                    {
                                        description = description + Environment.NewLine + advertisement;//使用内存中字符串数据
                                    }

                                }
                                // Without an altitude column, altitude is 0. comboBox2's text is
                                // written as the altitudeMode value.
                                if (AltcomBox.Text=="未选定")
                                { 
                                    // Without an altitude column, the closing text adds zero as
                                    // the third coordinate. For example, a row with 120.1 and 30.2
                                    // is written as 120.1,30.2,0.
                                    altText=",0</coordinates><altitudeMode>"+comboBox2.Text+"</altitudeMode></Point></Placemark>";
                                }
                                else
                                {
                                    // The altitude cell is copied with ToString and no trimming,
                                    // so a null altitude cell throws, and the text becomes the
                                    // third coordinate as it is.
                                    altText = "," + dataGridView1[AltColumn, i].Value.ToString() + "</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                                }
                                

                                // Each format branch below computes the distance to the next row
                                // first, then writes the placemark with the same helper it used
                                // for the distance.
                                if (rB_dmsStyle.Checked)//如果是度分秒的话
                                {
                                    if (i < dataGridView1.RowCount - 1)//最后一行不需要计算于下一点的距离
                                    {
                                        if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")//如果这一点的经纬度和下一点的经纬度都不为空
                                        {
                                            // This is the segment from this point to the next one.
                                            // It is pushed onto distanceList in row order.
                                            linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                            // distanceList holds only segments whose two ends both
                                            // have coordinates, the same ones that the first pass
                                            // added. fulldistance and starttoenddistance therefore
                                            // stay comparable.
                                            distanceList.Add(linedistance);
                                            // Adding up every segment except the one just pushed
                                            // gives the distance from the start to this point. For
                                            // example, with segments of 100 m and 200 m, the
                                            // middle point gets 100 from the start and 300 − 100 =
                                            // 200 to the end.
                                            for (int x = 0; x < distanceList.Count - 1; x++)//累计距离
                                            {
                                                // The (double) cast unboxes each stored item. Every
                                                // entry comes from the Add calls in these branches,
                                                // so all of them are doubles.
                                                fulldistance = fulldistance + (double)distanceList[x];
                                            }
                                            // distance_checkBox only decides whether the text is
                                            // shown. The segment is pushed and summed either way,
                                            // so the running totals stay correct when it is off.
                                            if (distance_checkBox.Checked)
                                            {
                                                // The distance lines are put in front of the table,
                                                // so they show first in the balloon.
                                                description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                            }

                                            // fulldistance is recomputed from distanceList for
                                            // each point, so it must be cleared here.
                                            fulldistance = 0;
                                           
                                        }
                                    }
                                    // Only the kmz form is built in this branch. A row without a
                                    // following point gets no distance text.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) +altText;
                                }
                                else if (rb_dfmne.Checked)
                                {
                                    if (i < dataGridView1.RowCount - 1)//最后一行不需要计算于下一点的距离
                                    {
                                        if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")//如果这一点的经纬度和下一点的经纬度都不为空
                                        {
                                            linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                            distanceList.Add(linedistance);
                                            for (int x = 0; x < distanceList.Count - 1; x++)//累计距离
                                            {
                                                fulldistance = fulldistance + (double)distanceList[x];
                                            }
                                            if (distance_checkBox.Checked)
                                            {
                                                description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                            }

                                            fulldistance = 0;//清空上一段的距离
                                           
                                        }
                                    }
                                    // The layout is the same as in the first branch, with PTKdmf2d
                                    // converting each coordinate and altText closing the point.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    if (i < dataGridView1.RowCount - 1)//最后一行不需要计算于下一点的距离
                                    {
                                        if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                        {
                                            linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                            distanceList.Add(linedistance);
                                            for (int x = 0; x < distanceList.Count - 1; x++)
                                            {
                                                fulldistance = fulldistance + (double)distanceList[x];
                                            }
                                            if (distance_checkBox.Checked)
                                            {
                                                description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                            }

                                            fulldistance = 0;//清空上一段的距离
                                            
                                        }
                                    }
                                    // The layout is the same as in the first branch, with RTKdmf2d
                                    // converting each coordinate and altText closing the point.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                                }
                                else
                                {
                                    if (i < dataGridView1.RowCount - 1)//最后一行不需要计算下一点的距离
                                    {
                                        if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")//如果这一点的经纬度和下一点的经纬度都不为空
                                        {
                                            linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                            distanceList.Add(linedistance);
                                            for (int x = 0; x < distanceList.Count - 1; x++)
                                            {
                                                fulldistance = fulldistance + (double)distanceList[x];
                                                
                                            }
                                            
                                            if (distance_checkBox.Checked)
                                            {
                                                description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                            }
                                           
                                            fulldistance = 0;//清空上一段的距离
                                            
                                        }
                                    }
                                    // The coordinates are written from the raw cell text, not from
                                    // the parsed numbers used for the distance, so any surrounding
                                    // spaces stay in the output.
                                    kmldata = kmldata + cadathead +  creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + altText;

                                }

                            description = "";//清空参数
                            #region 计算几个图标样式值
                            // The style rules here match category mode, with two differences
                            // further down: the scale cell is trimmed, and web addresses are kept
                            // whole as icon hrefs.
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);//如果没有设置值就按原设置对话大小
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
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
                               
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                if (checkBox6.Checked == true)
                                {
                                    NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    // The cell is trimmed here, unlike the category branches.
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
                                    NormalIconScald = NormalIconScale.Value.ToString();//如果数据中的参数为空则使用默认设定
                                }
                            }
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());//如果没有设置值就按原设置
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != ""&&!dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("http:") && !dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("https:"))//否则视数据表中的数据而定
                            {
                                // Only cells that are non-blank and do not start with http: or
                                // https: reach this branch. The prefix test is case-sensitive and
                                // runs on the untrimmed text, while the highlight test below trims
                                // first.
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());//添加图片路径到容器集合
                                }

                            }

                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() == "")
                            {

                                // Blank is tested explicitly here because the branch above can
                                // fail either for a blank cell or for a web address.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());//如果数据中的参数为空则使用默认设定
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }
                            }
                            else
                            {
                                // A web address is kept whole as the href and is not added to
                                // pics, so no file for it goes into the archive.
                                NormalIconHrefd=dataGridView1[NormalIconHref, i].Value.ToString();
                            }
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(this.NormalLabelColorbutton8.BackColor);//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                            }
                            else
                            {

                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (checkBox6.Checked == true)
                            {
                                if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }
                                else
                                {
                                    NormalLabelScald = "0.0";//如果数据中的参数为空则使用默认设定
                                }
                            }
                            else
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {

                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();//如果数据中的参数为空则使用默认设定
                            }
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());//如果没有设置值就按原设置
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "" && !dataGridView1[HighlightIconHref, i].Value.ToString().Trim().StartsWith("http:") && !dataGridView1[HighlightIconHref, i].Value.ToString().Trim().StartsWith("https:"))//否则视数据表中的数据而定
                            {
                                // The highlight prefix test trims the cell first, so leading
                                // spaces before a web prefix do not route it here.
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());//添加图片路径到容器集合
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() == "")
                            {

                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());//添加图片路径到容器集合
                                }//如果数据中的参数为空则使用默认设定
                            }
                            else
                            {
                                // As with the normal icon, a web address becomes the href
                                // unchanged and nothing is added to pics.
                                HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString();
                            }
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);//如果数据中的参数为空则使用默认设定
                            }
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();//如果没有设置值就按原设置
                            }
                            else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")//否则视数据表中的数据而定
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();//如果数据中的参数为空则使用默认设定
                            }
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                if (isHightlightMode)
                                {
                                    // The shared style uses the hrefs worked out for the current
                                    // row, so the last written ABC style follows the last row's
                                    // icon.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());

                                }
                                else
                                {
                                    // NormalIconHrefd comes from the current row, so in shared
                                    // mode it may be a web address taken whole from a cell.
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString()); //在后面生成单一样式

                                }
                            }
                            else
                            {
                                if (isHightlightMode)
                                {
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);    //在后面生成自定义图标样式
                                    }
                                    else
                                    {
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();//检查是否已经添加过了，如果添加过了就不再添加
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();//检查是否已经添加过了，如果添加过了就不再添加
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();//检查是否已经添加过了，如果添加过了就不再添加
                                        }
                                    }
                                }
                                else
                                {
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald); //在后面生成单一样式
                                }
                            }
                            #endregion 

                          
                        }
                        #endregion
                       


                    }
                    #endregion
                    #region 生成kml
                    // The filter accepts .kmz, but the extension check below still appends .kml to
                    // anything that is not .kml.
                    saveFileDialog1.Filter = "KML&KMZ文件|*.kml;*.kmz";
                    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // kmldata is replaced here by the full document: the name taken from the
                        // chosen file, then all styles, then the placemarks.
                        kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";
                        
                        string targetFile = saveFileDialog1.FileName;//获取文件名称 如果不含kml或kmz后缀则添加kml后缀后生成文件
                        if (Path.GetExtension(targetFile) != ".kml")
                        {
                            targetFile = targetFile + ".kml";
                        }
                        // The document is written under a name converted by PinYinConverter. That
                        // name becomes the entry inside the archive, while the archive itself is
                        // named after targetFile.
                        string tempfile = Path.GetDirectoryName(targetFile) + Path.DirectorySeparatorChar + MyPinYin.PinYinConverter.Get(Path.GetFileName(targetFile));
                       
                        // WriteAllText overwrites any existing file at tempfile. Encoding.UTF8
                        // adds a byte-order mark, as in category mode.
                        System.IO.File.WriteAllText(tempfile, kmldata, System.Text.Encoding.UTF8);
                        // The document is added to the pack list after the icons, and goes through
                        // the same duplicate pass before zipping.
                        pics.Add(tempfile);
                        Ionic.Zip.ZipFile zipfile = new Ionic.Zip.ZipFile();
                        pics = DedupStringList(pics);
                        IEnumerable<string> files = pics.OfType<string>();


                        zipfile.AddFiles(files, "");
                        // The archive takes its name from targetFile, not from tempfile, so the
                        // entry inside and the .kmz itself can have different names.
                        zipfile.Save(Path.ChangeExtension(targetFile, ".kmz"));
                        // The converted-name temporary file is removed after packing. No folder is
                        // extracted in this branch.
                        System.IO.File.Delete(tempfile);


                        // Clearing pics here means the next click starts with an empty pack list
                        // once a save has completed.
                        pics.Clear();
                       

                    }
 
                    #endregion
                 #endregion
                }


             // This is reached whether or not a file was saved, including when the save dialog is
             // cancelled.
             MessageBox.Show("已经生成点文件");
             }
             finally
             {
                 // This runs on every exit from the try, including the early returns and thrown
                 // exceptions, so the method does not leave the button disabled.
                 button3.Enabled = true;
             }
         }
    }
}
