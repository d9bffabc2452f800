/*
 * Turns rows of dataGridView1 into KML text. createpolygon reads column choices and style settings
 * from the form's controls into fields, builds style and placemark text for whichever table
 * layouts are flagged, and writes a .kml file. createpolygonreturn reads the same settings and
 * returns style plus placemark text without a document head. createbridge writes one small line
 * file for each matched name. The first two methods share the string fields linestyletxt,
 * linecolcet and kmldata and the column lists filled from the checked list boxes, and reset them
 * before building. The layout flags isSameColumn, isSameColumAndName and isinsamexls are tested
 * independently, in that order.
 */
namespace EXCEL转KML高级模式通用版本
{
    using EXCEL转KML高级模式通用版本.Properties;
    using ImageGlass.UIControls;
    using Interop.EARTHLib;
    using Ionic.Zip;
    using Microsoft.CSharp;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Win32;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using NPOI.XSSF.UserModel;
    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Data.OleDb;
    using System.Data.SQLite;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.IO.Compression;
    using System.Management;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public partial class Form1 : Form
    {
        
        
        /// <summary>
        /// Builds the whole KML document from the grid and writes it to savepath. Cells are read
        /// with Value.ToString(), so in a processed row only the coordinate column is checked for
        /// null. Style values found per row go into fields that later rows overwrite.
        /// </summary>
        public void createpolygon(string savepath)
        {
            // Clearing these here, and again after the cantuse check, keeps text from an earlier
            // export out of this one.
            linestyletxt = null;
            kmldata = null;
            linecolcet = null;
            pointdescriptionarray.Clear();
            // When cantuse is set, only the message box is shown: nothing is read from the form
            // and no file is written.
            if (this.cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
            }
            else
            {
                // textBox6 holds a 1-based row number, so it is lowered by one here, and the loops
                // below subtract one more. Entering 3 makes LonLatStartRow 2 and starts the scan
                // at grid row 1. Convert.ToInt32 throws FormatException on non-numeric text.
                this.TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
                this.LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
                // SelectedIndex values are used directly as grid column indexes, so item k of each
                // combo box stands for grid column k. A box with nothing selected gives -1.
                this.LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
                this.LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
                this.endLongitudeColumn = this.LongitudeColumncomboBox2.SelectedIndex;
                this.endLatitudeColumn = this.LatitudeColumncomboBox2.SelectedIndex;
                this.NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
                this.NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
                this.NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
                this.HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
                this.HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
                this.HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
                this.NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
                this.NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
                this.HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
                this.HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
                this.NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
                this.NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
                this.HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
                this.HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
                this.LineHight = this.comboBoxLineHight.SelectedIndex;
                this.LonLatColumn = this.comboBox1LonLatarray.SelectedIndex;
                this.LineHightMode = this.comboBox1LineMode.SelectedIndex;
                this.PolygonAltitude = this.comboBox4PolygonAltitude.SelectedIndex;
                this.PolygonDescrtionColumn = this.comboBox1PolygonDes.SelectedIndex;
                this.PolygonFillColor = this.comboBox6PolorFillColor.SelectedIndex;
                this.PolygonNameColumn = this.comboBox1PolygonName.SelectedIndex;
                this.PolygonOuterCoordnateColumn = this.comboBox2PolygonOuter.SelectedIndex;
                this.PolygonOuterLineColor = this.comboBox3PolygonOutColor.SelectedIndex;
                this.PolygonOuterLineWidth = this.comboBox5PolyonLineWidth.SelectedIndex;
                // kindtag is updated only when a kind column is chosen. Otherwise it keeps its
                // earlier value, which the folder grouping ignores because its flag stays false.
                if (this.comboBox1kindtag.Text != "无")
                {
                    this.kindtag = this.comboBox1kindtag.SelectedIndex;
                }
                // polygoncoordnates starts null. string.Concat treats null as empty, so the first
                // vertex appended below begins the string.
                this.polygoncoordnates = null;
                this.pointnamearray.Clear();
                this.pointdescriptionarray.Clear();
                this.pointpicturearray.Clear();
                this.kmldata = "";
                this.linecolcet = "";
                this.linestyletxt = "";
                this.sameicon = true;
                // Each checked item's position is stored as text. The description loop turns it
                // back into a grid column with Convert.ToInt32, so item i of these list boxes
                // stands for grid column i.
                for (int i = 0; i < this.IconNameColumns.Items.Count; i++)
                {
                    if (this.IconNameColumns.GetItemChecked(i))
                    {
                        this.pointnamearray.Add(i.ToString());
                    }
                }
                for (int i = 0; i < this.IconInnerTextColumns.Items.Count; i++)
                {
                    if (this.IconInnerTextColumns.GetItemChecked(i))
                    {
                        this.pointdescriptionarray.Add(i.ToString());
                    }
                }
                for (int i = 0; i < this.IconInnerImageColumns.Items.Count; i++)
                {
                    if (this.IconInnerImageColumns.GetItemChecked(i))
                    {
                        this.pointpicturearray.Add(i.ToString());
                    }
                }
                // str is the description handed to the first placemark, and it starts with
                // advertisement when isreg is false. The first two layouts clear it after their
                // first placemark. The third layout clears it before use, so the advertisement
                // never reaches its placemarks.
                string str = "";
                if (!this.isreg)
                {
                    str = str + this.advertisement;
                }
                // Builds one polygon from all rows, with one vertex line for each row that has a
                // longitude. The style fields are recomputed per row, so the shared style built
                // after the loop takes the last such row's colours and width.
                if (this.isSameColumn)
                {
                    for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                    {
                        if (this.dataGridView1[this.LongitudeColumn, i].Value != null)
                        {
                            // Fill colour works as follows. If the combo shows "无", the colour of
                            // pfillcolorbutton20 is used. Otherwise a non-blank cell is either
                            // mapped through getColorFromLevelNumber (when checkBox5 is checked)
                            // or taken verbatim, and a blank cell falls back to the button colour.
                            if (this.comboBox6PolorFillColor.Text == "无")
                            {
                                this.PolygonFillColord = this.ToHexColor(this.pfillcolorbutton20.BackColor);
                            }
                            else if (this.dataGridView1[this.PolygonFillColor, this.aa].Value.ToString().Trim() != "")
                            {
                                if (this.checkBox5.Checked)
                                {
                                    this.PolygonFillColord = this.getColorFromLevelNumber(this.dataGridView1[this.PolygonFillColor, this.aa].Value.ToString());
                                }
                                else
                                {
                                    this.PolygonFillColord = this.dataGridView1[this.PolygonFillColor, this.aa].Value.ToString();
                                }
                            }
                            else
                            {
                                this.PolygonFillColord = this.ToHexColor(this.pfillcolorbutton20.BackColor);
                            }
                            // Width, outline colour and altitude mode follow a simpler pattern.
                            // "无" picks the control's value, and any other choice takes row i's
                            // cell text unchanged, with no fallback for blank cells.
                            if (this.comboBox5PolyonLineWidth.Text == "无")
                            {
                                this.PolygonOuterLineWidthd = this.outerlinescalenumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                this.PolygonOuterLineWidthd = this.dataGridView1[this.PolygonOuterLineWidth, i].Value.ToString();
                            }
                            if (this.comboBox3PolygonOutColor.Text == "无")
                            {
                                this.PolygonOuterLineColord = this.ToHexColor(this.outerlinecolorbutton21.BackColor);
                            }
                            else
                            {
                                this.PolygonOuterLineColord = this.dataGridView1[this.PolygonOuterLineColor, i].Value.ToString();
                            }
                            if (this.comboBox4PolygonAltitude.Text == "无")
                            {
                                this.PolygonAltituded = this.polygonHeightModecomboBox1.Text;
                            }
                            else
                            {
                                this.PolygonAltituded = this.dataGridView1[this.PolygonAltitude, i].Value.ToString();
                            }
                            // With checkBox5DMS, cells hold degree-minute values that dmf2d (or the
                            // PTK/RTK variant) converts before they are written. Every vertex gets the same height
                            // from LineHightNumbericUpdown.
                            if (!this.checkBox5DMS.Checked)
                            {
                                // Each vertex is "lon,lat,height" followed by CRLF. KML separates
                                // coordinate tuples by any whitespace, so the line break serves as
                                // the separator.
                                string[] textArray1 = new string[] { this.polygoncoordnates, this.dataGridView1[this.LongitudeColumn, i].Value.ToString(), ",", this.dataGridView1[this.LatitudeColumn, i].Value.ToString(), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                                this.polygoncoordnates = string.Concat(textArray1);
                            }
                            else if (this.PTKcheckBox5.Checked)
                            {
                                string[] textArray2 = new string[] { this.polygoncoordnates, this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()), ",", this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                                this.polygoncoordnates = string.Concat(textArray2);
                            }
                            else if (this.RTKcheckBox5.Checked)
                            {
                                string[] textArray2 = new string[] { this.polygoncoordnates, this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()), ",", this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                                this.polygoncoordnates = string.Concat(textArray2);
                            }
                            else
                            {
                                string[] textArray2 = new string[] { this.polygoncoordnates, this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()), ",", this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                                this.polygoncoordnates = string.Concat(textArray2);
                            }
                        }
                    }
                    // The style is built once, after the loop, under the id polygonstyleshare,
                    // which the placemark below refers to.
                    this.linestyletxt = this.creatpolygonStyle("polygonstyleshare", this.PolygonOuterLineColord, this.PolygonOuterLineWidthd, this.PolygonFillColord);
                    // The first data row's coordinates are appended again after a space, so the
                    // ring ends where it started. They are converted the same way as the vertices
                    // in the loop.
                    if (!this.checkBox5DMS.Checked)
                    {
                        string[] textArray3 = new string[] { this.polygoncoordnates, " ", this.dataGridView1[this.LongitudeColumn, this.LonLatStartRow - 1].Value.ToString(), ",", this.dataGridView1[this.LatitudeColumn, this.LonLatStartRow - 1].Value.ToString(), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                        // The name comes from creatpointname with the fixed argument 1, not from
                        // the start row.
                        this.kmldata = this.creatpolygonplacemark(this.creatpointname(1), str, "polygonstyleshare", this.PolygonAltituded, string.Concat(textArray3));
                    }
                    else if (this.PTKcheckBox5.Checked)
                    {
                        string[] textArray4 = new string[] { this.polygoncoordnates, " ", this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, this.LonLatStartRow - 1].Value.ToString()), ",", this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, this.LonLatStartRow - 1].Value.ToString()), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                        this.kmldata = this.creatpolygonplacemark(this.creatpointname(1), str, "polygonstyleshare", this.PolygonAltituded, string.Concat(textArray4));
                    }
                    else
                    {
                        if (this.RTKcheckBox5.Checked)
                        {
                            string[] textArray5 = new string[] { this.polygoncoordnates, " ", this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, this.LonLatStartRow - 1].Value.ToString()), ",", this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, this.LonLatStartRow - 1].Value.ToString()), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                            this.kmldata = this.creatpolygonplacemark(this.creatpointname(1), str, "polygonstyleshare", this.PolygonAltituded, string.Concat(textArray5));
                        }
                        else
                        {
                            string[] textArray6 = new string[] { this.polygoncoordnates, " ", this.dmf2d(this.dataGridView1[this.LongitudeColumn, this.LonLatStartRow - 1].Value.ToString()), ",", this.dmf2d(this.dataGridView1[this.LatitudeColumn, this.LonLatStartRow - 1].Value.ToString()), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                            this.kmldata = this.creatpolygonplacemark(this.creatpointname(1), str, "polygonstyleshare", this.PolygonAltituded, string.Concat(textArray6));
                        }
                    }
                    // The placemark is added to linecolcet. str is cleared so later placemarks in
                    // this call do not repeat the advertisement.
                    this.linecolcet = this.linecolcet + this.kmldata;
                    str = null;
                    this.kmldata = null;
                }
                // Consecutive rows with the same column 0 value form one polygon named after that
                // value. For example, column 0 reading A, A, B, B, A gives three placemarks: A, B
                // and A again. A name that returns later starts a new group instead of joining the
                // earlier one.
                if (this.isSameColumAndName)
                {
                    // The first group name is seeded from column 0 of the first data row.
                    this.temp1 = this.dataGridView1[0, this.LonLatStartRow - 1].Value.ToString();
                    this.temp2 = this.dataGridView1[1, 0].Value.ToString();
                    for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                    {
                        if (this.dataGridView1[this.LongitudeColumn, i].Value == null)
                        {
                            continue;
                        }
                        // In this layout the fill colour is the cell text or the button colour.
                        // Unlike the other two layouts, there is no blank-cell fallback and no
                        // level mapping.
                        if (this.comboBox6PolorFillColor.Text == "无")
                        {
                            this.PolygonFillColord = this.ToHexColor(this.pfillcolorbutton20.BackColor);
                        }
                        else
                        {
                            this.PolygonFillColord = this.dataGridView1[this.PolygonFillColor, i].Value.ToString();
                        }
                        if (this.comboBox5PolyonLineWidth.Text == "无")
                        {
                            this.PolygonOuterLineWidthd = this.outerlinescalenumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            this.PolygonOuterLineWidthd = this.dataGridView1[this.PolygonOuterLineWidth, i].Value.ToString();
                        }
                        if (this.comboBox3PolygonOutColor.Text == "无")
                        {
                            this.PolygonOuterLineColord = this.ToHexColor(this.outerlinecolorbutton21.BackColor);
                        }
                        else
                        {
                            this.PolygonOuterLineColord = this.dataGridView1[this.PolygonOuterLineColor, i].Value.ToString();
                        }
                        if (this.comboBox4PolygonAltitude.Text == "无")
                        {
                            this.PolygonAltituded = this.polygonHeightModecomboBox1.Text;
                        }
                        else
                        {
                            this.PolygonAltituded = this.dataGridView1[this.PolygonAltitude, i].Value.ToString();
                        }
                        // Without DMS, the raw cell text becomes the vertex. With DMS, only dmf2d
                        // is used here, so the PTK and RTK check boxes have no effect in this
                        // layout.
                        if (!this.checkBox5DMS.Checked)
                        {
                            // When the row has the same name as the open group, it extends that
                            // group. The vertex is also added to p as a PointF, so
                            // Convert.ToSingle must parse the cell; otherwise a FormatException
                            // stops the export.
                            if (this.dataGridView1[0, i].Value.ToString() == this.temp1)
                            {
                                string[] textArray7 = new string[] { this.polygoncoordnates, this.dataGridView1[this.LongitudeColumn, i].Value.ToString(), ",", this.dataGridView1[this.LatitudeColumn, i].Value.ToString(), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                                this.polygoncoordnates = string.Concat(textArray7);
                                this.p.Add(new PointF(Convert.ToSingle(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()), Convert.ToSingle(this.dataGridView1[this.LatitudeColumn, i].Value.ToString())));
                                continue;
                            }
                            // When the name changes, the finished group is written as a placemark
                            // with its name escaped for XML, and the group restarts with this row.
                            // PolygonAltituded was already set from this new row, so the closed
                            // group gets the altitude mode of the row that follows it.
                            this.kmldata = this.creatpolygonplacemark(System.Security.SecurityElement.Escape(this.temp1), str, "polygonstyleshare", this.PolygonAltituded, this.polygoncoordnates + " \r\n");
                            this.temp1 = this.dataGridView1[0, i].Value.ToString();
                            this.linecolcet = this.linecolcet + this.kmldata;
                            str = null;
                            this.kmldata = null;
                            // Setting the field to null before the concat makes the new group
                            // start with only this row's vertex.
                            this.polygoncoordnates = null;
                            string[] textArray10 = new string[] { this.polygoncoordnates, this.dataGridView1[this.LongitudeColumn, i].Value.ToString(), ",", this.dataGridView1[this.LatitudeColumn, i].Value.ToString(), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                            this.polygoncoordnates = string.Concat(textArray10);
                            continue;
                        }
                        if (this.dataGridView1[0, i].Value.ToString() == this.temp1)
                        {
                            string[] textArray8 = new string[] { this.polygoncoordnates, this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()), ",", this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                            this.polygoncoordnates = string.Concat(textArray8);
                            this.p.Add(new PointF(Convert.ToSingle(this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString())), Convert.ToSingle(this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()))));
                            continue;
                        }
                        this.kmldata = this.creatpolygonplacemark(System.Security.SecurityElement.Escape(this.temp1), str, "polygonstyleshare", this.PolygonAltituded, this.polygoncoordnates + " \r\n");
                        this.temp1 = this.dataGridView1[0, i].Value.ToString();
                        this.linecolcet = this.linecolcet + this.kmldata;
                        str = null;
                        this.kmldata = null;
                        this.polygoncoordnates = null;
                        string[] textArray9 = new string[] { this.polygoncoordnates, this.dmf2d(this.dataGridView1[this.LongitudeColumn, i].Value.ToString()), ",", this.dmf2d(this.dataGridView1[this.LatitudeColumn, i].Value.ToString()), ",", this.LineHightNumbericUpdown.Value.ToString(), "\r\n" };
                        this.polygoncoordnates = string.Concat(textArray9);
                    }
                    // The loop writes a group only when the name changes, so the last group is
                    // written here after the loop ends.
                    this.kmldata = this.creatpolygonplacemark(System.Security.SecurityElement.Escape(this.temp1), str, "polygonstyleshare", this.PolygonAltituded, this.polygoncoordnates + " \r\n");
                    this.linecolcet = this.linecolcet + this.kmldata;
                    str = null;
                    this.kmldata = null;
                    this.polygoncoordnates = null;
                    // One shared style serves every group and takes the values of the last
                    // processed row.
                    this.linestyletxt = this.creatpolygonStyle("polygonstyleshare", this.PolygonOuterLineColord, this.PolygonOuterLineWidthd, this.PolygonFillColord);
                }
                // Builds one polygon per row. The LonLatColumn cell already holds the whole
                // coordinate string and is passed on unchanged. Rows whose cell is null or blank
                // are skipped.
                if (this.isinsamexls)
                {
                    str = null;
                    this.kmldata = null;
                    // flag records whether placemarks are grouped into folders by the kindtag
                    // column.
                    bool flag = false;
                    // Both builders are fields, cleared here so folders from an earlier call are
                    // not repeated.
                    this.linecolectbuilder.Clear();
                    this.linefolder.Clear();
                    if (this.comboBox1kindtag.Text != "无")
                    {
                        flag = true;
                        // The group name is seeded from grid row 0 of the kind column, not from
                        // the start row.
                        this.temp1 = this.dataGridView1[this.kindtag, 0].Value.ToString();
                        this.temp2 = this.dataGridView1[this.kindtag, 1].Value.ToString();
                    }
                    else
                    {
                        // Without a kind column, temp1 stays empty and every placemark ends up in
                        // one folder with an empty name.
                        this.temp1 = "";
                    }
                    for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                    {
                        if ((this.dataGridView1[this.LonLatColumn, i].Value == null) || (this.dataGridView1[this.LonLatColumn, i].Value.ToString().Trim() == ""))
                        {
                            continue;
                        }
                        // The description is rebuilt for each row as an HTML table, with one
                        // header/value row per checked description column. Convert.ToString turns
                        // a null cell into an empty string, but the column's header value must be
                        // set.
                        str = null;
                        for (int j = 0; j < this.pointdescriptionarray.Count; j++)
                        {
                            str = str + "<tr><td>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[j])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(Convert.ToString(this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[j]), i].Value)) + "</td></tr>";
                        }
                        str = "<table border=\"1\">" + str + "</table>";
                        if (this.comboBox6PolorFillColor.Text == "无")
                        {
                            this.PolygonFillColord = this.ToHexColor(this.pfillcolorbutton20.BackColor);
                        }
                        else if (this.dataGridView1[this.PolygonFillColor, i].Value.ToString().Trim() != "")
                        {
                            // checkBox7 selects getColorFromLevelNumber红玫红蓝白. This is a different
                            // mapping from the getColorFromLevelNumber used by the single-polygon
                            // layout.
                            if (this.checkBox7.Checked)
                            {
                                this.PolygonFillColord = this.getColorFromLevelNumber红玫红蓝白(this.dataGridView1[this.PolygonFillColor, i].Value.ToString());
                            }
                            else
                            {
                                this.PolygonFillColord = this.dataGridView1[this.PolygonFillColor, i].Value.ToString();
                            }
                        }
                        else
                        {
                            this.PolygonFillColord = this.ToHexColor(this.pfillcolorbutton20.BackColor);
                        }
                        if (this.comboBox5PolyonLineWidth.Text == "无")
                        {
                            this.PolygonOuterLineWidthd = this.outerlinescalenumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            this.PolygonOuterLineWidthd = this.dataGridView1[this.PolygonOuterLineWidth, i].Value.ToString();
                        }
                        if (this.comboBox3PolygonOutColor.Text == "无")
                        {
                            this.PolygonOuterLineColord = this.ToHexColor(this.outerlinecolorbutton21.BackColor);
                        }
                        else
                        {
                            this.PolygonOuterLineColord = this.dataGridView1[this.PolygonOuterLineColor, i].Value.ToString();
                        }
                        if (this.comboBox4PolygonAltitude.Text == "无")
                        {
                            this.PolygonAltituded = this.polygonHeightModecomboBox1.Text;
                        }
                        else
                        {
                            this.PolygonAltituded = this.dataGridView1[this.PolygonAltitude, i].Value.ToString();
                        }
                        // Without XML styles, each row gets its own generated style; row 4, for
                        // example, is styled by the id polygonstyle4. With XML styles, the URL
                        // comes from the style tag column. The pair, normal and highlight style
                        // cells are appended only when linestyletxt does not already contain their
                        // text, so rows sharing a style write it once.
                        if (!this.checkBoxXmlStyle.Checked)
                        {
                            this.linestyleurl = "polygonstyle" + i.ToString();
                            this.linestyletxt = this.linestyletxt + this.creatpolygonStyle("polygonstyle" + i.ToString(), this.PolygonOuterLineColord, this.PolygonOuterLineWidthd, this.PolygonFillColord);
                        }
                        else
                        {
                            this.linestyleurl = this.dataGridView1[this.comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                            if (!this.linestyletxt.Contains(this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                            {
                                this.linestyletxt = this.linestyletxt + this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                            }
                            if (!this.linestyletxt.Contains(this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                            {
                                this.linestyletxt = this.linestyletxt + this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                            }
                            if (!this.linestyletxt.Contains(this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                            {
                                this.linestyletxt = this.linestyletxt + this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                            }
                        }
                        // creatpointname(i) supplies this row's placemark name.
                        this.kmldata = this.creatpolygonplacemark(this.creatpointname(i), str, this.linestyleurl, this.PolygonAltituded, this.dataGridView1[this.LonLatColumn, i].Value.ToString());
                        // Consecutive rows with the same kind tag are buffered in
                        // linecolectbuilder. When the tag changes, the buffer is wrapped in a
                        // Folder named after the previous tag and moved to linefolder, and this
                        // row starts the next buffer. For example, tags A, A, B give folder A with
                        // two placemarks, and after the loop, folder B with one.
                        if (flag)
                        {
                            if (this.dataGridView1[this.kindtag, i].Value.ToString() == this.temp1)
                            {
                                this.linecolectbuilder.Append(this.kmldata);
                                continue;
                            }
                            this.linefolder.Append("<Folder><name>");
                            this.linefolder.Append(System.Security.SecurityElement.Escape(this.temp1));
                            this.linefolder.Append("</name>");
                            this.linefolder.Append(this.linecolectbuilder);
                            this.linecolectbuilder.Clear();
                            this.temp1 = this.dataGridView1[this.kindtag, i].Value.ToString();
                            this.linefolder.Append("</Folder>");
                            this.linecolectbuilder.Append(this.kmldata);
                        }
                        else
                        {
                            this.linecolectbuilder.Append(this.kmldata);
                        }
                    }
                    // The loop closes a folder only when the tag changes, so the last buffered
                    // group is closed here.
                    this.linefolder.Append("<Folder><name>");
                    this.linefolder.Append(System.Security.SecurityElement.Escape(this.temp1));
                    this.linefolder.Append("</name>");
                    this.linefolder.Append(this.linecolectbuilder);
                    this.linecolectbuilder.Clear();
                    this.linefolder.Append("</Folder>");
                    // linecolcet is replaced, not appended to, so placemarks built by the earlier
                    // layouts in the same call do not reach the file.
                    this.linecolcet = this.linefolder.ToString();
                }
                // The extension test is case-sensitive, so "out.KML" becomes "out.KML.kml".
                if (Path.GetExtension(savepath) != ".kml")
                {
                    savepath = savepath + ".kml";
                }
                // The document name is taken from saveFileDialog1.FileName, not from savepath.
                // File.WriteAllText overwrites an existing file.
                File.WriteAllText(savepath, this.kmlstartconname + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>" + this.linestyletxt + this.linecolcet + "</Document></kml>");
            }
        }

        /// <summary>
        /// Returns style and placemark text for the grid without the document head or tail, so the
        /// caller must wrap it. It skips the cantuse check. Unlike createpolygon, its isSameColumn
        /// layout writes LineString segments between neighbouring rows rather than one polygon.
        /// </summary>
        public string createpolygonreturn()
        {
            this.TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
            this.LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            this.LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
            this.LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;
            this.endLongitudeColumn = this.LongitudeColumncomboBox2.SelectedIndex;
            this.endLatitudeColumn = this.LatitudeColumncomboBox2.SelectedIndex;
            this.NormalIconColor = this.NormalIconColorcomboBox7.SelectedIndex;
            this.NormalIconScal = this.NormalIconScalcomboBox6.SelectedIndex;
            this.NormalIconHref = this.NormalIconHrefcomboBox5.SelectedIndex;
            this.HighlightIconColor = this.HighlightIconColorcomboBox9.SelectedIndex;
            this.HighlightIconScale = this.HighlightIconScalecomboBox8.SelectedIndex;
            this.HighlightIconHref = this.HighlightIconHrefcomboBox4.SelectedIndex;
            this.NormalLabelScal = this.NormalLabelScalcomboBox3.SelectedIndex;
            this.NormalLabelColor = this.NormalLabelColorcomboBox1.SelectedIndex;
            this.HighlightLabelScale = this.HighlightLabelScalecomboBox10.SelectedIndex;
            this.HighlightLabelColor = this.HighlightLabelColorcomboBox11.SelectedIndex;
            this.NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            this.NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            this.HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            this.HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            this.LineHight = this.comboBoxLineHight.SelectedIndex;
            this.LonLatColumn = this.comboBox1LonLatarray.SelectedIndex;
            this.LineHightMode = this.comboBox1LineMode.SelectedIndex;
            this.PolygonAltitude = this.comboBox4PolygonAltitude.SelectedIndex;
            this.PolygonDescrtionColumn = this.comboBox1PolygonDes.SelectedIndex;
            this.PolygonFillColor = this.comboBox6PolorFillColor.SelectedIndex;
            this.PolygonNameColumn = this.comboBox1PolygonName.SelectedIndex;
            this.PolygonOuterCoordnateColumn = this.comboBox2PolygonOuter.SelectedIndex;
            this.PolygonOuterLineColor = this.comboBox3PolygonOutColor.SelectedIndex;
            this.PolygonOuterLineWidth = this.comboBox5PolyonLineWidth.SelectedIndex;
            this.pointnamearray.Clear();
            this.pointdescriptionarray.Clear();
            this.pointpicturearray.Clear();
            // These shared fields are reset so the returned string holds only this call's output.
            this.kmldata = "";
            this.linecolcet = "";
            this.linestyletxt = "";
            this.sameicon = true;
            for (int i = 0; i < this.IconNameColumns.Items.Count; i++)
            {
                if (this.IconNameColumns.GetItemChecked(i))
                {
                    this.pointnamearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < this.IconInnerTextColumns.Items.Count; i++)
            {
                if (this.IconInnerTextColumns.GetItemChecked(i))
                {
                    this.pointdescriptionarray.Add(i.ToString());
                }
            }
            for (int i = 0; i < this.IconInnerImageColumns.Items.Count; i++)
            {
                if (this.IconInnerImageColumns.GetItemChecked(i))
                {
                    this.pointpicturearray.Add(i.ToString());
                }
            }
            // str starts with advertisement when isreg is false and is never cleared in the
            // segment loop, so every segment carries it.
            string str = "";
            if (!this.isreg)
            {
                str = str + this.advertisement;
            }
            if (this.isSameColumn)
            {
                // Each segment joins row i to row i + 1. The bound RowCount - 2 leaves out the
                // grid's last row: with 10 rows, the last segment joins rows 7 and 8.
                for (int i = this.LonLatStartRow - 1; i < (this.dataGridView1.RowCount - 2); i++)
                {
                    // A segment is written only when row i has a longitude and row i + 1 has
                    // non-blank longitude and latitude.
                    if (((this.dataGridView1[this.LongitudeColumn, i].Value != null) && (this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString().Trim() != "")) && (this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString().Trim() != ""))
                    {
                        // Each segment is named "<name of i>到<name of i + 1>" using
                        // creatpointname. It uses the shared style #lineshare and the
                        // LineModecomboBox1 altitude mode, and puts both ends at the
                        // LineHightNumbericUpdown height.
                        this.kmldata = this.conplacemarkname + this.creatpointname(i) + "到" + this.creatpointname(i + 1) + this.condescriptiontxt + str + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + this.linemodend + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + this.lineplaceend;
                        this.linecolcet = this.linecolcet + this.kmldata;
                    }
                }
                // kmldata now holds all the segments, so polygons from the next block are appended
                // after them.
                this.kmldata = this.linecolcet;
            }
            if (this.isinsamexls)
            {
                for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                {
                    if ((this.dataGridView1[this.LonLatColumn, i].Value != null) && (this.dataGridView1[this.LonLatColumn, i].Value.ToString().Trim() != ""))
                    {
                        // Descriptions accumulate in str as <hr>header:value</hr> pieces. str is
                        // not cleared before the first row, so that row's text starts with
                        // whatever str held. After each row, str is set to advertisement whatever
                        // isreg is.
                        for (int j = 0; j < this.pointdescriptionarray.Count; j++)
                        {
                            str = str + "<hr>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[j])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                        }
                        // Style values are read straight from the row's cells, with no "无" or
                        // blank fallback, so each style column must be chosen and its cells
                        // filled.
                        this.linestyletxt = this.linestyletxt + this.creatpolygonStyle("polygonstyle" + i.ToString(), this.dataGridView1[this.PolygonOuterLineColor, i].Value.ToString(), this.dataGridView1[this.PolygonOuterLineWidth, i].Value.ToString(), this.dataGridView1[this.PolygonFillColor, i].Value.ToString());
                        this.kmldata = this.kmldata + this.creatpolygonplacemark(this.creatpointname(i), str, "polygonstyle" + i.ToString(), this.dataGridView1[this.PolygonAltitude, i].Value.ToString(), this.dataGridView1[this.LonLatColumn, i].Value.ToString());
                        str = this.advertisement;
                    }
                }
            }
            return (this.linestyletxt + this.kmldata);
        }

      
        
        /// <summary>
        /// Writes one KML file for each xlsnametag entry whose trimmed text is found in
        /// firstxlsname. The line runs from the entry's start point (startlon and startlat at i) to
        /// the matched point (firstlon and firstlat at the found index), both at altitude 0. The
        /// file text is cr.creatsimpleline's result placed between cr.pointandlinehead and
        /// cr.pointandlineend. Files are numbered by i, so if only entries 0 and 2 match,
        /// bridage0.kml and bridage2.kml are written.
        /// </summary>
        public void createbridge(string targetdirectory)
        {
            for (int i = 0; i < this.xlsnametag.Count; i++)
            {
                // index is a field, so the last lookup's result is kept after the loop. A result
                // of -1 means no match, and that entry gets no file.
                this.index = this.firstxlsname.IndexOf(this.xlsnametag[i].ToString().Trim());
                if (this.index != -1)
                {
                    string text2 = this.cr.pointandlinehead + this.cr.creatsimpleline("", "", "", this.startlon[i].ToString() + "," + this.startlat[i].ToString() + ",0 " + this.firstlon[this.index].ToString() + "," + this.firstlat[this.index].ToString() + ",0") + this.cr.pointandlineend;
                    File.WriteAllText(targetdirectory + @"\" + @"bridage" + i.ToString() + ".kml", text2);
                } 
            }
        }
    }
}
