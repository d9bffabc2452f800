/*
 * Builds KML files from the rows of dataGridView1 and joins grid rows with a table from an Access
 * database. One click handler turns each row into one or three base-station sector polygons.
 * Another turns rows into line segments or per-row coordinate strings. Both copy column choices
 * from the form's combo boxes into shared fields, collect placemark and style text in shared
 * string buffers, and write it between kmlstartconname and closing tags once a save dialog returns
 * OK. The Access helpers open the shared conn with the ACE OLEDB provider to list tables and
 * column names; choosing a database fills the table combo, which in turn fills the column lists,
 * and the join button then merges matching database rows into the grid. Smaller handlers keep
 * color choices in button back colors, keep the level spinners below one another, turn options off
 * when cantuse is set, and end EXCEL processes when the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using PhotoSprite;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Diagnostics;
using ACCESS连接类;
using System.Data.SQLite;
using OpenExcel;
using Access连接类;
using System.Xml.XPath;
using 坐标解算;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
   
        /// <summary>
        /// Builds one KML file of base-station sector polygons from the grid. Settings are first
        /// copied from the combo boxes into shared fields, and the checked name, description and
        /// picture columns are gathered as index strings. Each usable row then yields one wedge
        /// polygon, or three when checkBox5基站重复 is checked. Placemarks accumulate in kmldata and
        /// styles in linestyletxt; nothing is written until the save dialog returns OK.
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {
            button19.Enabled = false;
            // When cantuse is set the handler shows a message and returns before any field, buffer
            // or file is touched.
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
            坐标解算.Class1 coordinateget = new 坐标解算.Class1();
            // Convert.ToInt32 throws a FormatException on text that is not a whole number, which
            // ends the handler before any KML is built.
            TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
            // textBox6 holds a row number counted from one; one is subtracted here and again in
            // the row loop, so an entry of 3 gives LonLatStartRow 2 and starts the loop at grid
            // index 1.
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            endLongitudeColumn = this.LongitudeColumncomboBox2.SelectedIndex;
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
            LineHight = this.comboBoxLineHight.SelectedIndex;
            LonLatColumn = this.comboBox1LonLatarray.SelectedIndex;
            LineHightMode = this.comboBox1LineMode.SelectedIndex;
            PolygonAltitude = comboBox4PolygonAltitude.SelectedIndex;
            PolygonDescrtionColumn = comboBox1PolygonDes.SelectedIndex;
            PolygonFillColor = comboBox6PolorFillColor.SelectedIndex;
            PolygonNameColumn = comboBox1PolygonName.SelectedIndex;
            PolygonOuterCoordnateColumn = comboBox2PolygonOuter.SelectedIndex;
            PolygonOuterLineColor = comboBox3PolygonOutColor.SelectedIndex;
            PolygonOuterLineWidth = comboBox5PolyonLineWidth.SelectedIndex;
            // r, h, ang, theta and downtile hold selected column indices; the 无 choice is detected
            // per row further down by comparing each combo's Text, not its index.
            r = comboBox1半径.SelectedIndex;
            h = comboBox2高度.SelectedIndex;
            ang = comboBox3方向角.SelectedIndex;
            theta = comboBox4半功率角.SelectedIndex;
            downtile = comboBox5倾角.SelectedIndex;

            // The three index lists and the text buffers are shared fields, so they are cleared
            // here; otherwise output from an earlier click would be repeated in this file.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;

            // Each checked position is stored as a string and later parsed back with
            // Convert.ToInt32 to pick a grid column, so list positions must line up with grid
            // column indices.
            for (int i = 0; i < this.IconNameColumns.Items.Count; i++)
            {
                if (this.IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < this.IconInnerTextColumns.Items.Count; i++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < this.IconInnerImageColumns.Items.Count; i++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            string describlestr = "";
            if (isreg == false) { describlestr += advertisement; }

            // The loop runs up to RowCount, so the grid's last row is visited too; rows that fail
            // the cell check below add nothing to the output.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
                // The description and the three coordinate strings are reset for every row, so one
                // station's text never carries into the next placemark.
                describlestr = null;
                coordsector = null;
                coordsector1 = null;
                coordsector2 = null;

                    // Only the latitude null check and the longitude null and blank checks decide
                    // whether a row is used; every other selected cell is read with
                    // Value.ToString() as it stands.
                    if (this.dataGridView1[LatitudeColumn, i].Value != null && this.dataGridView1[LongitudeColumn, i].Value != null && this.dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // Each checked description column adds one fragment built from its header
                        // and this row's value, both passed through SecurityElement.Escape; a
                        // header Site with value A&B gives <hr>Site:A&amp;B</hr>.
                        for (int j = 0; j < pointdescriptionarray.Count; j++)
                        {
                            describlestr = describlestr
                                     + "<hr>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString())
                                     + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                        }

                        if (comboBox1半径.Text == "无")
                        {
                            r_default = Convert.ToDouble(textBox2默认半径.Text);
                        }
                        else
                        {
                            r_default = Convert.ToDouble(dataGridView1[r, i].Value.ToString());
                        }

                        if (comboBox2高度.Text == "无")
                        {
                            h_default = Convert.ToDouble(textBox默认高度.Text);
                        }
                        else
                        {
                            h_default = Convert.ToDouble(dataGridView1[h, i].Value.ToString());
                        }

                        if (comboBox3方向角.Text == "无")
                        {
                            ang_default = Convert.ToDouble(textBox5默认方向角.Text);
                        }
                        else
                        {
                            ang_default = Convert.ToDouble(dataGridView1[ang, i].Value.ToString());
                        }

                        if (comboBox4半功率角.Text == "无")
                        {
                            theta_default = Convert.ToDouble(textBox3默认功率角.Text);
                        }
                        else
                        {
                            theta_default = Convert.ToDouble(dataGridView1[theta, i].Value.ToString());
                        }

                        if (checkBox5DMS.Checked == false)
                        {

                            // getcoordslist receives the row's longitude and latitude, then
                            // h_default, r_default, ang_default, theta_default, 0 and h_default
                            // again; its result is treated as coordinate text in the steps below.
                            coordsector = coordinateget.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), h_default, r_default, ang_default, theta_default, 0, h_default);
                            // With checkBox5基站重复 checked, two more sectors are built around the
                            // same site at the fixed azimuths 0 and 240 instead of ang_default,
                            // keeping the same radius, height and half-power angle.
                            if (checkBox5基站重复.Checked)
                            {
                                coordsector1 = coordinateget.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), h_default, r_default, 0, theta_default, 0, h_default);
                                coordsector2 = coordinateget.getcoordslist(Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), h_default, r_default, 240, theta_default, 0, h_default);
                            }
                        }
                        else
                        {
                            // With checkBox5DMS checked, both coordinates pass through dmf2d
                            // before the sector is computed. The closing points added below use
                            // the converted values as well.
                            coordsector = coordinateget.getcoordslist(Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), h_default, r_default, ang_default, theta_default, 0, h_default);
                            if (checkBox5基站重复.Checked )
                            {
                                coordsector1 = coordinateget.getcoordslist(Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), h_default, r_default, 0, theta_default, 0, h_default);
                                coordsector2 = coordinateget.getcoordslist(Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), h_default, r_default, 240, theta_default, 0, h_default);
                            }
                        }

                        // Every ",0" substring in the returned text is replaced, so zero heights
                        // become h_default, or the polygonheightnumericUpDown8 value when
                        // fixedcheckBox5 is checked; with h_default 30, "113.2,22.5,0" becomes
                        // "113.2,22.5,30".
                        if (fixedcheckBox5.Checked == false)
                        {
                          coordsector = coordsector.Replace(",0", "," + h_default);
                            if (checkBox5基站重复.Checked)
                            {
                                coordsector1 = coordsector1.Replace(",0", "," + h_default);
                                coordsector2 = coordsector2.Replace(",0", "," + h_default);

                            }
                        }
                        else
                        {
                            coordsector = coordsector.Replace(",0", "," + polygonheightnumericUpDown8.Value);
                            if (checkBox5基站重复.Checked)
                            {
                                coordsector1 = coordsector1.Replace(",0", "," + polygonheightnumericUpDown8.Value);
                                coordsector2 = coordsector2.Replace(",0", "," + polygonheightnumericUpDown8.Value);
                            }
                        }

                       
                           // The site's own coordinate is added at both ends of each ring, so the
                           // polygon starts and ends at the station and closes into a wedge; these
                           // two points always take h_default, even when the fixed height was used
                           // above.
                           string closelon = checkBox5DMS.Checked ? dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) : dataGridView1[LongitudeColumn, i].Value.ToString();
                           string closelat = checkBox5DMS.Checked ? dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) : dataGridView1[LatitudeColumn, i].Value.ToString();
                           coordsector = closelon + "," + closelat + "," + h_default + " " + coordsector;
                           coordsector = coordsector + " " + closelon + "," + closelat + "," + h_default;
                            if (checkBox5基站重复.Checked)
                            {
                                coordsector1 = closelon + "," + closelat + "," + h_default + " " + coordsector1;
                                coordsector1 = coordsector1 + " " + closelon + "," + closelat + "," + h_default;

                                coordsector2 = closelon + "," + closelat + "," + h_default + " " + coordsector2;
                                coordsector2 = coordsector2 + " " + closelon + "," + closelat + "," + h_default;
                          
                            }

                        // With per-row styles, each row gets its own style id "polygonstyle" plus
                        // the row index, e.g. "polygonstyle7", which its extra sectors share.
                        if (ShareIconCheckedBox.Checked == false)
                            {
                                // creatpolygonStyle receives this row's outline color, outline
                                // width and fill color cell text unchanged, under the id
                                // polygonstyle plus the row index.
                                linestyletxt += creatpolygonStyle("polygonstyle" + i.ToString(), dataGridView1[PolygonOuterLineColor, i].Value.ToString(), dataGridView1[PolygonOuterLineWidth, i].Value.ToString(), dataGridView1[PolygonFillColor, i].Value.ToString());
                                // creatpointname(i) supplies the placemark name, so all sectors of
                                // one site share the same name and description.
                                kmldata += creatpolygonplacemark(creatpointname(i), describlestr, "polygonstyle" + i.ToString(), polygonHeightModecomboBox1.Text, coordsector);
                                if (checkBox5基站重复.Checked)
                                {
                                    kmldata += creatpolygonplacemark(creatpointname(i), describlestr, "polygonstyle" + i.ToString(), polygonHeightModecomboBox1.Text, coordsector1);
                                    kmldata += creatpolygonplacemark(creatpointname(i), describlestr, "polygonstyle" + i.ToString(), polygonHeightModecomboBox1.Text, coordsector2);
                                }
                            }
                            else
                            {
                                // Shared-style placemarks only refer to polygonstyleshare here;
                                // the style itself is created at save time from the color buttons.
                                kmldata += creatpolygonplacemark(creatpointname(i), describlestr, "polygonstyleshare", polygonHeightModecomboBox1.Text, coordsector);
                                if (checkBox5基站重复.Checked)
                                {
                                    kmldata += creatpolygonplacemark(creatpointname(i), describlestr, "polygonstyleshare", polygonHeightModecomboBox1.Text, coordsector1);
                                    kmldata += creatpolygonplacemark(creatpointname(i), describlestr, "polygonstyleshare", polygonHeightModecomboBox1.Text, coordsector2);
                                }
                            }

                    }
               
            }
            saveFileDialog1.Filter = "KML文件|*.kml";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string filename = saveFileDialog1.FileName;
                // A file name without the .kml extension gets one appended, so sites becomes
                // sites.kml.
                if (System.IO.Path.GetExtension(filename) != ".kml")
                {
                    filename += ".kml"; 
                }
                // When styles are shared, linestyletxt is replaced by the single polygonstyleshare
                // style, built through ToHexColor from the back colors of outerlinecolorbutton21
                // and pfillcolorbutton20, with the width from outerlinescalenumericUpDown6.
                if (ShareIconCheckedBox.Checked == true)
                {
                    linestyletxt = creatpolygonStyle("polygonstyleshare", ToHexColor(outerlinecolorbutton21.BackColor), outerlinescalenumericUpDown6.Value.ToString(), ToHexColor(pfillcolorbutton20.BackColor));
                }
                // The document name inside the KML is the chosen file name without its extension;
                // styles come before placemarks, and WriteAllText replaces any existing file in
                // one call.
                System.IO.File.WriteAllText(filename, kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + kmldata + "</Document></kml>");
                MessageBox.Show("生成基站成功");
            }
            button19.Enabled = true;
        }

   
        /// <summary>
        /// Stores the picked fill color in the button's BackColor, which the shared polygon style
        /// reads at save time; cancelling the dialog keeps the previous color.
        /// </summary>
        private void pfillcolorbutton20_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                pfillcolorbutton20.BackColor = colorDialog1.Color;
            }
        }

        /// <summary>
        /// Holds the outline color for the shared polygon style in
        /// outerlinecolorbutton21.BackColor, read through ToHexColor when the file is saved.
        /// </summary>
        private void outerlinecolorbutton21_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                outerlinecolorbutton21.BackColor = colorDialog1.Color;
            }
        }

        
        /// <summary>
        /// Builds a KML file of lines from the grid in up to three ways, chosen by isSameColumn,
        /// isinsamexls and isSameRow, all appending placemark text to linecolcet. Settings and
        /// checked columns are gathered the same way as for the sector polygons; a single save
        /// dialog then writes the styles and lines together.
        /// </summary>
        private void button20_Click(object sender, EventArgs e)
        {

            if (cantuse)
            {

                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }

            button4.Enabled = false;
            TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
            LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            endLongitudeColumn = this.LongitudeColumncomboBox2.SelectedIndex;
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
            LineHight = this.comboBoxLineHight.SelectedIndex;
            LonLatColumn = this.comboBox1LonLatarray.SelectedIndex;
            LineHightMode = this.comboBox1LineMode.SelectedIndex;
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;

            for (int i = 0; i < this.IconNameColumns.Items.Count; i++)
            {
                if (this.IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < this.IconInnerTextColumns.Items.Count; i++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < this.IconInnerImageColumns.Items.Count; i++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }
            string describlestr = "";
            if (isreg == false) { describlestr += advertisement; }
            // In isSameColumn mode consecutive rows are joined: row i runs to row i + 1, both at
            // the LineHightNumbericUpdown altitude, and the placemark name joins the two point
            // names with 到. The loop stops below RowCount - 2, so with 10 rows the last segment
            // joins rows 7 and 8.
            if (isSameColumn)
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    if (this.dataGridView1[LongitudeColumn, i].Value != null && this.dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && this.dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                    {
                        // kmldata holds only this one placemark and is then appended to
                        // linecolcet, so linecolcet keeps the lines in row order.
                        kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1)
                                + condescriptiontxt + describlestr + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                                + this.LineModecomboBox1.Text + linemodend + this.dataGridView1[LongitudeColumn, i].Value.ToString() + ","
                                + this.dataGridView1[LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value + " "
                                + this.dataGridView1[LongitudeColumn, i + 1].Value.ToString() + "," + this.dataGridView1[LatitudeColumn, i + 1].Value.ToString() + "," + this.LineHightNumbericUpdown.Value + lineplaceend;
                        linecolcet += kmldata;
                    }
                }
            }
            // In isinsamexls mode each row's LonLatColumn cell already holds a full coordinate
            // list, placed unchanged inside the LineString. Each row also gets its own style,
            // linestyle plus the row index, built from the row's normal and highlight line color
            // and width cells.
            if (isinsamexls)
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    if (this.dataGridView1[LonLatColumn, i].Value != null && this.dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        // The description is rebuilt for each row here, starting again with the
                        // advertisement text when isreg is false.
                        describlestr = "";
                        if (isreg == false) { describlestr += advertisement; }
                        for (int j = 0; j < pointdescriptionarray.Count; j++)
                        {
                            describlestr = describlestr + "<hr>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString())
                                     + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                        }
                        linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(), this.dataGridView1[NormalLineColor, i].Value.ToString(), this.dataGridView1[NormalLineScale, i].Value.ToString(), this.dataGridView1[HighlightLineColor, i].Value.ToString(), this.dataGridView1[HighlightLineScale, i].Value.ToString());
                        // The altitude mode comes from this row's LineHightMode cell rather than
                        // from LineModecomboBox1.
                        kmldata = conplacemarkname + creatpointname(i)
                                + condescriptiontxt + describlestr + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + this.dataGridView1[LineHightMode, i].Value.ToString()
                                + linemodend + this.dataGridView1[LonLatColumn, i].Value.ToString() + lineplaceend;
                        linecolcet += kmldata;
                    }
                }
                // isSameRow is tested only inside the isinsamexls branch. It joins each row's
                // start columns to endLongitudeColumn and endLatitudeColumn under the shared
                // lineshare style, and uses whatever describlestr the loop above left behind.
                if (isSameRow)
                {
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                    {
                        if (this.dataGridView1[LongitudeColumn, i].Value != null && this.dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            kmldata = conplacemarkname + creatpointname(i)
                                + condescriptiontxt + describlestr + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                                + this.LineModecomboBox1.Text + linemodend + this.dataGridView1[LongitudeColumn, i].Value.ToString() + ","
                                + this.dataGridView1[LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value + " "
                                + this.dataGridView1[endLongitudeColumn, i].Value.ToString() + ","
                                + this.dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value + lineplaceend;
                            linecolcet += kmldata;
                        }
                    }
                }
            }
                // Either shared mode replaces linestyletxt with the single lineshare style built
                // from the line color buttons and width spinners, so per-row linestyle entries are
                // not written when a shared mode is also set.
                if (isSameColumn || isSameRow)
                {
                    linestyletxt = cr.creatlinearraystyle("lineshare",
                                ToHexColor(this.NormalLineColorButton8.BackColor),
                                 this.NormalLineScalnumericUpDown6.Value.ToString(),
                                 ToHexColor(this.HighLightLineColorbutton9.BackColor),
                                this.HighlighLineScalnumericUpDown8.Value.ToString());
                }
                // Saving runs for every mode, so segments collected for isSameColumn are written
                // whether or not isinsamexls is set.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    
                    string filename = saveFileDialog1.FileName;
                    if (System.IO.Path.GetExtension(filename) != ".kml")
                    {
                        filename += ".kml";
                    }
                    // Placemarks come from linecolcet, not kmldata, because kmldata holds only the
                    // last placemark built.
                    System.IO.File.WriteAllText(filename, kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");

                }
                button4.Enabled = true;

        }

        /// <summary>
        /// Unchecks the DMS option again when cantuse is set, so the polygon builder reads the
        /// coordinate cells without dmf2d.
        /// </summary>
        private void checkBox5DMS_CheckedChanged(object sender, EventArgs e)
        {
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                this.checkBox5DMS.Checked = false;
            }
        }

        /// <summary>
        /// On closing, every running process named EXCEL is asked to close its main window,
        /// including ones this form did not start; when CloseMainWindow returns false, for example
        /// because the process has no main window, the process is killed.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            {

                Process[] procexcel = Process.GetProcessesByName("EXCEL");
                foreach (Process p in procexcel)
                {

                    if (!p.CloseMainWindow())

                    { p.Kill(); }
                }

            }
        }


        /// <summary>
        /// Turns the PTK option back off after the message when cantuse is set.
        /// </summary>
        private void PTKcheckBox5_CheckedChanged(object sender, EventArgs e)
        {
          if (cantuse)

                {

                    MessageBox.Show("限止使用此功能,注册后才能使用");
                    this.PTKcheckBox5.Checked = false;
                }
            }


        /// <summary>
        /// When allowed, each change of RTKcheckBox5 inverts PTKcheckBox5, which raises
        /// PTKcheckBox5_CheckedChanged. Two boxes that start out matching stay matching, and two
        /// that start out different stay opposite.
        /// </summary>
        private void RTKcheckBox5_CheckedChanged(object sender, EventArgs e)
        {
               
                if (cantuse)

                {

                    MessageBox.Show("限止使用此功能,注册后才能使用");
                    this.RTKcheckBox5.Checked = false;
                    return;
                }
                this.PTKcheckBox5.Checked = !this.PTKcheckBox5.Checked;

        }

        /// <summary>
        /// Keeps Level3's Maximum two increments below Level4's value, so with Level4 at 10 and an
        /// increment of 1, Level3 can reach 8; WinForms lowers Value to the new Maximum when Value
        /// is above it.
        /// </summary>
        private void Level3numericUpDown8_ValueChanged(object sender, EventArgs e)
        {
            this.Level3numericUpDown8.Maximum = this.Level4numericUpDown6.Value - 2 * this.Level3numericUpDown8.Increment;
        }

        /// <summary>
        /// Runs when Level2 is shown or hidden, capping it two Level3 increments below Level3's
        /// current value.
        /// </summary>
        private void Level2numericUpDown10_VisibleChanged(object sender, EventArgs e)
        {
            this.Level2numericUpDown10.Maximum = this.Level3numericUpDown8.Value - 2 * this.Level3numericUpDown8.Increment;
        }

        /// <summary>
        /// Sets Level1's Value, not its Maximum, so any change snaps it to two Level2 increments
        /// below Level2's value, for example 5 - 2 × 1 = 3. NumericUpDown throws
        /// ArgumentOutOfRangeException if that value lies outside Level1's range, and setting the
        /// same value again raises no further event.
        /// </summary>
        private void Level1numericUpDown9_ValueChanged(object sender, EventArgs e)
        {
            this.Level1numericUpDown9.Value = this.Level2numericUpDown10.Value - 2 * this.Level2numericUpDown10.Increment;
        }

        /// <summary>
        /// Each of button20 to button27 keeps its chosen color only in its own BackColor;
        /// cancelling the dialog leaves the color unchanged.
        /// </summary>
        private void button20_Click_1(object sender, EventArgs e)
        {
             if (colorDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.button20.BackColor = colorDialog1.Color;
                }
        }

        private void button21_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button21.BackColor = colorDialog1.Color;
            }
        }

        private void button22_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button22.BackColor = colorDialog1.Color;
            }
        }

        private void button23_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button23.BackColor = colorDialog1.Color;
            }
        }

        private void button24_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button24.BackColor = colorDialog1.Color;
            }
        }

        private void button25_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button25.BackColor = colorDialog1.Color;
            }
        }

        private void button26_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button26.BackColor = colorDialog1.Color;
            }
        }

        private void button27_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                this.button27.BackColor = colorDialog1.Color;
            }
        }
       
         

        //获取表名
        public string[] GetShemaTableName(string database_path, string database_password)
        {
            try
            {

                // Uses the form's shared conn with the ACE OLEDB provider. TABLE in the fourth
                // restriction slot limits the schema rows to user tables, which leaves out system
                // tables and views.
                conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database_path + ";Jet OLEDB:Database Password=" + database_password;
                conn.Open();
                System.Data.DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                // One name per schema row, read at the TABLE_NAME column's position in the order
                // the provider returns them; a database with no tables yields an empty array.
                int NotUsetableNum = dt.Rows.Count;
                int TableNameLenthIndex = dt.Columns.IndexOf("TABLE_NAME");
                string[] Tablenames = new string[NotUsetableNum];
                for (int k = 0; k < NotUsetableNum; k++)
                {
                    System.Data.DataRow dr = dt.Rows[k];
                    Tablenames[k] = dr.ItemArray.GetValue(TableNameLenthIndex).ToString();
                }

                return Tablenames;


            }
            catch (OleDbException ex)
            {
                // An OleDbException, such as a missing file or a wrong password, shows its message
                // and yields null, which callers assign straight to a DataSource; exceptions of
                // other types propagate.
                MessageBox.Show("指定的限制集无效:/n" + ex.Message);
                return null;

            }
           
            finally
            {
                // conn is closed and disposed on every path, after success and after failure
                // alike.
                conn.Close();
                conn.Dispose();
            }
        }//GetTableName

        //获取表的字段名
       
        public string[] GetTableColumn(string database_path, string varTableName, string database_password)
        {
            try
            {

                DataTable dt = new DataTable();
                // Uses the same shared conn and connection string as GetShemaTableName; the third
                // restriction slot limits the rows to the columns of varTableName.
                conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database_path + ";Jet OLEDB:Database Password=" + database_password;
                conn.Open();
                dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, varTableName, null });

                int LenthTableName = dt.Rows.Count;//the numbers of fields
                string[] TableNames = new string[LenthTableName];
                int COLUMN_NAME_Index = dt.Columns.IndexOf("COLUMN_NAME");
                int position_index = dt.Columns.IndexOf("ORDINAL_POSITION");

                for (int i = 0; i < LenthTableName; i++)
                {
                    DataRow dr = dt.Rows[i];
                    // Each name goes to index ORDINAL_POSITION - 1, so the array follows the
                    // table's column order rather than schema row order: a column at ordinal 3
                    // lands at index 2. Ordinals must run 1 to n with no gaps, or the index falls
                    // outside the array.
                    int position = Convert.ToInt32(dr[position_index]) - 1;//position
                    TableNames[position] = dr.ItemArray.GetValue(COLUMN_NAME_Index).ToString();

                }
                return TableNames;
            }
            catch (Exception ex)
            {
                // Failures are rethrown after finally closes conn; unlike GetShemaTableName, conn
                // is not disposed here.
                throw ex;
            }
            finally
            {
                conn.Close();
            }
        }

        public DataTable GetTableColumndt(string database_path, string varTableName, string database_password)
        {
            try
            {

                DataTable dt = new DataTable();
                conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + database_path + ";Jet OLEDB:Database Password=" + database_password;
                conn.Open();
                // Returns the provider's full column-schema rows for varTableName, filled before
                // conn closes, so the caller can read them afterwards.
                dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, varTableName, null });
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
           
            // Lets the user pick an .mdb whose table names fill comboBox1database; setting that
            // DataSource normally raises comboBox1database_SelectedIndexChanged, which loads the
            // column lists.
            openFileDialog1.Filter = "access文件|*.mdb";
            openFileDialog1.InitialDirectory = Application.StartupPath;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                datapath = openFileDialog1.FileName;
                ACCESS连接类.ConnDbForAcccess connacess = new ACCESS连接类.ConnDbForAcccess(datapath);
                comboBox1database.DataSource = GetShemaTableName(datapath, "");
            }
            else
            {
                // Cancelling falls back to point.mdb in the application folder; datapath is set
                // either way, so later queries go to whichever file was loaded here.
                datapath = Application.StartupPath + @"\point.mdb";
                ACCESS连接类.ConnDbForAcccess connacess = new ACCESS连接类.ConnDbForAcccess(datapath);
                comboBox1database.DataSource = GetShemaTableName(datapath, "");
                MessageBox.Show("无法选择数据库，使用默认数据库，选择数据库功能为专业版本功能");
            }
                
        }





        /// <summary>
        /// The result starts with one header row holding every grid column's name. Grid data
        /// follows from table row 1. Convert.ToString turns null cells into empty strings.
        /// </summary>
        public System.Data.DataTable GetDgvToTable(DataGridView dgv)
        {

            //新建一个DataTable   
            System.Data.DataTable tbl = new System.Data.DataTable();

            //一、创建列
            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                // DataColumn names come from each grid column's Name, and DataTable refuses
                // duplicate names, so two grid columns with the same Name make Add throw.
                DataColumn mycolumn = new DataColumn(dgv.Columns[count].Name.ToString());
                tbl.Columns.Add(mycolumn);
            }
            DataRow mydrr = tbl.NewRow();
            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                mydrr[count] = dgv.Columns[count].Name.ToString();
            }
            tbl.Rows.Add(mydrr);
            //二、创建行，将数据重DataGridView导入DataTable
            for (int count = 0; count < dgv.Rows.Count; count++)
            {
                DataRow mydr = tbl.NewRow();
                for (int countsub = 0; countsub < dgv.Columns.Count; countsub++)
                {
                    mydr[countsub] = Convert.ToString(dgv.Rows[count].Cells[countsub].Value);
                }

                tbl.Rows.Add(mydr);
            }
            return tbl;
        }

        private void comboBox1database_SelectedIndexChanged(object sender, EventArgs e)
        {
            
                    // Each control gets its own array from a separate call, so they share no
                    // binding position and can be selected independently; both list the chosen
                    // table's columns in ordinal order.
                    checkedListBox1database.DataSource = GetTableColumn(datapath, comboBox1database.SelectedItem.ToString(), "");
                    comboBox1name.DataSource = GetTableColumn(datapath, comboBox1database.SelectedItem.ToString(), "");
        }

        private void button29_Click(object sender, EventArgs e)
        {
             // datashema gives the database column names in ordinal order, and dtexcel copies the
             // grid with its header row at index 0; dt1 is emptied so the join starts from a blank
             // table.
             datashema = GetTableColumn(datapath, comboBox1database.Text, "");
            dtexcel = GetDgvToTable(dataGridView1);
            dt1.Rows.Clear();
            dt1.Columns.Clear();
          
             ACCESS连接类.ConnDbForAcccess cc = new ACCESS连接类.ConnDbForAcccess(datapath);
          
            
            // Closing brackets in the table name are doubled so the name stays inside the [ ]
            // quoting.
            dtdatabase = cc.SelectToDataTable("select * from [" + comboBox1database.Text.Trim().Replace("]", "]]") + "]");


            // The last grid column, the "无" placeholder, is skipped throughout this join.
            for (int i = 0; i < dtdatabase.Columns.Count; i++)
            {
                // Each column name gets its running position appended so names from both sources
                // stay distinct. With 5 database columns, grid column 2 is named with suffix 7,
                // since 5 + 2 = 7.
                DataColumn dc = new DataColumn(datashema[i] + i.ToString(), System.Type.GetType("System.String"));               
                dt1.Columns.Add(dc);
            }
            for (int i = 0; i < dtexcel.Columns.Count - 1; i++)
            {
                DataColumn dc = new DataColumn(dtexcel.Rows[0][i].ToString() + (dtdatabase.Columns.Count + i).ToString(), System.Type.GetType("System.String"));
                dt1.Columns.Add(dc);
            }

            drnew = dt1.NewRow();
            for (int i = 0; i < dtdatabase.Columns.Count; i++)
            {
                drnew[datashema[i] + i.ToString()] = dtdatabase.Rows[0][i].ToString();
            }
            for (int i = 0; i < dtexcel.Columns.Count - 1; i++)
            {
                drnew[dtexcel.Rows[0][i].ToString() + (dtdatabase.Columns.Count + i).ToString()] = dtexcel.Rows[0][i].ToString();
            }
            // Row 0 of dtexcel is the header row, so matching starts at 1, and the last table row
            // is not visited. The key comes from the grid column chosen in comboBox1 and is
            // matched against the database column named in comboBox1name.
            for (int i = 1; i < dtexcel.Rows.Count - 1; i++)
            {
                tempname = dtexcel.Rows[i][comboBox1.SelectedIndex].ToString();
                if (tempname.Trim() != "")
                {

                    // Single quotes are doubled so the key fits the DataTable filter literal. Keys
                    // with no matching database row are skipped, and only the first match is used.
                    DataRow[] matchrows = dtdatabase.Select(comboBox1name.Text + "='" + tempname.Replace("'", "''") + "'");
                    if (matchrows.Length == 0)
                    {
                        continue;
                    }
                    dr = matchrows[0];
                    drnew = dt1.NewRow();
                    for (int k = 0; k < dtdatabase.Columns.Count; k++)
                    {
                        // Database values fill the leading columns, then the grid row follows,
                        // offset by the database column count.
                        drnew[k] = dr[k];
                    }
                    for (int k = 0; k < dtexcel.Columns.Count - 1; k++)
                    {
                        // With 5 database columns and a 4-column grid, dt1 has 5 + 3 = 8 columns,
                        // and grid column 0 lands at index 5.
                        drnew[dtdatabase.Columns.Count + k] = dtexcel.Rows[i][k];
                    }
                    dt1.Rows.Add(drnew);
                }
            }
            // The grid is rebound to the joined table first, and initializeSettingFromDataGridView
            // runs afterwards so it works from the new columns.
            dataGridView1.DataSource = dt1;
            initializeSettingFromDataGridView(dataGridView1);      
        }

        private void tabPage21_Click(object sender, EventArgs e)
        {

        }

   }
}
