/*
 * Builds KML LineString placemarks and their line styles from the rows of dataGridView1, and
 * returns them as one string with the styles first and the placemarks after. Each call first
 * copies the form's combo boxes, check lists and text boxes into fields. It then runs up to three
 * independent row layouts: consecutive rows joined into two-point segments (isSameColumn), a whole
 * coordinate list held in one cell (isinsamexls), or start and end points held on one row
 * (isSameRow). Every placemark is built by joining the string constants with the row's values. A
 * per-row value comes from a chosen grid column, or from a form control when its combo shows
 * "未选定". linecolcet and linestyletxt are cleared at the start of a call and collect output across
 * rows.
 */
using System;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Placemark pieces are joined in this order: conplacemarkname, name, condescriptiontxt,
        /// description, desctiptionconid, style id, conattiduemode, altitude mode, linemodend,
        /// coordinates, lineplaceend. For row 5 this gives
        /// "&lt;Placemark&gt;&lt;name&gt;…&lt;/name&gt;&lt;description&gt;…&lt;/description&gt;&lt;styleUrl&gt;#linestyle5&lt;/styleUrl&gt;&lt;LineString&gt;…&lt;altitudeMode&gt;…&lt;/altitudeMode&gt;&lt;coordinates&gt;…&lt;/coordinates&gt;&lt;/LineString&gt;&lt;/Placemark&gt;".
        /// </summary>
        public const string conplacemarkname = "<Placemark><name>";
        public const string condescriptiontxt = "</name><description>";
        /// <summary>
        /// Added to descriptions when isreg is false; the single-cell coordinate branch puts it at
        /// the start of every row's description.
        /// </summary>
        public const string advertisement = "软件作者：示例软件工作室，官方网站：http://www.mapsoft.example/  示例地理信息系统,QQ群：示例软件1（群号：100000001）（群号：100000002）（群号：100000003）";
        /// <summary>
        /// Ends with "#", so a style id written after it, such as "linestyle5", must not carry its
        /// own "#".
        /// </summary>
        public const string desctiptionconid = "</description><styleUrl>#";
        /// <summary>
        /// Turns tessellation on for every line; the altitude mode text is inserted right after
        /// this piece.
        /// </summary>
        public const string conattiduemode = "</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>";
        public const string linemodend = "</altitudeMode><coordinates>";
        public const string lineplaceend = "</coordinates></LineString></Placemark>";
        /// <summary>
        /// Parsed from textBox1 at the start of each call.
        /// </summary>
        public int TablehasLonStart = 2;
        /// <summary>
        /// Set to textBox6's number minus one, and each loop starts one lower again. An entry of 3
        /// gives 2 here and a first grid row index of 1.
        /// </summary>
        public int LonLatStartRow = 2;
        /// <summary>
        /// These hold combo SelectedIndex values, which are -1 when nothing is selected. They are
        /// used directly as dataGridView1 column indexes.
        /// </summary>
        public int LongitudeColumn = 0;
        public int LatitudeColumn = 0;
        public int LonLatColumn = 0;
        /// <summary>
        /// Column indexes for per-row icon and label settings, refreshed on every call.
        /// </summary>
        public int NormalIconColor = 0;
        public int NormalIconScal = 0;
        public int NormalIconHref = 0;
        public int HighlightIconColor = 0;
        public int HighlightIconScale = 0;
        public int HighlightIconHref = 0;
        public int NormalLabelScal = 0;
        public int NormalLabelColor = 0;
        public int HighlightLabelScale = 0;
        public int HighlightLabelColor = 0;
        /// <summary>
        /// Column indexes for per-row line colour and width. They are read only when the matching
        /// combo does not show "未选定".
        /// </summary>
        public int NormalLineColor = 0;
        public int NormalLineScale = 0;
        public int HighlightLineColor = 0;
        public int HighlightLineScale = 0;
        /// <summary>
        /// LineHight is the column holding heights and LineHightMode the column holding altitude
        /// modes. Each is used only when its combo has a column chosen.
        /// </summary>
        public int LineHight = 0;
        public int LineHightMode = 0;
        /// <summary>
        /// Inside createlinesegment20151025noxmlheader a local of the same name hides this field,
        /// so that method writes only to the local.
        /// </summary>
        private string description = "";
        /// <summary>
        /// Holds the placemark built for the current row until it is appended to linecolcet.
        /// </summary>
        private string kmldata = "";
        /// <summary>
        /// Collects every placemark of one call and is cleared at the start of that call.
        /// </summary>
        public string linecolcet = "";
        /// <summary>
        /// Collects style definitions. In the isSameColumn case it is replaced at the end by one
        /// shared style.
        /// </summary>
        public string linestyletxt = "";
        /// <summary>
        /// Style id for the current row in the single-cell branch, written right after
        /// desctiptionconid.
        /// </summary>
        public string linestyleurl = "";



        /// <summary>
        /// isreg decides whether the advertisement text is added. cantuse makes the method show a
        /// message and skip all rebuilding.
        /// </summary>
        public bool isreg = false;
        public bool cantuse = false;
        /// <summary>
        /// isSameRow and isinsamexls, like isSameColumn, are not assigned in this method and choose
        /// which layouts run. The checks are independent, so more than one layout can add to the
        /// same output.
        /// </summary>
        private bool isSameRow = false;
        private bool isinsamexls = false;
        #region 控件

        #endregion 控件



        /// <summary>
        /// These pick the coordinate converter: rB_dmsStyle uses dmf2d, rb_dfmne uses PTKdmf2d and
        /// rbDMSLikeDStyle uses RTKdmf2d. With none checked the cell text is used unchanged, and
        /// within each branch the first checked button in its test order wins.
        /// </summary>
        private System.Windows.Forms.RadioButton rb_dfmne;
        private System.Windows.Forms.RadioButton rbDMSLikeDStyle;
        private System.Windows.Forms.RadioButton rB_dmsStyle;

        /// <summary>
        /// Returns linestyletxt followed by linecolcet, with no XML declaration or kml root
        /// element. When cantuse is true nothing is cleared, so the text from the previous call is
        /// returned again.
        /// </summary>
        public string createlinesegment20151025noxmlheader()
        {

            if (cantuse)
            {
                // Only this message is shown; the fields keep their previous values.
                MessageBox.Show("限止使用此功能,注册后才能使用");

            }
            else
            {
                //20101019加入此程序功能时,同时解决经纬度列数不连续问题;
                button4.Enabled = false;
                // Convert.ToInt32 throws FormatException on non-integer text in textBox1 or
                // textBox6, which stops the call before any output is rebuilt. button4, disabled
                // just above, is not re-enabled anywhere in this method.
                TablehasLonStart = Convert.ToInt32(textBox1.Text);
                LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
                LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
                LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
                // The end columns are read only by the isSameRow branch, as the second point of
                // each row.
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
                NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
                NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
                HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
                HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;

                // LineHight and LineHightMode are used only when their combos do not show "未选定".
                // Otherwise LineHightNumbericUpdown and LineModecomboBox1 supply the values.
                LineHight = comboBoxLineHight.SelectedIndex;
                LonLatColumn = comboBox1LonLatarray.SelectedIndex;
                LineHightMode = comboBox1LineMode.SelectedIndex;


                // Clearing the lists and output strings here makes each call start fresh instead
                // of adding to the previous result.
                pointnamearray.Clear();
                pointdescriptionarray.Clear();
                pointpicturearray.Clear();
                kmldata = "";
                linecolcet = "";
                linestyletxt = "";
                sameicon = true;
                // The index of each checked item is stored as a string and later parsed back with
                // Convert.ToInt32 as a grid column index, so item i in a check list means grid
                // column i.
                for (int i = 0; i < IconNameColumns.Items.Count; i++)
                {
                    if (IconNameColumns.GetItemChecked(i) == true)
                    {
                        pointnamearray.Add(i.ToString());
                    }
                }
                // Of the three lists, only pointdescriptionarray is read in this method; it
                // decides which columns appear in each description.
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
                // This local hides the description field for the rest of the method.
                string description = "";
                if (isreg == false)
                {
                    description = description + advertisement;
                }
                // In this layout consecutive rows are vertices. Each qualifying pair of rows i and
                // i + 1 becomes one two-point placemark whose name joins both row names.
                if (isSameColumn == true)
                {
                    // The bound RowCount - 2 keeps i + 1 at most RowCount - 2, so the last grid
                    // row is never read. With 10 rows, i runs up to 7 and reads row 8 at most.
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                    {
                        // A segment is written only when rows i and i + 1 both have non-empty
                        // longitude and latitude cells.
                        if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LongitudeColumn, (i + 1)].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                        {
                            description = "";
                            // Each selected column adds "<hr>Header:Value</hr>", with both parts
                            // escaped by SecurityElement.Escape. Header "Note" with value "A&B"
                            // gives "<hr>Note:A&amp;B</hr>".
                            for (int r = 0; r < pointdescriptionarray.Count; r++)
                            {
                                description = description + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[r])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[r]), i].Value.ToString()) + "</hr>";
                            }

                            // With "未选定", both ends take the numeric control's height, so 30
                            // writes ",30" after each point. Otherwise the start height comes from
                            // row i and the end height from row i + 1.
                            if (comboBoxLineHight.Text == "未选定")
                            {
                                LineHightd = LineHightNumbericUpdown.Value.ToString();
                                LineHightd1 = LineHightd;
                            }
                            else
                            {
                                LineHightd = dataGridView1[LineHight, i].Value.ToString();
                                LineHightd1 = dataGridView1[LineHight, (i + 1)].Value.ToString();
                            }
                            // The four branches differ only in how cell text becomes numbers.
                            // GetDistance receives latitude before longitude for each point, while
                            // the coordinates are written longitude,latitude,height as KML
                            // expects.
                            if (rB_dmsStyle.Checked)
                            {
                                //此方法起一辅导作用，可以取得相邻两点的近似长度值。
                                string leftnote1 = "这条线大概长约:";
                                double linelenght = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, (i + 1)].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, (i + 1)].Value.ToString())));
                                // The length goes in front of the column entries: 1234.5 gives
                                // "这条线大概长约:1234.5米<hr>…".
                                description = leftnote1 + linelenght.ToString() + "米" + description;
                                // Every segment placemark points at "#lineshare", which is defined
                                // only after all the loops finish.
                                kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[LongitudeColumn, (i + 1)].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, (i + 1)].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                            }
                            else if (rb_dfmne.Checked)
                            {
                                string leftnote1 = "这条线大概长约:";
                                double linelenght = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, (i + 1)].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, (i + 1)].Value.ToString())));
                                description = leftnote1 + linelenght.ToString() + "米" + description;
                                kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[LongitudeColumn, (i + 1)].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, (i + 1)].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                            }
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                string leftnote1 = "这条线大概长约:";
                                double linelenght = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, (i + 1)].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, (i + 1)].Value.ToString())));
                                description = leftnote1 + linelenght.ToString() + "米" + description;
                                kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[LongitudeColumn, (i + 1)].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, (i + 1)].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                            }
                            else
                            {
                                string leftnote1 = "这条线大概长约:";
                                double linelenght = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, (i + 1)].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, (i + 1)].Value.ToString()));
                                description = leftnote1 + linelenght.ToString() + "米" + description;
                                kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + " " + dataGridView1[LongitudeColumn, (i + 1)].Value.ToString() + "," + dataGridView1[LatitudeColumn, (i + 1)].Value.ToString() + "," + LineHightd1 + lineplaceend;
                            }
                            // Placemarks are appended in row order, so the output follows the grid
                            // from top to bottom.
                            linecolcet = linecolcet + kmldata;
                        }
                    }
                }
                // In this layout one cell of LonLatColumn holds a whole coordinate list. Each row
                // gives one placemark with its own style and height.
                if (isinsamexls == true)
                {
                    // Unlike the segment loop, this loop runs to the last row.
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                    {
                        if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                        {
                            // Each row's description starts again from either an empty string or
                            // the advertisement.
                            description = isreg ? "" : advertisement;
                            for (int r = 0; r < pointdescriptionarray.Count; r++)
                            {
                                description = description + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[r])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[r]), i].Value.ToString()) + "</hr>";
                            }

                            //线的属性
                            if (NormalLineColorcomboBox13.Text == "未选定")
                            {
                                // Each line setting comes from the form's colour button or numeric
                                // control when its combo shows "未选定", otherwise from row i. Rows
                                // can therefore differ in colour and width.
                                NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                            }
                            else
                            {
                                NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();
                            }
                            if (NormalLineScalecomboBox12.Text == "未选定")
                            {
                                NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                            }

                            if (HighlightLineColorcomboBox15.Text == "未选定")
                            {
                                HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                            }
                            else
                            {
                                HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                            }

                            if (HightlightLineScalecomboBox14.Text == "未选定")
                            {
                                HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                            }
                            else
                            {
                                HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                            }

                            if (comboBoxLineHight.Text == "未选定")
                            {
                                // LineHightd is later written in place of each point's zero height
                                // in this row's coordinate list.
                                LineHightd = LineHightNumbericUpdown.Value.ToString();
                            }
                            else
                            {
                                LineHightd = dataGridView1[LineHight, i].Value.ToString();
                            }
                            if (comboBox1LineMode.Text == "未选定")
                            {
                                // The altitude mode is LineModecomboBox1's text unless a mode
                                // column is chosen, in which case row i supplies it.
                                LineHightModed = LineModecomboBox1.Text;
                            }
                            else
                            {
                                LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                            }
                            if (checkBoxXmlStyle.Checked == false)
                            {
                                // Without XML styles each row gets its own style built from the
                                // values above, so row 5 is referenced as "#linestyle5".
                                linestyleurl = "linestyle" + i.ToString();
                                linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                            }
                            else
                            {
                                // With XML styles the id is read from a column, and the three
                                // style-text columns are appended only when linestyletxt does not
                                // already contain them. Rows sharing identical style text
                                // therefore add it once.
                                linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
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


                            // With no converter the cell text is written as is. Otherwise the text
                            // and a converter method are passed to ConvertCoordinateList.
                            if (!rB_dmsStyle.Checked && !rb_dfmne.Checked && !rbDMSLikeDStyle.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, i].Value.ToString() + lineplaceend;
                            }
                            else if (rb_dfmne.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), PTKdmf2d) + lineplaceend;
                            }
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), RTKdmf2d) + lineplaceend;
                            }
                            else
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), dmf2d) + lineplaceend;
                            }
                            // The ",0" ending each point in the coordinate text becomes "," plus
                            // the height, so "116.1,39.9,0" with height 50 gives "116.1,39.9,50".
                            // The name and the description stay as they are.
                            int coordstart = kmldata.LastIndexOf(linemodend) + linemodend.Length;
                            // The substring from coordstart also contains lineplaceend, so
                            // ZeroHeightsTo receives the closing tags along with the coordinates.
                            kmldata = kmldata.Substring(0, coordstart) + ZeroHeightsTo(kmldata.Substring(coordstart), LineHightd);
                            linecolcet = linecolcet + kmldata;
                        }
                    }
                }
                // In this layout one row holds both ends: LongitudeColumn and LatitudeColumn give
                // the start point, endLongitudeColumn and endLatitudeColumn the end point.
                if (isSameRow == true)
                {
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                    {
                        // Rows whose start longitude or latitude text is blank are skipped.
                        if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            description = "";
                            for (int r = 0; r < pointdescriptionarray.Count; r++)
                            {
                                description = description + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[r])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[r]), i].Value.ToString()) + "</hr>";
                            }

                            if (NormalLineColorcomboBox13.Text == "未选定")
                            {
                                NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                            }
                            else
                            {
                                NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();
                            }
                            if (NormalLineScalecomboBox12.Text == "未选定")
                            {
                                NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                            }

                            if (HighlightLineColorcomboBox15.Text == "未选定")
                            {
                                HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                            }
                            else
                            {
                                HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                            }

                            if (HightlightLineScalecomboBox14.Text == "未选定")
                            {
                                HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                            }
                            else
                            {
                                HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                            }

                            if (comboBoxLineHight.Text == "未选定")
                            {
                                LineHightd = LineHightNumbericUpdown.Value.ToString();
                            }
                            else
                            {
                                LineHightd = dataGridView1[LineHight, i].Value.ToString();
                            }
                            if (comboBox1LineMode.Text == "未选定")
                            {
                                LineHightModed = LineModecomboBox1.Text;
                            }
                            else
                            {
                                LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                            }
                            // This branch always builds a per-row style "linestyle" + i;
                            // checkBoxXmlStyle is not read here.
                            linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                            if (!rB_dmsStyle.Checked && !rbDMSLikeDStyle.Checked && !rb_dfmne.Checked)
                            {
                                // Both ends use LineHightd, because each placemark comes from a
                                // single row.
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + " " + dataGridView1[endLongitudeColumn, i].Value.ToString() + "," + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + LineHightd + lineplaceend;
                            }
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            else if (rb_dfmne.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            else
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            description = "";
                            linecolcet = linecolcet + kmldata;
                        }
                    }
                }
                // This runs after all loops and assigns rather than appends. Any styles added by
                // the other branches in the same call are replaced by the single "lineshare" style
                // that the segment placemarks reference.
                if (isSameColumn == true)
                {
                    linestyletxt = cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
                }
            }

            // Styles come before placemarks, so every styleUrl in the placemarks points to a
            // definition that appears earlier in the returned text.
            return linestyletxt + linecolcet;

        }
    }
}
