/*
 * Turns the rows of dataGridView1 into KML text: point placemarks with icon styles, or line
 * placemarks written to a .kml file. Both public methods start the same way. They copy the user's
 * choices from combo boxes, checked lists, buttons and numeric boxes into fields the form shares,
 * and they empty the lists those choices fill. They then walk the grid from the chosen start row
 * and join fixed XML fragments held by the form (conplacemarkname, condescriptiontxt, linemodend,
 * lineplaceend and others) with cell text. createpointreturn returns all point styles followed by
 * all placemarks, and createline2015627 saves the styles and line placemarks as one document.
 * ToHexColor turns the form's button colors into the aabbggrr strings that KML color elements
 * take.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {

      
       

        public string createpointreturn()
        {
            isok = false;
            // LonLatStartRow is the typed number minus one, and the row loop subtracts one more,
            // so typing 3 starts reading at grid row index 1. Convert.ToInt32 throws
            // FormatException when the text is not a whole number.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // Each of these values is a SelectedIndex, used later as a grid column index, so combo
            // items must line up with grid columns one for one; -1 means nothing is selected.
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
            // These four lists are rebuilt on every call, but startlon, startlat and xlsnametag,
            // filled in the row loop, are not cleared here and keep growing from one call to the
            // next.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            // description is empty only for the first point; at the end of each point's step it is
            // set to advertisement, so every later point's description starts with that text.
            description = "";
            yyfg = "";
            kmldata = "";
            IconSyle = "";
            plackname = "";

            // Each checked item's index is stored as a string and later turned back with
            // Convert.ToInt32 into a grid column index, so item i of each checked list stands for
            // grid column i.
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

            // The target-sheet list follows the same index-as-string scheme.
            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }

            // A row with a blank longitude writes no placemark but still runs the shared-style
            // step at the end of the loop body.
            for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
            {
                // With linking to other lines checked, each row whose cell in the
                // targetexcelnamecomboBox1 column is non-blank adds its start longitude, start
                // latitude and trimmed tag to three parallel lists at the same index, whether or
                // not the row also becomes a point.
                if (isconnectotherline.Checked)
                {
                    if (dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value!=null && dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim()!="")
                    {
                        startlon.Add(dataGridView1[LongitudeColumn, i].Value.ToString());
                        startlat.Add(dataGridView1[LatitudeColumn, i].Value.ToString());
                        xlsnametag.Add(dataGridView1[targetexcelnamecomboBox1.SelectedIndex, i].Value.ToString().Trim());
                    }
                }

                // A point is written only when the longitude cell is non-null and non-blank and
                // the latitude cell is non-blank after trimming.
                if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                {
                    plackname = creatpointname(i);

                    // yyfg is the style id the placemark points to. In shared mode every point
                    // uses "ABC". Otherwise each point gets its own id: its name plus 号塔 in
                    // highlight mode, or plus 号塔正常 in plain mode. These ids must match the ones
                    // built into IconSyle below.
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
                    // Opens the placemark with the name from creatpointname for this row; the
                    // description and coordinates are appended after the column loop.
                    kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;

                    // Each checked text column adds a piece of the form "<hr>header:value</hr>",
                    // with the header cell text and this row's cell text added as they are.
                    for (int b = 0; b < pointdescriptionarray.Count; b++)
                    {
                        description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[b])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[b]), i].Value.ToString() + "</hr>";
                    }

                    // The advertisement is appended unless the program is registered and checkBox1
                    // is checked.
                    if (!isreg)
                    {
                        description = description + Environment.NewLine + advertisement;
                    }
                    else
                    {
                        if (!this.checkBox1.Checked)
                        {
                            description = description + Environment.NewLine + advertisement;
                        }
                    }

                    // The placemark body holds this row's pictures and the description between
                    // cadathead and cadatend, then the style id, then yyyy, then "lon,lat" taken
                    // as raw cell text, then qjzbsj. The statement after the semicolon sets the
                    // description that the next point starts from.
                    kmldata = kmldata + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj; description = advertisement;

                    // Per-point styles are appended only in non-shared mode, so IconSyle gains one
                    // set of entries per written point. Each style value is read from this row's
                    // cell in the column picked for that setting.
                    if (!IsShareIconMode)
                    {
                        if (isHightlightMode)
                        {

                            // Highlight mode adds three pieces per point: creatzdyiconfrom for the
                            // 号塔 id, a 号塔正常 style from the normal icon and label columns, and a
                            // 号塔高亮 style from the highlight columns.
                            IconSyle = IconSyle + creatzdyiconfrom(plackname + "号塔") + creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString()) + creatzdyplacemarkstyle(plackname + "号塔高亮", dataGridView1[HighlightIconColor, i].Value.ToString(), dataGridView1[HighlightIconScale, i].Value.ToString(), dataGridView1[HighlightIconHref, i].Value.ToString(), dataGridView1[HighlightLabelColor, i].Value.ToString(), dataGridView1[HighlightLabelScale, i].Value.ToString());
                        }
                        else
                        {
                            // Plain mode adds only the 号塔正常 style, which matches the yyfg id
                            // chosen for plain mode.
                            IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + "号塔正常", dataGridView1[NormalIconColor, i].Value.ToString(), dataGridView1[NormalIconScal, i].Value.ToString(), dataGridView1[NormalIconHref, i].Value.ToString(), dataGridView1[NormalLabelColor, i].Value.ToString(), dataGridView1[NormalLabelScal, i].Value.ToString());
                        }


                    }

                }

                // In shared mode IconSyle is reassigned rather than appended on every row, blank
                // rows included, so the result holds a single "ABC" style. Its values come from
                // the form's color buttons and numeric boxes, and each icon href is read from the
                // Tag of the icon control's BackgroundImage.
                if (IsShareIconMode)
                {
                    if (isHightlightMode)
                    {
                        // Highlight mode builds the "ABC" style from both the normal and the
                        // highlight settings.
                        IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), this.NormalIconScale.Value.ToString(), this.NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString(), ToHexColor(this.HiglightIconColorButton.BackColor), this.HiglightIconScal.Value.ToString(), this.HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(this.HiglightLabelColorbutton.BackColor), this.HiglightLabelScal.Value.ToString());
                      
                    }
                    else
                    {
                        
                        // Plain mode builds "ABC" from the normal icon and label settings only.
                        IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(this.NormalIconColorButton8.BackColor), this.NormalIconScale.Value.ToString(), this.NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(this.NormalLabelColorbutton8.BackColor), this.NormalLabelScale.Value.ToString());
                    }
                }
            }

            // Styles come first and placemarks follow, so the ids each placemark uses are defined
            // ahead of it in the text.
            return IconSyle + kmldata;
        }

        /// <summary>
        /// Writes the color as aabbggrr in lowercase hex with alpha fixed at ff; the Color's own
        /// alpha is ignored. Each channel is 0 to 255, so padding to two digits keeps every part at
        /// two characters. Example: Color.FromArgb(255, 0, 0) gives R "ff" and G and B padded to
        /// "00", so the result is "ff0000ff".
        /// </summary>
        private string ToHexColor(Color color)
        {
            string A = Convert.ToString(255, 16);

            if (A == "0")
            {
                A = "00";
            }

            string R = Convert.ToString(color.R, 16);

            if (R.Length == 1)
            {
                R = "0" + R;
            }

            string G = Convert.ToString(color.G, 16);

            if (G.Length == 1)
            {
                G = "0" + G;
            }

            string B = Convert.ToString(color.B, 16);

            if (B.Length == 1)
            {
                B = "0" + B;
            }
            // The parts are joined in reverse channel order, blue before green before red; pure
            // blue (0, 0, 255) comes out as "ffff0000".
            return A + B + G + R;
        }

        /// <summary>
        /// Works like the overload above, but alpha is 255 * opacitypercent / 100 in integer math.
        /// For example, 50 gives 12750 / 100 = 127, written "7f", and 0 gives "0", padded to "00".
        /// Percentages from 0 to 100 keep alpha at two hex digits.
        /// </summary>
        private string ToHexColor(Color color, int opacitypercent)
        {
            string A = Convert.ToString(255 * opacitypercent / 100, 16);

            if (A.Length == 1)
            {
                A = "0" + A;
            }

            string R = Convert.ToString(color.R, 16);

            if (R.Length == 1)
            {
                R = "0" + R;
            }

            string G = Convert.ToString(color.G, 16);

            if (G.Length == 1)
            {
                G = "0" + G;
            }

            string B = Convert.ToString(color.B, 16);

            if (B.Length == 1)
            {
                B = "0" + B;
            }
            return A + B + G + R;
        }  

        private void textBox20_TextChanged(object sender, EventArgs e)
        {

        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        //生成线条数据
        public void createline2015627(string savepath)
        {
            // When cantuse is false, a message says the feature is restricted until registration
            // and nothing is written.
            if(!cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }
       
            // button4 is turned off before the work starts.
            this.button4.Enabled = false;

            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // As in createpointreturn, the loops below begin at LonLatStartRow - 1, so typing 2
            // starts at grid row index 0.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;//开始行
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            // The end columns are used only by the same-row mode, where one row holds both ends of
            // a line.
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
            // These three indexes are used only by the one-cell and same-row modes. Each is read
            // from the grid only when its combo box does not show 未选定.
            LineHight = comboBoxLineHight.SelectedIndex;//线条高度选择框对应
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;//对应坐标组合框序号,不可删
            LineHightMode = comboBox1LineMode.SelectedIndex;//线条高度模式选择框对应
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;
            // The checked lists are read the same way as in createpointreturn; here only
            // pointdescriptionarray is used, to build each line's description.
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
            // When the program is not registered, description starts with the advertisement. The
            // one-cell mode adds the advertisement again for each row, while the other two modes
            // rebuild description from the row's columns alone.
            string description = "";

            if (!isreg)
            {
                description = description + advertisement;
            }

            // The three mode flags are checked one after another, not as alternatives, so every
            // mode that is on adds its placemarks to the same linecolcet.
            if (isSameColumn)
            {
                // Same-column mode joins each row i to row i + 1 as a two-point line. The bound
                // RowCount - 2 keeps i + 1 at or below RowCount - 2, so the grid's last row is
                // never read: with start index 1 and 5 grid rows, the segments are rows 1–2 and
                // 2–3.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    // Both ends of the segment, rows i and i + 1, must have a longitude and a
                    // latitude; a null cell counts as blank.
                    if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                    {
                        // Rebuilt for each segment from row i alone. SecurityElement.Escape turns
                        // <, >, &, " and ' in headers and values into XML entities, so cell text
                        // cannot end the description element early.
                        description = "";
                        for (int b = 0; b < pointdescriptionarray.Count; b++)
                        {
                            description = description + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[b])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[b]), i].Value.ToString()) + "</hr>";
                        }
                        // The radio buttons pick how the cell text becomes decimal degrees: dmf2d,
                        // PTKdmf2d or RTKdmf2d; with none checked, the text is written as it is.
                        // Every branch names the segment "start name 到 end name", uses the
                        // #lineshare style, the altitude mode shown in LineModecomboBox1 and the
                        // LineHightNumbericUpdown height at both ends.
                        if(this.rB_dmsStyle.Checked)//度分秒坐标
                        {
                            this.kmldata = conplacemarkname + creatpointname(i) + "到"+creatpointname(i+1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())+","+dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + " "+ dmf2d(dataGridView1[LongitudeColumn, i+1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i+1].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        }
                        else if(this.rb_dfmne.Checked)//度分秒 南北格式
                        {
                            this.kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + " " + PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        }
                        else if (this.rbDMSLikeDStyle.Checked)//与DEG格式相同的度分秒格式
                        {
                            this.kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + " " + RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        }
                        else
                        {
                            this.kmldata = conplacemarkname + creatpointname(i) + "到"+ creatpointname(i + 1) + condescriptiontxt + description + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + this.LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[LongitudeColumn, i + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, i + 1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        }
                      
                        // kmldata holds only the current placemark; linecolcet collects every
                        // placemark that goes into the file.
                        this.linecolcet = this.linecolcet + kmldata;

                    }
                }
            }


            // One-cell mode makes one line per row from the whole coordinate list stored in the
            // LonLatColumn cell; rows where that cell is null or blank are skipped.
            if (isinsamexls)
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                   

                    if (dataGridView1[LonLatColumn, i].Value != null && dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {
                        // Unlike the other two modes, this one starts each row's description with
                        // the advertisement when the program is not registered.
                        description = isreg ? "" : advertisement;
                        for (int b = 0; b < pointdescriptionarray.Count; b++)
                        {
                            description = description + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[b])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[b]), i].Value.ToString()) + "</hr>";
                        }
                        //线条正常颜色
                        if (NormalLineColorcomboBox13.Text == "未选定")
                        {
                            NormalLineColord = ToHexColor(this.NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();
                        }
                        //线条正常宽度
                        if (NormalLineScalecomboBox12.Text == "未选定")
                        {
                            NormalLineScaled = this.NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                        }
                        //高亮线条颜色
                        if (HighlightLineColorcomboBox15.Text == "未选定")
                        {
                            HighlightLineColord = ToHexColor(this.HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                        }
                        //高亮线条宽度
                        if (HightlightLineScalecomboBox14.Text == "未选定")
                        {
                            HighlightLineScaled = this.HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                        }

                        //线条高度调节
                        if (this.comboBoxLineHight.Text == "未选定")
                        {
                            // LineHightd later replaces the zero heights in this row's coordinate
                            // list.
                            LineHightd = this.LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, i].Value.ToString();
                        }
                        //线条高度位置
                        if (comboBox1LineMode.Text == "未选定")
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                        }
                        // Without checkBoxXmlStyle, each row gets its own style id, "linestyle"
                        // plus the row index, built by cr.creatlinearraystyle from the values
                        // above. With it, the id comes from the comboBoxPairStyletag column and
                        // the style XML is copied as text from three columns.
                        if (!checkBoxXmlStyle.Checked)
                        {
                            this.linestyleurl = "linestyle" + i.ToString();
                            this.linestyletxt = linestyletxt + this.cr.creatlinearraystyle("linestyle" + i.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                        }
                        else
                        {
                            this.linestyleurl =  this.dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                            // A style text is added only when linestyletxt does not already
                            // contain it, so rows that share a style write it once; a text that
                            // happens to appear inside earlier text is also left out.
                            if (!linestyletxt.Contains(this.dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))//检验是否重复
                            {
                                this.linestyletxt =  this.linestyletxt+ this.dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                            }
                            if (!linestyletxt.Contains(this.dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))//检验是否重复
                            {
                                this.linestyletxt = this.linestyletxt + this.dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                            }
                            if (!linestyletxt.Contains(this.dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))//检验是否重复
                            {
                                this.linestyletxt = this.linestyletxt + this.dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                            }
                        }

                       
                        {
                            // Decimal coordinates go in as they are; the degree-minute-second
                            // formats pass the whole cell through ConvertCoordinateList with the
                            // matching converter. The last else is reached only when rB_dmsStyle
                            // is the checked button.
                            if(!this.rB_dmsStyle.Checked && !this.rb_dfmne.Checked && !this.rbDMSLikeDStyle.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, i].Value.ToString() + lineplaceend;
                            }
                            else if (this.rb_dfmne.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), PTKdmf2d) + lineplaceend;
                            }
                            else if(this.rbDMSLikeDStyle.Checked)
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), RTKdmf2d) + lineplaceend;
                            }
                            else
                            {
                                kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, i].Value.ToString(), dmf2d) + lineplaceend;
                            }
                            // The ",0" ending each point in the coordinate text becomes "," plus
                            // the height, so "116.1,39.9,0" with height 50 gives "116.1,39.9,50".
                            // The name and the description stay as they are.
                            int coordstart = kmldata.LastIndexOf(linemodend) + linemodend.Length;
                            kmldata = kmldata.Substring(0, coordstart) + ZeroHeightsTo(kmldata.Substring(coordstart), LineHightd);

                            // The finished placemark, with its heights replaced, joins the
                            // placemarks from the other modes.
                            this.linecolcet = this.linecolcet + kmldata;
                        }
                      

                    }

                }

            }

            // Same-row mode draws one two-point line per row, from the start longitude and
            // latitude columns to the end columns picked in LongitudeColumncomboBox2 and
            // LatitudeColumncomboBox2, with LineHightd as the height at both ends.
            if (isSameRow)
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    if (dataGridView1[LongitudeColumn, i].Value != null && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // The description holds only the escaped column pieces, with no
                        // advertisement.
                        description = "";
                        for (int b = 0; b < pointdescriptionarray.Count; b++)
                        {
                            description = description + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[b])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[b]), i].Value.ToString()) + "</hr>";
                        }
                        //线条正常颜色
                        if (NormalLineColorcomboBox13.Text == "未选定")
                        {
                            NormalLineColord = ToHexColor(this.NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, i].Value.ToString();
                        }
                        //线条正常宽度
                        if (NormalLineScalecomboBox12.Text == "未选定")
                        {
                            NormalLineScaled = this.NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, i].Value.ToString();
                        }
                        //高亮线条颜色
                        if (HighlightLineColorcomboBox15.Text == "未选定")
                        {
                            HighlightLineColord = ToHexColor(this.HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, i].Value.ToString();
                        }
                        //高亮线条宽度
                        if (HightlightLineScalecomboBox14.Text == "未选定")
                        {
                            HighlightLineScaled = this.HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, i].Value.ToString();
                        }

                        //线条高度调节
                        if (this.comboBoxLineHight.Text == "未选定")
                        {
                            LineHightd = this.LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, i].Value.ToString();
                        }
                        //线条高度位置
                        if (comboBox1LineMode.Text == "未选定")
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, i].Value.ToString();
                        }
                        // This mode always writes a per-row style; the styleUrl below points at
                        // #linestyle plus the same row index, so the two names must stay in step.
                        linestyletxt = linestyletxt + cr.creatlinearraystyle("linestyle" + i.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);


                        // Same coordinate choice as the other modes, checked in a different order:
                        // decimal, RTKdmf2d, PTKdmf2d, then dmf2d, which is reached only when
                        // rB_dmsStyle is checked.
                        if (!rB_dmsStyle.Checked && !rbDMSLikeDStyle.Checked && !rb_dfmne.Checked)//小数点坐标
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + "," + LineHightd + " " + dataGridView1[endLongitudeColumn, i].Value.ToString() + "," + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," + LineHightd + lineplaceend;
                        }
                        else if (this.rbDMSLikeDStyle.Checked)//与DEG相似度分秒
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        else if(this.rb_dfmne.Checked)//度分秒南北格式
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        else//度分秒
                        {
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + description + "</description><styleUrl>#linestyle" + i.ToString() + conattiduemode + LineHightModed + linemodend + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[endLongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[endLatitudeColumn, i].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        // Cleared here and rebuilt at the start of the next row.
                        description = "";
                        linecolcet = linecolcet + kmldata;
                    }
                }
            }
                 


          



            // Runs after all loops and assigns rather than appends. When same-column mode is on,
            // the written style block is only the "lineshare" style, built from the line color
            // buttons and width boxes, and it replaces any per-row styles made above.
            if (isSameColumn)//相同列上下行相连
            {
                linestyletxt = cr.creatlinearraystyle("lineshare", ToHexColor(this.NormalLineColorButton8.BackColor).ToString(), this.NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(this.HighLightLineColorbutton9.BackColor), this.HighlighLineScalnumericUpDown8.Value.ToString());
            }

            // The comparison is case-sensitive: "a.txt" becomes "a.txt.kml" and "a.KML" becomes
            // "a.KML.kml".
            if (System.IO.Path.GetExtension(savepath) != ".kml")
            {
                savepath = savepath + ".kml";
            }
            // The document name comes from saveFileDialog1.FileName without its extension, not
            // from savepath. The text is the start fragment, the name, all styles, all placemarks,
            // then the closing Document and kml tags. File.WriteAllText replaces any existing file
            // and writes UTF-8 without a byte order mark.
            File.WriteAllText(savepath, kmlstartconname+ Path.GetFileNameWithoutExtension(this.saveFileDialog1.FileName) + "</name>" +linestyletxt+ linecolcet+"</Document>"+"</kml>");//线条自动写入

                
            

        }
    }


  

}
