/*
 * Builds KML polygon documents from the rows of dataGridView1 and writes them to a file the user
 * picks. The button handler first copies the chosen column indexes and style settings from the
 * form's controls into fields. It then runs up to three modes, set by isSameColumn,
 * isSameColumAndName and isinsamexls: all rows as one polygon, each run of rows sharing a column-0
 * value as one polygon, or one polygon per row whose coordinate string sits in a single cell,
 * optionally grouped into folders. Styles build up in linestyletxt and placemarks in linecolcet,
 * and both are joined into the saved document. The public methods below load grid data and INI
 * settings into this form, then call its generators in that order.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads the form settings and grid rows, and fills linestyletxt and linecolcet through
        /// whichever mode flags are set. It then asks for a path and writes the header, styles,
        /// placemarks and closing tags. The final message box runs after both the restricted branch
        /// and the save step, including when the dialog is cancelled.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            // The output strings and the description list are reset before the cantuse check, so a
            // blocked run leaves no text from an earlier run in these fields.
            linestyletxt = null;
            kmldata = null;
            linecolcet = null;
            pointdescriptionarray.Clear();
            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
            }
            else
            {
                // Convert.ToInt32 throws FormatException on non-numeric text in these boxes.
                // LonLatStartRow is one less than the typed row, and the loops below start at
                // LonLatStartRow - 1, so typing 3 gives LonLatStartRow 2 and a first grid row
                // index of 1.
                TablehasLonStart = Convert.ToInt32(textBox1.Text);
                LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
                // Each SelectedIndex is used directly as a dataGridView1 column index below, and
                // an unselected combo yields -1. The style and altitude columns are read from the
                // grid only when their combo's text is not 未选定.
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
                PolygonOuterLineWidth = comboBox5PolyonLineWidth.SelectedIndex;
                // kindtag keeps its previous value when no kind column is chosen. The folder mode
                // below checks the same combo text again before reading kindtag.
                if (comboBox1kindtag.Text!="未选定")
                {
                    this.kindtag = comboBox1kindtag.SelectedIndex;
                }

                // These strings are set to empty rather than null, so later concatenation starts
                // clean and linestyletxt.Contains in the folder mode can be called on it.
                polygoncoordnates = null;
                this.pointnamearray.Clear();
                this.pointdescriptionarray.Clear();
                this.pointpicturearray.Clear();
                kmldata = "";
                linecolcet = "";
                linestyletxt = "";
                this.sameicon = true;
                // Checked list positions are stored as strings and turned back into column indexes
                // with Convert.ToInt32 where they are used, so list item i must match grid column
                // i.
                for (int i = 0; i < IconNameColumns.Items.Count; i++)
                {
                    if (IconNameColumns.GetItemChecked(i))
                    {
                        this.pointnamearray.Add(i.ToString());
                    }

                }
                this.pointdescriptionarray.Clear();
                for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
                {
                    if (IconInnerTextColumns.GetItemChecked(i))
                    {
                        this.pointdescriptionarray.Add(i.ToString());
                    }
                }
                for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
                {
                    if (IconInnerImageColumns.GetItemChecked(i))
                    {
                        this.pointpicturearray.Add(i.ToString());
                    }
                }
                // description starts as the advertisement text when isreg is false and as empty
                // otherwise. The first two modes pass it into their first placemark and then set
                // it to null.
                string description = "";
                if (!isreg)
                {
                    description += advertisement;
                }
                // Single-polygon mode: each row with a longitude adds one vertex, and the style
                // values are re-read on each row. The start row is repeated at the end to close
                // the ring.
                if (this.isSameColumn)
                {
                    for (int i = LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                    {
                        // Rows whose longitude cell is null or blank are skipped, so trailing
                        // empty grid rows add no points.
                        if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "")
                        {
                                // Fill color falls back to the pfillcolorbutton20 color when no
                                // fill column is chosen or the row's cell is blank. With checkBox5
                                // set, the cell goes through getColorFromLevelNumber instead of
                                // being used as written.
                                if (comboBox6PolorFillColor.Text == "未选定")
                                {
                                    this.PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor); ;
                                }
                                else
                                {
                                    if (this.dataGridView1[PolygonFillColor, i].Value.ToString().Trim() != "")
                                    {

                                        if (checkBox5.Checked)
                                        {
                                            this.PolygonFillColord = this.getColorFromLevelNumber(this.dataGridView1[PolygonFillColor, i].Value.ToString());
                                        }
                                        else
                                        {
                                            this.PolygonFillColord = this.dataGridView1[PolygonFillColor, i].Value.ToString();
                                        }
                                    }
                                    else
                                    {
                                        this.PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor);
                                    }
                                }
                                // Line width, outline color and altitude mode follow the same
                                // pattern: a fixed control value when the combo reads 未选定,
                                // otherwise this row's cell, which must be non-null.
                                if (comboBox5PolyonLineWidth.Text == "未选定")
                                {
                                    this.PolygonOuterLineWidthd = this.outerlinescalenumericUpDown6.Value.ToString();
                                }
                                else
                                {
                                    this.PolygonOuterLineWidthd = this.dataGridView1[PolygonOuterLineWidth, i].Value.ToString();
                                }
                                if (comboBox3PolygonOutColor.Text == "未选定")
                                {
                                    this.PolygonOuterLineColord = ToHexColor(outerlinecolorbutton21.BackColor);
                                }
                                else
                                {
                                    this.PolygonOuterLineColord = this.dataGridView1[PolygonOuterLineColor, i].Value.ToString();
                                }

                                if (comboBox4PolygonAltitude.Text == "未选定")
                                {
                                    this.PolygonAltituded = this.polygonHeightModecomboBox1.Text;
                                }
                                else
                                {
                                    this.PolygonAltituded = this.dataGridView1[PolygonAltitude, i].Value.ToString();
                                }
                            // Each vertex is written as lon,lat,height plus CRLF, with the height
                            // taken from LineHightNumbericUpdown rather than the grid. For
                            // example, cells 116.3 and 39.9 with a height of 10 append
                            // 116.3,39.9,10. With rB_dmsStyle checked, each coordinate goes
                            // through dmf2d first.
                            if (!rB_dmsStyle.Checked)
                            {
                                this.polygoncoordnates = this.polygoncoordnates + this.dataGridView1[LongitudeColumn, i].Value.ToString()
                                    + "," + this.dataGridView1[LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n";
                            }
                            else
                            {
                                this.polygoncoordnates = this.polygoncoordnates + this.dmf2d(this.dataGridView1[LongitudeColumn, i].Value.ToString())
                                    + "," + this.dmf2d(this.dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n";

                            }
                        }   
                        
                    }
                    // Built once after the loop, so the fill, width and color passed here come
                    // from the last row that had a longitude.
                    this.linestyletxt = this.creatpolygonStyle("polygonstyleshare", this.PolygonOuterLineColord, this.PolygonOuterLineWidthd, this.PolygonFillColord);
                    // The closing vertex re-reads row LonLatStartRow - 1. The radio buttons choose
                    // its conversion: raw text when rB_dmsStyle is unchecked, PTKdmf2d for
                    // rb_dfmne, RTKdmf2d for rbDMSLikeDStyle, otherwise dmf2d.
                    if (!rB_dmsStyle.Checked)
                    {
                        this.kmldata = this.creatpolygonplacemark(this.creatpointname(1), description, "polygonstyleshare", this.PolygonAltituded,
                                        this.polygoncoordnates + " " + dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString()
                                        + "," + dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n");
                    }
                    else
                    {
                        if (rb_dfmne.Checked)
                        {
                            this.kmldata = this.creatpolygonplacemark(this.creatpointname(1), description, "polygonstyleshare", this.PolygonAltituded,
                                        this.polygoncoordnates + " " + PTKdmf2d(this.dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString())
                                        + "," + this.PTKdmf2d(this.dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString())
                                        + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n");
                        }
                        else
                        {
                            if (this.rbDMSLikeDStyle.Checked)
                            {
                                this.kmldata = this.creatpolygonplacemark(this.creatpointname(1), description, "polygonstyleshare", this.PolygonAltituded,
                                            this.polygoncoordnates + " " + RTKdmf2d(this.dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString())
                                            + "," + this.RTKdmf2d(this.dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString())
                                            + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n");
                            }
                            else
                            {
                                 this.kmldata = this.creatpolygonplacemark(this.creatpointname(1), description, "polygonstyleshare", this.PolygonAltituded,
                                            this.polygoncoordnates + " " + dmf2d(this.dataGridView1[LongitudeColumn, LonLatStartRow - 1].Value.ToString())
                                            + "," + this.dmf2d(this.dataGridView1[LatitudeColumn, LonLatStartRow - 1].Value.ToString())
                                            + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n");
                            }
                        }
                        
                    }
                    // The placemark is appended to linecolcet. Clearing description keeps the
                    // advertisement text out of the placemarks made by later modes.
                    this.linecolcet = this.linecolcet + this.kmldata;
                    description = null;
                    this.kmldata = null;
                }
                // Grouped mode: consecutive rows with equal column-0 text form one polygon named
                // by that text. Only runs are grouped, so column-0 values A, A, B, A produce three
                // polygons named A, B and A.
                if (this.isSameColumAndName)
                {
                    // temp1 holds the name of the group being collected, seeded from the first
                    // data row.
                    temp1 = this.dataGridView1[0, LonLatStartRow - 1].Value.ToString();
                    temp2 = this.dataGridView1[1, 0].Value.ToString();
                    for (int i = LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                    {
                        if (dataGridView1[LongitudeColumn, i].Value!=null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            // Unlike the single-polygon mode, a chosen fill column is used as
                            // written here, with no blank-cell fallback and no level-number
                            // mapping.
                            if (this.comboBox6PolorFillColor.Text == "未选定")
                            {
                                this.PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor);
                            }
                            else
                            {
                                this.PolygonFillColord = this.dataGridView1[PolygonFillColor, i].Value.ToString();
                            }
                            if (this.comboBox5PolyonLineWidth.Text == "未选定")
                            {
                                this.PolygonOuterLineWidthd = this.outerlinescalenumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                this.PolygonOuterLineWidthd = this.dataGridView1[PolygonOuterLineWidth, i].Value.ToString();
                            }
                            if (this.comboBox3PolygonOutColor.Text == "未选定")
                            {
                                this.PolygonOuterLineColord = ToHexColor(outerlinecolorbutton21.BackColor);
                            }
                            else
                            {
                                this.PolygonOuterLineColord = this.dataGridView1[PolygonOuterLineColor, i].Value.ToString();
                            }
                            if (this.comboBox4PolygonAltitude.Text == "未选定")
                            {
                                this.PolygonAltituded = this.polygonHeightModecomboBox1.Text;
                            }
                            else
                            {
                                this.PolygonAltituded = this.dataGridView1[PolygonAltitude, i].Value.ToString();
                            }
                            if (!rB_dmsStyle.Checked)
                            {
                                // A row with the current name adds its vertex. A row with a new
                                // name first emits the collected group as a placemark named by the
                                // escaped temp1, then starts a new coordinate string with this
                                // row's vertex.
                                if (this.dataGridView1[0, i].Value.ToString() == temp1)
                                {
                                    this.polygoncoordnates = this.polygoncoordnates + this.dataGridView1[LongitudeColumn, i].Value.ToString()
                                        + "," + this.dataGridView1[LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n";
                                    p.Add(new PointF(Convert.ToSingle(this.dataGridView1[LongitudeColumn, i].Value.ToString()),
                                                                Convert.ToSingle(this.dataGridView1[LongitudeColumn, i].Value.ToString())));
                                }
                                else
                                {
                                    this.kmldata = this.creatpolygonplacemark(System.Security.SecurityElement.Escape(temp1), description, "polygonstyleshare", this.PolygonAltituded, this.polygoncoordnates + " \r\n");
                                    temp1 = this.dataGridView1[0, i].Value.ToString();
                                    this.linecolcet = this.linecolcet + this.kmldata;
                                    description = null;
                                    this.kmldata = null;
                                    // Concatenation treats null as empty, so after this reset the
                                    // new group begins with only the current row's vertex.
                                    this.polygoncoordnates = null;
                                    this.polygoncoordnates = this.polygoncoordnates + this.dataGridView1[LongitudeColumn, i].Value.ToString()
                                        + "," + this.dataGridView1[LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n";
                                }
                            }
                            else
                            {
                                // Same grouping as above, with each coordinate converted by dmf2d
                                // because rB_dmsStyle is checked.
                                if (this.dataGridView1[0, i].Value.ToString() == temp1)
                                {
                                    this.polygoncoordnates = this.polygoncoordnates + this.dmf2d(this.dataGridView1[LongitudeColumn, i].Value.ToString())
                                        + "," + this.dmf2d(this.dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n";
                                    p.Add(new PointF(Convert.ToSingle(this.dmf2d(this.dataGridView1[LongitudeColumn, i].Value.ToString())),
                                                                Convert.ToSingle(this.dmf2d(this.dataGridView1[LongitudeColumn, i].Value.ToString()))));
                                }
                                else
                                {
                                    this.kmldata = this.creatpolygonplacemark(System.Security.SecurityElement.Escape(temp1), description, "polygonstyleshare", this.PolygonAltituded, this.polygoncoordnates + " \r\n");
                                    temp1 = this.dataGridView1[0, i].Value.ToString();
                                    this.linecolcet = this.linecolcet + this.kmldata;
                                    description = null;
                                    this.kmldata = null;
                                    this.polygoncoordnates = null;
                                    this.polygoncoordnates = this.polygoncoordnates + this.dmf2d(this.dataGridView1[LongitudeColumn, i].Value.ToString())
                                        + "," + this.dmf2d(this.dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + this.LineHightNumbericUpdown.Value.ToString() + "\r\n";
                                }
                            }
                        }
                   
                    }
                    // The last group never meets a name change inside the loop, so it is flushed
                    // here. The null check skips this when no coordinates are pending.
                    if (this.polygoncoordnates != null)
                    {
                        this.kmldata = this.creatpolygonplacemark(System.Security.SecurityElement.Escape(temp1), description, "polygonstyleshare", this.PolygonAltituded, this.polygoncoordnates + " \r\n");
                        this.linecolcet = this.linecolcet + this.kmldata;
                        this.kmldata = null;
                        this.polygoncoordnates = null;
                    }
                    // A single shared style is written for all grouped polygons, using the values
                    // left by the last row that had a longitude.
                    this.linestyletxt = this.creatpolygonStyle("polygonstyleshare", this.PolygonOuterLineColord, this.PolygonOuterLineWidthd, this.PolygonFillColord);   
                }
                // Per-row mode: LonLatColumn holds a full coordinate string for each polygon. Each
                // row becomes one placemark with its own HTML description, and the placemarks are
                // wrapped in KML Folder elements.
                if (isinsamexls)
                {
                    description = null;
                    kmldata = null;
                    // kindtota records whether a kind column is chosen. Without one, temp1 is
                    // empty and every placemark lands in a single folder with an empty name.
                    bool kindtota = false;
                    linecolectbuilder.Clear();
                    linefolder.Clear();
                    if (comboBox1kindtag.Text != "未选定")
                    {
                        kindtota = true;
                        // temp1 is seeded with the kind value of the first data row. Folders
                        // follow runs of equal kind values, the same way the grouped mode follows
                        // runs of names.
                        temp1 = this.dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
                        temp2 = this.dataGridView1[kindtag, 1].Value.ToString();
                    }
                    else
                    {
                        temp1 = ""; 
                    }
                    for (int i = LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                    {
                        // Rows with a null or blank coordinate cell are skipped entirely, adding
                        // no style or placemark and not changing the folder.
                        if (dataGridView1[LonLatColumn, i].Value!=null&&dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                        {
                            description = null;
                            // Builds one table row per checked description column, holding the
                            // escaped header text and the escaped cell value. Two checked columns
                            // give a two-row table; with none checked the table is empty.
                            for (int j = 0; j < this.pointdescriptionarray.Count; j++)
                            {
                                description = description + "<tr><td>"
                                    + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[j])].HeaderCell.Value.ToString()) + "</td><td>"
                                    + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[j]), i].Value.ToString()) + "</td></tr>";
                            }
                            description = "<table border=\"1\">" + description + "</table>";
                            // Fill color here uses checkBox7 and getColorFromLevelNumber红玫红蓝白 for
                            // the level mapping, with the same blank-cell fallback to the button
                            // color.
                            if (comboBox6PolorFillColor.Text == "未选定")
                            {
                                this.PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor);
                            }
                            else
                            {
                                
                                if (this.dataGridView1[PolygonFillColor, i].Value.ToString().Trim() != "")
                                {
                                    
                                    if (checkBox7.Checked)
                                    {
                                        this.PolygonFillColord = getColorFromLevelNumber红玫红蓝白(this.dataGridView1[PolygonFillColor, i].Value.ToString());
                                    }
                                    else
                                    {
                                        this.PolygonFillColord = this.dataGridView1[PolygonFillColor, i].Value.ToString();
                                    }
                                }
                                else
                                {
                                    this.PolygonFillColord = ToHexColor(pfillcolorbutton20.BackColor);
                                }
                            }
                            if (comboBox5PolyonLineWidth.Text == "未选定")
                            {
                                this.PolygonOuterLineWidthd = this.outerlinescalenumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                this.PolygonOuterLineWidthd = this.dataGridView1[PolygonOuterLineWidth, i].Value.ToString();
                            }
                            if (comboBox3PolygonOutColor.Text == "未选定")
                            {
                                this.PolygonOuterLineColord = ToHexColor(outerlinecolorbutton21.BackColor);
                            }
                            else
                            {
                                this.PolygonOuterLineColord = this.dataGridView1[PolygonOuterLineColor, i].Value.ToString();
                            }
                            if (comboBox4PolygonAltitude.Text == "未选定")
                            {
                                this.PolygonAltituded = this.polygonHeightModecomboBox1.Text;
                            }
                            else
                            {
                                this.PolygonAltituded = this.dataGridView1[PolygonAltitude, i].Value.ToString();
                            }
                            // Without checkBoxXmlStyle, each row gets its own style id made of
                            // polygonstyle plus the row index, so row 5 uses polygonstyle5 and
                            // linestyletxt gains one style per row.
                            if (!checkBoxXmlStyle.Checked)
                            {
                                this.linestyleurl = "polygonstyle" + i.ToString();
                                this.linestyletxt = this.linestyletxt + this.creatpolygonStyle("polygonstyle" + i.ToString(), this.PolygonOuterLineColord,
                                    this.PolygonOuterLineWidthd, this.PolygonFillColord);
                            }
                            else
                            {
                                // With checkBoxXmlStyle, the style url comes from the
                                // comboBoxPairStyletag column, and the style XML text from three
                                // more columns is appended as written. Contains skips any text
                                // already present, so rows that share a style add it only once.
                                this.linestyleurl = this.dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                if (!this.linestyletxt.Contains(this.dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                {
                                    this.linestyletxt = linestyletxt + this.dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString(); 
                                }
                                if (!this.linestyletxt.Contains(this.dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                {
                                    this.linestyletxt = linestyletxt + this.dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                }
                                if (!this.linestyletxt.Contains(this.dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                {
                                    this.linestyletxt = linestyletxt + this.dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString(); 
                                }
                            }
                            // The coordinate cell is passed through unchanged, so it must already
                            // hold KML coordinate text. The placemark name comes from
                            // creatpointname with the row index.
                            kmldata = this.creatpolygonplacemark(this.creatpointname(i), description, this.linestyleurl, this.PolygonAltituded, this.dataGridView1[LonLatColumn, i].Value.ToString());
                            if (kindtota)
                            {
                                // A matching kind value keeps the placemark in the open group. A
                                // new value closes the group as a Folder named by the escaped
                                // previous value, then starts a new group with this placemark.
                                if (this.dataGridView1[kindtag, i].Value.ToString() == temp1)
                                {
                                    linecolectbuilder.Append(kmldata);
                                }
                                else
                                {
                                    linefolder.Append("<Folder><name>");
                                    linefolder.Append(System.Security.SecurityElement.Escape(temp1));
                                    linefolder.Append("</name>");
                                    // The builder is appended before it is cleared; swapping these
                                    // two steps would drop the group's placemarks.
                                    linefolder.Append(linecolectbuilder);
                                    linecolectbuilder.Clear();
                                    temp1 = this.dataGridView1[kindtag, i].Value.ToString();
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
                    // Closes the final group. This runs even when no row was emitted, which gives
                    // one empty folder.
                    linefolder.Append("<Folder><name>");
                    linefolder.Append(System.Security.SecurityElement.Escape(temp1));
                    linefolder.Append("</name>");
                    linefolder.Append(linecolectbuilder);
                    linecolectbuilder.Clear();
                    linefolder.Append("</Folder>");
                    // linecolcet is replaced rather than appended, so the placemarks from the two
                    // modes above are not written when this mode runs. Their styles still remain
                    // in linestyletxt.
                    this.linecolcet = linefolder.ToString();
                }
                saveFileDialog1.Filter = "KML文件|*.kml";
                if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string aa = this.saveFileDialog1.FileName;
                    // The extension check is case-sensitive, so a name ending in .KML gets .kml
                    // added.
                    if (Path.GetExtension(aa) != ".kml")
                    {
                        aa = aa + ".kml";
                    }
                    // The document name inside the KML comes from the dialog's file name without
                    // its extension, not from aa. The text is written as UTF-8.
                    System.IO.File.WriteAllText(aa, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + this.linestyletxt + this.linecolcet + "</Document></kml>", System.Text.Encoding.UTF8);
                }
     
            }
           MessageBox.Show("已经生成");
        }
        /// <summary>
        /// Runs in this order: load the workbook, read the INI settings, then call createpolygon
        /// with the save path.
        /// </summary>
        public void createPolygon(string excelfile,string inifile ,string savepath)
        {
            openxlsAndInitialize(excelfile);
            readINIFile(inifile);
            createpolygon(savepath);
        }
        public void createPolygon(DataGridView dgv, string inifile, string savepath, int innertextformnumber)
        {
            // Assigning DataSource binds dataGridView1 to the same data object as dgv; no rows are
            // copied.
            dataGridView1.DataSource = dgv.DataSource;
            initializeSettingFromDataGridView(dataGridView1);
            // The checked-only INI reader runs first, then checkalltextfromnumber with
            // innertextformnumber, so that call's effect is applied last.
            readINIFileOnlyChecked(inifile);
            checkalltextfromnumber(innertextformnumber);
            createpolygon(savepath);
        }
        /// <summary>
        /// Same sequence as the overload above, but it ends in the line generator.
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
        /// Uses readINIFile instead of the checked-only reader and skips checkalltextfromnumber.
        /// </summary>
        public void createPolygon(DataGridView dgv, string inifile, string savepath)
        {
            dataGridView1.DataSource = dgv.DataSource;
            initializeSettingFromDataGridView(dataGridView1);
            readINIFile(inifile);
            createpolygon(savepath);
        }
        /// <summary>
        /// Point counterpart of the overload above, with the same loading order.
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
            // Item 3 is checked after checkalltextfromnumber, so it stays checked whatever that
            // call did. IconInnerTextColumns must hold at least four items, or SetItemChecked
            // throws ArgumentOutOfRangeException.
            this.IconInnerTextColumns.SetItemChecked(3, true);
            createpoint20151213(savepath);
        }
    }
}
