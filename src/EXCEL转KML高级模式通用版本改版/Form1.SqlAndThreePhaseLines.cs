/*
 * Form1 handlers and builders that load coordinate rows into dataGridView1 and turn them into KML
 * or KMZ files. Rows come in by choosing an Access .mdb (button30), picking a table to list its
 * columns, and running the SQL typed in textBox3SQL (button31). Line building reads the grid rows
 * from textBox6's start row, formats each coordinate pair by the chosen radio-button style, and
 * builds three styled line placemarks that are either parallel offsets or copies of one path.
 * Point, line and model fragments are then joined into one document that is zipped with the files
 * collected in pics. All steps share state held in Form1 fields (datapath, the linepointarray and
 * kmldata strings, the column-index lists, pics), so each builder resets those fields before
 * refilling them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;




namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Lets the user pick an Access database and binds its table names to comboBox3; datapath
        /// set here is what the table, column and SQL handlers below read.
        /// </summary>
        private void button30_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.Filter = "access文件|*.mdb";
            this.openFileDialog1.InitialDirectory = System.Windows.Forms.Application.StartupPath;
            // On cancel it falls back to point.mdb in the startup folder, binds that file's tables
            // the same way and shows a notice that the default database is in use.
            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                datapath = this.openFileDialog1.FileName;
                ACCESS连接类.ConnDbForAcccess constate = new ACCESS连接类.ConnDbForAcccess(datapath);
                this.comboBox3.DataSource = GetShemaTableName(datapath, "");
            }
            else { datapath = System.Windows.Forms.Application.StartupPath + @"\point.mdb"; ACCESS连接类.ConnDbForAcccess constate = new ACCESS连接类.ConnDbForAcccess(datapath); this.comboBox3.DataSource = GetShemaTableName(datapath, ""); MessageBox.Show("未选定法选择数据库，使用默认数据库，选择数据库功能为专业版本功能"); }
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the columns of the selected table from the file in datapath; this expects a
            // table to be selected, since SelectedItem.ToString() is called without a null check.
            List<string> tablecolumnstr = new List<string>(GetTableColumn(datapath, comboBox3.SelectedItem.ToString(), ""));
            checkedListBox1.DataSource = tablecolumnstr;

        }

        /// <summary>
        /// Runs the SQL text from textBox3SQL against the current datapath database and shows the
        /// result in dataGridView1.
        /// </summary>
        private void button31_Click(object sender, EventArgs e)
        {
            ACCESS连接类.ConnDbForAcccess constate = new ACCESS连接类.ConnDbForAcccess(datapath);

            try
            {
                // If the query throws, the exception text is shown and the grid keeps whatever it
                // showed before.
                dataGridView1.DataSource = constate.SelectToDataTable(textBox3SQL.Text);
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.ToString());
            }
            // Runs after the try/catch whether or not the query succeeded, so the settings are
            // rebuilt from whatever the grid holds.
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
        /// Inverts the checked state of each item in checkedListBoxTable, one item at a time.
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

        /// <summary>
        /// Rewrites the longitude and latitude cells of the grid in place with values returned by
        /// ConvertDistanceToLogLat, after reloading the style and column settings from the form.
        /// </summary>
        private void button34_Click(object sender, EventArgs e)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
            }
            else
            {
                // CreatModelButton is disabled here and this method does not enable it again.
                CreatModelButton.Enabled = false;
                // Convert.ToInt32 throws on empty or non-numeric text in textBox1 or textBox6.
                TablehasLonStart = Convert.ToInt32(textBox1.Text);
                // The stored start row is one less than the number typed, and the loop below
                // subtracts one more: typing 3 gives LonLatStartRow 2 and the loop begins at grid
                // index 1.
                LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
                LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
                LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
                //地图样式部分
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
                //■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■部分
                modelHeadingIndex = modelHeadingcomboBox2.SelectedIndex;
                // Clears the column lists and the text buffers so no output from an earlier run is
                // carried into the next build.
                pointnamearray.Clear();
                pointdescriptionarray.Clear();
                pointpicturearray.Clear();
                description = "";
                yyfg = "";
                kmldata = "";
                IconSyle = "";
                plackname = "";
                modelist.Clear();
                // Each list stores the index of every checked column as a string, for example "0"
                // and "2" when the first and third items are checked.
                for (int i = 0; i < IconNameColumns.Items.Count; i++)
                {
                    if (IconNameColumns.GetItemChecked(i))
                        pointnamearray.Add(i.ToString());
                }
                for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
                {
                    if (IconInnerTextColumns.GetItemChecked(i))
                        pointdescriptionarray.Add(i.ToString());
                }
                for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
                {
                    if (IconInnerImageColumns.GetItemChecked(i))
                        pointpicturearray.Add(i.ToString());
                }
                //■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    if (dataGridView1[LongitudeColumn, i].Value != null)
                    {
                        if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            oldLon = dataGridView1[LongitudeColumn, i].Value.ToString();
                            oldLat = dataGridView1[LatitudeColumn, i].Value.ToString();
                            newLonLat = ConvertDistanceToLogLat(0.00824f, oldLon, oldLat, 84.15, false);
                            // The converter returns one "lon,lat" string, split at the comma back
                            // into the two cells; because the grid itself is changed, running this
                            // again converts the already converted values a second time.
                            dataGridView1[LongitudeColumn, i].Value = newLonLat.Split(',')[0];
                            dataGridView1[LatitudeColumn, i].Value = newLonLat.Split(',')[1];
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Builds the three-line KML file using the colors shown on the three color buttons and the
        /// offset distance typed in textBox3.
        /// </summary>
        private void button35_Click(object sender, EventArgs e)
        {
            createThreedLine(firstline.BackColor,secondline.BackColor,thirdline.BackColor,textBox3.Text);
        }
        //自定义创建线路的程序

        public void createThreedLine(Color linecolor,Color line1color,Color line2color, string linedistance)
        {
            // When cantuse is set only the grid reading is skipped; the offset, style and save
            // steps further down still run on the fields as they stand.
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
            }
            else
            {
                // Loads the same settings from the form as button34, so changes made on the form
                // take effect without any separate apply step.
                TablehasLonStart = Convert.ToInt32(textBox1.Text);
                LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
                LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
                LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
                //地图样式部分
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
                //■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■部分
                pointnamearray.Clear();
                pointdescriptionarray.Clear();
                pointpicturearray.Clear();
                for (int i = 0; i < IconNameColumns.Items.Count; i++)
                {
                    if (IconNameColumns.GetItemChecked(i))
                        pointnamearray.Add(i.ToString());
                }
                for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
                {
                    if (IconInnerTextColumns.GetItemChecked(i))
                        pointdescriptionarray.Add(i.ToString());
                }
                for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
                {
                    if (IconInnerImageColumns.GetItemChecked(i))
                        pointpicturearray.Add(i.ToString());
                }
                //■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■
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
                // Unregistered copies get the advertisement text placed ahead of the route
                // description in all three placemarks.
                if (!isreg)
                {
                    linedesctition += advertisement;
                }
                // The description names the route from the first data row to row RowCount - 3
                // through creatpointname, using the column lists filled above.
                linedesctition += "这是" + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + "的线路";
                // The loop stops one row before RowCount, so the grid's last row is never read.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
                {
                    // Both cells must hold a value here: a null cell makes Value.ToString() throw,
                    // while a blank one just skips the row.
                    if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != ""
                        &&
                        dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // The checked radio button picks the converter for both values; with none
                        // of the three checked the cell text is copied unchanged. Each point is
                        // written as lon,lat,height plus a line break, for example 113.5,22.3,0.
                        if (rB_dmsStyle.Checked)
                            linepointarray += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + ","
                                            + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + ","
                                            + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                        else if (rb_dfmne.Checked)
                            linepointarray += PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + ","
                                            + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + ","
                                            + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                        else if (rbDMSLikeDStyle.Checked)
                            linepointarray += RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + ","
                                            + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + ","
                                            + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                        else
                            linepointarray += dataGridView1[LongitudeColumn, i].Value.ToString() + ","
                                           + dataGridView1[LatitudeColumn, i].Value.ToString() + ","
                                           + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                    }
                }
            }
            if (linedistance != "0" && linedistance != "")
            {
                // TrimEnd removes the final line break before buffering. Line two is offset by the
                // distance and line three by twice the distance on the same side: a distance of 5
                // gives offsets of 5 and 10.
                linepointarray1 = ZeroHeightsTo(DXJ.Teresa.GIS.Buffer.PolylineBuffer.GetLeftBufferEdgeCoordsToKMLPlacemark(linepointarray.TrimEnd(), Convert.ToDouble(linedistance)), line2HeightnumericUpDown17.Value);
                linepointarray2 = ZeroHeightsTo(DXJ.Teresa.GIS.Buffer.PolylineBuffer.GetLeftBufferEdgeCoordsToKMLPlacemark(linepointarray.TrimEnd(), Convert.ToDouble(linedistance) * 2), line3HeightnumericUpDown18.Value);
            }
            else
            {
                linepointarray1 = ZeroHeightsTo(linepointarray, line2HeightnumericUpDown17.Value);
                linepointarray2 = ZeroHeightsTo(linepointarray, line3HeightnumericUpDown18.Value);
            }
            // Heights are applied by replacing the ",0" that ends each point in the coordinate
            // strings. This works only while LineHightNumbericUpdown is 0, so that every point
            // ends in ",0"; a latitude such as 0.5 is left as it is. The first line's points
            // must be rebuilt before this replace and never after it.
            linepointarray = ZeroHeightsTo(linepointarray, line1HeightnumericUpDown16.Value);
            // Style ids ABC, ABC1 and ABC2 must match the #ABC, #ABC1 and #ABC2 styleUrl values in
            // the placemarks below, or the lines lose their colors and widths.
            linestyletxt = cr.creatlinearraystyle("ABC",ToHexColor(linecolor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(linecolor), HighlighLineScalnumericUpDown8.Value.ToString());
            linestyletxt1 = cr.creatlinearraystyle("ABC1",ToHexColor(line1color).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(line1color), HighlighLineScalnumericUpDown8.Value.ToString());
            linestyletxt2 = cr.creatlinearraystyle("ABC2",ToHexColor(line2color).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(line2color), HighlighLineScalnumericUpDown8.Value.ToString());
            saveFileDialog1.Filter = "KML文件|*.kml";
            // Nothing is built or written if the save dialog is cancelled.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Each placemark name is the start name, the line number and the end name; all
                // three share one description and the altitude mode chosen in LineModecomboBox1.
                kmldata = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线1" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray + lineplaceend;
                kmldata1 = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线2" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC1</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray1 + lineplaceend;
                kmldata2 = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线3" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC2</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray2 + lineplaceend;
                // Each single placemark is also passed to kmllinetomanylines with its own style
                // id, and both forms are written to the file.
                kmldata3 = km.kmllinetomanylines(kmldata, "ABC");
                kmldata4 = km.kmllinetomanylines(kmldata1, "ABC1");
                kmldata5 = km.kmllinetomanylines(kmldata2, "ABC2");
                string fileName = saveFileDialog1.FileName;
                // The extension check is case-sensitive, so a name ending in .KML gets a second
                // .kml appended.
                if (System.IO.Path.GetExtension(fileName) != ".kml")
                    fileName = fileName + ".kml";
                // The document name comes from the file name chosen in the dialog, without its
                // extension; the file is written as UTF-8 and replaces any existing file.
                File.WriteAllText(fileName, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linestyletxt1 + linestyletxt2 + kmldata + kmldata1 + kmldata2 + kmldata3 + kmldata4 + kmldata5 + "</Document></kml>", Encoding.UTF8);
            }
        }

        /// <summary>
        ///20150520 自定义创建线路的程序
        /// </summary>
        public string createThreedLinereturnData2015105(Color linecolor, Color line1color, Color line2color, string linedistance)
        {
            // Returns null when cantuse is set; StringBuilder.Append ignores a null string, so
            // button36 then adds no line part.
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return null;
            }

            // Reads the form settings and builds the coordinate strings just as createThreedLine
            // does, but writes no file and shows no dialog.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            //地图样式部分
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
            //■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■部分
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                    pointnamearray.Add(i.ToString());
            }
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                    pointdescriptionarray.Add(i.ToString());
            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                    pointpicturearray.Add(i.ToString());
            }
            //■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■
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
            if (!isreg)
            {
                linedesctition += advertisement;
            }
            linedesctition += "这是" + creatpointname(LonLatStartRow - 1) + "到" + creatpointname(dataGridView1.RowCount - 3) + "的线路";
            // The rows read, and the null-cell rule, are the same as in createThreedLine: from
            // LonLatStartRow - 1 up to but not including the last grid row.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
            {
                if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != ""
                    &&
                    dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                {
                    if (rB_dmsStyle.Checked)
                        linepointarray += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + ","
                                        + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + ","
                                        + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                    else if (rb_dfmne.Checked)
                        linepointarray += PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + ","
                                        + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + ","
                                        + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                    else if (rbDMSLikeDStyle.Checked)
                        linepointarray += RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + ","
                                        + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + ","
                                        + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                    else
                        linepointarray += dataGridView1[LongitudeColumn, i].Value.ToString() + ","
                                       + dataGridView1[LatitudeColumn, i].Value.ToString() + ","
                                       + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                }
            }
            // Unlike createThreedLine, line three uses the negated distance instead of twice the
            // distance: a distance of 5 gives offsets of 5 and -5.
            if (linedistance != "0" && linedistance != "")
            {
                linepointarray1 = ZeroHeightsTo(DXJ.Teresa.GIS.Buffer.PolylineBuffer.GetLeftBufferEdgeCoordsToKMLPlacemark(linepointarray.TrimEnd(), Convert.ToDouble(linedistance)), line2HeightnumericUpDown17.Value);
                linepointarray2 = ZeroHeightsTo(DXJ.Teresa.GIS.Buffer.PolylineBuffer.GetLeftBufferEdgeCoordsToKMLPlacemark(linepointarray.TrimEnd(), -Convert.ToDouble(linedistance)), line3HeightnumericUpDown18.Value);
            }
            else
            {
                linepointarray1 = ZeroHeightsTo(linepointarray, line2HeightnumericUpDown17.Value);
                linepointarray2 = ZeroHeightsTo(linepointarray, line3HeightnumericUpDown18.Value);
            }
            // The main path's heights are set only after lines two and three have been built from
            // it.
            linepointarray = ZeroHeightsTo(linepointarray, line1HeightnumericUpDown16.Value);
            // The same ABC, ABC1 and ABC2 style ids are used as in createThreedLine, so the two
            // methods' output should not be merged into one document.
            linestyletxt = cr.creatlinearraystyle("ABC", ToHexColor(linecolor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(linecolor), HighlighLineScalnumericUpDown8.Value.ToString());
            linestyletxt1 = cr.creatlinearraystyle("ABC1", ToHexColor(line1color).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(line1color), HighlighLineScalnumericUpDown8.Value.ToString());
            linestyletxt2 = cr.creatlinearraystyle("ABC2", ToHexColor(line2color).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(line2color), HighlighLineScalnumericUpDown8.Value.ToString());
                kmldata = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线1" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray + lineplaceend;
                kmldata1 = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线2" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC1</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray1 + lineplaceend;
                kmldata2 = conplacemarkname + creatpointname(LonLatStartRow - 1) + "线3" + creatpointname(dataGridView1.RowCount - 3) + condescriptiontxt + linedesctition + textBox2.Text + "</description><styleUrl>#ABC2</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + linepointarray2 + lineplaceend;
                // Only the kmllinetomanylines results are returned; the three single placemarks
                // built just above are left out of the result.
                kmldata3 = km.kmllinetomanylines(kmldata, "ABC");
                kmldata4 = km.kmllinetomanylines(kmldata1, "ABC1");
                kmldata5 = km.kmllinetomanylines(kmldata2, "ABC2");
                // The result holds styles and placemarks only, with no KML header or closing tags,
                // so a caller has to wrap it in a Document.
                return linestyletxt + linestyletxt1 + linestyletxt2 + kmldata3 + kmldata4 + kmldata5 ;
        }

        //记录修改的结果
        private void firstline_Click(object sender, EventArgs e)
        {
            // Stores the chosen color on the button itself; BackColor is what gets passed as the
            // first line's color. Cancelling keeps the old color.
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

        /// <summary>
        /// Checking the box fills in the bundled model path under the startup folder's model
        /// directory; unchecking it leaves the text as it is.
        /// </summary>
        private void chkboxModelDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (chkboxModelDefault.Checked)
            {
                ShareModePathtextBox2.Text = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "model" + System.IO.Path.DirectorySeparatorChar + "SUPreview2.dae";
            }
        }
        /// <summary>
        /// 20150530 创建最终的kml
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button36_Click(object sender, EventArgs e)
        {
            // pics is cleared first, so the archive holds only the files added during this build
            // plus the KML file itself.
            pics.Clear();
            // This only warns; the build goes on whether or not cantuse is set.
            if (cantuse)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            saveFileDialog1.Filter = "KML或KMZ文件|*.kml";

            //点kml部分
            string kmlMain = createPointStyleAndData20151021();

            //线部分
            string linplacemar = createThreedLinereturnData2015105(firstline.BackColor, secondline.BackColor, thirdline.BackColor, textBox3.Text);

            // The point, line and model fragments are all built before the save dialog opens, so a
            // cancelled dialog still runs the builders.
            string KmlModel = CreatModelStyleAndData2015105(-0.00007, -0.00007);
                
            StringBuilder stringbuilder = new StringBuilder();
            // The document name is taken before the dialog below is shown, so it comes from the
            // dialog's FileName left over from its previous use.
            stringbuilder.Append(kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>");
            stringbuilder.Append(kmlMain);
            stringbuilder.Append(linplacemar);
            stringbuilder.Append(KmlModel);
            stringbuilder.Append("</Document></kml>");
            // Nothing is written or zipped if the user cancels.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string fileName = saveFileDialog1.FileName;
                if (Path.GetExtension(fileName) != ".kml")
                    fileName = fileName + ".kml";
                File.WriteAllText(fileName,
                stringbuilder.ToString()
                , Encoding.UTF8);
                // The KML file joins the other collected files, and duplicates are removed so
                // AddFiles is not given the same path twice.
                pics.Add(fileName);
                Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile();
                pics = DedupStringList(pics);
                global::System.Collections.Generic.IEnumerable<string> files = pics.OfType<string>();
                try
                {
                    // An empty archive directory puts every file at the root of the KMZ, so file
                    // paths used inside the KML must be plain names.
                    zip.AddFiles(files, "");
                    zip.Save(Path.ChangeExtension(fileName, ".kmz"));
                    // The KML is deleted only after the KMZ is saved; if zipping throws, the error
                    // is shown and the plain KML stays on disk.
                    File.Delete(fileName);
                }
                catch (Exception abc)
                {
                    MessageBox.Show(abc.ToString());
                }
                // Emptying pics keeps the files from this export out of the next one.
                pics.Clear();
                files = pics.OfType<string>();
            }
        }


        /// <summary>
        /// 新写的点，线，面的方法，面的点和线段融合在一起
        /// </summary>
        /// <param name="iscreatepoint"></param>
        /// <param name="iscreateline"></param>
        /// <param name="iscreate3d"></param>
        /// 
        //20151025  创建点线面
        /// <param name="savepath"></param>
        public void createPointLineAnd3d20151025(bool iscreatepoint, bool iscreateline, bool iscreate3d,string savepath)
        {
            // Same export as button36, except the caller picks which parts go in and supplies the
            // path, so no dialog is shown.
            pics.Clear();
            if (cantuse)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
            // All three fragments are built every time; the flags below only decide which of them
            // are appended.
            string kmlMain = createPointStyleAndData20151021();
            string linplacemar = createlinesegment20151025noxmlheader();
            string KmlModel = CreatModelStyleAndData2015105();

            //以下是最终输出部分
            StringBuilder stringbuilder = new StringBuilder();
            // The document name still comes from saveFileDialog1.FileName rather than from
            // savepath.
            stringbuilder.Append(kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>");
            if (iscreatepoint)
            {
                stringbuilder.Append(kmlMain);
            }
            if (iscreateline)
            {
                stringbuilder.Append(linplacemar);
            }
            if (iscreate3d)
            {
                stringbuilder.Append(KmlModel);
            }
            stringbuilder.Append("</Document></kml>");
            {
                // savepath gets .kml appended unless it already ends in exactly ".kml"; the KMZ is
                // then saved beside it with the same base name.
                string fileName = savepath;
                if (Path.GetExtension(fileName) != ".kml")
                    fileName = fileName + ".kml";
                File.WriteAllText(fileName,
                stringbuilder.ToString()
                , Encoding.UTF8);
                // As in button36, the KML is zipped with the collected files, deleted once the KMZ
                // is saved, and pics is emptied afterwards.
                pics.Add(fileName);
                Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile();
                pics = DedupStringList(pics);
                global::System.Collections.Generic.IEnumerable<string> files = pics.OfType<string>();
                try
                {
                    zip.AddFiles(files, "");
                    zip.Save(Path.ChangeExtension(fileName, ".kmz"));
                    File.Delete(fileName);
                }
                catch (Exception abc)
                {
                    MessageBox.Show(abc.ToString());
                }
                pics.Clear();
                files = pics.OfType<string>();
            }
        }


        private void Form1_SizeChanged(object sender, EventArgs e)
        {

        }


    }
}
