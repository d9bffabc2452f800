/*
 * Builds a KML document from the rows of dataGridView1, packs it with its icon files into a .kmz
 * archive and re-enables button3. Column choices are copied from the form's controls into fields
 * first. Each row then passes through shared fields (yyfg, description, the resolved style values,
 * IconSyle, kmldata) that are overwritten or appended per row. With a grouping column, consecutive
 * rows sharing a value are wrapped in named Folder elements gathered in pointcolect; otherwise
 * placemarks go straight into the Document, with altitude and optional distance text. Icon paths
 * collect in pics so the images sit at the archive root.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI;
using Ionic.Zip;
using Microsoft.Win32;
using ImageGlass;
using Excel;
using System.Drawing.Drawing2D;
using 创建可执行文件;
using 客服模式;
using 将Excel表格中经纬度转换为十进制度;
using TL;
using GMap.NET;
using ExcelTransfor;
using System.Management;
using System.Security.Cryptography;
using Excel2Kml;

namespace EXCEL转KML高级模式通用版本
{
        public partial class Form1 : Form
    {
         /// <summary>
         /// savepath supplies both the output location and the document name, which is its file
         /// name without extension. An extension other than exactly ".kml" gets ".kml" appended
         /// before writing, and the .kmz takes the same base name. Everything runs on the calling
         /// thread, and the early returns for an unset longitude or latitude column, like the
         /// normal ends of both branches, set button3.Enabled back to true.
         /// </summary>
         public void createpoint20151213(string savepath)
        {
            //先把对应列数值赋值 然后放入数组便于处理 看起来很费劲 但是容易理解
            TablehasLonStart = Convert.ToInt32(textBox1.Text); //这些文件尽量少写给类就写到这个方法里面
            // textBox6 holds a 1-based row number and is stored 0-based; every row loop then
            // starts one lower still, at LonLatStartRow - 1. For the text "3", LonLatStartRow is 2
            // and the first grid row read is index 1. Text below "2" makes that first index
            // negative, which the grid indexer rejects with an exception.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // "无" is the combo entry for no column. This check comes before any field is cleared,
            // so returning here leaves the results of the previous run untouched.
            if (LongitudeColumncomboBox1.Text == "无")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                // button3 is turned back on before returning so the user can correct the column
                // choice and start again.
                button3.Enabled = true;
                return;
            }
            if (LatitudeColumncomboBox1.Text == "无")
            {
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }

            // From here on each SelectedIndex is used directly as a dataGridView1 column index, so
            // every column combo must list the grid's columns in the same order. An index is only
            // applied to the grid where the matching combo's text is not "无"; the style steps
            // below check that text first.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

            // AltColumn is only read in the ungrouped branch, and there only when AltcomBox does
            // not show "无".
            AltColumn = AltcomBox.SelectedIndex;

            // Every style attribute has a column index set here and a form control that supplies
            // its value when the combo shows "无" or the row's cell is empty. The value chosen per
            // row is stored in the field of the same name ending in d, such as NormalIconColord.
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


            // kindtag is the grouping column index; which branch runs is decided by the combo's
            // text further down, not by this index.
            kindtag = comboBox1kindtag.SelectedIndex;


            // Per-run state is reset here because these lists and strings are form fields that
            // keep their content between runs. starttoenddistance must start at zero since the
            // distance pass only adds to it. pics is not reset here; it is emptied after each
            // archive is written.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            description = "";
            yyfg = "";
            // kmldata gathers placemark text. In the grouped branch it holds only the folder
            // currently open; in the ungrouped branch it holds the whole document body.
            kmldata = "";
            kmldata2 = "";
            // IconSyle gathers every style definition and is written once, ahead of all
            // placemarks.
            IconSyle = "";
            plackname = "";
            distanceList.Clear();
            linedistance = 0;
            starttoenddistance = 0;

            //清空数组以防上一次的数据影响



            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                // Each checked list stores the positions of its checked items as strings. Later
                // these are turned back into grid column indices with Convert.ToInt32, so each
                // list must show the grid's columns in grid order.
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }

            }

            // Positions checked here become the header/value rows of every placemark's
            // description.
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }

            }

            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }

            }


            // Each column listed in htmltablelist has its cell text run through Excel2Html and
            // placed after the description, in list order.
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {
                if (checkedListBoxTable.GetItemChecked(i))
                {
                    htmltablelist.Add(i.ToString());
                }
            }

            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }

            }



            //然后开始创建KML数据



            //下面计算总距离，方便后期点对点计算距离


            distanceList.Clear();
            // The distance pass runs before any placemark is built because each point's
            // remaining-distance label needs the length of the whole route.
            linedistance = 0;
            // With distance_checkBox unchecked, starttoenddistance stays zero and no distance text
            // is added later.
            if (distance_checkBox.Checked)
            {


                // Rows are scanned to the last grid row. A segment counts only when row i and row
                // i + 1 both hold non-empty coordinates, so a blank row breaks the chain. With
                // rows 1 to 4 and row 3 blank, only the segment from row 1 to row 2 is summed; the
                // gap from 2 to 4 is not.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    // Only the longitude cell of row i is tested for null. The latitude cell and
                    // both cells of row i + 1 have ToString called on them directly, so they must
                    // hold values.
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {

                        // The coordinate format is chosen by the first checked of checkBox5DMS,
                        // PTKcheckBox5 and RTKcheckBox5. The placemark passes test them in the
                        // same order, so the route total and the per-point distances come from the
                        // same converted values.
                        if (checkBox5DMS.Checked)
                        {
                            //度分秒的十进制度数 

                            if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                            {

                                // GetDistance receives latitude before longitude for each point,
                                // the opposite of the lon,lat order written into KML coordinates.
                                linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                // linedistance only holds the current segment; the route length is
                                // the running sum kept in starttoenddistance.
                                starttoenddistance += linedistance;

                            }
                        }
                        else if (PTKcheckBox5.Checked)
                        {
                            //跑图王的格式转换为十进制度数
                            if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                starttoenddistance += linedistance;

                            }


                        }
                        else if (RTKcheckBox5.Checked)
                        {
                            //RTK测量出来的格式转换为十进制度数
                            if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                starttoenddistance += linedistance;

                            }



                        }
                        else
                        {
                            //没有设置需要转换的坐标 默认是WGS84坐标体系
                            if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                starttoenddistance += linedistance;

                            }
                        }

                    }
                }

                // Both are reset so the per-point pass begins with an empty distanceList; only
                // starttoenddistance carries over into it.
                distanceList.Clear();
                linedistance = 0;
            }




            //解决一个Excel无法点亮两种颜色的bug

            //当按照文件夹进行名称做文件夹时候
            //第一种情况正常数据
            //------文件夹-----
            //------点
            //--------点
            //--------点
            //------文件夹-----
            //------点
            //--------点
            //--------点
            //第二种情况没有处理好，正确是下面情况
            //------文件夹-----
            //------点
            //------点
            //------点
            //------文件夹-----
            //------点
            //------点
            //------点
            if (comboBox1kindtag.Text != "无")
            {
                //判断一维数组里面有无这个第一个点名称
                temp1 = dataGridView1[kindtag, 1].Value.ToString();
                //先把同种类 点抓取出来并存到kmldata后面


                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
                {

                    // temp1 holds the group value of the folder being filled. It is seeded from
                    // grid row 1 whatever the start row, and this loop stops before the last grid
                    // row. A row with the same value joins the open folder; any other value closes
                    // it in the else branch and opens a new one. Folders therefore follow row
                    // order: group values A, A, B, A give three folders, named A, B and A.
                    if (dataGridView1[kindtag, i].Value.ToString() == temp1)
                    {




                        // In this branch the style values below are resolved for every row whose
                        // longitude cell is not null. A placemark, however, is written only when
                        // both coordinate cells are non-empty.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {

                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {




                                //Icon点
                                //根据数据列中的名称定义编号后缀
                                plackname = creatpointname(i);

                                // yyfg is the style id this placemark points to, and it must match
                                // an id added to IconSyle further down. It is "ABC" in shared
                                // mode, plackname plus row index plus "号塔" for a highlight pair,
                                // the same with "号塔正常" for a single normal style, or a cell's text
                                // in template mode. With plackname "A" at row 5, the pair id is
                                // "A5号塔".
                                if (!IsShareIconMode)
                                {
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            //高亮模式+模板设计模式下Style标签引用
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }
                                        else
                                        {
                                            //高亮模式
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }
                                    }
                                    else { yyfg = plackname + i.ToString() + "号塔正常"; }

                                }
                                else
                                {
                                    //全部点共赏模式
                                    yyfg = "ABC";

                                }

                                // The placemark is built from fixed fragments in sequence. These
                                // are conplacemarkname, the name from creatpointname,
                                // condescriptiontxt, the description between cadathead and
                                // cadatend, the style id, yyyy, then the coordinates and their
                                // closing text.
                                kmldata += conplacemarkname + plackname + condescriptiontxt;
                                // kmldata2 receives the same fragments, except that its picture
                                // part comes from creatpointinnerpicture rather than
                                // creatpointinnerpictureforkmz.
                                kmldata2 += conplacemarkname + plackname + condescriptiontxt;




                                //这里注意 在创建Icon属性表格时，使用一维数组里面值，在写入数据时，直接处理数值型数据，字符串型数据，至于非法的XML字符，另行处理

                                for (int j = 0; j < pointdescriptionarray.Count; j++)
                                {
                                    // Each selected column gives one table row of header text and
                                    // cell text. The header comes from HeaderCell.Value and, like
                                    // the cell, must be non-null for ToString.
                                    description += "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</td></tr>";
                                }



                                // The table is wrapped after the loop, so with no column selected
                                // the description still starts with an empty bordered table.
                                description = "<table border=\"1\">" + description + "</table>";

                                // Excel2Html output is placed after the table, one block per
                                // column in htmltablelist order.
                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
                                }
                                // The advertisement text is appended for an unregistered copy, and
                                // for a registered one only while checkBox1 is unchecked.
                                if (!isreg)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else if (!checkBox1.Checked)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }


                                // Longitude is written before latitude, as KML coordinates
                                // require, followed by qjzbsj; the same conversion helper is
                                // applied to both cells.
                                if (checkBox5DMS.Checked)
                                {
                                    //分种秒形式转换成十进制
                                    kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;

                                }
                                else if (PTKcheckBox5.Checked)
                                {
                                    //跑图王的格式转换成十进制
                                    kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;

                                }
                                else if (RTKcheckBox5.Checked)
                                {
                                    //代测之后的数据格式
                                    kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // Without any conversion box the cell text is copied
                                    // unchanged, so it must already be decimal degrees in the
                                    // dotted form KML uses.
                                    kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }


                            }



                            // description is a shared field, so it is emptied after each row;
                            // otherwise the next placemark would repeat this row's fields.
                            description = "";
                            //先确定压缩包的颜色--正常



                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                            {
                                // With checkBox5, a normal icon colour cell is passed to
                                // getColorFromLevelNumber instead of being used as written;
                                // highlight colours never go through it.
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

                            //再确定缩放比例--正常
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                // NumericUpDown values are decimals, so the scale text is the
                                // decimal's ToString in the current culture.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                            {
                                // Proportional mode adds cell / numericUpDown8 × numericUpDown6 to
                                // the control's base scale, with division and multiplication
                                // applied before the addition. With a base of 1, a cell of 50,
                                // numericUpDown8 at 100 and numericUpDown6 at 2, the scale is 1 +
                                // 50 / 100 × 2 = 2. numericUpDown8 at zero throws
                                // DivideByZeroException, and cell text that Decimal.Parse cannot
                                // read throws FormatException.
                                if (checkBox6.Checked == true)
                                {
                                    //等比例处理新值了
                                    NormalIconScald = (NormalIconScale.Value + Decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();

                                }
                                else
                                {
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();

                                }

                            }
                            else
                            {
                                //为空
                                if (checkBox6.Checked)
                                {
                                    //为空值且等比模式下处理
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    //为空值且非等比模式下处理
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }

                            }


                            //再确定显示文本内容--正常

                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // The default icon's path is taken from the Tag of NormalIcon's
                                // BackgroundImage, which must be set; only the file name goes into
                                // the style.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());

                                // pics.Contains keeps each path once during the run, and
                                // DedupStringList removes any duplicate still left before zipping.
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                // In this branch any non-empty href cell is treated as a local
                                // file. Its file name becomes the href and the full cell text is
                                // queued for the archive, so the file must exist when the archive
                                // is built.
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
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



                            //确定标注颜色--正常
                            if (NormalLabelColorcomboBox1.Text == "无")
                            {
                                // Label colour has no level mapping: a non-empty cell is used
                                // exactly as written.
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




                            //确定标注缩放比例--正常
                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                // Label scale never uses the column's value. In proportional mode
                                // the cell only decides between the control's scale (cell filled)
                                // and zero (cell empty); otherwise the control's scale is used for
                                // every row.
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


                            //确定压缩包颜色--高亮

                            if (HighlightIconColorcomboBox9.Text == "无")
                            {
                                // The highlight set repeats the normal fallbacks but ignores
                                // checkBox5 and checkBox6, so highlight cells are always used as
                                // written.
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



                            //确定压缩包缩放比例--高亮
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

                            //确定图片内容--高亮


                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                // The highlight icon's default path also comes from a
                                // BackgroundImage Tag, here on HiglightIcon.
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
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


                            //确定标注颜色--高亮

                            if (HighlightLabelColorcomboBox11.Text =="无")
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

                            //确定标注缩放比例--高亮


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


                            /////到现在为止全部还是每一个coor点一套式样的 也就是每个标签都独立引用一个式样集合
                            if (ShareIconCheckedBox.Checked)
                            {
                                // Shared mode rebuilds IconSyle with = on every row, so exactly
                                // one "ABC" style remains however many rows there are. Placemarks
                                // point at "ABC" when IsShareIconMode is set, while this branch
                                // tests ShareIconCheckedBox, so the two flags must agree for every
                                // style id to resolve. The icon arguments here are the full Tag
                                // paths.
                                if (isHightlightMode)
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
                                // Per-row styles are appended with +=, so IconSyle grows by one
                                // style set per row, and all of them are written once ahead of the
                                // placemarks.
                                if (isHightlightMode)
                                {
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        // The id given to creatzdyiconfrom is the same string yyfg
                                        // got for this row in highlight mode. The two
                                        // creatzdyplacemarkstyle calls use it with 正常 and 高亮
                                        // appended. Every id includes row index i, so two rows
                                        // with the same plackname still get distinct ids.
                                        IconSyle += creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

                                    }
                                    else
                                    {

                                        // Template mode copies style markup verbatim from three
                                        // columns and skips any text IconSyle already contains, so
                                        // rows sharing identical markup emit it once. An empty
                                        // cell is never appended, because every string contains
                                        // the empty string.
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
                                    // Without highlight mode one normal style is added per row,
                                    // under the same "号塔正常" id given to yyfg.
                                    IconSyle += creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }
                        }

                    }
                    else
                    {
                        // The group value changed, so the text gathered so far is closed into a
                        // Folder named after the previous value, escaped with
                        // SecurityElement.Escape. That folder is appended to pointcolect before
                        // temp1 moves to the new value. When the first row read already differs
                        // from row 1's value, the first folder written has no placemarks.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        temp1 = dataGridView1[kindtag, i].Value.ToString();
                        pointcolect.Append(kmldata);
                        // kmldata starts the new folder empty. The += below works on null because
                        // C# string concatenation treats null as an empty string.
                        kmldata = null;

                        // The new group's first row follows the same-group steps, with one
                        // difference: its description lists fields as <hr> elements, without the
                        // surrounding table.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {

                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {




                                //Icon点
                                //根据数据列中的名称定义编号后缀
                                plackname = creatpointname(i);

                                // The style id is chosen exactly as in the same-group path, so ids
                                // stay consistent across folders.
                                if (!IsShareIconMode)
                                {
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            //高亮模式+模板设计模式下Style标签引用
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }
                                        else
                                        {
                                            //高亮模式
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }
                                    }
                                    else { yyfg = plackname + i.ToString() + "号塔正常"; }

                                }
                                else
                                {
                                    //全部点共赏模式
                                    yyfg = "ABC";

                                }

                                // kmldata now holds only this row, the first placemark of the new
                                // folder.
                                kmldata += conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 += conplacemarkname + plackname + condescriptiontxt;




                                //这里注意 在创建Icon属性表格时，使用一维数组里面值，在写入数据时，直接处理数值型数据，字符串型数据，至于非法的XML字符，另行处理

                                for (int j = 0; j < pointdescriptionarray.Count; j++)
                                {
                                    // Each selected column appears as header, colon and value
                                    // inside an <hr> element.
                                    description += "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                                }

                                // Excel2Html blocks follow the <hr> entries directly.
                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
                                }


                                // The advertisement rule is the same as in the same-group path.
                                if (!isreg)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else if (!checkBox1.Checked)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }


                                // Conversion order and helpers match the same-group path, so a
                                // folder change never alters how coordinates are read.
                                if (checkBox5DMS.Checked)
                                {
                                    //分种秒形式转换成十进制
                                    kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;

                                }
                                else if (PTKcheckBox5.Checked)
                                {
                                    //跑图王的格式转换成十进制
                                    kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;

                                }
                                else if (RTKcheckBox5.Checked)
                                {
                                    //代测之后的数据格式
                                    kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }


                            }



                            // Emptied for the next row, as in the same-group path.
                            description = "";
                            //先确定压缩包的颜色--正常



                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                            {
                                // As before, only the normal icon colour takes the level mapping
                                // under checkBox5.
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

                            //再确定缩放比例--正常
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                NormalIconScald =NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() !="")
                            {
                                // Proportional icon scale uses the same base + cell /
                                // numericUpDown8 × numericUpDown6 formula as in the same-group
                                // path.
                                if (checkBox6.Checked==true)
                                {
                                    //等比模式新值的处理
                                    NormalIconScald = (NormalIconScale.Value+Decimal.Parse(dataGridView1[NormalIconScal,i].Value.ToString())/numericUpDown8.Value*numericUpDown6.Value).ToString();

                                }
                                else
                                {
                                    //非等比模式下新值的处理
                                    NormalIconScald = dataGridView1[NormalIconScal,i].Value.ToString();
                                }

                            }
                            else
                            {
                                //为空
                                if (checkBox6.Checked)
                                {
                                    //为空值且等比模式下处理
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    //为空值且非等比模式下处理
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }

                            }


                            //再确定显示文本内容--正常

                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // Here the icon href is only the file name, since the archive
                                // stores the file at its root.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());

                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                // A cell href in this branch is reduced to its file name and is
                                // added to pics, so that file is packed into the archive.
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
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



                            //确定标注颜色--正常
                            if (NormalLabelColorcomboBox1.Text =="无")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() !="")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor,i].Value.ToString();
                              
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }




                            //确定标注缩放比例--正常
                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                // Again only the emptiness of the label scale cell matters in
                                // proportional mode.
                                if (dataGridView1[NormalLabelScal,i].Value.ToString().Trim()!="")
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

                            //高亮点
                            //确定压缩包颜色--高亮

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



                            //确定压缩包缩放比例--高亮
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

                            //确定图片内容--高亮


                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                // The highlight href here is the file name of the Tag path, and
                                // the file is added to pics.
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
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


                            //确定标注颜色--高亮

                            if (HighlightLabelColorcomboBox11.Text =="无")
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

                            //确定标注缩放比例--高亮


                            if (HighlightLabelScalecomboBox10.Text =="无")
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


                            /////到现在为止全部还是每一个coor点一套式样的 也就是每个标签都独立引用一个式样集合
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode)
                                {
                                    // Shared mode here passes the Tag paths to cr, whereas the
                                    // ungrouped branch passes the resolved file names.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {
                                if (isHightlightMode)
                                {
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        IconSyle += creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

                                    }
                                    else
                                    {

                                        // The containment test runs against all styles gathered so
                                        // far, across folders, so markup already emitted for an
                                        // earlier folder is not repeated.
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
                                    IconSyle += creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }
                        }
                    }





                }
                // The last group is still open when the loop ends, so it is closed and appended
                // here; without this step its placemarks would never reach pointcolect.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                pointcolect.Append(kmldata);









                // The document is assembled as kmlstartconname, the save file's base name and a
                // closing name tag, every style, then every folder. For a savepath of
                // "out\line.kml" the name is "line".
                kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(savepath) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                // The extension test is exact and case-sensitive: "line" becomes "line.kml", and
                // "line.KML" becomes "line.KML.kml".
                if (Path.GetExtension(savepath) != ".kml")
                {
                    savepath += ".kml";
                }


                // File.WriteAllText writes UTF-8 without a byte order mark and replaces any
                // existing file.
                File.WriteAllText(savepath, kmldata3);

                // The KML file itself is queued in pics so it lands in the archive beside the
                // icons.
                pics.Add(savepath);

                ZipFile zip = new ZipFile();
                //去掉重复的文件
                pics = DedupStringList(pics);

                // OfType<string> turns pics into the IEnumerable<string> that AddFiles takes.
                // Passing "" as the archive directory puts every file at the root, which the bare
                // file-name hrefs rely on.
                IEnumerable<string> strCol = pics.OfType<string>();

                zip.AddFiles(strCol, "");
                // The archive takes savepath's name with the extension swapped, so "line.kml"
                // gives "line.kmz".
                zip.Save(Path.ChangeExtension(savepath, ".kmz"));




                // The loose .kml is removed once the archive is saved. unzip then extracts the
                // archive into a folder named after the file in the same directory, so
                // "out\line.kmz" is unpacked into "out\line".
                File.Delete(savepath);
                unzip(Path.ChangeExtension(savepath, ".kmz"), (Path.GetDirectoryName(savepath)) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(savepath));
                // pics is emptied so the next run starts with no files queued.
                pics.Clear();
                button3.Enabled = true;


            }
            else
            {


                // Without grouping, every row from the start row through the last grid row is
                // placed in one flat kmldata with no Folder elements. Unlike the grouped loop,
                // this one includes the final grid row.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    // Here the style values are resolved only for rows that produce a placemark,
                    // because the style steps sit inside the non-empty coordinate test.
                    if (dataGridView1[LongitudeColumn, i].Value != null)
                    {

                        if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {




                            //Icon点
                            //根据数据列中的名称定义编号后缀
                            plackname = creatpointname(i);

                            // The style id rules are the same as in the grouped branch.
                            if (!IsShareIconMode)
                            {
                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked)
                                    {
                                        //高亮模式+模板设计模式下Style标签引用
                                        yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                    }
                                    else
                                    {
                                        //高亮模式
                                        yyfg = plackname + i.ToString() + "号塔";
                                    }
                                }
                                else { yyfg = plackname + i.ToString() + "号塔正常"; }

                            }
                            else
                            {
                                //全部点共赏模式
                                yyfg = "ABC";

                            }

                            kmldata += conplacemarkname + plackname + condescriptiontxt;
                            kmldata2 += conplacemarkname + plackname + condescriptiontxt;




                            //这里注意 在创建Icon属性表格时，使用一维数组里面值，在写入数据时，直接处理数值型数据，字符串型数据，至于非法的XML字符，另行处理

                            for (int j = 0; j < pointdescriptionarray.Count; j++)
                            {
                                // Position 3 is compared as a number here and as the string "3"
                                // below; both tests match because the list holds i.ToString()
                                // values.
                                if (Convert.ToInt32(pointdescriptionarray[j]) != 3)
                                {
                                    description += "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</td></tr>";
                                }

                            }
                            // The table wrapper is put on first, and then the raw text of column 3
                            // is added when that column is selected.
                            description = "<table border=\"1\">" + description + "</table>";

                            //第INdex列表需要直接写入
                            if (pointdescriptionarray.Contains("3"))
                            {
                                description += dataGridView1[3, i].Value.ToString();
                            }






                            for (int j = 0; j < htmltablelist.Count; j++)
                            {
                                description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[j]), i].Value.ToString());
                            }


                            // The advertisement rule differs from the grouped branch: here it is
                            // added only for a registered copy with checkBox1 unchecked, and never
                            // when isreg is false.
                            if (isreg)
                            {
                                if (!checkBox1.Checked)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }

                            }

                            // altText closes the coordinates with a third value, then adds an
                            // altitudeMode taken from comboBox2's text and the closing Point and
                            // Placemark tags. With AltcomBox showing "无" and comboBox2 showing
                            // "clampToGround", a row ends in
                            // ",0</coordinates><altitudeMode>clampToGround</altitudeMode></Point></Placemark>"
                            // after lon,lat.
                            if (AltcomBox.Text == "无")
                            {
                                altText = ",0" + "</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                            }
                            else
                            {
                                // The altitude cell is inserted as written and must be non-null.
                                altText = "," + dataGridView1[AltColumn, i].Value.ToString() + "</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                            }


                            // Each segment to the next row is appended to distanceList, and the
                            // sum of every entry except the newest is the distance from the first
                            // point to this one. With segments 100, 150 and 200, the third point
                            // shows 200 to the next point, 250 from the start, and
                            // starttoenddistance - 250 to the end.
                            if (checkBox5DMS.Checked)
                            {
                                //做距离
                                if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                {

                                    linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    // Segments are added to distanceList even with
                                    // distance_checkBox off; only the text below depends on it.
                                    distanceList.Add(linedistance);

                                    // The loop stops before the newest entry, so the first point
                                    // sums nothing and shows 0 from the start.
                                    for (int j = 0; j < distanceList.Count - 1; j++)
                                    {
                                        fulldistance += Convert.ToDouble(distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked)
                                    {
                                        // The distance lines are put in front of the description.
                                        // The last point, and any point followed by a blank row,
                                        // has no next segment and gets no distance lines.
                                        description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米"+Environment.NewLine+"距离终点累距"+(starttoenddistance-fulldistance).ToString()+"米"+ description;
                                    }
                                    // fulldistance is a field, so it is set back to zero for the
                                    // next point's sum.
                                    fulldistance = 0;

                                }

                                // In this branch the placemark ends with altText instead of
                                // qjzbsj.
                                kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                            }
                            else if (PTKcheckBox5.Checked)
                            {
                                //做距离
                                if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                {

                                    linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    distanceList.Add(linedistance);

                                    for (int j = 0; j < distanceList.Count - 1; j++)
                                    {
                                        fulldistance += Convert.ToDouble(distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0;

                                }
                                //跑图王的格式转换成十进制
                                kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                            }
                            else if (RTKcheckBox5.Checked)
                            {
                                //做距离
                                if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                {

                                    linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    distanceList.Add(linedistance);

                                    for (int j = 0; j < distanceList.Count - 1; j++)
                                    {
                                        fulldistance += Convert.ToDouble(distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0;

                                }
                                //代测之后的数据格式
                                kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                            }
                            else
                            {
                                //做距离
                                if (i < dataGridView1.RowCount - 1 && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                {

                                    linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                    distanceList.Add(linedistance);

                                    for (int j = 0; j < distanceList.Count - 1; j++)
                                    {
                                        fulldistance += Convert.ToDouble(distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" +Environment.NewLine + "距离起点" + fulldistance.ToString() + "米"+Environment.NewLine+ "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0;

                                }

                                kmldata += cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + altText;
                            }



                        // description is emptied after each written placemark, before the style
                        // steps.
                        description = "";
                        //先确定压缩包的颜色--正常



                        if (NormalIconColorcomboBox7.Text == "无")
                        {
                            NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                        }
                        else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                        {
                            // The level mapping applies to the normal icon colour only, as in the
                            // grouped branch.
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

                        //再确定缩放比例--正常
                        if (NormalIconScalcomboBox6.Text == "无")
                        {
                            NormalIconScald =NormalIconScale.Value.ToString();
                        }
                        else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() !="")
                        {
                            if (checkBox6.Checked==true)
                            {
                                //等比例处理新值了
                                NormalIconScald = (NormalIconScale.Value +Decimal.Parse(dataGridView1[NormalIconScal,i].Value.ToString())/numericUpDown8.Value*numericUpDown6.Value).ToString();

                            }
                            else
                            {
                                // Here the non-proportional cell scale is trimmed before use.
                                NormalIconScald = dataGridView1[NormalIconScal,i].Value.ToString().Trim();
                                
                            }
                            
                        }
                        else
                        {
                            //为空
                            if (checkBox6.Checked)
                            {
                                //为空值且等比模式下处理
                                NormalIconScald = "0.0";
                            }
                            else
                            {
                                //为空值且非等比模式下处理
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }

                        }


                        //再确定显示文本内容--正常

                        if (NormalIconHrefcomboBox5.Text == "无")
                        {
                            NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());

                            if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                            }
                        }
                        else  if (dataGridView1[NormalIconHref, i].Value.ToString().Trim()!="" && !dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("http:") && !dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("file") && File.Exists(dataGridView1[NormalIconHref, i].Value.ToString()))
                        {
                            // A cell href is packed only when it does not start with "http:" or
                            // "file" and File.Exists finds it. An existing "icons\a.png" gives the
                            // href "a.png" and is zipped, while an https address fails File.Exists
                            // and falls to the last branch.
                            NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref,i].Value.ToString());
                            if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                            {
                                pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                            }
                                
                        }
                         else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() =="")
                        {
                            NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                            }
                        }
                        else
                        {
                            // A href that is neither empty nor an existing local file is written
                            // unchanged and nothing is queued, so web addresses and file URLs stay
                            // as references.
                            NormalIconHrefd = dataGridView1[NormalIconHref,i].Value.ToString();
                        
                        }



                        //确定标注颜色--正常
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




                        //确定标注缩放比例--正常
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


                        //确定压缩包颜色--高亮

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



                        //确定压缩包缩放比例--高亮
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

                        //确定图片内容--高亮


                        if (HighlightIconHrefcomboBox4.Text == "无")
                        {
                            HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                            }
                        }
                        else if (dataGridView1[HighlightIconHref,i].Value.ToString().Trim() !="" && !dataGridView1[HighlightIconHref, i].Value.ToString().Trim().StartsWith("http:") && !dataGridView1[HighlightIconHref,i].Value.ToString().Trim().StartsWith("file") && File.Exists(dataGridView1[HighlightIconHref,i].Value.ToString()))
                        {
                            // The highlight test trims the cell before the StartsWith checks,
                            // whereas the normal href test checks the untrimmed text. File.Exists
                            // gets the untrimmed text in both.
                            HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref,i].Value.ToString());
                            if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                            {
                                pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                            }
                        }
                        else if (dataGridView1[HighlightIconHref,i].Value.ToString().Trim()=="")
                        {
                            HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                            }
                        }
                        else
                        {
                            // As for the normal icon, other hrefs are written unchanged and not
                            // zipped.
                            HighlightIconHrefd = dataGridView1[HighlightIconHref,i].Value.ToString();
                        }


                        //确定标注颜色--高亮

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

                        //确定标注缩放比例--高亮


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


                        /////到现在为止全部还是每一个coor点一套式样的 也就是每个标签都独立引用一个式样集合
                        if (ShareIconCheckedBox.Checked)
                        {
                            // The shared style here receives this row's resolved NormalIconHrefd
                            // and HighlightIconHrefd. With a href column set, the icons of the
                            // last row processed therefore end up in the single "ABC" style.
                            if (isHightlightMode)
                            {
                                IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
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
                                if (!checkBoxXmlStyle.Checked)
                                {
                                    IconSyle += creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

                                }
                                else
                                {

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
                                IconSyle += creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                            }
                        }
                        }
                    }
                }
                // There is no Folder wrapping here: all styles and placemarks go straight into the
                // Document, named after the save file's base name.
                kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(savepath) + "</name>" + IconSyle + kmldata + "</Document></kml>";

                // Same case-sensitive extension rule as in the grouped branch.
                if (Path.GetExtension(savepath) != ".kml")
                {
                    savepath += ".kml";
                }

                File.WriteAllText(savepath, kmldata);

                pics.Add(savepath);


                ZipFile zip = new ZipFile();
                //去掉重复的文件
                pics = DedupStringList(pics);


                IEnumerable<string> strCol = pics.OfType<string>();

                zip.AddFiles(strCol, "");
                // If saving the archive or deleting the .kml throws, the archive is saved again
                // and the .kml is kept. The new name is the base name with DateTime.Now's
                // culture-formatted text appended, minus slashes, colons and spaces. An exception
                // from that second save is not caught here.
                try
                {
                    zip.Save(Path.ChangeExtension(savepath, ".kmz"));
                    File.Delete(savepath);
                }
                catch
                {
                    zip.Save(Path.GetDirectoryName(savepath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(savepath) + DateTime.Now.ToString().Replace("/", "").Replace(":", "").Replace(" ", "").Trim() + ".kmz");

                }

                // Unlike the grouped branch, the archive is not extracted after saving.
                pics.Clear();
            }
            // Reached after either branch; the grouped branch has already enabled the button, and
            // an exception thrown earlier skips this line.
            button3.Enabled = true;



        }

    }




}
