/*
 * Loads Access tables into the grid, rewrites grid coordinates in place, and turns grid rows into
 * KML lines, points and models, saved as .kml or packed into .kmz. Most actions first copy the
 * current control values into shared form fields (start row, coordinate columns, style indexes,
 * checked attribute columns) and clear shared text buffers, then walk the grid rows from the
 * chosen start row. The three-line builders read one coordinate list from the grid and derive two
 * more with PolylineBuffer at one and two times a distance, each tied to its own style id.
 * button36_Click and the createPointLineAnd3d20151025 overloads join point, line and model
 * fragments into one document, write it, zip it with the paths in pics and delete the plain .kml.
 * datapath, set by button30_Click, is the database the table and SQL actions read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using DXJ.Teresa.GIS.Buffer;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Chooses the Access database used by the table, column and SQL actions. On OK the chosen
        /// file becomes datapath; on cancel datapath falls back to point.mdb in the startup folder.
        /// In both cases comboBox3 is filled with the table names of that file.
        /// </summary>
        private void button30_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "access文件|*.mdb";
            openFileDialog1.InitialDirectory = Application.StartupPath;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // datapath is a form field, so comboBox3_SelectedIndexChanged and button31_Click
                // later read this same file.
                datapath = openFileDialog1.FileName;

                ACCESS连接类.ConnDbForAcccess actest = new ACCESS连接类.ConnDbForAcccess(datapath);

                // The empty second argument is passed as shown to GetShemaTableName; the returned
                // list becomes the table choices.
                comboBox3.DataSource = GetShemaTableName(datapath, "");
            }
            else
            {

                // Cancelling is not an abort: the default database is loaded and the notice is
                // shown after the list is filled.
                datapath = Application.StartupPath + "\\point.mdb";
                ACCESS连接类.ConnDbForAcccess actest = new ACCESS连接类.ConnDbForAcccess(datapath);

                comboBox3.DataSource = GetShemaTableName(datapath, "");

                MessageBox.Show("无法选择数据库，使用默认数据库，选择数据库功能为专业版本功能");
            }
        }

        /// <summary>
        /// Lists the columns of the table picked in comboBox3, read from datapath. SelectedItem
        /// must be set, since ToString is called on it directly.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkedListBox1.DataSource = GetTableColumn(datapath, comboBox3.SelectedItem.ToString(), "");
        }

        /// <summary>
        /// Runs the text in textBox3SQL against datapath and shows the resulting table in the grid.
        /// </summary>
        private void button31_Click(object sender, EventArgs e)
        {
            ACCESS连接类.ConnDbForAcccess actest = new ACCESS连接类.ConnDbForAcccess(datapath);
            try
            {
                dataGridView1.DataSource = actest.SelectToDataTable(textBox3SQL.Text);
            }
            catch (Exception ex)
            {

                // A failing query only shows the exception text; the grid keeps whatever it held
                // before.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            // Runs whether or not the query succeeded, so settings are rebuilt from the new result
            // or from the previous grid contents.
            initializeSettingFromDataGridView(dataGridView1);

        }

        /// <summary>
        /// Checks every item in checkedListBoxTable.
        /// </summary>
        private void button33_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {
                checkedListBoxTable.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Inverts the check state of each item in checkedListBoxTable: checked items become
        /// unchecked and the rest become checked.
        /// </summary>
        private void button32_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {
                if (checkedListBoxTable.GetItemChecked(i))
                {
                    checkedListBoxTable.SetItemChecked(i, false);
                }
                else
                {
                    checkedListBoxTable.SetItemChecked(i, true);
                }
            }
        }





        #region 钻地点线面的方法


        /// <summary>
        /// 重新设置坐标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button34_Click(object sender, EventArgs e)
        {
            // cantuse blocks the whole action; nothing below runs and no grid value changes.
            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;

            }


            #region 原button4_click的内容

            // The model button stays disabled after this handler; nothing here turns it back on.
            CreatModelButton.Enabled = false;
            // Convert.ToInt32 throws FormatException if textBox1 or textBox6 is not a whole
            // number, which stops the handler before any grid value changes.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // The box holds a 1-based row number; the loop below subtracts one more. Example:
            // textBox6 = "3" gives LonLatStartRow = 2 and the loop starts at grid row 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;

            #region 获取坐标的各列的索引

            // Column indexes come from the combo selection position, so the combo items must be in
            // the same order as the grid columns; -1 means nothing is selected.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

            #endregion

            #region 获取图标属性


            // The style choices are stored as combo indexes in shared fields, not as values, for
            // later builders to read.
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;

            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;
            #endregion

            #region 获取标签属性
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;


            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;
            #endregion

            #region 线样式
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;


            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;


            #endregion


            modelHeadingIndex = modelHeadingcomboBox2.SelectedIndex;


            #region 初始化各变量

            // Resets the shared attribute lists and text buffers so values from a previous run do
            // not carry over.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";
            modelist.Clear();

            #endregion

            #region 获取要输出的属性数据

            // Records the positions of the checked name columns as text. Example: items 0 and 2
            // checked give "0" and "2".
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i) == true)
                {
                    pointnamearray.Add(i.ToString());

                }

            }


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

            #endregion

            #endregion
            // Rows are rewritten in place, so running this handler twice applies the conversion
            // twice to the same cells.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {

                // Only the longitude cell is tested for content; a row with a blank or missing
                // longitude is left unchanged.
                if ((dataGridView1[LongitudeColumn, i].Value != null) && (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != ""))
                {
                    oldLon = dataGridView1[LongitudeColumn, i].Value.ToString();
                    oldLat = dataGridView1[LatitudeColumn, i].Value.ToString();

                    // The fixed arguments are passed as they stand; the result is expected as
                    // "lon,lat" text and is split on its comma below.
                    newLonLat = ConvertDistanceToLogLat(0.00824f, oldLon, oldLat, Convert.ToDouble(84.15), true);


                    // The converted values are written back as strings over the original cells, so
                    // the grid itself carries the new coordinates for later exports.
                    dataGridView1[LongitudeColumn, i].Value = newLonLat.Split(',')[0];
                    dataGridView1[LatitudeColumn, i].Value = newLonLat.Split(',')[1];

                }


            }


        }

        #region 创建ThreeLine


        /// <summary>
        ///样式1 创建线和其他线型，此版本只有线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button35_Click(object sender, EventArgs e)
        {
            createThreedLine(firstline.BackColor, secondline.BackColor, thirdline.BackColor, textBox3.Text);

        }

        /// <summary>
        /// 1、生成3条线，可用于制作挖沟管线的警示效果。线与线是等距。
        /// </summary>
        /// <param name="linecolor"></param>
        /// <param name="line1color"></param>
        /// <param name="line2color"></param>
        /// <param name="linedistance"></param>
        public void createThreedLine(System.Drawing.Color linecolor, System.Drawing.Color line1color, System.Drawing.Color line2color, string linedistance)
        {

            // Shows the notice and returns before any field is changed or any file is written.
            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;

            }

            #region 按原按钮5的功能执行
            // Copies the same settings as button34_Click into shared fields; the line itself only
            // uses the start row and the coordinate columns.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            #region 获取坐标的各列的索引
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            #endregion
            #region 获取图标属性


            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;

            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;
            #endregion
            #region 获取标签属性
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;


            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;
            #endregion
            #region 线样式

            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;


            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            #endregion

            // Lists are cleared before refilling, so columns unchecked since the last run drop
            // out.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            #region 获取要输出的属性数据
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i) == true)
                {
                    pointnamearray.Add(i.ToString());

                }

            }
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

            #endregion

            #endregion

            // All KML and coordinate buffers are shared fields; clearing them first keeps text
            // from an earlier run out of this file.
            kmldata = "";
            kmldata1 = "";
            kmldata2 = "";
            kmldata3 = "";
            kmldata4 = "";
            kmldata5 = "";


            linecolcet = "";
            linestyletxt = "";
            linestyletxt1 = "";
            linestyletxt2 = "";

            linepointarray = "";
            linepointarray1 = "";
            linepointarray2 = "";
            linedesctition = "";


            // Unregistered copies prefix the line description with the advertisement text.
            if (isreg == false)
            {
                linedesctition += advertisement;
            }
            // The description names the first data row and the row two before the end of the grid,
            // through creatpointname.
            linedesctition += "这是" + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + "的线路";
            // The loop stops one short of RowCount, so the last grid row is never read. Each kept
            // row adds "lon,lat,height" plus CRLF; for example "120.1,30.2,0" when the height box
            // is 0.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
            {
                // Rows with a blank longitude or latitude are skipped, so the line runs straight
                // from the previous kept point to the next.
                if ((dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "") && (dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != ""))
                {
                    // Degree-minute input takes precedence over the PTK and RTK formats when
                    // several boxes are checked; with none checked the cell text is used as
                    // decimal degrees.
                    if (checkBox5DMS.Checked == true)
                    {

                        linepointarray += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";

                    }
                    else if (PTKcheckBox5.Checked == true)
                    {

                        linepointarray += PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";

                    }
                    else if (RTKcheckBox5.Checked == true)
                    {
                        linepointarray += RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";
                    }
                    else
                    {
                        linepointarray += dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value + "\r\n";

                    }
                }


            }
            if (linedistance != "0" && linedistance != "")
            {

                linepointarray1 = PolylineBuffer.GetLeftBufferEdgeCoordsToKMLPlacemark(linepointarray.TrimEnd(), Convert.ToDouble(linedistance)).Replace(",0", "," + line2HeightnumericUpDown17.Value);
                linepointarray2 = PolylineBuffer.GetLeftBufferEdgeCoordsToKMLPlacemark(linepointarray.TrimEnd(), Convert.ToDouble(linedistance) * 2).Replace(",0", "," + line3HeightnumericUpDown18.Value);
            }
            else
            {
                linepointarray1 = linepointarray.Replace(",0", "," + line2HeightnumericUpDown17.Value);
                linepointarray2 = linepointarray.Replace(",0", "," + line3HeightnumericUpDown18.Value);
            }

            linepointarray = linepointarray.Replace(",0", "," + line1HeightnumericUpDown16.Value);



            // The style ids "ABC", "ABC1" and "ABC2" must match the #ABC, #ABC1 and #ABC2 styleUrl
            // values in the placemarks below. The normal and highlight colours are the same; only
            // the widths come from separate boxes.
            linestyletxt = cr.creatlinearraystyle("ABC", ToHexColor(linecolor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(linecolor), HighlighLineScalnumericUpDown8.Value.ToString());
            linestyletxt1 = cr.creatlinearraystyle("ABC1", ToHexColor(line1color).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(line1color), HighlighLineScalnumericUpDown8.Value.ToString());
            linestyletxt2 = cr.creatlinearraystyle("ABC2", ToHexColor(line2color).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(line2color), HighlighLineScalnumericUpDown8.Value.ToString());

            saveFileDialog1.Filter = "KML文件|*.kml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {

                //创建kml文件
                kmldata = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线1" + creatpointname(dataGridView1.RowCount - 3) +
                           condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray + lineplaceend;
                kmldata1 = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线2" + creatpointname(dataGridView1.RowCount - 3) +
                            condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC1</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray1 + lineplaceend;
                kmldata2 = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线3" + creatpointname(dataGridView1.RowCount - 3) +
                            condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC2</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray2 + lineplaceend;

                // Each placemark is also passed to km.kmllinetomanylines with its style id, and
                // the result is appended after the three single placemarks.
                kmldata3 = km.kmllinetomanylines(kmldata, "ABC");
                kmldata4 = km.kmllinetomanylines(kmldata1, "ABC1");
                kmldata5 = km.kmllinetomanylines(kmldata2, "ABC2");

                string path = saveFileDialog1.FileName;
                // The extension check is exact, so a name such as "a.KML" gets ".kml" appended as
                // well.
                if (Path.GetExtension(path) != ".kml")
                {
                    path = path + ".kml";
                }
                // The document name comes from the chosen file name without extension; styles come
                // first, then placemarks.
                System.IO.File.WriteAllText(path, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linestyletxt1 + linestyletxt2 + kmldata + kmldata1 + kmldata2 + kmldata3 + kmldata4 + kmldata5 + "</Document></kml>");

            }
        }


        /// <summary>
        /// Builds the same three styles and line placemarks as createThreedLine, but returns them
        /// as one fragment without a file header, closing tags or save dialog. Returns null when
        /// cantuse is set; appending a null string to a StringBuilder adds nothing.
        /// </summary>
        public string createThreedLinereturnData2015105(System.Drawing.Color linecolor, System.Drawing.Color line1color, System.Drawing.Color line2color, string linedistance)
        {

            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return null;
            }
            #region 按原按钮5的功能执行
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // Same 1-based to index conversion as in createThreedLine; a non-numeric textBox6
            // throws here.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            #region 获取坐标的各列的索引
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            #endregion
            #region 获取图标属性


            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;

            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;
            #endregion
            #region 获取标签属性
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;


            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;
            #endregion
            #region 线样式

            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;


            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            #endregion

            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            #region 获取要输出的属性数据
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i) == true)
                {
                    pointnamearray.Add(i.ToString());

                }

            }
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

            #endregion

            #endregion

            kmldata = "";
            kmldata1 = "";
            kmldata2 = "";
            kmldata3 = "";
            kmldata4 = "";
            kmldata5 = "";


            linecolcet = "";
            linestyletxt = "";
            linestyletxt1 = "";
            linestyletxt2 = "";

            linepointarray = "";
            linepointarray1 = "";
            linepointarray2 = "";
            linedesctition = "";


            if (isreg == false)
            {
                linedesctition += advertisement;
            }
            // The description is built before the loop, so it names rows by position whether or
            // not those rows hold coordinates.
            linedesctition += "这是" + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + "的线路";
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
            {
                if ((dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "") && (dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != ""))
                {
                    // Same format precedence as createThreedLine's loop, so both builders give
                    // identical coordinates for the same grid.
                    if (checkBox5DMS.Checked == true)
                    {

                        linepointarray += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";

                    }
                    else if (PTKcheckBox5.Checked == true)
                    {

                        linepointarray += PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";

                    }
                    else if (RTKcheckBox5.Checked == true)
                    {
                        linepointarray += RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value + "\r\n";
                    }
                    else
                    {
                        linepointarray += dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value + "\r\n";

                    }
                }


            }
            // Spacing rules match createThreedLine: "0" or empty gives overlapping lines at
            // different heights, and other text must parse as a number.
            if (linedistance != "0" && linedistance != "")
            {

                linepointarray1 = PolylineBuffer.GetLeftBufferEdgeCoordsToKMLPlacemark(linepointarray.TrimEnd(), Convert.ToDouble(linedistance)).Replace(",0", "," + line2HeightnumericUpDown17.Value);
                linepointarray2 = PolylineBuffer.GetLeftBufferEdgeCoordsToKMLPlacemark(linepointarray.TrimEnd(), Convert.ToDouble(linedistance) * 2).Replace(",0", "," + line3HeightnumericUpDown18.Value);
            }
            else
            {
                linepointarray1 = linepointarray.Replace(",0", "," + line2HeightnumericUpDown17.Value);
                linepointarray2 = linepointarray.Replace(",0", "," + line3HeightnumericUpDown18.Value);
            }

            // The main line gets its height last, after the derived lines have been built from the
            // unreplaced text.
            linepointarray = linepointarray.Replace(",0", "," + line1HeightnumericUpDown16.Value);



            linestyletxt = cr.creatlinearraystyle("ABC", ToHexColor(linecolor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(linecolor), HighlighLineScalnumericUpDown8.Value.ToString());
            linestyletxt1 = cr.creatlinearraystyle("ABC1", ToHexColor(line1color).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(line1color), HighlighLineScalnumericUpDown8.Value.ToString());
            linestyletxt2 = cr.creatlinearraystyle("ABC2", ToHexColor(line2color).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(line2color), HighlighLineScalnumericUpDown8.Value.ToString());

            //创建kml文件
            kmldata = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线1" + creatpointname(dataGridView1.RowCount - 3) +
                       condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray + lineplaceend;
            kmldata1 = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线2" + creatpointname(dataGridView1.RowCount - 3) +
                        condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC1</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray1 + lineplaceend;
            kmldata2 = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线3" + creatpointname(dataGridView1.RowCount - 3) +
                        condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC2</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray2 + lineplaceend;

            kmldata3 = km.kmllinetomanylines(kmldata, "ABC");
            kmldata4 = km.kmllinetomanylines(kmldata1, "ABC1");
            kmldata5 = km.kmllinetomanylines(kmldata2, "ABC2");

            // The order is styles, then the three placemarks, then the three kmllinetomanylines
            // results; callers wrap this fragment in the document header and closing tags.
            return linestyletxt + linestyletxt1 + linestyletxt2 + kmldata + kmldata1 + kmldata2 + kmldata3 + kmldata4 + kmldata5;
        }

        private void firstline_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                firstline.BackColor = colorDialog1.Color;
            }
        }

        private void secondline_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                secondline.BackColor = colorDialog1.Color;
            }
        }

        private void thirdline_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                thirdline.BackColor = colorDialog1.Color;
            }
        }
        #endregion




        /// <summary>
        /// Checking the box fills the model path with model\SUPreview2.dae under the startup
        /// folder; unchecking leaves the current text.
        /// </summary>
        private void chkboxModelDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (chkboxModelDefault.Checked == true)
            {

                ShareModePathtextBox2.Text = Application.StartupPath + Path.DirectorySeparatorChar + "model" + Path.DirectorySeparatorChar + "SUPreview2.dae";

            }
        }


        #endregion



        /// <summary>
        /// Builds the point, three-line and model fragments, joins them into one KML document, and
        /// on save packs it with the paths in pics into a .kmz next to it.
        /// </summary>
        private void button36_Click(object sender, EventArgs e)
        {
            // pics is cleared first, so it holds only paths added during this run; the KML path is
            // added after the file is written.
            pics.Clear();
            if (cantuse)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");

            }
            saveFileDialog1.Filter = "KML或KMZ文件|*.kml";

            // All three fragments are built before the save dialog opens, so cancelling the dialog
            // discards them without writing anything.
            string pointstyle = createPointStyleAndData20151021();

            string linestyle = createThreedLinereturnData2015105(firstline.BackColor, secondline.BackColor, thirdline.BackColor, textBox3.Text);
            // The two fixed numbers are passed unchanged to the model builder.
            string modelstyle = CreatModelStyleAndData2015105(-3.331441437215629E-05, 3.331441437215629E-05);

            // The fragments are appended in a fixed order: points, lines, models, then the closing
            // tags.
            var doc = new System.Text.StringBuilder();
            doc.Append(kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>");
            doc.Append(pointstyle);
            doc.Append(linestyle);
            doc.Append(modelstyle);
            doc.Append("</Document></kml>");
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                if (Path.GetExtension(path) != ".kml")
                {
                    path = path + ".kml";
                }
                System.IO.File.WriteAllText(path, doc.ToString());
                pics.Add(path);


                // Entries are deduplicated before zipping, and each one is stored at the archive
                // root because the directory argument is empty.
                ZipFile zip = new ZipFile();
                pics = DedupStringList(pics);
                var arrayList = pics.OfType<string>();

                try
                {
                    zip.AddFiles(arrayList, "");


                    // The archive takes the KML path with its extension changed, e.g. "site.kml"
                    // becomes "site.kmz".
                    zip.Save(Path.ChangeExtension(path, ".kmz"));

                    // The .kml is deleted only after the archive is saved; if adding or saving
                    // throws, the exception text is shown and the .kml stays on disk.
                    File.Delete(path);

                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
                // Clears pics so paths from this export do not end up in the next archive.
                pics.Clear();
                arrayList = pics.OfType<string>();

            }

        }




        /// <summary>
        /// 生成点、线和3D模型并打包为KMZ文件
        /// </summary>
        /// <param name="iscreatepoint">是否创建点</param>
        /// <param name="iscreateline">是否创建线</param>
        /// <param name="iscreate3d">是否创建3D模型</param>
        /// <param name="savepath">另存文件的路径</param>
        public void createPointLineAnd3d20151025(bool iscreatepoint, bool iscreateline, bool iscreate3d, string savepath)
        {
            // pics starts empty for this export; the written KML path is added to it before
            // zipping.
            pics.Clear();
            if (cantuse)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");

            }

            saveFileDialog1.Filter = "KML或KMZ文件|*.kml";


            // All three builders run whatever the flags are; the flags only decide which fragments
            // go into the document.
            string pointstyle = createPointStyleAndData20151021();


            string linestyle = createlinesegment20151025noxmlheader();


            string modelstyle = CreatModelStyleAndData2015105();

            var doc = new System.Text.StringBuilder();
            // The document name still comes from saveFileDialog1.FileName, not from savepath.
            doc.Append(kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>");
            if (iscreatepoint)
            {
                doc.Append(pointstyle);
            }

            if (iscreateline)
            {
                doc.Append(linestyle);
            }

            if (iscreate3d)
            {
                doc.Append(modelstyle);
            }

            doc.Append("</Document></kml>");


            // No dialog is shown; savepath is used as given. Example: "C:\out\site" writes
            // "C:\out\site.kml", then "C:\out\site.kmz", and deletes the .kml.
            string path = savepath;


            if (Path.GetExtension(path) != ".kml")
            {
                path = path + ".kml";
            }
            System.IO.File.WriteAllText(path, doc.ToString());
            pics.Add(path);
            // Zipping follows button36_Click: deduplicated entries at the archive root, .kml
            // removed only after a successful save.
            ZipFile zip = new ZipFile();
            pics = DedupStringList(pics);
            var arrayList = pics.OfType<string>();

            try
            {
                zip.AddFiles(arrayList, "");


                zip.Save(Path.ChangeExtension(path, ".kmz"));

                File.Delete(path);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            // Clears pics so the next export starts with no leftover paths.
            pics.Clear();
            arrayList = pics.OfType<string>();

        }

        /// <summary>
        /// 生成点、线和3D模型并打包为KMZ文件
        /// </summary>
        /// <param name="iscreatepoint">是否创建点</param>
        /// <param name="iscreateline">是否创建线</param>
        /// <param name="iscreate3d">是否创建3D模型</param>
        /// <param name="isThumb">是否输出缩略图</param>
        /// <param name="savepath">另存文件的路径</param>
        public void createPointLineAnd3d20151025(bool iscreatepoint, bool iscreateline, bool iscreate3d, bool isThumb, string savepath)
        {
            // Same flow as the four-argument overload; the only difference is that isThumb goes to
            // the point builder.
            pics.Clear();
            if (cantuse)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");

            }

            saveFileDialog1.Filter = "KML或KMZ文件|*.kml";


            // isThumb reaches only the point fragment; the line and model fragments are built as
            // in the other overload.
            string pointstyle = createPointStyleAndData20151021(isThumb);


            string linestyle = createlinesegment20151025noxmlheader();


            string modelstyle = CreatModelStyleAndData2015105();

            var doc = new System.Text.StringBuilder();
            // As in the other overload, the document name comes from the dialog's file name while
            // the file itself goes to savepath.
            doc.Append(kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>");
            if (iscreatepoint)
            {
                doc.Append(pointstyle);
            }

            if (iscreateline)
            {
                doc.Append(linestyle);
            }

            if (iscreate3d)
            {
                doc.Append(modelstyle);
            }

            doc.Append("</Document></kml>");


            string path = savepath;


            // An exact ".kml" match is needed; any other extension, including an upper-case one,
            // gets ".kml" added.
            if (Path.GetExtension(path) != ".kml")
            {
                path = path + ".kml";
            }
            System.IO.File.WriteAllText(path, doc.ToString());
            pics.Add(path);
            ZipFile zip = new ZipFile();
            pics = DedupStringList(pics);
            var arrayList = pics.OfType<string>();

            try
            {
                zip.AddFiles(arrayList, "");


                // The .kmz is written beside the .kml and the .kml is deleted only if the save
                // succeeds; on failure the exception text is shown and the .kml remains.
                zip.Save(Path.ChangeExtension(path, ".kmz"));

                File.Delete(path);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            pics.Clear();
            arrayList = pics.OfType<string>();

        }
    }
}
