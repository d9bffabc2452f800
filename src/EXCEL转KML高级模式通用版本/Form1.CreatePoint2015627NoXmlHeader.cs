/*
 * Builds KML placemark text from the rows of dataGridView1 and writes a .kmz archive and a plain
 * .kml file at the chosen save path. It first copies the user's column choices from combo boxes
 * and checked lists into form fields. It then clears the accumulators it shares with other runs
 * and walks the grid row by row. Each row with longitude and latitude adds a placemark to two
 * parallel strings: one with picture markup for the archive and one for the loose file. Style text
 * for each row is collected in IconSyle. When a category column is chosen, consecutive rows with
 * equal category text are wrapped in named Folder elements; otherwise the placemarks stay flat,
 * and the archive version is zipped with pics before the plain version replaces it on disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Takes the path picked for saving and writes the .kmz beside it with the same base name.
        /// Returns "" when the longitude or latitude column is unset; otherwise it returns whatever
        /// text kmldata holds at the end, which differs between the two branches below.
        /// </summary>
        public string createpoint2015627noxmlheader(string savefilename)
        {
            // Shows the notice only when cantuse is false; execution carries on either way, with
            // no early return.
            if (!cantuse)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            // button3 stays disabled while the export runs and is re-enabled before both early
            // returns and after the files are written.
            button3.Enabled = false;
            // Convert.ToInt32 throws FormatException for non-numeric text in textBox1 or textBox6,
            // which ends the method here.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // The box holds a 1-based row number, and the loops start one row further back at
            // LonLatStartRow - 1. Entering 3 gives LonLatStartRow 2 and a first grid row index of
            // 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1; //设置经纬度的开始单元格
            // "无" is the combo text for no column. Both coordinate columns are required, so either
            // one being "无" aborts with an empty result.
            if (LongitudeColumncomboBox1.Text == "无")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                button3.Enabled = true;
                return "";
            }
            else if (LatitudeColumncomboBox1.Text == "无")
            {
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return "";
            }
            // The SelectedIndex of each column combo is used directly as a grid column index, so
            // the combo items must follow the grid's column order.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex; //设置经纬度的列数，以便以后循环使用读取　
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex; //设置经纬度的列数，以便以后循环使用读取　
            // The style indices read here are consulted per row only when the matching combo text
            // is not "无"; otherwise the form's own buttons and numeric boxes supply the value.
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex; //设置常规下符号的颜色数组
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex; //设置常规下符号的大小数组
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex; //设置常规下符号的图标数组
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;  //高亮状下符号的颜色数组
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;    //高亮状下符号的大小数组 
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex; //高亮状下符号的图标数组 

            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;  //常规状下标注的大小数组
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex; //常规状下标注的颜色数组
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;  //高亮状下标注的大小数组 
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;  //高亮状下标注的颜色数组 

            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;   //常规状下线段的颜色数组 
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;  //常规状下线段的大小数组
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex; //高亮状下线段的颜色数组 
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;  //高亮状下线段的大小数组 
            // kindtag is the category column used for folder grouping. It only matters when
            // comboBox1kindtag is not "无".
            kindtag = comboBox1kindtag.SelectedIndex;
            // These lists, the strings below and pointcolect are form fields that accumulate
            // during the loop, so they are reset first. Without this, a second export would carry
            // the previous run's placemarks and styles.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            kmldata2 = "";
            IconSyle = "";
            plackname = "";
            pointcolect.Clear();
            // The index of each checked item is stored as a string and later turned back into a
            // grid column index with Convert.ToInt32, so item i must stand for grid column i.
            for (int i = 0; i < IconNameColumns.Items.Count; i++)//设置编号的列数
            {
                if (IconNameColumns.GetItemChecked(i))//判断哪个是选中的列数
                {
                    pointnamearray.Add(i.ToString());//如果第一列被选中就添加到数组，数字代表列号
                }

            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)//设置点描述的列数
            {
                if (IconInnerTextColumns.GetItemChecked(i))//判断哪个是选中的列数
                {
                    pointdescriptionarray.Add(i.ToString());//如果第一列被选中就添加到数组，数字代表列号
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)//设置点图片的列数
            {
                if (IconInnerImageColumns.GetItemChecked(i))//判断哪个是选中的列数
                {
                    pointpicturearray.Add(i.ToString());//如果第一列被选中就添加到数组，数字代表列号
                }
            }
            // For each column checked here, every row's cell is passed to Excel2Html and the
            // result is appended to that row's description.
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)//设置点表格的列数
            {
                if (checkedListBoxTable.GetItemChecked(i))//判断哪个是选中的列数
                {
                    htmltablelist.Add(i.ToString());//如果第一列被选中就添加到数组，数字代表列号
                }
            }

            for (int i = 0; i < targetexcelname.Items.Count; i++)//设置目标EXCEL表
            {
                if (targetexcelname.GetItemChecked(i))//判断哪个是选中的列数　
                {
                    targetexcellist.Add(i.ToString());//如果第一列被选中就添加到数组，数字代表列号　
                }
            }
            // Grouped branch: rows are split into Folder elements by the text in the kindtag
            // column.
            if (comboBox1kindtag.Text != "无")
            {
                // The first folder name is read from grid row index 1 of the category column.
                temp1 = dataGridView1[kindtag, 1].Value.ToString();// 第1行的数据
                // pointcolect2 collects the closed folders of the plain version, just as the
                // pointcolect field does for the archive version.
                System.Text.StringBuilder pointcolect2 = new System.Text.StringBuilder();
                // The bound stops before the grid's last row. When a row's category differs,
                // tempcol is stepped back inside the loop so that row is read again under the new
                // folder.
                for (int tempcol = LonLatStartRow - 1; tempcol < dataGridView1.RowCount - 1; tempcol++)//
                {
                    // Only rows whose category text equals temp1 are emitted. A row that differs
                    // closes the current folder in the else branch below.
                    if (dataGridView1[kindtag, tempcol].Value.ToString() == temp1)
                    {
                        // Only the longitude cell is checked for null. The latitude cell and every
                        // other cell read below through Value.ToString() must hold a value, or a
                        // NullReferenceException ends the export.
                        if (dataGridView1[LongitudeColumn, tempcol].Value != null)
                        {
                            // Trim makes whitespace-only coordinates count as blank, and such rows
                            // get no placemark. The style steps after this block sit outside this
                            // check, so they run for every row whose longitude cell is not null.
                            if (dataGridView1[LongitudeColumn, tempcol].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, tempcol].Value.ToString().Trim() != "")
                            {
                                // creatpointname gives this row's placemark name, and the same
                                // text is the prefix of the row's style names built further down.
                                plackname = creatpointname(tempcol);
                                // yyfg goes between cadatend and yyyy in the placemark text and
                                // carries this row's style name. In highlight mode without
                                // checkBoxXmlStyle it is the name passed to creatzdyiconfrom;
                                // otherwise it is the "号塔正常" style name. For plackname "N1" on row
                                // 5 it is "N15号塔", because name and row index are joined with no
                                // separator.
                                if (!IsShareIconMode)
                                {
                                    if (isHightlightMode)                                                                         //高亮机制更新日志20160129
                                    {
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            // With XML styles the name is taken as-is from the
                                            // column chosen in comboBoxPairStyletag. The pair
                                            // style text itself is read later from
                                            // comboBoxPairStyle.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, tempcol].Value.ToString();
                                        }
                                        else
                                        {
                                            yyfg = plackname + tempcol + "号塔";
                                        }
                                    }
                                    else
                                    {
                                        // Without highlight mode the placemark points straight at
                                        // the "号塔正常" style built for this row below.
                                        yyfg = plackname + tempcol + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // IsShareIconMode makes every placemark point at the one "ABC"
                                    // style. Whether that style is actually built depends on
                                    // ShareIconCheckedBox further down.
                                    yyfg = "ABC";
                                }
                                // Both strings get the same placemark opening; they differ only in
                                // the picture markup added after the description.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                // Each selected description column adds "<hr>header:value</hr>". A
                                // header "Height" with the cell "30" gives "<hr>Height:30</hr>".
                                // The header cell's Value must be non-null as well.
                                for (int i = 0; i < pointdescriptionarray.Count; i++)
                                {
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), tempcol].Value.ToString() + "</hr>";//把付加描述栏制作到描述里
                                }
                                // Table columns are appended after all text columns, in the order
                                // they were checked in the list.
                                for (int i = 0; i < htmltablelist.Count; i++)
                                {
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[i]), tempcol].Value.ToString());//把付加描述栏制作到描述里
                                }
                                // The advertisement is appended when isreg is false, or when it is
                                // true but checkBox1 is unchecked. Only a registered run with
                                // checkBox1 checked produces descriptions without it.
                                if (isreg == false)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }
                                else if (checkBox1.Checked == false)
                                {
                                    description = description + Environment.NewLine + advertisement;
                                }
                                // The coordinate format is set by the first checked box in the
                                // order checkBox5DMS, PTKcheckBox5, RTKcheckBox5, so a later box
                                // is ignored when an earlier one is checked. Longitude always
                                // comes before latitude, joined by a comma.
                                if (checkBox5DMS.Checked)
                                {
                                    // kmldata uses creatpointinnerpictureforkmz and ends up inside
                                    // the .kmz; kmldata2 uses creatpointinnerpicture and becomes
                                    // the loose .kml.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tempcol) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tempcol) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                                }
                                
                                else if (PTKcheckBox5.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tempcol) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tempcol) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                                }
                                else if (RTKcheckBox5.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tempcol) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tempcol) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // With no conversion box checked, the cell text goes into the
                                    // coordinates unchanged, untrimmed.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tempcol) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, tempcol].Value.ToString() + "," + dataGridView1[LatitudeColumn, tempcol].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tempcol) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, tempcol].Value.ToString() + "," + dataGridView1[LatitudeColumn, tempcol].Value.ToString() + qjzbsj;
                                }
                            }
                            // description is a shared field, so it is cleared after each row to
                            // keep one row's text out of the next placemark.
                            description = "";
                            // Each style value below follows one pattern. The form's own control
                            // is used when the combo is "无", the row's cell when it has non-blank
                            // text, and the form control again when the cell is blank.
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, tempcol].Value.ToString().Trim() != "")
                            {
                                // With checkBox5 the cell is treated as a level number and mapped
                                // to a color by getColorFromLevelNumber, instead of being used as
                                // color text.
                                if (checkBox5.Checked)
                                {
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, tempcol].Value.ToString());
                                }
                                else
                                {
                                    NormalIconColord = dataGridView1[NormalIconColor, tempcol].Value.ToString();
                                }
                            }
                            else
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, tempcol].Value.ToString().Trim() != "")
                            {
                                // With checkBox6 the cell is scaled as NormalIconScale + cell /
                                // numericUpDown8 * numericUpDown6, in decimal. For a base of 1.0,
                                // a cell of 50, numericUpDown8 at 100 and numericUpDown6 at 2,
                                // this gives 1.0 + 0.5 * 2 = 2.0. decimal.Parse throws on
                                // non-numeric text, and numericUpDown8 at 0 throws
                                // DivideByZeroException.
                                if (checkBox6.Checked)
                                {
                                    NormalIconScald = ((NormalIconScale.Value) + decimal.Parse(dataGridView1[NormalIconScal, tempcol].Value.ToString()) / numericUpDown8.Value * (numericUpDown6.Value)).ToString();
                                }
                                else
                                {
                                    NormalIconScald = dataGridView1[NormalIconScal, tempcol].Value.ToString();
                                }
                            }
                            else if (checkBox6.Checked)
                            {
                                // With checkBox6, a blank scale cell gives "0.0" rather than the
                                // form default.
                                NormalIconScald = "0.0";
                            }
                            else
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // The default icon reference is the Tag of the preview control's
                                // background image, so both that image and its Tag must be set.
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            else if (dataGridView1[NormalIconHref, tempcol].Value.ToString().Trim() != "")
                            {
                                NormalIconHrefd = dataGridView1[NormalIconHref, tempcol].Value.ToString();
                            }
                            else
                            {
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            // Label colors have no level-number option; a non-blank cell is used
                            // as color text as it stands.
                            if (NormalLabelColorcomboBox1.Text == "无")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, tempcol].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, tempcol].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            // With checkBox6, the label scale cell only decides between
                            // NormalLabelScale (non-blank cell) and "0.0" (blank cell); its own
                            // value is never used.
                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                if (dataGridView1[NormalLabelScal, tempcol].Value.ToString().Trim() != "")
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
                            // Highlight values use the plain control, cell, control fallback, with
                            // no level-number or scaling options.
                            if (HighlightIconColorcomboBox9.Text == "无")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, tempcol].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, tempcol].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            if (HighlightIconScalecomboBox8.Text == "无")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, tempcol].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, tempcol].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            else if (dataGridView1[HighlightIconHref, tempcol].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = dataGridView1[HighlightIconHref, tempcol].Value.ToString();
                            }
                            else
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            if (HighlightLabelColorcomboBox11.Text == "无")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, tempcol].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, tempcol].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            if (HighlightLabelScalecomboBox10.Text == "无")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightLabelScale, tempcol].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, tempcol].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            // ShareIconCheckedBox assigns IconSyle instead of appending to it, so
                            // however many rows there are, it ends as one style named "ABC" built
                            // only from the form controls, with no cell values.
                            if (ShareIconCheckedBox.Checked)//ABC模式
                            {
                                // In highlight mode the call receives both the normal and the
                                // highlight settings; otherwise it gets only the six normal
                                // values.
                                if (isHightlightMode)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else if (isHightlightMode)//默认数据
                            {
                                // Without XML styles, each row appends three entries named from
                                // plackname and the row index. They are the "号塔" pair from
                                // creatzdyiconfrom, then the "号塔正常" normal style and the "号塔高亮"
                                // highlight style.
                                if (!checkBoxXmlStyle.Checked)
                                {
                                    IconSyle = IconSyle + creatzdyiconfrom(plackname + tempcol + "号塔") + creatzdyplacemarkstyle(plackname + tempcol + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + tempcol + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                }
                                else
                                {
                                    // With XML styles, the three cells hold raw style text. Each
                                    // is appended only when IconSyle does not already contain it,
                                    // so rows that share a style add it once. An empty cell is
                                    // never appended, because every string contains the empty
                                    // string.
                                    if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, tempcol].Value.ToString()))
                                    {
                                        IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, tempcol].Value.ToString();
                                    }
                                    if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, tempcol].Value.ToString()))
                                    {
                                        IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, tempcol].Value.ToString();
                                    }
                                    if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, tempcol].Value.ToString()))
                                    {
                                        IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, tempcol].Value.ToString();
                                    }
                                }
                            }
                            else
                            {
                                // Without highlight mode only the normal style is appended, under
                                // the same "号塔正常" name that yyfg uses.
                                IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + tempcol + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                            }
                        }
                    }
                    else
                    {
                        // A row with a new category closes the current folder. The collected
                        // placemarks are wrapped in a Folder whose name is temp1 passed through
                        // SecurityElement.Escape, so characters such as & or < in a category stay
                        // valid XML.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                        // temp1 moves to the new category, and both strings are set to null;
                        // concatenating onto null later behaves like starting from "".
                        temp1 = dataGridView1[kindtag, tempcol].Value.ToString();
                        pointcolect.Append(kmldata);
                        pointcolect2.Append(kmldata2);
                        kmldata = null;
                        kmldata2 = null;
                        // Stepping back makes the loop re-read this row, which now matches temp1.
                        // For categories A, A, B on rows 1 to 3, rows 1 and 2 go into folder A;
                        // row 3 closes it, and the re-read puts row 3 into folder B. Grouping
                        // follows runs of equal values, so A, B, A gives two separate A folders.
                        tempcol--;
                    }
                }
                // The last open folder is never closed inside the loop, so it is wrapped and
                // appended here.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                pointcolect.Append(kmldata);
                kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                pointcolect2.Append(kmldata2);
                // kmldata3 is the complete archive document: the kmlstartconname opening, the
                // document name, every style, then all folders, with styles ahead of the folders.
                // The name is saveFileDialog1.FileName without its extension, not the savefilename
                // parameter.
                kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect.ToString() + "</Document></kml>";
                kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect2.ToString() + "</Document></kml>";
                // The extension test is exact and case-sensitive, so "a.KML" becomes "a.KML.kml".
                if (Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename += ".kml";            //如果没有kml后扩展名，则添加扩展名kml
                }
                // The archive version is written to the .kml path first so it can be zipped. Its
                // path is added to pics next to any entries pics already holds.
                File.WriteAllText(savefilename, kmldata3);
                pics.Add(savefilename);
                Ionic.Zip.ZipFile zf = new Ionic.Zip.ZipFile();
                // OfType<string> passes only the string entries of pics to the archive, and
                // AddFiles puts each one under a "files" folder inside it.
                IEnumerable<string> source = pics.OfType<string>();
                zf.AddFiles(source, "files");
                // The .kmz keeps the same directory and base name with only the extension changed,
                // so "a.kml" gives "a.kmz".
                zf.Save(Path.ChangeExtension(savefilename, ".kmz"));
                // The zipped .kml is then deleted, and the same path is rewritten with the plain
                // version. The result is the .kmz plus a loose .kml whose pictures come from
                // creatpointinnerpicture.
                File.Delete(savefilename);
                File.WriteAllText(savefilename, kmldata2);
                // pics is emptied so that files from this export are not added to the next
                // archive.
                pics.Clear();
                source = pics.OfType<string>();
            }
            else
            {
                // Flat branch: no folders. Unlike the grouped loop, this bound includes the grid's
                // last row. One check covers null and blank coordinates, so rows without them get
                // neither a placemark nor a style.
                for (int tempcol = LonLatStartRow - 1; tempcol < dataGridView1.RowCount; tempcol++)
                {
                    if (dataGridView1[LongitudeColumn, tempcol].Value != null && dataGridView1[LongitudeColumn, tempcol].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, tempcol].Value.ToString().Trim() != "")
                    {
                        // The name, style name and placemark opening are built exactly as in the
                        // grouped branch.
                        plackname = creatpointname(tempcol);
                        // The style name is chosen as above: the XML-style cell, the "号塔" pair
                        // name, the "号塔正常" name, or "ABC".
                        if (!IsShareIconMode)
                        {
                            if (isHightlightMode)                                                                         //高亮机制更新日志20160129
                            {
                                if (checkBoxXmlStyle.Checked)
                                {
                                    yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, tempcol].Value.ToString();
                                }
                                else
                                {
                                    yyfg = plackname + tempcol + "号塔";
                                }
                            }
                            else
                            {
                                yyfg = plackname + tempcol + "号塔正常";
                            }
                        }
                        else
                        {
                            yyfg = "ABC";
                        }
                        kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                        kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                        // The description is built as above: text columns, then table columns,
                        // then the advertisement unless registered with checkBox1 checked.
                        for (int i = 0; i < pointdescriptionarray.Count; i++)
                        {
                            description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), tempcol].Value.ToString() + "</hr>";//把付加描述栏制作到描述里
                        }
                        for (int i = 0; i < htmltablelist.Count; i++)
                        {
                            description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[i]), tempcol].Value.ToString());//把付加描述栏制作到描述里
                        }
                        if (isreg == false)
                        {
                            description = description + Environment.NewLine + advertisement;
                        }
                        else if (checkBox1.Checked == false)
                        {
                            description = description + Environment.NewLine + advertisement;
                        }
                        // The same format priority applies: DMS, then PTK, then RTK, then raw
                        // text.
                        if (checkBox5DMS.Checked)
                        {
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tempcol) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                            kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tempcol) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                        }
                        
                        else if (PTKcheckBox5.Checked)
                        {
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tempcol) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                            kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tempcol) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                        } 
                        else if (RTKcheckBox5.Checked)
                        {
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tempcol) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                            kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tempcol) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, tempcol].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, tempcol].Value.ToString()) + qjzbsj;
                        }
                        else
                        {
                            // Raw cell text again, with kmldata taking the archive picture markup
                            // and kmldata2 the plain one.
                            kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(tempcol) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, tempcol].Value.ToString() + "," + dataGridView1[LatitudeColumn, tempcol].Value.ToString() + qjzbsj;
                            kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(tempcol) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, tempcol].Value.ToString() + "," + dataGridView1[LatitudeColumn, tempcol].Value.ToString() + qjzbsj;
                        }

                        // Cleared per row, as in the grouped branch, before the style values are
                        // worked out.
                        description = "";
                        // Per-row style values follow the same control, cell, control fallback as
                        // in the grouped branch.
                        if (NormalIconColorcomboBox7.Text == "无")
                        {
                            NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                        }
                        else if (dataGridView1[NormalIconColor, tempcol].Value.ToString().Trim() != "")
                        {
                            // Level-number color mapping under checkBox5, as above.
                            if (checkBox5.Checked)
                            {
                                NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, tempcol].Value.ToString());
                            }
                            else
                            {
                                NormalIconColord = dataGridView1[NormalIconColor, tempcol].Value.ToString();
                            }
                        }
                        else
                        {
                            NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                        }
                        if (NormalIconScalcomboBox6.Text == "无")
                        {
                            NormalIconScald = NormalIconScale.Value.ToString();
                        }
                        else if (dataGridView1[NormalIconScal, tempcol].Value.ToString().Trim() != "")
                        {
                            // Same checkBox6 scaling formula as above.
                            if (checkBox6.Checked)
                            {
                                NormalIconScald = ((NormalIconScale.Value) + decimal.Parse(dataGridView1[NormalIconScal, tempcol].Value.ToString()) / numericUpDown8.Value * (numericUpDown6.Value)).ToString();
                            }
                            else
                            {
                                // Here the unscaled cell text is trimmed before use, whereas the
                                // grouped branch takes it untrimmed.
                                NormalIconScald = dataGridView1[NormalIconScal, tempcol].Value.ToString().Trim();
                            }
                        }
                        else if (checkBox6.Checked)
                        {
                            // A blank scale cell with checkBox6 again gives "0.0".
                            NormalIconScald = "0.0";
                        }
                        else
                        {
                            NormalIconScald = NormalIconScale.Value.ToString();
                        }
                        if (NormalIconHrefcomboBox5.Text == "无")
                        {
                            NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                        }
                        else if (dataGridView1[NormalIconHref, tempcol].Value.ToString().Trim() != "")
                        {
                            NormalIconHrefd = dataGridView1[NormalIconHref, tempcol].Value.ToString();
                        }
                        else
                        {
                            NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                        }
                        if (NormalLabelColorcomboBox1.Text == "无")
                        {
                            NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                        }
                        else if (dataGridView1[NormalLabelColor, tempcol].Value.ToString().Trim() != "")
                        {
                            NormalLabelColord = dataGridView1[NormalLabelColor, tempcol].Value.ToString();
                        }
                        else
                        {
                            NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                        }
                        // As above, with checkBox6 the cell only chooses between NormalLabelScale
                        // and "0.0".
                        if (NormalLabelScalcomboBox3.Text == "无")
                        {
                            NormalLabelScald = NormalLabelScale.Value.ToString();
                        }
                        else if (checkBox6.Checked)
                        {
                            if (dataGridView1[NormalLabelScal, tempcol].Value.ToString().Trim() != "")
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
                        if (HighlightIconColorcomboBox9.Text == "无")
                        {
                            HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                        }
                        else if (dataGridView1[HighlightIconColor, tempcol].Value.ToString().Trim() != "")
                        {
                            HighlightIconColord = dataGridView1[HighlightIconColor, tempcol].Value.ToString();
                        }
                        else
                        {
                            HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                        }
                        if (HighlightIconScalecomboBox8.Text == "无")
                        {
                            HighlightIconScaled = HiglightIconScal.Value.ToString();
                        }
                        else if (dataGridView1[HighlightIconScale, tempcol].Value.ToString().Trim() != "")
                        {
                            HighlightIconScaled = dataGridView1[HighlightIconScale, tempcol].Value.ToString();
                        }
                        else
                        {
                            HighlightIconScaled = HiglightIconScal.Value.ToString();
                        }
                        if (HighlightIconHrefcomboBox4.Text == "无")
                        {
                            HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                        }
                        else if (dataGridView1[HighlightIconHref, tempcol].Value.ToString().Trim() != "")
                        {
                            HighlightIconHrefd = dataGridView1[HighlightIconHref, tempcol].Value.ToString();
                        }
                        else
                        {
                            HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                        }
                        if (HighlightLabelColorcomboBox11.Text == "无")
                        {
                            HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                        }
                        else if (dataGridView1[HighlightLabelColor, tempcol].Value.ToString().Trim() != "")
                        {
                            HighlightLabelColord = dataGridView1[HighlightLabelColor, tempcol].Value.ToString();
                        }
                        else
                        {
                            HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                        }
                        if (HighlightLabelScalecomboBox10.Text == "无")
                        {
                            HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                        }
                        else if (dataGridView1[HighlightLabelScale, tempcol].Value.ToString().Trim() != "")
                        {
                            HighlightLabelScaled = dataGridView1[HighlightLabelScale, tempcol].Value.ToString();
                        }
                        else
                        {
                            HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                        }
                        // Shared mode again overwrites IconSyle with the single "ABC" style on
                        // every qualifying row.
                        if (ShareIconCheckedBox.Checked)//ABC模式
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
                        else if (isHightlightMode)//默认数据
                        {
                            // Three named styles per row, as in the grouped branch.
                            if (!checkBoxXmlStyle.Checked)
                            {
                                IconSyle = IconSyle + creatzdyiconfrom(plackname + tempcol + "号塔") + creatzdyplacemarkstyle(plackname + tempcol + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + tempcol + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                            }
                            else
                            {
                                // The substring test again keeps each distinct piece of style text
                                // once and skips empty cells.
                                if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, tempcol].Value.ToString()))
                                {
                                    IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, tempcol].Value.ToString();
                                }
                                if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, tempcol].Value.ToString()))
                                {
                                    IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, tempcol].Value.ToString();
                                }
                                if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, tempcol].Value.ToString()))
                                {
                                    IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, tempcol].Value.ToString();
                                }
                            }
                        }
                        else
                        {
                            // Normal style only, named to match yyfg.
                            IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + tempcol + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                        }
                    }
                }
                // Styles come before placemarks. The returned text gets no document start or end,
                // the zipped KML is a whole document, and the plain KML gets the no-XML-header
                // start fragment and ends with </Document> only.
                kmldata = IconSyle + kmldata;
                // The document name again comes from saveFileDialog1.FileName without its
                // extension.
                kmldata2 = kmlstartconnameNoXmlHeader + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata2 + "</Document>";
                if (Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename += ".kml";            //如果没有kml后扩展名，则添加扩展名kml
                }
                // kmldata now holds styles followed by placemarks. The archive document is
                // assembled around it inline, so kmldata itself stays the bare body that the
                // method returns.
                File.WriteAllText(savefilename, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + kmldata + "</Document></kml>");
                // The zip, delete and rewrite sequence matches the grouped branch: archive version
                // zipped into the .kmz, then the plain kmldata2 left at the .kml path.
                pics.Add(savefilename);
                Ionic.Zip.ZipFile zf = new Ionic.Zip.ZipFile();
                IEnumerable<string> source = pics.OfType<string>();
                zf.AddFiles(source, "files");
                zf.Save(Path.ChangeExtension(savefilename, ".kmz"));
                File.Delete(savefilename);
                File.WriteAllText(savefilename, kmldata2);
                pics.Clear();
                source = pics.OfType<string>();
            }
            // Re-enables the export button once both files are written.
            button3.Enabled = true;
            // In the flat branch this is IconSyle followed by the placemarks. In the grouped
            // branch kmldata was last set to the final Folder element, so only that folder's text
            // is returned.
            return kmldata;
        }
    }
}
