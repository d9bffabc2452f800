/*
 * Turns the grid rows of dataGridView1 into KML point placemarks and writes them twice: once
 * packed with the gathered picture files into a .kmz archive, and once as a standalone .kml file.
 * Each placemark gets a name, an HTML description, coordinates and a style reference, and each
 * per-row style is chosen from either a grid column or a default form control. When a category
 * column is chosen, runs of rows with the same category become named folders. Otherwise every
 * placemark sits directly under the document. Many form fields are shared state: the method resets
 * the output buffers and checked-column lists, then refills them from the form on each call.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// 生成点的信息，保存时再次点击点查生成时
        /// </summary>
        /// <param name="savefilename"></param>
        public void createpoint2015627(String savefilename)
        {
            // Shows only a message when cantuse is false and does not return, so the conversion
            // still goes ahead.
            if (!cantuse)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            // Turns off button3 for the whole run so the conversion cannot start again while it is
            // busy.
            button3.Enabled = false;
            try
            {
            // Both text boxes must hold integers, or Convert.ToInt32 throws FormatException out of
            // the method. For example, textBox6 = "3" gives LonLatStartRow = 2, and the loops
            // start at p = LonLatStartRow - 1 = 1, which is the grid's second row.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // The combo text "未选定" marks a column that has not been chosen. Both coordinate
            // columns are required, and the check runs before any buffer is reset.
            if (LongitudeColumncomboBox1.Text == "未选定")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                button3.Enabled = true;
                return;
            }
            if (LatitudeColumncomboBox1.Text == "未选定")
            {
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
            // SelectedIndex is used directly as a dataGridView1 column index, so each combo must
            // list the grid's columns in grid order. Each style index below is read only after its
            // combo Text has been compared with "未选定".
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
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
            kindtag = comboBox1kindtag.SelectedIndex;
            // Clears the per-run lists and string buffers so that output from an earlier save does
            // not leak into this one. IconSyle, kmldata and kmldata2 are built up by concatenation
            // over all rows below.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            pointcolect.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            kmldata2 = "";
            IconSyle = "";
            plackname = "";
            // Stores the index of each checked item as a string, and later reads turn it back into
            // an int with Convert.ToInt32. Because the list follows checklist order, the name,
            // description and picture columns are used in that order.
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i) == true)
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i) == true)
                {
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


            // The columns checked here are fed through Excel2Html for each placemark and appended
            // to its description after the plain fields.
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {
                if (checkedListBoxTable.GetItemChecked(i) == true)
                {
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
            // Grouped mode is used when a category column has been chosen. Otherwise the else
            // branch writes every placemark straight into the document.
            if (comboBox1kindtag.Text != "未选定")
            {
                // Grouped mode: the first folder's category is taken from the start row of the
                // category column. A new folder starts whenever the category changes from one row
                // to the next, so rows of the same category must be next to each other, or the
                // category shows up as several folders.
                temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
                // pointcolect collects the finished folders for the KMZ copy, and pointcolect2
                // collects the matching folders for the standalone KML copy.
                string pointcolect2 = "";
                // The loop stops one row before the grid's last row. The ungrouped loop below also
                // visits that last row.
                for (int p = LonLatStartRow - 1; p < dataGridView1.RowCount - 1; p++)
                {
                    // The category cell is turned into a string with ToString, so a null category
                    // cell throws NullReferenceException. A cell that matches temp1 adds to the
                    // current folder, and any other value goes to the folder-closing else branch.
                    if (dataGridView1[kindtag, p].Value.ToString() == temp1)
                    {
                        // Only the longitude cell is checked for null. A null latitude cell
                        // counts as blank below.
                        if (dataGridView1[LongitudeColumn, p].Value != null)
                        {

                            // A placemark is written only when both coordinates are non-blank
                            // after trimming. A row that fails this test adds nothing to kmldata
                            // or kmldata2.
                            if (dataGridView1[LongitudeColumn, p].Value.ToString().Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, p].Value).Trim() != "")
                            {
                                // plackname is the placemark's label, and it is also reused below
                                // to build the row's style ids.
                                plackname = creatpointname(p);  //具体显示的名称
                                // yyfg is the style reference written into the placemark, and it
                                // must equal an id that is added to IconSyle further down. For
                                // example, plackname "N1" at p = 4 gives "N14号塔", which matches
                                // the styles built for "N14号塔正常" and "N14号塔高亮". Adding the row
                                // index keeps the ids unique even when two rows share a name.
                                if (IsShareIconMode == false)
                                {
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, p].Value.ToString();
                                        }
                                        else
                                        {
                                            yyfg = plackname + p.ToString() + "号塔";
                                        }
                                    }
                                    else
                                    {

                                        yyfg = plackname + p.ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // The reference here comes from IsShareIconMode, while the
                                    // style block below tests ShareIconCheckedBox.Checked. Both
                                    // must agree for "ABC" to match the single shared style.
                                    yyfg = "ABC";   //单个图标模式否则会增加多个图标重复显示
                                }
                                // The two buffers get the same text except for the picture part:
                                // kmldata uses creatpointinnerpictureforkmz and goes into the KMZ,
                                // while kmldata2 uses creatpointinnerpicture and becomes the
                                // standalone KML.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                //写入属性
                                for (int i = 0; i < pointdescriptionarray.Count; i++)
                                {
                                    description = description + "<hr>" + this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), p].Value.ToString() + "</hr>";//第BalloonStyletext行
                                }
                                for (int i = 0; i < htmltablelist.Count; i++)
                                {
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[i]), p].Value.ToString());
                                }
                                // The advertisement text is appended unless the program is
                                // registered and checkBox1 is checked.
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

                                //写入KML东方经纬度格式
                                if (rB_dmsStyle.Checked == true)
                                {
                                    // The radio buttons are tested in a fixed order and the first
                                    // checked one decides the converter: dmf2d, PTKdmf2d or
                                    // RTKdmf2d. The pair is written longitude first and then
                                    // latitude, the order KML coordinates use.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(p) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(p) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(p) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(p) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked == true)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(p) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(p) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // With no conversion format chosen, the trimmed-check cell
                                    // text is copied unchanged. It is not trimmed here, so the
                                    // cells must already hold plain decimal degrees.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(p) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, p].Value.ToString() + "," + dataGridView1[LatitudeColumn, p].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(p) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, p].Value.ToString() + "," + dataGridView1[LatitudeColumn, p].Value.ToString() + qjzbsj;
                                }
                            }
                            // description is cleared here so the next placemark starts empty. The
                            // style steps below run for each row with a non-null longitude cell,
                            // including rows skipped above because a coordinate was blank.
                            description = "";
                            //开始写样式等
                            //样式名字选择自定义模式
                            if (NormalIconColorcomboBox7.Text == "未选定")            //考虑未选样式情况
                            {
                                // Each style property below follows the same pattern. If no column
                                // is chosen, the form control's value is used. If a column is
                                // chosen and the row's cell is non-blank, the cell text is used.
                                // If the cell is blank, the method falls back to the control's
                                // value.
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, p].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked)
                                    {
                                        // With checkBox5 checked, the icon color cell is passed
                                        // through getColorFromLevelNumber instead of being used as
                                        // a color string.
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, p].Value.ToString());
                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, p].Value.ToString();
                                    }
                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                                }
                            }
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, p].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked)
                                    {
                                        // Scales the cell value on top of the base scale, computed
                                        // left to right as base + cell / numericUpDown8 *
                                        // numericUpDown6. For example, base 1, cell 50,
                                        // numericUpDown8 100 and numericUpDown6 2 give 1 + 0.5 * 2
                                        // = 2. A numericUpDown8 of zero throws
                                        // DivideByZeroException, and a non-numeric cell makes
                                        // decimal.Parse throw FormatException.
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, p].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = dataGridView1[NormalIconScal, p].Value.ToString();
                                    }

                                }
                                else
                                {
                                    if (checkBox6.Checked)
                                    {
                                        // In scaled mode a blank cell gives scale "0.0", so rows
                                        // without a value get an icon of size zero instead of the
                                        // default size.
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
                                // The default icon href is the Tag of the preview's
                                // BackgroundImage. That image must be set, or reading its Tag
                                // throws NullReferenceException.
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, p].Value.ToString().Trim() != "")
                                {
                                    NormalIconHrefd = dataGridView1[NormalIconHref, p].Value.ToString();
                                }
                                else
                                {
                                    NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                                }
                            }
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(this.NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, p].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = dataGridView1[NormalLabelColor, p].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(this.NormalLabelColorbutton8.BackColor);
                                }
                            }
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                // With checkBox6 checked, the label-scale column only switches the
                                // label on or off. A non-blank cell gives the control's scale, and
                                // a blank cell gives "0.0". The cell's own number is never used.
                                if (dataGridView1[NormalLabelScal, p].Value.ToString().Trim() != "")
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
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                // The highlight properties use the plain column-or-default
                                // pattern. checkBox5 and checkBox6 do not affect them.
                                HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, p].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = dataGridView1[HighlightIconColor, p].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                                }
                            }
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconScale, p].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, p].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                            }
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, p].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = dataGridView1[HighlightIconHref, p].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                                }

                            }
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, p].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, p].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                                }
                            }
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, p].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, p].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                            }

                            // In shared-icon mode IconSyle is assigned rather than appended, so
                            // after the loop it holds only the block made for the last row, under
                            // the id "ABC".
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                if (isHightlightMode == true)
                                {
                                    // In highlight mode the call gets both the normal and the
                                    // highlight control defaults. The non-highlight call below
                                    // gets only the normal ones.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(this.HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(this.HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {
                                if (isHightlightMode == true)
                                {
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        // The ids here are plackname + row + "号塔", plus the
                                        // suffixes "正常" and "高亮". They match the yyfg reference
                                        // set for this row above.
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + p.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + p.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + p.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // In XML-style mode the three chosen columns hold
                                        // ready-made style text, which is appended raw. Each piece
                                        // is skipped when IconSyle already contains it, so ten
                                        // rows sharing one style add it once. Text that appears
                                        // inside a longer piece already added is also skipped.
                                        if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, p].Value.ToString()) == false)
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, p].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, p].Value.ToString()) == false)
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, p].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, p].Value.ToString()) == false)
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, p].Value.ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    // Without highlight mode only the normal style is made. Its id
                                    // ends in "号塔正常", matching the yyfg set for this case.
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + p.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }


                        }


                    }
                    else
                    {
                        // Closes the current category by wrapping its placemarks in a Folder named
                        // after temp1. SecurityElement.Escape keeps the name valid XML, so "A&B"
                        // becomes "A&amp;B".
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                        pointcolect2 = pointcolect2 + kmldata2;
                        // temp1 now holds the new category, which the next rows are compared
                        // against.
                        temp1 = dataGridView1[kindtag, p].Value.ToString();//temp1是判断变化位，用最后一个作为结束标志判断点
                        pointcolect.Append(kmldata);
                        // Setting the buffers to null works as a reset, because concatenating null
                        // with a string in C# gives just the string.
                        kmldata = null;
                        kmldata2 = null;
                        // Step back so this row is processed again as the first row of the new folder.
                        p--;
                    }

                }
                //结束时把最后一组写入
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                // After the loop the open group is closed the same way, so the last category also
                // becomes a folder. If no row was visited, an empty folder named after the start
                // row's category is still written.
                pointcolect.Append(kmldata);
                kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                pointcolect2 = pointcolect2 + kmldata2;

               // Styles go before the folders inside the document. The document name comes from
               // saveFileDialog1.FileName, not from the savefilename parameter.
               kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle +pointcolect.ToString() + "</Document></kml>";
                kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + pointcolect2 + "</Document></kml>";
                // The comparison is case-sensitive, so "out.KML" becomes "out.KML.kml", while
                // "out.kml" is kept as it is.
                if (Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename = savefilename + ".kml";
                }


                // The KMZ variant is written to the .kml path for a moment only so it can be added
                // to the archive.
                File.WriteAllText(savefilename, kmldata3);
               
                // Every string entry in pics, plus that temporary KML, goes into the archive under
                // the folder "files". OfType<string> drops any entry that is not a string.
                Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile();
                pics.Add(savefilename);
                var _pics = pics.OfType<string>();
                zip.AddFiles(_pics, "files");

                // The archive takes the same path with the extension changed, for example
                // "C:\out\a.kml" gives "C:\out\a.kmz".
                zip.Save(Path.ChangeExtension(savefilename,".kmz"));
                // Only after the archive is saved is the temporary file replaced by the standalone
                // variant at the same .kml path.
                File.Delete(savefilename);
                File.WriteAllText(savefilename, kmldata2);
               
                // pics is emptied so the next save does not pack this run's files again.
                pics.Clear();
                _pics = pics.OfType<string>();
               
            }
            else
            {
                // This loop also reaches the grid's last row. The null longitude check skips a row
                // whose cell holds no value.
                for (int p = LonLatStartRow - 1; p < dataGridView1.RowCount; p++)
                {
                    if (dataGridView1[LongitudeColumn, p].Value != null)
                    {

                        // The same non-blank test as in grouped mode applies, and rows that fail
                        // it add neither a placemark nor a style here.
                        if (dataGridView1[LongitudeColumn, p].Value.ToString().Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, p].Value).Trim() != "")
                        {
                            plackname = creatpointname(p);  //具体显示的名称
                            if (IsShareIconMode == false)
                            {
                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked)
                                    {
                                        yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, p].Value.ToString();
                                    }
                                    else
                                    {
                                        yyfg = plackname + p.ToString() + "号塔";
                                    }
                                }
                                else
                                {

                                    yyfg = plackname + p.ToString() + "号塔正常";
                                }
                            }
                            else
                            {
                                yyfg = "ABC";   //单个图标模式否则会增加多个图标重复显示
                            }
                            // Placemarks are appended straight to kmldata and kmldata2, with no
                            // folder wrapper.
                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                            //写入属性
                            for (int i = 0; i < pointdescriptionarray.Count; i++)
                            {
                                description = description + "<hr>" + this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), p].Value.ToString() + "</hr>";//第BalloonStyletext行
                            }
                            for (int i = 0; i < htmltablelist.Count; i++)
                            {
                                description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[i]), p].Value.ToString());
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
                            //写入KML东方经纬度格式
                            if (rB_dmsStyle.Checked == true)
                            {
                                // The converter choice and the longitude-then-latitude order match
                                // the grouped branch, so both modes give the same coordinates for
                                // the same row.
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(p) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;

                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(p) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;

                            }
                            else if (rb_dfmne.Checked == true)
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(p) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;

                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(p) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;

                            }
                            else if (rbDMSLikeDStyle.Checked == true)
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(p) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(p) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, p].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, p].Value.ToString()) + qjzbsj;
                            }
                            else
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(p) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, p].Value.ToString() + "," + dataGridView1[LatitudeColumn, p].Value.ToString() + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(p) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, p].Value.ToString() + "," + dataGridView1[LatitudeColumn, p].Value.ToString() + qjzbsj;
                            }
                            // Here the style steps run only for rows that produced a placemark,
                            // because they sit inside the non-blank test.
                            description = "";
                            //开始写样式等
                            //样式名字选择自定义模式
                            if (NormalIconColorcomboBox7.Text == "未选定")            //考虑未选样式情况
                            {
                                // The icon color falls back to NormalIconColorButton8's BackColor,
                                // turned into text by ToHexColor, whenever no column is chosen or
                                // the cell is blank.
                                NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, p].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked)
                                    {
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, p].Value.ToString());
                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, p].Value.ToString();
                                    }
                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(this.NormalIconColorButton8.BackColor);
                                }
                            }
                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, p].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked)
                                    {
                                        // Same formula as in grouped mode: base + cell /
                                        // numericUpDown8 * numericUpDown6. For example, base 0.5,
                                        // cell 20, divisor 40 and factor 1 give 1.0.
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, p].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        // The unscaled cell text is trimmed here before it is used
                                        // as the scale.
                                        NormalIconScald = dataGridView1[NormalIconScal, p].Value.ToString().Trim();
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
                                // As in grouped mode, the icon href defaults to the normal preview
                                // image's Tag.
                                NormalIconHrefd = this.NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, p].Value.ToString().Trim() != "")
                                {
                                    NormalIconHrefd = dataGridView1[NormalIconHref, p].Value.ToString();
                                }
                                else
                                {
                                    NormalIconHrefd = this.NormalIcon.BackgroundImage.Tag.ToString();
                                }

                            }
                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(this.NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, p].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = dataGridView1[NormalLabelColor, p].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(this.NormalLabelColorbutton8.BackColor);
                                }

                            }
                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                if (dataGridView1[NormalLabelScal, p].Value.ToString().Trim() != "")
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
                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                // The highlight color, scale, href and label values fall back to
                                // the Higlight* controls in the same column-or-default way.
                                HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, p].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = dataGridView1[HighlightIconColor, p].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(this.HiglightIconColorButton.BackColor);
                                }
                            }
                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconScale, p].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, p].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                            }
                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, p].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = dataGridView1[HighlightIconHref, p].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                                }

                            }
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, p].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, p].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor(this.HiglightLabelColorbutton.BackColor);
                                }
                            }
                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, p].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, p].Value.ToString();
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
                                    // The shared style is rebuilt from the form controls on each
                                    // row and overwritten, so per-row cells have no effect on it.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(this.HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(this.HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(this.NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {
                                if (isHightlightMode == true)
                                {
                                    if (checkBoxXmlStyle.Checked == false)
                                    {
                                        // Appends the icon piece and the normal and highlight
                                        // styles for this row. Over N placemark rows this adds N
                                        // sets of three.
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + p.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + p.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + p.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // The containment check removes duplicates of the raw
                                        // style text across rows, as in grouped mode.
                                        if (IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, p].Value.ToString()) == false)
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, p].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, p].Value.ToString()) == false)
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, p].Value.ToString();
                                        }
                                        if (IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, p].Value.ToString()) == false)
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, p].Value.ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    // In non-highlight mode each row adds one style named after
                                    // its placemark and row.
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + p.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }
                        }
                    }
                }
                // The ungrouped document is just the styles followed by all placemarks, with the
                // name again taken from saveFileDialog1.FileName.
                kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";
                kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata2 + "</Document></kml>";

                // Appends ".kml" unless the path already ends in exactly ".kml".
                if (Path.GetExtension(savefilename) != ".kml")
                {
                    savefilename = savefilename + ".kml";
                }
                // Temporary file for the archive, deleted once the archive is saved.
                File.WriteAllText(savefilename, kmldata);
                // The archive contents are the same as in grouped mode: pics and the temporary
                // KML, stored under "files".
                Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile();
                pics.Add(savefilename);
                var _pics = pics.OfType<string>();
                zip.AddFiles(_pics, "files");

                // The KMZ is saved next to the KML path with only the extension changed.
                zip.Save(Path.ChangeExtension(savefilename, ".kmz"));
                File.Delete(savefilename);

                
                // The standalone variant, which uses creatpointinnerpicture, is what stays on disk
                // as the .kml file.
                File.WriteAllText(savefilename, kmldata2);
         
                // Clears the collected picture list so it cannot be reused by the next conversion.
                pics.Clear();
                _pics = pics.OfType<string>();
            }
            }
            finally
            {
                // The button is turned back on when the conversion ends, also after an exception.
                button3.Enabled = true;
            }

        }

    }

}
