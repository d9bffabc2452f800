/*
 * Turns the rows of dataGridView1 into KML files and merges an Access table into that grid. Two
 * click handlers copy the form's column choices into shared fields, walk the grid rows, and gather
 * KML text in the shared strings kmldata, linecolcet and linestyletxt. A save dialog and one
 * File.WriteAllText then write the whole file. Color buttons only keep the picked color in their
 * BackColor, and the generators read it when they save. The database helpers list the tables and
 * columns of an .mdb file through the shared conn connection, and button29_Click joins a chosen
 * table to the grid by a name column and rebinds the grid to the result.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using ACCESS连接类;
using System.Data.OleDb;
using 坐标解算;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds a KML of base-station wedge polygons, one per usable grid row or three when
        /// checkBox5基站重复 is checked, and asks where to save it. Each wedge's coordinate text comes
        /// from Class1.getcoordslist, takes its heights, and is closed at the site point before it
        /// becomes a placemark.
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {
            // The button is turned back on after the file is written, so a second click cannot
            // start an overlapping run in the meantime.
            button19.Enabled = false;


            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            Class1 cs = new Class1();
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // LonLatStartRow is the box value minus one, and the row loop below starts one lower
            // again. With textBox6 at 3, LonLatStartRow is 2 and the first grid row read is index
            // 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // Each SelectedIndex is used directly as a grid column index, so these combos must
            // list the grid columns in grid order. An unpicked combo gives -1, and any lookup with
            // it fails.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;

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
            PolygonOuterLineWidth=comboBox5PolyonLineWidth.SelectedIndex;

             // Like the fields above, these hold column indexes, which are read only when the
             // matching combo is not on its 未选定 item.
             r = comboBox1半径.SelectedIndex;
             h = comboBox2高度.SelectedIndex;
             ang = comboBox3方向角.SelectedIndex;
             theta = comboBox4半功率角.SelectedIndex;
             downtile = comboBox5倾角.SelectedIndex;

            // These lists and strings are form fields that outlive a run. Without this reset, a
            // second click would append to the previous output.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;

            // The checked item positions are stored as strings and turned back into grid column
            // indexes with Convert.ToInt32, so checklist item i stands for grid column i.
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


           
            string descriptiontxt = "";
            if (!isreg)//当软件未被注册时使用这段广告
            {
                descriptiontxt += advertisement;
            }
            // Rows whose coordinate cells fail the test below are skipped. They produce no
            // placemark and no style.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
                // Per-row text is reset so one row's description and sectors never carry into the
                // next. In C#, null plus a string yields that string, so the += below starts
                // cleanly.
                descriptiontxt = null;
                coordsector = null;
                coordsector1 = null;
                coordsector2 = null;

                // A row counts when its latitude cell is not null and its longitude cell, trimmed,
                // is not empty.
                if (dataGridView1[LatitudeColumn, i].Value != null && Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "")
                {
                    for (int j = 0; j < pointdescriptionarray.Count; j++)
                    {
                        // Each chosen column adds "<hr>header:value</hr>". SecurityElement.Escape
                        // replaces <, >, &, " and ' so cell text cannot break the KML markup.
                        // Every chosen cell must hold a value, because ToString is called on it.
                        descriptiontxt += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                    }

                    // When the combo shows 未选定, the text box value applies to every row. Otherwise
                    // the value is read from that column of the current row. Either way it must
                    // parse as a double under the current culture.
                    if (comboBox1半径.Text == "未选定")
                    { 
                        r_default = Convert.ToDouble(textBox2默认半径.Text);
                    }
                    else
                    {
                        r_default = Convert.ToDouble(dataGridView1[r, i].Value.ToString());
                    }

                    if (comboBox2高度.Text == "未选定")
                    {
                        h_default = Convert.ToDouble(textBox默认高度.Text);
                    }
                    else
                    {
                        h_default = Convert.ToDouble(dataGridView1[h, i].Value.ToString());
                    }

                    if (comboBox3方向角.Text == "未选定")
                    {
                        ang_default = Convert.ToDouble(textBox5默认方向角.Text);
                    }
                    else
                    {
                        ang_default = Convert.ToDouble(dataGridView1[ang, i].Value.ToString());
                    }
                    if (comboBox4半功率角.Text == "未选定")
                    {
                        theta_default = Convert.ToDouble(textBox3默认功率角.Text);
                    }
                    else
                    {
                        theta_default = Convert.ToDouble(dataGridView1[theta, i].Value.ToString());
                    }

                    // With rB_dmsStyle checked, the coordinate cells go through dmf2d before
                    // parsing. Otherwise they are parsed as they are.
                    if (!rB_dmsStyle.Checked)
                    {
                        coordsector = cs.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), h_default, r_default, ang_default, theta_default, 0, h_default);

                        // The extra wedges use fixed azimuths of 0 and 240 with the row's other
                        // parameters. With ang_default at 120, the site gets wedges at 120, 0 and
                        // 240, each 120 apart.
                        if (checkBox5基站重复.Checked)
                        {
                            coordsector1 = cs.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), h_default, r_default, 0, theta_default, 0, h_default);

                            coordsector2 = cs.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), h_default, r_default, 240, theta_default, 0, h_default);
                        }
                    }
                    else
                    {
                        coordsector = cs.getcoordslist(Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), h_default, r_default, ang_default, theta_default, 0, h_default);

                        if (checkBox5基站重复.Checked)
                        {
                            coordsector1 = cs.getcoordslist(Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), h_default, r_default, 0, theta_default, 0, h_default);

                            coordsector2 = cs.getcoordslist(Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), h_default, r_default, 240, theta_default, 0, h_default);
                        }
                    }

                    // The ",0" that ends each point in the coordinate text is replaced with a
                    // height: the row's height normally, or the fixed numeric box value when that
                    // box is checked.
                    if (!fixedcheckBox5.Checked)
                    {
                        coordsector = ZeroHeightsTo(coordsector, h_default.ToString());
                        if (checkBox5基站重复.Checked)
                        {
                            coordsector1 = ZeroHeightsTo(coordsector1, h_default.ToString());
                            coordsector2 = ZeroHeightsTo(coordsector2, h_default.ToString());
                        }
                    }
                    else
                    {
                        coordsector = ZeroHeightsTo(coordsector, polygonheightnumericUpDown8.Value.ToString());
                        if (checkBox5基站重复.Checked)
                        {
                            coordsector1 = ZeroHeightsTo(coordsector1, polygonheightnumericUpDown8.Value.ToString());
                            coordsector2 = ZeroHeightsTo(coordsector2, polygonheightnumericUpDown8.Value.ToString());
                        }
                    }

                    // The site point is kept as text, so in decimal mode the cells go into the KML
                    // exactly as typed.
                    string 站址 = !rB_dmsStyle.Checked ? dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() : dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString());
                    // Putting the site point first and last makes each ring start and end at the
                    // same coordinate, which a KML polygon ring needs, and puts the wedge's apex
                    // on the site. With site 116.3,39.9 and height 30, the text becomes
                    // "116.3,39.9,30 …arc… 116.3,39.9,30". The apex always uses h_default, even
                    // when the fixed-height box is checked.
                    coordsector = 站址 + "," + h_default.ToString() + " " + coordsector;
                    coordsector = coordsector + " " + 站址 + "," + h_default.ToString();

                    if (checkBox5基站重复.Checked)
                    {
                        coordsector1 = 站址 + "," + h_default.ToString() + " " + coordsector1;
                        coordsector1 = coordsector1 + " " + 站址 + "," + h_default.ToString();

                        coordsector2 = 站址 + "," + h_default.ToString() + " " + coordsector2;
                        coordsector2 = coordsector2 + " " + 站址 + "," + h_default.ToString();
                    }



                    // Without shared styling, each row gets its own style whose id contains the
                    // row index, and all of that row's wedges point to it. With shared styling,
                    // every placemark points to "polygonstyleshare", and that style is written
                    // once at save time.
                    if (!ShareIconCheckedBox.Checked)
                    {
                        
                              // PolygonOuterLineColor, PolygonOuterLineWidth and PolygonFillColor
                              // are column indexes. The row's cell text is passed unchanged as the
                              // line color, line width and fill color.
                              linestyletxt += creatpolygonStyle("polygonstyle" + i.ToString(), dataGridView1[PolygonOuterLineColor, i].Value.ToString(), dataGridView1[PolygonOuterLineWidth, i].Value.ToString(), dataGridView1[PolygonFillColor, i].Value.ToString());
                  // The altitude mode is taken as the text of polygonHeightModecomboBox1, so its
                  // items must be valid KML altitudeMode values.
                  kmldata += creatpolygonplacemark(creatpointname(i), descriptiontxt, "polygonstyle" + i.ToString(), polygonHeightModecomboBox1.Text, coordsector);
                        if (checkBox5基站重复.Checked)
                        {
                            kmldata += creatpolygonplacemark(creatpointname(i), descriptiontxt, "polygonstyle" + i.ToString(), polygonHeightModecomboBox1.Text, coordsector1);
                            kmldata += creatpolygonplacemark(creatpointname(i), descriptiontxt, "polygonstyle" + i.ToString(), polygonHeightModecomboBox1.Text, coordsector2);
                        }
                    }
                    else
                    {
                        kmldata += creatpolygonplacemark(creatpointname(i), descriptiontxt, "polygonstyleshare", polygonHeightModecomboBox1.Text, coordsector);

                        if (checkBox5基站重复.Checked)
                        {
                            kmldata += creatpolygonplacemark(creatpointname(i), descriptiontxt, "polygonstyleshare", polygonHeightModecomboBox1.Text, coordsector1);
                            kmldata += creatpolygonplacemark(creatpointname(i), descriptiontxt, "polygonstyleshare", polygonHeightModecomboBox1.Text, coordsector2);
                        }
                    }
                }
            }
            saveFileDialog1.Filter = "KML文件|*.kml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string lujing = saveFileDialog1.FileName;
                // A name without the .kml extension gets it added, so "sites" is saved as
                // "sites.kml".
                if (Path.GetExtension(lujing) != ".kml")
                {
                    lujing = lujing + ".kml";
                }
                // In shared mode linestyletxt is still empty here, so the single shared style is
                // built from the two color buttons and the width box and becomes the only style in
                // the file.
                if (ShareIconCheckedBox.Checked)
                    linestyletxt = creatpolygonStyle("polygonstyleshare", ToHexColor(outerlinecolorbutton21.BackColor), outerlinescalenumericUpDown6.Value.ToString(), ToHexColor(pfillcolorbutton20.BackColor));
                // The document name is the chosen file name without its extension. Style
                // definitions come before the placemarks, and the text closes the Document and kml
                // elements opened by kmlstartconname. Encoding.UTF8 writes a byte-order mark.
                File.WriteAllText(lujing, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + kmldata + "</Document></kml>", Encoding.UTF8);
                MessageBox.Show("生成基站成功");
            }
            button19.Enabled = true;

             
        }

        /// <summary>
        /// The chosen color is kept only as the button's BackColor, and the shared-style branch
        /// reads it through ToHexColor when saving.
        /// </summary>
        private void pfillcolorbutton20_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.pfillcolorbutton20.BackColor = this.colorDialog1.Color;
            }
        }

        private void outerlinecolorbutton21_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.outerlinecolorbutton21.BackColor = this.colorDialog1.Color;
            }
        }

        /// <summary>
        /// Builds a KML of line strings and writes it to a chosen file. It has three modes:
        /// isSameColumn joins each usable row to the next one, isinsamexls takes a whole coordinate
        /// list from one cell per row, and isSameRow joins a row's start columns to its end
        /// columns. All lines are gathered in linecolcet and their styles in linestyletxt.
        /// </summary>
        private void button20_Click(object sender, EventArgs e)
        {

            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            // This handler disables and later re-enables button4, not its own button.
            button4.Enabled = false;
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex ;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex ;
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex ;
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex ;

            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex ;
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex ;
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex ;

           HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex ;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex ;

            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex ;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex ;
          HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex ;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex ;


            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex ;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex ;
             HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex ;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex ;
             LineHight = comboBoxLineHight.SelectedIndex ;
            LonLatColumn = comboBox1LonLatarray.SelectedIndex ;
            LineHightMode = comboBox1LineMode.SelectedIndex ;

            // The shared lists and strings are reset for the same reason as in button19_Click.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;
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

            // Unlike in button19_Click, this text is never reset per row. When isreg is false it
            // holds advertisement, and it is appended to every line's description.
            string descriptiontxt = "";
            if (!isreg)//当软件未被注册时使用这段广告
            {
                descriptiontxt += advertisement;
            }
            if (isSameColumn)
            {
                // The upper bound keeps i + 1 at or below RowCount - 2. With RowCount 10, the last
                // segment joins rows 7 and 8, and row 9 never takes part.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    // Convert.ToString turns a null cell into an empty string, so null cells count
                    // as blank here. A segment needs all four of its coordinate cells.
                    if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                    {
                        // kmldata holds just this one placemark before it is appended to
                        // linecolcet. The name reads "from point i 到 point i+1". Both ends get the
                        // height from LineHightNumbericUpdown and share the "lineshare" style
                        // added below.
                        kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + descriptiontxt + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[LongitudeColumn, i + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, i + 1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        linecolcet += kmldata;
                    }
                }
            }

            // In this mode each row supplies one whole line through the cell in LonLatColumn.
            if (isinsamexls)
            {
     for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                     if (dataGridView1[LonLatColumn,i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                     {
                         string rowdescription = "";
                         for (int j = 0; j < pointdescriptionarray.Count; j++)
                         {
                             rowdescription = rowdescription + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                             
                         }
                               
                         // The style id "linestyle" plus the row index is the same one the
                         // placemark's styleUrl names on the next line. The colors and widths come
                         // from the row cells at the chosen column indexes.
                         linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(), dataGridView1[NormalLineColor, i].Value.ToString(), dataGridView1[NormalLineScale, i].Value.ToString(), dataGridView1[HighlightLineColor, i].Value.ToString(), dataGridView1[HighlightLineScale, i].Value.ToString());
                         // The coordinate cell is inserted as it is, so it must already hold KML
                         // coordinate text. The altitude mode comes from the row's LineHightMode
                         // column, and the row's own description comes before descriptiontxt.
                         kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + rowdescription + descriptiontxt + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + dataGridView1[LineHightMode,i].Value.ToString() + linemodend + dataGridView1[LonLatColumn, i].Value.ToString() + lineplaceend;
                         linecolcet += kmldata;
                     }
                }
                // This block sits inside the isinsamexls branch, so start-to-end lines are built
                // only when isinsamexls is also true.
                if (isSameRow)
                {
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                    {
                        if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != "")
                        {
                            // The start point comes from LongitudeColumn and LatitudeColumn, and
                            // the end point from endLongitudeColumn and endLatitudeColumn of the
                            // same row. Both ends get the height from the numeric box.
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + descriptiontxt + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[endLongitudeColumn, i].Value.ToString() + "," + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                            linecolcet += kmldata;
                        }
                    }
                }
            }

             // The shared "lineshare" style is appended to the style text.
             // Placemarks from the consecutive-row and same-row modes point at this id.
             if ( isSameColumn||isSameRow)
                 linestyletxt = linestyletxt + cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());

                // No filter is set here, so the dialog keeps whatever filter saveFileDialog1 last
                // had. The file is written without a confirmation message.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string lujing = saveFileDialog1.FileName;
                    if (Path.GetExtension(lujing) != ".kml")
                    {
                        lujing = lujing + ".kml";
                    }
                    File.WriteAllText(lujing, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>", Encoding.UTF8);

                }
            button4.Enabled = true;

        }

        /// <summary>
        /// This handler runs on every change of the box. When the feature is blocked, it unchecks
        /// the box again.
        /// </summary>
        private void rB_dmsStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                this.rB_dmsStyle.Checked = false;
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // GetProcessesByName returns every process named EXCEL on the machine, not only those
            // this program started, and each one is asked to close.
            Process[] procs = Process.GetProcessesByName("EXCEL");
            foreach (Process proc in procs)
            {
                // CloseMainWindow returns false when the process has no main window or the close
                // message cannot be posted. Only then is Kill used. A true return does not wait
                // for the process to exit.
                if (!proc.CloseMainWindow())
                {
                    proc.Kill();
                }
            }
        }

        private void rb_dfmne_CheckedChanged(object sender, EventArgs e)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                this.rb_dfmne.Checked = false;
            }
        }

        private void rbDMSLikeDStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                this.rbDMSLikeDStyle.Checked = false;
            }
            else
            {
                // Each change of this button, checking or unchecking, flips rb_dfmne, and that in
                // turn raises rb_dfmne's own CheckedChanged handler.
                this.rb_dfmne.Checked = !this.rb_dfmne.Checked;
            }
        }

        private void Level3numericUpDown8_ValueChanged(object sender, EventArgs e)
        {
            // Level3 stays at least two of its increments below Level4. With Level4 at 10 and an
            // increment of 0.5, Level3 can go no higher than 9. The bound is recomputed only when
            // Level3 itself changes.
            Level3numericUpDown8.Maximum = Level4numericUpDown6.Value - 2 * Level3numericUpDown8.Increment;
        }

        private void Level2numericUpDown10_VisibleChanged(object sender, EventArgs e)
        {
            // This bound is refreshed only when Level2's visibility changes, not when Level3's
            // value changes, and it uses Level3's increment.
            Level2numericUpDown10.Maximum = Level3numericUpDown8.Value - 2 * Level3numericUpDown8.Increment;
        }

        private void Level1numericUpDown9_ValueChanged(object sender, EventArgs e)
        {
            // This keeps Level1 at least two increments below Level2. With Level2 at 5 and an
            // increment of 0.01, Level1 can go no higher than 4.98.
            Level1numericUpDown9.Maximum = Level2numericUpDown10.Value - 2 * Level2numericUpDown10.Increment;
        }

        /// <summary>
        /// The one colorDialog1 is shared by all the color buttons. Its Color keeps the last pick,
        /// so each dialog opens on the previously chosen color.
        /// </summary>
        private void button20_Click_1(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button20.BackColor = this.colorDialog1.Color;
            }
        }

        private void button21_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button21.BackColor = this.colorDialog1.Color;
            }
        }

        private void button22_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button22.BackColor = this.colorDialog1.Color;
            }
        }
        private void button23_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button23.BackColor = this.colorDialog1.Color;
            }
        }

        private void button24_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button24.BackColor = this.colorDialog1.Color;
            }
        }

        private void button25_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button25.BackColor = this.colorDialog1.Color;
            }
        }

        private void button26_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button26.BackColor = this.colorDialog1.Color;
            }
        }

        private void button27_Click(object sender, EventArgs e)
        {
            if (this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button27.BackColor = this.colorDialog1.Color;
            }
        }

        /// <summary>  
        /// 调用OleDbConnection对象的方法GetOleDbSchemaTable获取所有的表  
        /// </summary>  
        /// <param name="database_path">数据库文件</param>  
        /// <param name="database_password">数据库密码,无密码设为空</param>  
        public string[] GetShemaTableName(string database_path, string database_password)
        {
            try
            {
                // The password clause is always added, and it is left empty when database_password
                // is empty.
                conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database_path + ";Jet OLEDB:Database Password=" + database_password;
                conn.Open();
                // The four restrictions are catalog, schema, table name and table type. Only the
                // type is set, so only user tables are returned, without views or system tables.
                DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                int count = dt.Rows.Count;
                string[] tableName = new string[count];
                // The table name is read by looking up the TABLE_NAME column by name rather than
                // by a fixed position.
                int index = dt.Columns.IndexOf("TABLE_NAME");
                for (int i = 0; i < count; i++)
                {
                    DataRow row = dt.Rows[i];
                    tableName[i] = row.ItemArray.GetValue(index).ToString();
                }
                return tableName;
            }
            catch (OleDbException ex)
            {
                // Only OleDbException is caught here, and it gives a null result. Any other
                // exception propagates to the caller.
                MessageBox.Show("指定的限制集未选定效:/n" + ex.Message);
                return null;
            }
            finally
            {
                // The shared conn is closed and disposed, whether the method succeeded or failed.
                conn.Close();
                conn.Dispose();
            }
        }

        /// <summary>  
        /// 获取特定表的列名称  
        /// </summary>  
        /// <param name="database_path">MDB文件路径</param>  
        /// <param name="varTableName">表名</param>  
        /// <returns></returns>  
        public string[] GetTableColumn(string database_path, string varTableName, string database_password)
        {
            DataTable dt = new DataTable();
            try
            {
                conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database_path + ";Jet OLEDB:Database Password=" + database_password;
                conn.Open();
                // The third restriction, the table name, limits the schema rows to that table's
                // columns. An unknown table gives an empty array.
                dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, varTableName });
                int count = dt.Rows.Count;
                string[] strArr = new string[count];
                int index = dt.Columns.IndexOf("COLUMN_NAME");
                int index2 = dt.Columns.IndexOf("ORDINAL_POSITION");
                for (int i = 0; i < count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // The schema rows are not guaranteed to come in table order, so each name is
                    // placed by its 1-based ORDINAL_POSITION. A column at position 3 lands in
                    // strArr[2], and the array ends up in table definition order.
                    int index3 = Convert.ToInt32(dr[index2]) - 1;
                    strArr[index3] = dr.ItemArray.GetValue(index).ToString();
                }
                return strArr;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Unlike GetShemaTableName, this closes conn without disposing it.
                conn.Close();
            }
        }

        /// <summary>  
        /// 返回特定表的结构规范  
        /// </summary>  
        /// <param name="database_path">MDB文件路径</param>  
        /// <param name="varTableName">表名</param>  
        /// <returns></returns>  
        public DataTable GetTableColumndt(string database_path, string varTableName, string database_password)
        {
            DataTable dt = new DataTable();
            try
            {
                conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database_path + ";Jet OLEDB:Database Password=" + database_password;
                conn.Open();
                // This returns the raw schema table, one row per column with fields such as
                // COLUMN_NAME and ORDINAL_POSITION. The DataTable is disconnected, so it stays
                // usable after the connection closes.
                dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, varTableName });
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        private void button28_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "access文件|*.mdb";
            openFileDialog1.InitialDirectory = Application.StartupPath;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // datapath is a shared field, and the later column lookups and the merge read it.
                datapath = openFileDialog1.FileName;
                ConnDbForAcccess cc6 = new ConnDbForAcccess(datapath);
                // Filling the combo with table names lets its selection handler load that table's
                // column names.
                comboBox1database.DataSource = GetShemaTableName(datapath, "");
            }
            else
            {
                // When the dialog is cancelled, point.mdb in the program's startup folder is used
                // instead.
                datapath = Application.StartupPath + "\\point.mdb";
                ConnDbForAcccess cc6 = new ConnDbForAcccess(datapath);
                comboBox1database.DataSource = GetShemaTableName(datapath, "");
                MessageBox.Show("未选定法选择数据库，使用默认数据库，选择数据库功能为专业版本功能");
            }
        }

        /// <summary>
        /// Every table column is a string column. Convert.ToString turns null cells into empty
        /// strings.
        /// </summary>
        public DataTable GetDgvToTable(DataGridView dgv)
        {
            // Before any data, one row holds every grid column's Name, so grid row 0 lands at
            // table row 1. Two grid columns with the same Name make Columns.Add throw
            // DuplicateNameException.
            DataTable dt = new DataTable();

            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                DataColumn dc = new DataColumn(dgv.Columns[count].Name.ToString());
                dt.Columns.Add(dc);
                if (count == 0) dt.Rows.Add(dt.NewRow());
                dt.Rows[0][count] = dgv.Columns[count].Name.ToString();
            }



            // Every grid row is copied, including the row kept for new entries when the grid shows
            // one. button29_Click leaves out the last table row.
            for (int count = 0; count < dgv.Rows.Count; count++)
            {
                DataRow dr = dt.NewRow();
                for (int countsub = 0; countsub < dgv.Columns.Count; countsub++)
                {

                    dr[countsub] = Convert.ToString(dgv.Rows[count].Cells[countsub].Value);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private void comboBox1database_SelectedIndexChanged(object sender, EventArgs e)
        {
            // GetTableColumn is called twice, so the two controls are bound to separate arrays.
            // Binding one array to both would tie their selections together through the form's
            // shared BindingContext.
            checkedListBox1database.DataSource = GetTableColumn(datapath, comboBox1database.SelectedItem.ToString(), "");
            comboBox1name.DataSource = GetTableColumn(datapath, comboBox1database.SelectedItem.ToString(), "");
        }

        /// <summary>
        /// Merges the chosen database table into the grid. Each grid row whose name cell matches a
        /// database row becomes one row that holds the database values followed by the grid values.
        /// The grid is then rebound to this merged table.
        /// </summary>
        private void button29_Click(object sender, EventArgs e)
        {
            dt1 = new DataTable();
            // datashema must list the same columns, in the same order, as the select * below. Both
            // follow the table definition order.
            datashema = GetTableColumn(datapath, comboBox1database.Text, "");
            dtexcel = GetDgvToTable(dataGridView1);
            ConnDbForAcccess cdb = new ConnDbForAcccess(datapath);
            // A "]" in the table name is doubled so the name stays inside its brackets.
            dtdatabase = cdb.SelectToDataTable("select * from [" + comboBox1database.Text.Trim().Replace("]", "]]") + "]");
            for (int j = 0; j < dtdatabase.Columns.Count; j++)
            {
                // The position is appended to every column name so a name that appears both in the
                // database table and in the grid cannot collide in dt1. With 5 database columns,
                // database columns take suffixes 0 to 4 and grid columns start at suffix 5.
                DataColumn dc = new DataColumn(datashema[j] + j.ToString(), System.Type.GetType("System.String"));
                dt1.Columns.Add(dc);

            }


            // The loop stops one short of dtexcel's column count, so the grid's last column is not
            // taken into the merge. Grid column names come from dtexcel's header row 0.
            for (int j = 0; j < dtexcel.Columns.Count - 1; j++)
            {
                DataColumn dc = new DataColumn(dtexcel.Rows[0][j].ToString() + (dtdatabase.Columns.Count + j).ToString(), System.Type.GetType("System.String"));
                dt1.Columns.Add(dc);

            }
            
            drnew = dt1.NewRow();
            for (int j = 0; j < dtdatabase.Columns.Count; j++)
            {
                drnew[datashema[j].ToString() + j.ToString()] = dtdatabase.Rows[0][j].ToString();

            }
            for (int j = 0; j < dtexcel.Columns.Count - 1; j++)
            {
                drnew[dtexcel.Rows[0][j].ToString() + (dtdatabase.Columns.Count + j).ToString()] = dtexcel.Rows[0][j].ToString();
            }

            // Starting at 1 skips dtexcel's header row, and the bound leaves out its last row. A
            // grid of 6 rows gives 7 table rows, so i runs from 1 to 5, which covers grid rows 0
            // to 4.
            for (int i = 1; i < dtexcel.Rows.Count - 1; i++)
            {
                // comboBox1.SelectedIndex is used as the index of the name column in dtexcel.
                tempname = dtexcel.Rows[i][comboBox1.SelectedIndex].ToString();
                if (tempname.Trim() != "")
                {
                    // Single quotes in the name are doubled so a name such as O'Neil stays one
                    // string literal inside the Select filter. A row whose name no database row
                    // carries is left out, and the first match is used.
                    DataRow[] found = dtdatabase.Select(comboBox1name.Text + "='" + tempname.Replace("'", "''") + "'");
                    if (found.Length == 0) continue;
                    dr = found[0];

                    drnew = dt1.NewRow();
                    // The database values fill positions 0 up to the database column count, and
                    // the grid values fill the positions after them, matching the column order set
                    // up above.
                    for (int j = 0; j < dtdatabase.Columns.Count; j++)
                    {
                        drnew[j] = dr[j];

                    }
                    for (int j = 0; j < dtexcel.Columns.Count - 1; j++)
                    {
                        drnew[dtdatabase.Columns.Count + j] = dtexcel.Rows[i][j];
                    }
                    dt1.Rows.Add(drnew);
                }
            }

            // After rebinding, the grid's column names carry their numeric suffixes.
            // initializeSettingFromDataGridView is then called with the grid.
            dataGridView1.DataSource = dt1;
            initializeSettingFromDataGridView(dataGridView1);
        }

        private void tabPage21_Click(object sender, EventArgs e)
        {

        }

    }


}
