/*
 * Turns rows of the grid dataGridView1 into a KML file of line placemarks, writes it to disk and
 * returns the same text. createline20151208 first copies the form's column choices and fixed
 * values into shared form fields and clears the shared output buffers. It then runs up to three
 * independent builders: consecutive rows joined pairwise (isSameColumn), one full coordinate list
 * per row (isinsamexls), and start and end columns on one row (isSameRow). Each builder appends
 * placemarks to linecolcet and styles to linestyletxt. Both buffers go between kmlstartconname and
 * the closing tags.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Opening of every output document: the XML declaration, the kml root with its namespaces,
        /// Document and an open name element, which the writer closes after adding the file name.
        /// </summary>
        public const string kmlstartconname = @"<?xml version=""1.0"" encoding=""UTF-8""?><kml xmlns=""http://www.opengis.net/kml/2.2"" xmlns:gx=""http://www.google.com/kml/ext/2.2"" xmlns:kml=""http://www.opengis.net/kml/2.2"" xmlns:atom=""http://www.w3.org/2005/Atom""><Document><name>";




        //线路





        public CheckedListBox checkedListBox2;

        /// <summary>
        /// Reads every setting from the form when called, so the grid and controls must already be
        /// filled. Any of isSameColumn, isinsamexls and isSameRow that is true adds its placemarks,
        /// in that order, to one document. The result is written to savepath and also returned.
        /// </summary>
        public string createline20151208(string savepath)
        {
            // Convert.ToInt32 throws FormatException when the text box is not an integer, before
            // anything is written.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);

            // One is taken here and one more in each loop's start, so textBox6 = "3" gives
            // LonLatStartRow = 2 and the loops begin at grid row index 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;

            // Each SelectedIndex below is later used directly as a dataGridView1 column index, so
            // the combo items must list the grid columns in the same order.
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
            // These buffers are form fields that outlive the call, so they are emptied first;
            // otherwise a second export would carry the previous one's placemarks and styles.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;
            // Column indexes of the checked items are stored as strings and turned back with
            // Convert.ToInt32 where they are read.
            for (int a = 0; a < IconNameColumns.Items.Count; a++)
            {
                if (IconNameColumns.GetItemChecked(a))
                {
                    pointnamearray.Add(a.ToString());
                }
            }
            // Columns checked in checkedListBox2 become the rows of the description table built
            // for each placemark.
            for (int a = 0; a < checkedListBox2.Items.Count; a++)
            {
                if (checkedListBox2.GetItemChecked(a))
                {
                    pointdescriptionarray.Add(a.ToString());
                }
            }
            for (int a = 0; a < IconInnerImageColumns.Items.Count; a++)
            {
                if (IconInnerImageColumns.GetItemChecked(a))
                {
                    pointpicturearray.Add(a.ToString());
                }
            }

            string pm = "";
            if (isreg == false)//没有注册
            {
                pm += advertisement;
            }

            // Pairwise mode: row i is the start and row i+1 the end, so n filled rows give n-1
            // segments, all sharing the style lineshare.
            if (isSameColumn)
            {
                // The bound RowCount - 2 keeps i + 1 at most RowCount - 2, so the grid's last row
                // is never read as an end point.
                for (int i = LonLatStartRow-1; i < dataGridView1.RowCount - 2; i++)
                {
                    // A line is built only when rows i and i+1 both have non-empty longitude and
                    // latitude cells.
                    if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                    {
                        // pm is rebuilt for each segment and gets no advertisement text in this
                        // mode.
                        pm = "";
                        for (int a = 0; a < pointdescriptionarray.Count; a++)
                        {
                            // SecurityElement.Escape replaces &, <, >, quote and apostrophe with
                            // XML entities, so header or cell text cannot break the KML markup.
                            pm += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[a])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[a]), i].Value.ToString()) + "</td></tr>";
                        }
                        pm = "<table border=\"1\">" + pm + "</table>";

                        // With no height column chosen both ends take the numeric box value.
                        // Otherwise the start takes row i's height and the end takes row i+1's, so
                        // a segment can slope.
                        if (comboBoxLineHight.Text == "未选定")
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                            LineHightd1 = LineHightd;
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, i].Value.ToString();
                            LineHightd1 = dataGridView1[LineHight, i + 1].Value.ToString();
                        }
                        // The checked radio button picks how coordinate text is read: dmf2d,
                        // PTKdmf2d, RTKdmf2d, or the raw cell value when none of the three is
                        // checked.
                        if (rB_dmsStyle.Checked == true)
                        {
                            string jl = "这条线大概长约:";
                            // GetDistance is called with latitude before longitude for each end,
                            // and the result is shown in metres.
                            double da = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),
                                Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                            // The distance label goes before the table, so the description reads
                            // as length first, then the chosen columns.
                            pm = jl + da.ToString() + "米" + pm;
                            // The name is "start name 到 end name". The coordinates follow KML
                            // order lon,lat,height, start then end, separated by a space, and the
                            // altitude mode is the combo text for every segment.
                            kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + pm + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) +","+ LineHightd1 + lineplaceend;
                        }
                        else if (rb_dfmne.Checked == true)
                        {
                            string jl = "这条线大概长约:";
                            double da = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),
                                Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                            pm = jl + da.ToString() + "米" + pm;
                            // Same layout as the dmf2d branch, with every coordinate parsed by
                            // PTKdmf2d.
                            kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + pm + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) +","+ LineHightd1 + lineplaceend;
                        }
                        else if (rbDMSLikeDStyle.Checked == true)
                        {
                            string jl = "这条线大概长约:";
                            double da = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),
                                Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                            pm = jl + da.ToString() + "米" + pm;
                            // Same layout again, with RTKdmf2d as the parser.
                            kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + pm + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) +","+ LineHightd1 + lineplaceend;
                        }
                        else
                        {
                            string jl = "这条线大概长约:";
                            double da = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()),
                                Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()),
                                Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()),
                                Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));
                            pm = jl + da.ToString() + "米" + pm;
                            // The raw cell text goes into the coordinates unchanged, exactly as
                            // typed in the grid.
                            kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + pm + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + " " + dataGridView1[LongitudeColumn, i + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, i + 1].Value.ToString() +","+ LineHightd1 + lineplaceend;
                        }
                        // Segments are concatenated in row order; rows whose pair fails the
                        // emptiness test add nothing.
                        linecolcet += kmldata;
                    }
                }
            }
            // List mode: one cell in LonLatColumn holds a whole coordinate list, and each such row
            // becomes one placemark with its own style values.
            if (isinsamexls)
            {
                for (int i = LonLatStartRow-1; i < dataGridView1.RowCount; i++)
                {
                    // Rows whose list cell is null or blank are skipped entirely and add neither a
                    // style nor a placemark.
                    if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        // Unregistered copies put the advertisement text before the table in every
                        // description.
                        pm = isreg ? "" : advertisement;
                        for (int a = 0; a < pointdescriptionarray.Count; a++)
                        {
                            pm += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[a])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[a]), i].Value.ToString()) + "</td></tr>";
                        }
                        pm = "<table border=\"1\">" + pm + "</table>";

                        // For each style setting, "未选定" in the combo means the colour button or
                        // numeric box applies to all rows. Any other choice reads the value from
                        // that row's column.
                        if (NormalLineColorcomboBox13.Text == "未选定")
                        {
                            NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();
                        }
                        if (NormalLineScalecomboBox12.Text == "未选定")
                        {
                            NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                        }
                        if (HighlightLineColorcomboBox15.Text == "未选定")
                        {
                            HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                        }
                        if (HightlightLineScalecomboBox14.Text == "未选定")
                        {
                            HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                        }
                        // Only one height is kept per row, and the step below applies it to every
                        // point of the row's list.
                        if (comboBoxLineHight.Text == "未选定")
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, i].Value.ToString();
                        }
                        if (comboBox1LineMode.Text == "未选定")
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                        }
                        // Unchecked: a style named linestyle plus the row index is generated from
                        // the four values above. Checked: the style URL and the style XML are
                        // taken from grid columns.
                        if (!checkBoxXmlStyle.Checked)
                        {

                            linestyleurl = "linestyle" + i;
                            linestyletxt += cr.creatlinearraystyle("linestyle" + i, NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                        }
                        else
                        {
                            linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                            // Each style cell is appended only when its text is not already in
                            // linestyletxt. So rows sharing the same style XML add it once, e.g.
                            // ten rows naming one pair style emit one copy.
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
                        // Same parser choice as the pairwise mode. The raw list is used when no
                        // format is checked; otherwise ConvertCoordinateList applies the matching
                        // converter to the list.
                        if (!rB_dmsStyle.Checked && !rb_dfmne.Checked && !rbDMSLikeDStyle.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + pm + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, i].Value.ToString() + lineplaceend;
                        }
                        else if (rb_dfmne.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + pm + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), PTKdmf2d) + lineplaceend;
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + pm + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), RTKdmf2d) + lineplaceend;
                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + pm + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), dmf2d) + lineplaceend;
                        }
                        // The ",0" ending each point in the coordinate text becomes "," plus
                        // the height, so "116.1,39.9,0" with height 50 gives "116.1,39.9,50".
                        // The name and the description stay as they are.
                        int coordstart = kmldata.LastIndexOf(linemodend) + linemodend.Length;
                        kmldata = kmldata.Substring(0, coordstart) + ZeroHeightsTo(kmldata.Substring(coordstart), LineHightd);
                        // Each finished placemark joins the shared buffer after the heights have
                        // been replaced.
                        linecolcet += kmldata;
                    }
                }
            }
            // Row mode: each row is one two-point segment from the start longitude and latitude
            // columns to the end columns, with a style built for that row.
            if (isSameRow)
            {
                for (int i = LonLatStartRow-1; i < dataGridView1.RowCount; i++)
                {
                    // Only the start columns are tested; the end columns are read as they are.
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // The description holds only the table here, with no advertisement or
                        // distance text.
                        pm = "";
                        for (int a = 0; a < pointdescriptionarray.Count; a++)
                        {
                            pm += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[a])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[a]), i].Value.ToString()) + "</td></tr>";
                        }
                        pm = "<table border=\"1\">" + pm + "</table>";

                        if (NormalLineColorcomboBox13.Text == "未选定")
                        {
                            NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();
                        }
                        if (NormalLineScalecomboBox12.Text == "未选定")
                        {
                            NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                        }
                        if (HighlightLineColorcomboBox15.Text == "未选定")
                        {
                            HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                        }
                        if (HightlightLineScalecomboBox14.Text == "未选定")
                        {
                            HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                        }
                        // The one height found here is written to both ends, so these segments are
                        // level.
                        if (comboBoxLineHight.Text == "未选定")
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, i].Value.ToString();
                        }
                        if (comboBox1LineMode.Text == "未选定")
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                        }
                        // This mode always generates the style from the four values and does not
                        // consult checkBoxXmlStyle. The id linestyle plus i matches the styleUrl
                        // "#linestyle" + i written just below.
                        linestyletxt += cr.creatlinearraystyle("linestyle" + i, NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                        if (!rB_dmsStyle.Checked && !rbDMSLikeDStyle.Checked && !rb_dfmne.Checked)
                        {
                            // The start point comes first, then the end point, each
                            // lon,lat,height.
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + pm + "</description><styleUrl>#linestyle" + i + conattiduemode + LineHightModed + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + " " + dataGridView1[endLongitudeColumn, i].Value.ToString() + "," + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + LineHightd + lineplaceend;
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            // The order of the tests differs from the list mode, but the mapping
                            // is the same: RTKdmf2d here, PTKdmf2d next, dmf2d when rB_dmsStyle is
                            // checked.
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + pm + "</description><styleUrl>#linestyle" + i + conattiduemode + LineHightModed + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        else if (rb_dfmne.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + pm + "</description><styleUrl>#linestyle" + i + conattiduemode + LineHightModed + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + pm + "</description><styleUrl>#linestyle" + i + conattiduemode + LineHightModed + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        // pm is cleared after use; the next row's loop rebuilds it anyway.
                        pm = "";
                        linecolcet += kmldata;
                    }
                }
            }
            // The single shared style uses the button and numeric box values only. It is assigned,
            // not appended, so it replaces anything the two builders above put in linestyletxt.
            if (isSameColumn)
            {
                linestyletxt = cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            }
            // The comparison is case-sensitive: "route.KML" becomes "route.KML.kml", and a path
            // with no extension gets ".kml" added.
            if (Path.GetExtension(savepath) != ".kml")
            {
                savepath += ".kml";
            }
            // The Document name comes from saveFileDialog1.FileName, not from savepath, so the two
            // can differ. File.WriteAllText replaces any existing file.
            File.WriteAllText(savepath, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");
            // The returned text is the same string that was just written to disk.
            return kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>";
        }

    }
}
