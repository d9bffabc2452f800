/*
 * Turns the rows of dataGridView1 into KML point placemarks and packs the KML, with the local icon
 * files it refers to, into a KMZ archive next to the chosen save path. First, column choices and
 * default styles are copied from the form's controls into shared fields. An optional pre-pass then
 * totals the track's leg distances, and a single walk over the grid appends placemark text to
 * kmldata and style text to IconSyle. When a category column is chosen, runs of rows with equal
 * category text are wrapped in Folder elements gathered in pointcolect; otherwise placemarks sit
 * directly in the Document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;

using Ionic.Zip;


namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// savepath is the target path. When its extension isn't exactly .kml, '.kml' is appended
        /// before writing, and the archive is saved under the same path with the .kmz extension.
        /// All intermediate text lives in form fields, and most of them are reset at the start of
        /// each call. pics is the exception: it is not reset here and is emptied only after the
        /// archive is written, so whatever it holds on entry is packed too.
        /// </summary>
        public void createpoint20151213(string savepath)
        {
                TablehasLonStart = Convert.ToInt32(textBox1.Text); //数据起始行
                // LonLatStartRow is one less than the number typed in textBox6, and every loop
                // below starts at LonLatStartRow - 1. Typing 3 therefore gives LonLatStartRow 2,
                // and grid row index 1 is the first row read. Convert.ToInt32 throws
                // FormatException on non-numeric text, and both conversions run before the column
                // checks below.
                LonLatStartRow = (Convert.ToInt32(textBox6.Text) - 1);
                #region **判断必要参数**
                // Both coordinate columns are required. A combo still showing the 未选定 placeholder
                // stops the export with a message and re-enables button3 so the user can change
                // the setting and run again. Apart from the two start-row values, no field has
                // been touched by this point.
                if (LongitudeColumncomboBox1.Text == "未选定")
                {
                    MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                    button3.Enabled = true;
                    return;
                }
                else
                {
                    if (LatitudeColumncomboBox1.Text == "未选定")
                    {
                        button3.Enabled = true;
                        MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                        return;
                    }
                }
                // SelectedIndex values are used directly as column indexes in
                // dataGridView1[column, row], so item n of each column combo must stand for grid
                // column n. Later reads of the optional style columns are guarded by comparing the
                // combo's Text with 未选定, not by the index. AltColumn is read only when AltcomBox
                // is not on 未选定.
                LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
                LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
                AltColumn = AltcomBox.SelectedIndex;

                // Each of these indexes names the grid column that can override one style property
                // row by row. The matching button colour, numeric control or icon on the form
                // supplies the value when the combo shows 未选定 or when the row's cell is blank. The
                // icon and label values are resolved per row in the style blocks below.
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

                // kindtag is the category column. It is read only when comboBox1kindtag is not on
                // 未选定, and that choice switches the method to the folder-grouping path.
                kindtag = comboBox1kindtag.SelectedIndex;
                // Every accumulator from a previous export is emptied here, so this run's KML
                // holds only its own placemarks, descriptions and styles. starttoenddistance must
                // start at zero because the distance pre-pass adds to it rather than assigning it.
                pointnamearray.Clear();
                pointdescriptionarray.Clear();
                pointpicturearray.Clear();
                targetexcellist.Clear();
                htmltablelist.Clear();//html 转换excel单元设置
                pointcolect.Clear();
                description = "";
                yyfg = "";
                kmldata = "";
                kmldata2 = "";
                IconSyle = "";
                plackname = "";
                distanceList.Clear();
                linedistance = 0.0;
                starttoenddistance = 0.0;

                // Each checked item's index is stored as a string and later turned back into a
                // grid column index with Convert.ToInt32, so the checked list boxes must list
                // columns in grid order. pointnamearray is filled here, before creatpointname is
                // first called in the loops below.
                for (int i = 0; i < IconNameColumns.Items.Count; i++)
                {
                    if (IconNameColumns.GetItemChecked(i))
                    {
                        pointnamearray.Add(i.ToString());
                    }
                }
                for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
                {

                    if (IconInnerTextColumns.GetItemChecked(i))
                    {
                        pointdescriptionarray.Add(i.ToString());
                    }
                }
                // pointpicturearray holds the indexes checked in IconInnerImageColumns. It is
                // filled before creatpointinnerpicture and creatpointinnerpictureforkmz are called
                // for each row.
                for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
                {
                    if (IconInnerImageColumns.GetItemChecked(i))
                    {
                        pointpicturearray.Add(i.ToString());
                    }
                }
                // The columns checked in checkedListBoxTable have their cell text passed through
                // Excel2Html. The result is appended after each placemark's description table.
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
            #endregion
            #region **两点及距离计算**
           
            distanceList.Clear();
            linedistance = 0.0;
            // When distances are shown, a first pass sums every leg between two consecutive rows
            // that both have non-blank coordinates. The total, starttoenddistance, is what the
            // per-row pass needs for its distance to the end. A row followed by a blank row
            // contributes no leg, so a gap in the data adds no jump across it. Example: legs of
            // 100, 200 and 300 give starttoenddistance 600.
            if (distance_checkBox.Checked == true)
            {
                 
                // This pass runs through the grid's last row. Row i is paired with row i + 1, and
                // the i < RowCount - 1 test keeps that pair inside the grid, so the last row
                // starts no leg.
                for (int i = (LonLatStartRow - 1); i < dataGridView1.RowCount; i++)
                {
                    // Only the longitude cell is checked for null. The latitude cell is read with
                    // ToString directly; a null next-row cell counts as blank.
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")//判断是否为空的经纬度
                    {
                        if (rB_dmsStyle.Checked)
                        {
                            if (i < (dataGridView1.RowCount - 1) && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                // GetDistance takes latitude before longitude for each point:
                                // lat1, lon1, lat2, lon2. The per-row pass calls it the same way,
                                // so both passes compute identical legs.
                                linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                starttoenddistance = starttoenddistance + linedistance;
                            }
                        }
                        else if (rb_dfmne.Checked)
                        {
                            if (i < (dataGridView1.RowCount - 1) && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                starttoenddistance = starttoenddistance + linedistance;
                            }
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            if (i < (dataGridView1.RowCount - 1) && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                starttoenddistance = starttoenddistance + linedistance;
                            }
                        }
                        else
                        {
                            if (i < (dataGridView1.RowCount - 1) && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                starttoenddistance = starttoenddistance + linedistance;
                            }
                        }
                    }
                }
                // After the pre-pass, linedistance still holds its last leg. Clearing it and
                // distanceList gives the per-row pass a clean start, which matters because its
                // from-start figure sums every earlier entry of distanceList.
                distanceList.Clear();
                linedistance = 0.0;
            }
            #endregion

            #region **按指定图层进行排序**
            // With a category column chosen, rows are grouped into KML Folder elements by runs of
            // equal category text, and a folder closes whenever a row's value differs from the
            // current run's. Rows are not reordered, so a value that appears in two separate runs
            // produces two folders with the same name. No distance text or altitude is added to
            // placemarks on this path.
            if (comboBox1kindtag.Text != "未选定")
            {

                // The first folder's name is taken from the chosen start row.
                // The category compare below uses that value until the first change.
                temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();//单个数据区分标识
                // The first row always matches temp1, since temp1 was just read from it. This loop
                // stops one row short of the grid's last row, whereas the ungrouped loop includes
                // that row. A null category cell throws on ToString, because only the longitude
                // cell is null-checked.
                for (int i = (LonLatStartRow - 1); i < (dataGridView1.RowCount - 1); i++)
                {
                    // A matching row continues the open folder. Its placemark is appended to
                    // kmldata, which holds only the body of the folder currently being built.
                    if (dataGridView1[kindtag, i].Value.ToString() == temp1)
                    {

                        if (dataGridView1[LongitudeColumn, i].Value != null)//判断是否为空的经纬度
                        {
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                plackname = creatpointname(i);//獲取記錄名
                                // yyfg is the placemark's style tag, and it has to match an id
                                // that the style block below puts into IconSyle. In shared-icon
                                // mode both use the literal ABC. In highlight mode the tag is the
                                // pair name, plackname + row index + 号塔. Otherwise it is the
                                // normal style name ending in 号塔正常. Example: plackname A at row 5
                                // gives the tag A5号塔 in highlight mode and A5号塔正常 in normal mode.
                                if (IsShareIconMode == false)
                                {
                                    #region **获取placemark样式标签**
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked == true)
                                        {
                                            // With checkBoxXmlStyle checked, the tag is read from
                                            // the grid column chosen in comboBoxPairStyletag. For
                                            // the reference to resolve, its text must equal an id
                                            // inside the ready-made style text taken from the
                                            // comboBoxPairStyle column.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();//创建placemark节点
                                        }
                                        else
                                        {
                                            yyfg = plackname + i.ToString() + "号塔";//创建placemark节点
                                        }
                                    }
                                    else
                                    {
                                        yyfg = plackname + i.ToString() + "号塔正常";//创建placemark节点
                                    }
                                    #endregion
                                }
                                else
                                {
                                    yyfg = "ABC";//创建placemark节点
                                }
                                // Each placemark is built from fixed fragments in this order:
                                // conplacemarkname, the name, condescriptiontxt, cadathead,
                                // picture markup, the description, cadatend, the style tag yyfg,
                                // yyyy, then 'longitude,latitude' and qjzbsj. KML coordinates list
                                // longitude first, so the longitude column is written before
                                // latitude, even though GetDistance takes latitude first.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;

                                // kmldata2 receives the same placemark, except that its picture
                                // markup comes from creatpointinnerpicture(i) instead of
                                // creatpointinnerpictureforkmz(i). The file written on this path
                                // is built from kmldata.
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                // Each checked description column becomes one table row of header
                                // text and cell value. Values are inserted without any escaping,
                                // so markup in a cell becomes part of the description. A null
                                // header or cell value throws on ToString.
                                for (int j = 0; j < pointdescriptionarray.Count; j++)
                                {
                                    description = description + "<tr><td>" + (dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value).ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</td></tr>";
                                }
                                // The table wrapper is added after the loop, so a placemark still
                                // gets an empty bordered table when no description column is
                                // checked.
                                description = "<table border=\"1\">" + description + "</table>";

                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
                                }
                                // The advertisement is left out only when isreg is true and
                                // checkBox1 is checked. In every other combination it is appended
                                // after a line break.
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
                                // The coordinate text is produced by the same converter that the
                                // distance pass uses. With no format radio button checked, the
                                // cell text is copied unchanged and so must already be in the form
                                // the KML coordinates need.
                                if (rB_dmsStyle.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked == true)//使用平推空格的
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else//原始数据
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            // description is cleared after each row so the next placemark starts
                            // empty; without this, every placemark would carry all earlier rows'
                            // text. The reset sits outside the coordinate test, so the style block
                            // that follows also runs for a row with blank coordinates, using
                            // whatever plackname an earlier row left behind.
                            description = "";
                            #region**创建placemark样式**
                            // Each style property follows one rule. With its column combo on 未选定,
                            // the form's default control supplies the value. Otherwise the row's
                            // cell is used when it is not blank, and the default when it is.
                            // Button colours go through ToHexColor, while cell colours are copied
                            // as text. With checkBox5 checked, a normal icon colour cell is mapped
                            // through getColorFromLevelNumber instead.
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

                                        // With checkBox6 checked, the cell is a number scaled onto
                                        // the default size: default + cell / numericUpDown8 *
                                        // numericUpDown6, with the division done first. Example:
                                        // default 1, cell 50, numericUpDown8 100 and
                                        // numericUpDown6 2 give 1 + 0.5 * 2 = 2. decimal.Parse
                                        // throws on non-numeric text, and a zero numericUpDown8
                                        // throws DivideByZeroException.
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                    }
                                }
                                else
                                {
                                    // With checkBox6 checked, a blank scale cell yields 0.0 rather
                                    // than the default scale.
                                    if (checkBox6.Checked)
                                    {
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }
                                }
                            }
                            // Icon hrefs are reduced to the bare file name, while the full path
                            // goes into pics. pics is later zipped with an empty archive folder,
                            // which places every file at the archive root, so the bare name is
                            // what resolves inside the KMZ. The Contains test keeps a path from
                            // being listed twice. The default icon's path is the Tag of
                            // NormalIcon's BackgroundImage, so that Tag must hold a file path.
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
                                // On this grouped path, every non-blank icon cell is treated as a
                                // local file path. Only its last segment is written as the href,
                                // and the whole text is queued in pics for packing.
                                if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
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

                            // The normal label scale never takes its number from the cell. With
                            // checkBox6 checked, the cell only chooses between the default (cell
                            // not blank) and 0.0 (cell blank); with it unchecked, the default is
                            // used.
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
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
                            // Highlight icon and label values follow the plain rule: non-blank
                            // cell text is used as is, and the form default otherwise. No level
                            // mapping or scale formula applies to them.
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
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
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
                            // With ShareIconCheckedBox checked, IconSyle is assigned rather than
                            // appended: it becomes a single style with id ABC built only from the
                            // form defaults, with the icon given as its full Tag path. The
                            // assignment repeats on every row and the last one stands, so per-row
                            // style cells don't reach the output on this path, although their icon
                            // files may still be added to pics.
                            if (ShareIconCheckedBox.Checked == true)
                            {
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
                                // Without a shared icon, each row appends its own styles. Their
                                // ids combine plackname with the row index, so two rows with the
                                // same name still get distinct ids. In highlight mode,
                                // creatzdyiconfrom adds the pair entry named with 号塔, followed by
                                // two styles whose names end in 号塔正常 and 号塔高亮 and that carry the
                                // normal and highlight values just resolved.
                                if (isHightlightMode)
                                {
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // With checkBoxXmlStyle checked, three grid columns hold
                                        // ready-made style text. Each is appended only if IconSyle
                                        // doesn't already contain that exact text, so rows sharing
                                        // a style block write it once. The test is a substring
                                        // search: an empty cell is always found and adds nothing,
                                        // and a block already contained in a longer one is skipped
                                        // as well.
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
                                    // In normal mode only the style ending in 号塔正常 is appended;
                                    // this matches the yyfg chosen for the same row.
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }
                            #endregion

                        }
                    }
                    else
                    {
                        // A change of category closes the open folder. The collected placemarks
                        // are wrapped in a Folder named after the previous category, with
                        // SecurityElement.Escape turning <, >, &, quotes and apostrophes in that
                        // name into entities, and the result is appended to pointcolect. temp1 is
                        // updated only after the wrap because the wrap needs the old value.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        temp1 = dataGridView1[kindtag, i].Value.ToString();
                        pointcolect.Append(kmldata);
                        // Setting kmldata to null starts the next folder empty. C# string
                        // concatenation treats null as an empty string, so the appends below still
                        // work.
                        kmldata = null;
                        if (dataGridView1[LongitudeColumn, i].Value != null)//判断是否为空的经纬度
                        {
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                plackname = creatpointname(i);//獲取記錄名
                                if (IsShareIconMode == false)
                                {
                                    #region **获取placemark样式标签**
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked == true)
                                        {
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();//创建placemark节点
                                        }
                                        else
                                        {
                                            yyfg = plackname + i.ToString() + "号塔";//创建placemark节点
                                        }
                                    }
                                    else
                                    {
                                        yyfg = plackname + i.ToString() + "号塔正常";//创建placemark节点
                                    }
                                    #endregion
                                }
                                else
                                {
                                    yyfg = "ABC";//创建placemark节点
                                }
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;

                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                // The rest of this branch repeats the matching-row steps for the
                                // first row of the new folder, with one difference: checked
                                // columns become '<hr>header:value</hr>' lines with no table
                                // wrapper. This placemark's description is therefore laid out
                                // differently from the others in its folder.
                                for (int j = 0; j < pointdescriptionarray.Count; j++)
                                {
                                    description = description + "<hr>" + (dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value).ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                                }
                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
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
                                if (rB_dmsStyle.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked == true)//使用平推空格的
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else//原始数据
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            description = "";
                            #region**创建placemark样式**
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

                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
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
                            }
                            // On this path, the icon and label values for the new folder's first
                            // row are resolved by the same rules as for matching rows, so both
                            // copies have to change together.
                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // As in the branch above, the default icon href is the bare file
                                // name and the icon file is added to pics.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    // A per-row icon path is referred to by file name and added to
                                    // pics.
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
                                // As in the branch above, the highlight icon href is the file name
                                // and the file is added to pics.
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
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
                            if (ShareIconCheckedBox.Checked == true)
                            {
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
                                if (isHightlightMode)
                                {
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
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
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }
                            #endregion

                        }
                    }


                }
                // After the loop, the last open folder is still in kmldata and must be wrapped and
                // appended here; without this step the final category would be lost. Even if the
                // loop handled no rows, one folder named after the first category value is added.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                pointcolect.Append(kmldata);
                // The document is the fixed head kmlstartconname, the save file's name without
                // extension, all styles from IconSyle, and then all folders. The name is taken
                // before '.kml' is appended, so a path ending in map.txt gives the document name
                // map.
                kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(savepath) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                // The extension test is case-sensitive: 'map.KML' becomes 'map.KML.kml' and
                // 'map.txt' becomes 'map.txt.kml'. Path.ChangeExtension later swaps only the final
                // .kml for .kmz.
                if (Path.GetExtension(savepath) != ".kml")
                {
                    savepath = savepath + ".kml";
                }
                // File.WriteAllText overwrites an existing file and writes UTF-8 without a byte
                // order mark.
                File.WriteAllText(savepath, kmldata3);
                // The KML path joins pics so the archive carries the document together with its
                // icons. Two different paths ending in the same file name would both map to one
                // entry at the archive root.
                pics.Add(savepath);
                ZipFile zip = new Ionic.Zip.ZipFile();
                pics = DedupStringList(pics);
                IEnumerable<string> sources = pics.OfType<string>();
                // The empty directoryPathInArchive places every file at the root of the archive,
                // which matches the bare file names used as icon hrefs.
                zip.AddFiles(sources, "");
                zip.Save(Path.ChangeExtension(savepath, ".kmz"));
                // The plain .kml is deleted only after the KMZ has been saved. On this grouped
                // path, an exception from Save leaves the method with the .kml still on disk.
                File.Delete(savepath);
                // The new KMZ is also extracted by unzip into a folder beside it that takes the
                // file's name without extension, so out\map.kml is extracted to out\map.
                unzip(Path.ChangeExtension(savepath, ".kmz"),Path.GetDirectoryName(savepath)+ Path.DirectorySeparatorChar+Path.GetFileNameWithoutExtension(savepath));//解壓方便微信分享
                // pics is emptied here so the next export doesn't pack this run's files. button3
                // then accepts a new run.
                pics.Clear();
                button3.Enabled = true;//可再次生成地图
            }
            else
            {
            #endregion
                // Without a category column, every placemark goes straight into the Document. This
                // loop runs through the grid's last row. Unlike the grouped path, it adds distance
                // text and an altitude to each placemark, and it gives kmldata2 only each
                // placemark's opening fragment.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {

                    if (dataGridView1[LongitudeColumn, i].Value != null)//判断是否为空的经纬度
                    {
                        if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            plackname = creatpointname(i);//獲取記錄名
                            if (IsShareIconMode == false)
                            {
                                #region **获取placemark样式标签**
                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked == true)
                                    {
                                        yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();//创建placemark节点
                                    }
                                    else
                                    {
                                        yyfg = plackname + i.ToString() + "号塔";//创建placemark节点
                                    }
                                }
                                else
                                {
                                    yyfg = plackname + i.ToString() + "号塔正常";//创建placemark节点
                                }
                                #endregion
                            }
                            else
                            {
                                yyfg = "ABC";//创建placemark节点
                            }
                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;

                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;

                            for (int j = 0; j < pointdescriptionarray.Count; j++)
                            {
                                // Column 3 is kept out of the table and, when it is checked,
                                // appended raw right after it, so its cell is expected to hold
                                // ready-made HTML or text.
                                if (Convert.ToInt32(pointdescriptionarray[j]) != 3)
                                {
                                    description = description + "<tr><td>" + (dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value).ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</td></tr>";
                                }
                            }
                            description = "<table border=\"1\">" + description + "</table>";
                            // The column 3 text goes after the closing table tag, so it shows
                            // below the table.
                            if (pointdescriptionarray.Contains("3"))
                            {
                                description = description + dataGridView1[3, i].Value.ToString();
                            }
                            for (int k = 0; k < htmltablelist.Count; k++)
                            {
                                description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
                            }
                            // Here the advertisement is appended only when isreg is true and
                            // checkBox1 is unchecked; when isreg is false nothing is added on this
                            // path.
                            if (isreg == true && checkBox1.Checked == false)
                            {
                                description = description + System.Environment.NewLine + advertisement;
                            }
                            // altText closes the coordinates, the Point and the Placemark, so each
                            // placemark is complete only once it is appended. Without an altitude
                            // column the third coordinate is 0; otherwise the row's cell text is
                            // copied without checking. altitudeMode takes comboBox2's text, which
                            // must be one of the KML altitude modes such as clampToGround or
                            // absolute.
                            if (AltcomBox.Text == "未选定")
                            {
                                altText = ",0</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                            }
                            else
                            {
                                altText = "," + dataGridView1[AltColumn, i].Value.ToString() + "</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                            }
                            if (rB_dmsStyle.Checked == true)
                            {
                                if (i < (dataGridView1.RowCount - 1) && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    // distanceList gains one entry per leg, in row order, and
                                    // fulldistance sums every entry except the newest, giving the
                                    // distance from the first point to this one. Example: with
                                    // legs 100, 200 and 300 and this row starting the third leg,
                                    // fulldistance is 300, the distance to the next point is 300,
                                    // and the distance to the end is 600 - 300 = 300. A point with
                                    // no usable next row gets no distance text.
                                    distanceList.Add(linedistance);
                                    for (int j = 0; j < (distanceList.Count - 1); j++)
                                    {
                                        fulldistance = fulldistance + ((double)distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked == true)
                                    {
                                        // The distance lines are put in front of the existing
                                        // description, so they appear above the table, labelled in
                                        // 米. starttoenddistance is only non-zero when the pre-pass
                                        // ran under this same checkbox. The numbers use default
                                        // double formatting, so they carry however many decimals
                                        // ToString produces.
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    // fulldistance is reset after each use because the summing
                                    // loop adds to it rather than assigning it.
                                    fulldistance = 0.0;
                                }
                                // On this path the placemark ends with altText instead of qjzbsj,
                                // which is how the altitude and altitudeMode get in.
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                            }
                            else if (rb_dfmne.Checked == true)//使用平推空格的
                            {
                                // Same steps as above, with PTKdmf2d converting each coordinate
                                // cell before the distance and before writing.
                                if (i < (dataGridView1.RowCount - 1) && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    distanceList.Add(linedistance);
                                    for (int j = 0; j < (distanceList.Count - 1); j++)
                                    {
                                        fulldistance = fulldistance + ((double)distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked == true)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0.0;
                                }
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                            }
                            else if (rbDMSLikeDStyle.Checked == true)
                            {
                                // Same steps with RTKdmf2d as the converter.
                                if (i < (dataGridView1.RowCount - 1) && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    distanceList.Add(linedistance);
                                    for (int j = 0; j < (distanceList.Count - 1); j++)
                                    {
                                        fulldistance = fulldistance + ((double)distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked == true)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0.0;
                                }
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                            }
                            else//原始数据
                            {
                                // With no format chosen, the raw cell text must parse as a double
                                // for GetDistance, and it is written to the coordinates as is.
                                if (i < (dataGridView1.RowCount - 1) && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                    distanceList.Add(linedistance);
                                    for (int j = 0; j < distanceList.Count - 1; j++)
                                    {
                                        fulldistance = fulldistance + ((double)distanceList[j]);
                                    }
                                    if (distance_checkBox.Checked == true)
                                    {
                                        description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                    }
                                    fulldistance = 0.0;
                                }
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + altText;
                            }
                        // description is reset per row as on the grouped path. Here the style
                        // block stays inside the coordinate test, so rows with blank coordinates
                        // add no style.
                        description = "";
                        #region**创建placemark样式**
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

                                    NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    // On this path the scale cell is trimmed before use, so
                                    // surrounding spaces don't reach the KML.
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString().Trim();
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
                        }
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
                            if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                // On this path a non-blank icon cell is packed only when it
                                // doesn't start with http: or file and names an existing local
                                // file. Such a file is referred to by file name and added to pics.
                                // Anything else, such as a web address or a missing path, is
                                // written into the href exactly as it appears in the cell.
                                if (!dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("http:") && !dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("file") && File.Exists(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                    if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                    }
                                }
                                else
                                {
                                    NormalIconHrefd = dataGridView1[NormalIconHref, i].Value.ToString();
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() == "")
                            {
                                // A blank icon cell falls back to the default icon, referred to by
                                // file name and packed like any other local icon.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                NormalIconHrefd = dataGridView1[NormalIconHref, i].Value.ToString();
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
                            HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                            }
                        }
                        else
                        {
                            if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                            {
                                // The highlight test trims the cell before checking its prefixes,
                                // while File.Exists and the copied text use the untrimmed value.
                                if (!dataGridView1[HighlightIconHref, i].Value.ToString().Trim().StartsWith("http:") && !dataGridView1[HighlightIconHref, i].Value.ToString().Trim().StartsWith("file") && File.Exists(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    }
                                }
                                else
                                {
                                    HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString();
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() == "")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString();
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
                        if (ShareIconCheckedBox.Checked == true)
                        {
                            if (isHightlightMode)
                            {
                                // Here the shared ABC style uses NormalIconHrefd and
                                // HighlightIconHrefd, the hrefs resolved for the current row,
                                // unlike the grouped path, which passes the full default paths.
                                // IconSyle is reassigned on every row, so the last row that
                                // reaches this point supplies the hrefs in the single style.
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
                                    // Style ids again combine plackname with the row index so that
                                    // they match the yyfg tag written into the same row's
                                    // placemark.
                                    IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                }
                                else
                                {
                                    #region**创建placemark样式**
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
                                    #endregion
                                }
                            }
                            else
                            {
                                IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                            }
                        }
                        #endregion
                        }

                    }
                }
                // The ungrouped document has no Folder: the styles come first, then every
                // placemark in row order.
                kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(savepath) + "</name>" + IconSyle + kmldata + "</Document></kml>";
                if (Path.GetExtension(savepath) != ".kml")
                {
                    savepath = savepath + ".kml";
                }
                File.WriteAllText(savepath, kmldata);
                pics.Add(savepath);
                ZipFile zip = new Ionic.Zip.ZipFile();
                // pics is passed through DedupStringList and filtered to strings before AddFiles,
                // which takes the files' full paths and stores each one under its bare file name.
                pics = DedupStringList(pics);
                IEnumerable<string> sources = pics.OfType<string>();
                zip.AddFiles(sources, "");
                // If saving the KMZ or deleting the KML throws, the archive is saved again under a
                // name with the current time appended. That suffix is DateTime.Now.ToString with
                // slashes, colons and spaces removed, so its digits follow the current culture's
                // date format. A failed delete after a successful save also lands here, leaving a
                // second archive under the timestamped name. The .kml stays in both cases, and
                // this path extracts nothing.
                try
                {
                    zip.Save(Path.ChangeExtension(savepath, ".kmz"));
                    File.Delete(savepath);
                }
                catch
                {
                    zip.Save(Path.GetDirectoryName(savepath) + System.IO.Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(savepath) + DateTime.Now.ToString().Replace("/", "").Replace(":", "").Replace(" ", "").Trim() + ".kmz");
                }
                // pics is emptied so the next export starts with no queued files, and button3 is
                // re-enabled for another run.
                pics.Clear();
                button3.Enabled = true;//可再次生成地图

            }
        }
    }
}
