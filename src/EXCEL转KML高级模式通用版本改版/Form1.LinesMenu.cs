/*
 * Turns the spreadsheet rows shown in the grid into one KML LineString placemark and saves it
 * where the user chooses, then can convert that file into other GIS formats. The click handler
 * checks the registration flag and the coordinate columns, reads the form's settings into fields,
 * and builds the description table and the coordinate list. It then joins these with the shared
 * KML fragments and the style text into the saved file. A copy of that file goes into the temp
 * folder, and each format whose checkbox is ticked is converted from that copy.
 * MoveFolderReplacing then moves each converted folder next to the saved KML.
 */
using System.IO;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Does nothing but show a message when cantuse is set or either coordinate column is still
        /// "未选定". In those two column cases it re-enables button3 and returns before button5 is
        /// disabled.
        /// </summary>
        private void 生成线ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            if ((cantuse))
            {
                System.Windows.Forms.MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            if ((LongitudeColumncomboBox1.Text == "未选定"))
            {
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                this.button3.Enabled = true;
                return;
            }
            if ((LatitudeColumncomboBox1.Text == "未选定"))
            {
                this.button3.Enabled = true;
                System.Windows.Forms.MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
            // button5 stays disabled for the whole run and is turned back on near the end, whether
            // or not the save dialog was confirmed.
            this.button5.Enabled = false;
            // Convert.ToInt32 throws FormatException on non-numeric text. LonLatStartRow is the
            // typed row minus one, and the row loop subtracts one more: typing 3 gives
            // LonLatStartRow 2, so the loop starts at grid row index 1.
            this.TablehasLonStart = System.Convert.ToInt32(this.textBox1.Text);
            this.LonLatStartRow = (System.Convert.ToInt32(this.textBox6.Text) - 1);
            this.LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            this.LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;

            this.NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            this.NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            this.NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;
            this.HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            this.HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            this.HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;
            this.NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            this.NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;
            this.HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            this.HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;

            // Of the indexes copied into fields here, only LineHight is read in this method, where
            // it serves as the altitude column index.
            this.NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            this.NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
            this.HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            this.HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            this.LineHight = comboBoxLineHight.SelectedIndex;

            // The three lists are cleared so that columns checked on an earlier run do not pile up
            // with the current ones.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();

            int a;
            // Column indexes are stored as strings, and the description loop below turns them back
            // into ints with Convert.ToInt32. Checked items 0 and 2 give the list "0","2".
            for (a = 0; (a <= (IconNameColumns.Items.Count - 1)); a++)
            {
                if ((IconNameColumns.GetItemChecked(a) == true))
                {
                    pointnamearray.Add(a.ToString());
                }
            }
            int b;
            for (b = 0; (b <= (IconInnerTextColumns.Items.Count - 1)); b++)
            {
                if ((IconInnerTextColumns.GetItemChecked(b) == true))
                {
                    pointdescriptionarray.Add(b.ToString());
                }
            }
            int d;
            for (d = 0; (d <= (IconInnerImageColumns.Items.Count - 1)); d++)
            {
                if ((IconInnerImageColumns.GetItemChecked(d) == true))
                {
                    pointpicturearray.Add(d.ToString());
                }
            }
            kmldata = "";
            this.linecolcet = "";
            this.linestyletxt = "";
            string lddata;
            lddata = "";
            string descriptmemo;
            descriptmemo = "";
            // Unregistered copies put the advertisement text at the start of the line's
            // description.
            if ((this.isreg == false))
            {
                descriptmemo = (descriptmemo + advertisement);
            }
            // The line's title runs from the name that creatpointname gives for the first data row
            // to the name it gives for RowCount - 3. With 10 grid rows, that is index 7.
            descriptmemo = (descriptmemo
                        + ("这是" + (creatpointname((this.LonLatStartRow - 1))
                            + ("到" + (creatpointname((this.dataGridView1.RowCount - 3))
                                + "的线路")))));
            int j;
            // Each checked description column adds one table row: its header text, then that
            // column's value at row aa. Both are passed through SecurityElement.Escape so that
            // characters such as < and & do not break the KML markup.
            for (j = 0; (j <= (this.pointdescriptionarray.Count - 1)); j++)
            {
                descriptmemo = (descriptmemo
                            + ("<tr><td>"
                                + (System.Security.SecurityElement.Escape(this.dataGridView1.Columns[System.Convert.ToInt32(this.pointdescriptionarray[j])].HeaderCell.Value.ToString())
                                    + ("</td><td>"
                                        + (System.Security.SecurityElement.Escape(this.dataGridView1[System.Convert.ToInt32(this.pointdescriptionarray[j]), aa].Value.ToString())
                                            + "</td></tr>")))));
            }
            // The advertisement and title text end up inside the table, ahead of its first row.
            descriptmemo = ("<table border=\"1\">" + (descriptmemo + "</table>"));
            int i;
            // Walks grid rows from LonLatStartRow - 1 up to RowCount - 2 inclusive, adding one
            // coordinate tuple per usable row.
            for (i = (this.LonLatStartRow - 1); (i
                        < (this.dataGridView1.RowCount - 1)); i++)
            {
                // Rows with an empty (null) or blank longitude or latitude are skipped, so gaps in
                // the sheet do not break the line.
                if (((System.Convert.ToString(this.dataGridView1[this.LongitudeColumn, i].Value).Trim() != "")
                            && (System.Convert.ToString(this.dataGridView1[this.LatitudeColumn, i].Value).Trim() != "")))
                {
                    //高度数据如果是未选定则用数值框里的数据，目的是让点漂浮起来，想画多高就画多高
                    if ((comboBoxLineHight.Text == "未选定"))
                    {
                        // With no height column chosen, every vertex takes the same altitude from
                        // the numeric box, so the whole line floats at one height.
                        this.LineHightd = LineHightNumbericUpdown.Value.ToString();
                    }
                    else
                    {
                        this.LineHightd = dataGridView1[this.LineHight, i].Value.ToString();
                    } 
                    // Each vertex is written as "longitude,latitude,altitude" followed by CRLF, in
                    // the order the KML coordinates element expects. The radio buttons pick which
                    // converter turns the cell text into decimal degrees.
                    if (rB_dmsStyle.Checked)
                    {
                        lddata = (lddata + dmf2d(dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + 
                            dmf2d(dataGridView1[this.LatitudeColumn, i].Value.ToString()) + "," + LineHightd + "\r\n");
                    }
                    else if (rb_dfmne.Checked)
                    {
                        lddata = (lddata + PTKdmf2d(dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," 
                            + PTKdmf2d(dataGridView1[this.LatitudeColumn, i].Value.ToString()) + "," + LineHightd + "\r\n");
                    }
                    else if (rbDMSLikeDStyle.Checked)
                    {
                        lddata = (lddata + RTKdmf2d(dataGridView1[this.LongitudeColumn, i].Value.ToString()) + "," + 
                            RTKdmf2d(dataGridView1[this.LatitudeColumn, i].Value.ToString()) + "," + LineHightd + "\r\n");
                    }
                    else
                    {
                        // With no conversion style selected, the cell text is copied as is, so the
                        // cells must already hold decimal degrees.
                        lddata = (lddata + dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + 
                            dataGridView1[this.LatitudeColumn, i].Value.ToString() + "," + LineHightd + "\r\n");
                    }
                }
            }
            // The style id "ABC" must match the "#ABC" styleUrl in the placemark below; renaming
            // one without the other leaves the line unstyled. Colours come from the buttons'
            // BackColor and widths from the numeric boxes, not from the combo-box indexes read
            // earlier.
            linestyletxt = cr.creatlinearraystyle("ABC", ToHexColor(NormalLineColorButton8.BackColor).ToString(),
                NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor),
                HighlighLineScalnumericUpDown8.Value.ToString());

            // The default file name is the source file's name without its extension plus "线".
            saveFileDialog1.Filter = "KML文件|*.kml";
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(textBox4.Text)+"线";
            if ((saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {
                // kmldata is built only after the user confirms the dialog. The placemark is
                // assembled from shared fragments: the name, the description (table plus textBox2
                // text), the style reference, and a tessellated LineString. Its altitudeMode is
                // taken from the combo box's text, and lddata supplies its coordinates.
                kmldata = (Form1.conplacemarkname +
                            (this.creatpointname((this.LonLatStartRow - 1))
                            + ("到" 
                            + (this.creatpointname((this.dataGridView1.RowCount - 3)) 
                            + (Form1.condescriptiontxt 
                            + (descriptmemo 
                            + (textBox2.Text + ("</description>" 
                            + ("<styleUrl>#ABC</styleUrl>" +  ("<LineString><tessellate>1</tessellate><altitudeMode>" 
                            + (LineModecomboBox1.Text 
                            + (linemodend 
                            + (lddata + lineplaceend)))))))))))));
                string fst = saveFileDialog1.FileName;
                
                // Appends ".kml" when the typed name lacks it, so the file on disk always ends in
                // .kml.
                if (Path.GetExtension(fst)!=".kml")
                {
                    //以防用户输入了kml的扩展名没有让软件自带全文件名加扩展名于是，我们判断一下，如果扩展名不是kml的，那我们人工加一个
                    fst = fst + ".kml";
                }
                // The document name is the chosen file name without its extension. Encoding.UTF8
                // makes File.WriteAllText write a byte-order mark ahead of the text.
                File.WriteAllText(fst,
                        (kmlstartconname + (Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName)
                                        + ("</name>" + (linestyletxt + (kmldata + "</Document></kml>"))))), System.Text.Encoding.UTF8);

                // fst1 is the saved file name, extension included, after
                // MyPinYin.PinYinConverter.Get. It names both the temp copy and each per-format
                // work folder.
                string fst1= MyPinYin.PinYinConverter.Get(Path.GetFileName(fst));
                // The temp copy overwrites any earlier one of the same name, and every conversion
                // below reads from it.
                File.Copy(fst, (gisTemp + Path.DirectorySeparatorChar + fst1),true) ;

                // Each work folder is named after fst1, extension included. For fst1 "abc.kml" the
                // shapefile folder is convertPathShpLine\abc.kml, and ChangeExtension makes the
                // target inside it abc.shp.
                targetShpFolder = convertPathShpLine + System.IO.Path.DirectorySeparatorChar + fst1;
                if (!System.IO.Directory.Exists(targetShpFolder))
                {
                    System.IO.Directory.CreateDirectory(targetShpFolder);
                }
                targetCadFolder = convertPathCadLine + System.IO.Path.DirectorySeparatorChar + fst1;
                if (!System.IO.Directory.Exists(targetCadFolder))
                {
                    System.IO.Directory.CreateDirectory(targetCadFolder);
                }
                targetKmlFolder = convertPathKmlLine + System.IO.Path.DirectorySeparatorChar + fst1;
                if (!System.IO.Directory.Exists(targetKmlFolder))
                {
                    System.IO.Directory.CreateDirectory(targetKmlFolder);
                }
                targetGmlFolder = convertPathGmlLine + System.IO.Path.DirectorySeparatorChar + fst1;
                if (!System.IO.Directory.Exists(targetGmlFolder))
                {
                    System.IO.Directory.CreateDirectory(targetGmlFolder);
                }
                // Folders are created for every format even when its checkbox is off; only the
                // ticked ones are converted and moved away.
                targetGpxFolder = convertPathGpxLine + System.IO.Path.DirectorySeparatorChar + fst1;
                if (!System.IO.Directory.Exists(targetGpxFolder))
                {
                    System.IO.Directory.CreateDirectory(targetGpxFolder);
                }
                targetMapinfoFolder = convertPathMapinfoLine + System.IO.Path.DirectorySeparatorChar + fst1;
                if (!System.IO.Directory.Exists(targetMapinfoFolder))
                {
                    System.IO.Directory.CreateDirectory(targetMapinfoFolder);
                }
                if (checkBox8.Checked)
                {
                    // Each conversion reads the temp KML copy and writes into its own folder. That
                    // folder is then moved next to the saved KML with a readable suffix.
                    // A folder with that name left there by an earlier run is replaced.
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.shp),
                        System.IO.Path.ChangeExtension(targetShpFolder + System.IO.Path.DirectorySeparatorChar + fst1,".shp"),
                        gisTemp + System.IO.Path.DirectorySeparatorChar + fst1);
                    //自己建的文件夹改名为原来文件名
                    MoveFolderReplacing(targetShpFolder, Path.GetDirectoryName(fst) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(fst) + "Shp线文件");
                }
                // Same pattern as the shapefile branch: convert the temp copy to DXF, then move
                // the work folder beside the saved KML as "<name>CAD线文件".
                if (checkBox9.Checked)
                {
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.dxf),
                        System.IO.Path.ChangeExtension(targetCadFolder + System.IO.Path.DirectorySeparatorChar + fst1,".dxf"),
                        gisTemp + System.IO.Path.DirectorySeparatorChar + fst1);
                    //自己建的文件夹改名为原来文件名
                    MoveFolderReplacing(targetCadFolder, Path.GetDirectoryName(fst) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(fst) + "CAD线文件");
                }
                // The GML output is written to abc.gml inside its work folder, and that folder
                // then becomes "<name>GML线文件".
                if (checkBox10.Checked)
                {
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gml),
                        System.IO.Path.ChangeExtension(targetGmlFolder + System.IO.Path.DirectorySeparatorChar + fst1,".gml"),
                        gisTemp + System.IO.Path.DirectorySeparatorChar + fst1);
                    //自己建的文件夹改名为原来文件名
                    MoveFolderReplacing(targetGmlFolder, Path.GetDirectoryName(fst) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(fst) + "GML线文件");
                }
                // The GPX output follows the same pattern, ending up in "<name>Gpx线文件".
                if (checkBox11.Checked)
                {
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gpx),
                        System.IO.Path.ChangeExtension(targetGpxFolder + System.IO.Path.DirectorySeparatorChar + fst1,".gpx"),
                        gisTemp + System.IO.Path.DirectorySeparatorChar + fst1);
                    //自己建的文件夹改名为原来文件名
                    MoveFolderReplacing(targetGpxFolder, Path.GetDirectoryName(fst) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(fst) + "Gpx线文件");
                }
                // MapInfo output is written as a .tab file.
                if (checkBox12.Checked)
                {
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.mapinfo),
                        System.IO.Path.ChangeExtension(targetMapinfoFolder + System.IO.Path.DirectorySeparatorChar + fst1,".tab"),
                        gisTemp + System.IO.Path.DirectorySeparatorChar + fst1);
                    MoveFolderReplacing(targetMapinfoFolder, Path.GetDirectoryName(fst) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(fst) + "Mapinfo线文件");
                }
            }
            this.button5.Enabled = true;

            // Shown on every run that gets past the checks, including when the save dialog was
            // cancelled.
            System.Windows.Forms.MessageBox.Show("已经生成");
        }

        /// <summary>
        /// Directory.Move throws when the destination already exists, so any folder already at dest
        /// is deleted recursively with its contents first. Directory.Move also throws IOException
        /// when source and dest are on different volumes.
        /// </summary>
        private static void MoveFolderReplacing(string source, string dest)
        {
            if (Directory.Exists(dest))
            {
                Directory.Delete(dest, true);
            }
            Directory.Move(source, dest);
        }
    }
}
