/*
 * Builds a KML document of line placemarks from the rows in dataGridView1, writes it to disk and
 * returns the same text. createline20151208 first copies the column choices from the form's combo
 * boxes and checked lists into fields. It then runs up to three independent passes, chosen by the
 * isSameColumn, isinsamexls and isSameRow flags: consecutive rows joined into two-point segments,
 * one cell holding a whole coordinate list, or start and end coordinates on one row. Each pass
 * appends placemark XML to linecolcet and style XML to linestyletxt, built from the string
 * constants declared here, and the method wraps both in the KML header and closing tags.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using 读取EXCEL;

namespace EXCEL转KML高级模式通用版本
{
    /// <summary>
    /// 转换类
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// 名称标签开始
        /// </summary>
        #region
      
        public const string conplacemarkname = "<Placemark><name>";
        #endregion

        /// <summary>
        /// name和 descripion之间的字符
        /// </summary>
        #region 

        public const string condescriptiontxt = "</name><description>";
        #endregion

        /// <summary>
        /// Grid that every pass reads cells from by [column, row]; each column index used against
        /// it comes from a combo box's SelectedIndex or a checked list's item index.
        /// </summary>
        public DataGridView dataGridView1;
        /// <summary>
        ///  kml文件格式名称头部信息
        /// </summary>
        #region
        
        public const string kmlstartconname = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\"><Document><name>";
        #endregion
        /// <summary>
        /// Prepended to the description text wa at the start of createline20151208 whenever isreg
        /// is false.
        /// </summary>
        public const string advertisement = "软件作者：示例软件工作室，官方网站：http://www.sample-gis.example/  示例地理信息系统,QQ群：示例软件1（群号：100000001）（群号：100000002）（群号：100000003）";
        /// <summary>
        /// A placemark is assembled in this order: conplacemarkname, name, condescriptiontxt,
        /// description, desctiptionconid, style id, conattiduemode, altitude mode, linemodend,
        /// coordinates, lineplaceend; the isSameColumn and isSameRow passes inline some of these
        /// pieces as literals instead.
        /// </summary>
        public const string desctiptionconid="</description><styleUrl>#";
        public const string conattiduemode =
            "</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>";
        public const string linemodend = "</altitudeMode><coordinates>";
        public const string lineplaceend = "</coordinates></LineString></Placemark>";
        private string description;
        public SaveFileDialog saveFileDialog1;
        public ComboBox NormalIconHrefcomboBox5;
        public ComboBox NormalIconScalcomboBox6;
        public ComboBox NormalIconColorcomboBox7;
        public ComboBox NormalLabelScalcomboBox3;
        public ComboBox NormalLabelColorcomboBox1;
        public ComboBox HighlightIconHrefcomboBox4;
        public ComboBox HighlightIconScalecomboBox8;
        public ComboBox HighlightIconColorcomboBox9;
        public ComboBox HighlightLabelScalecomboBox10;
        public ComboBox HighlightLabelColorcomboBox11;

        /// <summary>
        /// Combo boxes whose Text "无" selects a fixed value from the paired NumericUpDown or colour
        /// button; any other choice makes SelectedIndex the grid column to read per row.
        /// </summary>
        public ComboBox HightlightLineScalecomboBox14;
        public ComboBox HighlightLineColorcomboBox15;
        public ComboBox NormalLineScalecomboBox12;
        public ComboBox NormalLineColorcomboBox13;
        public ComboBox LineModecomboBox1;
        public NumericUpDown LineHightNumbericUpdown;
        public NumericUpDown HighlighLineScalnumericUpDown8;

        public Button HighLightLineColorbutton9;

        public NumericUpDown NormalLineScalnumericUpDown6;

        public Button NormalLineColorButton8;
        /// <summary>
        /// 其他的属性
        /// </summary>
        #region
     
        public CheckedListBox IconInnerImageColumns;
        /// <summary>
        /// The index of each checked item is stored and later used directly as a grid column index,
        /// so item order must match the grid's column order.
        /// </summary>
        public CheckedListBox IconInnerTextColumns;
        public CheckedListBox IconNameColumns;
        public TextBox textBox6;
       
        public TextBox textBox1;
        public ComboBox LatitudeColumncomboBox1;
        public ComboBox LongitudeColumncomboBox1;
        public ComboBox LatitudeColumncomboBox2;
        public ComboBox LongitudeColumncomboBox2;
        /// <summary>
        /// Column that holds a complete coordinate list for the isinsamexls pass.
        /// </summary>
        public ComboBox comboBox1LonLatarray;
        /// <summary>
        /// When its Text is "无" the height comes from LineHightNumbericUpdown; otherwise
        /// SelectedIndex is the height column.
        /// </summary>
        public ComboBox comboBoxLineHight;
        /// <summary>
        /// When its Text is "无" the altitude mode text of LineModecomboBox1 is used; otherwise
        /// SelectedIndex is the column holding the mode per row.
        /// </summary>
        public ComboBox comboBox1LineMode;
        private string kmldata = "";
        /// <summary>
        /// Set from textBox1 at the start of createline20151208.
        /// </summary>
        public int TablehasLonStart=0;
        /// <summary>
        /// Overwritten with textBox6 minus one on each call, so the initial value only holds until
        /// the first conversion.
        /// </summary>
        public int LonLatStartRow=1;
        /// <summary>
        /// Column indices copied from the combo boxes' SelectedIndex at the start of each
        /// conversion; -1 if nothing is selected there.
        /// </summary>
        public int LongitudeColumn;
        public int LatitudeColumn;
        public int NormalIconColor;
        public int NormalIconScal;
        public int HighlightIconColor;
        public int HighlightLabelColor;
        public int NormalIconHref;
        public int HighlightIconHref;
        public int NormalLabelScal;
        public int HighlightIconScale;
        public int NormalLabelColor;
        public int HighlightLabelScale;
        public int LonLatColumn;

       


        public CheckBox checkBox5DMS;
        public CheckBox PTKcheckBox5;
        public CheckBox RTKcheckBox5;
        #endregion
        //线属性
        #region
        public ComboBox comboBoxPairStyletag;
        /// <summary>
        /// Columns holding ready-made style XML text, used only when checkBoxXmlStyle is checked in
        /// the isinsamexls pass; comboBoxPairStyletag is the column giving each row's style id.
        /// </summary>
        public ComboBox comboBoxNormalStyrl;
        public ComboBox comboBoxHightligtStyle;
        public ComboBox comboBoxPairStyle;
        public CheckBox checkBoxXmlStyle;

        /// <summary>
        /// Accumulates every placemark written by the passes; reset to empty at the start of each
        /// call.
        /// </summary>
        public string linecolcet = "";
        /// <summary>
        /// Accumulates style XML placed before the placemarks in the output; reset at the start of
        /// each call.
        /// </summary>
        public string linestyletxt = "";
        /// <summary>
        /// Style id used by the isinsamexls pass for the current row, either "linestyle" plus the
        /// row index or a value read from the grid.
        /// </summary>
        public string linestyleurl;
        /// <summary>
        /// Converts the grid to KML and saves it to savepath (with ".kml" added if needed);
        /// Convert.ToInt32 on textBox1 or textBox6 throws FormatException when their text is not an
        /// integer, before anything is written.
        /// </summary>
        public string createline20151208(string savepath)
        {
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // The box holds a 1-based row number and the loops start at LonLatStartRow - 1, so
            // entering 2 gives LonLatStartRow 1 and the first row read is grid row 0.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;

         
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
          NormalLineColor= NormalLineColorcomboBox13.SelectedIndex;
          NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
          HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
          HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
          LineHight = comboBoxLineHight.SelectedIndex;
          LonLatColumn = comboBox1LonLatarray.SelectedIndex;
          LineHightMode = comboBox1LineMode.SelectedIndex;
           // These lists have no initializer in their declarations, so they must already be
           // assigned when this runs or Clear throws; clearing keeps choices from a previous call
           // from carrying over.
           pointnamearray.Clear();//清楚数据表中选择的列
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
           sameicon = true;
            #region
            // Collects the index of every checked item as a string; the description loops convert
            // them back with Convert.ToInt32.
            int xx;
            for (xx = 0; xx < IconNameColumns.Items.Count; xx++)
            {
                if (IconNameColumns.GetItemChecked(xx))
                {
                    pointnamearray.Add(xx.ToString());
                }
            }
            int yy;
            for (yy = 0; yy < IconInnerTextColumns.Items.Count; yy++)
            {
                if (IconInnerTextColumns.GetItemChecked(yy))
                {
                    pointdescriptionarray.Add(yy.ToString());
                }
            }
            int zz;
            for (zz = 0; zz < IconInnerImageColumns.Items.Count; zz++)
            {
                if (IconInnerImageColumns.GetItemChecked(zz))
                {
                    pointpicturearray.Add(zz.ToString());
                }
            }
            #endregion

            // wa is the running description text; the isSameColumn and isSameRow passes reset it
            // per row, while the isinsamexls pass appends to whatever wa holds when it starts and
            // only resets it after each row.
            string wa = "";
            if (!isreg) { wa += advertisement; }
            //KML文件以uft-8编码
            int a, b, x, y, z,  xh;


            // Segment mode: each row a is joined to row a + 1, so N filled rows produce N - 1
            // two-point lines.
            if (isSameColumn)
            {
                //打开每列线数据
                for (a = LonLatStartRow - 1; a < dataGridView1.RowCount - 2; a++)
                {
                    // Only row a's longitude is checked for null, while row a + 1 must have
                    // non-blank longitude and latitude.
                    if (dataGridView1[LongitudeColumn, a].Value != null)
                    {
                        if (dataGridView1[LongitudeColumn, a + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, a + 1].Value.ToString().Trim() != "")
                        {



                            wa = "";
                            for (b = 0; b < pointdescriptionarray.Count; b++)
                            {
                                // Each selected description column becomes one table row: escaped
                                // header text, then the escaped cell value of row a.
                                wa += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[b])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[b]), a].Value.ToString()) + "</td></tr>";
                            }
                            wa = "<table border=\"1\">" + wa + "</table>";
                            // With "无" both endpoints get the same fixed height; otherwise the
                            // start uses row a's height cell and the end uses row a + 1's.
                            if (comboBoxLineHight.Text == "无")
                            { LineHightd = LineHightNumbericUpdown.Value.ToString(); LineHightd1 = LineHightd; }
                            else { LineHightd = dataGridView1[LineHight, a].Value.ToString();
                            LineHightd1 = dataGridView1[LineHight, a + 1].Value.ToString();
                            }


                            // Coordinate conversion is picked by checkbox precedence here: DMS
                            // first, then PTK, then RTK, else the raw cell text; the same
                            // conversion feeds both GetDistance and the coordinate string.
                            if (checkBox5DMS.Checked)
                            {
                                // GetDistance takes latitude before longitude, while the KML
                                // coordinates below are written longitude first, then latitude,
                                // then height.
                                wa = "这条线大概长约:" + GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, a].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, a].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, a + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, a + 1].Value.ToString()))) + "米" + wa;
                                // Every segment references the shared style id "lineshare", which
                                // is the style written after all passes when isSameColumn is set.
                                kmldata =
                                    conplacemarkname + creatpointname(a) + "到" + creatpointname(a + 1) +
                                    condescriptiontxt + wa +
                                    "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                                    + LineModecomboBox1.Text + linemodend +
                                    dmf2d(dataGridView1[LongitudeColumn, a].Value.ToString()) + "," +
                                    dmf2d(dataGridView1[LatitudeColumn, a].Value.ToString()) + "," + LineHightd + " "
                                    + dmf2d(dataGridView1[LongitudeColumn, a + 1].Value.ToString()) + "," +
                                    dmf2d(dataGridView1[LatitudeColumn, a + 1].Value.ToString()) + "," + LineHightd1 +
                                    lineplaceend;
                            }
                            else if (PTKcheckBox5.Checked)
                            {
                                wa = "这条线大概长约:" + GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, a].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, a].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, a + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, a + 1].Value.ToString()))) + "米" + wa;
                                kmldata =
                                    conplacemarkname + creatpointname(a) + "到" + creatpointname(a + 1) +
                                    condescriptiontxt + wa +
                                    "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                                    + LineModecomboBox1.Text + linemodend +
                                    PTKdmf2d(dataGridView1[LongitudeColumn, a].Value.ToString()) + "," +
                                    PTKdmf2d(dataGridView1[LatitudeColumn, a].Value.ToString()) + "," + LineHightd +
                                    " " + PTKdmf2d(dataGridView1[LongitudeColumn, a + 1].Value.ToString()) + "," +
                                    PTKdmf2d(dataGridView1[LatitudeColumn, a + 1].Value.ToString()) + "," +
                                    LineHightd1 + lineplaceend;

                            }
                            else if (RTKcheckBox5.Checked)
                            {
                                wa = "这条线大概长约:" + GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, a].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, a].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, a + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, a + 1].Value.ToString()))) + "米" + wa;
                                kmldata =
                                   conplacemarkname + creatpointname(a) + "到" + creatpointname(a + 1) +
                                   condescriptiontxt + wa +
                                   "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                                   + LineModecomboBox1.Text + linemodend +
                                   RTKdmf2d(dataGridView1[LongitudeColumn, a].Value.ToString()) + "," +
                                   RTKdmf2d(dataGridView1[LatitudeColumn, a].Value.ToString()) + "," + LineHightd +
                                   " " + RTKdmf2d(dataGridView1[LongitudeColumn, a + 1].Value.ToString()) + "," +
                                   RTKdmf2d(dataGridView1[LatitudeColumn, a + 1].Value.ToString()) + "," +
                                   LineHightd1 + lineplaceend;
                            }
                            else
                            {
                                wa = "这条线大概长约:" + GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, a].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, a].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, a + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, a + 1].Value.ToString())) + "米" + wa;
                                kmldata =
                                    conplacemarkname + creatpointname(a) + "到" + creatpointname(a + 1) +
                                    condescriptiontxt + wa +
                                    "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                                    + LineModecomboBox1.Text + linemodend +
                                    dataGridView1[LongitudeColumn, a].Value.ToString() + "," +
                                    dataGridView1[LatitudeColumn, a].Value.ToString() + "," + LineHightd + " " +
                                    dataGridView1[LongitudeColumn, a + 1].Value.ToString() + "," +
                                    dataGridView1[LatitudeColumn, a + 1].Value.ToString() + "," + LineHightd1 +
                                    lineplaceend;


                            }
                            // kmldata is overwritten per segment and appended here, so only rows
                            // that pass both checks add a placemark.
                            linecolcet += kmldata;

                        }
                    }
                }
            }




            // List mode: one cell per row holds a whole coordinate list, and each non-blank row
            // becomes one placemark.
            if (isinsamexls)
            {
               
                // Runs to RowCount, so the last grid row is read too, unlike the segment pass.
                for (x = LonLatStartRow - 1; x < dataGridView1.RowCount; x++)
                {
                    if (dataGridView1[LonLatColumn, x].Value != null)
                    {
                        if (dataGridView1[LonLatColumn, x].Value.ToString().Trim() != "")
                        {



                            for (y = 0; y < pointdescriptionarray.Count; y++)
                            {
                                wa += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[y])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[y]), x].Value.ToString()) + "</td></tr>";
                            }
                            wa = "<table border=\"1\">" + wa + "</table>";
                            // Each style and height value is resolved per row: a "无" choice takes
                            // the control's value, any other takes the chosen column's cell in row
                            // x.
                            if (NormalLineColorcomboBox13.Text == "无")
                            {
                                NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                            }
                            else { NormalLineColord = dataGridView1[NormalLineColor, x].Value.ToString(); }
                            if (NormalLineScalecomboBox12.Text == "无")
                            { NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString(); }
                            else { NormalLineScaled = dataGridView1[NormalLineScale, x].Value.ToString(); }
                            if (HighlightLineColorcomboBox15.Text == "无") { HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString(); }
                            else { HighlightLineColord = dataGridView1[HighlightLineColor, x].Value.ToString(); }
                            if (HightlightLineScalecomboBox14.Text == "无")
                            { HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString(); }
                            else { HighlightLineScaled = dataGridView1[HighlightLineScale, x].Value.ToString(); }
                            if (comboBoxLineHight.Text == "无") { LineHightd = LineHightNumbericUpdown.Value.ToString(); }
                            else { LineHightd = dataGridView1[LineHight, x].Value.ToString(); }
                            if (comboBox1LineMode.Text == "无") { LineHightModed = LineModecomboBox1.Text; }
                            else { LineHightModed = dataGridView1[LineHightMode, x].Value.ToString(); }
                            #region line属性
                            // 获得每行线属性
                            if (!checkBoxXmlStyle.Checked)
                            {
                                // Without XML style mode, each row gets its own style named
                                // "linestyle" plus the row index, built by cr from the resolved
                                // colours and scales.
                                linestyleurl = "linestyle" + x.ToString();

                                linestyletxt += cr.creatlinearraystyle("linestyle" + x.ToString(), NormalLineColord,
                                                       NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                            }
                            else
                            {
                                // In XML style mode the row's style id comes from a column, and
                                // each style text is appended only if linestyletxt does not
                                // already contain it, so rows sharing identical style text add it
                                // once.
                                linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, x].Value.ToString();
                                if (!linestyletxt.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, x].Value.ToString()))
                                {
                                    linestyletxt += dataGridView1[comboBoxPairStyle.SelectedIndex, x].Value.ToString();
                                }
                                if (!linestyletxt.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, x].Value.ToString()))
                                {
                                    linestyletxt += dataGridView1[comboBoxNormalStyrl.SelectedIndex, x].Value.ToString();
                                }

                                if(!linestyletxt.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, x].Value.ToString()))
                                {
                                    linestyletxt +=  dataGridView1[comboBoxHightligtStyle.SelectedIndex, x].Value.ToString();
                                }
                            }

                            #endregion

                            // Branch order here: no checkbox gives the raw cell; PTK without DMS
                            // uses PTKdmf2d; RTK without DMS uses RTKdmf2d; DMS checked uses
                            // dmf2d, each applied through ConvertCoordinateList.
                            if (!checkBox5DMS.Checked && !PTKcheckBox5.Checked && !RTKcheckBox5.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(x) + condescriptiontxt + wa +
                               desctiptionconid + linestyleurl +conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, x].Value.ToString() + lineplaceend;
                            }
                            else if (!checkBox5DMS.Checked && PTKcheckBox5.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(x) + condescriptiontxt + wa +
                               desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, x].Value.ToString(), PTKdmf2d) + lineplaceend;
                            }
                            else if (!checkBox5DMS.Checked && RTKcheckBox5.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(x) + condescriptiontxt + wa +
                               desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, x].Value.ToString(), RTKdmf2d) + lineplaceend;

                            }

                            else
                            {
                                kmldata = conplacemarkname + creatpointname(x) + condescriptiontxt + wa +
                               desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, x].Value.ToString(), dmf2d) + lineplaceend;
                            }
                            // Rewrites each ",0" in the placemark with the row's height, so
                            // "116.3,39.9,0" with LineHightd "50" becomes "116.3,39.9,50"; it acts
                            // on the whole placemark string, not only the coordinates.
                            kmldata = kmldata.Replace(",0", "," + LineHightd);
                            linecolcet += kmldata;
                            // Clearing wa here keeps this row's table out of the next row's
                            // description.
                            wa = "";
                        }
                    }
                }
            }




            // Row mode: each row holds its own start and end coordinates, and each filled row
            // becomes one two-point line.
            if (isSameRow)
            {
                for (xh = LonLatStartRow - 1; xh < dataGridView1.RowCount; xh++)
                {
                    if (dataGridView1[LongitudeColumn, xh].Value != null)
                    {
                        if (dataGridView1[LongitudeColumn, xh].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, xh].Value.ToString().Trim() != "")
                        {


                            wa = "";
                            for (z = 0; z < pointdescriptionarray.Count; z++)
                            {
                                wa += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[z])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[z]), xh].Value.ToString()) + "</td></tr>";
                            }
                            wa = "<table border=\"1\">" + wa + "</table>";
                            if (NormalLineColorcomboBox13.Text == "无")
                            {
                                NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                            }
                            else { NormalLineColord = dataGridView1[NormalLineColor, xh].Value.ToString(); }
                            if (NormalLineScalecomboBox12.Text == "无")
                            { NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString(); }
                            else { NormalLineScaled = dataGridView1[NormalLineScale, xh].Value.ToString(); }
                            if (HighlightLineColorcomboBox15.Text == "无") { HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString(); }
                            else { HighlightLineColord = dataGridView1[HighlightLineColor, xh].Value.ToString(); }
                            if (HightlightLineScalecomboBox14.Text == "无")
                            { HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString(); }
                            else { HighlightLineScaled = dataGridView1[HighlightLineScale, xh].Value.ToString(); }
                            if (comboBoxLineHight.Text == "无") { LineHightd = LineHightNumbericUpdown.Value.ToString(); }
                            else { LineHightd = dataGridView1[LineHight, xh].Value.ToString(); }
                            if (comboBox1LineMode.Text == "无") { LineHightModed = LineModecomboBox1.Text; }
                            else { LineHightModed = dataGridView1[LineHightMode, xh].Value.ToString(); }
                            // This pass always writes a per-row style named "linestyle" plus the
                            // row index, regardless of checkBoxXmlStyle, and the styleUrl below
                            // points to that same id.
                            linestyletxt += cr.creatlinearraystyle("linestyle"+xh.ToString(), NormalLineColord,
                                                           NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                            // Unlike the list pass, RTK is tested before PTK here, so with both
                            // checked and DMS off this pass uses RTKdmf2d while the list pass uses
                            // PTKdmf2d.
                            if (!checkBox5DMS.Checked && !PTKcheckBox5.Checked && !RTKcheckBox5.Checked)
                            {
                                // Both endpoints use the same height LineHightd;
                                // endLongitudeColumn and endLatitudeColumn give the end point.
                                kmldata = conplacemarkname + creatpointname(xh) + condescriptiontxt + wa +
                                   "</description><styleUrl>#linestyle" + xh.ToString() + conattiduemode + LineHightModed + linemodend +
                                dataGridView1[LongitudeColumn, xh].Value.ToString() + "," +
                                dataGridView1[LatitudeColumn, xh].Value.ToString() + "," + LineHightd + " " +
                                dataGridView1[endLongitudeColumn, xh].Value.ToString() + "," +
                                dataGridView1[endLatitudeColumn, xh].Value.ToString() + "," + LineHightd + lineplaceend;
                            }
                            else if (!checkBox5DMS.Checked && RTKcheckBox5.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(xh) + condescriptiontxt + wa +
                                   "</description><styleUrl>#linestyle" + xh.ToString() + conattiduemode + LineHightModed + linemodend +
                                RTKdmf2d(dataGridView1[LongitudeColumn, xh].Value.ToString()) + "," +
                                 RTKdmf2d(dataGridView1[LatitudeColumn, xh].Value.ToString()) + "," + LineHightd + " " +
                                 RTKdmf2d(dataGridView1[endLongitudeColumn, xh].Value.ToString()) + "," +
                                 RTKdmf2d(dataGridView1[endLatitudeColumn, xh].Value.ToString()) + "," + LineHightd +
                                 lineplaceend;
                            }
                            else if (!checkBox5DMS.Checked && PTKcheckBox5.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(xh) + condescriptiontxt + wa +
                                   "</description><styleUrl>#linestyle" + xh.ToString() + conattiduemode + LineHightModed + linemodend +
                                PTKdmf2d(dataGridView1[LongitudeColumn, xh].Value.ToString()) + "," +
                                PTKdmf2d(dataGridView1[LatitudeColumn, xh].Value.ToString()) + "," + LineHightd + " " +
                                PTKdmf2d(dataGridView1[endLongitudeColumn, xh].Value.ToString()) + "," +
                                PTKdmf2d(dataGridView1[endLatitudeColumn, xh].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            else
                            {
                                kmldata = conplacemarkname + creatpointname(xh) + condescriptiontxt + wa +
                                   "</description><styleUrl>#linestyle" + xh.ToString() + conattiduemode + LineHightModed + linemodend +
                                dmf2d(dataGridView1[LongitudeColumn, xh].Value.ToString()) + "," +
                                dmf2d(dataGridView1[LatitudeColumn, xh].Value.ToString()) + "," + LineHightd + " " +
                                dmf2d(dataGridView1[endLongitudeColumn, xh].Value.ToString()) + "," +
                                dmf2d(dataGridView1[endLatitudeColumn, xh].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            // Reset so the next row's description does not include this row's
                            // table.
                            wa = "";
                            linecolcet += kmldata;
                        }
                    }
                }
            }
            // Runs after all passes and assigns rather than appends, so linestyletxt ends up
            // holding only the "lineshare" style built from the colour buttons and numeric boxes,
            // and any per-row styles from the other passes in this call are dropped.
            if (isSameColumn)
            {
                linestyletxt = cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(),
                                                           NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            }

            // The comparison is case-sensitive, so "roads.KML" gives ".KML", fails the test and is
            // saved as "roads.KML.kml".
            if (System.IO.Path.GetExtension(savepath) != ".kml")
            {
                savepath += ".kml";
                
            }
           
            // The Document name comes from saveFileDialog1.FileName, not from savepath;
            // File.WriteAllText writes UTF-8, matching the header's encoding declaration.
            File.WriteAllText(savepath,
                              kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) +"</name>" + linestyletxt
                              + linecolcet + "</Document></kml>");

          // Rebuilds the same string that was written, so callers get exactly the saved document.
          return  kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt
                              + linecolcet + "</Document></kml>";
        }

        /// <summary>
        /// 是否注册
        /// </summary>
        public bool isreg = false;
        /// <summary>
        /// 线的属性
        /// </summary>
        public int NormalLineColor;
        /// <summary>
        /// Column indices for per-row line colour, scale, height and altitude mode, copied from the
        /// combo boxes on each call.
        /// </summary>
        public int NormalLineScale;
        public int HighlightLineColor;
        public int HighlightLineScale;
        public int LineHight;
        public int LineHightMode;

        /// <summary>
        /// Per-row resolved values, overwritten for each row before its style and placemark are
        /// built.
        /// </summary>
        public string NormalLineColord;
        public string NormalLineScaled;
        public string HighlightLineColord;
        public string HighlightLineScaled;
        public string LineHightd;
        /// <summary>
        /// End-point height in the segment pass only; the other passes use LineHightd for every
        /// point.
        /// </summary>
        public string LineHightd1;
        public string LineHightModed;


        /// <summary>
        /// 线结束记录点的经纬度列
        /// </summary>
        public int endLongitudeColumn;
        /// <summary>
        /// Read only by the isSameRow pass for the end point of each line.
        /// </summary>
        public int endLatitudeColumn;
        /// <summary>
        /// 全部在同一行
        /// </summary>
        private bool isSameRow;
        /// <summary>
        /// Selects the coordinate-list pass; it is not set within createline20151208.
        /// </summary>
        private bool isinsamexls;
        /// <summary>
        /// Hold checked column indices as strings and are cleared and refilled on every conversion.
        /// </summary>
        public ArrayList pointnamearray;
        public ArrayList pointdescriptionarray;
        public ArrayList pointpicturearray;
        /// <summary>
        /// Builds the style XML for a style id from normal and highlight colour and scale strings.
        /// </summary>
        private creatsimplepointarray cr = new creatsimplepointarray();
        /// <summary>
        /// Set to true at the start of every conversion.
        /// </summary>
        private bool sameicon;

        /// <summary>
        /// Selects the consecutive-row segment pass and the shared "lineshare" style.
        /// </summary>
        private bool isSameColumn;
        #endregion
    }
}
