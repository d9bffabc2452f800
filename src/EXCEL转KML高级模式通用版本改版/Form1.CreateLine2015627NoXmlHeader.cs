/*
 * Turns rows of dataGridView1 into KML line placemarks and writes them to a .kml file whose text
 * starts at a Document element, with no XML declaration. It can also copy the grid into an Excel
 * workbook. The KML method first copies the chosen columns and style settings from the form
 * controls into shared fields. It then runs whichever of three layouts isSameColumn, isinsamexls
 * and isSameRow switch on: consecutive rows joined into segments, one cell holding a whole
 * coordinate list, or start and end points on the same row. Each layout appends style XML to
 * linestyletxt and placemarks to linecolcet, and the two strings are joined into the file and
 * returned.
 */
using System;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1
    {
        /// <summary>
        /// Opening text of the written file, with no XML declaration before it. The output file
        /// name, "&lt;/name&gt;", the styles, the placemarks and "&lt;/Document&gt;" are appended
        /// to it when the file is written.
        /// </summary>
        public const string kmlstartconnameNoXmlHeader = "<Document><name>";


        //-----------------------------------------------


        //--------------------新增样式用于添加线条样式才用
        //------------------按描述进行样式分类--
        //选择各类文本
        //选择各个pair的节点
        //因为必须全局声明
        #region 用于保存信息

        #endregion

        public string createline2015627noxmlheader(string savepath)
        {
            // The export button is disabled at the start, and nothing in this method enables it
            // again.
            button4.Enabled = false;
            // Convert.ToInt32 throws a FormatException if the text box does not hold a whole
            // number, so both row settings must be numeric before export.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // Loops below start at LonLatStartRow - 1, which is the typed value minus two as a
            // zero-based grid index. For example, "3" gives LonLatStartRow 2 and a first grid row
            // of index 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;//经纬度列第几行
            //开始经度所在列
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            //开始纬度所在列
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            //结束经度
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;
            /**&we have to use thest ui for long and Lat**/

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



            // These three indices name the columns read per row for height, the coordinate-list
            // cell and altitude mode in the list layout, and for height and altitude mode in the
            // start/end layout.
            LineHight = comboBoxLineHight.SelectedIndex;
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;
            LineHightMode = comboBox1LineMode.SelectedIndex;

            // Cleared so that checks from an earlier export do not pile up, because the loops
            // below only ever add to these lists.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();


            // linecolcet and linestyletxt are only appended to with += below, so they must start
            // empty on each call, or the previous export's styles and placemarks would be written
            // again.
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";

            sameicon = true;
            // The index of each checked item is stored as a string and turned back into a column
            // number with Convert.ToInt32 wherever it is used, so item order must match the grid's
            // column order.
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }

            // Checked columns here become the header:value pairs in each placemark description.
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

            #region 二)对于一行有开始结束经纬度的线
            // Layout where every row holds one point and each line joins a row to the next. The
            // flags are tested by separate ifs, so more than one layout can run and their
            // placemarks are concatenated.
            if (isSameColumn)
            {
                string namedes0s = string.Empty;
                // The upper bound RowCount - 2 keeps tabeindex + 1 at most RowCount - 2, so the
                // last grid row is never read here. With 10 rows, the last pair joined is rows 7
                // and 8.
                for (int tabeindex = LonLatStartRow - 1; tabeindex < dataGridView1.RowCount - 2; tabeindex++)
                {
                    // A segment is written only when this row and the next both have a longitude
                    // and a latitude; a null cell counts as blank. Rows without them are skipped
                    // rather than ending the loop, so later pairs are still joined.
                    if (Convert.ToString(dataGridView1[LongitudeColumn, tabeindex].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, tabeindex].Value).Trim() != "" && Convert.ToString(dataGridView1[LongitudeColumn, tabeindex + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, tabeindex + 1].Value).Trim() != "")
                    {
                        // Reset for each row so that one segment's description does not carry the
                        // previous segment's fields.
                        namedes0s = "";
                        for (int la = 0; la < pointdescriptionarray.Count; la++)
                        {
                            // Each field becomes "<hr>" + header + ":" + value + "</hr>".
                            // SecurityElement.Escape turns &, <, >, quotes and apostrophes into
                            // entities, so header "Type" and value "A&B" give
                            // "<hr>Type:A&amp;B</hr>".
                            namedes0s = namedes0s + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[la])].HeaderCell.Value.ToString()) + ":" +
                                System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[la]), tabeindex].Value.ToString()) + "</hr>";
                        }
                        // The radio buttons choose the coordinate converter: rB_dmsStyle uses
                        // dmf2d, rb_dfmne uses PTKdmf2d, rbDMSLikeDStyle uses RTKdmf2d, and with
                        // none checked the cell text is written unchanged. The same mapping is
                        // used in all three layouts.
                        if (rB_dmsStyle.Checked)
                        {
                            // The placemark name joins both rows' names with "到". Both points take
                            // the height from LineHightNumbericUpdown and the altitude mode from
                            // LineModecomboBox1, so every segment here has the same height. An
                            // example result is "116.1,39.9,10 116.2,39.8,10". The #lineshare
                            // style it points to is built after the loops.
                            kmldata = conplacemarkname + creatpointname(tabeindex) + "到" + creatpointname(tabeindex + 1) + condescriptiontxt + namedes0s
                         + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                         + LineModecomboBox1.Text + linemodend + dmf2d(dataGridView1[LongitudeColumn, tabeindex].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, tabeindex].Value.ToString()) + "," + LineHightNumbericUpdown.Value + " " +
                          dmf2d(dataGridView1[LongitudeColumn, tabeindex + 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, tabeindex + 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value + lineplaceend;
                        }
                        else
                            if (rb_dfmne.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(tabeindex) + "到" + creatpointname(tabeindex + 1) + condescriptiontxt + namedes0s
                       + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                       + LineModecomboBox1.Text + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, tabeindex].Value.ToString()) + "," +
                       PTKdmf2d(dataGridView1[LatitudeColumn, tabeindex].Value.ToString()) + "," + LineHightNumbericUpdown.Value + " " +
                       PTKdmf2d(dataGridView1[LongitudeColumn, tabeindex + 1].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, tabeindex + 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value + lineplaceend;
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(tabeindex) + "到" + creatpointname(tabeindex + 1) + condescriptiontxt + namedes0s
                      + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                      + LineModecomboBox1.Text + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, tabeindex].Value.ToString()) + "," +
                      RTKdmf2d(dataGridView1[LatitudeColumn, tabeindex].Value.ToString()) + "," + LineHightNumbericUpdown.Value + " " +
                      RTKdmf2d(dataGridView1[LongitudeColumn, tabeindex + 1].Value.ToString()) + "," +
                      RTKdmf2d(dataGridView1[LatitudeColumn, tabeindex + 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value + lineplaceend;

                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(tabeindex) + "到" + creatpointname(tabeindex + 1) + condescriptiontxt + namedes0s
                        + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                        + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, tabeindex].Value.ToString() + "," + dataGridView1[LatitudeColumn, tabeindex].Value.ToString() + "," + LineHightNumbericUpdown.Value + " " +
                         dataGridView1[LongitudeColumn, tabeindex + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, tabeindex + 1].Value.ToString() + "," + LineHightNumbericUpdown.Value + lineplaceend;
                        }
                        // Each finished placemark is appended; kmldata holds only the current one.
                        linecolcet += kmldata;
                    }
                }
            }
            // Layout where one cell per row (column LonLatColumn) holds a whole coordinate list,
            // so each row becomes one line with its own style and height settings.
            if (isinsamexls)
            {
                string namedes0s = string.Empty;
                // Unlike the segment layout, each row is used on its own, so the loop runs through
                // the last grid row.
                for (int tabeindex = LonLatStartRow - 1; tabeindex < dataGridView1.RowCount; tabeindex++)
                {
                    // A null or blank coordinate cell skips the row, so empty rows inside the
                    // range produce no placemark.
                    if (dataGridView1[LonLatColumn, tabeindex].Value != null && dataGridView1[LonLatColumn, tabeindex].Value.ToString().Trim() != "")
                    {
                        namedes0s = "";
                        for (int la = 0; la < pointdescriptionarray.Count; la++)
                        {
                            namedes0s = namedes0s + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[la])].HeaderCell.Value.ToString()) + ":" +
                                System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[la]), tabeindex].Value.ToString()) + "</hr>";
                        }



                        // For each setting, the entry "未选定" in the combo box means one value from
                        // the form is used for every row. Any other selection reads that row's
                        // cell in the chosen column, as text.
                        if (NormalLineColorcomboBox13.Text == "未选定")
                        {
                            // The colour comes from the button's BackColor through ToHexColor, so
                            // it is the same for every row.
                            NormalLineColord = ToHexColor(this.NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, tabeindex].Value.ToString();

                        }
                        if (NormalLineScalecomboBox12.Text == "未选定")
                        {
                            NormalLineScaled = this.NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, tabeindex].Value.ToString();

                        }



                        if (HighlightLineColorcomboBox15.Text == "未选定")
                        {
                            HighlightLineColord = ToHexColor(this.HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, tabeindex].Value.ToString();

                        }
                        if (HightlightLineScalecomboBox14.Text == "未选定")
                        {
                            HighlightLineScaled = this.HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, tabeindex].Value.ToString();

                        }
                        // LineHightd is later put in place of each point's zero height in the
                        // coordinate text.
                        if (comboBoxLineHight.Text == "未选定")
                        {
                            LineHightd = this.LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, tabeindex].Value.ToString();

                        }

                        // With no column chosen, the altitude-mode text typed or chosen in
                        // LineModecomboBox1 is written as it is.
                        if (comboBox1LineMode.Text == "未选定")
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, tabeindex].Value.ToString();

                        }
                        // Without the XML-style option, each row gets its own style id "linestyle"
                        // + row index, unique because the row index is, and one style block per
                        // row is appended.
                        if (!checkBoxXmlStyle.Checked)
                        {
                            linestyleurl = "linestyle" + tabeindex.ToString();
                            linestyletxt += cr.creatlinearraystyle("linestyle" + tabeindex.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                        }
                        else
                        {
                            // With the XML-style option, the style reference is read from a cell,
                            // and the style XML itself comes from three other cells of the same
                            // row.
                            linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, tabeindex].Value.ToString();
                            // Contains is tested against everything appended so far, so a block
                            // already present, even inside a larger block, is not added again. Ten
                            // rows carrying the same pair style text add it once.
                            if (!linestyletxt.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, tabeindex].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxPairStyle.SelectedIndex, tabeindex].Value.ToString();
                            }
                            if (!linestyletxt.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, tabeindex].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxNormalStyrl.SelectedIndex, tabeindex].Value.ToString();
                            }
                            if (!linestyletxt.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, tabeindex].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxHightligtStyle.SelectedIndex, tabeindex].Value.ToString();
                            }
                        }

                        // Raw cell text is written only when no converter format is selected. The
                        // altitude-mode text is written as it is.
                        if (!rB_dmsStyle.Checked && !rb_dfmne.Checked && !rbDMSLikeDStyle.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(tabeindex) + condescriptiontxt + namedes0s
                        + desctiptionconid + linestyleurl //linestyle
                        + conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, tabeindex].Value.ToString() + lineplaceend;
                        }
                        else if (rb_dfmne.Checked)
                        {
                            // ConvertCoordinateList receives the converter method itself and
                            // applies it to the list text in the cell.
                            kmldata = conplacemarkname + creatpointname(tabeindex) + condescriptiontxt + namedes0s
                      + desctiptionconid + linestyleurl //linestyle
                      + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, tabeindex].Value.ToString(), PTKdmf2d) + lineplaceend;
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(tabeindex) + condescriptiontxt + namedes0s
                     + desctiptionconid + linestyleurl //linestyle
                     + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, tabeindex].Value.ToString(), RTKdmf2d) + lineplaceend;

                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(tabeindex) + condescriptiontxt + namedes0s
                        + desctiptionconid + linestyleurl //linestyle
                        + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, tabeindex].Value.ToString(), dmf2d) + lineplaceend;
                        }
                        // The ",0" ending each point in the coordinate text becomes "," plus
                        // the height, so "116.1,39.9,0" with height 50 gives "116.1,39.9,50".
                        // The name and the description stay as they are.
                        int coordstart = kmldata.LastIndexOf(linemodend) + linemodend.Length;
                        kmldata = kmldata.Substring(0, coordstart) + ZeroHeightsTo(kmldata.Substring(coordstart), LineHightd);
                        // Appended only after the heights are set, so linecolcet already holds the
                        // final coordinates.
                        linecolcet += kmldata;
                    }
                }
            }
            #endregion

            #region 一)两个单元格有经纬度的
            // Layout where each row holds both ends of one line: start longitude and latitude in
            // one pair of columns and end longitude and latitude in another.
            if (isSameRow)
            {
                //一)对于一行上将经度及纬度分开的线
                string namedes0s = string.Empty;
                // Each row stands alone here as well, so the loop reaches the last grid row.
                for (int tabeindex = LonLatStartRow - 1; tabeindex < dataGridView1.RowCount; tabeindex++)
                {
                    // The longitude cell is checked for null before ToString. The latitude cell is
                    // read with ToString directly, and blank text in either skips the row.
                    if (dataGridView1[LongitudeColumn, tabeindex].Value != null && dataGridView1[LongitudeColumn, tabeindex].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, tabeindex].Value.ToString().Trim() != "")
                    {
                        namedes0s = "";
                        for (int la = 0; la < pointdescriptionarray.Count; la++)
                        {
                            // Same header:value description as in the other layouts, escaped the
                            // same way.
                            namedes0s = namedes0s + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[la])].HeaderCell.Value.ToString()) + ":" +
                            System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[la]), tabeindex].Value.ToString()) + "</hr>";
                        }
                        // Same per-row choice between form value and cell value as in the list
                        // layout.
                        if (NormalLineColorcomboBox13.Text == "未选定")
                        {
                            NormalLineColord = ToHexColor(this.NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, tabeindex].Value.ToString();

                        }
                        if (NormalLineScalecomboBox12.Text == "未选定")
                        {
                            NormalLineScaled = this.NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, tabeindex].Value.ToString();

                        }



                        if (HighlightLineColorcomboBox15.Text == "未选定")
                        {
                            HighlightLineColord = ToHexColor(this.HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, tabeindex].Value.ToString();

                        }
                        if (HightlightLineScalecomboBox14.Text == "未选定")
                        {
                            HighlightLineScaled = this.HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, tabeindex].Value.ToString();

                        }
                        if (comboBoxLineHight.Text == "未选定")
                        {
                            LineHightd = this.LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, tabeindex].Value.ToString();

                        }

                        if (comboBox1LineMode.Text == "未选定")
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, tabeindex].Value.ToString();

                        }
                        // This layout always builds a per-row style named "linestyle" + row index;
                        // checkBoxXmlStyle is not read here.
                        linestyletxt += cr.creatlinearraystyle("linestyle" + tabeindex.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);

                        // Same rule as the section above: unconverted text only when no converter
                        // format is selected. Each line has two points, the start columns and
                        // the end columns of the same row, both at height LineHightd.
                        if (!rB_dmsStyle.Checked && !rbDMSLikeDStyle.Checked && !rb_dfmne.Checked)
                        {
                            // The style URL is written as "#linestyle" + index, matching the id
                            // just added to linestyletxt. Both points get LineHightd as height,
                            // for example "116.1,39.9,50 116.3,39.7,50".
                            kmldata = conplacemarkname + creatpointname(tabeindex) + condescriptiontxt + namedes0s
                              + "</description><styleUrl>#" + "linestyle" + tabeindex.ToString()
                              + conattiduemode + LineHightModed + linemodend + dataGridView1[LongitudeColumn, tabeindex].Value.ToString() + "," + dataGridView1[LatitudeColumn, tabeindex].Value.ToString() + "," + LineHightd + " " +
                              dataGridView1[endLongitudeColumn, tabeindex].Value.ToString() + "," + dataGridView1[endLatitudeColumn, tabeindex].Value.ToString() + "," + LineHightd + lineplaceend;
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(tabeindex) + condescriptiontxt + namedes0s
                      + "</description><styleUrl>#" + "linestyle" + tabeindex.ToString()
                      + conattiduemode + LineHightModed + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, tabeindex].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, tabeindex].Value.ToString()) + "," + LineHightd + " " +
                      RTKdmf2d(dataGridView1[endLongitudeColumn, tabeindex].Value.ToString()) + "," + RTKdmf2d(dataGridView1[endLatitudeColumn, tabeindex].Value.ToString()) + "," + LineHightd + lineplaceend;

                        }
                        else if (rb_dfmne.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(tabeindex) + condescriptiontxt + namedes0s
                                 + "</description><styleUrl>#" + "linestyle" + tabeindex.ToString()
                                 + conattiduemode + LineHightModed + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, tabeindex].Value.ToString()) + "," +
                                 PTKdmf2d(dataGridView1[LatitudeColumn, tabeindex].Value.ToString()) + "," + LineHightd + " " +
                                 PTKdmf2d(dataGridView1[endLongitudeColumn, tabeindex].Value.ToString()) + "," + PTKdmf2d(dataGridView1[endLatitudeColumn, tabeindex].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(tabeindex) + condescriptiontxt + namedes0s
                              + "</description><styleUrl>#" + "linestyle" + tabeindex.ToString()
                              + conattiduemode + LineHightModed + linemodend + dmf2d(dataGridView1[LongitudeColumn, tabeindex].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, tabeindex].Value.ToString()) + "," + LineHightd + " " +
                              dmf2d(dataGridView1[endLongitudeColumn, tabeindex].Value.ToString()) + "," + dmf2d(dataGridView1[endLatitudeColumn, tabeindex].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }

                        // Cleared again after use; it is also reset at the start of each matching
                        // row.
                        namedes0s = "";
                        linecolcet += kmldata;
                    }

                }
            }
            #endregion
            #region 线路共用一个样式
            // The segment layout shares one style, "lineshare", built from the colour buttons and
            // width spinners.
            if (isSameColumn)
            {
                // This is plain assignment, so it replaces any style text the other two layouts
                // appended during this call.
                linestyletxt = cr.creatlinearraystyle("lineshare", ToHexColor(this.NormalLineColorButton8.BackColor).ToString(), this.NormalLineScalnumericUpDown6.Value.ToString(),
                    ToHexColor(this.HighLightLineColorbutton9.BackColor), this.HighlighLineScalnumericUpDown8.Value.ToString());
            }
            #endregion
            // Any other extension, or none, gets ".kml" appended, so "route" becomes "route.kml"
            // and "route.txt" becomes "route.txt.kml".
            if (System.IO.Path.GetExtension(savepath) != ".kml")
            {
                savepath += ".kml";
            }
            // The Document name is the file name without extension from saveFileDialog1, not from
            // savepath. Styles come before placemarks so that the ids exist before they are
            // referenced. File.WriteAllText replaces any existing file.
            System.IO.File.WriteAllText(savepath, kmlstartconnameNoXmlHeader + System.IO.Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document>");
            // The return value is the body without the Document wrapper.
            return linestyletxt + linecolcet;
        }

        /// <summary>
        /// Copies dataGridView1-style data into a new Excel workbook through COM interop; Excel
        /// must be installed for the Application object to be created.
        /// </summary>
        private void ExportExcel(string saveFileName, DataGridView myDGV) //将表格控件中的数据保存到Excel文件中
        {

            // The check is case-sensitive and only looks at the ending, so "data" becomes
            // "data.xls".
            if (!saveFileName.EndsWith(".xls"))
            {
                saveFileName += ".xls";
            }


            Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application(); //创建Excel对象  
            if (excel == null)  //首先判断机子是否装有Excel   
            {
                System.Windows.Forms.MessageBox.Show("未选定法创建Excel对象，可能您的机子未安装Excel");
                return;
            }
            Microsoft.Office.Interop.Excel.Workbooks workbooks = excel.Workbooks;  //创建工作簿(WorkBook：即Excel文档主体)  
            // Adding with the xlWBATWorksheet template gives a workbook with a single worksheet,
            // which is reached below as Worksheets[1] because Excel collections start at 1.
            Microsoft.Office.Interop.Excel.Workbook workbook = workbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);  //将数据导入到工作簿的主工作表中  
            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];//新建worksheet         


            // Grid column i goes to sheet column i + 1 in row 1, which holds the header texts.
            for (int i = 0; i < myDGV.ColumnCount; i++)
            {
                worksheet.Cells[1, i + 1] = myDGV.Columns[i].HeaderText;
            }

            // Grid row i is written to sheet row i + 2, below the header row. Null cells are left
            // empty on the sheet.
            for (int i = 0; i < myDGV.Rows.Count; i++)
            {
                for (int j = 0; j < myDGV.ColumnCount; j++)
                {
                    if (myDGV[j, i].Value != null)
                    {
                        // A leading apostrophe makes Excel keep string cells as text. For example,
                        // "007" stays "007" instead of becoming the number 7.
                        if (myDGV[j, i].ValueType == typeof(string))
                        {
                            worksheet.Cells[i + 2, j + 1] = "'" + myDGV[j, i].Value.ToString();
                        }
                        else
                        {
                            worksheet.Cells[i + 2, j + 1] = myDGV[j, i].Value.ToString();
                        }
                    }
                }
                // DoEvents after each row lets the form repaint during a long export, since this
                // runs on the UI thread.
                System.Windows.Forms.Application.DoEvents();
            }
            if (saveFileName != "")
            {
                try
                {
                    // Marking the workbook saved stops Excel from asking to save it on Quit.
                    // SaveCopyAs writes the file without changing the workbook's own path.
                    workbook.Saved = true;
                    workbook.SaveCopyAs(saveFileName);
                }
                catch (Exception ex)
                {
                    // Save errors, for example the target file being open in another program, are
                    // shown to the user and not rethrown, so Quit still runs.
                    System.Windows.Forms.MessageBox.Show("导出文件时出错,文件可能正被打开！\n" + ex.Message);
                }
            }

            // Quit closes the Excel process, and the forced collection releases the interop
            // wrappers that still hold references to it.
            excel.Quit();
            GC.Collect();
            // The message names the file as the dialog's FileName with ".xls" appended.
            System.Windows.Forms.MessageBox.Show("文件： " + this.saveFileDialog1.FileName + ".xls 保存成功", "信息提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }
    }
}
