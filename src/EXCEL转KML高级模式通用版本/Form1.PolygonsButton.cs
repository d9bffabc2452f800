/*
 * Turns spreadsheet rows shown in dataGridView1 into a KML file of polygon placemarks and saves it
 * where the user picks. button18_Click reads column choices and style settings from the form's
 * controls into shared fields, then builds the output in one of three modes chosen by flags. With
 * isSameColumn, all rows become one polygon. With isSameColumAndName, runs of consecutive rows
 * that share a column-0 value each become a polygon. With isinsamexls, every row holds a ready
 * coordinate string and becomes its own polygon, grouped into folders. The public createPolygon,
 * createLine20151208 and createPoint20151213 methods bind outside data to the same grid and call
 * the matching generator.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the style text in linestyletxt and the placemark text in linecolcet, then writes
        /// both between kmlstartconname and the closing tags. The same fields are used by the other
        /// generators in this class, so they are reset at the start.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            linestyletxt = null; kmldata = null; linecolcet = null;
            pointdescriptionarray.Clear();  
            // When cantuse is set, the method returns before reading any input, so no file is
            // written.
            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用"); MessageBox.Show("已经生成"); return;
            }
            // Convert.ToInt32 throws FormatException if the text box does not hold an integer.
            TablehasLonStart =Convert.ToInt32(textBox1.Text);
            // The loops below start at LonLatStartRow - 1, which is two less than the typed
            // number. For example, typing 3 gives LonLatStartRow 2, and the first row read has
            // index 1.
            LonLatStartRow = Convert.ToInt32( textBox6.Text)-1;
            // Each SelectedIndex is used directly as a dataGridView1 column index. A combo box
            // that is needed by the chosen mode must have a selection, because -1 makes the grid
            // indexer throw.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;

            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            endLongitudeColumn =LongitudeColumncomboBox2.SelectedIndex ;

            endLatitudeColumn =LatitudeColumncomboBox2.SelectedIndex ;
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
            LineHight = comboBoxLineHight.SelectedIndex;

            LonLatColumn = comboBox1LonLatarray.SelectedIndex;
            LineHightMode = comboBox1LineMode.SelectedIndex;
            PolygonAltitude = comboBox4PolygonAltitude.SelectedIndex;
            PolygonDescrtionColumn = comboBox1PolygonDes.SelectedIndex;
            PolygonFillColor = comboBox6PolorFillColor.SelectedIndex;
            PolygonNameColumn = comboBox1PolygonName.SelectedIndex;
            PolygonOuterCoordnateColumn = comboBox2PolygonOuter.SelectedIndex;
            PolygonOuterLineColor = comboBox3PolygonOutColor.SelectedIndex;
            PolygonOuterLineWidth = comboBox5PolyonLineWidth.SelectedIndex;
            // kindtag is only updated when a category column is chosen. Otherwise it keeps its
            // earlier value, and the isinsamexls mode does not read it.
            if (comboBox1kindtag.Text != "无")
            { kindtag = comboBox1kindtag.SelectedIndex; }
            polygoncoordnates = null;
            pointnamearray.Clear();

            pointdescriptionarray.Clear();
             pointpicturearray.Clear();

            // These accumulators are set to empty strings so the += concatenations below start
            // from nothing and do not carry text from a previous run.
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;
            // The indexes of checked columns are stored as strings. Later code turns them back
            // into grid column indexes with Convert.ToInt32.
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
               if(IconNameColumns.GetItemChecked(i))
               {
                    pointnamearray.Add(Convert.ToString(i));
               }

            }
            pointdescriptionarray.Clear();
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(Convert.ToString(i));
                }

            }
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(Convert.ToString(i));
                }

            }
            // The advertisement text is used as the description of the first polygon only, because
            // every mode sets advertisment to null once a placemark has used it.
            string advertisment = String.Empty;
            if (!isreg)
                advertisment += advertisement;
            
            // The three mode flags are tested one after another. If isinsamexls is also set, its
            // final assignment to linecolcet replaces whatever the earlier blocks produced.
            if (isSameColumn)
            {
                // Every row from the start row to the end goes into one coordinate list. The style
                // values keep whatever the last row with a longitude left in them.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    // Rows whose longitude cell is null, such as the grid's empty last row, are
                    // skipped completely.
                    if (dataGridView1[LongitudeColumn, i].Value != null)
                    {
                        // Fill colour comes from the button colour when the combo box reads "无".
                        // Otherwise it comes from the row's cell, with a blank cell falling back
                        // to the button colour. With checkBox5 set, the cell value is mapped
                        // through getColorFromLevelNumber.
                        if (comboBox6PolorFillColor.Text == "无")
                        { PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor); }
                        else
                        {
                            if (dataGridView1[PolygonFillColor, i].Value.ToString().Trim() != "")
                            {
                                if (checkBox5.Checked)
                                {
                                    PolygonFillColord=  getColorFromLevelNumber(dataGridView1[PolygonFillColor, i].Value.ToString());
                                }
                                else
                                {
                                    PolygonFillColord = dataGridView1[PolygonFillColor, i].Value.ToString();
                                }   
                            }
                            else
                            {
                                PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor);
                            }
                            
                        }
                        // Line width, outline colour and altitude mode follow the same rule: a
                        // fixed control value when the combo box reads "无", otherwise the row's
                        // cell.
                        if (comboBox5PolyonLineWidth.Text == "无")
                        { PolygonOuterLineWidthd = outerlinescalenumericUpDown6.Value.ToString(); }
                        else
                        { PolygonOuterLineWidthd = dataGridView1[PolygonOuterLineWidth, i].Value.ToString(); }
                        if (comboBox3PolygonOutColor.Text == "无")
                        { PolygonOuterLineColord = ToHexColor(outerlinecolorbutton21.BackColor); }
                        else
                        { PolygonOuterLineColord = dataGridView1[PolygonOuterLineColor, i].Value.ToString(); }
                        if (comboBox4PolygonAltitude.Text == "无")
                        { PolygonAltituded = polygonHeightModecomboBox1.Text; }
                        else
                        { PolygonAltituded = dataGridView1[PolygonAltitude, i].Value.ToString(); }
                        // With checkBox5DMS set, each longitude and latitude cell goes through
                        // dmf2d before it is written. Otherwise the cell text is used as it
                        // stands.
                        if (!checkBox5DMS.Checked)
                        {
                           // Each point becomes one "lon,lat,height" line. Every point takes its
                           // height from LineHightNumbericUpdown, so 120.1 and 30.2 with height 0
                           // give "120.1,30.2,0".
                           polygoncoordnates += dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                        }
                        else
                        {
                            polygoncoordnates += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                        }


                    }
                }
                // All polygons produced here refer to the single shared style id
                // "polygonstyleshare".
                linestyletxt = creatpolygonStyle("polygonstyleshare", PolygonOuterLineColord, PolygonOuterLineWidthd, PolygonFillColord);
                // The first point is appended again after the loop so the ring ends where it
                // starts, as a KML LinearRing requires. The closing point is converted the same
                // way as the points in the loop.
                if (!checkBox5DMS.Checked)
                {
                    // The placemark is named with creatpointname(1). The closing point is read
                    // from row LonLatStartRow - 1, the same row the loop started on.
                    kmldata = creatpolygonplacemark(creatpointname(1), advertisment, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " " + dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n");
                }
                else if (PTKcheckBox5.Checked)
                {
                    kmldata = creatpolygonplacemark(creatpointname(1), advertisment, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " " + dmf2d(dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n");
                }
                else if (RTKcheckBox5.Checked)
                {
                    kmldata = creatpolygonplacemark(creatpointname(1), advertisment, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " " + dmf2d(dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n");
                }
                else
                {
                    kmldata = creatpolygonplacemark(creatpointname(1), advertisment, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " " + dmf2d(dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n");
                }
                // This polygon's placemark is added to the placemarks collected so far.
                linecolcet  += kmldata;
    // Clearing advertisment keeps the advertisement text out of any placemark built later in this
    // run.
    advertisment = null; kmldata = null;
            }
            // Consecutive rows with the same column-0 value form one polygon. The group name is
            // escaped and used as the placemark name. Rows A, A, B give polygon A with two points
            // when B is reached, and polygon B after the loop.
            if (isSameColumAndName)
            {
              
                // The first group name is read from grid row 0, whatever start row was typed, so
                // the first row read is compared against that value.
                temp1 = dataGridView1[0, 0].Value.ToString();
                temp2 = dataGridView1[1, 0].Value.ToString();
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    if (dataGridView1[LongitudeColumn, i].Value != null)
                    {
                        // In this mode the fill colour is read straight from the cell when a
                        // column is chosen. There is no blank-cell fallback and no level mapping.
                        if (comboBox6PolorFillColor.Text == "无")
                        { PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor); }
                        else
                        { PolygonFillColord = dataGridView1[PolygonFillColor, i].Value.ToString(); }
                        if (comboBox5PolyonLineWidth.Text == "无")
                        { PolygonOuterLineWidthd = outerlinescalenumericUpDown6.Value.ToString(); }
                        else
                        { PolygonOuterLineWidthd = dataGridView1[PolygonOuterLineWidth, i].Value.ToString(); }
                        if (comboBox3PolygonOutColor.Text == "无")
                        { PolygonOuterLineColord = ToHexColor(outerlinecolorbutton21.BackColor); }
                        else
                        { PolygonOuterLineColord = dataGridView1[PolygonOuterLineColor, i].Value.ToString(); }
                        if (comboBox4PolygonAltitude.Text == "无")
                        { PolygonAltituded = polygonHeightModecomboBox1.Text; }
                        else
                        { PolygonAltituded = dataGridView1[PolygonAltitude, i].Value.ToString(); }
                        if (!checkBox5DMS.Checked)
                        {
                            // A row whose column-0 value matches the current group only adds its
                            // point to the group.
                            if (dataGridView1[0, i].Value.ToString()== temp1)
                            {
                                polygoncoordnates +=dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                                p.Add(new PointF(Convert.ToSingle(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToSingle(dataGridView1[LongitudeColumn, i].Value.ToString())));
                            }
                            else
                            {
                                // When a new group value appears, the finished polygon is emitted
                                // under the old name. The buffer is then reset and starts with
                                // this row's point, so no row is lost.
                                kmldata = creatpolygonplacemark(System.Security.SecurityElement.Escape(temp1), advertisment, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " \r\n");
                                temp1 = dataGridView1[0, i].Value.ToString();
     linecolcet += kmldata;
                                advertisment = null; kmldata = null; polygoncoordnates = null;
                                polygoncoordnates += dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                            }
                        }
                        else
                        {
                            // This is the same grouping logic as above, with each coordinate
                            // converted through dmf2d.
                            if (dataGridView1[0, i].Value.ToString() == temp1)
                            {
                                polygoncoordnates += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                                p.Add(new PointF(Convert.ToSingle(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToSingle(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()))));
                            }
                            else
                            {
                                kmldata = creatpolygonplacemark(System.Security.SecurityElement.Escape(temp1), advertisment, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " \r\n");
                                temp1 = dataGridView1[0, i].Value.ToString();
     linecolcet += kmldata;
                                advertisment = null; kmldata = null; polygoncoordnates = null;
                                polygoncoordnates += dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                            }
                                
                        }


                    }
                }
                // The last group is never closed inside the loop, so it is emitted here.
                // polygoncoordnates is null only if no row reached the coordinate code.
                if (polygoncoordnates != null)
                {
                    kmldata = creatpolygonplacemark(System.Security.SecurityElement.Escape(temp1), advertisment, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " \r\n");
                    linecolcet += kmldata;
                    advertisment = null; kmldata = null; polygoncoordnates = null;
                }
                // The one shared style is built after the loop, so it uses the colour and width
                // values of the last row processed.
                linestyletxt = creatpolygonStyle("polygonstyleshare", PolygonOuterLineColord, PolygonOuterLineWidthd, PolygonFillColord);
            }
            // Each row with a non-blank LonLatColumn cell becomes one polygon. That cell is passed
            // as the coordinate text unchanged, so neither dmf2d nor the height control applies
            // here.
            if (isinsamexls)
            {
                advertisment = null; kmldata = null;
                bool colname = false;
                linecolectbuilder.Clear();
                linefolder.Clear();
                if (comboBox1kindtag.Text != "无")
                {
                    // With a category column chosen, the first folder name is read from grid row 0
                    // of that column. Without one, temp1 is "" and all placemarks end up in one
                    // folder with an empty name.
                    colname = true;
                    temp1 = dataGridView1[kindtag, 0].Value.ToString();
                    temp2 = dataGridView1[kindtag, 1].Value.ToString();
                }
                else
                { temp1 = ""; }
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        
                        advertisment =null;
                        // The description is an HTML table with one row per checked column. Each
                        // row holds the escaped column header and the escaped cell value of this
                        // grid row.
                        for (int fff = 0; fff < pointdescriptionarray.Count; fff++)
                        {
                            advertisment += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[fff])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[fff]), i].Value.ToString()) + "</td></tr>";
                        }

                        advertisment = "<table border=\"1\">" + advertisment + "</table>";
                        // Fill colour here uses getColorFromLevelNumber红玫红蓝白 when checkBox7 is
                        // set, and falls back to the button colour for a blank cell.
                        if (comboBox6PolorFillColor.Text == "无")
                        { PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor); }
                        else
                        {
                            if (dataGridView1[PolygonFillColor, i].Value.ToString().Trim() != "")
                            {
                                if (checkBox7.Checked)
                                {
                                    PolygonFillColord = getColorFromLevelNumber红玫红蓝白(dataGridView1[PolygonFillColor, i].Value.ToString());
                                }
                                else
                                {
                                    PolygonFillColord = dataGridView1[PolygonFillColor, i].Value.ToString();
                                }
                            }
                            else
                            {
                                PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor);
                            }
                        }
                        if (comboBox5PolyonLineWidth.Text == "无")
                        { PolygonOuterLineWidthd = outerlinescalenumericUpDown6.Value.ToString(); }
                        else
                        { PolygonOuterLineWidthd = dataGridView1[PolygonOuterLineWidth, i].Value.ToString(); }
                        if (comboBox3PolygonOutColor.Text == "无")
                        { PolygonOuterLineColord = ToHexColor(outerlinecolorbutton21.BackColor); }
                        else
                        { PolygonOuterLineColord = dataGridView1[PolygonOuterLineColor, i].Value.ToString(); }
                        if (comboBox4PolygonAltitude.Text == "无")
                        { PolygonAltituded = polygonHeightModecomboBox1.Text; }
                        else
                        { PolygonAltituded = dataGridView1[PolygonAltitude, i].Value.ToString(); }
                        // Unless checkBoxXmlStyle is set, every row gets its own generated style
                        // id, so row 5 gets "polygonstyle5" and its style is appended to
                        // linestyletxt.
                        if (!checkBoxXmlStyle.Checked)
                        {
                            linestyleurl = "polygonstyle" + i.ToString();
                            linestyletxt += creatpolygonStyle("polygonstyle" + i.ToString(), PolygonOuterLineColord, PolygonOuterLineWidthd, PolygonFillColord);
                        }
                        else
                        {
                            // With checkBoxXmlStyle set, the style id comes from a grid column and
                            // raw style XML is read from three other columns. The Contains checks
                            // add each block only once when many rows share it.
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
                        kmldata =  creatpolygonplacemark(creatpointname(i), advertisment, linestyleurl, PolygonAltituded,  dataGridView1[LonLatColumn, i].Value.ToString());
                        // Placemarks are collected until the category value changes. The collected
                        // ones are then wrapped in a Folder named after the previous value, and
                        // the builder is restarted with the current placemark.
                        if (colname)
                        {
                            if (dataGridView1[kindtag, i].Value.ToString() == temp1)
                            {
                                linecolectbuilder.Append(kmldata);
                            }
                            else
                            {
                                linefolder.Append("<Folder><name>");
                                linefolder.Append(System.Security.SecurityElement.Escape(temp1));
                                linefolder.Append("</name>");
                                linefolder.Append(linecolectbuilder);
                                linecolectbuilder.Clear();
                                temp1 = dataGridView1[kindtag, i].Value.ToString();
                                linefolder.Append("</Folder>");
                                linecolectbuilder.Append(kmldata);
                            }
                        }
                        else
                        { 
                            linecolectbuilder.Append(kmldata);
                        }
                    }
                }
                    
                // The placemarks still in the builder form the last folder, and this closes it.
                // The folder text then becomes the entire placemark output.
                linefolder.Append("<Folder><name>");
                linefolder.Append(System.Security.SecurityElement.Escape(temp1));
                linefolder.Append("</name>");
                linefolder.Append(linecolectbuilder);
                linecolectbuilder.Clear();
                linefolder.Append("</Folder>");
                linecolcet = linefolder.ToString();
            }
            // If the dialog is cancelled, no file is written, but the completion message below
            // still appears.
            saveFileDialog1.Filter = "KML文件|*.kml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string iii = saveFileDialog1.FileName;
                // The extension check is case-sensitive, so "a.KML" is saved as "a.KML.kml". The
                // document name is taken from the dialog's file name without its extension.
                if (Path.GetExtension(iii) != ".kml")
                {
                    iii += ".kml";
                }
                // The output is kmlstartconname, then the file name and "</name>", then all
                // styles, then all placemarks, then the closing tags.
                File.WriteAllText(iii, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");
            }
                
            MessageBox.Show("已经生成");
        }
        /// <summary>
        /// Loads the workbook and the INI settings into this form in that order, then runs
        /// createpolygon with the given save path.
        /// </summary>
        public void createPolygon(string excelfile, string inifile, string savepath)
        {
            openxlsAndInitialize(excelfile);
            readINIFile(inifile);
            createpolygon(savepath);
        }
        public void createPolygon(DataGridView dgv, string inifile, string savepath, int innertextformnumber)
        {
            // The grid takes the caller's data source first, so the initialization and generation
            // that follow work on the caller's rows.
            dataGridView1.DataSource = dgv.DataSource;
            initializeSettingFromDataGridView(dataGridView1);
            readINIFileOnlyChecked(inifile);
            // This overload reads the INI with readINIFileOnlyChecked and then applies
            // checkalltextfromnumber with the given number before generating.
            checkalltextfromnumber(innertextformnumber);
            createpolygon(savepath);
        }
        /// <summary>
        /// Uses the same setup sequence as the createPolygon overload above, but the output is
        /// produced by createline20151208.
        /// </summary>
        public void createLine20151208(DataGridView dgv, string inifile, string savepath, int innertextformnumber)
        {
            dataGridView1.DataSource = dgv.DataSource;
            initializeSettingFromDataGridView(dataGridView1);
            readINIFileOnlyChecked(inifile);
            checkalltextfromnumber(innertextformnumber);
            createline20151208(savepath);
        }
        /// <summary>
        /// Reads the full INI with readINIFile and does not call checkalltextfromnumber.
        /// </summary>
        public void createPolygon(DataGridView dgv, string inifile, string savepath)
        {
            dataGridView1.DataSource = dgv.DataSource;
            initializeSettingFromDataGridView(dataGridView1);
            readINIFile(inifile);
            createpolygon(savepath);
        }
        /// <summary>
        /// Binds the caller's data, initializes from the grid, reads the full INI, then generates
        /// with createpoint20151213.
        /// </summary>
        public void createPoint20151213(DataGridView dgv, string inifile, string savepath)
        {
            dataGridView1.DataSource = dgv.DataSource;
            initializeSettingFromDataGridView(dataGridView1);
            readINIFile(inifile);
            createpoint20151213(savepath);
        }
        public void createPoint20151213(DataGridView dgv, string inifile, string savepath, int innertextstartnumber)
        {
            dataGridView1.DataSource = dgv.DataSource;
            initializeSettingFromDataGridView(dataGridView1);
            readINIFileOnlyChecked(inifile);
            checkalltextfromnumber(innertextstartnumber);
            // After checkalltextfromnumber runs, item 3 of IconInnerTextColumns is also set
            // checked before the points are generated.
            IconInnerTextColumns.SetItemChecked(3, true);
            createpoint20151213(savepath);
        }
    }
}
