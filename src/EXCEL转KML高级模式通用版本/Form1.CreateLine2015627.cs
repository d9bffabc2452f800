/*
 * Builds a KML document of line placemarks from the rows of dataGridView1 and writes it to
 * savepath. The method first copies form settings into fields: column indices from combo boxes,
 * and the checked description columns as index strings. It then runs up to three independent
 * modes, each appending Placemark text to linecolcet and style text to linestyletxt. isSameColumn
 * joins each row to the next, isinsamexls takes a whole coordinate string from one cell, and
 * isSameRow joins the start and end columns of one row. The flags are tested separately, so when
 * several are set their placemarks are concatenated. The file is written last as header, styles,
 * placemarks and closing tags.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 :Form
    {
        /// <summary>
        /// savepath may lack the extension; ".kml" is appended before writing if needed. The method
        /// reads the grid and many form controls directly, so it must run on the UI thread after
        /// the grid has been filled.
        /// </summary>
        public void createline2015627(string savepath)
        {
            // When cantuse is false the method shows the message and returns before any field,
            // control or file is touched.
            if (!cantuse)
            {

                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            // button4 is not re-enabled anywhere in this method, so it stays disabled after the
            // file is written or if an exception is thrown.
            button4.Enabled = false;
            // Convert.ToInt32 throws FormatException on non-numeric text. The loops start at
            // LonLatStartRow - 1, so a value of 3 in textBox6 gives LonLatStartRow 2 and a first
            // grid row index of 1.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);//经纬度起始行行
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;//线路起始行
            // Each SelectedIndex is later used directly as a dataGridView1 column index. A combo
            // with no selection gives -1, which makes the grid indexer throw once that column is
            // read.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;//经度列
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;//纬度列
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;//结束经度列
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;//结束纬度列
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;//一般状态图标颜色列
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;//一般状态图标比例列
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;//一般状态图标路径列
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;//高亮状态图标颜色列
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;//高亮状态图标比例列
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;//高亮状态图标路径列
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;//一般状态文本比例列
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;//一般状态文本颜色列
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;//高亮状态文本比例列
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;//高亮状态文本颜色列
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;//正常状态线条颜色列
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;//正常状态线条宽度列
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;//高亮状态线条颜色列
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;//高亮状态线条宽度列
            LineHight = comboBoxLineHight.SelectedIndex;//高度海拔
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;//经纬度组合列
            LineHightMode = comboBox1LineMode.SelectedIndex;//高度模式
            // kmldata, linecolcet and linestyletxt are fields extended with +=, so they and the
            // index lists are reset here to keep output from an earlier call out of this file.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;
            // Checked item positions are stored as strings and turned back into column indices
            // with Convert.ToInt32 when descriptions are built.
            for (int i = 0; i < IconNameColumns.Items.Count; ++i)//加入参与图标名称组合的列
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; ++i)//加入参与图标描述组合的列
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; ++i)//加入参与图标图片路径组合的列
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            string description = "";
            // Every mode below resets description before using it. The same-column and same-row
            // modes start each row empty, while the single-cell mode re-adds advertisement per row
            // when isreg is false.
            if (!isreg)
            {
                description += advertisement;
            }//广告语

            if (isSameColumn)//同列模式
            {
                // Each valid pair of rows i and i + 1 becomes a separate two-point Placemark. With
                // LonLatStartRow 2 and RowCount 10, i runs from 1 to 7, giving pairs (1,2) through
                // (7,8), so row 9 is never read.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; ++i)
                {
                    // The longitude cell of row i and both row i + 1 cells are null-checked. The
                    // row i latitude and the description cells must not be null, or ToString throws.
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i + 1].Value != null && dataGridView1[LatitudeColumn, i + 1].Value != null && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                    {
                        description = "";
                        for (int ii = 0; ii < pointdescriptionarray.Count; ++ii)
                        {
                            // Each checked column adds "<hr>header:value</hr>", with both parts
                            // XML-escaped. A header 名称 with cell A&B gives "<hr>名称:A&amp;B</hr>".
                            // A null cell in a checked column throws here.
                            description += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[ii])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[ii]), i].Value.ToString()) + "</hr>";
                        }

                        // The converters are tried in the order DMS, PTK, RTK, so DMS wins when
                        // several boxes are checked. With none checked, the cell text is written
                        // unchanged. Both points take their altitude from LineHightNumbericUpdown,
                        // not from a grid column.
                        if (checkBox5DMS.Checked)
                        {
                            // The placemark name joins the two point names with 到. Every segment
                            // references #lineshare, the one style that is built after the loops.
                            kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + " " + dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        }
                        else if (PTKcheckBox5.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + " " + PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        }
                        else if (RTKcheckBox5.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + " " + RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[LongitudeColumn, i + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, i + 1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        }

                        // kmldata holds only the current placemark; linecolcet collects all of
                        // them in row order.
                        linecolcet += kmldata;
                    }
                }


            }
            if (isinsamexls) //同一个单元格存放整条线经纬度串的模式
            {
                // Unlike the same-column mode, this loop reaches the last grid row, and each
                // non-empty coordinate cell yields one multi-point Placemark.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; ++i)
                {
                    if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        description = isreg ? "" : advertisement;
                        for (int ii = 0; ii < pointdescriptionarray.Count; ++ii)
                        {
                            description += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[ii])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[ii]), i].Value.ToString()) + "</hr>";
                        }
                        // For each style property, the combo text 无 means the value comes from the
                        // form control. Otherwise it is read from the chosen grid column in row i,
                        // and a null cell there throws.
                        if (NormalLineColorcomboBox13.Text == "无")//正常状态下线条颜色
                        {
                            NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();
                        }
                        if (NormalLineScalecomboBox12.Text == "无")//正常状态下线条的宽度
                        {
                            NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                        }
                        if (HighlightLineColorcomboBox15.Text == "无")//高亮状态下线条颜色
                        {
                            HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                        }
                        if (HightlightLineScalecomboBox14.Text == "无")//高亮状态下线条的宽度
                        {
                            HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                        }
                        if (comboBoxLineHight.Text == "无")//线高度
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, i].Value.ToString();
                        }
                        if (comboBox1LineMode.Text == "无")//线高度属性
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                        }
                        // Without XML style mode, each row gets its own style id "linestyle" + i.
                        // The same string is used as the placemark's style reference, so row 4
                        // references linestyle4.
                        if (!checkBoxXmlStyle.Checked)
                        {
                            linestyleurl = "linestyle" + i.ToString();
                            linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);//间接设置style模式
                        }
                        else
                        {
                            // In XML style mode, the style reference is taken from a grid column,
                            // and the style markup itself comes from three other grid columns.
                            linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();

                            // The markup is added only if linestyletxt does not already contain
                            // it. Rows that share identical style text therefore emit it once.
                            // Text that is a substring of markup already present is also skipped.
                            if (!linestyletxt.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                            }
                            if (!linestyletxt.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                            }
                            if (!linestyletxt.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                            }
                        }

                        // In this mode the raw string is used whenever DMS is unchecked. PTK and
                        // RTK take effect only while DMS is also checked. The chosen converter is
                        // applied to each point's longitude and latitude, not to the altitude mode.
                        if (!checkBox5DMS.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, i].Value.ToString() + lineplaceend;
                        }
                        else if (PTKcheckBox5.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), PTKdmf2d) + lineplaceend;
                        }
                        else if (RTKcheckBox5.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), RTKdmf2d) + lineplaceend;
                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), dmf2d) + lineplaceend;
                        }
                        // Every ",0" that ends a point in the coordinate text is replaced with the
                        // row height. For example, "116.3,39.9,0" with height 50 becomes "116.3,39.9,50".
                        int coordstart = kmldata.LastIndexOf(linemodend) + linemodend.Length;
                        kmldata = kmldata.Substring(0, coordstart) + Regex.Replace(kmldata.Substring(coordstart), @",0(?=\s|<|$)", "," + LineHightd);
                        linecolcet += kmldata;
                    }
                }


            }
            if (isSameRow) //起点和终点经纬度在同一行的模式
            {

                // Each row with a non-empty start longitude becomes one two-point Placemark from
                // the start columns to the end columns. The latitude cell and both end cells must
                // not be null, or ToString throws.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; ++i)
                {
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        description = "";
                        for (int ii = 0; ii < pointdescriptionarray.Count; ++ii)
                        {
                            description += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[ii])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[ii]), i].Value.ToString()) + "</hr>";
                        }
                        if (NormalLineColorcomboBox13.Text == "无")//正常状态下线条颜色
                        {
                            NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();
                        }
                        if (NormalLineScalecomboBox12.Text == "无")//正常状态下线条的宽度
                        {
                            NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                        }
                        if (HighlightLineColorcomboBox15.Text == "无")//高亮状态下线条颜色
                        {
                            HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                        }
                        if (HightlightLineScalecomboBox14.Text == "无")//高亮状态下线条的宽度
                        {
                            HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                        }
                        if (comboBoxLineHight.Text == "无")//线高度
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, i].Value.ToString();
                        }
                        if (comboBox1LineMode.Text == "无")//线高度属性
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                        }
                        // This mode always builds a per-row style, with no XML style option. The
                        // styleUrl "#linestyle" + i below matches the id created here.
                        linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                        // Here the raw text is used when DMS is unchecked, and RTK is tested
                        // before PTK. With DMS, PTK and RTK all checked, this mode uses RTKdmf2d
                        // while the other two modes use PTKdmf2d. Both points get the per-row
                        // height LineHightd.
                        if (!checkBox5DMS.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + " " + dataGridView1[endLongitudeColumn, i].Value.ToString() + "," + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + LineHightd + lineplaceend;
                        }
                        else if (RTKcheckBox5.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        else if (PTKcheckBox5.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        description = "";
                        linecolcet += kmldata;
                    }
                }


            }
            // This is an assignment, not an append, so it replaces any styles the other two modes
            // added if their flags are also set. The lineshare style takes its colours and widths
            // only from the form controls.
            if (isSameColumn == true)
            {
                linestyletxt = cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            }
            // The comparison is case-sensitive, so "route.KML" becomes "route.KML.kml", while
            // "route" becomes "route.kml".
            if (Path.GetExtension(savepath) != ".kml")
            {
                savepath = savepath + ".kml";
            }
            // The document name comes from saveFileDialog1.FileName rather than savepath, so it
            // follows the dialog even when a different path is passed in. Styles are written
            // before placemarks, and WriteAllText replaces any existing file.
            File.WriteAllText(savepath, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");

        }
    }
}
