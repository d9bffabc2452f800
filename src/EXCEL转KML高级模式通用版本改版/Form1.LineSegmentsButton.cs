/*
 * Builds KML line files from the coordinate rows in dataGridView1 and writes them with
 * File.WriteAllText. The button handler first reads column choices and style settings from the
 * form's controls into shared Form1 fields. It then runs up to three separate passes, chosen by
 * the isSameColumn, isinsamexls and isSameRow flags: consecutive rows paired into two-point
 * segments, one cell holding a whole coordinate list, or a start and an end point on the same row.
 * Each pass appends placemark text to linecolcet and style text to linestyletxt, and the document
 * head and tail are wrapped around both only after a save path is chosen. creatline instead joins
 * all filled rows into one LineString with a single style and writes it to the path it is given.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        //拼接kml文件开标签  
        public const string cadathead = "<![CDATA[";   //代表cdata开始部分
        //公共标签

        //线的这几个变量组合条件留做配置的保持向后兼容
        //线坐标的公用变量


        /**********************对外公有变量********************************/
        /// <summary>
        /// Excel线num行坐标.
        /// </summary>
        //数据类

        //点坐标文件类-窗口组件
        //=============================点坐标
        //设置风格特征？

        public void button4_Click(object sender, EventArgs e) //制作线坐标kml文件
        {
            //显示距离 
            DataGridView DGgridview1 = dataGridView1;
            // A temporary column for segment distances is inserted just before the current last
            // column. With 5 columns, documentColumn is 4, the new column takes index 4 and the
            // old last column moves to 5.
            DataGridViewTextBoxColumn columnPointName = new DataGridViewTextBoxColumn();
            int documentColumn = DGgridview1.Columns.Count - 1;
            columnPointName.HeaderText = "当前点与下一点距离";//计算线长度
            DGgridview1.Columns.Insert(documentColumn, columnPointName);

            // When cantuse is set, nothing is exported: the temporary column is taken out again
            // and the handler returns before the button is disabled.
            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                // After the insert the count grew by one, so Count - 2 is the inserted column (6
                // columns, index 4).
                DGgridview1.Columns.RemoveAt(DGgridview1.Columns.Count - 2);
                MessageBox.Show("已经生成");
                return;
            }
            // The button stays disabled until the file has been written; the finally block below
            // turns it back on, also after an exception.
            button4.Enabled = false;
            try {
            // Convert.ToInt32 throws on text that is not a whole number; because this is inside
            // the try block, the button is still re-enabled.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // LonLatStartRow is the typed row number minus one, and the loops below subtract one
            // more, so typing 2 starts them at grid row 0.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;//从Excel的第几行开始是坐标的？
            // Selected indexes are used directly as grid column indexes, so the combo box item
            // order must match the grid column order.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;  //经度第几列
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;    //纬度第几列
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex; //线终结点经度.
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;   //线终结点纬度.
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
            // Each of these line settings names the grid column that is read per row whenever the
            // matching combo box shows something other than 未选定.
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            LineHight = comboBoxLineHight.SelectedIndex;
            // LonLatColumn is the column whose cell holds a whole coordinate list, used by the
            // one-cell pass.
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;
            LineHightMode = comboBox1LineMode.SelectedIndex;
            // The three lists are rebuilt from the checked list boxes on every run and hold column
            // indexes as strings, which are parsed back with Convert.ToInt32 where they are used.
            pointnamearray.Clear();
            //写注信息  保存所有的placemark 和description之间的内容
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();//保存所有的Icon符号内容
            // kmldata holds one placemark at a time, linecolcet the joined placemarks and
            // linestyletxt the joined styles; all are emptied so a second click starts fresh.
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;//图标比例
            // Checked item b is taken as grid column b, so each list box must list the columns in
            // grid order.
            for (int b = 0; b < IconNameColumns.Items.Count; b++)
            {
                if (IconNameColumns.GetItemChecked(b))
                {
                    pointnamearray.Add(b.ToString());
                }
            }
            for (int c = 0; c < IconInnerTextColumns.Items.Count; c++)
            {
                if (IconInnerTextColumns.GetItemChecked(c))
                {
                    pointdescriptionarray.Add(c.ToString());//放的是列值
                }
            }
            for (int d = 0; d < IconInnerImageColumns.Items.Count; d++)
            {
                if (IconInnerImageColumns.GetItemChecked(d))
                {
                    pointpicturearray.Add(d.ToString());
                }
            }
            string info = "";
            // Unregistered runs start info with the advertisement text.
            if (!isreg)
            {
                info += advertisement;
            }

            // Pair pass: row k and row k+1 form one two-point segment, so N consecutive filled
            // rows give N-1 placemarks.
            if (isSameColumn)//同列两两coordinates处理.
            {
                // The bound keeps k+1 at most RowCount - 2, so the last grid row is never read
                // here; with LonLatStartRow 1 and 10 rows, k runs 0 through 7.
                for (int k = LonLatStartRow - 1; k < dataGridView1.RowCount - 2; k++)
                {
                    // A segment is written only when row k and the next row both have longitude
                    // and latitude filled in.
                    if (Convert.ToString(this.dataGridView1[LongitudeColumn, k].Value).Trim() != "" && Convert.ToString(this.dataGridView1[LatitudeColumn, k].Value).Trim() != "" && Convert.ToString(dataGridView1[LongitudeColumn, k + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, k + 1].Value).Trim() != "")
                    {
                        // info is reset for each segment, so every description holds only this
                        // pair's values.
                        info = "";
                        for (int i = 0; i < pointdescriptionarray.Count; i++)
                        { //拼接属性
                            // Attribute header and value text go into the table unescaped, and the
                            // values are taken from row k only, not from row k+1.
                            info = info + "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), k].Value.ToString() + "</td></tr>";
                        }
                        info = "<table border=\"1\">" + info + "</table>";
                        // 未选定 means one fixed height from the numeric box for both ends; otherwise
                        // each end takes the height cell of its own row, so a segment can slope.
                        if (comboBoxLineHight.Text == "未选定")//如果未选定
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                            LineHightd1 = LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            // On this path the height cells of both rows must hold a value,
                            // because ToString is called on them.
                            LineHightd = dataGridView1[LineHight, k].Value.ToString();//线高度
                            LineHightd1 = dataGridView1[LineHight, k+1].Value.ToString();//线高度
                        }
                        //使用的是度分秒法
                        if (rB_dmsStyle.Checked)
                        {
                            string Len = "这条线大概长约:";
                            // GetDistance takes latitude before longitude for each end, while the
                            // coordinates below are written longitude first; the result is rounded
                            // to two decimals and labelled in metres.
                            double changdu1 = System.Math.Round(GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, k].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, k].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, k + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, k + 1].Value.ToString()))), 2);
                            // The distance text comes before the attribute table in the
                            // description.
                            info = Len + changdu1 + "米" + info;
                            // The distance is stored as text in the temporary column on row k, the
                            // row where the segment starts.
                            DataGridViewCell cell1 = DGgridview1[documentColumn, k];
                            double changdu = System.Math.Round(GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, k].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, k].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, k + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, k + 1].Value.ToString()))), 2);
                            cell1.Value = changdu.ToString();
                            // The output of creatpointinnerpicture(k) comes first inside the CDATA
                            // section, before the distance text.
                            info = cadathead + creatpointinnerpicture(k) + info + "]]>";
                            // The name joins the two end names with 到, every pair placemark points
                            // to the shared #lineshare style, and the coordinates read
                            // lon,lat,height lon,lat,height, e.g. 116.1,39.9,50 116.2,39.9,60.
                            kmldata = conplacemarkname + creatpointname(k) + "到" + creatpointname(k + 1) + condescriptiontxt + info + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dmf2d(dataGridView1[LongitudeColumn, k].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, k].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[LongitudeColumn, k + 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, k + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                        }
                        else if (rb_dfmne.Checked)
                        {
                            string Len = "这条线大概长约:";
                            // Same layout as the branch above, with PTKdmf2d converting each cell
                            // before it is used for both the distance and the coordinates.
                            double changdu1 = System.Math.Round(GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, k].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, k].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, k + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, k + 1].Value.ToString()))), 2);
                            info = Len + changdu1 + "米" + info;
                            info = cadathead + creatpointinnerpicture(k) + info + "]]>";
                            kmldata = conplacemarkname + creatpointname(k) + "到" + creatpointname(k + 1) + condescriptiontxt + info + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, k].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, k].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[LongitudeColumn, k + 1].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, k + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;

                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            string Len = "这条线大概长约:";
                            // Same layout again, with RTKdmf2d as the converter.
                            double changdu1 = System.Math.Round(GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, k].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, k].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, k + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, k + 1].Value.ToString()))), 2);
                            info = Len + changdu1 + "米" + info;
                            info = cadathead + creatpointinnerpicture(k) + info + "]]>";
                            DataGridViewCell cell1 = DGgridview1[documentColumn, k];
                            double changdu = System.Math.Round(GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, k].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, k].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, k + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, k + 1].Value.ToString()))), 2);
                            cell1.Value = changdu.ToString();
                            kmldata = conplacemarkname + creatpointname(k) + "到" + creatpointname(k + 1) + condescriptiontxt + info + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, k].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, k].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[LongitudeColumn, k + 1].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, k + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                        }
                        else
                        {
                            string Len = "这条线大概长约:";
                            double changdu1 = System.Math.Round(GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, k].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, k].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, k + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, k + 1].Value.ToString())), 2);
                            info = Len + changdu1 + "米" + info;
                            info = cadathead + creatpointinnerpicture(k) + info + "]]>";

                            DataGridViewCell cell1 = DGgridview1[documentColumn, k];
                            double changdu = System.Math.Round(GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, k].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, k].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, k + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, k + 1].Value.ToString())), 2);
                            cell1.Value = changdu.ToString();
                            kmldata = conplacemarkname + creatpointname(k) + "到" + creatpointname(k + 1) + condescriptiontxt + info + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, k].Value.ToString() + "," + dataGridView1[LatitudeColumn, k].Value.ToString() + "," + LineHightd + " " + dataGridView1[LongitudeColumn, k + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, k + 1].Value.ToString() + "," + LineHightd1 + lineplaceend;
                        }
                        // Placemarks are appended in row order.
                        linecolcet = linecolcet + kmldata;
                    }
                }
            }
            // One-cell pass: every row with a non-blank LonLatColumn cell becomes one placemark
            // whose coordinate list comes whole from that cell.
            if (isinsamexls == true) //同列一行两点处理.
            {
                // Unlike the pair pass, this loop reaches the last grid row; rows whose cell is
                // null or blank are skipped.
                for (int k = LonLatStartRow - 1; k < dataGridView1.RowCount; k++)
                {
                    if (dataGridView1[LonLatColumn, k].Value != null && dataGridView1[LonLatColumn, k].Value.ToString().Trim() != "")
                    {
                        for (int i = 0; i < pointdescriptionarray.Count; i++)
                        { //拼接属性
                            // SecurityElement.Escape replaces <, >, &, quote and apostrophe with
                            // XML entities in both the header and the value.
                            info = info + "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), k].Value.ToString()) + "</td></tr>";
                        }
                        info = "<table border=\"1\">" + info + "</table>";
                        // Each style value comes from a form control when its combo shows 未选定, and
                        // otherwise from this row's cell, so rows can differ in colour and width.
                        if (NormalLineColorcomboBox13.Text == "未选定")//如果未选定颜色--非选中
                        {
                            // ToHexColor turns the button's back colour into the colour text
                            // passed to the style builder.
                            NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, k].Value.ToString();
                        }
                        if (NormalLineScalecomboBox12.Text == "未选定")//非选中比例
                        {
                            NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, k].Value.ToString();
                        }
                        if (HighlightLineColorcomboBox15.Text == "未选定")//选中颜色
                        {
                            HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, k].Value.ToString();
                        }
                        if (HightlightLineScalecomboBox14.Text == "未选定")//选中比例
                        {
                            HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, k].Value.ToString();
                        }
                        if (comboBoxLineHight.Text == "未选定")//线高度
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, k].Value.ToString();//线高度
                        }
                        if (comboBox1LineMode.Text == "未选定")//线模式
                        {
                            // With the mode combo at 未选定, every row uses the altitude mode text of
                            // LineModecomboBox1.
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, k].Value.ToString();//线模式
                        }
                        if (!checkBoxXmlStyle.Checked)//风格选择非EXCEL中.
                        {
                            // When unchecked, one style per row is generated from the four values
                            // above and named linestyle plus the row index, e.g. linestyle7;
                            // repeated values still give one style per placemark.
                            linestyleurl = "linestyle" + k.ToString();//线的URL.
                            linestyletxt = linestyletxt + cr.creatlinearraystyle("linestyle" + k.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                        }
                        else//风格为EXCEL中的风格风格
                        {
                            // When checked, the grid supplies the style id and ready-made style
                            // XML, and the per-row colour and width values above are not used for
                            // the style.
                            linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, k].Value.ToString();//线的URL.
                            // Each of the three style cells is appended only if linestyletxt does
                            // not already contain its text, so rows that share a style write it
                            // once.
                            if (!linestyletxt.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, k].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxPairStyle.SelectedIndex, k].Value.ToString();
                            }
                            if (!linestyletxt.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, k].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxNormalStyrl.SelectedIndex, k].Value.ToString();
                            }
                            if (!linestyletxt.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, k].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxHightligtStyle.SelectedIndex, k].Value.ToString();
                            }

                        }
                        // If no converter format is checked, the cell string is written
                        // unconverted. The altitude mode is never converted.
                        if (!rB_dmsStyle.Checked && !rb_dfmne.Checked && !rbDMSLikeDStyle.Checked)
                        {
                            // The altitude mode text is LineHightModed, taken per row or from
                            // LineModecomboBox1.
                            kmldata = conplacemarkname + creatpointname(k) + condescriptiontxt + info + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, k].Value.ToString() + lineplaceend;
                        }
                        else
                        {
                            if (rb_dfmne.Checked)
                            {
                                // ConvertCoordinateList receives the converter method as an
                                // argument and applies it to the list taken from the cell.
                                kmldata = conplacemarkname + creatpointname(k) + condescriptiontxt + info + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, k].Value.ToString(), PTKdmf2d) + lineplaceend;
                            }
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(k) + condescriptiontxt + info + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, k].Value.ToString(), RTKdmf2d) + lineplaceend;

                            }
                            else
                            {
                                // dmf2d is the remaining choice, reached when rB_dmsStyle is the
                                // checked format.
                                kmldata = conplacemarkname + creatpointname(k) + condescriptiontxt + info + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, k].Value.ToString(), dmf2d) + lineplaceend;

                            }
                        }
                        // The ",0" ending each point in the coordinate text becomes "," plus
                        // the height, so "116.1,39.9,0" with height 50 gives "116.1,39.9,50".
                        // The name and the description stay as they are.
                        int coordstart = kmldata.LastIndexOf(linemodend) + linemodend.Length;
                        // LastIndexOf picks the final occurrence of linemodend, so the cut point
                        // lies just before the coordinate text even if that marker text also
                        // appears earlier in the placemark.
                        kmldata = kmldata.Substring(0, coordstart) + ZeroHeightsTo(kmldata.Substring(coordstart), LineHightd);
                        // info is cleared only after the placemark is built, so the next row
                        // starts with an empty table.
                        info = "";
                        linecolcet = linecolcet + kmldata;
                    }
                }
            }
            // Same-row pass: each row holds both ends, the start in the longitude and latitude
            // columns and the end in endLongitudeColumn and endLatitudeColumn, giving one
            // two-point placemark per row.
            if (isSameRow)//同行两点处理
            {
                for (int k = LonLatStartRow - 1; k < dataGridView1.RowCount; k++)
                {
                    // Only the start cells are tested here, so the end cells of every row that
                    // passes must hold values, because ToString is called on them.
                    if (dataGridView1[LongitudeColumn, k].Value != null && dataGridView1[LongitudeColumn, k].Value.ToString().Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, k].Value).Trim() != "")
                    {

                        // Attributes are written as escaped <hr> entries instead of a table, and
                        // this pass computes no distance.
                        info = "";
                        for (int i = 0; i < pointdescriptionarray.Count; i++)
                        {
                            info = info + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), k].Value.ToString()) + "</hr>";//属性
                        }
                        // Colour, width, height and mode are chosen as in the one-cell pass, from
                        // a control at 未选定 and otherwise from this row's cell.
                        if (NormalLineColorcomboBox13.Text == "未选定")//如果未选定颜色--非选中
                        {
                            NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, k].Value.ToString();
                        }
                        if (NormalLineScalecomboBox12.Text == "未选定")//非选中比例
                        {
                            NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, k].Value.ToString();
                        }
                        if (HighlightLineColorcomboBox15.Text == "未选定")//选中颜色
                        {
                            HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, k].Value.ToString();
                        }
                        if (HightlightLineScalecomboBox14.Text == "未选定")//选中比例
                        {
                            HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, k].Value.ToString();
                        }
                        if (comboBoxLineHight.Text == "未选定")//线高度
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            // A single height is used for both ends of the row's segment.
                            LineHightd = dataGridView1[LineHight, k].Value.ToString();//线高度
                        }
                        if (comboBox1LineMode.Text == "未选定")//线模式
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, k].Value.ToString();//线模式
                        }
                        // This pass always generates a linestyle plus k style and does not look at
                        // checkBoxXmlStyle.
                        linestyletxt = linestyletxt + cr.creatlinearraystyle("linestyle" + k.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                        if (!rB_dmsStyle.Checked && !rbDMSLikeDStyle.Checked && !rb_dfmne.Checked)
                        {
                            // Raw cells are written as lon,lat,height for the start point, then
                            // for the end point.
                            kmldata = conplacemarkname + creatpointname(k) + condescriptiontxt + info + "</description><styleUrl>#linestyle" + k.ToString() + conattiduemode + LineHightModed + linemodend + dataGridView1[LongitudeColumn, k].Value.ToString() + "," + dataGridView1[LatitudeColumn, k].Value.ToString() + "," + LineHightd + " " + dataGridView1[endLongitudeColumn, k].Value.ToString() + "," + dataGridView1[endLatitudeColumn, k].Value.ToString() + "," + LineHightd + lineplaceend;
                        }
                        else
                        {
                            if (rbDMSLikeDStyle.Checked)
                            {
                                // RTKdmf2d converts all four cells; the heights are added
                                // unchanged.
                                kmldata = conplacemarkname + creatpointname(k) + condescriptiontxt + info + "</description><styleUrl>#linestyle" + k.ToString() + conattiduemode + LineHightModed + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, k].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, k].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[endLongitudeColumn, k].Value.ToString()) + "," + RTKdmf2d(dataGridView1[endLatitudeColumn, k].Value.ToString()) + "," + LineHightd + lineplaceend; //20150909                        
                            }
                            else
                                if (rb_dfmne.Checked)
                                {
                                    // PTKdmf2d converts all four cells.
                                    kmldata = conplacemarkname + creatpointname(k) + condescriptiontxt + info + "</description><styleUrl>#linestyle" + k.ToString() + conattiduemode + LineHightModed + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, k].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, k].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[endLongitudeColumn, k].Value.ToString()) + "," + PTKdmf2d(dataGridView1[endLatitudeColumn, k].Value.ToString()) + "," + LineHightd + lineplaceend; //20150909                        
                                }
                                else
                                {
                                    // dmf2d is the remaining choice, used when rB_dmsStyle is the
                                    // checked format.
                                    kmldata = conplacemarkname + creatpointname(k) + condescriptiontxt + info + "</description><styleUrl>#linestyle" + k.ToString() + conattiduemode + LineHightModed + linemodend + dmf2d(dataGridView1[LongitudeColumn, k].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, k].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[endLongitudeColumn, k].Value.ToString()) + "," + dmf2d(dataGridView1[endLatitudeColumn, k].Value.ToString()) + "," + LineHightd + lineplaceend; //20150909                        
                                }
                        }
                        info = "";
                        linecolcet = linecolcet + kmldata;//拼接字串
                    }
                }
            }

            // The style is built only from the form's colour buttons and width boxes, never from
            // grid cells.
            if (isSameColumn == true)//20150924增加:同列处理
            {
                // This appends the single "lineshare" style to the style text gathered so far.
                // The id must match the "#lineshare" styleUrl written into every pair placemark.
                linestyletxt = linestyletxt + cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            }
            // Nothing is written to disk before this point, so cancelling the dialog discards all
            // the built text; the distance column is still removed below.
            this.saveFileDialog1.Filter = "KML文件|*.kml";
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string filename = this.saveFileDialog1.FileName;
                // The extension check is case-sensitive, so x.KML becomes x.KML.kml.
                if (Path.GetExtension(filename) != ".kml")
                {
                    filename += ".kml";
                }
                // The document name is the dialog's file name without extension, styles come
                // before placemarks, and File.WriteAllText replaces any existing file.
                File.WriteAllText(filename, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");
                if (exportDistExcelChk.Checked)
                {
                    // The optional spreadsheet is written beside the KML with its extension
                    // changed, so route.kml gives route.xls, and it includes the distance column.
                    ExportExcel(Path.ChangeExtension(filename, ".xls"), DGgridview1);
                }
            }
            }
            finally {
                // Re-enabled when the export ends, also after an exception.
                button4.Enabled = true;
            }
            //删除最后添加的一列
            // This must come after the spreadsheet export above, so that the exported file still
            // holds the distance column.
            DGgridview1.Columns.RemoveAt(DGgridview1.Columns.Count - 2);
            // This message is reached only when the try block finished without an exception.
            MessageBox.Show("已经生成");
        }

        /// <summary>
        /// Builds one placemark whose LineString passes through every row with both longitude and
        /// latitude filled and writes it to savefilename without showing a dialog; the cells are
        /// written unconverted.
        /// </summary>
        public void creatline(string savefilename)
        {
            // Only these settings are refreshed here; the other shared fields keep the values they
            // already hold.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;//从Excel的第几行开始是坐标的？
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;  //经度第几列
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;    //纬度第几列  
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
            // The three column lists are rebuilt from the checked list boxes, item index taken as
            // grid column index.
            pointnamearray.Clear();
            //写注信息  保存所有的placemark 和description之间的内容
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();//保存所有的Icon符号内容
            for (int b = 0; b < IconNameColumns.Items.Count; b++)
            {
                if (IconNameColumns.GetItemChecked(b))
                {
                    pointnamearray.Add(b.ToString());
                }
            }
            for (int c = 0; c < IconInnerTextColumns.Items.Count; c++)
            {
                if (IconInnerTextColumns.GetItemChecked(c))
                {
                    pointdescriptionarray.Add(c.ToString());//放的是列值
                }
            }
            for (int d = 0; d < IconInnerImageColumns.Items.Count; d++)
            {
                if (IconInnerImageColumns.GetItemChecked(d))
                {
                    pointpicturearray.Add(d.ToString());
                }
            }
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            // linecet collects the points, one per line.
            string linecet = "";
            string info = "";
            // Unregistered runs put the advertisement text into the description.
            if (!isreg)
            {
                info += advertisement;
            }
            // The loop stops before the last grid row, and rows with a blank longitude or latitude
            // are skipped without breaking the line.
            for (int k = LonLatStartRow - 1; k < dataGridView1.RowCount - 1; k++)
            {
                if (!string.IsNullOrEmpty(Convert.ToString(this.dataGridView1[LongitudeColumn, k].Value).Trim()) && !string.IsNullOrEmpty(Convert.ToString(this.dataGridView1[LatitudeColumn, k].Value).Trim()))
                {
                    // Every point gets the same height from LineHightNumbericUpdown, e.g.
                    // 116.1,39.9,0 followed by CR LF.
                    linecet = linecet + dataGridView1[LongitudeColumn, k].Value.ToString() + "," + dataGridView1[LatitudeColumn, k].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                }
            }
            // A single style named ABC, referenced below as #ABC, built from the form's colour
            // buttons and width boxes.
            linestyletxt = cr.creatlinearraystyle("ABC", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            // The placemark name comes from saveFileDialog1.FileName, not from savefilename, while
            // the document name below uses savefilename.
            kmldata = conplacemarkname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + condescriptiontxt + info + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linecet + lineplaceend;
            // The case-sensitive check appends .kml unless the name already ends in lower-case
            // .kml.
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename += ".kml";
            }
            // Styles come before the single placemark, and any existing file at that path is
            // replaced.
            File.WriteAllText(savefilename, kmlstartconname + Path.GetFileNameWithoutExtension(savefilename) + "</name>" + linestyletxt + kmldata + "</Document></kml>");
        }
    }
}
