/*
 * Builds KML line Placemarks and their line styles from the rows of dataGridView1, using column
 * choices and fixed values read from the form's controls. The method first copies the control
 * selections into fields and collects the checked description columns. It then runs up to three
 * independent modes, chosen by the isSameColumn, isinsamexls and isSameRow flags: consecutive rows
 * joined in pairs, one coordinate-list cell per row, or start and end columns on one row. Each
 * mode appends Placemark text to linecolcet and style text to linestyletxt, and the method returns
 * the styles followed by the placemarks. Coordinates pass through dmf2d, PTKdmf2d or RTKdmf2d when
 * the matching checkbox is set.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using EXCEL转KML高级模式通用版本.Properties;
using Excel = Microsoft.Office.Interop.Excel;
//引用Excel操作类
using Microsoft.Win32;
namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        #region kml模版
        //底图模版
        public const string conplacemarkname = "<Placemark><name>";
        /// <summary>
        /// The template constants are joined in this order around the variable parts:
        /// conplacemarkname, name, condescriptiontxt, description, desctiptionconid, style id,
        /// conattiduemode, altitude mode, linemodend, coordinates, lineplaceend. The isSameColumn
        /// branch writes the text of desctiptionconid and conattiduemode inline, and the isSameRow
        /// branch writes the text of desctiptionconid inline.
        /// </summary>
        public const string condescriptiontxt = "</name><description>";
        /// <summary>
        /// Placed at the front of each isinsamexls row description when isreg is false. It is also
        /// the starting description before the mode loops, but the isSameColumn and isSameRow loops
        /// reset the description to empty for each line.
        /// </summary>
        public const string advertisement = "软件作者：示例软件工作室，官方网站：http://www.gis-studio.example/  示例地理信息系统,QQ群：示例软件1（群号：100000001）（群号：100000002）（群号：100000003）";
        public const string desctiptionconid = "</description><styleUrl>#";
        /// <summary>
        /// tessellate is fixed at 1, and the altitude mode text follows directly, so whatever
        /// string is supplied becomes the altitudeMode content unchanged.
        /// </summary>
        public const string conattiduemode = "</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>";
        public const string linemodend = "</altitudeMode><coordinates>";
        /// <summary>
        /// Closes both the LineString and the Placemark, so every placemark built here holds
        /// exactly one LineString.
        /// </summary>
        public const string lineplaceend = "</coordinates></LineString></Placemark>";
        #endregion
        #region 设置EXCEL的高级模式的KML文件格式的组合设置
        /// <summary>
        /// These integers hold the SelectedIndex of the combo boxes with matching names. For the
        /// line fields they are used as grid column indexes whenever the combo's text is not "无".
        /// SelectedIndex is -1 when nothing is selected.
        /// </summary>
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
        /// <summary>
        /// Accumulates every Placemark produced by the three modes, in mode order: isSameColumn,
        /// then isinsamexls, then isSameRow.
        /// </summary>
        public string linecolcet;
        /// <summary>
        /// Accumulates style definitions. The method returns this text in front of linecolcet, so
        /// every style comes before the placemarks that refer to it.
        /// </summary>
        public string linestyletxt;
        /// <summary>
        /// Style id written into the styleUrl of the current isinsamexls row. It is either
        /// linestyle plus the row index, or the tag cell's text when checkBoxXmlStyle is checked.
        /// </summary>
        public string linestyleurl;
        public int NormalLineColor;
        public int NormalLineScale;
        public int HighlightLineColor;
        public int HighlightLineScale;
        public int LineHight;
        public int LineHightMode;
        /// <summary>
        /// The d-suffixed strings hold the values resolved for the current row, taken either from a
        /// fixed control or from the row's cell. They are overwritten on each row before that row's
        /// style and placemark are built.
        /// </summary>
        public string NormalLineColord;
        public string NormalLineScaled;
        public string HighlightLineColord;
        public string HighlightLineScaled;
        /// <summary>
        /// LineHightd is the start-point height. LineHightd1 is the end-point height and is set
        /// only by the isSameColumn mode, where the end point comes from the next row. The
        /// isSameRow mode uses LineHightd for both ends, and isinsamexls uses it to replace zero
        /// heights.
        /// </summary>
        public string LineHightd;
        public string LineHightd1;
        public string LineHightModed;
        /// <summary>
        /// Grid column indexes of the end point for the isSameRow mode, taken from the second
        /// longitude and latitude combo boxes.
        /// </summary>
        public int endLongitudeColumn;
        public int endLatitudeColumn;
        #endregion
        #region 是否是注册版还是未注册版的设置
        /// <summary>
        /// 是否是注册版还是未注册版的设置
        /// </summary>
        public bool isreg;
        /// <summary>
        /// When set, the method only shows a message and returns linestyletxt and linecolcet
        /// unchanged, so they may still hold the output of an earlier run.
        /// </summary>
        public bool cantuse;//是否可以使用此程序的变量
        #endregion
        #region 程序全局变量设置

        /// <summary>
        /// 每个点的介绍列下显示出来的字符
        /// </summary>
        private string description;
        /// <summary>
        /// Holds the Placemark text for the current segment or row until it is appended to
        /// linecolcet.
        /// </summary>
        private string kmldata;
        /// <summary>
        /// Mode flags: isSameRow joins the start and end columns of one row, and isinsamexls reads
        /// a coordinate list from one cell per row. They are tested independently of each other and
        /// of isSameColumn, so setting more than one produces the combined output.
        /// </summary>
        private bool isSameRow = false;//确定是否同一行
        private bool isinsamexls = false;//是否是同一张表
        /// <summary>
        /// Filled with the indexes, as strings, of the checked items in IconNameColumns. The list
        /// is cleared at the start of every run, so selections do not pile up between calls.
        /// </summary>
        public ArrayList pointnamearray = new ArrayList();
        /// <summary>
        /// Indexes, as strings, of the checked description columns. Each is turned back into an int
        /// to pick the header and the cell that make one &lt;hr&gt; entry of the description.
        /// </summary>
        public ArrayList pointdescriptionarray = new ArrayList();
        public ArrayList pointpicturearray = new ArrayList();
        private 读取EXCEL.creatsimplepointarray cr;
        private bool sameicon;
        #endregion
        #region 同一列的只有经度列的情况下的kml生成
        /// <summary>
        /// When true, each qualifying row is joined to the next row as a two-point line, and every
        /// such line refers to the shared lineshare style.
        /// </summary>
        private bool isSameColumn = false;
        #endregion
        /// <summary>
        /// Data source for every mode. Cells are indexed as [column, row], so columns come from
        /// combo-box indexes and rows come from the loop counters.
        /// </summary>
        public System.Windows.Forms.DataGridView dataGridView1;
        
        #region 标准模式下的线段创建模式
        public System.Windows.Forms.Button button4;
        public System.Windows.Forms.ComboBox NormalIconHrefcomboBox5;
        public System.Windows.Forms.ComboBox NormalIconScalcomboBox6;
        public System.Windows.Forms.ComboBox NormalIconColorcomboBox7;
        public System.Windows.Forms.ComboBox NormalLabelScalcomboBox3;
        public System.Windows.Forms.ComboBox NormalLabelColorcomboBox1;
        public System.Windows.Forms.ComboBox HighlightIconHrefcomboBox4;
        public System.Windows.Forms.ComboBox HighlightIconScalecomboBox8;
        public System.Windows.Forms.ComboBox HighlightIconColorcomboBox9;
        public System.Windows.Forms.ComboBox HighlightLabelScalecomboBox10;
        public System.Windows.Forms.ComboBox HighlightLabelColorcomboBox11;
        public System.Windows.Forms.ComboBox HightlightLineScalecomboBox14;
        public System.Windows.Forms.ComboBox HighlightLineColorcomboBox15;
        public System.Windows.Forms.ComboBox NormalLineScalecomboBox12;
        public System.Windows.Forms.ComboBox NormalLineColorcomboBox13;
        /// <summary>
        /// Its Text is written straight into altitudeMode for isSameColumn lines, and for the other
        /// modes when comboBox1LineMode reads "无".
        /// </summary>
        public System.Windows.Forms.ComboBox LineModecomboBox1;
        /// <summary>
        /// Fixed height used whenever comboBoxLineHight reads "无".
        /// </summary>
        public System.Windows.Forms.NumericUpDown LineHightNumbericUpdown;
        /// <summary>
        ///线的高亮设置bitton对应的比例控制组件NumericUpDown
        /// </summary>
        public System.Windows.Forms.NumericUpDown HighlighLineScalnumericUpDown8;
        /// <summary>
        /// Its BackColor, through ToHexColor, supplies the highlight line color when
        /// HighlightLineColorcomboBox15 reads "无", and it always supplies that color for the
        /// lineshare style.
        /// </summary>
        public System.Windows.Forms.Button HighLightLineColorbutton9;
        /// <summary>
        /// Fixed width for the normal line style when NormalLineScalecomboBox12 reads "无", and
        /// always for the shared lineshare style.
        /// </summary>
        public System.Windows.Forms.NumericUpDown NormalLineScalnumericUpDown6;
        /// <summary>
        /// Its BackColor, through ToHexColor, is the fixed normal line color in the same two cases.
        /// </summary>
        public System.Windows.Forms.Button NormalLineColorButton8;
        public System.Windows.Forms.CheckedListBox IconInnerImageColumns;
        public System.Windows.Forms.CheckedListBox IconInnerTextColumns;
        public System.Windows.Forms.CheckedListBox IconNameColumns;
        public System.Windows.Forms.TextBox textBox6;
        /// <summary>
        /// Parsed with Convert.ToInt32, so text that is not a whole number throws before any output
        /// is built.
        /// </summary>
        public System.Windows.Forms.TextBox textBox1;
        public System.Windows.Forms.ComboBox LatitudeColumncomboBox1;
        public System.Windows.Forms.ComboBox LongitudeColumncomboBox1;
        public System.Windows.Forms.ComboBox LatitudeColumncomboBox2;
        public System.Windows.Forms.ComboBox LongitudeColumncomboBox2;
        public System.Windows.Forms.ComboBox comboBox1LonLatarray;
        public System.Windows.Forms.ComboBox comboBoxLineHight;
        public System.Windows.Forms.ComboBox comboBox1LineMode;
        /// <summary>
        /// The DMS, PTK and RTK boxes select dmf2d, PTKdmf2d or RTKdmf2d. The modes test them in
        /// different orders: isSameColumn tests DMS, PTK, RTK; isinsamexls tests none, PTK, RTK,
        /// then falls back to DMS; isSameRow tests none, RTK, PTK, then falls back to DMS. With
        /// more than one box checked, the converter chosen therefore depends on the mode.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBox5DMS;
        public System.Windows.Forms.CheckBox PTKcheckBox5;
        public System.Windows.Forms.CheckBox RTKcheckBox5;
        /// <summary>
        /// Read only by isinsamexls when checkBoxXmlStyle is checked. comboBoxPairStyletag picks
        /// the column whose cell is the style id, and the other three pick columns whose cells hold
        /// style XML to include.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxPairStyletag;
        public System.Windows.Forms.ComboBox comboBoxNormalStyrl;
        public System.Windows.Forms.ComboBox comboBoxHightligtStyle;
        public System.Windows.Forms.ComboBox comboBoxPairStyle;
        public System.Windows.Forms.CheckBox checkBoxXmlStyle;
        /// <summary>
        /// LonLatColumn is the column whose cell holds a whole coordinate list in the isinsamexls
        /// mode.
        /// </summary>
        public int TablehasLonStart; public int LonLatStartRow; public int LongitudeColumn; public int LatitudeColumn; public int LonLatColumn;
        #region 标准模式下的线生成方法
        /// <summary>
        /// 标准模式下的线生成方法
        /// </summary>
        public string createlinesegment20151025noxmlheader()
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
            }
            else
            {
                // Disabled for the run, and this method does not re-enable it.
                button4.Enabled = false;
                this.TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
                // Stored as one less than the entered number, and the loops subtract one more. For
                // example, an entry of 2 gives LonLatStartRow 1 and a first grid row index of 0.
                this.LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
                // Each SelectedIndex becomes a grid column index. A combo with no selection yields
                // -1, which throws once it is used to index the grid.
                this.LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
                this.LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
                this.endLongitudeColumn = this.LongitudeColumncomboBox2.SelectedIndex;
                this.endLatitudeColumn = this.LatitudeColumncomboBox2.SelectedIndex;
                this.NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
                this.NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
                this.NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
                this.HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
                this.HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
                this.HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
                this.NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
                this.NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
                this.HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
                this.HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
                this.NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
                this.NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
                this.HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
                this.HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
                this.LineHight = this.comboBoxLineHight.SelectedIndex;
                this.LonLatColumn = this.comboBox1LonLatarray.SelectedIndex;
                this.LineHightMode = this.comboBox1LineMode.SelectedIndex;

                // Clearing the lists and accumulators makes each call produce output for this run
                // only. Without it, a second run would repeat the earlier placemarks and styles.
                this.pointnamearray.Clear();
                this.pointdescriptionarray.Clear();
                this.pointpicturearray.Clear();
                this.kmldata = "";
                this.linecolcet = "";
                this.linestyletxt = "";
                this.sameicon = true;
                // The item index is later used directly as a grid column index, so the order of
                // the list items must match the order of the grid columns.
                for (int sei = 0; sei < this.IconNameColumns.Items.Count; sei++)
                {
                    if (this.IconNameColumns.GetItemChecked(sei))
                    {
                        this.pointnamearray.Add(sei.ToString());
                    }
                }
                for (int sei = 0; sei < this.IconInnerTextColumns.Items.Count; sei++)
                {
                    if (this.IconInnerTextColumns.GetItemChecked(sei))
                    {
                        this.pointdescriptionarray.Add(sei.ToString());
                    }
                }
                for (int sei = 0; sei < this.IconInnerImageColumns.Items.Count; sei++)
                {
                    if (this.IconInnerImageColumns.GetItemChecked(sei))
                    {
                        this.pointpicturearray.Add(sei.ToString());
                    }
                }
                string descriptioin = "";
                if (isreg==false)
                {
                    descriptioin += advertisement;
                }
                // Every qualifying row l is joined to row l + 1, so n consecutive filled rows give
                // n - 1 segments.
                if (isSameColumn)
                {
                    // l + 1 reaches at most RowCount - 2, so the grid's last row is never read.
                    // With RowCount 10 and LonLatStartRow 2, l runs from 1 to 7, and the last
                    // segment joins rows 7 and 8.
                    for (int l = LonLatStartRow - 1; l < dataGridView1.RowCount - 2; l++)
                    {
                        // A segment is skipped when the start longitude is null or the next row's
                        // longitude or latitude is null or blank. A row of null cells therefore
                        // breaks the chain of segments on both of its sides.
                        if (dataGridView1[LongitudeColumn, l].Value != null && dataGridView1[LongitudeColumn, l + 1].Value != null && dataGridView1[LatitudeColumn, l + 1].Value != null && dataGridView1[LongitudeColumn, l + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, l + 1].Value.ToString().Trim() != "")
                        {
                            // Reset for each segment so the description holds only this row's
                            // fields; the length text is put in front afterwards.
                            descriptioin = "";
                            for (int y = 0; y < this.pointdescriptionarray.Count; y++)
                            {
                                // Header and cell text are escaped with SecurityElement.Escape so
                                // that characters such as < or & do not break the KML, and each
                                // entry is wrapped as <hr>header:value</hr>.
                                descriptioin += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[y])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[y]), l].Value.ToString()) + "</hr>";
                            }
                            // "无" means both ends use the fixed height. Otherwise each end takes
                            // its own row's height cell, so a segment can slope between rows.
                            if (comboBoxLineHight.Text == "无") {
                                this.LineHightd = this.LineHightNumbericUpdown.Value.ToString();//高度
                                LineHightd1 = LineHightd;
                            }
                            else {
                                this.LineHightd = dataGridView1[LineHight, l].Value.ToString();//高度
                                LineHightd1 = dataGridView1[LineHight, l + 1].Value.ToString();
                            }
                            
                            // The same converter is used for the length and for the written
                            // coordinates, so the stated length matches the drawn line.
                            if (checkBox5DMS.Checked)
                            {
                                string fixcircle = "这条线大概长约:";
                                // GetDistance takes latitude before longitude for each point,
                                // which is the reverse of the KML coordinate order written below.
                                Double length = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, l].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, l].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, l + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, l + 1].Value.ToString())));
                                // The length is joined with its default double formatting. For
                                // example, 1523.7 gives the prefix text, then 1523.7米, then the
                                // <hr> entries.
                                descriptioin = fixcircle + length + "米" + descriptioin;//长度前缀描述的补充
                                // The name joins the two rows' point names with 到. The coordinates
                                // are written as lon,lat,height for row l and then row l + 1,
                                // separated by one space.
                                kmldata = conplacemarkname+this.creatpointname(l) + "到" + this.creatpointname(l + 1) + condescriptiontxt + descriptioin + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + dmf2d(dataGridView1[LongitudeColumn, l].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, l].Value.ToString()) + "," + this.LineHightd + " " + dmf2d(dataGridView1[LongitudeColumn, l + 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, l + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                            }
                            else if (PTKcheckBox5.Checked)
                            {
                                string fixcircle = "这条线大概长约:";
                                Double length = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, l].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, l].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, l + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, l + 1].Value.ToString())));
                                descriptioin = fixcircle + length + "米" + descriptioin;//长度前缀描述的补充
                                kmldata = conplacemarkname + this.creatpointname(l) + "到" + this.creatpointname(l + 1) + condescriptiontxt + descriptioin + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, l].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, l].Value.ToString()) + "," + this.LineHightd + " " + PTKdmf2d(dataGridView1[LongitudeColumn, l + 1].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, l + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                            }
                            else if (RTKcheckBox5.Checked)
                            {
                                string fixcircle = "这条线大概长约:";
                                Double length = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, l].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, l].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, l + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, l + 1].Value.ToString())));
                                descriptioin = fixcircle + length + "米" + descriptioin;//长度前缀描述的补充
                                kmldata = conplacemarkname + this.creatpointname(l) + "到" + this.creatpointname(l + 1) + condescriptiontxt + descriptioin + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, l].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, l].Value.ToString()) + "," + this.LineHightd + " " + RTKdmf2d(dataGridView1[LongitudeColumn, l + 1].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, l + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                            }
                            else
                            {
                                string fixcircle = "这条线大概长约:";
                                Double length = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, l].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, l].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, l + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, l + 1].Value.ToString()));
                                descriptioin = fixcircle + length + "米" + descriptioin;//长度前缀描述的补充
                                kmldata = conplacemarkname + this.creatpointname(l) + "到" + this.creatpointname(l + 1) + condescriptiontxt + descriptioin + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, l].Value.ToString() + "," + dataGridView1[LatitudeColumn, l].Value.ToString() + "," + this.LineHightd + " " + dataGridView1[LongitudeColumn, l + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, l + 1].Value.ToString() + "," + LineHightd1 + lineplaceend;
                            }
                            linecolcet = linecolcet + kmldata;
                        }
                    }
                }
                // One cell per row holds a whole coordinate string, and each row becomes one
                // placemark with its own style.
                if (isinsamexls)
                {
                    // Unlike the consecutive-row loop, this one runs to the last grid row and
                    // relies on the null-or-blank check to skip empty rows.
                    for (int k = LonLatStartRow - 1; k < dataGridView1.RowCount; k++)
                    {
                        if (dataGridView1[LonLatColumn, k].Value != null && dataGridView1[LonLatColumn, k].Value.ToString().Trim() != "")
                        {
                            // Here the description keeps the advertisement prefix for unregistered
                            // use, unlike the other two modes.
                            descriptioin = isreg == false ? advertisement : "";
                            for (int y = 0; y < this.pointdescriptionarray.Count; y++)
                            {
                                descriptioin += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[y])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[y]), k].Value.ToString()) + "</hr>";
                            }

                            // Each style or height value comes from the fixed control when its
                            // combo box reads "无". Otherwise it comes from this row's cell in the
                            // column that combo selected.
                            if (NormalLineColorcomboBox13.Text == "无")
                            {
                                NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                            }
                            else
                            {
                                NormalLineColord = dataGridView1[NormalLineColor, k].Value.ToString();
                            }
                            if (NormalLineScalecomboBox12.Text == "无")
                            {
                                NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                NormalLineScaled = dataGridView1[NormalLineScale, k].Value.ToString();
                            }
                            if (HighlightLineColorcomboBox15.Text == "无")
                            {
                                HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                            }
                            else
                            {
                                HighlightLineColord = dataGridView1[HighlightLineColor, k].Value.ToString();
                            }
                            if (HightlightLineScalecomboBox14.Text == "无")
                            {
                                HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                            }
                            else
                            {
                                HighlightLineScaled = dataGridView1[HighlightLineScale, k].Value.ToString();
                            }
                             if (comboBoxLineHight.Text == "无")
                             {
                                 LineHightd = LineHightNumbericUpdown.Value.ToString();
                             }
                             else
                             {
                                 LineHightd = dataGridView1[LineHight, k].Value.ToString();
                             }
                             if (comboBox1LineMode.Text == "无")
                             {
                                 LineHightModed = LineModecomboBox1.Text;
                             }
                             else
                             {
                                 LineHightModed = dataGridView1[LineHightMode, k].Value.ToString();
                             }
                             // Without XML styles, each row gets its own id made of linestyle plus
                             // the row index, e.g. linestyle5 for row 5, and its style text is
                             // appended.
                             if (checkBoxXmlStyle.Checked == false)
                             {
                                 linestyleurl = "linestyle" + k.ToString();
                                 linestyletxt += this.cr.creatlinearraystyle("linestyle" + k.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                             }
                             else
                             {
                                 //使用XML格式的样式：
                                 linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, k].Value.ToString();
                                 // Each of the three style XML cells is appended only if its text
                                 // is not already in linestyletxt, so rows sharing a style add it
                                 // once. The check is a substring test on the whole accumulated
                                 // text.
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
                             // Coordinates are left unconverted only when no format box is
                             // checked. PTK is tested before RTK, and DMS conversion is the
                             // fallback.
                             if (checkBox5DMS.Checked == false && PTKcheckBox5.Checked == false && RTKcheckBox5.Checked == false)
                             {
                                 kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + descriptioin + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, k].Value.ToString() + lineplaceend;
                             }
                             else if (PTKcheckBox5.Checked)
                             {
                                 // The converter is passed to ConvertCoordinateList as a method
                                 // group together with the whole cell text.
                                 kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + descriptioin + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, k].Value.ToString(), PTKdmf2d) + lineplaceend;
                             }
                             else if (RTKcheckBox5.Checked)
                             {
                                 kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + descriptioin + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, k].Value.ToString(), RTKdmf2d) + lineplaceend;
                             }
                             else
                             {
                                 kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + descriptioin + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, k].Value.ToString(), dmf2d) + lineplaceend;

                             }
                             // Every ",0" in the finished placemark is replaced with a comma and
                             // the height, e.g. 116.4,39.9,0 becomes 116.4,39.9,25 when LineHightd
                             // is 25. The replacement runs over the whole placemark string, name
                             // and description included.
                             kmldata = kmldata.Replace(",0", "," + LineHightd);
                             //预防生成的高度有误
                             linecolcet = linecolcet + kmldata;
                        }
                    }
                }
                // One row holds both endpoints in the start and end longitude and latitude
                // columns, and it becomes one two-point line.
                if (isSameRow)
                {
                    for (int k = LonLatStartRow - 1; k < dataGridView1.RowCount; k++)
                    {
                        // Rows with a null or blank start longitude or latitude are skipped.
                        if (dataGridView1[LongitudeColumn, k].Value != null && dataGridView1[LatitudeColumn, k].Value != null && dataGridView1[LongitudeColumn, k].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, k].Value.ToString().Trim() != "")
                        {
                            descriptioin = "";
                            for (int y = 0; y < this.pointdescriptionarray.Count; y++)
                            {
                                descriptioin += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[y])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[y]), k].Value.ToString()) + "</hr>";
                            }
                            //得到颜色用的值保存在变量总中
                            if (NormalLineColorcomboBox13.Text == "无")
                            {
                                NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                            }
                            else
                            {
                                NormalLineColord = dataGridView1[NormalLineColor, k].Value.ToString();
                            }
                            if (NormalLineScalecomboBox12.Text == "无")
                            {
                                NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                NormalLineScaled = dataGridView1[NormalLineScale, k].Value.ToString();
                            }
                            if (HighlightLineColorcomboBox15.Text == "无")
                            {
                                HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                            }
                            else
                            {
                                HighlightLineColord = dataGridView1[HighlightLineColor, k].Value.ToString();
                            }
                            if (HightlightLineScalecomboBox14.Text == "无")
                            {
                                HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                            }
                            else
                            {
                                HighlightLineScaled = dataGridView1[HighlightLineScale, k].Value.ToString();
                            }
                            if (comboBoxLineHight.Text == "无")
                            {
                                LineHightd = LineHightNumbericUpdown.Value.ToString();
                            }
                            else
                            {
                                LineHightd = dataGridView1[LineHight, k].Value.ToString();
                            }
                            if (comboBox1LineMode.Text == "无")
                            {
                                LineHightModed = LineModecomboBox1.Text;
                            }
                            else
                            {
                                LineHightModed = dataGridView1[LineHightMode, k].Value.ToString();
                            }
                            // This mode always builds a per-row style named linestyle plus the row
                            // index; checkBoxXmlStyle is not consulted.
                            linestyletxt += this.cr.creatlinearraystyle("linestyle" + k.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                            // Here RTK is tested before PTK, and DMS conversion is the fallback.
                            if (checkBox5DMS.Checked == false && PTKcheckBox5.Checked == false && RTKcheckBox5.Checked == false)
                            {
                                // Both endpoints use LineHightd, so each line stays level at that
                                // row's height.
                                kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + descriptioin + "</description><styleUrl>#linestyle" + k.ToString() + conattiduemode + LineHightModed + linemodend + dataGridView1[LongitudeColumn, k].Value.ToString() + "," + dataGridView1[LatitudeColumn, k].Value.ToString() + "," + LineHightd + " " + dataGridView1[endLongitudeColumn, k].Value.ToString() + "," + dataGridView1[endLatitudeColumn, k].Value.ToString() + "," + LineHightd + lineplaceend;
                            }
                            else if (RTKcheckBox5.Checked)
                            {
                                kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + descriptioin + "</description><styleUrl>#linestyle" + k.ToString() + conattiduemode + LineHightModed + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, k].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, k].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[endLongitudeColumn, k].Value.ToString()) + "," + RTKdmf2d(dataGridView1[endLatitudeColumn, k].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            else if (PTKcheckBox5.Checked)
                            {
                                kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + descriptioin + "</description><styleUrl>#linestyle" + k.ToString() + conattiduemode + LineHightModed + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, k].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, k].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[endLongitudeColumn, k].Value.ToString()) + "," + PTKdmf2d(dataGridView1[endLatitudeColumn, k].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            else
                            {
                                kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + descriptioin + "</description><styleUrl>#linestyle" + k.ToString() + conattiduemode + LineHightModed + linemodend + dmf2d(dataGridView1[LongitudeColumn, k].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, k].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[endLongitudeColumn, k].Value.ToString()) + "," + dmf2d(dataGridView1[endLatitudeColumn, k].Value.ToString()) + "," + LineHightd + lineplaceend;
                            }
                            descriptioin = "";
                            linecolcet = linecolcet + kmldata;
                        }
                    }
                }
                // Only isSameColumn placemarks refer to #lineshare, so the shared style is added
                // only when that mode ran.
                if (isSameColumn)
                {
                    // A single shared style named lineshare is built from the two color buttons.
                    // It is appended after any per-row styles built above.
                    linestyletxt += this.cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(),  NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
                }
            }
            // Styles come first, then placemarks. Nothing here adds an XML declaration or a
            // Document wrapper, so the text is a fragment to be placed inside a KML document.
            return linestyletxt + linecolcet;            
        }
        #endregion
        #endregion
    }
}
