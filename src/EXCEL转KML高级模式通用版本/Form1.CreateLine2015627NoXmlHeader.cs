/*
 * Converts the rows of the form's data grid into KML line placemarks and writes them to a .kml
 * file, and separately exports the grid to an Excel workbook. The KML method first copies the UI
 * settings into form fields, then runs up to three row-reading modes chosen by the isSameColumn,
 * isinsamexls and isSameRow flags. All three modes append style text to linestyletxt and placemark
 * text to linecolcet. The two strings are then wrapped in a document header and footer and saved.
 * The Excel method drives Excel through COM interop. It writes one header row and then one
 * worksheet row per grid row, and saves a copy under the given name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ServiceModel;
using ImageGlass;
using System.Management;
using System.Timers;
using xmleditor;
using 百度地图类;
using 读取EXCEL;
using 性能测试合并程序;
using 云服务器测试程序;
using GMap.NET;
using GMap.NET.MapProviders;
using ACCESS连接类;
using 迈测无线软件.PictureSprite;
using 迈测无线LTE高级版.Exif;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;
using TESTMAN800.bts800;
using TestForNPOI;
using DXJ.Teresa.GIS;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the whole KML output in shared form fields rather than locals, so kmldata,
        /// linecolcet and linestyletxt keep this run's text after it returns. The return value is
        /// linestyletxt followed by linecolcet, which is the file body without the document header,
        /// name and closing tag. The modes are not exclusive: when several flags are set, each
        /// enabled mode appends its placemarks to the same linecolcet.
        /// </summary>
        public string createline2015627noxmlheader(string savepath)
        {
            // When cantuse is false, only the registration message is shown. No field is cleared
            // and no file is written, so the return statement hands back whatever linestyletxt and
            // linecolcet still hold from an earlier run.
            if (!cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
            }
            else
            {
                // button4 is disabled here and is not re-enabled anywhere in this method.
                this.button4.Enabled = false;
                // Convert.ToInt32 throws on text that is not an integer. The start row is made
                // zero-based here: entering 3 in textBox6 stores 2, and the loops below then start
                // at k = 1.
                this.TablehasLonStart = Convert.ToInt32(this.textBox1.Text);
                this.LonLatStartRow = Convert.ToInt32(this.textBox6.Text) - 1;
                // Each SelectedIndex is used directly as a grid column index further down, so
                // combo item i must correspond to grid column i. An unselected combo gives -1.
                this.LongitudeColumn = this.LongitudeColumncomboBox1.SelectedIndex;
                this.LatitudeColumn = this.LatitudeColumncomboBox1.SelectedIndex;

                this.endLongitudeColumn = this.LongitudeColumncomboBox2.SelectedIndex;
                this.endLatitudeColumn = this.LatitudeColumncomboBox2.SelectedIndex;


                // These indices only matter when the matching combo's text is not "无". In that
                // case the value is read from that grid column for each row instead of from the
                // colour button or number box.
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


                // Resetting the shared accumulators keeps a second export from appending to the
                // previous run's styles and placemarks. These lines must run before any of the
                // mode loops.
                this.pointnamearray.Clear();
                this.pointdescriptionarray.Clear();
                this.pointpicturearray.Clear();
                this.kmldata = "";
                this.linecolcet = "";
                this.linestyletxt = "";
                this.sameicon = true;

                // Stores the position of every checked item as a string; each position is later
                // parsed back and used as a grid column index. Of the three lists, only
                // pointdescriptionarray is read directly in this method.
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

                // Holds the description fragment built for the current row. It is rebuilt from
                // empty for every row that passes the blank-cell check.
                string tessellete = "";

                // Column mode: each pair of consecutive rows k and k+1 becomes one two-point line
                // segment. Every segment refers to the shared style id "lineshare", which is
                // generated after the loops.
                if (this.isSameColumn)
                {
                    // The loop stops at RowCount - 3 so that k + 1 stays inside the grid. For
                    // example, with RowCount 10 and a start of 1, k runs from 1 to 7 and the last
                    // segment joins rows 7 and 8.
                    for (int k = this.LonLatStartRow - 1; k < (this.dataGridView1.RowCount- 2); k++)
                    {
                        // Convert.ToString turns a null cell into an empty string, so a missing
                        // value in either endpoint skips that segment instead of throwing. A blank
                        // row therefore breaks the chain: the segments on both sides of it are
                        // skipped.
                        if ((Convert.ToString(this.dataGridView1[this.LongitudeColumn, k].Value).Trim() != "") && (Convert.ToString(this.dataGridView1[this.LatitudeColumn, k].Value).Trim() != "") && (Convert.ToString(this.dataGridView1[this.LongitudeColumn, k + 1].Value).Trim() != "") && (Convert.ToString(this.dataGridView1[this.LatitudeColumn, k + 1].Value).Trim() != ""))
                        { 
                            tessellete = "";
                            for (int p = 0; p < this.pointdescriptionarray.Count; p++)
                            {
                                // Each checked column adds "<hr>Header:Value</hr>".
                                // SecurityElement.Escape replaces &, <, >, quotes and apostrophes,
                                // so cell text cannot break the surrounding markup. A header
                                // "Owner" with the value "A&B" gives "<hr>Owner:A&amp;B</hr>".
                                tessellete = tessellete + "<hr>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[p])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[p]), k].Value.ToString()) + "</hr>";
                            }
                    
                            // The conversion is chosen in this order: DMS first, then PTK, then
                            // RTK, else the raw cell text. Whatever the choice, the coordinates
                            // come out as "lon,lat,h lon,lat,h", with h taken from
                            // LineHightNumbericUpdown for both endpoints.
                            if (this.checkBox5DMS.Checked)
                            {
                                // The placemark name joins the names of both rows with "到", for
                                // example "P1到P2". The altitude mode text is taken from
                                // LineModecomboBox1 and is the same for every segment.
                                this.kmldata = conplacemarkname + this.creatpointname(k) + "到" + this.creatpointname(k + 1) + condescriptiontxt + tessellete + desctiptionconid + "lineshare" + conattiduemode + this.LineModecomboBox1.Text + linemodend + this.dmf2d(this.dataGridView1[this.LongitudeColumn, k].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, k].Value.ToString()) + "," + this.LineHightNumbericUpdown.Value + " " + this.dmf2d(this.dataGridView1[this.LongitudeColumn, k + 1].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, k + 1].Value.ToString()) + "," + this.LineHightNumbericUpdown.Value + lineplaceend;
                            }
                            else if (this.PTKcheckBox5.Checked)
                            {
                                this.kmldata = conplacemarkname + this.creatpointname(k) + "到" + this.creatpointname(k + 1) + condescriptiontxt + tessellete + desctiptionconid + "lineshare" + conattiduemode + this.LineModecomboBox1.Text + linemodend + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, k].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, k].Value.ToString()) + "," + this.LineHightNumbericUpdown.Value + " " + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, k + 1].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, k + 1].Value.ToString()) + "," + this.LineHightNumbericUpdown.Value + lineplaceend;
                            }
                            else if (this.RTKcheckBox5.Checked)
                            {
                                this.kmldata = conplacemarkname + this.creatpointname(k) + "到" + this.creatpointname(k + 1) + condescriptiontxt + tessellete + desctiptionconid + "lineshare" + conattiduemode + this.LineModecomboBox1.Text + linemodend + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, k].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, k].Value.ToString()) + "," + this.LineHightNumbericUpdown.Value + " " + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, k + 1].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, k + 1].Value.ToString()) + "," + this.LineHightNumbericUpdown.Value + lineplaceend;
                            }
                            else
                            {
                                this.kmldata = conplacemarkname + this.creatpointname(k) + "到" + this.creatpointname(k + 1) + condescriptiontxt + tessellete + desctiptionconid + "lineshare" + conattiduemode + this.LineModecomboBox1.Text + linemodend + this.dataGridView1[this.LongitudeColumn, k].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, k].Value.ToString() + "," + this.LineHightNumbericUpdown.Value + " " + this.dataGridView1[this.LongitudeColumn, k + 1].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, k + 1].Value.ToString() + "," + this.LineHightNumbericUpdown.Value + lineplaceend;
                            }
                            
                            // Each finished placemark is appended, so the segments appear in the
                            // file in row order.
                            this.linecolcet = this.linecolcet + this.kmldata;
                         
                        }
                    }
                }
             

                // Single-column mode: each row's LonLatColumn cell already holds a complete
                // coordinate string, and each such row becomes one line placemark.
                if (this.isinsamexls)
                {

                    // Unlike column mode, this loop runs to the last row. Each row stands alone,
                    // so no k + 1 lookup is needed.
                    for (int k = this.LonLatStartRow - 1; k <this.dataGridView1.RowCount; k++)
                    {
                        if ((this.dataGridView1[this.LonLatColumn, k].Value != null) && (this.dataGridView1[this.LonLatColumn, k].Value.ToString().Trim() != ""))
                        {
                            tessellete = "";
                            for (int p = 0; p < this.pointdescriptionarray.Count; p++)
                            {
                                tessellete = tessellete + "<hr>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[p])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[p]), k].Value.ToString()) + "</hr>";
                            }
                            // "无" means no column was chosen, so the value comes from the form
                            // control. Otherwise it is read from the selected grid column for this
                            // row, which lets every line carry its own colour or width. The same
                            // pattern repeats for the other style values below.
                            if (this.NormalLineColorcomboBox13.Text == "无")
                            {
                                this.NormalLineColord = this.ToHexColor(this.NormalLineColorButton8.BackColor).ToString();
                            }
                            else
                            {
                                this.NormalLineColord = this.dataGridView1[this.NormalLineColor, k].Value.ToString();
                            }

                            if (this.NormalLineScalecomboBox12.Text == "无")
                            {
                                this.NormalLineScaled = this.NormalLineScalnumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                this.NormalLineScaled = this.dataGridView1[this.NormalLineScale, k].Value.ToString();
                            }

                            if (this.HighlightLineColorcomboBox15.Text == "无")
                            {
                                this.HighlightLineColord = this.ToHexColor(this.HighLightLineColorbutton9.BackColor).ToString();
                            }
                            else
                            {
                                this.HighlightLineColord = this.dataGridView1[this.HighlightLineColor, k].Value.ToString();
                            }


                            if (this.HightlightLineScalecomboBox14.Text == "无")
                            {
                                this.HighlightLineScaled = this.HighlighLineScalnumericUpDown8.Value.ToString();
                            }
                            else
                            {
                                this.HighlightLineScaled = this.dataGridView1[this.HighlightLineScale, k].Value.ToString();
                            }


                            // LineHightd is not placed into the coordinates directly; the Replace
                            // step after the placemark is built inserts it.
                            if (this.comboBoxLineHight.Text == "无")
                            {
                                this.LineHightd = this.LineHightNumbericUpdown.Value.ToString();
                            }
                            else
                            {
                                this.LineHightd = this.dataGridView1[this.LineHight, k].Value.ToString();
                            }



                            // The altitude mode comes from LineModecomboBox1 when no column is
                            // chosen, otherwise from the row's cell.
                            if (this.comboBox1LineMode.Text == "无")
                            {
                                this.LineHightModed = this.LineModecomboBox1.Text;
                            }
                            else
                            {
                                this.LineHightModed = this.dataGridView1[this.LineHightMode, k].Value.ToString();
                            }


                            // Unchecked: a style is generated for every row with the id
                            // "linestyle" plus the row index, so row 5 gets "linestyle5". Checked:
                            // the style id and the style XML are both read from grid columns.
                            if (this.checkBoxXmlStyle.Checked == false)
                            {
                                this.linestyleurl = "linestyle" + k.ToString();
                                this.linestyletxt = this.linestyletxt + this.cr.creatlinearraystyle("linestyle" + k.ToString(), this.NormalLineColord, this.NormalLineScaled, this.HighlightLineColord, this.HighlightLineScaled);
                            }
                            else
                            {
                                // The style text from the three columns is appended only if
                                // linestyletxt does not already contain it. Rows that share the
                                // same style text therefore add it once. The check is a plain
                                // substring test on the accumulated text.
                                this.linestyleurl = this.dataGridView1[this.comboBoxPairStyletag.SelectedIndex, k].Value.ToString();
                                if (!(this.linestyletxt.Contains(this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, k].Value.ToString())))
                                {

                                    this.linestyletxt = this.linestyletxt + this.dataGridView1[this.comboBoxPairStyle.SelectedIndex, k].Value.ToString(); 
                                }
                                if (!(this.linestyletxt.Contains(this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, k].Value.ToString())))
                                {
                                    this.linestyletxt = this.linestyletxt + this.dataGridView1[this.comboBoxNormalStyrl.SelectedIndex, k].Value.ToString(); 
                                }
                                if (!(this.linestyletxt.Contains(this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, k].Value.ToString())))
                                {
                                    this.linestyletxt = this.linestyletxt + this.dataGridView1[this.comboBoxHightligtStyle.SelectedIndex, k].Value.ToString(); 
                                }

                            }

                            // The order here differs from the other modes. With DMS unchecked the
                            // raw cell is used whatever PTK or RTK say. With DMS checked, PTK is
                            // tried first, then RTK, then dmf2d.
                            if (this.checkBox5DMS.Checked == false)
                            {

                                this.kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + tessellete + desctiptionconid + this.linestyleurl + conattiduemode + this.LineHightModed + linemodend + this.dataGridView1[this.LonLatColumn, k].Value.ToString() + lineplaceend;
                            }
                            else
                            {
                                if (this.PTKcheckBox5.Checked)
                                {
                                    this.kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + tessellete + desctiptionconid + this.linestyleurl + conattiduemode + this.LineHightModed + linemodend + this.PTKdmf2d(this.dataGridView1[this.LonLatColumn, k].Value.ToString()) + lineplaceend;

                                }
                                else if (this.RTKcheckBox5.Checked)
                                {
                                    this.kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + tessellete + desctiptionconid + this.linestyleurl + conattiduemode + this.LineHightModed + linemodend + this.RTKdmf2d(this.dataGridView1[this.LonLatColumn, k].Value.ToString()) + lineplaceend;

                                }
                                else
                                {
                                    this.kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + tessellete + desctiptionconid + this.linestyleurl + conattiduemode + this.LineHightModed + linemodend + this.dmf2d(this.dataGridView1[this.LonLatColumn, k].Value.ToString()) + lineplaceend;

                                }
                            }
                                 
                            // Every ",0" in the whole placemark string is replaced, not only the
                            // altitudes. A cell "116.1,39.9,0" with LineHightd "30" becomes
                            // "116.1,39.9,30".
                            this.kmldata = this.kmldata.Replace(",0" , "," + this.LineHightd);
                            this.linecolcet = this.linecolcet + this.kmldata;

                        }
                    }


                }
                // Row mode: each row holds both endpoints, and each such row becomes one segment
                // from (LongitudeColumn, LatitudeColumn) to (endLongitudeColumn,
                // endLatitudeColumn).
                if (this.isSameRow)
                {
                    for (int k = this.LonLatStartRow - 1; k < this.dataGridView1.RowCount ; k++)
                    {
                        // Only the start longitude is tested for null, and only the start pair is
                        // tested for blank text. The end columns are read without any check.
                        if ((this.dataGridView1[this.LongitudeColumn, k].Value != null) && (this.dataGridView1[this.LongitudeColumn, k].Value.ToString().Trim() != "") && (this.dataGridView1[this.LatitudeColumn, k].Value.ToString().Trim() != ""))
                        {
                            tessellete = "";
                            for (int p = 0; p < this.pointdescriptionarray.Count; p++)
                            {
                                tessellete = tessellete + "<hr>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(this.pointdescriptionarray[p])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(this.pointdescriptionarray[p]), k].Value.ToString()) + "</hr>";
                            }
                            if (this.NormalLineColorcomboBox13.Text == "无")
                            {
                                this.NormalLineColord = this.ToHexColor(this.NormalLineColorButton8.BackColor).ToString();
                            }
                            else
                            {
                                this.NormalLineColord = this.dataGridView1[this.NormalLineColor, k].Value.ToString();
                            }

                            if (this.NormalLineScalecomboBox12.Text == "无")
                            {
                                this.NormalLineScaled = this.NormalLineScalnumericUpDown6.Value.ToString();
                            }
                            else
                            {
                                this.NormalLineScaled = this.dataGridView1[this.NormalLineScale, k].Value.ToString();
                            }

                            if (this.HighlightLineColorcomboBox15.Text == "无")
                            {
                                this.HighlightLineColord = this.ToHexColor(this.HighLightLineColorbutton9.BackColor).ToString();
                            }
                            else
                            {
                                this.HighlightLineColord = this.dataGridView1[this.HighlightLineColor, k].Value.ToString();
                            }


                            if (this.HightlightLineScalecomboBox14.Text == "无")
                            {
                                this.HighlightLineScaled = this.HighlighLineScalnumericUpDown8.Value.ToString();
                            }
                            else
                            {
                                this.HighlightLineScaled = this.dataGridView1[this.HighlightLineScale, k].Value.ToString();
                            }


                            if (this.comboBoxLineHight.Text == "无")
                            {
                                this.LineHightd = this.LineHightNumbericUpdown.Value.ToString();
                            }
                            else
                            {
                                this.LineHightd = this.dataGridView1[this.LineHight, k].Value.ToString();
                            }

                            if (this.comboBox1LineMode.Text == "无")
                            {
                                this.LineHightModed = this.LineModecomboBox1.Text;
                            }
                            else
                            {
                                this.LineHightModed = this.dataGridView1[this.LineHightMode, k].Value.ToString();
                            }
                            // In this mode a per-row style is always generated, and
                            // checkBoxXmlStyle is ignored. The styleUrl below is written out
                            // inline as "#linestyle" plus k, so it has to match the id built here.
                            this.linestyletxt = this.linestyletxt + this.cr.creatlinearraystyle("linestyle" + k.ToString(), this.NormalLineColord, this.NormalLineScaled, this.HighlightLineColord, this.HighlightLineScaled);

                            // Conversion order: raw text when DMS is unchecked, otherwise RTK,
                            // then PTK, then dmf2d. Both endpoints use LineHightd as their
                            // altitude.
                            if (this.checkBox5DMS.Checked == false)
                            {
                                this.kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + tessellete + "</description>" + "<styleUrl>#linestyle" + k.ToString() + conattiduemode + this.LineHightModed + linemodend + this.dataGridView1[this.LongitudeColumn, k].Value.ToString() + "," + this.dataGridView1[this.LatitudeColumn, k].Value.ToString()  + "," + this.LineHightd + " " + this.dataGridView1[this.endLongitudeColumn, k].Value.ToString() + "," + this.dataGridView1[this.endLatitudeColumn, k].Value.ToString() + "," + this.LineHightd + lineplaceend;
                            }
                            else if (this.RTKcheckBox5.Checked)
                            {
                                this.kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + tessellete + "</description>" + "<styleUrl>#linestyle" + k.ToString() + conattiduemode + this.LineHightModed + linemodend + this.RTKdmf2d(this.dataGridView1[this.LongitudeColumn, k].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.LatitudeColumn, k].Value.ToString()) + "," + this.LineHightd + " " + this.RTKdmf2d(this.dataGridView1[this.endLongitudeColumn, k].Value.ToString()) + "," + this.RTKdmf2d(this.dataGridView1[this.endLatitudeColumn, k].Value.ToString()) + "," + this.LineHightd + lineplaceend;
                            }
                            else if (this.PTKcheckBox5.Checked)
                            {
                                this.kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + tessellete + "</description>" + "<styleUrl>#linestyle" + k.ToString() + conattiduemode + this.LineHightModed + linemodend + this.PTKdmf2d(this.dataGridView1[this.LongitudeColumn, k].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.LatitudeColumn, k].Value.ToString()) + "," + this.LineHightd + " " + this.PTKdmf2d(this.dataGridView1[this.endLongitudeColumn, k].Value.ToString()) + "," + this.PTKdmf2d(this.dataGridView1[this.endLatitudeColumn, k].Value.ToString()) + "," + this.LineHightd + lineplaceend;
                            }

                            else
                            {
                                this.kmldata = conplacemarkname + this.creatpointname(k) + condescriptiontxt + tessellete + "</description>" + "<styleUrl>#linestyle" + k.ToString() + conattiduemode + this.LineHightModed + linemodend + this.dmf2d(this.dataGridView1[this.LongitudeColumn, k].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.LatitudeColumn, k].Value.ToString()) + "," + this.LineHightd + " " + this.dmf2d(this.dataGridView1[this.endLongitudeColumn, k].Value.ToString()) + "," + this.dmf2d(this.dataGridView1[this.endLatitudeColumn, k].Value.ToString()) + "," + this.LineHightd + lineplaceend;
                            }
                            tessellete = "";

                            this.linecolcet = this.linecolcet + this.kmldata;

                        }
                    }
                }

                // Column mode's single shared style is built only from control values, never from
                // grid columns. This is an assignment rather than an append, so it replaces any
                // style text that the other modes produced earlier in the same run.
                if (this.isSameColumn)
                {

                    this.linestyletxt = this.cr.creatlinearraystyle("lineshare", this.ToHexColor(this.NormalLineColorButton8.BackColor).ToString(), this.NormalLineScalnumericUpDown6.Value.ToString(), (this.ToHexColor(this.HighLightLineColorbutton9.BackColor)).ToString(), (this.HighlighLineScalnumericUpDown8.Value).ToString());
                }

                // The comparison is case-sensitive: "route" becomes "route.kml", and "route.KML"
                // becomes "route.KML.kml".
                if (Path.GetExtension(savepath) != ".kml")
                {
                    savepath = savepath + ".kml";
                }

                // The document name is taken from saveFileDialog1.FileName, not from savepath, so
                // it can differ from the file actually written. All styles come before all
                // placemarks, and the file is closed with "</Document>".
                File.WriteAllText(savepath, kmlstartconnameNoXmlHeader + Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>" + this.linestyletxt + this.linecolcet + "</Document>");

            }
            return (this.linestyletxt + this.linecolcet);
        }

        /// <summary>
        /// Copies every grid cell into a new Excel workbook and saves it as an .xls copy. Row 1
        /// holds the column headers and grid row i goes to worksheet row i + 2.
        /// </summary>
        private void ExportExcel(string saveFileName, DataGridView myDGV)
        {
            // EndsWith is case-sensitive here, so "data.XLS" becomes "data.XLS.xls".
            if (!saveFileName.EndsWith(".xls"))
            {
                saveFileName = saveFileName + ".xls";
            }
            Microsoft.Office.Interop.Excel.Application application = new Microsoft.Office.Interop.Excel.ApplicationClass();
            if (application == null)
            {
                System.Windows.Forms.MessageBox.Show("无法创建Excel对象，可能您的机子未安装Excel");
            }
            else
            {
                Microsoft.Office.Interop.Excel.Workbooks workbooks = application.Workbooks;
                // The xlWBATWorksheet template creates a workbook with a single worksheet. Excel
                // collections are 1-based, so Worksheets[1] is that sheet.
                Microsoft.Office.Interop.Excel.Workbook workbook = workbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];
                for (int i = 0; i < myDGV.ColumnCount; i++)
                {
                    // Worksheet cells are 1-based, so grid column i goes to Excel column i + 1.
                    worksheet.Cells[1, i + 1] = myDGV.Columns[i].HeaderText;
                }
                for (int i = 0; i < myDGV.Rows.Count; i++)
                {
                    for (int j = 0; j < myDGV.ColumnCount; j++)
                    {
                        // Cells whose Value is null are left empty in the worksheet.
                        if (myDGV[j, i].Value != null)
                        {
                            // In Excel a leading apostrophe stores the entry as text. String cells
                            // such as "00123" therefore keep their leading zeros instead of being
                            // turned into numbers.
                            if (myDGV[j, i].ValueType == typeof(string))
                            {
                                worksheet.Cells[i + 2, j + 1] = "'" + myDGV[j, i].Value.ToString();
                            }
                            else
                            {
                                worksheet.Cells[i + 2, j + 1] = myDGV[j, i].Value.ToString();
                            }
                        }
                    }
                    // Pumps the message queue once per row, so the form keeps repainting while a
                    // large grid is exported.
                    System.Windows.Forms.Application.DoEvents();
                }
                if (saveFileName != "")
                {
                    try
                    {
                        // Marking the workbook as saved stops Quit from prompting about unsaved
                        // changes. SaveCopyAs writes the file without renaming the open workbook.
                        workbook.Saved = true;
                        workbook.SaveCopyAs(saveFileName);
                    }
                    catch (Exception ex)
                    {
                        // A failed save, for example when the target file is open, is reported in
                        // a message box. Execution then continues to Quit.
                        System.Windows.Forms.MessageBox.Show("导出文件时出错,文件可能正被打开！\n" + ex.Message);
                    }
                }
                // The interop objects above are not released one by one. Quit is followed by a
                // forced garbage collection.
                application.Quit();
                GC.Collect();
                // This message comes after the try block, so it also appears when the save failed.
                // It names saveFileDialog1.FileName with ".xls" added, not saveFileName.
                System.Windows.Forms.MessageBox.Show("文件： " + this.saveFileDialog1.FileName + ".xls 保存成功", "信息提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

    }
}
