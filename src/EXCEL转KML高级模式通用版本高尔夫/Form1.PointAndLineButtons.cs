/*
 * Turns the rows of dataGridView1 into KML: point placemarks with per-row or shared icon styles,
 * and line placemarks that join row coordinates. The result is either written to a .kml file or
 * returned as text. Each entry point first copies the chosen column indices from the combo boxes
 * and checked-list boxes into form fields such as LongitudeColumn and pointdescriptionarray. It
 * then walks the grid from row LonLatStartRow - 1, joining form-level text pieces
 * (conplacemarkname, condescriptiontxt, lineplaceend and others) with helper output from
 * creatpointname and cr's style builders. The working strings kmldata, IconSyle, linecolcet and
 * linestyletxt are shared form fields, so each method resets them before building. ToHexColor
 * gives colors in KML's aabbggrr order, and cameratonorth resets the Google Earth camera.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.ServiceModel;
using Microsoft.Win32;
using System.Management;
using EARTHLib;
using ICSharpCode.SharpZipLib.Zip;
using System.Data.OleDb;
using NPOI.SS.UserModel;
using NPOI.HSSF.Util;
using NPOI.POIFS;
using NPOI.Util;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using NPOI.POIFS.FileSystem;
using System.Resources;
using 大地坐标解算基站扇区坐标生成2014._4._12;



namespace EXCEL转KML高级模式通用版本高尔夫
{
    public partial class Form1 : Form
    {
        //生成普通图标点
        public void createpoint(String savefilename)
        {
            // Writes one point placemark per usable grid row to savefilename. isok is cleared
            // first and set true only after the file is written, so it stays false if any step
            // throws.
            isok = false;
            this.Text = savefilename;
            // Convert.ToInt32 throws FormatException if the text box does not hold an integer,
            // before any state below is touched.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // The stored value is one less than the text box, and the loops start one lower again.
            // A text box value of 3 gives LonLatStartRow 2 and a first grid index of 1, so the
            // value must be at least 2 to give a valid row index.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // Each SelectedIndex is used directly as a grid column index, so the combo box items
            // must list columns in grid order. If nothing is selected the index is -1.
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            // Lists are cleared so checks from an earlier run don't carry over. They hold column
            // indices stored as strings.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            // Stores the index of each checked item as a string. Where these are used below,
            // Convert.ToInt32 turns them back into column indices.
            for (int z = 0; z < this.IconNameColumns.Items.Count; z++)
            {
                if (this.IconNameColumns.GetItemChecked(z))
                {
                    pointnamearray.Add(z.ToString());
                }
            }
            for (int y = 0; y < this.IconInnerTextColumns.Items.Count; y++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(y))
                {
                    pointdescriptionarray.Add(y.ToString());
                }
            }
            for (int w = 0; w < this.IconInnerImageColumns.Items.Count; w++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(w))
                {
                    pointpicturearray.Add(w.ToString());
                }
            }
            // Fills targetexcellist from the checked items of targetexcelname in the same
            // index-as-string form.
            for (int u = 0; u < this.targetexcelname.Items.Count; u++)
            {
                if (this.targetexcelname.GetItemChecked(u))
                {
                    targetexcellist.Add(u.ToString());
                }
            }

            //如果是跨文件合成模式，获取到第一点数据，第一个左边文件名称
            if (this.isconnectotherline.Checked == true)
            {
                // In cross-file mode, records the save name and the coordinates of the first
                // scanned row (grid index LonLatStartRow - 1) as the first point. firstxlsname,
                // firstlon and firstlat are appended to and not cleared here.
                firstxlsname.Add(Path.GetFileNameWithoutExtension(savefilename).Trim());//先获取文件名称，作为第一点的文件名称
                firstlon.Add(dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString().Trim());
                firstlat.Add(dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString().Trim());
            }
            for (int i = LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
            {
                //如果不是从第一行开始写入数据则先把ID号和第二个要合并的文件以及对应点的经纬度保存
                if (this.isconnectotherline.Checked == true && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value != null && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim() != "")
                {
                    // Rows whose target-file cell is non-blank add their raw longitude, raw
                    // latitude and the trimmed file name at the same positions, which keeps
                    // startlon, startlat and xlsnametag parallel.
                    startlon.Add(dataGridView1[LongitudeColumn, i].Value.ToString());
                    startlat.Add(dataGridView1[LatitudeColumn, i].Value.ToString());
                    xlsnametag.Add(dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim());
                }
                // The && chain is evaluated left to right, so the null test guards the longitude
                // ToString call. A row makes a placemark only when both coordinates are non-blank.
                if ((dataGridView1[LongitudeColumn, i].Value != null) && (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "") && (dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != ""))
                {
                    //生成木牌名称
                    plackname = creatpointname(i);
                    //生成地标名称
                    if (!IsShareIconMode)
                    {
                        // Chooses the style id the placemark points to. With plackname "12",
                        // highlight mode uses "12号塔" (the id passed to creatzdyiconfrom below) and
                        // normal mode uses "12号塔正常". Shared mode uses "ABC" for every row.
                        if (isHightlightMode)
                        {
                            yyfg = plackname + "号塔";
                        }
                        else
                        {
                            yyfg = plackname + "号塔正常";
                        }
                    }
                    else
                    {
                        yyfg = "ABC";
                    }
                    // Opens the placemark; plackname comes from creatpointname for this row.
                    kmldata += conplacemarkname + plackname + condescriptiontxt;
                    // Adds one entry per checked description column as header:value wrapped in
                    // <hr>. A header "Height" with cell value "30" gives "<hr>Height:30</hr>".
                    for (int x = 0; x < this.pointdescriptionarray.Count; x++)
                    {
                        description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[x])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(this.pointdescriptionarray[x]), i].Value.ToString() + "</hr>";
                    }
                    // The advertisement text is added unless the program is registered and
                    // checkBox1 is checked; both other cases append it.
                    if (!this.isreg)
                    {
                        description = description + Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if ((!this.checkBox1.Checked))
                        {
                            description = description + Environment.NewLine + advertisement;
                        }
                    }
                    // Puts the picture markup and description inside the cadathead/cadatend pair,
                    // then the style id, then the coordinates in longitude,latitude order as KML
                    // requires, closed by qjzbsj.
                    kmldata = kmldata + cadathead + creatpointinnerpicture(i) + "<br>" + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                    // Cleared so the next row's description starts empty rather than adding to
                    // this one.
                    description = "";
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode)
                        {
                            // Highlight mode appends, for each row, an icon entry for "号塔" and two
                            // styles, "号塔正常" and "号塔高亮". Their colors, scales and icon paths come
                            // from this row's own cells in the chosen columns, so rows can differ.
                            IconSyle = IconSyle + this.creatzdyiconfrom(plackname + "号塔") + creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString()) +
        creatzdyplacemarkstyle(plackname + "号塔高亮", dataGridView1[HighlightIconColor, i].Value.ToString(), dataGridView1[HighlightIconScale, i].Value.ToString(), dataGridView1[HighlightIconHref, i].Value.ToString(), dataGridView1[HighlightLabelColor, i].Value.ToString(), dataGridView1[HighlightLabelScale, i].Value.ToString());

                        }
                        else
                        {
                            // Normal mode appends only the "号塔正常" style built from this row's
                            // cells.
                            IconSyle += creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString());
                        }
                    }

                }
                // In shared mode IconSyle is replaced, not appended, on every scanned row,
                // including rows skipped above. The result is a single "ABC" style taken from the
                // form's buttons and numeric controls, and it stays empty if no rows are scanned.
                if (IsShareIconMode)
                {
                    if (isHightlightMode)
                    {
                        // The icon path is read from the Tag of each icon control's
                        // BackgroundImage, so both images and their Tags must be set before this
                        // runs.
                        IconSyle = cr.creatpointarraystyle("ABC", //style表中的表名
                       this.ToHexColor(NormalIconColorButton8.BackColor),  //普通模式下的图标颜色
                       this.NormalIconScale.Value.ToString(),           //普通模式下的图标比例
                      this.NormalIcon.BackgroundImage.Tag.ToString(),   //图标图片物理位置
                       this.ToHexColor(NormalLabelColorbutton8.BackColor),//字体颜色
                       this.NormalLabelScale.Value.ToString(),           //字体比例
                       this.ToHexColor(HiglightIconColorButton.BackColor), //高亮模式下颜色
                        this.HiglightIconScal.Value.ToString(),   //高亮模式下比例
                         this.HiglightIcon.BackgroundImage.Tag.ToString(), //高亮模式下图标图片物理位置
                            this.ToHexColor(HiglightLabelColorbutton.BackColor), //字体颜色
                          this.HiglightLabelScal.Value.ToString()
                                                 );
                    }
                    else
                    {
                        // Without highlight, only the normal icon and label settings form the
                        // shared "ABC" style.
                        IconSyle = cr.creatzdyplacemarkstyle("ABC", //style表中的表名
                    this.ToHexColor(NormalIconColorButton8.BackColor),  //普通模式下的图标颜色
                    this.NormalIconScale.Value.ToString(),           //普通模式下的图标比例
                   this.NormalIcon.BackgroundImage.Tag.ToString(),   //图标图片物理位置
                    this.ToHexColor(NormalLabelColorbutton8.BackColor),//字体颜色
                    this.NormalLabelScale.Value.ToString());           //字体比例
                    }

                }
            }
            // Styles are placed before the placemarks. The document name comes from
            // saveFileDialog1.FileName, not from savefilename.
            kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) +
                "</name>" + IconSyle + kmldata + "</Document></kml>";
            // The extension check is case-sensitive, so "route.KML" becomes "route.KML.kml".
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename = savefilename + ".kml";
            }
            // File.WriteAllText creates the file or overwrites an existing one.
            File.WriteAllText(savefilename, kmldata);
            isok = true;

        }
        //返回KML字符
        public String createpointreturn()
        {
            // Runs the same row pass as createpoint, but records no cross-file first point, writes
            // no file and leaves isok false. It returns only styles followed by placemarks, with
            // no KML header or footer, so the caller must wrap the text.
            isok = false;
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            for (int z = 0; z < this.IconNameColumns.Items.Count; z++)
            {
                if (this.IconNameColumns.GetItemChecked(z))
                {
                    pointnamearray.Add(z.ToString());
                }
            }
            for (int y = 0; y < this.IconInnerTextColumns.Items.Count; y++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(y))
                {
                    pointdescriptionarray.Add(y.ToString());
                }
            }
            for (int w = 0; w < this.IconInnerImageColumns.Items.Count; w++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(w))
                {
                    pointpicturearray.Add(w.ToString());
                }
            }
            for (int u = 0; u < this.targetexcelname.Items.Count; u++)
            {
                if (this.targetexcelname.GetItemChecked(u))
                {
                    targetexcellist.Add(u.ToString());
                }
            }
            // The row scan matches createpoint, including the cross-file entries added to
            // startlon, startlat and xlsnametag.
            for (int i = LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
            {
                //如果不是从第一行开始写入数据则先把ID号和第二个要合并的文件以及对应点的经纬度保存
                if (this.isconnectotherline.Checked == true && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value != null && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim() != "")
                {
                    startlon.Add(dataGridView1[LongitudeColumn, i].Value.ToString());
                    startlat.Add(dataGridView1[LatitudeColumn, i].Value.ToString());
                    xlsnametag.Add(dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim());
                }
                if ((dataGridView1[LongitudeColumn, i].Value != null) && (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "") && (dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != ""))
                {
                    //生成木牌名称
                    plackname = creatpointname(i);
                    //生成地标名称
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
                    else
                    {
                        yyfg = "ABC";
                    }
                    kmldata += conplacemarkname + plackname + condescriptiontxt;
                    for (int x = 0; x < this.pointdescriptionarray.Count; x++)
                    {
                        description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[x])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(this.pointdescriptionarray[x]), i].Value.ToString() + "</hr>";
                    }
                    if (!this.isreg)
                    {
                        description = description + Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if ((!this.checkBox1.Checked))
                        {
                            description = description + Environment.NewLine + advertisement;
                        }
                    }
                    kmldata = kmldata + cadathead + creatpointinnerpicture(i) + "<br>" + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                    // Here description is set to advertisement rather than emptied, so from the
                    // second placemark on the description text begins with that text before the
                    // column entries.
                    description = advertisement;
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode)
                        {
                            IconSyle = IconSyle + this.creatzdyiconfrom(plackname + "号塔") + creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString()) +
        creatzdyplacemarkstyle(plackname + "号塔高亮", dataGridView1[HighlightIconColor, i].Value.ToString(), dataGridView1[HighlightIconScale, i].Value.ToString(), dataGridView1[HighlightIconHref, i].Value.ToString(), dataGridView1[HighlightLabelColor, i].Value.ToString(), dataGridView1[HighlightLabelScale, i].Value.ToString());

                        }
                        else
                        {
                            IconSyle += creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString());
                        }
                    }

                }
                // As in createpoint, shared mode leaves IconSyle holding one "ABC" style after the
                // loop.
                if (IsShareIconMode)
                {
                    if (isHightlightMode)
                    {
                        IconSyle = cr.creatpointarraystyle("ABC", //style表中的表名
                       this.ToHexColor(NormalIconColorButton8.BackColor),  //普通模式下的图标颜色
                       this.NormalIconScale.Value.ToString(),           //普通模式下的图标比例
                      this.NormalIcon.BackgroundImage.Tag.ToString(),   //图标图片物理位置
                       this.ToHexColor(NormalLabelColorbutton8.BackColor),//字体颜色
                       this.NormalLabelScale.Value.ToString(),           //字体比例
                       this.ToHexColor(HiglightIconColorButton.BackColor), //高亮模式下颜色
                        this.HiglightIconScal.Value.ToString(),   //高亮模式下比例
                         this.HiglightIcon.BackgroundImage.Tag.ToString(), //高亮模式下图标图片物理位置
                            this.ToHexColor(HiglightLabelColorbutton.BackColor), //字体颜色
                          this.HiglightLabelScal.Value.ToString()
                                                 );
                    }
                    else
                    {
                        IconSyle = cr.creatzdyplacemarkstyle("ABC", //style表中的表名
                    this.ToHexColor(NormalIconColorButton8.BackColor),  //普通模式下的图标颜色
                    this.NormalIconScale.Value.ToString(),           //普通模式下的图标比例
                   this.NormalIcon.BackgroundImage.Tag.ToString(),   //图标图片物理位置
                    this.ToHexColor(NormalLabelColorbutton8.BackColor),//字体颜色
                    this.NormalLabelScale.Value.ToString());           //字体比例
                    }

                }

            }
            // Styles come first, then placemarks, the same order the file writers use.
            return IconSyle + kmldata;

        }

        /// <summary>
        /// Builds a KML color string: alpha, blue, green, red, each as two lowercase hex digits.
        /// Color.FromArgb(255, 10, 200) gives red "ff", green "0a", blue "c8", so the result is
        /// "ffc80aff". The color's own alpha is ignored.
        /// </summary>
        private string ToHexColor(System.Drawing.Color color)
        {
            // Convert.ToString(255, 16) is "ff", so every color produced here is fully opaque.
            String alpha = Convert.ToString(255, 16);
            if (alpha.Length == 1)
            {
                alpha = "0" + alpha;
            }
            // A component below 16 gives one hex digit and is padded, so 10 becomes "0a".
            String red = Convert.ToString(color.R, 16);
            if (red.Length == 1)
            {
                red = "0" + red;
            }
            String green = Convert.ToString(color.G, 16);
            if (green.Length == 1)
            {
                green = "0" + green;
            }
            String blue = Convert.ToString(color.B, 16);
            if (blue.Length == 1)
            {
                blue = "0" + blue;
            }
            string color16 = alpha + blue + green + red;
            return color16;
        }
        private void textBox20_TextChanged(object sender, EventArgs e)
        {

        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        //查看kml图标连线
        private void button4_Click(object sender, EventArgs e)
        {
            // The button stays disabled until the end of the handler. An exception before that
            // point leaves it disabled.
            button4.Enabled = false;
            this.TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
            this.LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            //作为结束点所在的列
            endLongitudeColumn = this.LongitudeColumncomboBox2.SelectedIndex;
            // Reads the end-point latitude column into endLatitudeColumn.
            endLatitudeColumn = this.LatitudeColumncomboBox2.SelectedIndex;
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            // LineHight与设置图标画曲线的等级相关。
            this.LineHight = this.comboBoxLineHight.SelectedIndex;
            //与组合经纬度方式生成KML图标曲线相关
            this.LonLatColumn = this.comboBox1LonLatarray.SelectedIndex;
            // The index of the column that holds each row's altitude mode text, used in the
            // isinsamexls branch.
            this.LineHightMode = this.comboBox1LineMode.SelectedIndex;
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            for (int z = 0; z < this.IconNameColumns.Items.Count; z++)
            {
                if (this.IconNameColumns.GetItemChecked(z))
                {
                    pointnamearray.Add(z.ToString());
                }
            }
            for (int y = 0; y < this.IconInnerTextColumns.Items.Count; y++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(y))
                {
                    pointdescriptionarray.Add(y.ToString());
                }
            }
            for (int x = 0; x < this.IconInnerImageColumns.Items.Count; x++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(x))
                {
                    pointpicturearray.Add(x.ToString());
                }
            }
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;

            // advertisement1 is empty when registered. Unlike the point builders, checkBox1 is not
            // consulted here.
            string advertisement1 = "";
            if (this.isreg == false)
            {
                advertisement1 = advertisement1 + advertisement;
            }
            // In same-column mode each row is joined to the next by its own segment named "A到B".
            // Both ends use the LineHightNumbericUpdown value as altitude, and all segments share
            // the "#lineshare" style.
            if (isSameColumn == true)
            {
                // With RowCount 10, i runs up to 7, so the last pair joined is rows 7 and 8.
                for (int i = LonLatStartRow - 1; i < this.dataGridView1.RowCount - 2; i++)
                {
                    // Only row i's longitude is null-checked. The blank checks apply to the next
                    // row's coordinates.
                    if ((dataGridView1[LongitudeColumn, i].Value != null) && (dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "") && (dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != ""))
                    {
                        // Coordinates are written as "lon,lat,h lon2,lat2,h": comma-separated
                        // values inside a tuple, with tuples separated by a space, as KML expects.
                        // kmldata is overwritten for each segment and collected into linecolcet.
                        kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + advertisement1 + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[LongitudeColumn, i + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, i + 1].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        linecolcet = linecolcet + kmldata;

                    }
                }
            }

            // In same-sheet mode each row with a non-blank combined coordinate cell becomes its
            // own line placemark. The cell text is inserted verbatim between linemodend and
            // lineplaceend, so it must already hold KML coordinate tuples.
            if (this.isinsamexls == true)
            {
                for (int i = LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                {
                    if ((dataGridView1[this.LonLatColumn, i].Value != null) && (dataGridView1[this.LonLatColumn, i].Value.ToString().Trim() != ""))
                    {

                        // Each checked column adds one entry to this row's description, which is
                        // followed by advertisement1.
                        string rowdescription = "";
                        for (int j = 0; j < this.pointdescriptionarray.Count; j++)
                        {
                            rowdescription = rowdescription + "<hr>" + dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[j])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(this.pointdescriptionarray[j]), i].Value.ToString() + "</hr>";
                        }
                        //这个for循环里，一定要每次给style取不一样的名字
                        linestyletxt = linestyletxt + cr.creatlinearraystyle("linestyle" + i.ToString(), //style表中的表名
                       dataGridView1[this.NormalLineColor, i].Value.ToString(),  //普通模式下的线条颜色
                        dataGridView1[this.NormalLineScale, i].Value.ToString(), //普通模式下的线条比例
                        dataGridView1[this.HighlightLineColor, i].Value.ToString(),   //高亮模式下的线条颜色
                         dataGridView1[this.HighlightLineScale, i].Value.ToString()           //高亮模式下的线条比例
                                                   );

                        // The styleUrl "#linestyle" + i matches the id built just above for the
                        // same row, so row 4 uses "#linestyle4". The altitude mode text comes from
                        // the row's LineHightMode column.
                        kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + rowdescription + advertisement1 + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + dataGridView1[this.LineHightMode, i].Value.ToString() + linemodend + dataGridView1[this.LonLatColumn, i].Value.ToString() + lineplaceend;
                        linecolcet = linecolcet + kmldata;

                    }
                }
            }

            // Same-row mode builds no placemarks in this method. It only sets timer1 to a 4000 ms
            // interval and enables it.
            if ((this.isSameRow == true))
            {
                this.timer1.Interval = 4000;
                this.timer1.Enabled = true;
            }


            // linestyletxt is replaced here, so if isinsamexls is also set, the per-row styles
            // collected above are dropped and only "lineshare" remains.
            if ((isSameColumn == true) || (isSameRow == true))
            {
                linestyletxt = cr.creatlinearraystyle("lineshare", //style表中的表名
               this.ToHexColor(this.NormalLineColorButton8.BackColor).ToString(),  //普通模式下的线条颜色
                this.NormalLineScalnumericUpDown6.Value.ToString(), //普通模式下的线条比例
                this.ToHexColor(this.HighLightLineColorbutton9.BackColor),   //高亮模式下的线条颜色
                 this.HighlighLineScalnumericUpDown8.Value.ToString()           //高亮模式下的线条比例
                                          );
            }
            // The file is written only when the dialog returns OK. Cancelling discards the built
            // text.
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string sadasd = this.saveFileDialog1.FileName;
                // The same case-sensitive extension check as in createpoint.
                if (Path.GetExtension(sadasd) != ".kml")
                {
                    sadasd = sadasd + ".kml";
                }

                // The document name is the chosen file name without its extension, followed by the
                // styles and then the placemarks.
                File.WriteAllText(sadasd, kmlstartconname + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>" + this.linestyletxt + this.linecolcet + "</Document></kml>");

            }
            button4.Enabled = true;
        }
        //生成线图
        public void creatline(String savefilename)
        {
            // Writes a single LineString through every usable row in grid order to savefilename,
            // styled by one shared "ABC" style. Unlike createpoint, it does not touch isok.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            for (int z = 0; z < this.IconNameColumns.Items.Count; z++)
            {
                if (this.IconNameColumns.GetItemChecked(z))
                {
                    pointnamearray.Add(z.ToString());
                }
            }
            for (int y = 0; y < this.IconInnerTextColumns.Items.Count; y++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(y))
                {
                    pointdescriptionarray.Add(y.ToString());
                }
            }
            for (int x = 0; x < this.IconInnerImageColumns.Items.Count; x++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(x))
                {
                    pointpicturearray.Add(x.ToString());
                }
            }
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            string positions = "";
            string advertisement1 = "";
            if (this.isreg == false)
            {
                advertisement1 = advertisement1 + advertisement;
            }
            // The loop stops at RowCount - 1, so the final grid row is never included.
            for (int i = LonLatStartRow - 1; i < this.dataGridView1.RowCount - 1; i++)
            {
                // Both coordinate cells are read without a null check, so every scanned row needs
                // values in both columns.
                if ((dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "") && (dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != ""))
                {
                    // Each vertex is "lon,lat,h" followed by CRLF, which KML accepts as tuple
                    // whitespace. Rows (113.1, 23.2) and (113.3, 23.4) at height 10 give
                    // "113.1,23.2,10\r\n113.3,23.4,10\r\n".
                    positions = positions + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n";
                }
            }
            // The style id "ABC" matches the "#ABC" styleUrl in the placemark below.
            linestyletxt = linestyletxt + cr.creatlinearraystyle("ABC", //style表中的表名
              this.ToHexColor(this.NormalLineColorButton8.BackColor).ToString(),  //普通模式下的线条颜色
               this.NormalLineScalnumericUpDown6.Value.ToString(), //普通模式下的线条比例
               this.ToHexColor(this.HighLightLineColorbutton9.BackColor),   //高亮模式下的线条颜色
                this.HighlighLineScalnumericUpDown8.Value.ToString()           //高亮模式下的线条比例
                                         );
            // The placemark name comes from saveFileDialog1.FileName, while the document name
            // below comes from savefilename.
            kmldata = conplacemarkname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + condescriptiontxt + advertisement1 + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + positions + lineplaceend;
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename = savefilename + ".kml";
            }
            // The header wraps the style and the placemark, and the file is overwritten if it
            // exists.
            File.WriteAllText(savefilename, kmlstartconname + Path.GetFileNameWithoutExtension(savefilename) + "</name>" + linestyletxt + kmldata + "</Document></kml>");
        }
        //生成线条属性点击事件
        private void button5_Click(object sender, EventArgs e)
        {
            // Returns before the button is disabled or any state is read when cantuse is set.
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            // Does the same work as creatline, but asks for the target file through
            // saveFileDialog1 instead of taking a path.
            button5.Enabled = false;
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            for (int z = 0; z < this.IconNameColumns.Items.Count; z++)
            {
                if (this.IconNameColumns.GetItemChecked(z))
                {
                    pointnamearray.Add(z.ToString());
                }
            }
            for (int y = 0; y < this.IconInnerTextColumns.Items.Count; y++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(y))
                {
                    pointdescriptionarray.Add(y.ToString());
                }
            }
            for (int x = 0; x < this.IconInnerImageColumns.Items.Count; x++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(x))
                {
                    pointpicturearray.Add(x.ToString());
                }
            }
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            string positions = "";
            string advertisement1 = "";
            if (this.isreg == false)
            {
                advertisement1 = advertisement1 + advertisement;
            }
            // Same vertex collection as creatline, including dropping the last grid row.
            for (int i = LonLatStartRow - 1; i < this.dataGridView1.RowCount - 1; i++)
            {
                if ((dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "") && (dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != ""))
                {
                    positions = positions + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n";
                }
            }
            linestyletxt = linestyletxt + cr.creatlinearraystyle("ABC", //style表中的表名
         this.ToHexColor(this.NormalLineColorButton8.BackColor).ToString(),  //普通模式下的线条颜色
          this.NormalLineScalnumericUpDown6.Value.ToString(), //普通模式下的线条比例
          this.ToHexColor(this.HighLightLineColorbutton9.BackColor),   //高亮模式下的线条颜色
           this.HighlighLineScalnumericUpDown8.Value.ToString()           //高亮模式下的线条比例
                                     );
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The placemark is built only after OK, using the name just chosen in the dialog.
                kmldata = conplacemarkname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + condescriptiontxt + advertisement1 + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + positions + lineplaceend;
                string sadasd = this.saveFileDialog1.FileName;
                if (Path.GetExtension(sadasd) != ".kml")
                {
                    sadasd = sadasd + ".kml";
                }
                // The document name comes from the dialog's file name without its extension.
                File.WriteAllText(sadasd, kmlstartconname + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>" + linestyletxt + kmldata + "</Document></kml>");
            }
            // Re-enabled whether or not a file was saved.
            button5.Enabled = true;
        }

        //把地球镜头转正
        public void cameratonorth()
        {
            // Fetches the current camera into the camera field, sets its azimuth and tilt to 0,
            // and applies it through SetCamera with 5 as the second argument.
            camera = ge.GetCamera(0);
            camera.Azimuth = 0;
            camera.Tilt = 0;
            ge.SetCamera(camera, 5);
        }
    }
}
