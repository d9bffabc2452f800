/*
 * Turns rows of dataGridView1 into KML text and writes it to a file the user chooses.
 * button18_Click joins consecutive rows into line segments and builds polygons from a single
 * coordinate cell. button19_Click computes a sector polygon for each row. timer1_Tick and setcam
 * walk the rows one per tick: they show each row's line in the Earth application, turn the camera
 * and save a screenshot plus an image-overlay KML. Each export copies combo indexes into fields,
 * re-reads the checked columns, builds style and placemark strings, then writes header, styles,
 * placemarks and closing tags.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using 读取EXCEL;
using 字符函数;

using ATL;
using EARTHLib;
using GMap.NET;

using GMap.NET.MapProviders;

using 演示EarthGE;
using DXJ;

using ATL.AudioReaders.FlacTagReader;
using GMap.NET.WindowsForms;
using ImageGlass.ThumbBar;
using Ionic.Zip;
using KlyDataGridView.Sample;
using 数据库Helper;

using OpenExcel;

using Exif;
using PhotoSprite;
using 光谱色光;
using 转换程序;
using 四叉树剖分;
using NPOI;
using NPOI.SS.Util;
using System.Drawing.Imaging;
using KML处理专家;
using TranparentConvert;
using Microsoft.Office.Interop.Excel;
using ShockToMagicalCSharp;

namespace EXCEL转KML高级模式通用版本高尔夫
{
    public partial class Form1 : Form
    {
        private int TablehasLonStart;//指定表格中的经纬度数据从第几行开始计数0为基数
        private int LonLatStartRow;//表格中的经纬度数据从第几行开始起作用
        private int LongitudeColumn;//指定表格中的经度数据所述列
        private int LatitudeColumn;//指定表格中的纬度数据所述列
        /// <summary>
        /// The KML fragments below are joined by plain string concatenation. Text placed between
        /// them is escaped only where a caller does so; otherwise a cell holding '&lt;' or '&amp;'
        /// ends up inside the XML as is.
        /// </summary>
        public const string conplacemarkname = "<Placemark><name>";
        public const string condescriptiontxt = "</name><description>";
        /// <summary>
        /// The header ends with an open name element, so every writer appends a document name and
        /// then "&lt;/name&gt;".
        /// </summary>
        public const string kmlstartconname = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\"><Document><name>";
        private int NormalIconColor;//常态图标颜色
        private int NormalIconScal;//常态图标比例
        private int HighlightIconColor;
        private int HighlightLabelColor;
        private int NormalIconHref;//图标的常态网址
        private int HighlightIconHref;//图标的高亮状态
        private int NormalLabelScal;//常态的*标签比例
        private int HighlightIconScale;
        private int NormalLabelColor;//常态的*标签颜色
        private int HighlightLabelScale;
        /// <summary>
        /// In button18_Click and timer1_Tick, kmldata holds only the latest placemark. In
        /// button19_Click it accumulates every sector placemark.
        /// </summary>
        private string description = "";
        private string kmldata;
        /// <summary>
        /// linecolcet gathers the placemarks of button18_Click. linestyletxt gathers the style
        /// blocks, which are written ahead of all placemarks.
        /// </summary>
        public string linecolcet;
        public string linestyletxt;
        /// <summary>
        /// Starts every description text while isreg is false.
        /// </summary>
        public const string advertisement = "软件作者：示例软件工作室，官方网站：http://www.studio.example/  示例地理信息系统,QQ群：示例软件1（群号：100000001）（群号：100000002）（群号：100000003）";
        public int NormalLineColor;
        public int NormalLineScale;
        public int HighlightLineColor;
        public int HighlightLineScale;
        public int LineHight;
        public int LineHightMode;
        /// <summary>
        /// The text placed between the open altitudeMode element and linemodend is the mode. After
        /// it come space-separated "lon,lat,alt" triples, and lineplaceend closes the placemark.
        /// </summary>
        public const string linemodend = "</altitudeMode><coordinates>";
        public const string lineplaceend = "</coordinates></LineString></Placemark>";
        public int endLongitudeColumn;
        public int endLatitudeColumn;
        /// <summary>
        /// While isreg is false, descriptions begin with the advertisement. When cantuse is true,
        /// button18_Click stops before reading anything.
        /// </summary>
        public bool isreg = false;
        public bool cantuse = false;

        private EARTHLib.ApplicationGE ge;
        /// <summary>
        /// Turns on the polygon part of button18_Click.
        /// </summary>
        private bool isinsamexls = false;
        private int LonLatColumn;//指定表格中的经度与纬度一起数据所述列
        private int PolygonNameColumn;//面的名称所在列
        private int PolygonDescrtionColumn;//面的描述所在列
        private int PolygonOuterCoordnateColumn;//面的外边的坐标点所在列
        private int PolygonOuterLineColor;//面的外边界的颜色
        private int PolygonOuterLineWidth;
        private int PolygonFillColor;
        private int PolygonAltitude;//面的海拔列
        /// <summary>
        /// Sector column indexes set by button19_Click. timer1_Tick and setcam also use r as the
        /// current row, so running the sector export moves where a row walk continues.
        /// </summary>
        public int h;
        public int r;
        public int ang;
        public int theta;
        public int downtile;

        /// <summary>
        /// Coordinate ring of the current sector. It is reset to null after each row.
        /// </summary>
        private string coordsector;

        /// <summary>
        /// Exports line segments between consecutive rows when isSameColumn is set, and polygons
        /// when isinsamexls is set, then saves everything as one KML document.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            // Convert.ToInt32 throws on non-numeric text, and does so before any field or list is
            // cleared.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);//指定表格中的经纬度数据从第几行开始计数0为基数
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;//表格中的经纬度数据从第几行开始起作用
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;//指定表格中的经度数据所述列
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;//指定表格中的纬度数据所述列
            endLongitudeColumn = this.LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = this.LatitudeColumncomboBox2.SelectedIndex;

            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;//常态图标颜色
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;//常态图标比例
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;//图标的常态网址

            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;

            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;//常态的*标签比例
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;//常态的*标签颜色

            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;

            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;

            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;

            LineHight = comboBoxLineHight.SelectedIndex;
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;
            LineHightMode = this.comboBox1LineMode.SelectedIndex;


            //以下是面
            this.PolygonAltitude = this.comboBox4PolygonAltitude.SelectedIndex;//面的海拔列
            this.PolygonDescrtionColumn = this.comboBox1PolygonDes.SelectedIndex;//面的描述所在列
            this.PolygonFillColor = this.comboBox6PolorFillColor.SelectedIndex;
            this.PolygonNameColumn = this.comboBox1PolygonName.SelectedIndex;
            this.PolygonOuterCoordnateColumn = this.comboBox2PolygonOuter.SelectedIndex;
            this.PolygonOuterLineColor = this.comboBox3PolygonOutColor.SelectedIndex;
            this.PolygonOuterLineWidth = this.comboBox5PolyonLineWidth.SelectedIndex;

            



            // Clearing makes each click rebuild from the current checks, so repeated exports do
            // not pile up columns or placemarks.
            this.pointnamearray.Clear();
            this.pointdescriptionarray.Clear();
            this.pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";

            sameicon = true;

            // Example: with items 0 and 2 checked, pointnamearray becomes {"0", "2"}.
            for (int x = 0; x < IconNameColumns.Items.Count; x++)
            {
                if (IconNameColumns.GetItemChecked(x) == true)
                {
                    this.pointnamearray.Add(x.ToString());
                }
            }

            for (int x = 0; x < IconInnerTextColumns.Items.Count; x++)
            {
                if (IconInnerTextColumns.GetItemChecked(x) == true)
                {
                    this.pointdescriptionarray.Add(x.ToString());
                }
            }

            for (int x = 0; x < IconInnerImageColumns.Items.Count; x++)
            {
                if (IconInnerImageColumns.GetItemChecked(x) == true)
                {
                    this.pointpicturearray.Add(x.ToString());
                }
            }
            string myhref = "";

            if (isreg == false)
            {
                myhref += advertisement;
            }


            // Each row x is paired with row x+1. With RowCount 10, x stops at 7, so x+1 reaches at
            // most row 8.
            if (isSameColumn)
            {
                for (int x = LonLatStartRow - 1; x < dataGridView1.RowCount - 2; x++)
                {
                    if (dataGridView1[LongitudeColumn, x].Value != null && dataGridView1[LongitudeColumn, x + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, x + 1].Value.ToString().Trim() != "")
                    {
                        // Both ends take LineHightNumbericUpdown as their altitude, and the name
                        // reads "row x到row x+1" through creatpointname.
                        kmldata = conplacemarkname + creatpointname(x) + "到" + creatpointname(x + 1) + condescriptiontxt + myhref + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, x].Value.ToString() + "," + dataGridView1[LatitudeColumn, x].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[LongitudeColumn, x + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, x + 1].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        linecolcet = linecolcet + kmldata;
                    }
                }
            }

            if (isinsamexls)
            {
                // This loop runs up to the last grid row. Each row whose LonLatColumn cell is
                // non-blank yields one polygon with its own style id "polygonstyle" plus the row
                // index.
                for (int x = LonLatStartRow - 1; x < dataGridView1.RowCount; x++)//面数据起始行
                {

                    if (dataGridView1[LonLatColumn, x].Value != null && dataGridView1[LonLatColumn, x].Value.ToString().Trim() != "")
                    {

                        for (int z = 0; z < pointdescriptionarray.Count; z++)
                        {
                            // Cell values are escaped here with SecurityElement.Escape, but header
                            // text is appended as it stands.
                            myhref = myhref + "<hr>" + dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[z])].HeaderCell.Value.ToString() + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(this.pointdescriptionarray[z]), x].Value.ToString()) + "</hr>";
                        }
                        // Line color, line width and fill come from this row's cells in the
                        // columns picked by the polygon combo boxes.
                        linestyletxt = linestyletxt + creatpolygonStyle("polygonstyle" + x.ToString(), dataGridView1[this.PolygonOuterLineColor, x].Value.ToString(), dataGridView1[this.PolygonOuterLineWidth, x].Value.ToString(), dataGridView1[this.PolygonFillColor, x].Value.ToString());
                        // The PolygonAltitude cell goes into the altitude-mode argument, and the
                        // whole LonLatColumn cell text becomes the coordinates.
                        kmldata = creatpolygonplacemark(creatpointname(x), myhref, "polygonstyle" + x.ToString(), dataGridView1[this.PolygonAltitude, x].Value.ToString(), dataGridView1[this.LonLatColumn, x].Value.ToString());
                        linecolcet = linecolcet + kmldata;
                        // After the first polygon myhref is null, and concatenating null adds
                        // nothing. Later rows therefore get only their own column text, without
                        // the advertisement.
                        myhref = null;

                    }
                }
            }
            // If the dialog is cancelled nothing is written, but the built strings stay in the
            // fields.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string ext = saveFileDialog1.FileName;

                // The comparison is case-sensitive: "a" becomes "a.kml", and "a.KML" becomes
                // "a.KML.kml".
                if (Path.GetExtension(ext) != ".kml") ext = ext + ".kml";

                // The document name is the chosen file name without its extension, taken before
                // ".kml" is appended.
                File.WriteAllText(ext, kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");

            }
        }

       
        /// <summary>
        /// Exports one sector polygon per row, computed from the row's position and the sector
        /// columns, and uses either per-row styles or one shared style.
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {

            // Its getcoordslist returns the sector's coordinate text. The rows below rewrite it
            // into a closed ring.
            坐标解算.Class1 jis = new 坐标解算.Class1();

            TablehasLonStart = Convert.ToInt32(textBox1.Text);//指定表格中的经纬度数据从第几行开始计数0为基数
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;//表格中的经纬度数据从第几行开始起作用
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;//指定表格中的经度数据所述列
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;//指定表格中的纬度数据所述列
            endLongitudeColumn = this.LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = this.LatitudeColumncomboBox2.SelectedIndex;

            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;//常态图标颜色
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;//常态图标比例
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;//图标的常态网址

            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;

            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;//常态的*标签比例
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;//常态的*标签颜色

            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;

            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;

            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;

            LineHight = comboBoxLineHight.SelectedIndex;
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;
            LineHightMode = this.comboBox1LineMode.SelectedIndex;


            //以下是面
            this.PolygonAltitude = this.comboBox4PolygonAltitude.SelectedIndex;//面的海拔列
            this.PolygonDescrtionColumn = this.comboBox1PolygonDes.SelectedIndex;//面的描述所在列
            this.PolygonFillColor = this.comboBox6PolorFillColor.SelectedIndex;
            this.PolygonNameColumn = this.comboBox1PolygonName.SelectedIndex;
            this.PolygonOuterCoordnateColumn = this.comboBox2PolygonOuter.SelectedIndex;
            this.PolygonOuterLineColor = this.comboBox3PolygonOutColor.SelectedIndex;
            this.PolygonOuterLineWidth = this.comboBox5PolyonLineWidth.SelectedIndex;

            this.r = this.comboBox1半径.SelectedIndex;
            this.h = this.comboBox2高度.SelectedIndex;
            this.ang = this.comboBox3方向角.SelectedIndex;
            this.theta = this.comboBox4半功率角.SelectedIndex;
            this.downtile = this.comboBox5倾角.SelectedIndex;


            this.pointnamearray.Clear();
            this.pointdescriptionarray.Clear();
            this.pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;

            for (int x = 0; x < IconNameColumns.Items.Count; x++)
            {
                if (IconNameColumns.GetItemChecked(x) == true)
                {
                    this.pointnamearray.Add(x.ToString());
                }
            }

            for (int x = 0; x < IconInnerTextColumns.Items.Count; x++)
            {
                if (IconInnerTextColumns.GetItemChecked(x) == true)
                {
                    this.pointdescriptionarray.Add(x.ToString());
                }
            }

            for (int x = 0; x < IconInnerImageColumns.Items.Count; x++)
            {
                if (IconInnerImageColumns.GetItemChecked(x) == true)
                {
                    this.pointpicturearray.Add(x.ToString());
                }
            }
            string myhref = "";


            if (isreg == false)
            {
                myhref += advertisement;
            }





            // With the box unchecked, no placemarks are built, but the save dialog still opens and
            // writes a document without placemarks.
            if (checkBox5基站扇区.Checked)
            {
                for (int x = LonLatStartRow - 1; x < dataGridView1.RowCount; x++)//面数据起始行
                {

                    // The row test checks that the latitude cell is non-null and the longitude
                    // text is non-blank.
                    if (dataGridView1[LatitudeColumn, x].Value != null && dataGridView1[LongitudeColumn, x].Value.ToString().Trim() != "")
                    {


                        for (int z = 0; z < pointdescriptionarray.Count; z++)
                        {
                            // Unlike button18_Click, cell values are not escaped here.
                            myhref = myhref + "<hr>" + dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[z])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(this.pointdescriptionarray[z]), x].Value.ToString() + "</hr>";
                        }
                        coordsector = jis.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, x].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, x].Value.ToString()), Convert.ToDouble(dataGridView1[h, x].Value.ToString()), Convert.ToDouble(dataGridView1[r, x].Value.ToString()), Convert.ToDouble(dataGridView1[ang, x].Value.ToString()), Convert.ToDouble(dataGridView1[theta, x].Value.ToString()), 0, Convert.ToDouble(dataGridView1[h, x].Value.ToString()));

                        // Every ",0" substring gets the height. For example, "116.1,39.9,0" with
                        // an h cell of "30" becomes "116.1,39.9,30".
                        if (!fixedcheckBox5.Checked)
                        {
                            this.coordsector = this.coordsector.Replace(",0", "," + this.dataGridView1[h, x].Value.ToString());
                        }
                        else
                        {
                            this.coordsector = this.coordsector.Replace(",0", "," + this.polygonheightnumericUpDown8.Value.ToString());
                        }
                        // The station point is prepended here and appended below, so the ring
                        // starts and ends at the sector's apex.
                        coordsector = this.dataGridView1[LongitudeColumn, x].Value.ToString() + "," + this.dataGridView1[LatitudeColumn, x].Value.ToString() + "," + this.dataGridView1[h, x].Value.ToString() + " " + this.coordsector;//改为从扇区的角开始，到扇区的角结束
                        this.coordsector = this.coordsector + " " + this.dataGridView1[LongitudeColumn, x].Value.ToString() + "," + this.dataGridView1[LatitudeColumn, x].Value.ToString() + "," + this.dataGridView1[h, x].Value.ToString();
                        if (!ShareIconCheckedBox.Checked)
                        {
                            linestyletxt = linestyletxt + creatpolygonStyle("polygonstyle" + x.ToString(), dataGridView1[this.PolygonOuterLineColor, x].Value.ToString(), dataGridView1[this.PolygonOuterLineWidth, x].Value.ToString(), dataGridView1[this.PolygonFillColor, x].Value.ToString());
                            // The altitude-mode argument here is polygonHeightModecomboBox1.Text,
                            // where button18_Click passes a cell value.
                            kmldata = kmldata + creatpolygonplacemark(creatpointname(x), myhref, "polygonstyle" + x.ToString(), this.polygonHeightModecomboBox1.Text, coordsector);
                        }
                        else
                        {
                            // Every placemark refers to "polygonstyleshare". That style is
                            // produced only after the save dialog is confirmed.
                            kmldata = kmldata + creatpolygonplacemark(creatpointname(x), myhref, "polygonstyleshare", this.polygonHeightModecomboBox1.Text, coordsector);
                        }
                        // Resetting myhref to null means the advertisement appears only in the
                        // first sector's description.
                        myhref = null;
                        coordsector = null;

                    }
                }
            }
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string ext = saveFileDialog1.FileName;

                if (Path.GetExtension(ext) != ".kml") ext = ext + ".kml";
                if (this.ShareIconCheckedBox.Checked)
                {
                    // This replaces linestyletxt, which stays empty in shared mode because the
                    // per-row style branch is skipped.
                    this.linestyletxt = creatpolygonStyle("polygonstyleshare", ToHexColor(this.outerlinecolorbutton21.BackColor), this.outerlinescalenumericUpDown6.Value.ToString(), ToHexColor(this.pfillcolorbutton20.BackColor));
                }

                File.WriteAllText(ext, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + kmldata + "</Document></kml>");

            }
        }

        //面的填充颜色
        private void pfillcolorbutton20_Click(object sender, EventArgs e)
        {
            // The chosen color is kept only as the button's BackColor, which the shared style
            // reads at save time.
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.pfillcolorbutton20.BackColor = colorDialog1.Color;
            }
        }

        private void outerlinecolorbutton21_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                // Same as the fill button: the chosen color is kept as BackColor and read when the
                // shared style is built.
                this.outerlinecolorbutton21.BackColor = colorDialog1.Color;
            }
        }

        private void button20_Click(object sender, EventArgs e)
        {
            // Requires ge to be set. Shows the longitude and latitude of the terrain point that ge
            // returns for screen coordinates (1, 1).
            PointOnTerrainGE p = ge.GetPointOnTerrainFromScreenCoords(1, 1);


            double varue = p.Longitude;
            MessageBox.Show(varue.ToString() + "," + p.Latitude.ToString());

        }


        /// <summary>
        /// Aims the camera straight down at an absolute focus altitude of 0 and a range of 700,
        /// turned by the p1-to-p2 bearing. It then saves a JPEG of the render window and a KML
        /// overlay named from creatpointname(r, ";"). It needs ge, camera, projection, p1, p2, scp
        /// and cr set first.
        /// </summary>
        public void setcam()
        {
            camera = ge.GetCamera(1);
            camera.FocusPointAltitude = 0;
            camera.FocusPointAltitudeMode = AltitudeModeGE.AbsoluteAltitudeGE;
            camera.Tilt = 0;

            // Subtracting 90 from the bearing means a segment heading due east (bearing 90) gives
            // an azimuth of 0.
            camera.Azimuth = projection.GetBearing(p1, p2) - 90;
            camera.Range = 700;
            ge.SetCamera(camera, 5);
            // The capture waits one second, which blocks the calling thread; for timer1_Tick that
            // is the UI thread.
            Thread.Sleep(1 * 1000);
            scp.CaptureWindowToFile((IntPtr)ge.GetRenderHwnd(), "G:\\PPP\\" + creatpointname(r, ";") + ".jpeg", System.Drawing.Imaging.ImageFormat.Jpeg);

            // The overlay bounds are ge.ViewExtents read after the wait, and the overlay also
            // receives camera.Azimuth.
            File.WriteAllText("G:\\PPP\\" + creatpointname(r, ";") + ".kml", cr.creatimageoverlay(r.ToString(), "ffffffff", "G:\\PPP\\" + creatpointname(r, ";") + ".jpeg", "0", "clamptoground", ge.ViewExtents.North.ToString(), ge.ViewExtents.South.ToString(), ge.ViewExtents.East.ToString(), ge.ViewExtents.West.ToString(), camera.Azimuth.ToString()));

        }
        
        /// <summary>
        /// Handles row r, then increments it. The walk stops once r reaches RowCount - 1.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (r < dataGridView1.RowCount - 1)
            {
                // Rows that fail this test still advance r, so they are skipped rather than
                // retried.
                if (dataGridView1[LongitudeColumn, r].Value != null && dataGridView1[LongitudeColumn, r].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, r].Value.ToString().Trim() != "")
                {

                    // Unlike button18_Click, the line runs from the start columns to the end
                    // columns of the same row.
                    kmldata = conplacemarkname + creatpointname(r) + "</name><description></description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, r].Value.ToString() + "," + dataGridView1[LatitudeColumn, r].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[endLongitudeColumn, r].Value.ToString() + "," + dataGridView1[endLatitudeColumn, r].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + lineplaceend;

                    string creatpoint;//加快平飞速度
                    // Adds unnamed point placemarks at both ends of the line.
                    creatpoint = cr.creatpointplacemark("", "", "", dataGridView1[LongitudeColumn, r].Value.ToString() + "," + dataGridView1[LatitudeColumn, r].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString()) + cr.creatpointplacemark("", "", "", dataGridView1[endLongitudeColumn, r].Value.ToString() + "," + dataGridView1[endLatitudeColumn, r].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString());
                    // temp.kml in the user's temp folder is overwritten on every tick and holds
                    // only the current line plus its two end points.
                    File.WriteAllText(Path.Combine(Path.GetTempPath(), "temp.kml"), kmlstartconname + "KmlFile" + "</name>" + creatpoint + kmldata + "</Document></kml>");//加快平飞速度
                    // The file is overwritten on every tick, then opened in the Earth application.
                    ge.OpenKmlFile(Path.Combine(Path.GetTempPath(), "temp.kml"), 1);

                    // The focus is the midpoint: start and end longitudes of 116.0 and 116.2 give
                    // 116.1. double.Parse uses the current culture.
                    camera.FocusPointLongitude = (double.Parse(dataGridView1[LongitudeColumn, r].Value.ToString()) + double.Parse(dataGridView1[endLongitudeColumn, r].Value.ToString())) / (double)2;
                    camera.FocusPointLatitude = (double.Parse(dataGridView1[LatitudeColumn, r].Value.ToString()) + double.Parse(dataGridView1[endLatitudeColumn, r].Value.ToString())) / (double)2;
                    p1.Lng = double.Parse(dataGridView1[LongitudeColumn, r].Value.ToString());
                    p1.Lat = double.Parse(dataGridView1[LatitudeColumn, r].Value.ToString());
                    p2.Lng = double.Parse(dataGridView1[endLongitudeColumn, r].Value.ToString());
                    p2.Lat = double.Parse(dataGridView1[endLatitudeColumn, r].Value.ToString());
                    // Called only after p1 and p2 hold this row's ends, because setcam derives the
                    // azimuth from them.
                    setcam();

                }


                r++;

            }
            else
            {
                // r is left at its last value, so re-enabling the timer does nothing until r is
                // reset.
                timer1.Enabled = false;

            }
        }

    }
}
