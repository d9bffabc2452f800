/*
 * Builds KML point text from the rows of dataGridView1, using column choices read from the form's
 * combo boxes and checked lists. createpoint walks the rows and writes one Placemark for each row
 * that has both coordinates. It also gathers per-point or shared icon styles into IconSyle, wraps
 * everything in a KML Document and writes it to disk. createpointreturn runs the same walk with
 * grid-only styles and returns the styles and placemarks without the document wrapper. Both use
 * the form's fields as working state: they clear the column lists and main buffers on entry, while
 * the connecting-line lists keep growing across calls. ToHexColor turns a Color into the aabbggrr
 * hex string that KML uses for colours.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;


namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        #region 变量
        /// <summary>
        /// These constants are KML fragments joined in this order for each point: conplacemarkname,
        /// the name, condescriptiontxt, cadathead, pictures and description, cadatend, the style
        /// id, yyyy, then "lon,lat" and finally qjzbsj, which supplies the ",0" altitude and closes
        /// the Placemark.
        /// </summary>
        public const string cadathead = "<![CDATA[";
        public const string cadatend = " ]]></description><styleUrl>#";
        public const string yyyy = "</styleUrl><Point><coordinates>";
        public const string conplacemarkname = "<Placemark><name>";
        public const string condescriptiontxt = "</name><description>";
        public const string qjzbsj = ",0</coordinates></Point></Placemark>";
        /// <summary>
        /// Opens the XML declaration, the kml root with its namespaces, the Document and its name
        /// element; createpoint closes the name itself and later closes the Document and kml.
        /// </summary>
        public const string kmlstartconname = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\"><Document><name>";
        /// <summary>
        /// Added to the end of every point description unless isreg is true and checkBox1 is
        /// checked.
        /// </summary>
        public const string advertisement = "软件作者：示例软件工作室，官方网站：http://www.software.example/  示例地理信息系统,QQ群：示例软件1（群号：100000001）（群号：100000002）（群号：100000003）";
        public DataGridView dataGridView1;
        public SaveFileDialog saveFileDialog1;


        /// <summary>
        /// 普通图标模式的下拉列表
        /// </summary>
        public ComboBox NormalIconHrefcomboBox5;
        public ComboBox NormalIconScalcomboBox6;
        public ComboBox NormalIconColorcomboBox7;

        public ComboBox NormalLabelScalcomboBox3;
        public ComboBox NormalLabelColorcomboBox1;

        /// <summary>
        /// 高亮图标模式的下拉列表
        /// </summary>
        public ComboBox HighlightIconHrefcomboBox4;
        public ComboBox HighlightIconScalecomboBox8;
        public ComboBox HighlightIconColorcomboBox9;

        public ComboBox HighlightLabelScalecomboBox10;
        public ComboBox HighlightLabelColorcomboBox11;

        public ComboBox HightlightLineScalecomboBox14;
        public ComboBox HighlightLineColorcomboBox15;

        public ComboBox NormalLineScalecomboBox12;
        public ComboBox NormalLineColorcomboBox13;

        public Button NormalIcon;
        public NumericUpDown NormalIconScale;
        public NumericUpDown NormalLabelScale;

        public Button HiglightIcon;
        public NumericUpDown HiglightIconScal;
        public Button HiglightIconColorButton;

        public NumericUpDown HiglightLabelScal;
        public Button HiglightLabelColorbutton;
        public Button NormalIconColorButton8;

        public Button NormalLabelColorbutton8;

        public CheckedListBox IconInnerImageColumns;
        public CheckedListBox IconInnerTextColumns;
        public CheckedListBox IconNameColumns;
        public TextBox textBox6;

        public TextBox textBox1;
        public ComboBox LatitudeColumncomboBox1;
        public ComboBox LongitudeColumncomboBox1;
        public CheckBox checkBox1;
        public CheckedListBox targetexcelname;
        public ComboBox targetexcelnamecomboBox1;
        public CheckBox isconnectotherline;
        public CheckBox checkBox5DMS;
        public CheckBox PTKcheckBox5;
        public CheckBox RTKcheckBox5;
        /// <summary>
        /// Both are refilled on every run; LonLatStartRow is the number typed in textBox6 minus
        /// one.
        /// </summary>
        public int TablehasLonStart = 0;
        public int LonLatStartRow = 1;
        /// <summary>
        /// Grid column indexes taken from the combo boxes' SelectedIndex. createpoint reads the
        /// style columns only when the matching combo's text is not 无, while createpointreturn
        /// always reads them.
        /// </summary>
        public int LongitudeColumn, LatitudeColumn;
        public int NormalIconColor, NormalIconScal;
        public int HighlightIconColor, HighlightLabelColor;
        public int NormalIconHref, HighlightIconHref;
        public int NormalLabelScal, HighlightIconScale;
        public int NormalLabelColor, HighlightLabelScale;
        /// <summary>
        /// Style values resolved for the current row and rewritten for each point before its style
        /// is built.
        /// </summary>
        public string NormalIconColord, NormalIconScald, HighlightIconColord, HighlightLabelColord;
        public string NormalIconHrefd, HighlightIconHrefd, NormalLabelScald, HighlightIconScaled;
        public string NormalLabelColord, HighlightLabelScaled;

        /// <summary>
        /// Buffers built up during a run: description holds one point's text, yyfg its style id,
        /// IconSyle the collected styles and kmldata the placemarks.
        /// </summary>
        private string description, yyfg, IconSyle, kmldata, kmldata2;
        public string plackname;
        public bool isok;
        public int NormalLineColor;
        public int NormalLineScale;
        public int HighlightLineColor;
        public int HighlightLineScale;
        public bool isreg;
        public ArrayList pointnamearray;//图标名称 数组
        public ArrayList pointdescriptionarray;//文字名称 数组
        public ArrayList pointpicturearray;//照片名称 数组
        public ArrayList targetexcellist;//关联的excel表格 名称 数组
        /// <summary>
        /// Connecting-line data. Nothing in these methods clears these lists, so entries from
        /// earlier runs stay.
        /// </summary>
        ArrayList firstlon, firstlat, firstxlsname;
        ArrayList startlon, startlat, xlsnametag;
        /// <summary>
        /// When true, every point refers to the single style id ABC instead of a style of its own.
        /// </summary>
        public bool IsShareIconMode;
        #endregion
        读取EXCEL.creatsimplepointarray cr;
        /// <summary>
        /// Chooses whether each point gets both a normal and a highlight style, or the normal style
        /// only.
        /// </summary>
        public bool isHightlightMode;
        /// <summary>
        /// Needs textBox1 and textBox6 to hold whole numbers and, wherever 无 is chosen for an icon,
        /// the icon button to have a BackgroundImage with a Tag. isok becomes true only after the
        /// file has been written.
        /// </summary>
        public void createpoint(string savefilename)
        {//生成点位

            isok = false;
            this.Text = savefilename;
            // Convert.ToInt32 throws on text that is not a whole number, which ends the run with
            // isok still false.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // Example: if textBox6 holds 3, LonLatStartRow becomes 2, and both the row loop and
            // the first-row record below start at grid row index 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;

            // SelectedIndex is used directly as a grid column index, so combo item i stands for
            // column i; with nothing selected the value is -1.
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

            // Clearing first keeps a previous run's checks from adding duplicate column indexes.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();

            description = "";
            yyfg = ""; kmldata = ""; IconSyle = ""; plackname = "";
            // Each list stores the index of a checked item as a string; pointdescriptionarray's
            // entries are turned back into column indexes with Convert.ToInt32 when descriptions
            // are built.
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
            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }
            if (isconnectotherline.Checked)
            {
                // Records this file's base name and the coordinates of the first data row, the
                // same row the loop starts at, once per run; those two cells must not be null.
                firstxlsname.Add(Path.GetFileNameWithoutExtension(savefilename).Trim());
                firstlon.Add(dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString().Trim());
                firstlat.Add(dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString().Trim());
            }
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
                // 为了连接线
                if (isconnectotherline.Checked && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value != null && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim() != "")
                {
                    // This runs before the coordinate check, so a row with a target name is
                    // recorded even when its coordinates are blank; Convert.ToString turns a null
                    // cell into an empty string.
                    startlon.Add(Convert.ToString(dataGridView1[LongitudeColumn, i].Value));
                    startlat.Add(Convert.ToString(dataGridView1[LatitudeColumn, i].Value));
                    xlsnametag.Add(dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim());
                }

                // A row missing either coordinate gets no placemark and no per-point style.
                if (dataGridView1[LongitudeColumn, i].Value == null || dataGridView1[LatitudeColumn, i].Value == null || dataGridView1[LongitudeColumn, i].Value.ToString().Trim() == "" || dataGridView1[LatitudeColumn, i].Value.ToString().Trim() == "")
                {

                }
                else
                {
                    // The name comes from creatpointname for this row and also forms the per-point
                    // style ids below.
                    plackname = creatpointname(i); 
                    //这里要用到这个塔名称
                    if (!IsShareIconMode)
                    {
                        // In highlight mode the style URL points at plackname plus 号塔, the id
                        // passed to creatzdyiconfrom further down; otherwise it points straight at
                        // the 号塔正常 style.
                        if (isHightlightMode)
                        {
                            yyfg = plackname + "号塔";
                        }
                        else
                        {
                            yyfg = plackname + "号塔正常";
                        }
                    }
                    else {
                        // In shared mode every placemark refers to the one ABC style that is set
                        // after the row block.
                        yyfg = "ABC";
                    }
                    // kmldata and kmldata2 receive the same placemark. Only kmldata is written,
                    // as a plain KML with no KMZ, so its pictures keep their own paths.
                    kmldata += conplacemarkname + plackname + condescriptiontxt;
                    kmldata2 += conplacemarkname + plackname + condescriptiontxt;
                    for (int i2 = 0; i2 < pointdescriptionarray.Count; i2++)
                    {
                        // Each checked text column adds "<hr>header:value</hr>"; for example,
                        // header 高度 with a cell holding 35 gives <hr>高度:35</hr>. Convert.ToString
                        // writes an empty value for a null cell, but the column header must have a
                        // value.
                        description += "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i2])].HeaderCell.Value.ToString() + ":" + Convert.ToString(dataGridView1[Convert.ToInt32(pointdescriptionarray[i2]), i].Value) + "</hr>";
                    }
                    //写入点
                    if (!isreg)
                    {
                        description += Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if (!checkBox1.Checked)
                        {
                            description += Environment.NewLine + advertisement;
                        }
                    }
                    // Only one coordinate conversion applies, tested in the order DMS, PTK, RTK.
                    // Longitude is written before latitude, as KML requires.
                    if (checkBox5DMS.Checked)
                    {//度分秒
                        kmldata += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//图片
                        kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//填充

                    }
                    else if (PTKcheckBox5.Checked)
                    {
                        kmldata += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//图片
                        kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//填充
                    }
                    else if (RTKcheckBox5.Checked)
                    {
                        kmldata += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//图片
                        kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//填充
                    }
                    else { //度
                        // With no conversion checked, the cell text is written as is: cells 116.4
                        // and 39.9 give coordinates 116.4,39.9,0.
                        kmldata += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;//图片
                        kmldata2 += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;//填充
                    }
                    // Reset so the next point's description starts empty.
                    description = "";
                    //检查图标样式
                    if (NormalIconColorcomboBox7.Text == "无")
                    {
                        // ToHexColor gives KML colour order; a pure red button yields ff0000ff.
                        NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                    }
                    else
                    {
                        NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                    }

                    if (NormalIconScalcomboBox6.Text == "无")
                    {
                        NormalIconScald = NormalIconScale.Value.ToString();
                    }
                    else
                    {
                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                    }
                    if (NormalIconHrefcomboBox5.Text == "无")
                    {
                        // The icon path is the Tag of the button's background image, so that image
                        // and its Tag must both be set.
                        NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                    }
                    else
                    {
                        NormalIconHrefd = dataGridView1[NormalIconHref, i].Value.ToString();
                    }

                    if (NormalLabelColorcomboBox1.Text == "无")
                    {
                        NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                    }
                    else
                    {
                        NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                    }

                    if (NormalLabelScalcomboBox3.Text == "无")
                    {
                        NormalLabelScald = NormalLabelScale.Value.ToString();
                    }
                    else
                    {
                        NormalLabelScald = dataGridView1[NormalLabelScal, i].Value.ToString();
                    }
                    //检查高亮图标样式
                    if (HighlightIconColorcomboBox9.Text == "无")
                    {
                        HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                    }
                    else
                    {
                        HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                    }

                    if (HighlightIconScalecomboBox8.Text == "无")
                    {
                        HighlightIconScaled = HiglightIconScal.Value.ToString();
                    }
                    else
                    {
                        HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                    }
                    if (HighlightIconHrefcomboBox4.Text == "无")
                    {
                        HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                    }
                    else
                    {
                        HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString();
                    }

                    if (HighlightLabelColorcomboBox11.Text == "无")
                    {
                        HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                    }
                    else
                    {
                        HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                    }

                    if (HighlightLabelScalecomboBox10.Text == "无")
                    {
                        HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                    }
                    else
                    {
                        HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                    }
                    //生成自定义图标的样式
                    if (!IsShareIconMode)
                    {//独立图标模式
                        if (isHightlightMode)
                        {
                            // Highlight mode adds three pieces per point: the creatzdyiconfrom
                            // output for the 号塔 id, a 号塔正常 style from the normal values and a 号塔高亮
                            // style from the highlight values.
                            IconSyle += creatzdyiconfrom(plackname + "号塔") + creatzdyplacemarkstyle(plackname + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

                        }
                        else
                        {
                            IconSyle += creatzdyplacemarkstyle(plackname + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                        }

                    }
                }
                // This block sits outside the coordinate check, so it runs for every visited row.
                // It assigns rather than appends, leaving IconSyle as one shared style built only
                // from the form controls; if no row is visited, IconSyle stays empty.
                if (IsShareIconMode)
                {//共享图标模式
                    if (isHightlightMode)
                    {
                         IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                    }
                    else
                    {
                        IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                    }
                }
            }

            // The Document name comes from saveFileDialog1.FileName, not from the savefilename
            // argument. The styles are placed ahead of the placemarks that refer to them.
            kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";
            // The comparison is case-sensitive, so a name ending in .KML gets .kml added as well.
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename += ".kml";
            }
            // File.WriteAllText writes UTF-8 by default, matching the header's declared encoding,
            // and replaces any existing file.
            File.WriteAllText(savefilename, kmldata);
            isok = true;
        }
        //返回用
        public string createpointreturn()
        {//生成点位
            // Performs the same row walk as createpoint but writes nothing to disk and never sets
            // isok true. It returns the styles followed by the placemarks, with no XML header,
            // Document or closing tags, for a caller to wrap.
            isok = false;
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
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


            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();


            description = "";
            yyfg = ""; kmldata = ""; IconSyle = ""; plackname = "";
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
            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }

            // Unlike createpoint, this adds no entry to firstxlsname, firstlon or firstlat.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
                // 为了连接线
                if (isconnectotherline.Checked && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value != null && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim() != "")
                {
                    // Uses ToString directly, so both coordinate cells of a connecting row must be
                    // filled.
                    startlon.Add(dataGridView1[LongitudeColumn, i].Value.ToString());
                    startlat.Add(dataGridView1[LatitudeColumn, i].Value.ToString());
                    xlsnametag.Add(dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim());
                }
                if (dataGridView1[LongitudeColumn, i].Value == null || dataGridView1[LatitudeColumn, i].Value == null || dataGridView1[LongitudeColumn, i].Value.ToString().Trim() == "" || dataGridView1[LatitudeColumn, i].Value.ToString().Trim() == "")
                {

                }
                else
                {
                    plackname = creatpointname(i); //这里要根据订制的格式来生成名称
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode)
                        {
                            yyfg = plackname + "号塔";
                        }
                        else
                        {
                            yyfg = plackname + "号塔正常";
                        }
                    }
                    else {
                        yyfg = "ABC";
                    }
                    kmldata += conplacemarkname + plackname + condescriptiontxt;
                    for (int i2 = 0; i2 < pointdescriptionarray.Count; i2++)
                    {
                        // Here a null cell in a checked text column throws, where createpoint
                        // writes an empty value instead.
                        description += "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i2])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i2]), i].Value.ToString() + "</hr>";
                    }
                    //写入点
                    if (!isreg)
                    {
                        description += Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if (!checkBox1.Checked)
                        {
                            description += Environment.NewLine + advertisement;
                        }
                    }

                    // Coordinates are written exactly as the cells hold them; the DMS, PTK and RTK
                    // options are not applied in this method.
                    kmldata += cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                    description = advertisement;
                    // Styles always come from the grid columns chosen in the combo boxes, with no
                    // 无 fallback to the form controls, so every chosen column needs a value in
                    // each placed row.
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode)
                        {
                            IconSyle += creatzdyiconfrom(plackname + "号塔") + creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString()) + creatzdyplacemarkstyle(plackname + "号塔高亮", dataGridView1[HighlightIconColor, i].Value.ToString(), dataGridView1[HighlightIconScale, i].Value.ToString(), dataGridView1[HighlightIconHref, i].Value.ToString(), dataGridView1[HighlightLabelColor, i].Value.ToString(), dataGridView1[HighlightLabelScale, i].Value.ToString());

                        }
                        else
                        {
                            IconSyle += creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString());
                        }
                    }
                }
                if (IsShareIconMode)
                {//共享图标模式
                    if (isHightlightMode)
                    {
                        IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                    }
                    else
                    {
                        IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                    }
                }
            }
            return IconSyle + kmldata;

        }

        /// <summary>
        /// 将颜色转为十六进制色彩模型
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private string ToHexColor(System.Drawing.Color color)
        {

            // Alpha is always ff, meaning fully opaque.
            string Colorstr = System.Convert.ToString(255, 16);
            if (Colorstr.Equals("0"))
            {
                Colorstr = "00";
            }
            // PadLeft keeps each channel two digits wide, so 5 becomes 05; Convert.ToString with
            // base 16 gives lowercase digits.
            string Rstr = System.Convert.ToString(color.R, 16).PadLeft(2, '0'); //color.R 表示R颜色单色  
            if (Rstr.Equals("0"))
            {
                Rstr = "00";
            }
            string Gstr = System.Convert.ToString(color.G, 16).PadLeft(2, '0');
            if (Gstr.Equals("0"))
            {
                Gstr = "00";
            }
            string Bstr = System.Convert.ToString(color.B, 16).PadLeft(2, '0');
            if (Bstr.Equals("0"))
            {
                Bstr = "00";
            }
            // KML colours are ordered aabbggrr, so blue comes before green and red. For example, R
            // 255, G 0, B 128 gives ff, 00 and 80, and the string ff8000ff.
            string Colors = Colorstr + Bstr + Gstr + Rstr;
            return Colors;
        }

        /// <summary>
        /// 将颜色转为十六进制色彩模型
        /// </summary>
        /// <param name="color"></param>
        /// <param name="opacitypercent"></param>
        /// <returns></returns>
        private string ToHexColor(System.Drawing.Color color, int opacitypercent)
        {

            // Same as the one-argument form, but alpha is scaled from a percentage with integer
            // division. For example, 50 gives 255*50/100 = 127, which is "7f"; 0 gives "00".
            string Colorstr = System.Convert.ToString(255 * opacitypercent / 100, 16).PadLeft(2, '0');
            if (Colorstr.Equals("0"))
            {
                Colorstr = "00";
            }
            string Rstr = System.Convert.ToString(color.R, 16).PadLeft(2, '0'); //color.R 表示R颜色单色  
            if (Rstr.Equals("0"))
            {
                Rstr = "00";
            }
            string Gstr = System.Convert.ToString(color.G, 16).PadLeft(2, '0');
            if (Gstr.Equals("0"))
            {
                Gstr = "00";
            }
            string Bstr = System.Convert.ToString(color.B, 16).PadLeft(2, '0');
            if (Bstr.Equals("0"))
            {
                Bstr = "00";
            }
            // An opacitypercent from 0 to 100 keeps alpha at two digits; 200 would give 510,
            // written 1fe, making a nine-character string.
            string Colors = Colorstr + Bstr + Gstr + Rstr;
            return Colors;
        }

        
        /// <summary>
        /// Empty handler, so this event does nothing.
        /// </summary>
        private void textBox20_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empty handler, so clicking cell content does nothing here.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
