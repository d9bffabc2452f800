/*
 * Turns the rows of dataGridView1 into KML point placemarks with per-row or shared icon styles,
 * and puts the icon files they use into the ZipFile z. It copies every column choice from the
 * form's combo boxes into fields, resets the per-run buffers, and then makes one pass that adds
 * the whole path length into starttoenddistance before any placemark is written. With a category
 * column chosen, each run of consecutive rows with the same category becomes its own Folder in
 * pointcolect, and the method asks for a file name, writes the KML, packs it with the icons into a
 * .kmz beside it and passes that to unzip. Without a category column it builds a single Folder
 * named "点" holding the styles, the placemarks and optional distance text, adds only the icons to
 * z and returns the Folder text. The style id written into each placemark (yyfg) and the style
 * blocks gathered in IconSyle are built from the same name and row index, so the two must change
 * together.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Ionic.Zip;

using System.Linq;
namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
                    //开始创建文本型的KML文件
        /// <summary>
        /// 基站点转化初始函数
        /// </summary>
        /// <param name="z">ZIP文件流</param>
        /// <returns>添加进KMZ的字符串</returns>
        public string createPointKmlWithoutXmlHeader2016616(ZipFile z)
        {

            // Both values come from text boxes and go through Convert.ToInt32, so non-numeric text
            // throws FormatException before any row is read. LonLatStartRow is one less than the
            // row typed, and the loops below subtract one more, so row 3 typed becomes grid index
            // 1.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // The warning stops the method, so a missing longitude or latitude column is never
            // used as a grid column index.
            if (LongitudeColumncomboBox1.Text == "未选定")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                // The empty return comes before anything is added to z or to the shared buffers,
                // so the caller gets no Folder text and an unchanged archive.
                return "";
            }

            if (LatitudeColumncomboBox1.Text == "未选定")
            {
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return "";
            }
            // Every column setting is kept as the combo box's SelectedIndex and later used
            // directly as a grid column index. This assumes each combo box lists the grid columns
            // in grid order, and that "未选定" is tested through the combo's Text before the index is
            // used.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            // AltColumn is -1 when no altitude column is chosen; it is only used in the
            // no-category branch, after AltcomBox.Text has been tested for "未选定".
            AltColumn = AltcomBox.SelectedIndex;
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
            // The line colour and line scale indices are stored on the form, but this method does
            // not read them again.
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            // kindtag is the column that defines the folders. It is only read when
            // comboBox1kindtag is not "未选定".
            kindtag = comboBox1kindtag.SelectedIndex;
            // All per-run buffers are reset here because they are form fields that outlive a
            // single call. Without the reset a second conversion would add to the first one's
            // placemarks, names and distances. fulldistance and pics are not reset here.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();//用于选择导入文档
            htmltablelist.Clear();
            // pointcolect is filled with Append and read with ToString, and holds one finished
            // Folder string for each category run.
            pointcolect.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            kmldata2 = "";
            IconSyle = "";
            plackname = "";
            distanceList.Clear();  //用于存储坐标距离的数组
            linedistance = 0d;
            starttoenddistance = 0d;
            // Each checked list box is turned into a list of column indices kept as strings, and
            // the code below turns them back with Convert.ToInt32. The order of the list follows
            // the order of the columns, not the order in which they were checked.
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
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            // The columns checked in checkedListBoxTable hold text that Excel2Html turns into
            // HTML, which is added to each placemark's description.
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {
                if (checkedListBoxTable.GetItemChecked(i))
                {
                    htmltablelist.Add(i.ToString());
                }
            }
            // targetexcellist is filled here but is not read again in this method.
            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }

            //计算总的距离先
            distanceList.Clear();  //用于存储坐标距离的数组
            linedistance = 0d;

            // First pass: add up the length of the whole path before any placemark is written. The
            // per-point "距离终点累距" text is starttoenddistance minus the distance walked so far, so
            // this total has to exist first. starttoenddistance was set to 0 above, so it is a
            // fresh sum each run.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
                // The null check covers only the longitude cell. A null latitude cell still
                // reaches ToString and throws.
                if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                {
                    // The radio buttons choose the coordinate text format: dmf2d, PTKdmf2d and
                    // RTKdmf2d each turn one format into decimal degrees, and with none checked
                    // the cell is read as decimal degrees already. The same four-way choice is
                    // repeated in every pass and must stay the same in each, or totals and
                    // positions will disagree.
                    if (rB_dmsStyle.Checked == true)
                    {
                        // A segment is only measured when a next row exists and has both
                        // coordinates, so the last point adds nothing. A blank row breaks the
                        // chain: no segment runs across it.
                        if (i < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                        {
                            // GetDistance is called with latitude first, then longitude, for each
                            // point, which is the reverse of the lon,lat order written into the
                            // KML below.
                            linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                            // This pass is the only place starttoenddistance grows; the placemark
                            // passes below read it for the distance-to-end text but never change
                            // it.
                            starttoenddistance += linedistance;

                        }
                    }
                    else if (rb_dfmne.Checked == true)
                    {
                        if (i < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                        {
                            linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                            starttoenddistance += linedistance;

                        }
                    }

                    else if (rbDMSLikeDStyle.Checked == true)
                    {
                        if (i < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                        {
                            linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                            starttoenddistance += linedistance;

                        }
                    }

                    else
                    {
                        if (i < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                        {
                            linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                            starttoenddistance += linedistance;

                        }
                    }
                }

            }

            // The distance buffers are cleared again so the per-point pass in the no-category
            // branch starts its running sum from empty. starttoenddistance is deliberately kept.
            distanceList.Clear();  //用于存储坐标距离的数组
            linedistance = 0d;
            // With a category column chosen, the rows are split into Folders. A new folder starts
            // whenever the category value changes from the previous row, so rows must be sorted or
            // grouped by category beforehand. The same value in two separate runs gives two
            // folders with the same name.
            if (comboBox1kindtag.Text != "未选定")
            {
                // The first folder name is read from the start row.
                temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();

                // This loop stops at RowCount - 1, so the last grid row (often the new-row
                // placeholder) is never visited.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
                {

                    // Rows in the current category are added to the open folder. When the category
                    // changes, control goes to the else branch below.
                    if (dataGridView1[kindtag, i].Value.ToString() == temp1)
                    {
                        // A null longitude skips the row entirely, including the style code below.
                        // A longitude that is present but blank only skips the placemark.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            // When either coordinate is blank no placemark is written, but the
                            // style resolution after this block still runs for the row, so a
                            // per-row style block can be added to IconSyle without a placemark
                            // that uses it.
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // Placemark name for this row, built by creatpointname from the
                                // checked name columns.
                                plackname = creatpointname(i);
                                // yyfg is the styleUrl id for this placemark. It must match an id
                                // written into IconSyle further down: per-row ids with the suffix
                                // "号塔" (a StyleMap) or "号塔正常" (a plain Style), a column value in
                                // XML-style mode, or the one shared id "ABC".
                                if (IsShareIconMode == false)
                                {
                                    // isHightlightMode decides whether a placemark points to a
                                    // StyleMap that pairs a normal and a highlight Style, or
                                    // straight to a single normal Style.
                                    if (isHightlightMode == true)
                                    {
                                        if (checkBoxXmlStyle.Checked == true)
                                        {
                                            // In XML-style mode the style id is read from
                                            // comboBoxPairStyletag's column, while the style text
                                            // below comes from comboBoxPairStyle's column. The two
                                            // must agree for the reference to resolve.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }
                                        else
                                        {
                                            // The row index is added to the name so that rows with
                                            // the same name still get different style ids. For
                                            // example, a name "A" at row 12 gives "A12号塔".
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }
                                    }
                                    else
                                    {
                                        // Without highlight mode the placemark points straight at
                                        // the plain Style, whose id is written with the same
                                        // suffix further down.
                                        yyfg = plackname + i.ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // "ABC" is the id of the one shared style that the
                                    // ShareIconCheckedBox branch below builds. yyfg uses
                                    // IsShareIconMode while that branch tests
                                    // ShareIconCheckedBox.Checked, so the shared id only resolves
                                    // when both agree.
                                    yyfg = "ABC";
                                }
                                // Two KML bodies are built side by side. kmldata gets pictures
                                // made by creatpointinnerpictureforkmz (for the KMZ), and kmldata2
                                // gets pictures from creatpointinnerpicture.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                //插入描述信息
                                for (int j = 0; j < pointdescriptionarray.Count; j++)
                                {
                                    // Each checked column adds its header text and this row's cell
                                    // between <hr> tags, in column order. The header comes from
                                    // HeaderCell.Value, so every checked column needs a header
                                    // value.
                                    description += "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                                }
                                //插入HTML表格
                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    // Each checked table column adds one Excel2Html result after
                                    // the <hr> blocks, in column order.
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
                                }
                                //插入广告
                                if (isreg == false)
                                {
                                    // An unregistered copy always adds the advertisement. A
                                    // registered one adds it unless checkBox1 is checked.
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (checkBox1.Checked == false)
                                    {
                                        description = description + Environment.NewLine + advertisement;
                                    }

                                }

                                // The coordinate text is written as longitude,latitude, which is
                                // the order KML needs. qjzbsj closes the placemark with no
                                // altitude column in this branch.
                                if (rB_dmsStyle.Checked == true)
                                {
                                    // Each placemark is joined in a fixed order: cadathead, the
                                    // picture HTML, the description, cadatend, the style id, yyyy,
                                    // then "lon,lat" and qjzbsj. yyfg must therefore stay between
                                    // cadatend and yyyy.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }

                                else if (rbDMSLikeDStyle.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // With no format button checked, the cell text is copied into
                                    // the coordinates unchanged, untrimmed, with no parsing.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            // This runs even when the row had no coordinates, so a partial
                            // description can never carry over to the next placemark.
                            description = "";
                            // Each style value below follows the same three-way rule. If no column
                            // is chosen, the form control's default is used. If a column is chosen
                            // and the cell is not blank, the cell is used. If the cell is blank,
                            // the form default is used again.
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                // ToHexColor turns the button's BackColor into the colour text
                                // used as the form default whenever no column or no cell value
                                // applies.
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                            {
                                if (checkBox5.Checked == true)
                                {
                                    // With checkBox5 checked, the cell holds a level number and
                                    // getColorFromLevelNumber turns it into a colour instead of
                                    // the cell being used as colour text.
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                }
                                else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                }
                            }
                            else
                            {
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                            }

                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                // NumericUpDown.Value is a decimal, so the default scale text
                                // comes from decimal.ToString and uses the current culture's
                                // decimal separator.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                            {
                                // With checkBox6 checked, the scale grows linearly from the base:
                                // base + cell / numericUpDown8 * numericUpDown6. For example, base
                                // 1, cell 50, divisor 100 and factor 2 gives 1 + 50/100*2 = 2.
                                // decimal.Parse throws on non-numeric cells, and a divisor of 0
                                // throws DivideByZeroException.
                                if (checkBox6.Checked == true)
                                {
                                    NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                }
                                else
                                {
                                    // Without proportional mode the cell text is used as the scale
                                    // exactly as typed.
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                }
                            }
                            else
                            {
                                if (checkBox6.Checked == true)
                                {
                                    // In proportional mode a blank cell gives scale "0.0", which
                                    // hides the icon instead of falling back to the default.
                                    NormalIconScald = "0.0";

                                }
                                else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                            }

                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // The KML refers to the icon by file name only, and the full path
                                // goes into pics. The file is then added to the archive root, so
                                // the bare name resolves inside the KMZ.
                                NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                                // The Contains check keeps a path from being added twice. pics is
                                // also deduplicated again before zipping.
                                if (!pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                // Path.GetFileName keeps only the part after the last separator,
                                // so a cell holding C:\icons\red.png puts red.png in the style
                                // while the full path goes into pics.
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }

                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                            {
                                // The label colour has no level-number option. A non-blank cell is
                                // always used as colour text.
                                NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                // In proportional mode the label scale never reads the cell's
                                // value. It only checks whether the cell is blank: the default
                                // scale if not blank, "0.0" (hidden) if blank.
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

                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                // The highlight icon colour and scale take the cell text as it
                                // stands, with no level-number or proportional options.
                                HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                            }
                            if (HighlightIconScalecomboBox8.Text == "未选定")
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

                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(this.HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(this.HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                            {
                                // A cell path is used the same way as for the normal icon: the
                                // file name goes into the style and the full path into pics.
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                HighlightIconHrefd = Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(this.HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(this.HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }

                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                            {
                                // As with the other colours, a blank cell falls back to the button
                                // colour rather than to an empty value.
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                            }

                            if (HighlightLabelScalecomboBox10.Text == "未选定")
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

                            //临时
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                if (isHightlightMode == true)
                                {
                                    // In shared mode IconSyle is replaced on every row instead of
                                    // added to, so the document ends up with a single "ABC" style
                                    // built from the form defaults. Here the icon is passed as the
                                    // full BackgroundImage.Tag text, not its file name.
                                    IconSyle = cr.creatpointarraystyle("ABC",
                                         ToHexColor(NormalIconColorButton8.BackColor),
                                         NormalIconScale.Value.ToString(),
                                         NormalIcon.BackgroundImage.Tag.ToString(),
                                         ToHexColor(NormalLabelColorbutton8.BackColor),
                                         NormalLabelScale.Value.ToString(),
                                         ToHexColor(HiglightIconColorButton.BackColor),
                                         HiglightIconScal.Value.ToString(),
                                         HiglightIcon.BackgroundImage.Tag.ToString(),
                                         ToHexColor(HiglightLabelColorbutton.BackColor),
                                         HiglightLabelScal.Value.ToString());

                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }

                            }
                            else
                            {
                                // Per-row styles are added to IconSyle. In highlight mode each row
                                // adds a StyleMap (creatzdyiconfrom) and its normal and highlight
                                // Styles, all with ids taken from plackname + row index.
                                if (isHightlightMode == true)
                                {
                                    //新增XML样式模式
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        // For example, plackname "A" at row 12 adds the StyleMap
                                        // "A12号塔" and the Styles "A12号塔正常" and "A12号塔高亮", which
                                        // are the ids yyfg and the StyleMap rely on.
                                        IconSyle = IconSyle +
                                          creatzdyiconfrom(plackname + i.ToString() + "号塔") +
                                          creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) +
                                          creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                          // In XML-style mode the cells hold finished style XML. A
                                          // Contains check on the whole text stops repeats, so
                                          // rows that share the same style text add it only once.
                                          if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()) == false)
                                          {
                                              IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                          }
                                          // The normal and highlight style cells are tested the
                                          // same way, each against all the style text gathered so
                                          // far, including blocks added earlier in this row.
                                          if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()) == false)
                                          {
                                              IconSyle = IconSyle +  dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString() ;
                                          }
                                          if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()) == false)
                                          {
                                              IconSyle = IconSyle +  dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString() ;
                                          }


                                    }


                                }

                                else
                                {
                                    // Without highlight mode only the normal Style is added, and
                                    // its id matches the "号塔正常" value set in yyfg for the row.
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }


                            }


                        }
                    }

                    else
                    {
                        // A category change closes the open folder under the previous category
                        // name and moves it into pointcolect, and the new category becomes
                        // current. The row that triggered the change is then processed into the
                        // new folder.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        temp1 = dataGridView1[kindtag, i].Value.ToString();
                        // Folders are appended in the order their category runs appear in the
                        // grid, so the KML follows the row order.
                        pointcolect.Append(kmldata);
                        // The string is set to null, and the next concatenation treats null as
                        // empty, so the new folder starts clean.
                        kmldata = null;
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // From here the row is handled exactly as in the same-category
                                // branch above, and any change to one branch has to be made in the
                                // other as well.
                                plackname = creatpointname(i);
                                if (IsShareIconMode == false)
                                {
                                    if (isHightlightMode == true)
                                    {
                                        if (checkBoxXmlStyle.Checked == true)//20161231加入XML格式化样式模式
                                        {
                                            // The style id column is read by SelectedIndex without
                                            // a "未选定" test, so in XML-style mode
                                            // comboBoxPairStyletag must name a real column.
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
                                    yyfg = "ABC";
                                }
                                // kmldata2 is not cleared at folder boundaries, so it keeps adding
                                // across folders and is replaced wholesale after the dialog below.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                //插入描述信息

                                //pointnamearray,pointdescriptionarray,pointpicturearray来源于导入字段
                                for (int j = 0; j < pointdescriptionarray.Count; j++)
                                {
                                    // This is the same <hr> description format as in the
                                    // same-category branch, so placemarks look alike whether or
                                    // not they open a new folder.
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                                }
                                //插入HTML表格
                                for (int k = 0; k < htmltablelist.Count; k++)
                                {
                                    description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
                                }
                                //插入广告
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
                                //插入图片
                                if (rB_dmsStyle.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;

                                }
                                else if (rb_dfmne.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked == true)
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
                            // Emptying description here, outside the coordinate test, means a row
                            // that skipped its placemark cannot leave text for the next folder's
                            // first placemark.
                            description = "";//清空描述信息变量

                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                            {
                                if (checkBox5.Checked == true)
                                {
                                    // With checkBox5 checked, the level-number colour applies to
                                    // rows that open a folder too.
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                }
                                else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                }
                            }
                            else
                            {
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                            }

                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                            {
                                if (checkBox6.Checked == true)
                                    {
                                    // The scale formula matches the same-category branch: base
                                    // plus cell divided by numericUpDown8, times numericUpDown6.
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
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                            }

                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // As in the first-row branch, the KML refers to the icon by file
                                // name only, and the full path goes into pics.
                                NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                }

                            }
                            else
                            {
                                NormalIconHrefd = Path.GetFileName(this.NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }

                            if (NormalLabelColorcomboBox1.Text == "未选定")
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
                            if (NormalLabelScalcomboBox3.Text == "未选定")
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

                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                            }
                            if (HighlightIconScalecomboBox8.Text == "未选定")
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

                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                // As in the first-row branch, the highlight icon href is the file
                                // name and the full path is added to pics.
                                HighlightIconHrefd = Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(this.HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(this.HiglightIcon.BackgroundImage.Tag.ToString());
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
                                HighlightIconHrefd = Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(this.HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(this.HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }

                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                            }

                            if (HighlightLabelScalecomboBox10.Text == "未选定")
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

                            //临时
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                if (isHightlightMode == true)
                                {
                                    // Rows that open a folder rebuild the same shared "ABC" style,
                                    // so the one left in IconSyle does not depend on which row
                                    // came last.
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
                                        // The per-row style ids again combine plackname with the
                                        // row index, so they match the yyfg set a few lines above.
                                        IconSyle = IconSyle +
                                          creatzdyiconfrom(plackname + i.ToString() + "号塔") +
                                          creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) +
                                          creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()) == false)
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()) == false)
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
                // The last open folder is closed after the loop, because only a category change
                // closes a folder inside the loop.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                // If the category never changes, pointcolect ends up with this single folder
                // holding every row.
                pointcolect.Append(kmldata);

                //写入kmz文件
                saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
                // If the dialog is cancelled, nothing is written, z gets no files from this
                // branch, and pics keeps its paths until a later run clears it.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The final document is the header, the name taken from the chosen file name,
                    // all styles, then the folders. Styles come first so that every styleUrl in
                    // the folders refers to a style already declared in the document.
                    kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                    kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                    // stb4 is the path the KML is written to, and the .kmz and unpack folder names
                    // are derived from it.
                    string stb4 = saveFileDialog1.FileName;
                    // The .kml extension is forced so that ChangeExtension below produces the
                    // matching .kmz name next to it.
                    if (Path.GetExtension(stb4) != ".kml")
                    {
                        // For example, C:\out\sites becomes C:\out\sites.kml and the archive is
                        // saved as C:\out\sites.kmz. The test is case-sensitive, so a name ending
                        // in .KML also gets .kml added.
                        stb4 = stb4 + ".kml";
                    }
                    // Encoding.UTF8 writes a byte order mark at the start of the file, ahead of
                    // the XML header text in kmlstartconname.
                    File.WriteAllText(stb4, kmldata3, Encoding.UTF8);
                    // The KML file is packed together with the icons. The archive is saved, the
                    // temporary .kml is deleted, and the KMZ is unpacked into a folder with the
                    // same base name.
                    pics.Add(stb4);
                    //测试去重代码
                    pics = DedupStringList(pics);
                    IEnumerable<string> picnames = pics.OfType<string>();
                    // An empty directory name puts every file at the archive root. This is what
                    // lets the bare-name icon hrefs in the KML resolve.
                    z.AddFiles(picnames, "");
                    // Save writes every entry z holds, so any files the caller added to z before
                    // this call go into the same .kmz.
                    z.Save(Path.ChangeExtension(stb4, ".kmz"));
                    // DotNetZip reads added files when Save runs, so the .kml has to stay on disk
                    // until Save has returned.
                    File.Delete(stb4);
                    // The unpack folder is the save path without its extension; for
                    // C:\out\sites.kml it is C:\out\sites.
                    unzip(Path.ChangeExtension(stb4, ".kmz"), Path.GetDirectoryName(stb4) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(stb4));
                    // pics is cleared only after a save, so icon paths from this run do not go
                    // into the next archive.
                    pics.Clear();
                }

                // This point is reached even when the save dialog was cancelled.
                button3.Enabled = true;

            }
            else
            {
                // Without a category column, every row from the start row to the end is written
                // into one Folder named "点". The text is returned instead of saved, and the caller
                // adds it to the KMZ.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    // Unlike the category loop, this one reaches the last grid row. The blank row
                    // added after loading has empty text there, so it gets no placemark.
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        plackname = creatpointname(i);
                        // The style id rules match the category branch, so the same style code
                        // further down serves both.
                        if (IsShareIconMode == false)
                        {
                            if (isHightlightMode == true)
                            {

                                // In XML-style mode the id column is read by SelectedIndex without
                                // a "未选定" test, so comboBoxPairStyletag must name a real column.
                                if (checkBoxXmlStyle.Checked == true)//20161231加入XML格式化样式模式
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
                            yyfg = "ABC";
                        }
                        kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                        kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                        //插入描述信息

                        //pointnamearray,pointdescriptionarray,pointpicturearray来源于导入字段
                        for (int j = 0; j < pointdescriptionarray.Count; j++)
                        {
                            // In this branch the description is a bordered HTML table with one
                            // header/value row per checked column, instead of the <hr> blocks used
                            // in the category branch.
                            description = description + "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString() + "</td></tr>";
                        }
                        // The table wrapper is added even when no description column is checked,
                        // which gives an empty bordered table.
                        description = "<table border=\"1\">" + description + "</table>";
                        //插入HTML表格
                        for (int k = 0; k < htmltablelist.Count; k++)
                        {
                            // HTML tables from Excel2Html go after the description table, outside
                            // it.
                            description += Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[k]), i].Value.ToString());
                        }
                        //插入广告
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
                        // When no altitude column is chosen, the altitude is written as 0. The
                        // altitudeMode is taken from comboBox2 in both cases.
                        if (AltcomBox.Text == "未选定")
                        {
                            // For example, if comboBox2 shows clampToGround the closing text is
                            // ",0</coordinates><altitudeMode>clampToGround</altitudeMode></Point></Placemark>".
                            altText = ",0</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                        }
                        else
                        {
                            // The altitude cell text is copied after a comma, which makes the
                            // coordinates lon,lat,alt.
                            altText = "," + dataGridView1[AltColumn, i].Value.ToString() + "</coordinates><altitudeMode>" + comboBox2.Text + "</altitudeMode></Point></Placemark>";
                        }

                        //插入图片
                        if (rB_dmsStyle.Checked == true)
                        {
                            //计算线段距离
                            if (i < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                // The new segment is added before the sum is taken, which is why
                                // the loop below stops one short of Count and leaves the current
                                // segment out of the distance from the start.
                                distanceList.Add(linedistance);
                                // The running distance from the start adds up every segment except
                                // the one just added. For example, with segments 100 and 250 and a
                                // current segment of 80, the point is 350 m from the start, and
                                // its distance to the end is the total minus 350. fulldistance is
                                // reset to 0 afterwards so the next row sums again.
                                for (int kk = 0; kk < distanceList.Count - 1; kk++)
                                {
                                    fulldistance = fulldistance + (double)distanceList[kk];
                                }
                                if (distance_checkBox.Checked == true)
                                {
                                    // The distance lines are put in front of the description text.
                                    // A point with no measured segment (the last point, or one
                                    // before a blank row) gets no distance text.
                                    description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                }
                                // fulldistance is a form field, so resetting it after each row
                                // keeps one row's sum from being added into the next.
                                fulldistance = 0d;


                            }
                            // The position uses the same converter as the distance, so the written
                            // coordinates and the measured segment agree.
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                        }
                        else if (rb_dfmne.Checked == true)
                        {
                            if (i < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                distanceList.Add(linedistance);
                                for (int kk = 0; kk < distanceList.Count - 1; kk++)
                                {
                                    fulldistance = fulldistance + (double)distanceList[kk];
                                }
                                if (distance_checkBox.Checked == true)
                                {
                                    description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                }
                                fulldistance = 0d;

                            }
                            // The degree-minute format uses PTKdmf2d both for the distance and for
                            // the written coordinates.
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                        }
                        else if (rbDMSLikeDStyle.Checked == true)
                        {
                            if (i < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                distanceList.Add(linedistance);
                                for (int kk = 0; kk < distanceList.Count - 1; kk++)
                                {
                                    fulldistance = fulldistance + (double)distanceList[kk];
                                }
                                if (distance_checkBox.Checked == true)
                                {
                                    description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                }
                                fulldistance = 0d;

                            }
                            // The third format uses RTKdmf2d both for the distance and for the
                            // written coordinates.
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                        }
                        else
                        {
                            if (i < dataGridView1.RowCount - 1 && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                            {
                                linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                                distanceList.Add(linedistance);
                                for (int kk = 0; kk < distanceList.Count - 1; kk++)
                                {
                                    fulldistance = fulldistance + (double)distanceList[kk];
                                }
                                if (distance_checkBox.Checked == true)
                                {
                                    description = "距离下一点" + linedistance.ToString() + "米" + Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                }
                                fulldistance = 0d;
                            }
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + altText;

                        }
                        // Emptying description here keeps the distance text and table of this row
                        // out of the next placemark.
                        description = "";//清空描述信息变量
                        if (NormalIconColorcomboBox7.Text == "未选定")
                        {
                            NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                        }
                        else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                        {
                            if (checkBox5.Checked == true)
                            {
                                // A level number in the colour column is turned into a colour by
                                // getColorFromLevelNumber, as in the category branch.
                                NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                            }
                            else
                            {
                                NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                            }
                        }
                        else
                        {
                            NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                        }

                        if (NormalIconScalcomboBox6.Text == "未选定")
                        {
                            NormalIconScald = NormalIconScale.Value.ToString();
                        }
                        else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                        {
                            // The plain cell value is trimmed.
                            if (checkBox6.Checked == true)
                            {
                                NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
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

                        if (NormalIconHrefcomboBox5.Text == "未选定")
                        {
                            NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(this.NormalIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(this.NormalIcon.BackgroundImage.Tag.ToString());
                            }
                        }
                        else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "" && !dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("http:") && !dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("https:"))
                        {
                            // Only local paths reach this branch. Text beginning with "http:" or
                            // "https:" is handled by the last branch and adds nothing to pics.
                            NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                            if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                            {
                                pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                            }

                        }
                        else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() == "")
                        {
                            // A blank cell falls back to the form's icon, packed by full path and
                            // referred to by file name.
                            NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                            }
                        }
                        else
                        {
                            // A web address is kept whole as the href and is not added to pics, so
                            // no file is packed for it.
                            NormalIconHrefd = dataGridView1[NormalIconHref, i].Value.ToString();//20161231测试XML样式模式
                        }

                        if (NormalLabelColorcomboBox1.Text == "未选定")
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
                        if (NormalLabelScalcomboBox3.Text == "未选定")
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

                        if (HighlightIconColorcomboBox9.Text == "未选定")
                        {
                            HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                        }
                        else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                        {
                            HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                        }
                        else
                        {
                            HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                        }
                        if (HighlightIconScalecomboBox8.Text == "未选定")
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

                        if (HighlightIconHrefcomboBox4.Text == "未选定")
                        {
                            HighlightIconHrefd = Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(this.HiglightIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(this.HiglightIcon.BackgroundImage.Tag.ToString());
                            }
                        }
                        else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "" && !dataGridView1[HighlightIconHref, i].Value.ToString().Trim().StartsWith("http:") && !dataGridView1[HighlightIconHref, i].Value.ToString().Trim().StartsWith("https:"))
                        {
                            // As for the normal icon, a local path gives a bare file name in the
                            // style and its full path in pics.
                            HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                            if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                            {
                                pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                            }
                        }
                        else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() == "")
                        {
                            HighlightIconHrefd = Path.GetFileName(this.HiglightIcon.BackgroundImage.Tag.ToString());
                            if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                            {
                                pics.Add(this.HiglightIcon.BackgroundImage.Tag.ToString());
                            }
                        }
                        else
                        {
                            // A highlight icon web address is kept whole and no file is packed for
                            // it.
                            HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString();
                        }

                        if (HighlightLabelColorcomboBox11.Text == "未选定")
                        {
                            HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                        }
                        else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                        {
                            HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                        }
                        else
                        {
                            HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                        }

                        if (HighlightLabelScalecomboBox10.Text == "未选定")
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
                        // In this shared mode the resolved hrefs of the last row are used instead
                        // of the form defaults, and IconSyle is still replaced row by row.
                        if (ShareIconCheckedBox.Checked == true)
                        {
                            if (isHightlightMode == true)
                            {
                                IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                            }
                            else
                            {
                                // Without highlight mode the shared style has only normal values,
                                // and its icon is the resolved NormalIconHrefd of the current row.
                                IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                            }

                        }
                        else
                        {
                            if (isHightlightMode == true)
                            {
                                //新增XML样式模式
                                if (checkBoxXmlStyle.Checked == false)
                                {
                                    // With plackname "A" at row 12, the ids "A12号塔", "A12号塔正常" and
                                    // "A12号塔高亮" are added, matching yyfg "A12号塔".
                                    IconSyle = IconSyle +
                                      creatzdyiconfrom(plackname + i.ToString() + "号塔") +
                                      creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) +
                                      creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                }
                                else
                                {
                                    if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()) == false)
                                    {
                                        IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                    }
                                    if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()) == false)
                                    {
                                        IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                    }
                                    if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()) == false)
                                    {
                                        IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                    }


                                }


                            }
                            else
                            {
                                // Each row adds its own plain Style, so IconSyle grows by one
                                // block per row that has coordinates.
                                IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                            }


                        }
                    }
                }
                // In this branch the styles go inside the returned Folder, ahead of the
                // placemarks.
                kmldata = "<Folder><name>点</name>" + IconSyle + kmldata + "</Folder>";


                // Only the icon files are added here. The caller is expected to write the KML
                // itself and save the archive.
                pics = DedupStringList(pics);
                IEnumerable<string> picnames = pics.OfType<string>();
                // All icons go to the archive root, so two paths with the same file name in
                // different folders give the same entry name, which DotNetZip rejects.
                z.AddFiles(picnames, "");
                // pics is emptied after its paths are handed to z, so the next call starts with no
                // icons.
                pics.Clear();
            }

            // In the category branch this is the text of the last folder, because the full
            // document has already been saved. In the other branch it is the single "点" Folder
            // with its styles.
            return kmldata;
        }
    }
}
