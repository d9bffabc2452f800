/*
 * Turns rows of dataGridView1 into KML polygon output, using column choices, check boxes and color
 * buttons read from the form. createpolygon copies the settings into fields and runs each enabled
 * mode (isSameColumn, isSameColumAndName, isinsamexls). The modes gather style text in
 * linestyletxt and placemark text in linecolcet, which are written between a KML header and
 * closing tags to a .kml file. createpolygonreturn reads the same settings but returns style and
 * placemark text as a string instead of writing a file. createbridge writes one small KML file per
 * matched name, each holding a line between two stored coordinates. Both polygon methods clear
 * kmldata, linecolcet, linestyletxt and the checked-column lists before building, since these are
 * shared form fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;





























namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 生成多边形KML文件
        /// </summary>
        /// <param name="savepath">文件保存路径</param>
        public void createpolygon(string savepath)
        {

            // Shared output fields are cleared before the registration check, so a refused call
            // leaves them empty rather than holding the previous run's text.
            linestyletxt = null;
            kmldata = null;
            linecolcet = null;
            pointdescriptionarray.Clear();

            if (cantuse)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                return;
            }

            // textBox6 holds a 1-based row number, stored here minus one, and every loop then
            // starts at LonLatStartRow - 1: entering 3 gives LonLatStartRow 2, and the first grid
            // row read is index 1. Convert.ToInt32 throws on non-numeric text.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;

            // SelectedIndex values are used directly as grid column indexes below. An unselected
            // combo box yields -1, which is not a valid column index, so the columns read by the
            // active mode must be chosen.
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

            PolygonAltitude = comboBox4PolygonAltitude.SelectedIndex; //多边形的海拔高度

            PolygonDescrtionColumn = comboBox1PolygonDes.SelectedIndex; //多边形描述信息的列

            PolygonFillColor = comboBox6PolorFillColor.SelectedIndex; //多边形颜色的列

            PolygonNameColumn = comboBox1PolygonName.SelectedIndex; // 多边形名称的列

            PolygonOuterCoordnateColumn = comboBox2PolygonOuter.SelectedIndex; //多边形坐标的列

            PolygonOuterLineColor = comboBox3PolygonOutColor.SelectedIndex; //多边形描边颜色的列

            PolygonOuterLineWidth = comboBox5PolyonLineWidth.SelectedIndex; //多边形描边宽度的列

            // kindtag is refreshed only when a category column is chosen and otherwise keeps its
            // earlier value. The folder code below does not read it in that case, because it is
            // gated by the same text check.
            if (comboBox1kindtag.Text != "未选定")
            {
                kindtag = comboBox1kindtag.SelectedIndex;
            }




            // Concatenating onto a null string in C# treats it as empty, so the first vertex
            // appended below starts a fresh coordinate list.
            polygoncoordnates = null;
            // 图标显示的文字被选中清单
            pointnamearray.Clear();

            //气泡里的被选中清单
            pointdescriptionarray.Clear();
            //气泡图片里的文件列被选中清单
            pointpicturearray.Clear();


            kmldata = ""; //初始化要写入的字符串变量
            linecolcet = "";

            linestyletxt = ""; //初始化要使用的样式列表变量

            sameicon = true;




            //获取文字显示列
            for (int a = 0; a < IconNameColumns.Items.Count; a++)
            {
                // Checked positions are stored as strings of the item index and later turned back
                // into grid column indexes with Convert.ToInt32, so item b of each list addresses
                // grid column b.
                if (IconNameColumns.GetItemChecked(a))
                {
                    pointnamearray.Add(a.ToString());
                }



            }

            //获取描述内容显示列
            for (int b = 0; b < IconInnerTextColumns.Items.Count; b++)
            {
                if (IconInnerTextColumns.GetItemChecked(b))
                {
                    pointdescriptionarray.Add(b.ToString());
                }



            }

            //获取图片列
            for (int c = 0; c < IconInnerImageColumns.Items.Count; c++)
            {
                if (IconInnerImageColumns.GetItemChecked(c))
                {
                    pointpicturearray.Add(c.ToString());
                }



            }

            //获取广告语







            string des = "";


            // For unregistered use, des starts with the advertisement text and goes into the first
            // placemark built by the first two modes.
            if (!isreg)
            {
                des = des + advertisement;
            }





            // Builds one polygon from all rows. Each row with a longitude adds a "lon,lat,height"
            // line, and the fill, outline and altitude values are overwritten per row, so the
            // shared style ends up with the last qualifying row's values.
            if (isSameColumn)
            {
                for (int a = (LonLatStartRow - 1); a < dataGridView1.RowCount; a++)
                {
                    if (dataGridView1[LongitudeColumn, a].Value != null)
                    {
                        // Fill color order: the button color when no column is chosen; the cell
                        // text when the cell is non-blank (mapped through getColorFromLevelNumber
                        // if checkBox5 is ticked); the button color again for a blank cell.
                        if (comboBox6PolorFillColor.Text == "未选定")
                        {
                            PolygonFillColord = this.ToHexColor(pfillcolorbutton20.BackColor);
                        }
                        else if (dataGridView1[PolygonFillColor, a].Value.ToString().Trim() != "")
                        {

                            if (checkBox5.Checked)
                            {

                                PolygonFillColord = getColorFromLevelNumber(dataGridView1[PolygonFillColor, a].Value.ToString());
                            }
                            else
                            {
                                PolygonFillColord = dataGridView1[PolygonFillColor, a].Value.ToString();
                            }





                        }
                        else
                        {
                            PolygonFillColord = this.ToHexColor(pfillcolorbutton20.BackColor);
                        }



                        // Unlike fill color, width, outline color and altitude have no blank-cell
                        // fallback. A chosen column is read with Value.ToString(), so its cell
                        // must be non-null in every row that has a longitude.
                        if (comboBox5PolyonLineWidth.Text == "未选定")
                        {
                            PolygonOuterLineWidthd = outerlinescalenumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            PolygonOuterLineWidthd = dataGridView1[PolygonOuterLineWidth, a].Value.ToString();
                        }


                        if (comboBox3PolygonOutColor.Text == "未选定")
                        {
                            PolygonOuterLineColord = this.ToHexColor(outerlinecolorbutton21.BackColor);
                        }
                        else
                        {
                            PolygonOuterLineColord = dataGridView1[PolygonOuterLineColor, a].Value.ToString();
                        }

                        if (comboBox4PolygonAltitude.Text == "未选定")
                        {

                            // With no altitude column chosen, the text of
                            // polygonHeightModecomboBox1 is passed in its place.
                            PolygonAltituded = polygonHeightModecomboBox1.Text;
                        }
                        else
                        {
                            PolygonAltituded = dataGridView1[PolygonAltitude, a].Value.ToString();
                        }









                        // With rB_dmsStyle unchecked, the cells are copied as text; with it
                        // checked, both values pass through dmf2d first. Every vertex gets the
                        // same height from LineHightNumbericUpdown.
                        if (!rB_dmsStyle.Checked)
                        {
                            this.polygoncoordnates = this.polygoncoordnates + dataGridView1[LongitudeColumn, a].Value.ToString() + "," + dataGridView1[LatitudeColumn, a].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                        }
                        else
                        {
                            this.polygoncoordnates = this.polygoncoordnates + dmf2d(dataGridView1[LongitudeColumn, a].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, a].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                        }


                    }
                }



                // A single style id is shared by the whole polygon, so one style block is written
                // for it.
                linestyletxt = this.creatpolygonStyle("polygonstyleshare", PolygonOuterLineColord, PolygonOuterLineWidthd, PolygonFillColord);//创建多边形样式

                // The start row's coordinate is appended again after the collected vertices. Its
                // conversion depends on the radio buttons: copied as text when rB_dmsStyle is off,
                // otherwise PTKdmf2d for rb_dfmne, RTKdmf2d for rbDMSLikeDStyle, or dmf2d. The
                // loop above used dmf2d for all degree modes.
                if (!rB_dmsStyle.Checked)
                {
                    kmldata = this.creatpolygonplacemark(this.creatpointname(1), des, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " " + dataGridView1[LongitudeColumn, (LonLatStartRow - 1)].Value.ToString() + "," + dataGridView1[LatitudeColumn, (LonLatStartRow - 1)].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n");//创建多边形的地点位置
                }else if (rb_dfmne.Checked)
                {
                    kmldata = this.creatpolygonplacemark(this.creatpointname(1), des, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " " +  PTKdmf2d(dataGridView1[LongitudeColumn, (LonLatStartRow - 1)].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, (LonLatStartRow - 1)].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n");//创建多边形的地点位置
                }
                else if (rbDMSLikeDStyle.Checked)
                {
                    kmldata = this.creatpolygonplacemark(this.creatpointname(1), des, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " " + RTKdmf2d(dataGridView1[LongitudeColumn, (LonLatStartRow - 1)].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, (LonLatStartRow - 1)].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n");//创建多边形的地点位置
                }
                else
                {
                    kmldata = this.creatpolygonplacemark(this.creatpointname(1), des, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " " + dmf2d(dataGridView1[LongitudeColumn, (LonLatStartRow - 1)].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, (LonLatStartRow - 1)].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n");//创建多边形的地点位置
                }



                // des is cleared once used, so any later mode in this call starts without the
                // advertisement.
                linecolcet = linecolcet + kmldata;


                des = null;
                kmldata = null;



            }


            // Grouping mode: consecutive rows that share the same value in column 0 form one
            // polygon. temp1 holds the key of the group being built, seeded from the start row.
            if (isSameColumAndName)
            {
                temp1 = dataGridView1[0, LonLatStartRow - 1].Value.ToString();
                temp2 = dataGridView1[1, 0].Value.ToString();


                // Example: if column 0 reads A, A, B from the start row, the two A rows are
                // collected. At the B row, the A polygon is emitted and B starts; B is emitted
                // after the loop. Non-adjacent repeats such as A, B, A give three separate
                // polygons.
                for (int a = (LonLatStartRow - 1); a < dataGridView1.RowCount; a++)
                {
                    if (dataGridView1[LongitudeColumn, a].Value != null)
                    {
                        // In this mode, fill color has no blank-cell fallback and no level
                        // mapping; the chosen column's text is used as is.
                        if (comboBox6PolorFillColor.Text == "未选定")
                        {
                            PolygonFillColord = this.ToHexColor(pfillcolorbutton20.BackColor);
                        }
                        else
                        {
                            PolygonFillColord = dataGridView1[PolygonFillColor, a].Value.ToString();
                        }



                        if (comboBox5PolyonLineWidth.Text == "未选定")
                        {
                            PolygonOuterLineWidthd = outerlinescalenumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            PolygonOuterLineWidthd = dataGridView1[PolygonOuterLineWidth, a].Value.ToString();
                        }


                        if (comboBox3PolygonOutColor.Text == "未选定")
                        {
                            PolygonOuterLineColord = this.ToHexColor(outerlinecolorbutton21.BackColor);
                        }
                        else
                        {
                            PolygonOuterLineColord = dataGridView1[PolygonOuterLineColor, a].Value.ToString();
                        }

                        if (comboBox4PolygonAltitude.Text == "未选定")
                        {

                            PolygonAltituded = polygonHeightModecomboBox1.Text;
                        }
                        else
                        {
                            PolygonAltituded = dataGridView1[PolygonAltitude, a].Value.ToString();
                        }

                        if (!rB_dmsStyle.Checked)
                        {
                            // When the key changes, the finished group is emitted before temp1
                            // moves on. The altitude passed for that group was already read from
                            // the current row, which is the first row of the next group.
                            if (dataGridView1[0, a].Value.ToString() == temp1)
                            {

                                this.polygoncoordnates = this.polygoncoordnates + dataGridView1[LongitudeColumn, a].Value.ToString() + "," + dataGridView1[LatitudeColumn, a].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                                p.Add(new PointF(Convert.ToSingle(dataGridView1[LongitudeColumn, a].Value.ToString()), Convert.ToSingle(dataGridView1[LatitudeColumn, a].Value.ToString())));
                            }
                            else
                            {
                                // Group placemarks are named by the escaped key and get no
                                // repeated first vertex; only the group's own rows supply
                                // coordinates.
                                kmldata = this.creatpolygonplacemark(System.Security.SecurityElement.Escape(temp1), des, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " \r\n");
                                temp1 = dataGridView1[0, a].Value.ToString();
                                linecolcet = linecolcet + kmldata;


                                // After the first emitted group des is null, so only that
                                // placemark carries the advertisement.
                                des = null;
                                kmldata = null;
                                // Resetting to null and appending the current row starts the next
                                // group with its first vertex.
                                polygoncoordnates = null;
                                this.polygoncoordnates = this.polygoncoordnates + dataGridView1[LongitudeColumn, a].Value.ToString() + "," + dataGridView1[LatitudeColumn, a].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                            }
                        }
                        else
                        {
                            if (dataGridView1[0, a].Value.ToString() == temp1)
                            {

                                this.polygoncoordnates = this.polygoncoordnates + dmf2d(dataGridView1[LongitudeColumn, a].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, a].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                                p.Add(new PointF(Convert.ToSingle(dmf2d(dataGridView1[LongitudeColumn, a].Value.ToString())), Convert.ToSingle(dmf2d(dataGridView1[LatitudeColumn, a].Value.ToString()))));
                            }
                            else
                            {
                                kmldata = this.creatpolygonplacemark(System.Security.SecurityElement.Escape(temp1), des, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " \r\n");
                                temp1 = dataGridView1[0, a].Value.ToString();
                                linecolcet = linecolcet + kmldata;
                                des = null;
                                kmldata = null;
                                polygoncoordnates = null;
                                this.polygoncoordnates = this.polygoncoordnates + dmf2d(dataGridView1[LongitudeColumn, a].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, a].Value.ToString()) + "," + LineHightNumbericUpdown.Value.ToString() + "\r\n";
                            }
                        }







                    }
                }

                // The last group never meets a key change inside the loop, so it is emitted here.
                kmldata = this.creatpolygonplacemark(System.Security.SecurityElement.Escape(temp1), des, "polygonstyleshare", PolygonAltituded, polygoncoordnates + " \r\n");
                linecolcet = linecolcet + kmldata;

                // The shared style is built once, after the loop, from the last qualifying row's
                // outline and fill values. It is assigned, not appended, so it replaces any style
                // text from the isSameColumn branch.
                linestyletxt = this.creatpolygonStyle("polygonstyleshare", PolygonOuterLineColord, PolygonOuterLineWidthd, PolygonFillColord);//创建多边形样式
            }



            // Builds one polygon per row. The LonLatColumn cell must already hold the full
            // coordinate text, which is passed through unchanged.
            if (isinsamexls)
            {
                des = null;
                kmldata = null;
                bool hasFolder = false;
                // linecolectbuilder gathers the current folder's placemarks and linefolder the
                // finished folders. Both are cleared so earlier calls leave nothing behind.
                linecolectbuilder.Clear();
                linefolder.Clear();
                // Folders are built only when a category column is chosen. temp1 then tracks the
                // current category, starting from the start row.
                if (comboBox1kindtag.Text != "未选定")
                {
                    hasFolder = true;
                    temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
                    temp2 = dataGridView1[kindtag, 1].Value.ToString();
                }
                else
                {
                    // Without a category, every placemark goes into linecolectbuilder and is later
                    // wrapped in one folder with an empty name.
                    temp1 = "";

                }

                for (int a = (LonLatStartRow - 1); a < dataGridView1.RowCount; a++)
                {
                    if (dataGridView1[LonLatColumn, a].Value != null && dataGridView1[LonLatColumn, a].Value.ToString().Trim() != "")
                    {
                        // des is rebuilt for each row, so descriptions here never include the
                        // advertisement and never carry over between rows.
                        des = null;
                        for (int b = 0; b < pointdescriptionarray.Count; b++)
                        {
                            // Each checked column adds a table row of escaped header text and
                            // escaped cell text. With none checked, the result is an empty table.
                            des += "<tr><td>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[b])].HeaderCell.Value.ToString()) +
                                   "</td><td>" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[b]), a].Value.ToString()) +
                                   "</td></tr>";
                        }

                        des = "<table border=\"1\">" + des + "</table>";



                        if (comboBox6PolorFillColor.Text == "未选定")
                        {
                            PolygonFillColord = this.ToHexColor(pfillcolorbutton20.BackColor);
                        }
                        else if (dataGridView1[PolygonFillColor, a].Value.ToString().Trim() != "")
                        {

                            // This mode uses checkBox7 and getColorFromLevelNumber红玫红蓝白, where the
                            // single-polygon mode uses checkBox5 and getColorFromLevelNumber.
                            if (checkBox7.Checked)
                            {

                                PolygonFillColord = getColorFromLevelNumber红玫红蓝白(dataGridView1[PolygonFillColor, a].Value.ToString());


                            }
                            else
                            {
                                PolygonFillColord = dataGridView1[PolygonFillColor, a].Value.ToString();
                            }





                        }
                        else
                        {
                            PolygonFillColord = this.ToHexColor(pfillcolorbutton20.BackColor);
                        }



                        if (comboBox5PolyonLineWidth.Text == "未选定")
                        {
                            PolygonOuterLineWidthd = outerlinescalenumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            PolygonOuterLineWidthd = dataGridView1[PolygonOuterLineWidth, a].Value.ToString();
                        }


                        if (comboBox3PolygonOutColor.Text == "未选定")
                        {
                            PolygonOuterLineColord = this.ToHexColor(outerlinecolorbutton21.BackColor);
                        }
                        else
                        {
                            PolygonOuterLineColord = dataGridView1[PolygonOuterLineColor, a].Value.ToString();
                        }

                        if (comboBox4PolygonAltitude.Text == "未选定")
                        {

                            PolygonAltituded = polygonHeightModecomboBox1.Text;
                        }
                        else
                        {
                            PolygonAltituded = dataGridView1[PolygonAltitude, a].Value.ToString();
                        }




                        // Generated styles get one id per row, "polygonstyle" plus the grid index
                        // (row 7 gives polygonstyle7), so no two rows share a style. With
                        // checkBoxXmlStyle ticked, the style id and the raw style XML come from
                        // grid columns instead.
                        if (!checkBoxXmlStyle.Checked)
                        {
                            linestyleurl = "polygonstyle" + a;
                            linestyletxt = linestyletxt + creatpolygonStyle("polygonstyle" + a, PolygonOuterLineColord, PolygonOuterLineWidthd, PolygonFillColord);
                        }
                        else
                        {
                            linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, a].Value.ToString();
                            // Each style text is appended only if linestyletxt does not already
                            // contain it as a substring, so rows that repeat the same style XML
                            // add it once.
                            if (!linestyletxt.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, a].Value.ToString()))
                            {
                                linestyletxt = linestyletxt + dataGridView1[comboBoxPairStyle.SelectedIndex, a].Value.ToString();


                            }
                            if (!linestyletxt.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, a].Value.ToString()))
                            {
                                linestyletxt = linestyletxt + dataGridView1[comboBoxNormalStyrl.SelectedIndex, a].Value.ToString();


                            }

                            if (!linestyletxt.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, a].Value.ToString()))
                            {
                                linestyletxt = linestyletxt + dataGridView1[comboBoxHightligtStyle.SelectedIndex, a].Value.ToString();


                            }
                        }




                        // The placemark name comes from creatpointname for this row, and its style
                        // id is whichever linestyleurl was chosen above.
                        kmldata = this.creatpolygonplacemark(this.creatpointname(a), des, linestyleurl, PolygonAltituded, dataGridView1[LonLatColumn, a].Value.ToString());

                        if (hasFolder)
                        {
                            // Example: categories X, X, Y produce folder X holding two placemarks,
                            // written when Y appears; Y's placemark then starts the next batch.
                            if (dataGridView1[kindtag, a].Value.ToString() == temp1)
                            {
                                linecolectbuilder.Append(kmldata);
                            }
                            else
                            {
                                linefolder.Append("<Folder><name>");
                                linefolder.Append(System.Security.SecurityElement.Escape(temp1));
                                linefolder.Append("</name>");

                                // The current folder's text is copied into linefolder before the
                                // builder is cleared and reused.
                                linefolder.Append(linecolectbuilder);
                                linecolectbuilder.Clear();
                                temp1 = dataGridView1[kindtag, a].Value.ToString();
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
                // The last folder is closed here after the loop. This also runs when no category
                // is chosen, which gives one folder with an empty name.
                linefolder.Append("<Folder><name>");
                linefolder.Append(System.Security.SecurityElement.Escape(temp1));
                linefolder.Append("</name>");

                linefolder.Append(linecolectbuilder);
                linecolectbuilder.Clear();
                linefolder.Append("</Folder>");
                // Assignment replaces linecolcet, so placemarks from earlier modes in the same
                // call are dropped when this mode runs.
                linecolcet = linefolder.ToString();

            }
            // The extension check is case-sensitive: "out.KML" becomes "out.KML.kml".
            if (Path.GetExtension(savepath) != ".kml")
            {
                savepath += ".kml";
            }
            // The document name comes from saveFileDialog1.FileName without its extension, not
            // from savepath. Styles precede placemarks, and an existing file is overwritten.
            File.WriteAllText(savepath, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");

        }
        /// <summary>
        /// 生成多边形KML文件,这个用于和线一块使用的函数,生成字符串,返回,不写文件
        /// </summary>

        public string createpolygonreturn()
        {

            // Reads the same settings as createpolygon but skips the registration check, does not
            // reset polygoncoordnates and does not read kindtag.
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

            PolygonAltitude = comboBox4PolygonAltitude.SelectedIndex; //多边形的海拔高度

            PolygonDescrtionColumn = comboBox1PolygonDes.SelectedIndex; //多边形描述信息的列

            PolygonFillColor = comboBox6PolorFillColor.SelectedIndex; //多边形颜色的列

            PolygonNameColumn = comboBox1PolygonName.SelectedIndex; // 多边形名称的列

            PolygonOuterCoordnateColumn = comboBox2PolygonOuter.SelectedIndex; //多边形坐标的列

            PolygonOuterLineColor = comboBox3PolygonOutColor.SelectedIndex; //多边形描边颜色的列

            PolygonOuterLineWidth = comboBox5PolyonLineWidth.SelectedIndex; //多边形描边宽度的列




            // 图标显示的文字被选中清单
            pointnamearray.Clear();

            //气泡里的被选中清单
            pointdescriptionarray.Clear();
            //气泡图片里的文件列被选中清单
            pointpicturearray.Clear();


            kmldata = ""; //初始化要写入的字符串变量
            linecolcet = "";

            linestyletxt = ""; //初始化要使用的样式列表变量

            sameicon = true;




            //获取文字显示列
            for (int a = 0; a < IconNameColumns.Items.Count; a++)
            {
                if (IconNameColumns.GetItemChecked(a))
                {
                    pointnamearray.Add(a.ToString());
                }



            }

            //获取描述内容显示列
            for (int b = 0; b < IconInnerTextColumns.Items.Count; b++)
            {
                if (IconInnerTextColumns.GetItemChecked(b))
                {
                    pointdescriptionarray.Add(b.ToString());
                }



            }

            //获取图片列
            for (int c = 0; c < IconInnerImageColumns.Items.Count; c++)
            {
                if (IconInnerImageColumns.GetItemChecked(c))
                {
                    pointpicturearray.Add(c.ToString());
                }



            }

            //获取广告语







            string des = "";


            // In the pair mode below, des goes unchanged into every segment; in the per-row mode,
            // it seeds only the first row's description.
            if (!isreg)
            {
                des = des + advertisement;
            }




            // This mode emits one LineString placemark per pair of adjacent rows, each using the
            // shared #lineshare style.
            if (isSameColumn)
            {
                // The bound RowCount - 2 makes the last pair rows RowCount-3 and RowCount-2. For
                // example, with 6 rows and start index 1, the pairs are 1–2, 2–3 and 3–4.
                for (int a = (LonLatStartRow - 1); a < dataGridView1.RowCount - 2; a++)
                {
                    // Convert.ToString turns a null cell into an empty string, so a null or blank
                    // longitude or latitude in either row skips that pair.
                    if (Convert.ToString(dataGridView1[LongitudeColumn, a].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, a].Value).Trim() != "" && Convert.ToString(dataGridView1[LongitudeColumn, a + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, a + 1].Value).Trim() != "")
                    {

                        // The name joins the two row names with 到. Both vertices get the
                        // LineHightNumbericUpdown height, and the altitude mode is
                        // LineModecomboBox1's text.
                        kmldata = conplacemarkname + creatpointname(a) + "到" + creatpointname(a + 1) + condescriptiontxt + des + "</description>" +
                                     "<styleUrl>#lineshare</styleUrl>" +
                                     "<LineString><tessellate>1</tessellate>" +
                                     "<altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, (a)].Value.ToString() + "," + dataGridView1[LatitudeColumn, (a)].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + " " + dataGridView1[LongitudeColumn, a + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, a + 1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() +
                                    lineplaceend;
                        linecolcet = linecolcet + kmldata;





                    }
                }
                // kmldata now holds every segment, and the per-row mode below appends its
                // placemarks after them.
                kmldata = linecolcet;


            }



            if (isinsamexls)
            {
                for (int a = (LonLatStartRow - 1); a < dataGridView1.RowCount; a++)
                {
                    if (dataGridView1[LonLatColumn, a].Value != null && dataGridView1[LonLatColumn, a].Value.ToString().Trim() != "")
                    {
                        // Entries are appended to whatever des already holds: the starting value
                        // for the first row, and for later rows the advertisement set at the end
                        // of the previous iteration.
                        for (int b = 0; b < pointdescriptionarray.Count; b++)
                        {
                            des += "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[b])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[b]), a].Value.ToString()) + "</hr>";
                        }

                        // Style and altitude come straight from the chosen columns with no
                        // fallbacks, so every qualifying row needs those cells filled.
                        linestyletxt = linestyletxt + creatpolygonStyle("polygonstyle" + a, dataGridView1[PolygonOuterLineColor, a].Value.ToString(), dataGridView1[PolygonOuterLineWidth, a].Value.ToString(), dataGridView1[PolygonFillColor, a].Value.ToString());
                        kmldata = kmldata + this.creatpolygonplacemark(this.creatpointname(a), des, "polygonstyle" + a, dataGridView1[PolygonAltitude, a].Value.ToString(), dataGridView1[LonLatColumn, a].Value.ToString());//创建多边形的地点位置

                        des = advertisement;
                    }
                }

            }






            // Styles come before placemarks. With neither mode active, both are empty and an empty
            // string is returned.
            return linestyletxt + kmldata;




        }




        /// <summary>
        /// For each name in xlsnametag, finds the first equal entry in firstxlsname for the trimmed
        /// name. It then writes a KML file holding one line from startlon/startlat at the same
        /// position to firstlon/firstlat at the found index, both at altitude 0.
        /// </summary>
        public void createbridge(string targetdirectory)
        {

            for (int a = 0; a < xlsnametag.Count; a++) //首次xls循环
            {
                index = firstxlsname.IndexOf(xlsnametag[a].ToString().Trim());
                // Names with no match write no file, so file numbers follow positions in
                // xlsnametag and can have gaps. For example, xlsnametag A, B with only B in
                // firstxlsname writes only bridage1.kml.
                if (index != -1)
                {
                    string fullkml = cr.pointandlinehead + cr.creatsimpleline("", "", "", startlon[a].ToString() + "," + startlat[a].ToString() + ",0 " + firstlon[index].ToString() + "," + firstlat[index].ToString() + ",0") + cr.pointandlineend;

                    // Files are named bridage plus the position, joined to targetdirectory with a
                    // backslash, and overwrite any file of the same name.
                    File.WriteAllText(targetdirectory + "\\bridage" + a.ToString() + ".kml", fullkml);
                }
            }
        }
    }
}
