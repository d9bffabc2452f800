/*
 * Turns the rows of dataGridView1 into map output: sector-shaped base-station polygons saved as
 * KML and converted to other GIS formats, or 3D model placemarks packed into a KMZ. It also loads
 * and saves the form's settings as an INI file. Both generators first copy column indexes and
 * style choices from the combo boxes into shared form fields and collect the checked name,
 * description and picture columns. They then walk the grid from the chosen start row, appending
 * KML text to shared string fields. Output is written only if the save dialog returns OK.
 */
using System;
using MyPinYin;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using Ionic.Zip;
namespace EXCEL转KML高级模式通用版本改版
{
    /// <summary>
    /// Description of Form1.
    /// </summary>
    public partial class Form1 : Form
    {
        #region 定义变量
        #region 读入的腰部文件
        #endregion

        //模型
        private string yyfg="";
        /// <summary>
        /// Only the 3D model handler below touches this field here, and it only resets it to empty.
        /// </summary>
        private string IconSyle="";
        /// <summary>
        /// Holds the placemark name of the row being processed in the 3D model loop; the model
        /// placemark takes this name with "模型" appended.
        /// </summary>
        public string plackname="";

        //多边形单面单色



        //多边形高度

        #region 参数坐标解算参数变量
        #endregion
        #region 文字模型判断
        #endregion
        #region 模型方向
        #endregion
        #region 模型高度
        #endregion
        #region 模型变量
        #endregion
        #region 导入OpenfileDialog变量
        #endregion

        #region 通用ＫＭＬ类
        #endregion
        #region 模型变量
        #endregion
        #region gis转换
        public string convertPathShp;
        /// <summary>
        /// convertPathShp, convertPathCad, convertPathGml, convertPathGpx and convertPathMapinfo
        /// are the output folders for the .shp, .dxf, .gml, .gpx and .tab conversions of a saved
        /// base-station KML.
        /// </summary>
        public string convertPathCad;
        public string convertPathMapinfo;
        public string convertPathGml;
        public string convertPathGpx;
        public string convertPath, convertPathKml;
        public string convertPathShpPoint, convertPathCadPoint, convertPathMapinfoPoint, convertPathGmlPoint, convertPathGpxPoint, convertPathKmlPoint;
        public string convertPathShpLine, convertPathCadLine, convertPathMapinfoLine, convertPathGmlLine, convertPathGpxLine, convertPathKmlLine;
        public string convertPathShpLineSegment, convertPathCadLineSegment, convertPathMapinfoLineSegment, convertPathGmlLineSegment, convertPathGpxLineSegment, convertPathKmlLineSegment;
        public string convertPathShpPolygon, convertPathCadPolygon, convertPathMapinfoPolygon, convertPathGmlPolygon, convertPathGpxPolygon, convertPathKmlPolygon;
        private string targetShpFolder, targetCadFolder, targetMapinfoFolder, targetGmlFolder, targetGpxFolder, targetKmlFolder;
        private DataGridView distDGV;
        private int rB2clicktime, rB3clicktime;
        /// <summary>
        /// Folder that receives the pinyin-named copy of the saved KML, which is the input file for
        /// every gisconvert call.
        /// </summary>
        private string gisTemp;
        #endregion
        #region 多格式经纬度
        #endregion
        #endregion

        /// <summary>
        /// Builds one sector polygon per usable row, plus two more per row when checkBox5基站重复 is
        /// ticked. It collects the polygons and their styles in kmldata and linestyletxt, then
        /// writes the KML and converts it to five other formats.
        /// </summary>
        private void 生成基站ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // button19 is turned back on at the end of the handler, whether or not the user saved.
            button19.Enabled=false ;
            if (cantuse){MessageBox.Show("限止使用此功能,注册后才能使用");return;}         
            // The sector outline for each row comes from getcoordslist on this object.
            坐标解算.Class1 ClassTest = new 坐标解算.Class1();
            TablehasLonStart = Convert.ToInt32(textBox1.Text);  //数据起始行数
            // The loop below starts at LonLatStartRow - 1, so it starts at textBox6 minus 2. For
            // example, textBox6 = 3 gives LonLatStartRow 2 and a first grid row index of 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;  //经纬度字段起始行数
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;  //经度 字段列数
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;         //纬度 字段列数
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;   //正常图标字段颜色值
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex; //比例
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;  //正常标记图标
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex; //高亮图标字段颜色
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;//高亮的图标比例
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;  //高亮图标
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;   //正常的标注比例
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;    //正常的标注颜色
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;  //高亮标注比例
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex; //高亮标签字段颜色
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;   //正常line颜色值
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;//正常line比例
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex; //高亮line颜色
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;//高亮line比例
             LineHight = comboBoxLineHight.SelectedIndex;
             LonLatColumn = comboBox1LonLatarray.SelectedIndex;
             LineHightMode = comboBox1LineMode.SelectedIndex;

            PolygonAltitude=comboBox4PolygonAltitude.SelectedIndex;
            PolygonDescrtionColumn=comboBox1PolygonDes.SelectedIndex;
            PolygonFillColor=comboBox6PolorFillColor.SelectedIndex;
            PolygonNameColumn=comboBox1PolygonName.SelectedIndex;
            PolygonOuterCoordnateColumn=comboBox2PolygonOuter.SelectedIndex;
            PolygonOuterLineColor=comboBox3PolygonOutColor.SelectedIndex;
            PolygonOuterLineWidth=comboBox5PolyonLineWidth.SelectedIndex;
            // These are column indexes. They are read from the grid only when the matching combo
            // box text is not "未选定"; otherwise the default text boxes are used.
            r=comboBox1半径.SelectedIndex;
            h=comboBox2高度.SelectedIndex;
            ang=comboBox3方向角.SelectedIndex;
            theta=comboBox4半功率角.SelectedIndex;
            downtile = comboBox5倾角.SelectedIndex;
            // The lists and KML buffers are shared form fields, so they are emptied here to stop a
            // second run from appending to the output of the first.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true; //说明是否使用相同样式图标
            #region 名称字段装载
            // Checked column indexes are kept as strings and turned back into ints with
            // Convert.ToInt32 wherever they index the grid.
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            #endregion
            #region 说明字段装载
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            #endregion
            #region 图片字段装载
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            #endregion

            string description = "";

            #region 开始生成点
            if (!isreg)
            {
                description += advertisement;
            }
            // Each row is used only if its latitude cell is non-null and its longitude text is
            // non-blank after trimming. Convert.ToString turns a null longitude into "", so such
            // rows are skipped too.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {   
                // The description and the three coordinate strings are reset per row; += on a null
                // string acts like appending to "".
                description = null;
                coordsector = null;
                coordsector1 = null;
                coordsector2 = null;
                
                if (dataGridView1[LatitudeColumn, i].Value != null)
                {
                    if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "")
                    {
                        #region 说明字段装载
                        for (int j = 0; j < pointdescriptionarray.Count; j++)
                        {
                            // Each checked column adds "<hr>header:value</hr>", with both parts
                            // passed through SecurityElement.Escape so characters such as < and &
                            // cannot break the KML markup.
                            description += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                        }
                        #endregion
                        #region 参数检测逻辑
                        // Radius, height, direction and half-power angle each come from the row
                        // when a column is chosen, or from a text box otherwise. For example, with
                        // 半径 set to "未选定" and textBox2默认半径 = "500", every row uses a radius of
                        // 500.
                        if (comboBox1半径.Text == "未选定")
                        { r_default = Convert.ToDouble(textBox2默认半径.Text); }
                        else { r_default = Convert.ToDouble(dataGridView1[r, i].Value.ToString()); }
                        if (comboBox2高度.Text == "未选定")
                        { h_default = Convert.ToDouble(textBox默认高度.Text); }
                        else { h_default = Convert.ToDouble(dataGridView1[h, i].Value.ToString()); }
                        if (comboBox3方向角.Text == "未选定")
                        { ang_default = Convert.ToDouble(textBox5默认方向角.Text); }
                        else { ang_default = Convert.ToDouble(dataGridView1[ang, i].Value.ToString()); }
                        if (comboBox4半功率角.Text == "未选定")
                        { theta_default = Convert.ToDouble(textBox3默认功率角.Text); }
                        else { theta_default = Convert.ToDouble(dataGridView1[theta, i].Value.ToString()); }
                        #endregion
                        #region 多格式经纬度转换
                        // With rB_dmsStyle off, the cells are parsed as decimal degrees directly;
                        // with it on, each cell goes through dmf2d first.
                        if (!rB_dmsStyle.Checked)
                        {
                            coordsector = ClassTest.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), h_default, r_default, ang_default, theta_default, 0, h_default);
                            // In repeat mode, two more sectors are built from the same site,
                            // passing 0 and 240 where the main sector passes the row's angle.
                            if (checkBox5基站重复.Checked)
                            {
                                coordsector1 = ClassTest.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), h_default, r_default, 0, theta_default, 0, h_default);
                                coordsector2 = ClassTest.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), h_default, r_default, 240, theta_default, 0, h_default);
                            }
                        }
                        else
                        {
                            coordsector = ClassTest.getcoordslist(Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), h_default, r_default, ang_default, theta_default, 0, h_default);
                            if (checkBox5基站重复.Checked)
                            {
                                coordsector1 = ClassTest.getcoordslist(Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), h_default, r_default, 0, theta_default, 0, h_default);
                                coordsector2 = ClassTest.getcoordslist(Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), h_default, r_default, 240, theta_default, 0, h_default);
                            }
                        }
                        #endregion
                        #region 高度固定
                        if (!fixedcheckBox5.Checked)
                        {
                            // This replaces the ",0" that ends each point in the coordinate list
                            // with the chosen height. The height is either
                            // the row's own height value or the fixed value from
                            // polygonheightnumericUpDown8.
                            coordsector = ZeroHeightsTo(coordsector, h_default);
                            if (checkBox5基站重复.Checked)
                            {
                                coordsector1 = ZeroHeightsTo(coordsector1, h_default);
                                coordsector2 = ZeroHeightsTo(coordsector2, h_default);
                            }
                        }
                        else
                        { coordsector = ZeroHeightsTo(coordsector, polygonheightnumericUpDown8.Value); 
                        if (checkBox5基站重复.Checked)
                        {
                            coordsector1 = ZeroHeightsTo(coordsector1, polygonheightnumericUpDown8.Value);
                            coordsector2 = ZeroHeightsTo(coordsector2, polygonheightnumericUpDown8.Value);
                        }}
                        #endregion
                        #region 闭合多边形
                        // The site point uses the same text as the coordinates: the raw cells, or
                        // their dmf2d form in DMS mode.
                        string 站址 = !rB_dmsStyle.Checked ? dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() : dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString());
                        // The site point at h_default is added at both ends, so each ring runs
                        // site, outline, site. For example, site "116.3,39.9" at height 30 gives
                        // "116.3,39.9,30 <outline> 116.3,39.9,30".
                        coordsector = 站址 + "," + h_default + " " + coordsector;
                        coordsector += " " + 站址 + "," + h_default;
                        if (checkBox5基站重复.Checked)
                        {
                            coordsector1 = 站址 + "," + h_default + " " + coordsector1;
                            coordsector1 += " " + 站址 + "," + h_default;
                            coordsector2 = 站址 + "," + h_default + " " + coordsector2;
                            coordsector2 += " " + 站址 + "," + h_default;
                        }
                        #endregion
                        // Unticked, each row gets its own style, named "polygonstyle" plus the row
                        // index, built from that row's line color, line width and fill color
                        // cells. Ticked, every placemark points to "polygonstyleshare".
                        if (!ShareIconCheckedBox.Checked)
                        {
                            #region 使用单张样式
                            // In repeat mode, all three placemarks of a row share this row's style
                            // and the same name and description.
                            linestyletxt += creatpolygonStyle("polygonstyle" + i, dataGridView1[PolygonOuterLineColor, i].Value.ToString(), dataGridView1[PolygonOuterLineWidth, i].Value.ToString(), dataGridView1[PolygonFillColor, i].Value.ToString());
                            kmldata += creatpolygonplacemark(creatpointname(i), description, "polygonstyle" + i, polygonHeightModecomboBox1.Text, coordsector);
                            if (checkBox5基站重复.Checked)
                            {
                                kmldata += creatpolygonplacemark(creatpointname(i), description, "polygonstyle" + i, polygonHeightModecomboBox1.Text, coordsector1);
                                kmldata += creatpolygonplacemark(creatpointname(i), description, "polygonstyle" + i, polygonHeightModecomboBox1.Text, coordsector2);
                            }
                            #endregion
                        }
                        else
                        {
                            #region 使用共享式
                            // The shared style itself is only built after the save dialog, from
                            // the color buttons and the line width control.
                            kmldata += creatpolygonplacemark(creatpointname(i), description, "polygonstyleshare", polygonHeightModecomboBox1.Text, coordsector);
                            if (checkBox5基站重复.Checked)
                            {
                                kmldata += creatpolygonplacemark(creatpointname(i), description, "polygonstyleshare", polygonHeightModecomboBox1.Text, coordsector1);
                                kmldata += creatpolygonplacemark(creatpointname(i), description, "polygonstyleshare", polygonHeightModecomboBox1.Text, coordsector2);
                            }
                            #endregion
                        }                        
                    }
                }
            }
            #endregion
            // If the dialog is cancelled, the built KML text is dropped and nothing is written or
            // converted.
            saveFileDialog1.Filter = "KML文件|*.kml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                #region 处理保存文件
                string filename = saveFileDialog1.FileName;
                // The check is an exact, case-sensitive match, so "site.txt" becomes
                // "site.txt.kml".
                if (Path.GetExtension(filename) != ".kml")
                {
                    filename += ".kml";
                }
                // With shared styles on, linestyletxt is replaced by the single
                // "polygonstyleshare" style. Button colors go through ToHexColor and the width
                // comes from outerlinescalenumericUpDown6.
                if (ShareIconCheckedBox.Checked)
                {
                    linestyletxt = creatpolygonStyle("polygonstyleshare", ToHexColor(outerlinecolorbutton21.BackColor), outerlinescalenumericUpDown6.Value.ToString(), ToHexColor(pfillcolorbutton20.BackColor));

                }
                // The document is kmlstartconname, then the file name without extension and a
                // closing </name>, then all styles, then all placemarks, then the closing Document
                // and kml tags, written as UTF-8.
                File.WriteAllText(filename, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + kmldata + "</Document></kml>", Encoding.UTF8);
                string  forlderpathtemp;
                forlderpathtemp = PinYinConverter.Get(Path.GetFileName(filename));   //中文路径转换为拼音，否则console.exe无法读取中文路径。
                // The copy in gisTemp carries the pinyin name and overwrites any earlier copy of
                // the same name.
                File.Copy(filename, gisTemp+Path.DirectorySeparatorChar+forlderpathtemp, true);
                // Each conversion reads the gisTemp copy and writes a file with the same pinyin
                // base name into its format's folder, with the extension changed to .shp, .dxf,
                // .gml, .gpx or .tab.
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.shp), Path.ChangeExtension(convertPathShp+Path.DirectorySeparatorChar+forlderpathtemp, ".shp"), gisTemp+Path.DirectorySeparatorChar+forlderpathtemp);
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.dxf), Path.ChangeExtension(convertPathCad +Path.DirectorySeparatorChar+forlderpathtemp, ".dxf"), gisTemp+Path.DirectorySeparatorChar+forlderpathtemp);
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gml), Path.ChangeExtension(convertPathGml +Path.DirectorySeparatorChar+forlderpathtemp, ".gml"),  gisTemp+Path.DirectorySeparatorChar+forlderpathtemp);
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gpx), Path.ChangeExtension(convertPathGpx +Path.DirectorySeparatorChar+forlderpathtemp, ".gpx"),  gisTemp+Path.DirectorySeparatorChar+forlderpathtemp);
                gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.mapinfo), Path.ChangeExtension(convertPathMapinfo +Path.DirectorySeparatorChar+forlderpathtemp, ".tab"), gisTemp+Path.DirectorySeparatorChar+forlderpathtemp);
                MessageBox.Show("生成基站成功");

                #endregion
            }
            button19.Enabled=true;
         
        }
        #region 生成三维模型
        /// <summary>
        /// Places a 3D model placemark at each usable row and packs the KML with every referenced
        /// model file into a .kmz next to the chosen save path.
        /// </summary>
        private void 生成三维架空线路ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cantuse) { MessageBox.Show("限止使用此功能,注册后才能使用"); return; }

            // CreatModelButton is turned back on at the end, whether or not the user saved.
            CreatModelButton.Enabled = false;
            TablehasLonStart = Convert.ToInt32(textBox1.Text);  //数据起始行数
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;  //经纬度字段起始行数
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;  //经度 字段列数
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;         //纬度 字段列数
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;   //正常图标字段颜色值
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex; //比例
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;  //正常标记图标
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex; //高亮图标字段颜色
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;//高亮的图标比例
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;  //高亮图标
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;   //正常的标注比例
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;    //正常的标注颜色
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;  //高亮标注比例
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex; //高亮标签字段颜色
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;   //正常line颜色值
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;//正常line比例
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex; //高亮line颜色
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;//高亮line比例
            // modelHeadingIndex is the grid column read for each model's heading when the heading
            // combo box is not "未选定".
            modelHeadingIndex = modelHeadingcomboBox2.SelectedIndex;    
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            description ="";
            yyfg="";
            kmldata="";	
            IconSyle="";
            plackname="";
            // modelist collects the full paths of the files to zip. It is cleared here as well as
            // after saving, so a cancelled earlier run leaves nothing behind in it.
            modelist.Clear();
            modelcollection="";
            // An empty shared model path falls back to model\SUPreview2.dae under the
            // application's start folder.
            if(ShareModePathtextBox2.Text=="") {ShareModePathtextBox2.Text= Application.StartupPath+Path.DirectorySeparatorChar+"model"+Path.DirectorySeparatorChar+"SUPreview2.dae";
            }

            #region 名称字段装载
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            #endregion
            #region 说明字段装载
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            #endregion
            #region 图片字段装载
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            #endregion
            #region 开始生成模型
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
                // Rows are skipped when longitude or latitude is missing, longitude is blank, or
                // the model cell reads "未选定".
                if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value != null && Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex,i].Value)!="未选定")
                {
                    // In shared mode, one model file serves every row and is added to modelist
                    // only once. In per-row mode, the row's model cell is joined to
                    // ModelSourceFoldertextBox2 and each distinct, non-blank path is added once.
                    if (isShare3dModel)
                    {
                        modelforldertemp=Path.GetFileName(ShareModePathtextBox2.Text);
                        if (!modelist.Contains(ShareModePathtextBox2.Text)&&ShareModePathtextBox2.Text.Trim()!="")
                        {
                            modelist.Add(ShareModePathtextBox2.Text);
                        }
                    }
                    else
                    {
                        modelforldertemp = ModelSourceFoldertextBox2.Text + @"\" + Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex, i].Value);
                        if (!modelist.Contains(modelforldertemp)&&Convert.ToString(dataGridView1[ModelColumnscomboBox1.SelectedIndex,i].Value).Trim()!="")
                        {
                            modelist.Add(modelforldertemp);
                        }
                        
                        // Placemarks use only the model's file name, because AddFiles with an
                        // empty archive path puts every file at the root of the KMZ beside the
                        // KML.
                        modelforldertemp = Path.GetFileName(modelforldertemp);
                    }
                    // creatpointname builds the row's name from the checked name columns.
                    plackname = creatpointname(i);
                                        

                   // The heading is the row's heading cell as text. It falls back to "0" when no
                   // heading column is chosen or when the cell is empty or null, since
                   // Convert.ToString(null) gives "".
                   if(modelHeadingcomboBox2.Text!="未选定")
                   {
                      if(Convert.ToString(dataGridView1[modelHeadingIndex,i].Value)!="")
                      {
                        modelHeadingText=dataGridView1[modelHeadingIndex,i].Value.ToString();
                      }
                     else
                    {
                        modelHeadingText="0";
                    }
                   }
                   else
                   {
                     modelHeadingText="0";                      
                   }
                    #region 经纬度格式
                    // The four coordinate modes are tried in this order: rB_dmsStyle uses dmf2d,
                    // rb_dfmne uses PTKdmf2d, rbDMSLikeDStyle uses RTKdmf2d, and otherwise the raw
                    // cell text is used. Each gives a "lon,lat" string.
                    if (rB_dmsStyle.Checked)
                    {
                        modellatlon = dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString());
                        modelcollection+=km.creat3dplacemark(plackname+"模型", modelforldertemp,modellatlon,modelHeadingText);
                    }
                    else
                    {
                        if (rb_dfmne.Checked)
                        {
                            modelcollection+=km.creat3dplacemark(plackname+"模型", modelforldertemp,PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()),modelHeadingText);
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            modelcollection+=km.creat3dplacemark(plackname+"模型", modelforldertemp,RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()),modelHeadingText);
                        }
                        else
                        {
                            modelcollection+=km.creat3dplacemark(plackname+"模型", modelforldertemp, dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString(),modelHeadingText);
                        }
                    }
                    #endregion
                }                
            }
            #endregion
            saveFileDialog1.Filter = "KML文件|*.kml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                #region 处理保存文件
                string filename = saveFileDialog1.FileName;
                //扩展名错误处理
                if (Path.GetExtension(filename) != ".kml")
                {
                    filename += ".kml";
                }
                // The KML is km.modekmlhead, then the file name without extension, then a closing
                // </name>, all model placemarks and km.modekmlend.
                string c1 = km.modekmlhead+Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + modelcollection + km.modekmlend;
                File.WriteAllText(filename, c1, Encoding.UTF8);
                // The KML itself goes into the zip list so it travels inside the KMZ with the
                // models.
                modelist.Add(filename);
                // texture0.png to texture4.png are taken from the folder of the shared model path
                // whenever chkboxModelDefault is ticked, even when per-row models are in use.
                if (chkboxModelDefault.Checked==true)
                {
                    // The shared model path is split into its folder and its file name. For
                    // example, "C:\app\model\SUPreview2.dae" gives "C:\app\model\texture0.png".
                    savepathsplit=new string[] { Path.GetDirectoryName(ShareModePathtextBox2.Text), Path.GetFileName(ShareModePathtextBox2.Text) };
                    modelist.Add(savepathsplit[savepathsplit.Length -2]+"\\texture0.png");
                    modelist.Add(savepathsplit[savepathsplit.Length -2]+"\\texture1.png");
                    modelist.Add(savepathsplit[savepathsplit.Length -2]+"\\texture2.png");
                    modelist.Add(savepathsplit[savepathsplit.Length -2]+"\\texture3.png");
                    modelist.Add(savepathsplit[savepathsplit.Length -2]+"\\texture4.png");

                }
                // The archive is saved under the KML path with its extension changed to .kmz. The
                // loose .kml is then deleted, leaving only the KMZ on disk.
                ZipFile zip = new ZipFile();
                var files = modelist.OfType<string>();
                zip.AddFiles(files, ""); // 将文件添加到压缩包
                zip.Save(Path.ChangeExtension(filename, ".kmz"));
                File.Delete(filename);
                // Emptying the list keeps this run's files out of the next archive.
                modelist.Clear();
                files= modelist.OfType<string>();
                #endregion
            }
            CreatModelButton.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Loads the form's settings from a chosen INI file through readfromini.
        /// </summary>
        private void 读取ini脚本ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            openFileDialog1.Filter = "ini文件|*.ini";
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                readfromini(this, this.openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Saves the form's settings to an INI file chosen by the user, adding ".ini" when the name
        /// ends any other way.
        /// </summary>
        private void 保存ini脚本ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.saveFileDialog1.Filter = "INI配置文件|*.ini";
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string filepath = this.saveFileDialog1.FileName;
                if (Path.GetExtension(filepath) != ".ini")
                {
                    filepath += ".ini";
                }
                // An existing file at the path is deleted first, so savetoini always writes to a
                // path where no file exists.
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                    savetoini(this, filepath);
                }
                else
                {
                    savetoini(this, filepath);
                }
            }
            MessageBox.Show("保存设置完成");
        }
    }
}
