/*
 * Turns the rows of dataGridView1 into KML point placemarks and saves them twice: once inside a
 * .kmz archive and once as a plain .kml file. Column choices are first read from the form's combo
 * boxes and checked lists into fields. Each row with non-blank coordinates then adds a placemark
 * to two parallel strings, kmldata and kmldata2, and adds its style definitions to IconSyle. When
 * a category column is chosen, contiguous rows that share a category value are wrapped in named
 * Folder elements. The kmldata text is zipped together with the paths in pics, and the kmldata2
 * text is left on disk as the .kml.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using Ionic.Zip;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Collections;
namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds both outputs and saves them next to savefilename. A ".kml" suffix is added when
        /// missing, and the archive gets the same base name with ".kmz". If no longitude or
        /// latitude column is chosen, the method shows a message, turns button3 back on and
        /// returns. Most output state (kmldata, kmldata2, IconSyle, description and the four index
        /// lists) is reset at the start, so the method can be run again on the same form.
        /// </summary>
        public void createpoint2015521(string savefilename)
        {
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // textBox6 holds a row number that is reduced by one here and again at each loop
            // start. An entry of 3 makes the loops begin at grid row index 1. An entry below 2
            // gives a negative row index, which the DataGridView indexer rejects with an
            // exception.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // "无" is the combo text for no column chosen. Coordinates are the one required pair,
            // so a missing longitude or latitude ends the run before any output state is reset.
            if (LongitudeColumncomboBox1.Text == "无")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                // On this early-return path button3 is turned back on; the latitude check below
                // does the same before returning.
                button3.Enabled = true;
                return;
            }
            if (LatitudeColumncomboBox1.Text == "无")
            {
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
            // Each SelectedIndex is used directly as a dataGridView1 column index further down, so
            // a combo's item order has to line up with the grid's columns. An index is only read
            // from the grid when the matching combo text is not "无".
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
            // kindtag is the category column used for folder grouping, and it is read only when
            // comboBox1kindtag is not "无".
            kindtag = comboBox1kindtag.SelectedIndex;
            // These clears and empty strings make a second run start from empty output, because
            // kmldata, kmldata2, IconSyle and description are all built by concatenation from here
            // on.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            description = "";
            yyfg = "";
            kmldata = "";
            kmldata2 = "";
            IconSyle = "";
            plackname = "";
            // Each checked position i is stored as the string form of i and turned back into a
            // number with Convert.ToInt32 when used, so item i must stand for grid column i.
            // IconNameColumns feeds pointnamearray, IconInnerTextColumns feeds
            // pointdescriptionarray, IconInnerImageColumns feeds pointpicturearray, and
            // targetexcelname feeds targetexcellist.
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

            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }
            // Grouped mode: a category column is chosen, so the placemarks are split into one
            // Folder per run of equal category values.
            if (comboBox1kindtag.Text != "无")
            {

                // The first group's name is always read from grid row 1, not from the start row.
                // If the first processed row has another category, the else branch fires at once
                // and emits an empty Folder named after row 1's value before the real groups.
                temp1 = dataGridView1[kindtag, 1].Value.ToString();
                // pointcolect2 collects the finished folders for the .kml text, in step with
                // pointcolect for the .kmz text. Because it is local, it starts empty on every
                // run.
                System.Text.StringBuilder pointcolect2 = new System.Text.StringBuilder();
                // The bound RowCount - 1 leaves the grid's last row out of this loop, whereas the
                // ungrouped loop below runs up to RowCount.
                for (int row = LonLatStartRow - 1; row < dataGridView1.RowCount - 1; row++)
                {

                    // Groups follow contiguous runs, not sorted values: categories A, A, B, A
                    // produce three folders named A, B and A. A null category cell throws on
                    // ToString.
                    if (dataGridView1[kindtag, row].Value.ToString() == temp1)
                    {
                        // Only the longitude cell is null-checked. A null latitude cell throws on
                        // ToString in the next test, and coordinates that are blank after trimming
                        // add no placemark.
                        if (dataGridView1[LongitudeColumn, row].Value != null)
                        {
                            if ((dataGridView1[LongitudeColumn, row].Value.ToString().Trim()) != "" && (dataGridView1[LatitudeColumn, row].Value.ToString().Trim()) != "")
                            {

                                // plackname is written as the placemark's name and, together with
                                // the row index, forms this row's style ids.
                                plackname = creatpointname(row);
                                // yyfg is the style id written after cadatend. Without shared
                                // icons it points at this row's own style: the "号塔" id made by
                                // creatzdyiconfrom in highlight mode, or the "号塔正常" normal style
                                // otherwise. For plackname "A" at row 5 that gives "A5号塔" or
                                // "A5号塔正常". The row index keeps ids distinct when names repeat.
                                if (IsShareIconMode == false)
                                {
                                    if (isHightlightMode)
                                    {
                                        yyfg = plackname + row.ToString() + "号塔";
                                    }
                                    else
                                    {
                                        yyfg = plackname + row.ToString() + "号塔正常";
                                    }

                                }
                                else
                                {
                                    // In shared mode every placemark uses the single id "ABC", the
                                    // same id passed when the shared style is built below.
                                    yyfg = "ABC";
                                }
                                // Both strings get the same placemark header. They differ only in
                                // which picture helper fills the description.
                                kmldata = kmldata + conplacemarkname
                                + plackname +
                                condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname
                               + plackname +
                               condescriptiontxt;
                                // Each chosen description column adds "<hr>", the header text,
                                // ":", the cell text and "</hr>" for this row. Header and cell
                                // text are inserted as they are, and a null header or cell value
                                // throws.
                                for (int k = 0; k < pointdescriptionarray.Count; k++)
                                {

                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[k]), row].Value.ToString() + "</hr>";
                                }
                                // The advertisement line is appended unless isreg is true and
                                // checkBox1 is checked. Both other cases take the same path.
                                if (isreg == false)
                                {
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                else if (checkBox1.Checked == false)
                                {

                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                // The coordinate conversion is chosen by the first checked box in
                                // the order DMS, PTK, RTK. Longitude is written before latitude,
                                // which is the order KML coordinates use.
                                if (checkBox5DMS.Checked == true)
                                {
                                    // kmldata takes the creatpointinnerpictureforkmz output and
                                    // ends up in the .kmz. kmldata2 takes the
                                    // creatpointinnerpicture output and becomes the standalone
                                    // .kml.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend
                                    + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend
                                    + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;

                                }
                                else if (PTKcheckBox5.Checked == true)
                                {
                                    // PTKdmf2d converts each coordinate cell here, applied the
                                    // same way to both strings.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend
                                   + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend
                                    + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                }
                                else if (RTKcheckBox5.Checked == true)
                                {
                                    // RTKdmf2d converts each coordinate cell here, applied the
                                    // same way to both strings.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend
                                   + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend
                                    + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // With no conversion box checked, the cell text is copied
                                    // untrimmed, so it has to hold decimal degrees already, as KML
                                    // expects.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend
                                   + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend
                                    + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;

                                }
                            }
                            // description is cleared here, outside the coordinate test. The style
                            // block that follows runs for every row whose longitude cell is
                            // non-null, including rows with blank coordinates that added no
                            // placemark; the ungrouped loop does not do this.
                            description = "";

                            // Every style value follows one pattern. Combo text "无" means the
                            // form's default is used: a button's BackColor through ToHexColor, a
                            // numeric box's Value, or an icon's BackgroundImage.Tag. Otherwise the
                            // row's cell is used, falling back to the default when the trimmed
                            // cell is empty.
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);

                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, row].Value.ToString().Trim() != "")
                                {

                                    // With checkBox5 checked, the cell text is passed through
                                    // getColorFromLevelNumber. Otherwise the text itself is used
                                    // as the colour.
                                    if (checkBox5.Checked == true)
                                    {
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());


                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();
                                    }




                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                                }
                            }
                            // Icon scale is the one value whose cell can be turned into a number,
                            // and only when checkBox6 is checked.
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();


                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "")
                                {
                                    // With checkBox6 checked the result is base + cell /
                                    // numericUpDown8 * numericUpDown6, evaluated in decimal with
                                    // division and multiplication first. Base 1, cell 50,
                                    // numericUpDown8 100 and numericUpDown6 2 give 1 + 0.5 * 2 =
                                    // 2. A numericUpDown8 of 0 throws DivideByZeroException, and a
                                    // non-numeric cell makes decimal.Parse throw.
                                    if (checkBox6.Checked == true)
                                    {
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }

                                }
                                else
                                {
                                    // In scaled mode an empty cell gives the literal "0.0" instead
                                    // of the default NormalIconScale value.
                                    if (checkBox6.Checked == true)
                                    {
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }




                                }
                            }
                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // The default icon reference is the Tag of NormalIcon's background
                                // image, so that image and its Tag have to be set whenever this
                                // branch or the empty-cell fallback is reached.
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "")
                                {

                                    NormalIconHrefd = dataGridView1[NormalIconHref, row].Value.ToString();
                                }
                                else
                                {
                                    NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                                }
                            }
                            // Label colour has no level mapping: a non-empty cell's text is used
                            // as it is.
                            if (NormalLabelColorcomboBox1.Text == "无")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);


                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "")
                                {

                                    NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();



                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                                }
                            }
                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();

                            }
                            else
                            {

                                // For the normal label scale the cell content is never read as a
                                // number. With checkBox6 checked, a non-empty cell keeps the
                                // default NormalLabelScale value and an empty one gives "0.0".
                                // Unchecked, the default is used either way.
                                if (checkBox6.Checked == true)
                                {
                                    if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "")
                                    {

                                        NormalLabelScald = NormalLabelScale.Value.ToString();
                                    }
                                    else
                                    {
                                        NormalLabelScald = "0.0";
                                    }

                                }
                                else
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();

                                }
                            }
                            // The highlight values mirror the normal ones, but with no level
                            // mapping and no checkBox6 scaling.
                            if (HighlightIconColorcomboBox9.Text == "无")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);


                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "")
                                {

                                    HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();



                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                                }
                            }
                            if (HighlightIconScalecomboBox8.Text == "无")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();

                            }
                            else
                            {

                                // Highlight icon scale takes the cell text directly when it is not
                                // blank.
                                if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "")
                                {

                                    HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();

                                }
                            }
                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "")
                                {

                                    HighlightIconHrefd = dataGridView1[HighlightIconHref, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                                }
                            }
                            if (HighlightLabelColorcomboBox11.Text == "无")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);


                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "")
                                {

                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();



                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                                }
                            }
                            if (HighlightLabelScalecomboBox10.Text == "无")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();

                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "")
                                {

                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                            }
                            // Shared mode assigns IconSyle rather than appending to it. It holds
                            // one style with id "ABC" built only from the default controls, so the
                            // cell values chosen above do not affect it. If no row reaches this
                            // point, IconSyle stays empty.
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                if (isHightlightMode == true)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());

                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }

                            }
                            else
                            {
                                // Without shared icons, each row appends its own styles. In
                                // highlight mode that is three pieces: creatzdyiconfrom under
                                // "…号塔", a normal style "…号塔正常" and a highlight style "…号塔高亮".
                                // Otherwise only the normal style is added. These ids match the
                                // yyfg chosen above.
                                if (isHightlightMode == true)
                                {
                                    IconSyle = IconSyle + creatzdyiconfrom(plackname + row.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

                                }
                                else
                                {
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }


                            }




                        }
                    }
                    else
                    {
                        // The category has changed, so the current group is closed: both strings
                        // are wrapped in a Folder named with the previous category.
                        // SecurityElement.Escape turns XML-special characters such as < and & into
                        // entities.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                        temp1 = dataGridView1[kindtag, row].Value.ToString();
                        // pointcolect is a form field that this method appends to but never
                        // empties, unlike the local pointcolect2.
                        pointcolect.Append(kmldata);
                        pointcolect2.Append(kmldata2);
                        // Setting the strings to null is enough to restart them, because C# string
                        // concatenation treats null as empty.
                        kmldata = null;
                        kmldata2 = null;
                        // row-- makes the loop visit this row again, so it is processed as the
                        // first member of the new group instead of being skipped.
                        row--;
                    }


                }
                // The last group never reaches the else branch, so it is closed here after the
                // loop.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                pointcolect.Append(kmldata);
                kmldata2 = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata2 + "</Folder>";
                pointcolect2.Append(kmldata2);
                // kmldata3 holds the full .kmz document: kmlstartconname, the file name without
                // extension as the document name, all styles, then all folders. kmldata2 is reused
                // for the matching .kml document.
                kmldata3 = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(savefilename) + "</name>" + IconSyle + pointcolect + "</Document></kml>";
                kmldata2 = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(savefilename) + "</name>" + IconSyle + pointcolect2 + "</Document></kml>";
                // The extension test is case-sensitive, so "out.KML" becomes "out.KML.kml".
                if (Path.GetExtension(savefilename) != ".kml")
                {

                    savefilename = savefilename + ".kml";
                }
                // Order matters here. The .kmz text is first written to the .kml path so it can be
                // zipped, then that file is deleted and replaced by the .kml text.
                // Path.ChangeExtension turns "out.kml" into "out.kmz".
                File.WriteAllText(savefilename, kmldata3);


                // pics may already hold other paths when this line runs. The document path is
                // added to them, so every path in pics is zipped together.
                pics.Add(savefilename);


                ZipFile zfile = new ZipFile();
                // OfType<string> yields only the string entries of pics for AddFiles.
                IEnumerable<string> strings_selected = pics.OfType<string>();
                // DotNetZip's AddFiles places every listed file, the document included, under a
                // "files" folder inside the archive.
                zfile.AddFiles(strings_selected, @"files");
                zfile.Save((Path.ChangeExtension(savefilename, ".kmz")));
                File.Delete(savefilename);
                // The final .kml on disk holds the kmldata2 text, built with
                // creatpointinnerpicture rather than the archive helper.
                File.WriteAllText(savefilename, kmldata2);

                // pics is emptied after the archive is saved, so paths from this run are not
                // zipped again on a later call.
                pics.Clear();
                strings_selected = pics.OfType<string>();
            }
            else
            {
                // Ungrouped mode writes one flat list of placemarks with no folders. This loop
                // runs up to RowCount - 1, which includes the grid's last row.
                for (int row = LonLatStartRow - 1; row < dataGridView1.RowCount; row++)
                {
                    // The same null and blank tests as the grouped loop apply, with the same throw
                    // on a null latitude. Here the whole placemark and style block is skipped when
                    // the coordinates are blank.
                    if (dataGridView1[LongitudeColumn, row].Value != null)
                    {
                        if ((dataGridView1[LongitudeColumn, row].Value.ToString().Trim()) != "" && (dataGridView1[LatitudeColumn, row].Value.ToString().Trim()) != "")
                        {

                            // Name, style id and placemark text are built exactly as in the
                            // grouped loop.
                            plackname = creatpointname(row);
                            if (IsShareIconMode == false)
                            {
                                if (isHightlightMode)
                                {
                                    yyfg = plackname + row.ToString() + "号塔";
                                }
                                else
                                {
                                    yyfg = plackname + row.ToString() + "号塔正常";
                                }

                            }
                            else
                            {
                                // "ABC" again matches the shared style id assigned further down.
                                yyfg = "ABC";
                            }
                            kmldata = kmldata + conplacemarkname
                            + plackname +
                            condescriptiontxt;
                            kmldata2 = kmldata2 + conplacemarkname
                           + plackname +
                           condescriptiontxt;
                            // Description lines use the same "<hr>header:value</hr>" layout as in
                            // grouped mode.
                            for (int k = 0; k < pointdescriptionarray.Count; k++)
                            {

                                description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[k]), row].Value.ToString() + "</hr>";
                            }
                            // The advertisement rule matches grouped mode: it is left out only
                            // when isreg is true and checkBox1 is checked.
                            if (isreg == false)
                            {
                                description = description + System.Environment.NewLine + advertisement;
                            }
                            else if (checkBox1.Checked == false)
                            {

                                description = description + System.Environment.NewLine + advertisement;
                            }
                            // Conversion precedence is again DMS, then PTK, then RTK, then the raw
                            // cell text.
                            if (checkBox5DMS.Checked == true)
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend
                                + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend
                                + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;

                            }
                            else if (PTKcheckBox5.Checked == true)
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend
                               + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend
                                + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                            }
                            else if (RTKcheckBox5.Checked == true)
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend
                               + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend
                                + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, row].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, row].Value.ToString()) + qjzbsj;
                            }
                            else
                            {
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(row) + description + cadatend
                               + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;
                                kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(row) + description + cadatend
                                + yyfg + yyyy + dataGridView1[LongitudeColumn, row].Value.ToString() + "," + dataGridView1[LatitudeColumn, row].Value.ToString() + qjzbsj;

                            }
                            // Here description is cleared inside the coordinate test, so only rows
                            // that produced a placemark go on to compute styles.
                            description = "";
                            // The style values below follow the same "无", cell or default pattern
                            // as in the grouped loop.
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);

                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, row].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked == true)
                                    {
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, row].Value.ToString());

                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, row].Value.ToString();

                                    }



                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                                }
                            }
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();


                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, row].Value.ToString().Trim() != "")
                                {
                                    // Same scaled icon formula as in grouped mode: base 1, cell
                                    // 50, numericUpDown8 100 and numericUpDown6 2 give 2. A zero
                                    // numericUpDown8 throws.
                                    if (checkBox6.Checked == true)
                                    {
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, row].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }

                                }
                                else
                                {
                                    if (checkBox6.Checked == true)
                                    {
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString();
                                    }




                                }
                            }
                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, row].Value.ToString().Trim() != "")
                                {

                                    NormalIconHrefd = dataGridView1[NormalIconHref, row].Value.ToString();
                                }
                                else
                                {
                                    NormalIconHrefd = NormalIcon.BackgroundImage.Tag.ToString();
                                }
                            }
                            if (NormalLabelColorcomboBox1.Text == "无")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);


                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, row].Value.ToString().Trim() != "")
                                {

                                    NormalLabelColord = dataGridView1[NormalLabelColor, row].Value.ToString();



                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                                }
                            }
                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();

                            }
                            else
                            {

                                // As in grouped mode, the label scale cell only decides between
                                // the default and "0.0".
                                if (checkBox6.Checked == true)
                                {
                                    if (dataGridView1[NormalLabelScal, row].Value.ToString().Trim() != "")
                                    {

                                        NormalLabelScald = NormalLabelScale.Value.ToString();
                                    }
                                    else
                                    {
                                        NormalLabelScald = "0.0";
                                    }

                                }
                                else
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();

                                }
                            }
                            if (HighlightIconColorcomboBox9.Text == "无")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);


                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, row].Value.ToString().Trim() != "")
                                {

                                    HighlightIconColord = dataGridView1[HighlightIconColor, row].Value.ToString();



                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                                }
                            }
                            if (HighlightIconScalecomboBox8.Text == "无")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();

                            }
                            else
                            {

                                if (dataGridView1[HighlightIconScale, row].Value.ToString().Trim() != "")
                                {

                                    HighlightIconScaled = dataGridView1[HighlightIconScale, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();

                                }
                            }
                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {
                                HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, row].Value.ToString().Trim() != "")
                                {

                                    HighlightIconHrefd = dataGridView1[HighlightIconHref, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconHrefd = HiglightIcon.BackgroundImage.Tag.ToString();
                                }
                            }
                            if (HighlightLabelColorcomboBox11.Text == "无")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);


                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, row].Value.ToString().Trim() != "")
                                {

                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, row].Value.ToString();



                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                                }
                            }
                            if (HighlightLabelScalecomboBox10.Text == "无")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();

                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, row].Value.ToString().Trim() != "")
                                {

                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, row].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                            }
                            // Shared mode again keeps a single "ABC" style taken from the default
                            // controls. Only the assignment made for the last qualifying row
                            // remains.
                            if (ShareIconCheckedBox.Checked == true)
                            {
                                if (isHightlightMode == true)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());

                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }

                            }
                            else
                            {
                                // Per-row style ids follow the same naming as yyfg, so each
                                // placemark finds its own style.
                                if (isHightlightMode == true)
                                {
                                    IconSyle = IconSyle + creatzdyiconfrom(plackname + row.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

                                }
                                else
                                {
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + row.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }


                            }
                        }
                    }
                }
                // The document name written below is taken from saveFileDialog1.FileName, not from
                // savefilename. The name inside the file follows the dialog's current FileName
                // even if the two differ.
                saveFileDialog1.Filter = "KML或KMZ文件|*.kml";


                // If no row produced output, kmldata and IconSyle are empty, and the document
                // holds only the header and the name.
                kmldata = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata + "</Document></kml>";
                kmldata2 = kmlstartconname + System.IO.Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + IconSyle + kmldata2 + "</Document></kml>";
                // The same case-sensitive extension test applies as in grouped mode.
                if (Path.GetExtension(savefilename) != ".kml")
                {

                    savefilename = savefilename + ".kml";
                }
                // This is the same write, zip, delete and rewrite sequence as in the grouped
                // branch, so the .kmz carries the kmldata text and the .kml keeps kmldata2.
                File.WriteAllText(savefilename, kmldata);

                pics.Add(savefilename);

                // 创建ZipFile对象
                ZipFile zfile = new ZipFile();
                IEnumerable<string> strings_selected = pics.OfType<string>();
                zfile.AddFiles(strings_selected, @"files");
                zfile.Save((Path.ChangeExtension(savefilename, ".kmz")));
                File.Delete(savefilename);
                File.WriteAllText(savefilename, kmldata2);


                // pics is cleared once the archive exists, as in the grouped branch.
                pics.Clear();
                strings_selected = pics.OfType<string>();
            }
        }
    }
}
