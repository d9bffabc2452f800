/*
 * Loads a spreadsheet into dataGridView1, lists its column headers in the form's column pickers,
 * and builds KML text from the rows: point placemarks, or line placemarks from coordinate pairs or
 * coordinate strings. Every picker lists the grid headers in column order, so a SelectedIndex or a
 * checked item index is used directly as a grid column index. The export methods first copy these
 * choices into shared form fields and lists, which creatpointname and the other helpers read. They
 * then concatenate style and placemark fragments into string fields and wrap them in the document
 * header and footer on save. The exports rely on openxlsbuttonclic having filled the pickers;
 * until then their SelectedIndex is -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Net.Mail;
using SClass;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System.Data.OleDb;
using Microsoft.Office.Interop.Excel;
using System.Drawing.Drawing2D;
using EXCEL转KML高级模式通用版本高尔夫.Properties;
using System.Management;
using GMap.NET.Projections;
using SQLiteHelperTestApp;
using System.Xml.Linq;
using System.Xml.XPath;
using ICSharpCode.SharpZipLib.Zip;
namespace EXCEL转KML高级模式通用版本高尔夫
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Loads the named workbook, appends an extra column titled 无 to the bound DataTable, and
        /// refills every column picker from the grid headers.
        /// </summary>
        public void openxlsbuttonclic(string xlsname)
        {

            listBox1.Items.Clear();
            openFileDialog1.Filter = "EXCEL文件|*.xls";

            // The cast on the following line expects the grid's DataSource to be a
            // System.Data.DataTable after this call and throws if it is not.
            GetDataFromExcelWithAppointSheetName(xlsname);

            ((System.Data.DataTable)dataGridView1.DataSource).Columns.Add("无");



            // Each picker is emptied first so that reloading a workbook does not keep the headers
            // of the previous one.
            NormalIconScalcomboBox6.Items.Clear();
            NormalIconColorcomboBox7.Items.Clear();
            NormalIconHrefcomboBox5.Items.Clear();
            NormalLabelColorcomboBox1.Items.Clear();
            NormalLabelScalcomboBox3.Items.Clear();
            NormalLineColorcomboBox13.Items.Clear();
            NormalLineColorcomboBox13.Items.Clear();
            NormalLineScalecomboBox12.Items.Clear();
            HighlightIconColorcomboBox9.Items.Clear();
            HighlightIconHrefcomboBox4.Items.Clear();
            HighlightIconScalecomboBox8.Items.Clear();
            HighlightLabelColorcomboBox11.Items.Clear();
            HighlightLabelScalecomboBox10.Items.Clear();
            HighlightLineColorcomboBox15.Items.Clear();
            HightlightLineScalecomboBox14.Items.Clear();
            comboBox1PolygonName.Items.Clear();
            comboBox1PolygonDes.Items.Clear();
            comboBox2PolygonOuter.Items.Clear();
            comboBox3PolygonOutColor.Items.Clear();
            comboBox4PolygonAltitude.Items.Clear();
            comboBox5PolyonLineWidth.Items.Clear();
            comboBox6PolorFillColor.Items.Clear();
            LatitudeColumncomboBox1.Items.Clear();
            LongitudeColumncomboBox1.Items.Clear();
            comboBox1LonLatarray.Items.Clear();
            comboBoxLineHight.Items.Clear();
            comboBox1LineMode.Items.Clear();
            LatitudeColumncomboBox2.Items.Clear();
            LongitudeColumncomboBox2.Items.Clear();
            IconNameColumns.Items.Clear();
            IconInnerTextColumns.Items.Clear();
            IconInnerImageColumns.Items.Clear();
            ModelColumnscomboBox1.Items.Clear();
            targetexcelname.Items.Clear();
            comboBox1半径.Items.Clear();
            comboBox2高度.Items.Clear();
            comboBox3方向角.Items.Clear();
            comboBox4半功率角.Items.Clear();
            comboBox5倾角.Items.Clear();

            // Headers are added in column order, so item index a is grid column a in every picker;
            // the export methods depend on this match.
            for (int a = 0; a < dataGridView1.Columns.Count; a++)
            {
                DatagridViewHeadText.Add(dataGridView1.Columns[a].HeaderCell.Value.ToString());

                NormalIconScalcomboBox6.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                NormalIconColorcomboBox7.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                NormalIconHrefcomboBox5.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                NormalLabelColorcomboBox1.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                NormalLabelScalcomboBox3.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                NormalLineColorcomboBox13.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));//加载
                NormalLineScalecomboBox12.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));//加载
                comboBoxLineHight.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));//加载
                comboBox1LineMode.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));//加载
                HighlightIconColorcomboBox9.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                HighlightIconHrefcomboBox4.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                HighlightIconScalecomboBox8.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                HighlightLabelColorcomboBox11.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                HighlightLabelScalecomboBox10.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                HighlightLineColorcomboBox15.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));

                HightlightLineScalecomboBox14.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                LatitudeColumncomboBox1.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                LongitudeColumncomboBox1.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox1LonLatarray.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                LatitudeColumncomboBox2.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                LongitudeColumncomboBox2.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));

                IconNameColumns.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                IconInnerTextColumns.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                IconInnerImageColumns.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                targetexcelname.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                ModelColumnscomboBox1.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));

                comboBox1PolygonName.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox1PolygonDes.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox2PolygonOuter.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox3PolygonOutColor.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox4PolygonAltitude.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox5PolyonLineWidth.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox6PolorFillColor.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));

                comboBox1半径.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox2高度.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox3方向角.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox4半功率角.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));
                comboBox5倾角.Items.Add((dataGridView1.Columns[a].HeaderCell.Value.ToString()));

            }

            // Columns.Count - 1 is the 无 column appended above; with 5 data columns it is index 5,
            // so these pickers start on that added column rather than on real data.
            LatitudeColumncomboBox1.SelectedIndex = dataGridView1.Columns.Count-1;
            LongitudeColumncomboBox1.SelectedIndex = dataGridView1.Columns.Count-1;
            NormalIconColorcomboBox7.SelectedIndex = dataGridView1.Columns.Count - 1;
            NormalIconHrefcomboBox5.SelectedIndex = dataGridView1.Columns.Count - 1;
            NormalIconScalcomboBox6.SelectedIndex = dataGridView1.Columns.Count - 1;
            NormalLabelColorcomboBox1.SelectedIndex = dataGridView1.Columns.Count - 1;
            NormalLabelScalcomboBox3.SelectedIndex = dataGridView1.Columns.Count - 1;

            HighlightIconColorcomboBox9.SelectedIndex = dataGridView1.Columns.Count - 1;
            HighlightIconHrefcomboBox4.SelectedIndex = dataGridView1.Columns.Count - 1;
            HighlightIconScalecomboBox8.SelectedIndex = dataGridView1.Columns.Count - 1;
            HighlightLabelColorcomboBox11.SelectedIndex = dataGridView1.Columns.Count - 1;
            HighlightLabelScalecomboBox10.SelectedIndex = dataGridView1.Columns.Count - 1;

            //普通模式下左侧列表进行线段设置
            NormalLineColorcomboBox13.SelectedIndex = dataGridView1.Columns.Count - 1;
            NormalLineScalecomboBox12.SelectedIndex = dataGridView1.Columns.Count - 1;
            HighlightLineColorcomboBox15.SelectedIndex = dataGridView1.Columns.Count - 1;
            HightlightLineScalecomboBox14.SelectedIndex = dataGridView1.Columns.Count - 1;
            ModelColumnscomboBox1.SelectedIndex = dataGridView1.Columns.Count - 1;

            isXlsFileOpen = true;
        }

        /// <summary>
        /// Loads a workbook and appends the 无 column like openxlsbuttonclic, but leaves the pickers
        /// untouched, so their indices only match when the new sheet has the same column layout.
        /// </summary>
        public void openxls(string filepath)
        {
           
                GetDataFromExcelWithAppointSheetName(filepath);
                ((System.Data.DataTable)dataGridView1.DataSource).Columns.Add("无");
        }
        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            // Reloads from the stored filename, passing the double-clicked list position as the
            // second argument; SelectedIndex is -1 when nothing is selected.
            GetDataFromExcelWithAppointSheetName(filename, listBox1.SelectedIndex);
        }
        /// <summary>
        /// Builds a placemark name by joining, without a separator, the cell text of every column
        /// in pointnamearray for row hang, in ascending column order. With columns 0 and 2 holding
        /// "A" and "12" the result is "A12"; with no column checked it is empty.
        /// </summary>
        public String creatpointname(int hang)
        {
            String test = "";
            for (int i = 0; i < pointnamearray.Count; i++)
            {

                // pointnamearray stores column indices as strings, so each one is converted back
                // before indexing the grid as [column, row].
                test = test+dataGridView1[Convert.ToInt32(pointnamearray[i]), hang].Value.ToString();

            }
            return test;
        }

        /// <summary>
        /// Puts split before every part and then drops the first character, which removes the
        /// leading separator when split is one character: "-" with parts "A" and "12" builds
        /// "-A-12" and returns "A-12". With no checked column the string is empty and Remove(0, 1)
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public String creatpointname(int hang,string split)
        {
            String test = "";
            for (int i = 0; i < pointnamearray.Count; i++)
            {

                test = test + split+ dataGridView1[Convert.ToInt32(pointnamearray[i]), hang].Value.ToString();

            }
            return  test.Remove(0, 1);
        }

        /// <summary>
        /// Builds one &lt;hr&gt;…&lt;/hr&gt; entry per checked description column. The label part
        /// is the cell at column i, the loop position, in row TablehasLonStart - 1. The value part
        /// is the checked column's cell in row hang.
        /// </summary>
        public String creatdescriptiontxt(int hang)
        {
            String test = "";
            for (int i = 0; i < pointdescriptionarray.Count; i++)
            {

                test = test + "<hr>" + dataGridView1[i, TablehasLonStart-1] + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), hang].Value.ToString()+"</hr>";

            }
            return test;
        }

        /// <summary>
        /// Concatenates, for each checked picture column, the row's cell text wrapped between the
        /// imghead and imgend fragments.
        /// </summary>
        public String creatpointinnerpicture(int hang)
        {
            String test = "";
            for (int i = 0; i < pointpicturearray.Count; i++)
            {

                test = test + imghead + dataGridView1[Convert.ToInt32(pointpicturearray[i]), hang].Value.ToString()+imgend;

            }
            return test;
        }

        /// <summary>
        /// Builds a KML StyleMap for id whose normal pair points to #id正常 and whose highlight pair
        /// points to #id高亮. button3_Click creates both styles with the same prefix, so the three
        /// ids must stay in step.
        /// </summary>
        public string creatzdyiconfrom(string id)
        {
            String iconzdyfron="";
            iconzdyfron = iconhead + id + iconnormalhead + id + "正常</styleUrl></Pair><Pair><key>highlight</key><styleUrl>#" + id + "高亮</styleUrl></Pair></StyleMap>";
             return iconzdyfron;
        
        }
        /// <summary>
        /// Builds one Style element by splicing the arguments between fixed fragments in this
        /// order: icon colour, icon scale, icon href, label colour, label scale. The values are
        /// inserted exactly as given, without escaping.
        /// </summary>
        public string creatzdyplacemarkstyle(string id,string iconcolor,string iconsize,string iconsrc,string icontxtcolor,string iconnamesize)
        {
            String placemarkzdyfron = "";
            placemarkzdyfron = "<Style id=\"" + id + concolor + iconcolor + "</color><scale>" + iconsize + coniconhref + iconsrc+connamecolor+icontxtcolor + "</color><scale>"+iconnamesize+conplacemarkend;
            return placemarkzdyfron;
        }

        /// <summary>
        /// Builds a Style with the given id whose only variable content is url, placed between the
        /// yszj and ysw fragments.
        /// </summary>
        public string creaticonstyle(string id,string url)
        {
            String icons = "";
            icons = "<Style id=\""+id+yszj+url+ysw;
            return icons;
        }

        /// <summary>
        /// Builds a single line Style with id, colour and width spliced between the lineconcolor,
        /// lineconwidth and linestyleend fragments.
        /// </summary>
        public string creatzdylinestyle(string id,string linecolor,string linewidth)
        {
            String LinesString = "";
            LinesString = LinesString + "<Style id=\"" + id + lineconcolor + linecolor + lineconwidth + linewidth + linestyleend;
            return LinesString;
        }

        /// <summary>
        /// Exports the grid rows as point placemarks. Each valid row appends one placemark to
        /// kmldata and, unless icons are shared, its own styles to IconSyle. On save the styles are
        /// written before the placemarks inside one Document.
        /// </summary>
        public void button3_Click(object sender, EventArgs e)
        {
            // The button is re-enabled at the end of the method, also when the save dialog is
            // cancelled.
            button3.Enabled = false;

            // Convert.ToInt32 throws FormatException unless these text boxes hold integers. The
            // row loop subtracts one more from LonLatStartRow: textBox6 = 3 gives LonLatStartRow 2
            // and a first grid row index of 1.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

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


            // These lists and string fields are shared with the helpers and the line export, so
            // they are reset before being rebuilt; otherwise a second export would repeat the
            // previous output.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();

            description = "";
           
            yyfg ="";
            kmldata = "";
            IconSyle = "";
            plackname = "";

            int i;
            // Checked item indices are stored as strings in ascending order, which sets the order
            // of name parts and description entries.
            for (i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }

            int m;
            for (m = 0; m < IconInnerTextColumns.Items.Count; m++)
            {
                if (IconInnerTextColumns.GetItemChecked(m))
                {
                    pointdescriptionarray.Add(m.ToString());
                }
            }

            int n;
            for (n = 0; n < IconInnerImageColumns.Items.Count; n++)
            {
                if (IconInnerImageColumns.GetItemChecked(n))
                {
                    pointpicturearray.Add(n.ToString());
                }
            }

            int targetexcelcolumn;
            for (targetexcelcolumn = 0; targetexcelcolumn < targetexcelname.Items.Count; targetexcelcolumn++)
            {
                if (targetexcelname.GetItemChecked(targetexcelcolumn))
                {
                    targetexcellist.Add(targetexcelcolumn.ToString());
                }
            }


            for (i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {


                // No placemark is written for a row whose longitude cell is null or blank, or
                // whose latitude text is blank.
                if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                {

                    plackname = creatpointname(i);

                    // yyfg is the style reference written into the placemark. In highlight mode it
                    // is the StyleMap id name+"号塔", for example 7号塔. Otherwise it is the plain
                    // style name+"号塔正常". With shared icons it is the single style ABC.
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode)
                        {
                            yyfg = plackname + "号塔";
                        }
                        else
                        {
                            yyfg = plackname + "号塔正常";
                        }
                    }
                    else
                    {
                        yyfg = "ABC";
                    }
                    // The placemark text is made of fixed fragments around the name, the
                    // description block, the style reference and the coordinates.
                    kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                    // Each checked description column adds an <hr>header:value</hr> entry, using
                    // the column's header text as the label.
                    for (m = 0; m < pointdescriptionarray.Count; m++)
                    {

                        description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[m])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[m]), i].Value.ToString()+"</hr>";

                    }

                    // The advertisement is appended when the copy is not registered, and also when
                    // it is registered but checkBox1 is unchecked; only a registered copy with
                    // checkBox1 checked omits it.
                    if (!isreg)
                    {
                        description = description + Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if (checkBox1.Checked == false)
                        {
                            description = description + Environment.NewLine + advertisement;
                        }

                    }

                    // The balloon holds the row's picture entries, a <br>, then the description.
                    // Coordinates are written as "lon,lat" with no altitude.
                    kmldata = kmldata + cadathead + creatpointinnerpicture(i) + "<br>" + description  + cadatend+yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString()+ "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                    // description is a form field, so it is cleared after each placemark to keep
                    // entries from carrying into the next row.
                    description = "";

                    // Per-row styles take their colour, scale and href values from this row's
                    // cells in the chosen columns. Highlight mode writes a StyleMap plus a 正常 and
                    // a 高亮 style, matching creatzdyiconfrom. Otherwise only the 正常 style that yyfg
                    // points to is written.
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode)
                        {
                            IconSyle = IconSyle + creatzdyiconfrom(plackname + "号塔") + creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString()) + creatzdyplacemarkstyle(plackname + "号塔高亮", dataGridView1[HighlightIconColor, i].Value.ToString(), dataGridView1[HighlightIconScale, i].Value.ToString(), dataGridView1[HighlightIconHref, i].Value.ToString(), dataGridView1[HighlightLabelColor, i].Value.ToString(), dataGridView1[HighlightLabelScale, i].Value.ToString());

                        }
                        else
                        {
                            IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString());
                        }
                    }


                }

                // With shared icons, IconSyle is overwritten, not appended, with one style named
                // ABC. It is built from the form's colour buttons, scale spinners and the icon
                // images' Tag text. Because this sits inside the row loop it is rebuilt on every
                // row with the same result, and it stays empty if the loop runs no rows.
                if (IsShareIconMode)
                {
                    if (isHightlightMode)
                    {
                        IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                    }
                    else
                    {
                        IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                    }
                }

            }

            // The document name is the chosen file name without its extension. Cancelling the
            // dialog writes no file.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                kmldata = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";

                String savenamechuli = saveFileDialog1.FileName;
                // The extension check is case-sensitive: a.kml stays as is, a.txt becomes
                // a.txt.kml, and a.KML becomes a.KML.kml.
                if (Path.GetExtension(savenamechuli) != ".kml")
                {
                    savenamechuli = savenamechuli + ".kml";
                }
                // File.WriteAllText replaces any existing file at that path.
                System.IO.File.WriteAllText(savenamechuli, kmldata); 
            }

            button3.Enabled = true;

        }


        /// <summary>
        /// Exports line placemarks in up to three layouts, chosen by independent flags, and writes
        /// all of them into one file. isSameColumn joins each row to the next row, isinsamexls
        /// takes a whole coordinate string from one column per row, and isSameRow joins the start
        /// and end coordinate columns of the same row. The output path comes from saveFileDialog1.
        /// </summary>
        public void createlinesegmentnew(string savefilename)
        {
            button4.Enabled = false;

            // The start-row arithmetic here is the same as in button3_Click.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

            // The end point of each isSameRow segment comes from the second pair of longitude and
            // latitude pickers.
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
            // These are column indices. In the isinsamexls layout, each row's cell in the
            // LineHightMode column becomes the altitudeMode text, and its cell in LonLatColumn
            // holds the whole coordinate string.
            LineHight = comboBoxLineHight.SelectedIndex;
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;

            LineHightMode = comboBox1LineMode.SelectedIndex;


            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();

               kmldata = "";
            linecolcet = "";
            linestyletxt = "";

            sameicon = true;

            int i;
            for (i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }

            int m;
            for (m = 0; m < IconInnerTextColumns.Items.Count; m++)
            {
                if (IconInnerTextColumns.GetItemChecked(m))
                {
                    pointdescriptionarray.Add(m.ToString());
                }
            }

            int n;
            for (n = 0; n < IconInnerImageColumns.Items.Count; n++)
            {
                if (IconInnerImageColumns.GetItemChecked(n))
                {
                    pointpicturearray.Add(n.ToString());
                }
            }
            // contxt starts as the advertisement for unregistered copies and goes into each line's
            // description.
            String contxt = "";
            if (!isreg)
            {
                contxt = contxt + advertisement;
            }


            // Each segment joins row i to row i+1 at the LineHightNumbericUpdown height, with
            // altitudeMode from LineModecomboBox1. Each end is written as lon,lat,height,
            // separated by a space. With RowCount 10 the loop's last pair is rows 7 and 8. The
            // name is both row names joined by 到, for example 1到2.
            if (isSameColumn)
            {

                for (i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {


                    // A segment is written only if row i has a longitude value and row i+1 has
                    // non-blank longitude and latitude text.
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i+1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i+1].Value.ToString().Trim() != "")
                    {

                        // kmldata holds just one placemark here; linecolcet collects them all.
                        kmldata = conplacemarkname +creatpointname(i)+"到"+ creatpointname(i+1) + condescriptiontxt + contxt + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[LongitudeColumn, i+1].Value.ToString() + "," + dataGridView1[LatitudeColumn, i+1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        linecolcet = linecolcet + kmldata;

                    }
                }
            }


            int aa;
            // Each row supplies its own coordinate text and its own style, linestyle+i, built from
            // the row's line colour and width cells, so style ids are unique per grid row index.
            if (isinsamexls)
            {
                for (i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {

                    if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        // Description entries are appended after whatever contxt already holds,
                        // which for the first row is the advertisement text.
                        for (aa = 0; aa < pointdescriptionarray.Count; aa++)
                        {
                            contxt = contxt + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[aa])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[aa]), i].Value.ToString() + "</hr>";
                        }

                        linestyletxt += cr.creatlinearraystyle("linestyle" + i.ToString(), dataGridView1[NormalLineColor, i].Value.ToString(), dataGridView1[NormalLineScale, i].Value.ToString(), dataGridView1[HighlightLineColor, i].Value.ToString(), dataGridView1[HighlightLineScale, i].Value.ToString());
                         kmldata = conplacemarkname+ creatpointname(i)  + condescriptiontxt + contxt +  "</description><styleUrl>#linestyle" +i.ToString()+conattiduemode+ dataGridView1[LineHightMode,i].Value.ToString()+linemodend+dataGridView1[LonLatColumn,i].Value.ToString()+lineplaceend;
                        linecolcet = linecolcet + kmldata;
                    }

                    // contxt is cleared after every row, including skipped ones, so that
                    // descriptions do not carry into the next row; the advertisement text is
                    // cleared with them.
                    contxt = "";


                }
            }

                // Each row becomes one segment from its start columns to its end columns, both at
                // the LineHightNumbericUpdown height and both using #lineshare.
                if (isSameRow)
                {
                    for (i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                    {


                        if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {

                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + contxt + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[endLongitudeColumn, i].Value.ToString() + "," + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                            linecolcet = linecolcet + kmldata;



                        }
                    }
                }

                // The lineshare style is built once from the form's line colour buttons and width
                // spinners, and only when a layout that references #lineshare has run.
                if (isSameColumn || isSameRow)
                {
                    linestyletxt += cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
                }

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    String savenamechuli = saveFileDialog1.FileName;
                    if (Path.GetExtension(savenamechuli) != ".kml")
                    {
                        savenamechuli = savenamechuli + ".kml";
                    }
                    // Styles come before the placemarks, and extension handling matches
                    // button3_Click.
                    System.IO.File.WriteAllText(savenamechuli, kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");



                }

                button4.Enabled = true;

        }
    }
}
