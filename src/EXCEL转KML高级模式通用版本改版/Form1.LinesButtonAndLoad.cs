/*
 * Turns the rows of the data grid into a KML route and prepares the form at start-up. Both
 * button5_Click overloads copy the column and style choices from the form's controls into shared
 * fields. They then walk the grid rows from the chosen start row, join each usable longitude,
 * latitude and height into one coordinate block, and wrap it with a line style and a placemark
 * built from fixed fragments held in fields, writing a single .kml file. The three-argument
 * overload writes to a given path, while the two-argument one asks with saveFileDialog1 and also
 * adds a table of checked columns and per-row heights. Form1_Load builds the conversion folder
 * tree on the first logical drive and sets which buttons and menu items are usable from registry
 * sub-keys, a USB serial list and a launch counter; both exports read the cantuse and isreg flags
 * it sets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        //此方法用于导出数据为KML数据文件
        public void button5_Click(object sender, EventArgs e, string savefile)
        {
            // Exports without showing a dialog: the route goes straight to savefile, heights
            // always come from LineHightNumbericUpdown, and no column table is added to the
            // description. While cantuse is true the method stops after the message, and nothing
            // is read or written.
            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            // button5 stays disabled from here until the file is written, so the export can't be
            // started again while it runs.
            button5.Enabled = false;
            // Convert.ToInt32 throws FormatException on non-numeric text in textBox1 or textBox6,
            // before any output is touched.
            TablehasLonStart = Convert.ToInt32(textBox1.Text); //经纬度是否在EXCEL中
            // The start row is stored one less than the typed number, and the loop below subtracts
            // one more; for example, typing 2 stores 1, and reading begins at grid row index 0.
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            // SelectedIndex values are stored as the grid column indexes to read; an unselected
            // combo box gives -1, which the grid indexer below does not accept.
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex; //经度列
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;  //纬度列
            // These icon and label settings are only copied into shared fields here; the line
            // export below does not read them.
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex; //普通图标颜色
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;  //普通图标缩放
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;  //指向图片

            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex; //选中图标颜色
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;  //选中图标缩放
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;  //指向图片

            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;  //普通标签大小
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex; //普通标签颜色

            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;  //选中标签大小
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex; //选中标签颜色

            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex; //线颜色
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;  //线缩放

            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;  //选中线颜色
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;  //选中线缩放

            // The three lists are rebuilt on each export from the checked boxes, storing each
            // checked position as a string; checking items 0 and 3 of IconNameColumns gives "0"
            // and "3". The two-argument overload turns the description entries back into grid
            // column indexes.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();

            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString()); ;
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
            // kmldata, linecolcet and linestyletxt are shared fields, so they are cleared first
            // and nothing from a previous export carries into this file.
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            string linecontent = "";//整个线路经纬度通过逗号分断开
            string linedescriptiontemp = "";
            // Unregistered runs put the advertisement text at the front of the line description.
            if (!isreg)
            {
                linedescriptiontemp += advertisement;
            }
            // The description names the route ends through creatpointname; with start row text 2
            // and a grid of 12 rows, it is called with 0 and 9.
            linedescriptiontemp += "这是" + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + "的线路";

            // Rows run from LonLatStartRow - 1 up to RowCount - 2, so the grid's last row is never
            // read; with 12 rows and start text 2, the route uses indexes 0 to 10.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)//生成坐标点行列，第一个从0序列开始，所以要先减−1
            {

                // A row whose longitude or latitude is empty (null) or only whitespace is skipped
                // without a message, so the route simply jumps past it.
                if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != "")
                {
                    // The checked radio button decides how each cell becomes a coordinate: dmf2d,
                    // PTKdmf2d or RTKdmf2d converts it, and with none of the three checked the
                    // cell text is copied as is. Each point is written as
                    // longitude,latitude,height followed by a line break, because KML reads
                    // coordinates as whitespace-separated tuples in that order.
                    if (rB_dmsStyle.Checked) //如果度分秒格式
                    {
                        //计算每一个经纬度的值
                        linecontent = linecontent + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";
                    }
                    else if (rb_dfmne.Checked) //如果度分分格式
                    {
                        linecontent = linecontent + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";
                    }
                    else if (rbDMSLikeDStyle.Checked)
                    {
                        linecontent = linecontent + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";
                    }
                    else
                    {
                        // Value.ToString() would throw on a null cell, but the check above has
                        // already skipped rows whose longitude or latitude is null or blank.
                        linecontent = linecontent + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value + "\r\n";
                    }
                }
            }

            // The style is built with id "ABC", which has to match the "#ABC" styleUrl in the
            // placemark below for the line to pick it up. The colours come from the two buttons'
            // BackColor through ToHexColor, and the widths come from the two numeric up-downs.
            linestyletxt = cr.creatlinearraystyle(
            "ABC", ToHexColor(NormalLineColorButton8.BackColor).ToString(),
            NormalLineScalnumericUpDown6.Value.ToString(),
            ToHexColor(HighLightLineColorbutton9.BackColor),
            HighlighLineScalnumericUpDown8.Value.ToString());
            //最终生成KML代码：线图层
            saveFileDialog1.Filter = "KML文件|*.kml";

            // The placemark is assembled from fixed fragments kept in conplacemarkname,
            // condescriptiontxt, linemodend and lineplaceend. In order it holds the route name,
            // the description with textBox2 text appended as typed, the ABC style reference,
            // tessellate on, the altitudeMode text from LineModecomboBox1, and then the coordinate
            // block.
            kmldata = conplacemarkname + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + linedescriptiontemp + this.textBox2.Text + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linecontent + lineplaceend;


            // The comparison is exact and case-sensitive, so "route" becomes "route.kml" and
            // "route.KML" becomes "route.KML.kml".
            if (Path.GetExtension(savefile) != ".kml")
            {
                savefile = savefile + ".kml";
            }
            // The Document name is the file name without its extension, such as "route" for
            // route.kml. WriteAllText replaces any existing file, and the line style is placed
            // ahead of the placemark inside the Document.
            File.WriteAllText(savefile, kmlstartconname +
            Path.GetFileNameWithoutExtension(savefile) + "</name>" + linestyletxt + kmldata + "</Document></kml>");
            button5.Enabled = true;
        }

        //此方法用于导出数据为KML数据文件
        public void button5_Click(object sender, EventArgs e)
        {
            // Interactive export. Beyond the steps of the overload above, it reads a height
            // column, adds an HTML table of checked description columns, asks for the path and
            // confirms with a message. cantuse blocks it the same way.
            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            button5.Enabled = false;
            TablehasLonStart = Convert.ToInt32(textBox1.Text); //经纬度是否在EXCEL中
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex; //经度列
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;  //纬度列
            NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex; //普通图标颜色
            NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;  //普通图标缩放
            NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;  //指向图片

            HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex; //选中图标颜色
            HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;  //选中图标缩放
            HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;  //指向图片

            NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;  //普通标签大小
            NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex; //普通标签颜色

            HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;  //选中标签大小
            HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex; //选中标签颜色

            NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex; //线颜色
            NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;  //线缩放

            HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;  //选中线颜色
            HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;  //选中线缩放
            // LineHight is the grid column read for per-row heights; it is used only when
            // comboBoxLineHight shows something other than its unselected text.
            LineHight = comboBoxLineHight.SelectedIndex;  //线高度列

            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();

            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString()); ;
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





            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            string linecontent = "";//整个线路经纬度通过逗号分断开
            string linedescriptiontemp = "";
            if (!isreg)
            {
                linedescriptiontemp += advertisement;
            }
            linedescriptiontemp += "这是" + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + "的线路";
            //此段用于KML数据描述部分
            int i1;
            // Each checked description column adds one table row holding its header text and that
            // column's cell in row aa. Both pass through SecurityElement.Escape, so <, >, &,
            // quotes and apostrophes become entities and do not end up as markup in the KML.
            for (i1 = 0; i1 < pointdescriptionarray.Count; i1++)
            {
                linedescriptiontemp = linedescriptiontemp + "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i1])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[i1]), aa].Value.ToString()) + "</td></tr>";
            }
            // The wrapping happens after the rows are added, so the advertisement and the route
            // sentence sit inside the table element, ahead of its first tr.
            linedescriptiontemp = "<table border=\"1\">" + linedescriptiontemp + "</table>";

            for (int j = LonLatStartRow - 1; j < dataGridView1.RowCount - 1; j++)//生成坐标点行列，第一个从0序列开始，所以要先减−1
            {

                if (Convert.ToString(dataGridView1[LongitudeColumn, j].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, j].Value).Trim() != "")
                {
                    // When the combo box is on its unselected text, every point uses
                    // LineHightNumbericUpdown; otherwise the text of the LineHight column in the
                    // same row is used, so a cell "35" gives "lon,lat,35". Only the coordinate
                    // cells are checked above, so a null height cell makes ToString throw here.
                    if (comboBoxLineHight.Text == "未选定")
                    {
                        LineHightd = LineHightNumbericUpdown.Value.ToString();
                    }
                    else
                    {
                        LineHightd = dataGridView1[LineHight, j].Value.ToString();
                    }
                    // The converter choice and tuple layout match the other overload; only the
                    // third value differs.
                    if (rB_dmsStyle.Checked) //如果度分秒格式
                    {
                        //计算每一个经纬度的值
                        linecontent = linecontent + dmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + "," + LineHightd + "\r\n";

                    }
                    else if (rb_dfmne.Checked) //如果度分分格式
                    {
                        linecontent = linecontent + PTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + "," + LineHightd + "\r\n";
                    }
                    else if (rbDMSLikeDStyle.Checked)
                    {
                        linecontent = linecontent + RTKdmf2d(dataGridView1[LongitudeColumn, j].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, j].Value.ToString()) + "," + LineHightd + "\r\n";
                    }
                    else
                    {
                        linecontent = linecontent + dataGridView1[LongitudeColumn, j].Value.ToString() + "," + dataGridView1[LatitudeColumn, j].Value.ToString() + "," + LineHightd + "\r\n";

                    }
                }
            }


            linestyletxt = cr.creatlinearraystyle(
            "ABC", ToHexColor(NormalLineColorButton8.BackColor).ToString(),
            NormalLineScalnumericUpDown6.Value.ToString(),
            ToHexColor(HighLightLineColorbutton9.BackColor),
            HighlighLineScalnumericUpDown8.Value.ToString());
            //最终生成KML代码：线图层
            saveFileDialog1.Filter = "KML文件|*.kml";
            
            // Everything above runs before the dialog opens. Choosing Cancel skips the write, and
            // the button is re-enabled afterwards.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                kmldata = conplacemarkname + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + linedescriptiontemp + this.textBox2.Text + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linecontent + lineplaceend;


                // The extension is checked on kmlFile, while the Document name is taken from
                // saveFileDialog1.FileName; both give "route" for a chosen name of route.kml.
                string kmlFile=this.saveFileDialog1.FileName;
                if (Path.GetExtension(kmlFile) != ".kml")
                {
                    kmlFile = kmlFile + ".kml";
                }
                File.WriteAllText(kmlFile, kmlstartconname +
                Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + kmldata + "</Document></kml>");
            }
            button5.Enabled = true;
            MessageBox.Show("已经生成");
        }


        /// <summary>
        /// Runs when the form loads. It first builds the folder tree, then sets the starting state
        /// of the buttons and menu items and switches more of them on for matching registry
        /// sub-keys or a listed USB serial. It then applies the launch counter to unregistered
        /// runs, loads the pushpin images, and finally records the matched sub-keys in is3, is2 and
        /// is1.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {

            #region GIS文件路径
            // strDirs[0] is the first logical drive, such as "C:\\", so the root becomes
            // C:\gisCovnertFile; an empty drive list would throw here.
            string[] strDirs = Directory.GetLogicalDrives();
            convertPath = strDirs[0] + "gisCovnertFile";//转换文件夹

            // Six format folders each get Point, Line, LineSegment and Polygon subfolders, giving
            // 24 leaf folders, all kept in fields.
            convertPathCad = convertPath + Path.DirectorySeparatorChar + "AutoCad";//点cad路径
            convertPathGml = convertPath + Path.DirectorySeparatorChar + "GML";//point路径mapinfo路径
            convertPathKml = convertPath + Path.DirectorySeparatorChar + "KML";//KML路径
            convertPathMapinfo = convertPath + Path.DirectorySeparatorChar + "mapinfo";//Mapinfo路径
            convertPathShp = convertPath + Path.DirectorySeparatorChar + "Eris Shape";
            convertPathGpx = convertPath + Path.DirectorySeparatorChar + "GPX";

            convertPathCadPoint = convertPath + Path.DirectorySeparatorChar + "AutoCad" + Path.DirectorySeparatorChar + "Point";//点cad路径
            convertPathGmlPoint = convertPath + Path.DirectorySeparatorChar + "GML" + Path.DirectorySeparatorChar + "Point";//cad路径mapinfo路径
            convertPathKmlPoint = convertPath + Path.DirectorySeparatorChar + "KML" + Path.DirectorySeparatorChar + "Point";//KML路径
            convertPathMapinfoPoint = convertPath + Path.DirectorySeparatorChar + "mapinfo" + Path.DirectorySeparatorChar + "Point";//Mapinfo路径
            convertPathShpPoint = convertPath + Path.DirectorySeparatorChar + "Eris Shape" + Path.DirectorySeparatorChar + "Point";
            convertPathGpxPoint = convertPath + Path.DirectorySeparatorChar + "GPX" + Path.DirectorySeparatorChar + "Point";

            convertPathCadLine = convertPath + Path.DirectorySeparatorChar + "AutoCad" + Path.DirectorySeparatorChar + "Line";
            convertPathGmlLine = convertPath + Path.DirectorySeparatorChar + "GML" + Path.DirectorySeparatorChar + "Line";//cad路径mapinfo路径
            convertPathKmlLine = convertPath + Path.DirectorySeparatorChar + "KML" + Path.DirectorySeparatorChar + "Line";//KML路径
            convertPathMapinfoLine = convertPath + Path.DirectorySeparatorChar + "mapinfo" + Path.DirectorySeparatorChar + "Line";//Mapinfo路径
            convertPathShpLine = convertPath + Path.DirectorySeparatorChar + "Eris Shape" + Path.DirectorySeparatorChar + "Line";
            convertPathGpxLine = convertPath + Path.DirectorySeparatorChar + "GPX" + Path.DirectorySeparatorChar + "Line";

            convertPathCadLineSegment = convertPath + Path.DirectorySeparatorChar + "AutoCad" + Path.DirectorySeparatorChar + "LineSegment";
            convertPathGmlLineSegment = convertPath + Path.DirectorySeparatorChar + "GML" + Path.DirectorySeparatorChar + "LineSegment";//cad路径mapinfo路径
            convertPathKmlLineSegment = convertPath + Path.DirectorySeparatorChar + "KML" + Path.DirectorySeparatorChar + "LineSegment";//KML路径
            convertPathMapinfoLineSegment = convertPath + Path.DirectorySeparatorChar + "mapinfo" + Path.DirectorySeparatorChar + "LineSegment";//Mapinfo路径
            convertPathShpLineSegment = convertPath + Path.DirectorySeparatorChar + "Eris Shape" + Path.DirectorySeparatorChar + "LineSegment";
            convertPathGpxLineSegment = convertPath + Path.DirectorySeparatorChar + "GPX" + Path.DirectorySeparatorChar + "LineSegment";

            convertPathCadPolygon = convertPath + Path.DirectorySeparatorChar + "AutoCad" + Path.DirectorySeparatorChar + "Polygon";//点cad路径
            convertPathGmlPolygon = convertPath + Path.DirectorySeparatorChar + "GML" + Path.DirectorySeparatorChar + "Polygon";//point路径mapinfo路径
            convertPathKmlPolygon = convertPath + Path.DirectorySeparatorChar + "KML" + Path.DirectorySeparatorChar + "Polygon";//KML路径
            convertPathMapinfoPolygon = convertPath + Path.DirectorySeparatorChar + "mapinfo" + Path.DirectorySeparatorChar + "Polygon";//Mapinfo路径
            convertPathShpPolygon = convertPath + Path.DirectorySeparatorChar + "Eris Shape" + Path.DirectorySeparatorChar + "Polygon";
            convertPathGpxPolygon = convertPath + Path.DirectorySeparatorChar + "GPX" + Path.DirectorySeparatorChar + "Polygon";

            // gisTemp sits beside the conversion root on the same drive, not inside it.
            gisTemp = strDirs[0] + "gisTempFile";
            // Parents are created before their subfolders, although Directory.CreateDirectory also
            // creates any missing parents and does nothing when the folder already exists.
            if (!Directory.Exists(convertPath))
            {
                Directory.CreateDirectory(convertPath);
            }
            if (!Directory.Exists(convertPathShp))
            {
                Directory.CreateDirectory(convertPathShp);
            }
            if (!Directory.Exists(convertPathMapinfo))
            {
                Directory.CreateDirectory(convertPathMapinfo);
            }
            if (!Directory.Exists(convertPathGml))
            {
                Directory.CreateDirectory(convertPathGml);
            }
            if (!Directory.Exists(convertPathCad))
            {
                Directory.CreateDirectory(convertPathCad);
            }
            if (!Directory.Exists(convertPathKml))
            {
                Directory.CreateDirectory(convertPathKml);
            }
            if (!Directory.Exists(convertPathGpx))
            {
                Directory.CreateDirectory(convertPathGpx);
            }
            if (!Directory.Exists(convertPathShpPoint))
            {
                Directory.CreateDirectory(convertPathShpPoint);
            }
            if (!Directory.Exists(convertPathMapinfoPoint))
            {
                Directory.CreateDirectory(convertPathMapinfoPoint);
            }
            if (!Directory.Exists(convertPathGmlPoint))
            {
                Directory.CreateDirectory(convertPathGmlPoint);
            }
            if (!Directory.Exists(convertPathCadPoint))
            {
                Directory.CreateDirectory(convertPathCadPoint);
            }
            if (!Directory.Exists(convertPathKmlPoint))
            {
                Directory.CreateDirectory(convertPathKmlPoint);
            }
            if (!Directory.Exists(convertPathGpxPoint))
            {
                Directory.CreateDirectory(convertPathGpxPoint);
            }
            if (!Directory.Exists(convertPathShpLine))
            {
                Directory.CreateDirectory(convertPathShpLine);
            }
            if (!Directory.Exists(convertPathMapinfoLine))
            {
                Directory.CreateDirectory(convertPathMapinfoLine);
            }
            if (!Directory.Exists(convertPathGmlLine))
            {
                Directory.CreateDirectory(convertPathGmlLine);
            }
            if (!Directory.Exists(convertPathCadLine))
            {
                Directory.CreateDirectory(convertPathCadLine);
            }
            if (!Directory.Exists(convertPathKmlLine))
            {
                Directory.CreateDirectory(convertPathKmlLine);
            }
            if (!Directory.Exists(convertPathGpxLine))
            {
                Directory.CreateDirectory(convertPathGpxLine);
            }
            if (!Directory.Exists(convertPathShpLineSegment))
            {
                Directory.CreateDirectory(convertPathShpLineSegment);
            }
            if (!Directory.Exists(convertPathMapinfoLineSegment))
            {
                Directory.CreateDirectory(convertPathMapinfoLineSegment);
            }
            if (!Directory.Exists(convertPathGmlLineSegment))
            {
                Directory.CreateDirectory(convertPathGmlLineSegment);
            }
            if (!Directory.Exists(convertPathCadLineSegment))
            {
                Directory.CreateDirectory(convertPathCadLineSegment);
            }
            if (!Directory.Exists(convertPathKmlLineSegment))
            {
                Directory.CreateDirectory(convertPathKmlLineSegment);
            }
            if (!Directory.Exists(convertPathGpxLineSegment))
            {
                Directory.CreateDirectory(convertPathGpxLineSegment);
            }
            if (!Directory.Exists(convertPathShpPolygon))
            {
                Directory.CreateDirectory(convertPathShpPolygon);
            }
            if (!Directory.Exists(convertPathMapinfoPolygon))
            {
                Directory.CreateDirectory(convertPathMapinfoPolygon);
            }
            if (!Directory.Exists(convertPathGmlPolygon))
            {
                Directory.CreateDirectory(convertPathGmlPolygon);
            }
            if (!Directory.Exists(convertPathCadPolygon))
            {
                Directory.CreateDirectory(convertPathCadPolygon);
            }
            if (!Directory.Exists(convertPathKmlPolygon))
            {
                Directory.CreateDirectory(convertPathKmlPolygon);
            }
            if (!Directory.Exists(convertPathGpxPolygon))
            {
                Directory.CreateDirectory(convertPathGpxPolygon);
            }
            if (!Directory.Exists(gisTemp))
            {
                Directory.CreateDirectory(gisTemp);
            }
            #endregion

            // Every export button starts disabled and chkboxModelDefault starts checked; the
            // sub-key scan and USB check below only ever switch items on.
            button4.Enabled = false;
            button5.Enabled = false;
            button6.Enabled = false;
            button7.Enabled = false;
            button16.Enabled = false;
            button17.Enabled = false;
            button18.Enabled = false;
            button19.Enabled = false;
            CreatModelButton.Enabled = false;

            chkboxModelDefault.Checked = true;

            以此模板批量生成ToolStripMenuItem.Enabled = false;
            生成多边形ToolStripMenuItem.Enabled = false;
            生成基站ToolStripMenuItem.Enabled = false;
            生成三维架空线路ToolStripMenuItem.Enabled = false;

            一键生成点线ToolStripMenuItem.Enabled = false;
            一键生成点线段ToolStripMenuItem.Enabled = false;
            一键生成点线段模型ToolStripMenuItem.Enabled = false;
            // Each sub-key name under retkey is compared with the values sr.GetRNum1 returns for
            // "3", "2" and "1", and any match sets isreg. The matches are checked independently,
            // so several keys give the union of their items. For example, "2" alone enables
            // button4, button5, button18 and button19, while "3" enables the rest but not button4.
            foreach (string str in retkey.GetSubKeyNames())
            {
                if (str == sr.GetRNum1("3"))
                {
                    isreg = true;
                    button5.Enabled = true;
                    button6.Enabled = true;
                    button7.Enabled = true;
                    button16.Enabled = true;
                    button17.Enabled = true;//加载模型
                    button18.Enabled = true;
                    button19.Enabled = true;
                    CreatModelButton.Enabled = true;

                    生成线段ToolStripMenuItem.Enabled = true;
                    生成线ToolStripMenuItem.Enabled = true;
                    生成多边形ToolStripMenuItem.Enabled = true;
                    生成基站ToolStripMenuItem.Enabled = true;
                    生成三维架空线路ToolStripMenuItem.Enabled = true;
                    以此模板批量生成ToolStripMenuItem.Enabled = true;

                    一键生成点线ToolStripMenuItem.Enabled = true;
                    一键生成点线段ToolStripMenuItem.Enabled = true;
                    一键生成点线段模型ToolStripMenuItem.Enabled = true;
                }
                if (str == sr.GetRNum1("2"))
                {
                    isreg = true;
                    button4.Enabled = true;
                    button5.Enabled = true;
                    button18.Enabled = true;
                    button19.Enabled = true;
                }
                if (str == sr.GetRNum1("1"))
                {
                    isreg = true;
                    button4.Enabled = true;
                    button5.Enabled = true;
                    button18.Enabled = true;
                }
            }



            #region 处理USB注册问题
            //获得U盘序列好与盘符的集合
            WindowsFormsApplication7.GetUSBSerailNumber aaa = new WindowsFormsApplication7.GetUSBSerailNumber();
            List<string> driveLetterSerail = aaa.matchDriveLetterWithSerial();
            // Each string from matchDriveLetterWithSerial is compared with every entry of
            // usbserailnumberList by exact, case-sensitive equality. A single match sets isreg,
            // clears cantuse and enables every listed button and menu item.
            foreach (string tt in driveLetterSerail)
            {
                foreach (string ttt in usbserailnumberList)
                {
                    if (tt.Equals(ttt))
                    {
                        isreg = true;
                        cantuse = false;
                        button4.Enabled = true;
                        button5.Enabled = true;
                        button6.Enabled = true;
                        button7.Enabled = true;
                        button16.Enabled = true;
                        button17.Enabled = true;
                        button18.Enabled = true;
                        button19.Enabled = true;
                        CreatModelButton.Enabled = true;
                        CreatModelButton.Enabled = true;
                        生成线段ToolStripMenuItem.Enabled = true;
                        生成线ToolStripMenuItem.Enabled = true;
                        生成多边形ToolStripMenuItem.Enabled = true;
                        生成基站ToolStripMenuItem.Enabled = true;
                        生成三维架空线路ToolStripMenuItem.Enabled = true;
                        以此模板批量生成ToolStripMenuItem.Enabled = true;

                        一键生成点线ToolStripMenuItem.Enabled = true;
                        一键生成点线段ToolStripMenuItem.Enabled = true;
                        一键生成点线段模型ToolStripMenuItem.Enabled = true;
                    }
                }
            }
            #endregion


            // Registered runs only get the welcome message and skip the counter.
            if (this.isreg)
            {
                MessageBox.Show("欢迎使用天下之大奇软件,软件文件夹内带详细说明书,或不清楚,请参看软件说明书");

            }
            else
            {
                // Registry.GetValue returns null when the key itself is missing, so the int cast
                // throws on a first run; the catch then shows a welcome and creates the value "cs"
                // as a DWord 0. If the key exists but the value doesn't, the default 0 is returned
                // instead.
                try
                {

                    int cs = (int)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\yanxianluqugaochen", "cs", 0);
                    MessageBox.Show("您已经使用了" + cs + "次！", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch
                {
                    MessageBox.Show("欢迎使用本软件！", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\yanxianluqugaochen", "cs", 0, Microsoft.Win32.RegistryValueKind.DWord);

                }
                // The counter is read again after the try, so a freshly created 0 is counted too.
                // The first run writes 1, run 30 reads 29 and writes 30, and run 31 reads 30 and
                // is locked.
                int i = (int)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\yanxianluqugaochen", "cs", 0);
                if (i < 30)
                {
                    int csjs = i + 1;
                    Microsoft.Win32.Registry.SetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\yanxianluqugaochen", "cs", csjs);
                }
                else
                {
                    // At the limit, every export button and menu item is turned off and cantuse is
                    // set, which also makes both button5_Click overloads return at once.
                    button4.Enabled = false;
                    button5.Enabled = false;
                    button6.Enabled = false;
                    button7.Enabled = false;
                    button16.Enabled = false;
                    button17.Enabled = false;
                    button18.Enabled = false;
                    button19.Enabled = false;
                    CreatModelButton.Enabled = false;
                    chkboxModelDefault.Checked = true;

                    生成线段ToolStripMenuItem.Enabled = false;
                    生成线ToolStripMenuItem.Enabled = false;
                    生成多边形ToolStripMenuItem.Enabled = false;
                    生成基站ToolStripMenuItem.Enabled = false;
                    生成三维架空线路ToolStripMenuItem.Enabled = false;
                    以此模板批量生成ToolStripMenuItem.Enabled = false;

                    一键生成点线ToolStripMenuItem.Enabled = false;
                    一键生成点线段ToolStripMenuItem.Enabled = false;
                    一键生成点线段模型ToolStripMenuItem.Enabled = false;
                    cantuse = true;
                    DialogResult choiceu = MessageBox.Show("试用次数已到！您是否需要注册？", "信息", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    // Choosing Yes opens photo2kml.Form2 modally, so loading pauses until it
                    // closes; No only shows a message.
                    if (choiceu == DialogResult.Yes)
                    {
                        photo2kml.Form2 neweis = new photo2kml.Form2();
                        neweis.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("很抱歉，你使用的功能有限制，有你的支持，我们才能开发出更强大的软件,感谢长久以来对我们关注，你还可以继续使用部分功能！");
                    }

                }
            }
            // The default normal and highlight icons load from the pushpin folder under the
            // startup path, and each image's Tag keeps the file path it was read from.
            // Image.FromFile throws if a file is missing, which ends the load handler here.
            NormalIcon.BackgroundImage = Image.FromFile(Path.Combine(Application.StartupPath + Path.DirectorySeparatorChar + "图标" + Path.DirectorySeparatorChar + "pushpin", "ylw-pushpin.png"));
            NormalIcon.BackgroundImage.Tag = Path.Combine(Application.StartupPath + Path.DirectorySeparatorChar + "图标" + Path.DirectorySeparatorChar + "pushpin", "ylw-pushpin.png");
            HiglightIcon.BackgroundImage = Image.FromFile(Path.Combine(Application.StartupPath + Path.DirectorySeparatorChar + "图标" + Path.DirectorySeparatorChar + "pushpin", "red-pushpin.png"));
            HiglightIcon.BackgroundImage.Tag = Path.Combine(Application.StartupPath + Path.DirectorySeparatorChar + "图标" + Path.DirectorySeparatorChar + "pushpin", "red-pushpin.png");
            // This is a static setting: it turns off the cross-thread access check for every
            // control in the process, not only this form.
            Control.CheckForIllegalCrossThreadCalls = false;

            // A second scan of the same sub-keys records each matched argument in its own flag,
            // independent of the USB and counter results above.
            foreach (string str in retkey.GetSubKeyNames())
            {
                if (str == sr.GetRNum1("3"))
                {
                    is3 = true;
                }
                if (str == sr.GetRNum1("2"))
                {
                    is2 = true;
                }
                if (str == sr.GetRNum1("1"))
                {
                    is1 = true;
                }
            }
        }
    }
}
