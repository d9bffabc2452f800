/*
 * Turns rows of the form's data grid into KML line placemarks, as a complete file or as a KML
 * fragment. Each entry point first copies control values (start row, column indexes, style
 * indexes) into fields, collects the checked columns of three list boxes, and then builds
 * placemarks. Three layouts are supported: consecutive rows joined pairwise, a start and an end
 * point on one row, or a whole coordinate string in one cell with a per-row style. Placemark text
 * goes into linecolcet and style text into linestyletxt, and the two are joined inside the
 * constant KML header and footer. The entry points share these fields, so each one clears them
 * before use.
 */
using ACCESS连接类;
using System;
using System.Collections;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Opens a Placemark and its name element; the caller appends the name text next.
        /// </summary>
        public const string conplacemarkname = "<Placemark><name>";
        /// <summary>
        /// Closes the name and opens the description, so the description text follows directly.
        /// </summary>
        public const string condescriptiontxt = "</name><description>";
        /// <summary>
        /// Opening of every written file: the XML declaration, the kml root with its namespace
        /// declarations, Document, and an opened name element that the writer closes after the
        /// file's base name.
        /// </summary>
        public const string kmlstartconname = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\"><Document><name>";
        /// <summary>
        /// Text put at the start of placemark descriptions when isreg is false.
        /// </summary>
        public const string advertisement = "软件作者：示例软件工作室，官方网站：http://www.gis-tools.example/  示例地理信息系统,QQ群：示例软件1（群号：100000001）（群号：100000002）（群号：100000003）";
        /// <summary>
        /// Starts with the closing styleUrl tag, so it must follow a style id directly; it then
        /// opens a tessellated LineString and its altitudeMode element.
        /// </summary>
        public const string conattiduemode = "</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>";
        public const string linemodend = "</altitudeMode><coordinates>";
        /// <summary>
        /// Closes coordinates, LineString and Placemark in that order, ending one placemark.
        /// </summary>
        public const string lineplaceend = "</coordinates></LineString></Placemark>";
        /// <summary>
        /// Grid that every builder reads cells from by [column, row] index.
        /// </summary>
        public DataGridView dataGridView1;
        public SaveFileDialog saveFileDialog1;
        public Button button4;
        public ComboBox NormalIconHrefcomboBox5;
        public ComboBox NormalIconScalcomboBox6;
        public ComboBox NormalIconColorcomboBox7;
        public ComboBox NormalLabelScalcomboBox3;
        public ComboBox NormalLabelColorcomboBox1;
        public ComboBox HighlightIconHrefcomboBox4;
        public ComboBox HighlightIconScalecomboBox8;
        public ComboBox HighlightIconColorcomboBox9;
        public ComboBox HighlightLabelScalecomboBox10;
        public ComboBox HighlightLabelColorcomboBox11;
        public ComboBox HightlightLineScalecomboBox14;
        public ComboBox HighlightLineColorcomboBox15;
        public ComboBox NormalLineScalecomboBox12;
        public ComboBox NormalLineColorcomboBox13;
        /// <summary>
        /// Its displayed Text goes straight into altitudeMode in the same-column and same-row
        /// layouts.
        /// </summary>
        public ComboBox LineModecomboBox1;
        /// <summary>
        /// Its Value is used as the third coordinate (height) of both ends of each segment in the
        /// two-point layouts.
        /// </summary>
        public NumericUpDown LineHightNumbericUpdown;
        public NumericUpDown HighlighLineScalnumericUpDown8;
        public Button HighLightLineColorbutton9;
        public NumericUpDown NormalLineScalnumericUpDown6;
        public Button NormalLineColorButton8;
        /// <summary>
        /// Checked-item indexes of this list and the two below are read as grid column indexes.
        /// </summary>
        public CheckedListBox IconInnerImageColumns;
        public CheckedListBox IconInnerTextColumns;
        public CheckedListBox IconNameColumns;
        public TextBox textBox6;
        public TextBox textBox1;
        public ComboBox LatitudeColumncomboBox1;
        public ComboBox LongitudeColumncomboBox1;
        public ComboBox LatitudeColumncomboBox2;
        public ComboBox LongitudeColumncomboBox2;
        /// <summary>
        /// Its SelectedIndex is the grid column that holds a complete coordinate string per row.
        /// </summary>
        public ComboBox comboBox1LonLatarray;
        public ComboBox comboBoxLineHight;
        /// <summary>
        /// Its SelectedIndex is the grid column that holds each row's altitude mode in the one-cell
        /// layout.
        /// </summary>
        public ComboBox comboBox1LineMode;
        public int TablehasLonStart;
        /// <summary>
        /// Holds the text of textBox6 minus one; loops then start one lower still, so a text of 3
        /// gives a first row index of 1.
        /// </summary>
        public int LonLatStartRow;
        /// <summary>
        /// Start longitude column index; it doubles as the only longitude column in the same-column
        /// layout.
        /// </summary>
        public int LongitudeColumn;
        public int LatitudeColumn;
        public int NormalIconColor;
        public int NormalIconScal;
        public int HighlightIconColor;
        public int HighlightLabelColor;
        public int NormalIconHref;
        public int HighlightIconHref;
        public int NormalLabelScal;
        public int HighlightIconScale;
        public int NormalLabelColor;
        public int HighlightLabelScale;
        /// <summary>
        /// Column index from comboBox1LonLatarray; only the one-cell layout reads it.
        /// </summary>
        public int LonLatColumn;
        /// <summary>
        /// Each builder declares its own local named description, which hides this field inside
        /// those methods.
        /// </summary>
        private string description;
        /// <summary>
        /// Text of the placemark last built; each one is appended to linecolcet right after it is
        /// assembled.
        /// </summary>
        private string kmldata;
        private int aa;
        /// <summary>
        /// Running concatenation of all placemarks for the current run.
        /// </summary>
        public string linecolcet;
        /// <summary>
        /// Style text: a run of per-row styles in the one-cell layout, or the single shared style
        /// otherwise.
        /// </summary>
        public string linestyletxt;
        /// <summary>
        /// These four hold combo indexes that the one-cell layout uses as grid column indexes for
        /// per-row style values.
        /// </summary>
        public int NormalLineColor;
        public int NormalLineScale;
        public int HighlightLineColor;
        public int HighlightLineScale;
        public int LineHight;
        public int LineHightMode;
        public int endLongitudeColumn;
        public int endLatitudeColumn;
        /// <summary>
        /// False makes every builder start descriptions with the advertisement text.
        /// </summary>
        public bool isreg;
        /// <summary>
        /// Selects the layout where each row holds both a start and an end point.
        /// </summary>
        private bool isSameRow;
        /// <summary>
        /// Selects the layout where one cell holds a row's whole coordinate list; it is tested
        /// separately from the other flags.
        /// </summary>
        private bool isinsamexls;        
        
        
        /// <summary>
        /// Builds KML from the grid for every selected layout, asks for a target path in
        /// saveFileDialog1 and writes the file; the path passed in is not consulted. The button is
        /// disabled for the duration of the run.
        /// </summary>
        public void createlinesegmentnew(string savefilename)   //通用版本
        {
            // Keeps a second click from starting another run while this one is busy.
            this.button4.Enabled = false;
            try
            {
            // Convert.ToInt32 throws FormatException on non-numeric text, and the exception leaves
            // through the finally block below.
            this.TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
            this.LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
            // SelectedIndex is -1 when nothing is selected, and a -1 column index would make the
            // grid indexer throw later.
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
            // These indexes come from style combos but are later used as grid column numbers by
            // the one-cell layout.
            this.NormalLineColor = this.NormalLineColorcomboBox13.SelectedIndex;
            this.NormalLineScale = this.NormalLineScalecomboBox12.SelectedIndex;
            this.HighlightLineColor = this.HighlightLineColorcomboBox15.SelectedIndex;
            this.HighlightLineScale = this.HightlightLineScalecomboBox14.SelectedIndex;
            this.LineHight = this.comboBoxLineHight.SelectedIndex;
            this.LonLatColumn = this.comboBox1LonLatarray.SelectedIndex;
            this.LineHightMode = this.comboBox1LineMode.SelectedIndex;
            // The three lists are reused across runs, so they are emptied before being refilled
            // from the current checks.
            this.pointnamearray.Clear();
            this.pointdescriptionarray.Clear();
            this.pointpicturearray.Clear();
            this.kmldata = "";
            this.linecolcet = "";
            this.linestyletxt = "";
            this.sameicon = true;
            // Stores each checked item's position as a string; later code turns it back into a
            // column number with Convert.ToInt32.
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
            // Shared description prefix; the two-point layouts use it unchanged for every
            // placemark.
            string description = "";
            if (!this.isreg)
            {
                description += advertisement;
            }
            // Pairs each row with the next one, so n usable rows give n-1 segments.
            if (isSameColumn)
            {
                // The upper bound stops i at RowCount-3, so the last pair read is rows RowCount-3
                // and RowCount-2; with RowCount 10, i runs to 7 and the last segment joins rows 7
                // and 8.
                for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount - 2; i++)
                {
                    // Only the first cell is tested for null; the other three are trimmed
                    // directly, so a null in any of them throws instead of skipping the row.
                    if (this.dataGridView1[this.LongitudeColumn, i].Value != null && this.dataGridView1[this.LongitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                    {
                        // The name joins both rows' names with 到, and coordinates take the KML
                        // form lon,lat,height with a space between the two points.
                        this.kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        this.linecolcet += kmldata;
                    }
                }
            }
            // Each row becomes one placemark with its own style, id linestyle plus the row index.
            if (this.isinsamexls)
            {
                // Unlike the pairwise loop, this one runs to the last grid row.
                for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                {
                    // Rows whose coordinate cell is null or blank are skipped, but the description
                    // is still reset below.
                    if (this.dataGridView1[LonLatColumn, i].Value != null && this.dataGridView1[this.LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        // Appends each checked text column as a header:value pair, XML-escaped
                        // with SecurityElement.Escape so characters such as < and & don't break
                        // the KML.
                        for (int j = 0; j < this.pointdescriptionarray.Count; j++)
                        {
                            description = description + "<hr>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[j])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                        }
                        // Style values come from this row's cells in the columns picked by the
                        // four line-style combos, so colour and width can differ per row.
                        this.linestyletxt += this.cr.creatlinearraystyle("linestyle" + i.ToString(), this.dataGridView1[this.NormalLineColor, i].Value.ToString(), this.dataGridView1[this.NormalLineScale, i].Value.ToString(), this.dataGridView1[this.HighlightLineColor, i].Value.ToString(), this.dataGridView1[this.HighlightLineScale, i].Value.ToString());
                        // The altitude mode comes from this row's cell in the LineHightMode
                        // column, and the coordinate cell is inserted as is, so it must already be
                        // in KML coordinate-list form.
                        this.kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + this.dataGridView1[this.LineHightMode, i].Value.ToString() + linemodend + this.dataGridView1[this.LonLatColumn, i].Value.ToString() + lineplaceend;
                        this.linecolcet += kmldata;
                    }
                    // Reset after every row, processed or skipped, so each description holds only
                    // its own row's columns; the prefix built above reaches only the first row
                    // examined.
                    description = "";
                }
            }
            // Each row gives a start point from the first column pair and an end point from the
            // second pair.
            if (isSameRow)
            {
                // Runs to the last grid row, like the one-cell loop.
                for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                {
                    // Only the start longitude is checked for null and only the start cells for
                    // blanks; the end columns are read without a check.
                    if (this.dataGridView1[this.LongitudeColumn, i].Value != null && this.dataGridView1[this.LongitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // Same placemark form as the pairwise layout, but with this row's own name
                        // and its end columns as the second point.
                        this.kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + this.dataGridView1[this.endLongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.endLatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        this.linecolcet += kmldata;
                    }
                }
            }
            // Both two-point layouts reference #lineshare, so the shared style must be emitted for
            // them.
            if (isSameColumn || isSameRow)
            {
                // This assigns rather than appends, so when it runs, any per-row styles gathered
                // by the one-cell loop are replaced.
                this.linestyletxt = this.cr.creatlinearraystyle("lineshare", this.ToHexColor(this.NormalLineColorButton8.BackColor).ToString(), this.NormalLineScalnumericUpDown6.Value.ToString(), this.ToHexColor(this.HighLightLineColorbutton9.BackColor), this.HighlighLineScalnumericUpDown8.Value.ToString());
            }
            // A cancelled dialog writes nothing; the text built above is simply left in the
            // fields.
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string filename = this.saveFileDialog1.FileName;
                // The comparison is case-sensitive: a.KML becomes a.KML.kml, while a.kml is kept.
                if (Path.GetExtension(filename) != ".kml")
                {
                    filename += ".kml";
                }
                // The document name is taken from the dialog's path before the extension was
                // added, so route.txt gives route.txt.kml with the name route.
                File.WriteAllText(filename, kmlstartconname + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");
            }
            }
            finally
            {
                // The button is re-enabled however the run above ends.
                this.button4.Enabled = true;
            }
        }

        /// <summary>
        /// Runs the same three layouts as createlinesegmentnew but returns style text followed by
        /// placemark text, without the KML header, footer, file dialog or button handling; the
        /// caller must wrap the result.
        /// </summary>
        public string createlinesegmentnewreturn()   //通用版本
        {

            // Throws FormatException on non-numeric text, and nothing here catches it.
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
            this.pointnamearray.Clear();
            this.pointdescriptionarray.Clear();
            this.pointpicturearray.Clear();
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
            string description = "";
            if (!this.isreg)
            {
                description += advertisement;
            }

            if (isSameColumn)
            {

                // Same bound as the saving version: the last pair joins rows RowCount-3 and
                // RowCount-2.
                for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount-2; i++)
                {
                    // Checks fewer cells than the saving version: only row i's longitude for null
                    // and row i+1's two cells for blanks.
                    if (this.dataGridView1[this.LongitudeColumn, i].Value !=null && this.dataGridView1[this.LongitudeColumn, i+1].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i+1].Value.ToString().Trim() != "")
                    {
                        this.kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        this.linecolcet += kmldata;
                    }
                }
            }

            // Per-row style and description layout, the same as in the saving version.
            if (this.isinsamexls)
            {
                for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                {
                    if (this.dataGridView1[LonLatColumn, i].Value != null && this.dataGridView1[this.LonLatColumn, i].Value.ToString().Trim() != "")
                    {

                        for (int j = 0; j < this.pointdescriptionarray.Count; j++)
                        {
                            description = description + "<hr>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[j])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                        }
                        this.linestyletxt += this.cr.creatlinearraystyle("linestyle" + i.ToString(), this.dataGridView1[this.NormalLineColor, i].Value.ToString(), this.dataGridView1[this.NormalLineScale, i].Value.ToString(), this.dataGridView1[this.HighlightLineColor, i].Value.ToString(), this.dataGridView1[this.HighlightLineScale, i].Value.ToString());
                        this.kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + this.dataGridView1[this.LineHightMode, i].Value.ToString() + linemodend + this.dataGridView1[this.LonLatColumn, i].Value.ToString() + lineplaceend;
                        this.linecolcet += kmldata;
                    }
                    // Reset to the advertisement text after every row, whatever isreg is, so each
                    // later row's description starts from it.
                    description = advertisement;
                }

            }

            // Start and end points on one row, as in the saving version.
            if (isSameRow)
            {
                for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                {
                    if (this.dataGridView1[this.LongitudeColumn, i].Value != null &&this.dataGridView1[this.LongitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        this.kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + this.dataGridView1[this.endLongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.endLatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        this.linecolcet += kmldata;
                    }
                }
            }
            // Replaces linestyletxt with the single shared style whenever a two-point layout is
            // selected.
            if (isSameColumn || isSameRow)
            {
                this.linestyletxt = this.cr.creatlinearraystyle("lineshare", this.ToHexColor(this.NormalLineColorButton8.BackColor).ToString(), this.NormalLineScalnumericUpDown6.Value.ToString(), this.ToHexColor(this.HighLightLineColorbutton9.BackColor), this.HighlighLineScalnumericUpDown8.Value.ToString());
            }
            // Styles come first, so style ids are defined before the placemarks that reference
            // them.
            return linestyletxt + linecolcet;
        }

        /// <summary>
        /// Writes a file to the given path using only the pairwise or the same-row layout, always
        /// with the shared style; isinsamexls and the per-row column settings are not consulted.
        /// </summary>
        public void createlinesegment(string savefilename)  //生成线KML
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
            this.pointnamearray.Clear();
            this.pointdescriptionarray.Clear();
            this.pointpicturearray.Clear();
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
            string description = "";
            if (!this.isreg)
            {
                description += advertisement;
            }

            // The two layouts are exclusive here: when the pairwise flag is false, the same-row
            // layout runs even if isSameRow is false.
            if (isSameColumn)
            {

                // As in the other builders, the last pair read is rows RowCount-3 and RowCount-2.
                for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount-2; i++)
                {
                    if (this.dataGridView1[this.LongitudeColumn, i].Value !=null && this.dataGridView1[this.LongitudeColumn, i+1].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i+1].Value.ToString().Trim() != "")
                    {
                        this.kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + this.dataGridView1[this.LongitudeColumn, i + 1].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i + 1].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        this.linecolcet += kmldata;
                    }
                }
            }
            else
            {
                // Same-row layout: row i supplies both ends from the start and end column pairs.
                for (int i = this.LonLatStartRow - 1; i < this.dataGridView1.RowCount; i++)
                {
                    if (this.dataGridView1[this.LongitudeColumn, i].Value != null && this.dataGridView1[this.LongitudeColumn, i].Value.ToString().Trim() != "" && this.dataGridView1[this.LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        this.kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + this.dataGridView1[this.LongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + " " + this.dataGridView1[this.endLongitudeColumn, i].Value.ToString() + "," + this.dataGridView1[this.endLatitudeColumn, i].Value.ToString() + "," + this.LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        this.linecolcet += kmldata;
                    }
                }
            }
            // Written unconditionally, because both layouts here reference #lineshare.
            this.linestyletxt = this.cr.creatlinearraystyle("lineshare", this.ToHexColor(this.NormalLineColorButton8.BackColor).ToString(), this.NormalLineScalnumericUpDown6.Value.ToString(), this.ToHexColor(this.HighLightLineColorbutton9.BackColor), this.HighlighLineScalnumericUpDown8.Value.ToString());
            // Case-sensitive check: route gets .kml appended and route.KML becomes route.KML.kml.
            if (Path.GetExtension(savefilename) != ".kml")
            {
                savefilename += ".kml";
            }
            // Unlike createlinesegmentnew, the name comes from the path after the extension is
            // added, so route gives route.kml with the name route.
            File.WriteAllText(savefilename, kmlstartconname + Path.GetFileNameWithoutExtension(savefilename) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");
        }

        /// <summary>
        /// Checked name-column positions, stored as strings and cleared at the start of each
        /// builder.
        /// </summary>
        public ArrayList pointnamearray;
        /// <summary>
        /// Checked description-column positions; the one-cell layout reads them to build each row's
        /// description.
        /// </summary>
        public ArrayList pointdescriptionarray;
        /// <summary>
        /// Checked image-column positions, refilled on each run.
        /// </summary>
        public ArrayList pointpicturearray;
        /// <summary>
        /// Builds line style text from an id, normal colour and width, and highlight colour and
        /// width, in that argument order.
        /// </summary>
        private 读取EXCEL.creatsimplepointarray cr;
        /// <summary>
        /// Every builder sets this to true before building.
        /// </summary>
        private bool sameicon;
        /// <summary>
        /// Selects the layout that joins each row to the next one.
        /// </summary>
        private bool isSameColumn;
    }
}
