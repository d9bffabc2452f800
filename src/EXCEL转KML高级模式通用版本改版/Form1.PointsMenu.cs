/*
 * Turns the rows of dataGridView1 into KML point placemarks and saves them, with their icon files,
 * as a KMZ. Column choices are first copied from the combos and checked lists into form fields,
 * and a first pass totals the route length. With a category column chosen, adjacent rows with the
 * same category become named Folders, the KMZ is unpacked beside it and the loose KML is deleted.
 * Otherwise one flat document is written and kept as KML, optionally converted to other GIS
 * formats through gisconvert, and zipped. Shared form fields such as kmldata, IconSyle and pics
 * carry the text between steps, so kmldata and IconSyle are reset at the start and pics is emptied
 * after a save.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;


namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {


        /// 
        /// 建立点数据
        /// 
        /// 发送者
        /// 事件参数
        void 生成点ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The restricted-mode notice is informational only; there is no return here, so the
            // conversion still runs afterwards.
            if (cantuse)
            {
                // MessageBox.Show blocks until the user closes it, so the notice appears before
                // any input is read. cantuse governs only this notice; whether the advertisement
                // is added to balloons depends on isreg further down.
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }
            // The button stays disabled for the whole run. Every early return below re-enables it,
            // and so does the finally block at the end, also after an exception.
            button3.Enabled = false;
            // There is no catch clause. An exception from a parse, a grid lookup or a file
            // operation leaves the handler, the finally block re-enables button3, and the closing
            // '已经生成点文件' message is not shown.
            try
            {
            //初始化数据索引
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // The row box is 1-based and this stores it minus one. The loops then start at
            // LonLatStartRow - 1. For example, a value of 3 in textBox6 makes the first processed
            // grid row index 1.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            // The placeholder text "未选定" marks a combo with no column chosen. Longitude and
            // latitude are both required before any row is read.
            if (LongitudeColumncomboBox1.Text == "未选定")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                // The early returns also skip the closing success message. The finally block would
                // re-enable the button anyway, so this line and its twin below only make that
                // explicit.
                button3.Enabled = true;
                return;
            }
            if (LatitudeColumncomboBox1.Text == "未选定")
            {
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }
            // SelectedIndex is used directly as a grid column index, so the combo items must stay
            // in the same order as the grid columns.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

            // Each style combo's SelectedIndex is taken as a column index in the same way. Whether
            // that column is actually used is decided later by comparing the combo's Text with
            // "未选定".
            AltColumn = AltcomBox.SelectedIndex;
            // These fields are ints used later as the column argument of dataGridView1[column,
            // row]. A combo with no selected item gives SelectedIndex -1, but each lookup sits
            // behind a test that the combo's Text is not '未选定'.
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

            // The category column index is stored even when no category is chosen. The grouped
            // branch below only runs when comboBox1kindtag.Text is not "未选定".
            kindtag = 
                comboBox1kindtag.SelectedIndex;
            //重置数据容器
            pointnamearray.Clear();
            // Each of these lists holds column indexes as strings made by i.ToString(), and the
            // loops below turn them back into ints with Convert.ToInt32. Clearing them drops the
            // previous run's choices.
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
           
            // These strings are built by repeated concatenation across the row loop. Without the
            // reset, a second click would carry the first run's placemarks and balloon text into
            // the new document.
            description = "";
            yyfg = "";
            kmldata = "";
            kmldata2 = "";
            // IconSyle gathers all style XML and is placed ahead of the placemarks or folders when
            // the document is assembled, so it has to start empty for each run.
            IconSyle = "";
            plackname = "";
          
            // The distance state is cleared before the first pass totals the route length into
            // starttoenddistance.
            distanceList.Clear();
            linedistance = 0;
            starttoenddistance = 0;
            // pointcolect holds the closed Folder blocks in grouped mode. It is added to with
            // Append and read with ToString at save time, so clearing it keeps an earlier run's
            // folders out of this document.
            pointcolect.Clear();
            //制作点名
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {

                // The item position i is stored as the column number, so the checked-list items
                // must be listed in the same order as the grid's columns.
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());

                }
            }
            //制作InnerText
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {

                // Checked description columns are used in list order. In grouped mode each becomes
                // an '<hr>' line; in ungrouped mode each becomes a table row.
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());

                }

            }
            //制作InnerPicture
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {

                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());

                }
            }
            //保存网页表格
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {

                // The order of the checked items here is the order in which the HTML tables appear
                // in each balloon.
                if (checkedListBoxTable.GetItemChecked(i))
                {
                    htmltablelist.Add(i.ToString());

                }
            }
            //确定目标excel编号，储存与targetexcellist
            for (int i = 0; i < targetexcelname.Items.Count; i++)
            {

                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());

                }


            }
            // distanceList is emptied again right before the first pass, so the pass never sees
            // entries from an earlier run.
            distanceList.Clear();
            linedistance = 0;

            // First pass: sum the length of every consecutive pair of rows into
            // starttoenddistance. The ungrouped branch needs this total to report each point's
            // remaining distance to the end of the route.
            for (int i = (LonLatStartRow - 1); i < dataGridView1.RowCount; i++)
            {
                // A cell's Value can be null, so the null test comes before ToString. A null
                // longitude skips the row without adding any length.
                if (dataGridView1[LongitudeColumn, i].Value != null)
                {
                    // Trim makes a cell that holds only spaces count as blank. For example, a
                    // latitude cell of ' ' keeps this row from starting a segment.
                    if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        // The coordinate format radio picks the parser: dmf2d, PTKdmf2d or
                        // RTKdmf2d. With none of them checked, the cell text is parsed as plain
                        // decimal degrees.
                        if (rB_dmsStyle.Checked)
                        {
                            // This guard keeps i + 1 inside the grid. The last row has no
                            // following point, so it adds no segment.
                            if (i < dataGridView1.RowCount - 1)
                            {
                                // A segment is counted only when the next row also has both
                                // coordinates. A blank row therefore splits the route without
                                // adding length.
                                if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    // GetDistance takes latitude before longitude for each point,
                                    // while the KML coordinates below are written longitude first.
                                    linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                        Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),
                                        Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                        Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    // For three rows A, B and C with segments of 100 and 150, the
                                    // total becomes 250. With a blank row between B and C, only
                                    // the first segment is counted and the total stays 100.
                                    starttoenddistance = starttoenddistance + linedistance;
                                }
                            }
                        }
                        else if (rb_dfmne.Checked)
                        {
                            if (i < dataGridView1.RowCount - 1)
                            {
                                if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                        Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),
                                        Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                        Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    starttoenddistance = starttoenddistance + linedistance;
                                }
                            }
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            if (i < dataGridView1.RowCount - 1)
                            {
                                if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    // Only the parser differs from the two branches above; the
                                    // guards and the summing are the same.
                                    linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                        Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),
                                        Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                        Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    starttoenddistance = starttoenddistance + linedistance;
                                }
                            }
                        }
                        else
                        {
                            if (i < dataGridView1.RowCount - 1)
                            {
                                if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble((dataGridView1[LatitudeColumn, i].Value.ToString())),
                                        Convert.ToDouble((dataGridView1[LongitudeColumn, i].Value.ToString())),
                                        Convert.ToDouble((dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                        Convert.ToDouble((dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                    // Each branch adds to the same running total. The radio
                                    // buttons do not change during the run, so every row uses the
                                    // same branch.
                                    starttoenddistance = starttoenddistance + linedistance;
                                }
                            }
                        }
                    }
                }
            }
            // The per-segment list is cleared again so the ungrouped pass rebuilds it from its
            // first row.
            distanceList.Clear();
            linedistance = 0;
            // Grouped mode: consecutive rows that share a category value go into one KML Folder
            // named after that value. A change of value closes the current folder and opens a new
            // one.
            if (comboBox1kindtag.Text != "未选定")
            {
                // The first folder's name is seeded from the start row of the category column.
                temp1 = dataGridView1[kindtag, LonLatStartRow - 1].Value.ToString();
                // This loop stops one row before RowCount, so the grid's final row is not visited
                // in grouped mode.
                for (int i = (LonLatStartRow - 1); i < dataGridView1.RowCount - 1; i++)
                {

                    // Only adjacent rows are grouped. A value that appears again after a different
                    // one starts a second folder with the same name.
                    if (dataGridView1[kindtag, i].Value.ToString() == temp1)
                    {

                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            // Within the current folder, a row whose coordinates are blank adds no
                            // placemark text.
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // creatpointname(i) supplies the placemark name, which is also the
                                // prefix of the per-row style ids. For example, a row at index 5
                                // named 'A' gets the pair id 'A5号塔'. The row index keeps ids
                                // distinct when names repeat.
                                plackname = creatpointname(i);
                                // yyfg is the styleUrl target for this placemark. Shared-icon mode
                                // points every placemark at the single style "ABC". Otherwise the
                                // id is built from the point name plus the row index, so each row
                                // gets its own style.
                                if (IsShareIconMode == false)
                                {
                                    // The id suffix chosen here must match the style appended for
                                    // the same row further down: '号塔' for the pair, or '号塔正常' for
                                    // the plain style. If they differ, the placemark refers to an
                                    // id that is not in the document.
                                    if (isHightlightMode == true)
                                    {
                                        // With checkBoxXmlStyle ticked, the style id is read from
                                        // a grid column, and the style XML itself also comes from
                                        // grid columns (see below).
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            // In XML-style mode the id is read from the
                                            // comboBoxPairStyletag column and used unchanged. That
                                            // column and the style XML columns read later
                                            // therefore have to agree on the id.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }
                                        else
                                        {
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }
                                    }
                                    else
                                    {
                                        // With highlight mode off, each row's placemark names its
                                        // single normal style directly.
                                        yyfg = plackname + i.ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // This id choice tests IsShareIconMode, while the style built
                                    // below tests ShareIconCheckedBox.Checked. The two have to
                                    // agree for every placemark to find the 'ABC' style.
                                    yyfg = "ABC";
                                }
                                // Two documents are built side by side. kmldata embeds pictures in
                                // the form used inside the KMZ, and kmldata2 uses
                                // creatpointinnerpicture.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                // For a column headed '塔号' whose cell holds 'N12', one pass adds
                                // '<hr>塔号:N12</hr>' to the balloon text.
                                for (int k = 0; k < pointdescriptionarray.Count; k++)
                                {
                                    // Each checked description column adds its header text and its
                                    // cell value to the balloon text.
                                    description = description + @"<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[k]), i].Value.ToString() + "</hr>";

                                }
                                for (int j = 0; j < htmltablelist.Count; j++)
                                {

                                    // Excel2Html gets the raw cell text of each table column, and
                                    // its result is appended straight after the description lines.
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[j]), i].Value.ToString());
                                }
                                // The advertisement text is appended unless the program is
                                // registered and checkBox1 is ticked.
                                if (!isreg)
                                {
                                    // The advertisement is added to every placemark's balloon, not
                                    // once per document, and sits after the HTML tables.
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    // A registered copy omits the advertisement only when
                                    // checkBox1 is ticked.
                                    if (!checkBox1.Checked)
                                    {
                                        description = description + System.Environment.NewLine + advertisement;
                                    }
                                }
                                // Longitude is written before latitude, as KML coordinates
                                // require, using the same parser as the distance pass.
                                if (rB_dmsStyle.Checked)
                                {
                                    // The pieces are joined in a fixed order: balloon head,
                                    // picture HTML, description, balloon end, style id, then
                                    // longitude, comma, latitude and qjzbsj. The style id goes
                                    // between cadatend and yyyy, so reordering these pieces
                                    // changes the markup around it.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked)
                                {
                                    // In this format both coordinates are written as PTKdmf2d
                                    // converts them, not as the cell text.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    // Decimal-degree cells are copied as text without parsing. The
                                    // coordinates written are the cell's ToString form, untrimmed.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            // The description is reset so the next row starts with an empty
                            // balloon.
                            description = "";
                            // Every style attribute follows the same rule. When the combo is
                            // "未选定", the value comes from the form control. Otherwise the row's
                            // cell is used, falling back to the form control when the cell is
                            // blank.
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                // ToHexColor turns the colour button's BackColor into the colour
                                // string written into the style.
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                // Only an empty or whitespace-only cell falls back to the button
                                // colour. Any other text is passed on without checking its format.
                                if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    // With checkBox5 ticked, the cell holds a level number that
                                    // getColorFromLevelNumber maps to a colour. Otherwise the cell
                                    // must already hold a KML colour string.
                                    if (checkBox5.Checked)

                                    {
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                    }
                                    else
                                    {
                                        // Without checkBox5, the colour cell's text goes into the
                                        // style unchanged.
                                        NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                    }
                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                                }

                            }//给共享图标预留的                            

                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                // The numeric control's decimal Value is turned into text with the
                                // current culture, so on some systems the scale can come out with
                                // a comma as the decimal separator.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    // With checkBox6 ticked, the cell value scales the icon: base
                                    // + cell / numericUpDown8 * numericUpDown6. For example, base
                                    // 1, cell 50, divisor 100 and factor 2 give 1 + 50 / 100 * 2 =
                                    // 2. A divisor of 0 throws DivideByZeroException, and
                                    // non-numeric cell text makes decimal.Parse throw.
                                    if (checkBox6.Checked)
                                    {
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();
                                    }
                                    else
                                    {
                                        // Without checkBox6 the cell text is used as the scale
                                        // itself. Here it is not trimmed, while the ungrouped
                                        // branch trims it.
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                    }
                                }
                                else
                                {
                                    // In scaled mode, a blank cell gives scale 0.0, which hides
                                    // the icon for that row.
                                    if (checkBox6.Checked)
                                    {
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString(); ;
                                    }
                                }

                            }//给共享图标预留的                            

                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // The style href uses only the file name, while the full path goes
                                // into pics. The files are zipped at the archive root, so the bare
                                // name resolves inside the KMZ.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                // The Contains check keeps each icon path in pics once, however
                                // many rows use it.
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    // The href keeps only the file name, while pics keeps the full
                                    // path for zipping. For example, a cell of 'icons\tower.png'
                                    // gives the href 'tower.png' and adds 'icons\tower.png' to
                                    // pics.
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                    if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                    }
                                }
                                else
                                {
                                    // A blank cell falls back to the form's icon, exactly as when
                                    // no href column is chosen.
                                    NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                    if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                    {
                                        pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                    }
                                }

                            }//给共享图标预留的 

                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    // Label colour cells are used as given. The checkBox5
                                    // level-number mapping applies to icon colour only.
                                    NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                                }

                            }

                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                // When checkBox6 is ticked, a blank cell hides the label with
                                // scale 0.0. A non-blank cell uses the form's label scale; the
                                // cell's own value is not used as a size.
                                if (checkBox6.Checked)
                                {
                                    if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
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

                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                // Highlight icon colour follows the normal-icon rule, without the
                                // level-number option.
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                                }

                            }

                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                                {
                                    // Highlight icon scale cells are copied as text. checkBox6
                                    // scaling applies only to the normal icon.
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }

                            }

                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                // This highlight-icon step runs whether or not highlight mode is
                                // on. The highlight icon file is therefore added to pics and
                                // packed into the KMZ in both modes.
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    }
                                }
                                else
                                {
                                    // A blank highlight href cell falls back to the file of the
                                    // highlight icon control.
                                    HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                    if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                    {
                                        pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                    }
                                }

                            } //如果 kmz文件的话用相对路径，如果kml文件就用绝对路径
                            // Highlight label colour and scale use the same cell-or-control rule,
                            // with no extra options.
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                                }

                            }

                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }

                            }

                            // Shared-icon mode overwrites IconSyle on every row with the one "ABC"
                            // style built from the form controls. Non-shared mode appends a style
                            // for each row.
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode == true)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor),
                                    NormalIconScale.Value.ToString(), Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()), ToHexColor(NormalLabelColorbutton8.BackColor),
                                    NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor),
                                    HiglightIconScal.Value.ToString(),
                                    Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()), ToHexColor(HiglightLabelColorbutton.BackColor),
                                    HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    // Without highlight mode only the normal-state values are
                                    // passed. The style keeps the id 'ABC', which the placemarks
                                    // name through yyfg.
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor),
                                   NormalIconScale.Value.ToString(), Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()), ToHexColor(NormalLabelColorbutton8.BackColor),
                                   NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {

                                // In non-shared mode IconSyle grows row by row. With generated
                                // styles it gains three per written row in highlight mode and one
                                // otherwise.
                                if (isHightlightMode == true)
                                {
                                    // This appends the per-row pair style plus its normal and
                                    // highlight styles. Their ids end in "号塔", "号塔正常" and "号塔高亮"
                                    // and share the prefix that yyfg references.
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        // For name 'A' at row 5 this appends the styles 'A5号塔',
                                        // 'A5号塔正常' and 'A5号塔高亮'. That row's yyfg is 'A5号塔', so the
                                        // placemark points at the pair.
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord,
                                        NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname
                                        + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // Style XML taken from grid cells is appended only if the
                                        // same text is not already present, so rows that share a
                                        // style emit it once.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    // Without highlight mode only the '号塔正常' style is appended,
                                    // which is the id yyfg was given for this case.
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord,
                                  NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }//非共享图标模式的样式循环
                        }
                    }
                    else
                    {
                        // The category changed. The folder collected so far is closed under the
                        // previous category name and moved into pointcolect, and temp1 switches to
                        // the new value.
                        kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                        // temp1 went into the folder name just above through
                        // SecurityElement.Escape, so a category such as 'A&B' appears as
                        // 'A&amp;B'. temp1 itself keeps the raw value for the comparisons.
                        temp1 = dataGridView1[kindtag, i].Value.ToString();
                        // pointcolect keeps the finished folders. kmldata only ever holds the
                        // folder currently being built.
                        pointcolect.Append(kmldata);
                        // With kmldata null, the next append still works because string
                        // concatenation treats null as an empty string. The new folder therefore
                        // starts with this row's placemark.
                        kmldata = null;
                        // The row that triggered the change is handled here with the same steps as
                        // the branch above, so it becomes the first placemark of the new folder.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {

                                plackname = creatpointname(i);
                                if (IsShareIconMode == false)
                                {
                                    if (isHightlightMode == true)
                                    {
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }
                                        else
                                        {
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }
                                    }
                                    else
                                    {
                                        yyfg = plackname + i.ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    yyfg = "ABC";
                                }
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                                for (int k = 0; k < pointdescriptionarray.Count; k++)
                                {
                                    description = description + @"<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[k]), i].Value.ToString() + "</hr>";

                                }
                                for (int j = 0; j < htmltablelist.Count; j++)
                                {

                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[j]), i].Value.ToString());
                                }
                                if (!isreg)
                                {
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                                else
                                {
                                    if (!checkBox1.Checked)
                                    {
                                        description = description + System.Environment.NewLine + advertisement;
                                    }
                                }
                                if (rB_dmsStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rb_dfmne.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else if (rbDMSLikeDStyle.Checked)
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                                }
                                else
                                {
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;
                                }
                            }
                            description = "";
                            // Styles still go into the single IconSyle, which is placed ahead of
                            // all folders; the folders hold placemarks only.
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked)

                                    {
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                    }
                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                                }

                            }//给共享图标预留的                            

                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked)
                                    {
                                        // The scaled icon size uses the same formula as the first
                                        // branch, with this row's cell.
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();

                                    }
                                    else
                                    {
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString(); ;
                                    }
                                }
                                else
                                {
                                    if (checkBox6.Checked)
                                    {
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString(); ;
                                    }
                                }

                            }//给共享图标预留的                            

                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {

                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                    // This branch adds the cell path without a Contains test.
                                    // Repeats in pics are removed by DedupStringList before the
                                    // zip is built.
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                }
                                else
                                {
                                    NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                    if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                    {
                                        pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                    }
                                }

                            }//给共享图标预留的 

                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                                }

                            }

                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                if (checkBox6.Checked)
                                {
                                    if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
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

                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                                }

                            }

                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }

                            }

                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                // The highlight icon path is added here and in the two branches
                                // below without a Contains test, once per row. DedupStringList
                                // removes the repeats before zipping.
                                pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                }
                                else
                                {
                                    HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }

                            } //如果 kmz文件的话用相对路径，如果kml文件就用绝对路径
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                                }

                            }

                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                            }

                            // Shared mode rebuilds the 'ABC' style from the form controls on this
                            // row too, so a category change does not affect it.
                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode == true)
                                {
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor),
                                    NormalIconScale.Value.ToString(), Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()), ToHexColor(NormalLabelColorbutton8.BackColor),
                                    NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor),
                                    HiglightIconScal.Value.ToString(),
                                    Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString()), ToHexColor(HiglightLabelColorbutton.BackColor),
                                    HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor),
                                   NormalIconScale.Value.ToString(), Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString()), ToHexColor(NormalLabelColorbutton8.BackColor),
                                   NormalLabelScale.Value.ToString());
                                }
                            }
                            else  //非共享图标样式循环
                            {

                                if (isHightlightMode == true)
                                {
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord,
                                      NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname
                                      + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                        }
                                    }
                                }

                                else
                                {
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord,
                                  NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }//非共享图标模式的样式循环
                        }
                    }

                }

                // The last open folder is closed after the loop, because no category change
                // follows it.
                kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                // After this append, pointcolect holds every folder in row order, ready to be
                // placed after the styles.
                pointcolect.Append(kmldata);
                // Only .kml is offered. The KMZ is derived from the chosen name afterwards.
                saveFileDialog1.Filter = "KML或KMZ文件|*.kml";
                // pics is cleared only inside this branch. After a cancel it still holds the icon
                // paths gathered in this run.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    // The document name is the chosen file name without extension. The style block
                    // is placed before all folders.
                    kmldata3 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + @"</name>" + IconSyle + pointcolect.ToString() + @"</Document></kml>";
                    kmldata2 = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + @"</name>" + IconSyle + pointcolect.ToString() + @"</Document></kml>";


                    string targetFileName = saveFileDialog1.FileName;
                    // The .kml extension is appended when it is missing. For example, "route.kmz"
                    // becomes "route.kmz.kml".
                    if (Path.GetExtension(targetFileName) != ".kml")
                    {
                        targetFileName = targetFileName + ".kml";
                    }
                    // The KML is written first so it can be zipped together with the icons.
                    File.WriteAllText(targetFileName, kmldata3, System.Text.Encoding.UTF8);
                    // Adding the KML to pics puts the document itself into the KMZ.
                    pics.Add(targetFileName);


                    // The archive is built up in memory from the added entries and written only
                    // when Save is called with the KMZ path.
                    Ionic.Zip.ZipFile zips = new Ionic.Zip.ZipFile();

                    // Duplicates are removed before zipping. AddFiles with an empty directory puts
                    // every file at the archive root, so one path listed twice would be added
                    // twice.
                    pics = DedupStringList(pics);
                    // The query exposes the paths as IEnumerable<string>, the form AddFiles
                    // accepts.
                    var filesToInclude = from file in pics.OfType<string>() select file;
                    zips.AddFiles(filesToInclude, "");
                    // The KMZ takes the KML's path with its extension changed, in the same folder.
                    zips.Save(Path.ChangeExtension(targetFileName, ".kmz"));
                    // The loose KML is deleted once zipped. unzip then unpacks the KMZ into a
                    // folder named after the file, beside it.
                    File.Delete(targetFileName);
                    // For 'out\route.kml' the KMZ is 'out\route.kmz', and it is unpacked into the
                    // folder 'out\route'.
                    unzip(Path.ChangeExtension(targetFileName, ".kmz"), Path.GetDirectoryName(targetFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(targetFileName));
                    // pics is shared state and is emptied so the next run does not re-pack this
                    // run's icons.
                    pics.Clear();
                }
                // This covers the grouped branch; the finally block enables the button again for
                // both branches.
                button3.Enabled = true;
            }
            else
            {
                //不按照分类来处理

                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {

                    // A row with no longitude value is skipped entirely. It adds no placemark, no
                    // style and no distance.
                    if (dataGridView1[LongitudeColumn, i].Value != null)
                    {
                        if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {

                            // Each kept row appends one placemark to kmldata and its style text to
                            // IconSyle before the loop moves on.
                            plackname = creatpointname(i);
                            if (IsShareIconMode == false)
                            {
                                if (isHightlightMode == true)
                                {
                                    if (checkBoxXmlStyle.Checked)
                                    {
                                        yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                    }
                                    else
                                    {
                                        yyfg = plackname + i.ToString() + "号塔";
                                    }
                                }
                                else
                                {
                                    // The id scheme matches grouped mode. The suffix again has to
                                    // match the style appended at the end of this row.
                                    yyfg = plackname + i.ToString() + "号塔正常";
                                }
                            }
                            else
                            {
                                yyfg = "ABC";
                            }
                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;
                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;
                            // For header '塔号' and value 'N12' this adds
                            // '<tr><td>塔号</td><td>N12</td></tr>'.
                            for (int k = 0; k < pointdescriptionarray.Count; k++)
                            {
                                // In this mode each description column becomes a table row with
                                // the header in one cell and the value in the other.
                                description = description + @"<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[k])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[k]), i].Value.ToString() + "</td></tr>";

                            }

                            // The rows are wrapped in a bordered table before the HTML tables and
                            // the advertisement are appended.
                            description = @"<table border=""1"">" + description + "</table>";

                            // HTML tables from the table columns follow the attribute table rather
                            // than sitting inside it.
                            for (int j = 0; j < htmltablelist.Count; j++)
                            {

                                description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[j]), i].Value.ToString());
                            }
                            if (!isreg)
                            {
                                // The advertisement ends up after the tables. Distance text, when
                                // enabled, is prepended later and so sits before everything else.
                                description = description + System.Environment.NewLine + advertisement;
                            }
                            else
                            {
                                if (!checkBox1.Checked)
                                {
                                    description = description + System.Environment.NewLine + advertisement;
                                }
                            }
                            // Without an altitude column the height is written as 0. The
                            // altitudeMode text comes from comboBox2 either way.
                            if (AltcomBox.Text == "未选定")
                            {
                                // altText closes the coordinates, Point and Placemark elements, so
                                // it must be the last piece appended for a row.
                                altText = @",0</coordinates><altitudeMode>" + comboBox2.Text + @"</altitudeMode></Point></Placemark>";
                            }
                            else
                            {
                                // The altitude cell text is inserted as-is after a comma. For
                                // example, a cell of '35' makes the coordinates end in ',35'.
                                altText = @"," + dataGridView1[AltColumn, i].Value.ToString() + @"</coordinates><altitudeMode>" + comboBox2.Text + @"</altitudeMode></Point></Placemark>";
                            }
                            if (rB_dmsStyle.Checked)
                            {
                                // The segment to the next row is measured again with the same
                                // guards as the first pass. distanceList therefore grows in step
                                // with the segments summed into starttoenddistance.
                                if (i < dataGridView1.RowCount - 1)
                                {
                                    if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                    {
                                        // GetDistance receives the current point and then the next
                                        // one, latitude first. linedistance is the gap to the next
                                        // row and is shown as '距离下一点'.
                                        linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                            Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),
                                            Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                            Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                        // distanceList holds every segment measured so far, this
                                        // one last. Summing all but the last gives the distance
                                        // from the start to this point. For example, with the list
                                        // [100, 150, 200] the third point is 250 m from the start.
                                        // Its distance to the end is starttoenddistance minus 250.
                                        distanceList.Add(linedistance);
                                        for (int j = 0; j < distanceList.Count - 1; j++)
                                        {
                                            fulldistance = fulldistance + (double)distanceList[j];
                                        }
                                        // The distance lines are prepended to the description, so
                                        // they appear above the attribute table.
                                        if (distance_checkBox.Checked)
                                            description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                        // fulldistance is reset because it is rebuilt from
                                        // distanceList on every row rather than carried forward.
                                        fulldistance = 0;
                                    }
                                }
                                // The last row, or a row before a blank one, gets no distance text
                                // but is still written as a placemark.
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;

                            }
                            else if (rb_dfmne.Checked)
                            {
                                if (i < dataGridView1.RowCount - 1)
                                {
                                    if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                    {
                                        linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                            Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),
                                            Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                            Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                        // The bookkeeping is the same as in the first format
                                        // branch, with PTKdmf2d parsing the cells.
                                        distanceList.Add(linedistance);
                                        for (int j = 0; j < distanceList.Count - 1; j++)
                                        {
                                            fulldistance = fulldistance + (double)distanceList[j];
                                        }
                                        if (distance_checkBox.Checked)
                                            description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                        fulldistance = 0;
                                    }
                                }
                                // Each format branch writes its placemark outside the segment
                                // checks, so every kept row is written once whether or not it got
                                // distance text.
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                            }
                            else if (rbDMSLikeDStyle.Checked)
                            {
                                if (i < dataGridView1.RowCount - 1)
                                {
                                    if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                    {
                                        linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())),
                                            Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())),
                                            Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                            Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                        distanceList.Add(linedistance);
                                        for (int j = 0; j < distanceList.Count - 1; j++)
                                        {
                                            fulldistance = fulldistance + (double)distanceList[j];
                                        }
                                        if (distance_checkBox.Checked)
                                            description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                        fulldistance = 0;
                                    }
                                }
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;

                            }
                            else
                            {
                                if (i < dataGridView1.RowCount - 1)
                                {
                                    if (Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                                    {
                                        linedistance = GetDistance(Convert.ToDouble((dataGridView1[LatitudeColumn, i].Value.ToString())),
                                            Convert.ToDouble((dataGridView1[LongitudeColumn, i].Value.ToString())),
                                            Convert.ToDouble((dataGridView1[LatitudeColumn, i + 1].Value.ToString())),
                                            Convert.ToDouble((dataGridView1[LongitudeColumn, i + 1].Value.ToString())));
                                        distanceList.Add(linedistance);
                                        for (int j = 0; j < distanceList.Count - 1; j++)
                                        {
                                            fulldistance = fulldistance + (double)distanceList[j];
                                        }
                                        if (distance_checkBox.Checked)
                                            description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;
                                        fulldistance = 0;
                                    }
                                }
                                // Plain decimal cells are written without parsing, as in grouped
                                // mode, but end with altText instead of qjzbsj.
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i) + description + cadatend + yyfg + yyyy + (dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + (dataGridView1[LatitudeColumn, i].Value.ToString()) + altText;
                            }

                            // The next row's table rows are concatenated onto description and
                            // wrapped in <table>, so description has to start empty.
                            description = "";
                            if (NormalIconColorcomboBox7.Text == "未选定")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked)

                                    {
                                        NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                    }
                                    else
                                    {
                                        NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                    }
                                }
                                else
                                {
                                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                                }

                            }//给共享图标预留的                            

                            if (NormalIconScalcomboBox6.Text == "未选定")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked)
                                    {
                                        // For base 0.5, cell 30, divisor 60 and factor 3, this
                                        // gives 0.5 + 30 / 60 * 3 = 2.0.
                                        NormalIconScald = (NormalIconScale.Value + decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value * numericUpDown6.Value).ToString();

                                    }
                                    else
                                    {
                                        // The cell text is trimmed here before being used as the
                                        // scale.
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString().Trim(); ;
                                    }
                                }
                                else
                                {
                                    if (checkBox6.Checked)
                                    {
                                        NormalIconScald = "0.0";
                                    }
                                    else
                                    {
                                        NormalIconScald = NormalIconScale.Value.ToString(); ;
                                    }
                                }

                            }//给共享图标预留的                            

                            if (NormalIconHrefcomboBox5.Text == "未选定")
                            {
                                // With no href column chosen, the form icon's Tag is used as the
                                // path, so the control's BackgroundImage must carry a Tag holding
                                // a file path.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());

                                }
                            }
                            else
                            {
                                // A local path is reduced to its file name for the href and packed
                                // into the KMZ. A "http:" or "https:" value is not packed and
                                // falls to the last branch, which uses it unchanged as the href.
                                if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "" && dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("http:") == false && dataGridView1[NormalIconHref, i].Value.ToString().StartsWith("https:") == false)
                                {
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                    if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                    }
                                }
                                else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim("".ToCharArray()) == "")
                                {
                                    NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                    if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                    {
                                        pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                    }
                                }
                                else
                                {
                                    // A web address is kept whole as the href and is never added
                                    // to pics, so that icon is not packed into the KMZ.
                                    NormalIconHrefd = dataGridView1[NormalIconHref, i].Value.ToString();
                                }


                            }//给共享图标预留的 

                            if (NormalLabelColorcomboBox1.Text == "未选定")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                                }

                            }

                            if (NormalLabelScalcomboBox3.Text == "未选定")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else
                            {
                                if (checkBox6.Checked)
                                {
                                    if (dataGridView1[NormalLabelScal, i].Value.ToString().Trim() != "")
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

                            if (HighlightIconColorcomboBox9.Text == "未选定")
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                                }

                            }

                            if (HighlightIconScalecomboBox8.Text == "未选定")
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }

                            }

                            if (HighlightIconHrefcomboBox4.Text == "未选定")
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else
                            {
                                // This test trims the cell before checking the prefix, while the
                                // normal-icon test does not. A value that starts with a space and
                                // then 'http:' counts as a web address here but as a local path
                                // there.
                                if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "" && dataGridView1[HighlightIconHref, i].Value.ToString().Trim().StartsWith("http:") != true && dataGridView1[HighlightIconHref, i].Value.ToString().Trim().StartsWith("https:") != true)
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    }
                                }
                                else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim("".ToCharArray()) == "")
                                {
                                    HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                    if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                    {
                                        pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                    }
                                }
                                else
                                {
                                    // A web address for the highlight icon is also kept whole and
                                    // not packed.
                                    HighlightIconHrefd = dataGridView1[HighlightIconHref, i].Value.ToString();
                                }

                            } //如果 kmz文件的话用相对路径，如果kml文件就用绝对路径
                            if (HighlightLabelColorcomboBox11.Text == "未选定")
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                                }

                            }

                            if (HighlightLabelScalecomboBox10.Text == "未选定")
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else
                            {
                                if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }

                            }

                            if (ShareIconCheckedBox.Checked)
                            {
                                if (isHightlightMode == true)
                                {
                                    // In shared mode the "ABC" style takes the hrefs resolved
                                    // above, NormalIconHrefd and HighlightIconHrefd, rather than
                                    // the control Tags. So a web address from the last row is kept
                                    // as-is.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor),
                                    NormalIconScale.Value.ToString(),
                                    NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor),
                                    NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor),
                                    HiglightIconScal.Value.ToString(),
                                    HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor),
                                    HiglightLabelScal.Value.ToString());
                                }
                                else
                                {
                                    // IconSyle is reassigned on every row, so the shared style
                                    // keeps the NormalIconHrefd of the last processed row.
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor),
                                   NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor),
                                   NormalLabelScale.Value.ToString());
                                }
                            }
                            else
                            {

                                if (isHightlightMode == true)
                                {
                                    if (!checkBoxXmlStyle.Checked)
                                    {
                                        // These per-row styles use the hrefs resolved above, which
                                        // may be a bare file name or a whole web address.
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord,
                                     NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald) + creatzdyplacemarkstyle(plackname
                                     + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);
                                    }
                                    else
                                    {
                                        // Contains is a substring test over all the style text so
                                        // far. A cell whose XML already occurs inside a longer
                                        // block is therefore not appended again.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord,
                                  NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }
                            }//非共享图标模式的样式循环

                        }

                    }  //处理空行


                }

                // The save name defaults to textBox4's file name without its extension.
                saveFileDialog1.Filter = "KML&KMZ文件|*.kml;*.kmz";
                saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(textBox4.Text);
                // The filter offers .kml and .kmz, but the file written below always ends in
                // '.kml'.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    // The whole document is assembled once, after the loop, with all styles before
                    // all placemarks.
                    kmldata = kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + @"</name>" + IconSyle + kmldata + @"</Document></kml>";



                    string targetFileName = saveFileDialog1.FileName;
                    // The comparison is case-sensitive, so a chosen 'route.KML' becomes
                    // 'route.KML.kml'.
                    if (Path.GetExtension(targetFileName) != ".kml")
                    {
                        targetFileName = targetFileName + ".kml";
                    }
                    // File.WriteAllText replaces any existing file with this name, and
                    // Encoding.UTF8 writes a byte order mark at its start.
                    File.WriteAllText(targetFileName, kmldata, System.Text.Encoding.UTF8);
                    // A pinyin form of the file name is used for the copies handed to the GIS
                    // conversion and for its output folder names.
                    string targetFileNamepinyin = MyPinYin.PinYinConverter.Get(Path.GetFileName(targetFileName));
                    // The converted name is made from the whole file name, extension included. It
                    // is reused as-is for the copy beside the KML, for the gisTemp copy and for
                    // the folder names.
                    string targetFileNamepinyin2 = Path.GetDirectoryName(targetFileName) + Path.DirectorySeparatorChar + targetFileNamepinyin;
                    // A second copy of the KML, under the pinyin name, is written beside the
                    // chosen file. This copy is what gets zipped.
                    File.WriteAllText(targetFileNamepinyin2, kmldata, System.Text.Encoding.UTF8);
                    // The copy in gisTemp is the input file for every convertGisFile call below.
                    File.WriteAllText(gisTemp + Path.DirectorySeparatorChar + targetFileNamepinyin, kmldata, System.Text.Encoding.UTF8);
                    // Each target folder is a subfolder named after the converted file name, under
                    // its own convertPath root, and its path is kept in a form field.
                    targetShpFolder = convertPathShpPoint + Path.DirectorySeparatorChar + targetFileNamepinyin;
                    // The output folders for every format are created whether or not that format
                    // is ticked.
                    if (!Directory.Exists(targetShpFolder))
                    {
                        // Directory.CreateDirectory also creates any missing parent folders on the
                        // way.
                        Directory.CreateDirectory(targetShpFolder);
                    }
                    targetCadFolder = convertPathCadPoint + Path.DirectorySeparatorChar + targetFileNamepinyin;
                    if (!Directory.Exists(targetCadFolder))
                    {
                        Directory.CreateDirectory(targetCadFolder);
                    }
                    targetKmlFolder = convertPathKmlPoint + Path.DirectorySeparatorChar + targetFileNamepinyin;
                    if (!Directory.Exists(targetKmlFolder))
                    {
                        Directory.CreateDirectory(targetKmlFolder);
                    }
                    targetGmlFolder = convertPathGmlPoint + Path.DirectorySeparatorChar + targetFileNamepinyin;
                    if (!Directory.Exists(targetGmlFolder))
                    {
                        Directory.CreateDirectory(targetGmlFolder);
                    }
                    targetGpxFolder = convertPathGpxPoint + Path.DirectorySeparatorChar + targetFileNamepinyin;
                    if (!Directory.Exists(targetGpxFolder))
                    {
                        Directory.CreateDirectory(targetGpxFolder);
                    }
                    targetMapinfoFolder = convertPathMapinfoPoint + Path.DirectorySeparatorChar + targetFileNamepinyin;
                    if (!Directory.Exists(targetMapinfoFolder))
                    {
                        Directory.CreateDirectory(targetMapinfoFolder);
                    }
                    // The format is passed as the Description text of the ogr2ogr.filetype value.
                    // Path.ChangeExtension swaps the '.kml' of the converted name for the format's
                    // extension, so 'x.kml' becomes 'x.shp'.
                    if (checkBox8.Checked)
                    {


                        // The converted file takes the pinyin name inside its format folder. The
                        // folder is then renamed to sit beside the KML, with a suffix naming the
                        // format.
                        gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.shp), Path.ChangeExtension(targetShpFolder + Path.DirectorySeparatorChar + targetFileNamepinyin, ".shp"), gisTemp + Path.DirectorySeparatorChar + targetFileNamepinyin);
                        // A folder with that name left there by an earlier run is replaced.
                        MoveFolderReplacing(targetShpFolder, Path.GetDirectoryName(targetFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(targetFileName) + "Shp文件");
                    }

                    // DXF export repeats the shapefile steps with the CAD folder. For '路线.kml'
                    // saved in 'out', the moved result folder is 'out\路线CAD文件'.
                    if (checkBox9.Checked)
                    {


                        gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.dxf), Path.ChangeExtension(targetCadFolder + Path.DirectorySeparatorChar + targetFileNamepinyin, ".dxf"), gisTemp + Path.DirectorySeparatorChar + targetFileNamepinyin);
                        MoveFolderReplacing(targetCadFolder, Path.GetDirectoryName(targetFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(targetFileName) + "CAD文件");
                    }
                    // The formats run one after another and independently. Each reads only the
                    // gisTemp copy written above, so any combination of boxes can be ticked.
                    if (checkBox10.Checked)
                    {


                        gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gml), Path.ChangeExtension(targetGmlFolder + Path.DirectorySeparatorChar + targetFileNamepinyin, ".gml"), gisTemp + Path.DirectorySeparatorChar + targetFileNamepinyin);
                        MoveFolderReplacing(targetGmlFolder, Path.GetDirectoryName(targetFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(targetFileName) + "GML文件");
                    }
                    if (checkBox11.Checked)
                    {


                        gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gpx), Path.ChangeExtension(targetGpxFolder + Path.DirectorySeparatorChar + targetFileNamepinyin, ".gpx"), gisTemp + Path.DirectorySeparatorChar + targetFileNamepinyin);
                        MoveFolderReplacing(targetGpxFolder, Path.GetDirectoryName(targetFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(targetFileName) + "Gpx文件");
                    }
                    if (checkBox12.Checked)
                    {
                        // MapInfo output is named with '.tab', and the moved folder gets the
                        // 'Mapinfo文件' suffix.
                        gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.mapinfo), Path.ChangeExtension(targetMapinfoFolder + Path.DirectorySeparatorChar + targetFileNamepinyin, ".tab"), gisTemp + Path.DirectorySeparatorChar + targetFileNamepinyin);
                        MoveFolderReplacing(targetMapinfoFolder, Path.GetDirectoryName(targetFileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(targetFileName) + "Mapinfo文件");
                    }

                    // The pinyin-named copy, not the original-named KML, is the document packed
                    // into the KMZ.
                    pics.Add(targetFileNamepinyin2);


                    Ionic.Zip.ZipFile zips = new Ionic.Zip.ZipFile();

                    // The converted-name KML and all icon paths go through the same dedup, so an
                    // icon path added from several rows is packed once.
                    pics = DedupStringList(pics);
                    var filesToInclude = from file in pics.OfType<string>() select file;
                    zips.AddFiles(filesToInclude, "");
                    // The KMZ takes the chosen name. The original-named .kml stays on disk beside
                    // it.
                    zips.Save(Path.ChangeExtension(targetFileName, ".kmz"));
                    // Only the pinyin copy is removed after zipping.
                    File.Delete(targetFileNamepinyin2);



                    // The gisTemp copy and the folders of unticked formats stay on disk; only pics
                    // is reset here.
                    pics.Clear();
                }
            }
            // This message is shown in both modes, including when the save dialog was cancelled.
            MessageBox.Show("已经生成点文件");
            }
            finally
            {
                // This runs on every exit from the try block: normal end, early returns and
                // exceptions alike.
                button3.Enabled = true;
            }
        }

      
    }
}
