/*
 * Builds KML line segments and polygons from the rows of dataGridView1. It either returns the
 * style and placemark text or writes a complete .kml file, and it also writes separate two-point
 * connector files. Each builder first copies column choices from the form's combo boxes into
 * fields, clears the shared lists and the kmldata, linecolcet and linestyletxt buffers, and
 * records which columns are checked for names, descriptions and pictures. It then walks the grid
 * according to the isSameColumn, isSameRow and isinsamexls flags, collecting style blocks in
 * linestyletxt and placemarks in linecolcet, so styles always come before placemarks. The
 * returning variants hand back that fragment bare, while the writing variants wrap it between
 * kmlstartconname, a name element and the closing Document and kml tags. createbridge uses none of
 * this state: it pairs names in xlsnametag with firstxlsname.
 */
using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using 读取EXCEL;
using System.IO;
using Microsoft.Office.Interop.Excel;
using OpenExcel;
using ACCESS连接类;
using System.Runtime.InteropServices.ComTypes;
using COM = System.Runtime.InteropServices.ComTypes;
namespace EXCEL转KML高级模式通用版本高尔夫
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns a KML fragment of styles followed by placemarks, without the document header or
        /// closing tags, so a caller can splice it into a larger document. The three mode blocks
        /// are independent ifs, not else branches, so with several flags set the same call emits
        /// paired segments, per-row paths and start-to-end segments together.
        /// </summary>
        public string createlinesegmentnewreturn()
        {
            // Convert.ToInt32 throws FormatException if the text box holds anything that is not an
            // integer, before any buffer is reset.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // The loops below start at LonLatStartRow - 1, so the typed row number n becomes grid
            // index n - 2. For example, typing 3 gives LonLatStartRow 2 and a first grid row of 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // SelectedIndex positions are used directly as dataGridView1 column indices, so the
            // combo box items must be listed in grid column order. An empty selection yields -1.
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
            // These four indices are read as grid columns in the isinsamexls branch, where each
            // row supplies its own line colours and widths.
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            LineHight = comboBoxLineHight.SelectedIndex;
            // LonLatColumn names the column holding a whole coordinate string per row, and
            // LineHightMode the column holding each row's altitude mode, both used only in the
            // isinsamexls branch.
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;
            LineHightMode = comboBox1LineMode.SelectedIndex;
          
            // These lists are form fields shared with the other builders. Without clearing them,
            // columns checked in an earlier call would be added again and repeated in every
            // description.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            // Resetting the buffers makes each call start from empty output rather than appending
            // to a previous run's KML.
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            this.sameicon = true;
            // Each checked item's position is stored as a string and later turned back into a
            // column index with Convert.ToInt32.
            for (var i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }


            for (var i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }

            for (var i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }

            // The description text is placed between condescriptiontxt and the closing description
            // tag of each placemark.
            string description = "";

          

            // When isreg is false, the advertisement text opens every description built here.
            if (!isreg)
            {
                description = description + advertisement;
            }
           

            // Column mode: each pair of consecutive rows becomes one segment, so rows 1, 2 and 3
            // produce the segments 1到2 and 2到3, and the endpoint of one segment is the start of
            // the next.
            if (isSameColumn)
            {
                // The bound RowCount - 2 keeps i + 1 at most RowCount - 2. With RowCount 10, the
                // last pair is rows 7 and 8, and row 9 is never read.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    // All four cells are null-checked. For the next row, blankness is
                    // tested after ToString.
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LatitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i + 1].Value != null && dataGridView1[LatitudeColumn, i + 1].Value != null && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                    {
                        
                        // Both endpoints take the same altitude from LineHightNumbericUpdown and
                        // the altitude mode from the text of LineModecomboBox1. Each coordinate is
                        // written as lon,lat,alt, and the two are separated by a space.
                        kmldata = conplacemarkname + this.creatpointname(i) +"到"+ this.creatpointname(i+1) + condescriptiontxt + description +
                            "</description><styleUrl>#lineshare</styleUrl>" +
                            "<LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text +
                            linemodend +
                            dataGridView1[LongitudeColumn, i].Value.ToString()
                            + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " +
                            dataGridView1[LongitudeColumn, i+1].Value.ToString()
                            + "," + dataGridView1[LatitudeColumn, i+1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() +
                                lineplaceend;
                        // kmldata holds only the current placemark, while linecolcet accumulates
                        // all of them in row order.
                        linecolcet += kmldata;
                    }
                }
            }

            // Path mode: each row carries a complete coordinate string plus its own style and
            // altitude-mode cells, so every row becomes its own placemark with its own style.
            if (isinsamexls)
            {

                // Unlike the paired loop, this one runs to the last grid row, since no row after i
                // is read.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    // Rows whose coordinate cell is null or blank are skipped, but description is
                    // still reset for them.
                    if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        // For each checked description column, this appends an hr element holding
                        // the column header and the row's value, e.g. "<hr>Name:Hole 3</hr>".
                        for (var m = 0; m < pointdescriptionarray.Count; m++)
                        {
                            description = description + "<hr>" + this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[m])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[m]), i].Value.ToString() + "</hr>";
                        }
                        // The style id "linestyle" + row index is unique per row and matches the
                        // styleUrl written into the same row's placemark. Colour and width are
                        // passed as the cells' raw text.
                        linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(),
                                                             dataGridView1[NormalLineColor, i].Value.ToString(),
                                                             dataGridView1[NormalLineScale, i].Value.ToString(),
                                                             dataGridView1[HighlightLineColor, i].Value.ToString(),
                                                             dataGridView1[HighlightLineScale, i].Value.ToString());
                        // The altitude mode comes from the row's own LineHightMode cell, placed
                        // after conattiduemode, instead of from the shared combo box.
                        kmldata = conplacemarkname + this.creatpointname(i) + condescriptiontxt + description +
                            "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode
                            + dataGridView1[LineHightMode, i].Value.ToString() + linemodend +
                            dataGridView1[LonLatColumn, i].Value.ToString()
                               + lineplaceend;
                        linecolcet += kmldata;

                    }
                    // Setting description back to advertisement keeps one row's hr entries from
                    // carrying into the next row's placemark.
                    description = advertisement;
                }
            }

            // Row mode: each row holds a start point and an end point in separate columns, and
            // becomes one two-point segment.
            if (isSameRow)
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    // A row is used only when its start longitude and latitude cells are
                    // non-blank. The end columns are read without a check.
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // The segment runs from the row's LongitudeColumn and LatitudeColumn
                        // values to its endLongitudeColumn and endLatitudeColumn values, both at
                        // the numeric up-down altitude.
                        kmldata = conplacemarkname + this.creatpointname(i) + condescriptiontxt + description +
                                       "</description><styleUrl>#lineshare</styleUrl>" +
                                       "<LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text +
                                       linemodend +
                                       dataGridView1[LongitudeColumn, i].Value.ToString()
                                       + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " +
                                       dataGridView1[endLongitudeColumn, i].Value.ToString()
                                       + "," + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() +
                                           lineplaceend;
                        linecolcet += kmldata;
                    }
                }
            }

            // With only isinsamexls set, no lineshare style is written, because every path
            // placemark points to its own linestyle entry.
            if (isSameColumn || isSameRow)
            {
                // The shared "lineshare" style is the one the two shared-style loops point to.
                // It is appended to linestyletxt, after any per-row styles.
                linestyletxt += cr.creatlinearraystyle("lineshare", ToHexColor(this.NormalLineColorButton8.BackColor).ToString(),
                                                       NormalLineScalnumericUpDown6.Value.ToString(),
                                                       ToHexColor(this.HighLightLineColorbutton9.BackColor),
                                                       HighlighLineScalnumericUpDown8.Value.ToString());
            }

            // Styles are placed before placemarks so the style definitions precede the placemarks
            // that refer to them.
            return linestyletxt + linecolcet;
        }
        /// <summary>
        /// Writes a standalone KML file of line segments to savefilename. It supports only column
        /// mode or row mode: when isSameColumn is false the row loop runs whatever isSameRow holds.
        /// </summary>
        public void createlinesegment(string savefilename)
        {
            // Only these settings are refreshed here. LineHight, LonLatColumn and LineHightMode
            // keep whatever the last builder that set them left.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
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
          
            // Clearing the shared lists keeps checked columns from an earlier call from being
            // counted twice.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            this.sameicon = true;
            // The checked-column lists are filled here, although the segment placemarks below use
            // creatpointname for names and put no per-column description text in.
            for (var i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }


            for (var i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }

            for (var i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }

            string description = "";

          

            // Unregistered use adds the advertisement to every segment's description.
            if (!isreg)
            {
                description = description + advertisement;
            }
           

            // Consecutive-row pairing with the same RowCount - 2 bound as the returning version.
            if (isSameColumn)
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    // Only the start longitude cell is null-checked. The next row is tested for
                    // blank text after ToString.
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                    {
                        
                        // The placemark name joins the two rows' names with 到. It points at the
                        // shared lineshare style written after the loops.
                        kmldata = conplacemarkname + this.creatpointname(i) +"到"+ this.creatpointname(i+1) + condescriptiontxt + description +
                            "</description><styleUrl>#lineshare</styleUrl>" +
                            "<LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text +
                            linemodend +
                            dataGridView1[LongitudeColumn, i].Value.ToString()
                            + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " +
                            dataGridView1[LongitudeColumn, i+1].Value.ToString()
                            + "," + dataGridView1[LatitudeColumn, i+1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() +
                                lineplaceend;
                        linecolcet += kmldata;
                    }
                }
            }
            else
            {
                // Every grid row from the start row to the last is a candidate, and each is
                // checked for non-blank start coordinates.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // The start point comes from the start columns and the end point from
                        // endLongitudeColumn and endLatitudeColumn, both at the same fixed
                        // altitude.
                        kmldata = conplacemarkname + this.creatpointname(i) + condescriptiontxt + description +
                                       "</description><styleUrl>#lineshare</styleUrl>" +
                                       "<LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text +
                                       linemodend +
                                       dataGridView1[LongitudeColumn, i].Value.ToString()
                                       + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " +
                                       dataGridView1[endLongitudeColumn, i].Value.ToString()
                                       + "," + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() +
                                           lineplaceend;
                        linecolcet += kmldata;
                    }
                }
            }



            // Plain assignment makes lineshare the only style in the file, which both branches'
            // placemarks refer to. Its colours come from the two colour buttons' BackColor via
            // ToHexColor.
            linestyletxt = cr.creatlinearraystyle("lineshare", ToHexColor(this.NormalLineColorButton8.BackColor).ToString(),
                                                       NormalLineScalnumericUpDown6.Value.ToString(),
                                                       ToHexColor(this.HighLightLineColorbutton9.BackColor),
                                                       HighlighLineScalnumericUpDown8.Value.ToString());

            // The extension test is case-sensitive and exact, so "course.KML" becomes
            // "course.KML.kml", and "course.txt" becomes "course.txt.kml".
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename += ".kml";
            }

            // The document name is the file name without its final extension, so "C:\maps\course"
            // saved as course.kml gets the name "course". WriteAllText replaces any existing file.
            File.WriteAllText(savefilename, kmlstartconname + Path.GetFileNameWithoutExtension(savefilename) + "</name>" +
                   linestyletxt + linecolcet + "</Document></kml>");

            

        }

        /// <summary>
        /// Writes a KML file of polygons, plus paired segments when isSameColumn is set. It returns
        /// at once with a message when cantuse is true, before any field or buffer is touched.
        /// </summary>
        public void createpolygon(string savefilename)
        {
            // The check comes first, so a blocked call leaves the shared buffers holding the
            // previous run's output.
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }

            // Beyond the line settings, this method also reads the polygon column choices below.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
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
           
            // Of these polygon indices, the altitude, fill colour, outer line colour and outer
            // line width are read as grid columns below. The coordinates themselves come from
            // LonLatColumn.
            PolygonAltitude = comboBox4PolygonAltitude.SelectedIndex;
            PolygonDescrtionColumn = comboBox1PolygonDes.SelectedIndex;
            PolygonFillColor = comboBox6PolorFillColor.SelectedIndex;
            PolygonNameColumn = comboBox1PolygonName.SelectedIndex;
            PolygonOuterCoordnateColumn = comboBox2PolygonOuter.SelectedIndex;
            PolygonOuterLineColor = comboBox3PolygonOutColor.SelectedIndex;
            PolygonOuterLineWidth = comboBox5PolyonLineWidth.SelectedIndex;
            
            // Resetting the shared lists and buffers gives each run a fresh set of styles and
            // placemarks.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            this.sameicon = true;
            for (var i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }


            for (var i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }

            for (var i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }

            string description = "";

            // The advertisement starts the first description. After the first polygon, description
            // is set to null, so later polygons start with an empty description.
            if (!isreg)
            {
                description = description + advertisement;
            }
            // Segments from consecutive rows are written first, so they come before any polygons
            // in linecolcet.
            if (isSameColumn)
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                    {
                        
                        kmldata = conplacemarkname + this.creatpointname(i) +"到"+ this.creatpointname(i+1) + condescriptiontxt + description +
                            "</description><styleUrl>#lineshare</styleUrl>" +
                            "<LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text +
                            linemodend +
                            dataGridView1[LongitudeColumn, i].Value.ToString()
                            + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " +
                            dataGridView1[LongitudeColumn, i+1].Value.ToString()
                            + "," + dataGridView1[LatitudeColumn, i+1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() +
                                lineplaceend;
                        linecolcet += kmldata;
                    }
                }
            }

           

            // Polygon mode: each row with a non-blank coordinate cell becomes one polygon with its
            // own style.
            if (isinsamexls)
            {

                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        // Each checked description column adds an hr entry of header and cell
                        // value to this polygon's description.
                        for (var m = 0; m < pointdescriptionarray.Count; m++)
                        {
                            description = description + "<hr>" + this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[m])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[m]), i].Value.ToString() + "</hr>";
                        }
                        // The style id "polygonstyle" + row index pairs each polygon with its own
                        // outer line colour, line width and fill colour, all taken as cell text.
                        linestyletxt += this.creatpolygonStyle("polygonstyle" + i.ToString(),
                                                            dataGridView1[PolygonOuterLineColor, i].Value.ToString(),
                                                            dataGridView1[PolygonOuterLineWidth, i].Value.ToString(),
                                                            dataGridView1[PolygonFillColor, i].Value.ToString()
                            );
                        // creatpolygonplacemark receives the row name, the accumulated
                        // description, the matching style id, the row's altitude cell and its
                        // coordinate string, in that order.
                        kmldata = this.creatpolygonplacemark(this.creatpointname(i), description, "polygonstyle" + i.ToString()
                              , dataGridView1[PolygonAltitude, i].Value.ToString(),
                            dataGridView1[LonLatColumn, i].Value.ToString());


                        linecolcet += kmldata;

                        // In C# a null string concatenates as empty, so the next polygon's
                        // description holds only its own hr entries.
                        description = null;
                    }
                }
            }

            // The output path comes from saveFileDialog1. If the user cancels, the built text is
            // discarded and nothing is written.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string name = saveFileDialog1.FileName;
                // As with segments, ".KML" or any other extension gets ".kml" appended rather than
                // replaced.
                if (Path.GetExtension(name) != ".kml")
                {
                    name += ".kml";
                }

                // The name element uses the dialog's path before ".kml" was added. So "plots"
                // gives the name "plots", while "plots.txt" is saved as plots.txt.kml named
                // "plots".
                File.WriteAllText(name, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" +
                       linestyletxt + linecolcet + "</Document></kml>");

            }

        }

        /// <summary>
        /// Returns the segment and polygon fragment, styles first, without a document wrapper.
        /// Unlike createpolygon, it has no cantuse check.
        /// </summary>
        public string createpolygonreturn()
        {
           
            // Non-integer text in either box throws here, before the buffers are reset.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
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
          
            // These SelectedIndex values are used as grid columns for each polygon's altitude,
            // fill colour and outline.
            PolygonAltitude = comboBox4PolygonAltitude.SelectedIndex;
            PolygonDescrtionColumn = comboBox1PolygonDes.SelectedIndex;
            PolygonFillColor = comboBox6PolorFillColor.SelectedIndex;
            PolygonNameColumn = comboBox1PolygonName.SelectedIndex;
            PolygonOuterCoordnateColumn = comboBox2PolygonOuter.SelectedIndex;
            PolygonOuterLineColor = comboBox3PolygonOutColor.SelectedIndex;
            PolygonOuterLineWidth = comboBox5PolyonLineWidth.SelectedIndex;

            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            this.sameicon = true;
            for (var i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }


            for (var i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }

            for (var i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }

            string description = "";

            // Only the first placemark is guaranteed the starting description. After each written
            // polygon, description is set to advertisement again.
            if (!isreg)
            {
                description = description + advertisement;
            }
          
            // Segment pairing runs first, so any segments come before polygons in the returned
            // text.
            if (isSameColumn)
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                    {
                        kmldata = conplacemarkname + this.creatpointname(i) +"到"+ this.creatpointname(i+1) + condescriptiontxt + description +
                            "</description><styleUrl>#lineshare</styleUrl>" +
                            "<LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text +
                            linemodend +
                            dataGridView1[LongitudeColumn, i].Value.ToString()
                            + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " +
                            dataGridView1[LongitudeColumn, i+1].Value.ToString()
                            + "," + dataGridView1[LatitudeColumn, i+1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() +
                                lineplaceend;
                        linecolcet += kmldata;
                    }
                }
            }

         

            // Each non-blank coordinate row is turned into a polygon with its own style entry.
            if (isinsamexls)
            {

                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    // A blank or null coordinate cell skips the row entirely, including the
                    // description reset below.
                    if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        for (var m = 0; m < pointdescriptionarray.Count; m++)
                        {
                            // The hr entries collect onto the current description. Without the
                            // reset after each polygon, row 5 would also carry rows 3 and 4's
                            // values.
                            description = description + "<hr>" + this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[m])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[m]), i].Value.ToString() + "</hr>";
                        }
                        // The style ids follow the grid row index, so polygons skipped for blank
                        // cells leave gaps in the numbering but never duplicates.
                        linestyletxt += this.creatpolygonStyle("polygonstyle" + i.ToString(),
                                                            dataGridView1[PolygonOuterLineColor, i].Value.ToString(),
                                                            dataGridView1[PolygonOuterLineWidth, i].Value.ToString(),
                                                            dataGridView1[PolygonFillColor, i].Value.ToString()
                            );
                        // Polygons are appended to linecolcet after any segments, which is what
                        // this method returns together with the styles.
                        linecolcet = linecolcet + this.creatpolygonplacemark(this.creatpointname(i), description, "polygonstyle" + i.ToString()
                              , dataGridView1[PolygonAltitude, i].Value.ToString(),
                            dataGridView1[LonLatColumn, i].Value.ToString());

                        // The reset happens only after a polygon is written, so each polygon's
                        // description is the advertisement plus its own entries.
                        description = advertisement;
                    }
                }
            }

            

           // Styles come first, then the placemarks collected in linecolcet.
           return linestyletxt+linecolcet;

        }
        /// <summary>
        /// Writes one KML file per name in xlsnametag that also appears in firstxlsname. Each file
        /// holds a single line from that entry's start point to the matched entry's first point, at
        /// altitude 0.
        /// </summary>
        public void createbridge(string targetdirectory)
        {
            // startlon and startlat are indexed in step with xlsnametag, so the three lists must
            // line up position by position.
            for (int i = 0; i < xlsnametag.Count; i++)
            {
              
                // The tag is trimmed before lookup, and IndexOf returns the first match, so
                // duplicate names in firstxlsname always link to the earliest one. The result is
                // kept in the index field.
                index = firstxlsname.IndexOf(xlsnametag[i].ToString().Trim());
                // A name with no match (-1) produces no file.
                if (index != -1)
                {
                    // The line has two coordinates, each lon,lat,0, joined by a space. It is
                    // wrapped between cr.pointandlinehead and cr.pointandlineend to form a whole
                    // document.
                    string datatxt = cr.pointandlinehead + cr.creatsimpleline("", "", "", startlon[i].ToString() + "," + startlat[i].ToString() + ",0 " + firstlon[index].ToString() + "," + firstlat[index].ToString() + ",0")
                         + cr.pointandlineend;
                    // Files are numbered by position in xlsnametag, not by count written, so if
                    // only tags 0 and 2 match, bridage0.kml and bridage2.kml are written. Existing
                    // files with those names are overwritten.
                    File.WriteAllText(targetdirectory + "\\bridage" + i.ToString() + ".kml", datatxt);
                }
            }
        }

    }
}
