#region 命名空间
//标准命名空间开始
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.ServiceModel;
using System.Web;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Security;
using System.Xml.Serialization;
using ACCESS连接类;
using Excel = Microsoft.Office.Interop.Excel;
using Exif;
using EXIF;
using EXIF元数据处理;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GT;
using GT.GPSRectify;
using GT.GPSRectify.EposObj;
using ICSharpCode.SharpZipLib.Checksums;
using ICSharpCode.SharpZipLib.Zip;
using Icon = System.Drawing.Icon;
using ImageGlass.ThumbBar;
using Interop.EARTHLib;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using NPOI.HPSF;
using NPOI.HSSF.Util;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using OpenExcel;
using Point = System.Drawing.Point;
using SQLiteHelperTestApp;
using System.Windows.Forms;
using 大地坐标解算基站扇区坐标生成2014._4._12;
//标准命名空间结束

#endregion

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        #region 创建端CADATA

        /// <summary>
        /// Builds the placemark and style text for every usable grid row and returns styles
        /// followed by placemarks. picwidth and picheight are passed only to
        /// creatpointinnerpictureforkmz; the other picture builder takes the row alone. Returns
        /// null when the copy is unregistered or when no longitude or latitude column is chosen.
        /// </summary>
        public string createPointStyleAndData20151021(int picwidth,int picheight)
        {
            // When cantuse is true the method stops before it reads any input or clears any
            // buffer. Fields such as kmldata, IconSyle and description keep whatever an earlier
            // run left in them, and the caller gets null, which it has to check for before writing
            // output.
            if (cantuse )
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
                // Null is the only sign of this early stop. No exception is raised and button3 is
                // left as it was, unlike the two column checks below, which turn it back on.
                return null;
            }
             // LonLatStartRow is the one-based row typed by the user, minus one. The loops start
             // one row earlier again, at LonLatStartRow minus 1. For an input of 3, scanning
             // begins at grid index 1.
             TablehasLonStart =Convert.ToInt32( textBox1.Text);
            // Convert.ToInt32 throws FormatException when either box holds text that is not a
            // whole number, and both boxes are parsed before any column check. The loops start at
            // LonLatStartRow minus 1, so an input of 1 gives a first index of -1 and the grid
            // indexer throws on that row. The smallest input that starts reading at grid index 0
            // is 2.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;
            #region 列索引获取

            // "无" means none. A missing longitude or latitude column ends the run early and turns
            // the start button back on, so the user can choose columns and try again.
            if (LongitudeColumncomboBox1.Text == "无")
            {
                // This test runs before the latitude test. With both columns unset, the user sees
                // only this message, and the latitude message appears on the next attempt once
                // longitude is chosen.
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                button3.Enabled = true;
                return null;

            }
            // Ends the same way as the longitude check: null is returned and button3 is turned
            // back on, and no buffer or list has been touched yet.
            if (LatitudeColumncomboBox1.Text == "无")
            {
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return null;
            }
            // These SelectedIndex values are used directly as grid column indexes. This assumes
            // each combo box lists the grid columns in the same order as the grid itself.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            // Each style column index is read from a row only when the matching combo box text is
            // not "无". A box that shows other text with no item selected gives -1, and reading
            // column -1 throws. All indexes are captured once here, so every row in this run reads
            // the same columns.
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
            #endregion
            // kindtag is the category column. It is used only when the category combo box is not
            // "无".
            kindtag = comboBox1kindtag.SelectedIndex;
            // The selection lists and the text buffers are cleared first, because they are form
            // fields kept from any earlier run. pics and pointcolect are not cleared here, so they
            // keep items from an earlier run.
            pointnamearray.Clear();
            // Each list is refilled from the checked boxes just below, so a box that was unchecked
            // since the last run no longer adds a column.
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            // description is appended to for each emitted row and emptied in each row's style
            // block. Starting empty keeps the first visited row from carrying text over from the
            // previous run.
            description = "";
            yyfg = "";
            // Both placemark buffers grow by string concatenation for each emitted row, so they
            // must start empty. In grouped mode kmldata holds only the current group's placemarks
            // until it is wrapped in a folder.
            kmldata = "";
            kmldata2 = "";
            // In per-row mode IconSyle gathers one style entry per row. In shared mode it is
            // overwritten on each row. Either way it is the first part of the returned text.
            IconSyle = "";
            // On a row with blank coordinates plackname is not recomputed, but the style block
            // still uses it. After this reset, a leading row with blank coordinates at grid index
            // 0 gets a style id made of the index and suffix alone, "0号塔正常".
            plackname = "";
            #region baohan

            // Each checked list stores column indexes as strings. These are parsed back with
            // Convert.ToInt32 when the description is built.
            for (int f = 0; f < IconNameColumns.Items.Count; f++)
            {
                // The value stored is the list position f as text, not the item's caption. So the
                // list's order has to follow the grid's column order for a position to name the
                // right column.
                if (IconNameColumns.GetItemChecked(f))
                {
                    pointnamearray.Add(f.ToString());
                }
            }

            // Positions are added in ascending order, so description lines come out in list order,
            // not in the order the boxes were ticked.
            for (int f = 0; f < IconInnerTextColumns.Items.Count; f++)
            {
                if (IconInnerTextColumns.GetItemChecked(f))
                {

                    pointdescriptionarray.Add(f.ToString());

                }

            }

            // pointpicturearray is refilled here but not read again in this method body.
            for (int f = 0; f < IconInnerImageColumns.Items.Count; f++)
            {

                if (IconInnerImageColumns.GetItemChecked(f))
                {
                    pointpicturearray.Add(f.ToString());
                }

            }
            #region 目标excel

            // Each checked position is a column whose cell text is passed to Excel2Html for every
            // emitted placemark, in ascending position order.
            for (int f = 0; f < checkedListBoxTable.Items.Count; f++)
            {

                if (checkedListBoxTable.GetItemChecked(f))
                {
                    htmltablelist.Add(f.ToString());

                }

            }

            // targetexcellist is refilled here and not read again in this method body.
            for (int f = 0; f < targetexcelname.Items.Count; f++)
            {

                if (targetexcelname.GetItemChecked(f))
                {
                    targetexcellist.Add(f.ToString());
                }

            }

            #endregion 目标excel
            #region 开始累距
            // Only the second pass adds legs to distanceList, one per measured row. Clearing it
            // here as well keeps the list empty between the passes whatever an earlier run left.
            distanceList.Clear();
            linedistance = 0;
            // The first pass only totals the whole route into starttoenddistance, so each point
            // can later report how far it is from the end. The second pass needs this total before
            // it can subtract. Nothing here resets starttoenddistance, so a second run adds to the
            // previous total.
            for (int h = LonLatStartRow - 1; h < dataGridView1.RowCount; h++)
            {
                // This pass uses the same start row, the same converter choice and the same
                // two-row blank test as the ungrouped pass below. That keeps the total equal to
                // the sum of the legs that pass will record. It runs in grouped mode too, though
                // only the ungrouped branch reads the total.
                if (dataGridView1[LongitudeColumn, h].Value != null)
                {
                    // Only the longitude cell was tested for null, so on a row with a longitude
                    // the latitude cell must be non-null for this test to run.
                    if (dataGridView1[LongitudeColumn, h].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, h].Value.ToString().Trim() != "")
                    {
                        // The format boxes are tested in a fixed order: DMS, then PTK, then RTK,
                        // then plain decimal degrees. If more than one is checked, the first in
                        // that order picks the converter for both distance passes and for the
                        // placemark coordinates.
                        if (checkBox5DMS.Checked)
                        {
                            // A segment is measured only when the next row exists and has both
                            // coordinates. A blank row breaks the chain, and that gap adds no
                            // distance.
                            if (h < dataGridView1.RowCount - 1)
                            {
                                // Only the DMS branch null-checks the next row's cells before
                                // calling ToString, so a trailing row with null cells is passed
                                // over quietly in this mode.
                                if (dataGridView1[LongitudeColumn, h + 1].Value != null && dataGridView1[LatitudeColumn, h + 1].Value != null && dataGridView1[LongitudeColumn, h + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, h + 1].Value.ToString().Trim() != "")
                                {
                                    // GetDistance takes latitude before longitude for both points,
                                    // while the placemark coordinates below are written longitude
                                    // first.
                                    linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, h].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, h].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, h + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, h + 1].Value.ToString())));//求出两坐标的距离
                                    // Worked example: three consecutive points 100 m and 250 m
                                    // apart. The first row adds 100 and the second adds 250. The
                                    // third adds nothing because its next row is past the end or
                                    // blank, leaving a total of 350.
                                    starttoenddistance = starttoenddistance + linedistance;
                                }
                            }
                        }
                        else if (PTKcheckBox5.Checked)
                        {
                            if (h < dataGridView1.RowCount - 1)
                            {
                                // Unlike the DMS branch, this test calls ToString on the next
                                // row's cells directly. In PTK mode those cells must be non-null,
                                // though an empty string is accepted and simply ends the chain.
                                if (dataGridView1[LongitudeColumn, h + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, h + 1].Value.ToString().Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, h].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, h].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, h + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, h + 1].Value.ToString())));//求出两坐标的距离
                                    starttoenddistance = starttoenddistance + linedistance;
                                }
                            }
                        }
                        else if (RTKcheckBox5.Checked)
                        {
                            if (h < dataGridView1.RowCount - 1)
                            {
                                // The RTK branch has the same shape as the PTK one. The next row's
                                // cells must be non-null, and only a non-blank pair adds a leg to
                                // the total.
                                if (dataGridView1[LongitudeColumn, h + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, h + 1].Value.ToString().Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, h].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, h].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, h + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, h + 1].Value.ToString())));//求出两坐标的距离
                                    starttoenddistance = starttoenddistance + linedistance;
                                }
                            }
                        }
                        else
                        {
                            if (h < dataGridView1.RowCount - 1)
                            {
                                if (dataGridView1[LongitudeColumn, h + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, h + 1].Value.ToString().Trim() != "")
                                {
                                    linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, h].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, h].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, h + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, h + 1].Value.ToString()));//求出两坐标的距离
                                    starttoenddistance = starttoenddistance + linedistance;
                                }
                            }
                        }
                    }
                }

            }
            // distanceList and linedistance are cleared again because the per-point pass rebuilds
            // them from scratch. starttoenddistance is kept, since that pass needs it.
            distanceList.Clear();
            linedistance = 0;
            #endregion 累距
            #endregion
            #region 开始生成
            // The category box's text, not the kindtag index, picks the mode. Any text other than
            // "无" sends the run into the grouped branch, which returns before the ungrouped code
            // is reached.
            if (comboBox1kindtag.Text != "无")//有种类
            {
                // The first group's name is read from grid row 1, not from the configured start
                // row. Grouping only gathers consecutive rows with the same category text. If a
                // category appears again after another one, it produces a second folder with the
                // same name.
                temp1 = dataGridView1[kindtag, 1].Value.ToString();

                // This loop stops one row before the end, unlike the ungrouped loop, so the grid's
                // last row is never emitted here. A non-null category cell is needed on every
                // visited row, because ToString is called on it before the empty-coordinate check.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 1; i++)
                {
                    // Trace: the loop starts at index 0, row 0 is in category "A", and row 1 and
                    // the rows after it are in "B". temp1 starts as "B", so row 0 fails this test
                    // and closes an empty folder named "B". Row 1 then closes an "A" folder
                    // holding row 0, and the last "B" folder is closed after the loop. The output
                    // is an empty "B" folder, then "A", then "B".
                    if (dataGridView1[kindtag, i].Value.ToString() == temp1)
                    {
                        // A null longitude cell skips both the placemark and the style block for
                        // this row. A non-null but blank cell skips only the placemark.
                        if (dataGridView1[LongitudeColumn, i].Value != null)
                        {
                            if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                            {
                                // plackname keeps this value until the next row with coordinates.
                                // The style block below builds its ids from plackname and i, so
                                // the placemark's styleUrl text and its style id are made from the
                                // same two parts.
                                plackname = creatpointname(i);

                                // The styleUrl target depends on the mode. Shared-icon mode points
                                // every placemark at the single style "ABC". In highlight mode it
                                // points at the pair id, which is either taken from the sheet or
                                // made from the name plus the row index plus "号塔". Otherwise it
                                // points at the normal style id, which ends in "号塔正常".
                                if (!IsShareIconMode)
                                {
                                    // Highlight mode points the placemark at a pair style that
                                    // switches between two states. Without it the placemark points
                                    // straight at one normal style.
                                    if (isHightlightMode)
                                    {
                                        if (checkBoxXmlStyle.Checked)
                                        {
                                            // The styleUrl text is read from the column chosen in
                                            // comboBoxPairStyletag, while the style text appended
                                            // below comes from the column chosen in
                                            // comboBoxPairStyle. The id written by the one has to
                                            // appear in the text of the other for the placemark to
                                            // find its style.
                                            yyfg = dataGridView1[comboBoxPairStyletag.SelectedIndex, i].Value.ToString();
                                        }
                                        else
                                        {
                                            // The row index is part of the id, so two points with
                                            // the same name still get their own styles. These ids
                                            // must match those built in the style section below.
                                            yyfg = plackname + i.ToString() + "号塔";
                                        }
                                    }
                                    else
                                    {

                                        // Example: a point named "A" on grid index 5 gets the text
                                        // "A5号塔正常", the same id that the plain-mode style below is
                                        // given for that row.
                                        yyfg = plackname + i.ToString() + "号塔正常";
                                    }
                                }
                                else
                                {
                                    // "ABC" is chosen here from IsShareIconMode, whereas the style
                                    // block decides on a shared style from
                                    // ShareIconCheckedBox.Checked. A single "ABC" style is emitted
                                    // only when the checkbox agrees with this flag.
                                    yyfg = "ABC";
                                }
                                // Placemark text is built twice. kmldata uses the packaged-picture
                                // form, and kmldata2 uses the other picture form. Only the text
                                // that ends up in the returned string reaches the caller.
                                kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;//placemark 开始
                                kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;//placemark 开始
                                // ToString is called on both the header cell's Value and the row's
                                // cell, so each selected column needs a non-null header and a
                                // non-null cell on every emitted row.
                                for (int f = 0; f < pointdescriptionarray.Count; f++)
                                {
                                    // In grouped mode each selected column is shown as a
                                    // "<hr>header:value</hr>" line. Ungrouped mode uses table rows
                                    // instead.
                                    description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[f])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[f]), i].Value.ToString() + "</hr>";

                                }
                                // Excel2Html gets the cell text itself, and its result is appended
                                // unchanged after the "<hr>" lines and before any advertisement.
                                for (int f = 0; f < htmltablelist.Count; f++)
                                {
                                    // Each column checked for HTML tables gives a cell value that
                                    // is passed to Excel2Html and appended after the plain fields.
                                    description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[f]), i].Value.ToString());
                                }

                                // The advertisement is added when the copy is unregistered, or
                                // when it is registered but the remove-advertisement box is not
                                // checked. It is left out only when both are true.
                                if (!isreg)
                                {
                                    // The advertisement goes after a line break at the very end of
                                    // the description, so it follows any HTML tables appended just
                                    // above.
                                    description = description +System.Environment.NewLine+advertisement;
                                }
                                else if(!checkBox1.Checked)//用户注册并且没有去除广告
                                {

                                    description = description + System.Environment.NewLine + advertisement;
                                }

                                // The coordinate format decides the converter: dmf2d for DMS,
                                // PTKdmf2d, RTKdmf2d, or no conversion for decimal degrees. The
                                // same converter must be used in the distance pass, or the
                                // distances would not match the plotted points.
                                if (checkBox5DMS.Checked)
                                {
                                    // Coordinates are written as longitude, comma, latitude, with
                                    // no altitude added here. yyyy and qjzbsj surround them in the
                                    // placemark text.
                                    kmldata = kmldata + cadathead+ creatpointinnerpictureforkmz(i,picwidth,picheight)+ description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                }
                                else if (PTKcheckBox5.Checked)
                                {
                                    // PTK mode writes PTKdmf2d's output for both coordinates. This
                                    // is the same converter the distance pass applied to these
                                    // cells.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                }
                                else if (RTKcheckBox5.Checked)
                                {
                                    // RTK mode writes RTKdmf2d's output in the same layout as the
                                    // PTK line.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                }
                                else
                                {
                                    // In decimal mode the cell text goes into the coordinates
                                    // untrimmed and unconverted. Spaces or a comma separator in
                                    // the cell appear in the output exactly as typed.
                                    kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;//placemark 的内容
                                    kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;//placemark 的内容
                                }
                            }

                            #region styles--
                            // description is emptied at the start of the style section, so the
                            // next row's text starts fresh. This happens even for rows skipped
                            // because their coordinates were empty.
                            description = "";

                            // Every style value follows the same rule. A "无" selection uses the
                            // value from the form control. A non-empty cell in the chosen column
                            // uses that cell. An empty cell falls back to the form control.
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                // The button's BackColor serves as the default color, and
                                // ToHexColor turns it into the text form the style receives.
                                NormalIconColord =  ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                            {
                                // With color levels turned on, the cell holds a level number that
                                // getColorFromLevelNumber turns into a color, instead of a literal
                                // color.
                                if (checkBox5.Checked)//启用颜色等级
                                {
                                   
                                    // Only a non-blank cell reaches getColorFromLevelNumber. Blank
                                    // cells take the button color in the last branch below.
                                    NormalIconColord = getColorFromLevelNumber(dataGridView1[NormalIconColor, i].Value.ToString());
                                }
                                else {
                                    // Without color levels the cell text is used untrimmed as the
                                    // color, so it must already be in the color text form the
                                    // style expects.
                                    NormalIconColord = dataGridView1[NormalIconColor, i].Value.ToString();
                                }  
                            }
                            else
                            {


                                // A blank or whitespace-only cell falls back to the same button
                                // color as the "无" case.
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }




                            // The scale ends up as one of four values: the form scale, the raw
                            // cell, the proportional value, or "0.0" for a blank cell in
                            // proportional mode.
                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                // NormalIconScale's Value is also the base that the proportional
                                // formula below adds to.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                            {
                                // The raw scale cell is used as given, or scaled in proportional
                                // mode.
                                if (checkBox6.Checked)
                                {

                                    // Proportional scale is the base scale plus the cell value
                                    // divided by numericUpDown8, then multiplied by
                                    // numericUpDown6. For example, base 1, cell 50, divisor 100
                                    // and factor 2 give 1 + 0.5 × 2 = 2. decimal.Parse throws on
                                    // text that is not numeric, and a divisor of zero throws
                                    // DivideByZeroException.
                                    NormalIconScald = (NormalIconScale.Value + (decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value) * numericUpDown6.Value).ToString();

                                }
                                else
                                {
                                    // The cell text is taken as is, with any surrounding spaces
                                    // kept.
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                }

                            }
                            else if (checkBox6.Checked)
                            {
                                // In proportional mode, a row with no scale value gets scale 0.0,
                                // which hides its icon.
                                NormalIconScald = "0.0";
                            }
                            else
                            {
                                // With proportional mode off, a blank cell simply takes the form
                                // scale.
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }





                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // Styles refer to icons by file name only. The full path goes into
                                // pics so the file can be packaged alongside. Contains keeps each
                                // path in the list only once.
                                NormalIconHrefd = Path.GetFileName( NormalIcon.BackgroundImage.Tag.ToString()) ;

                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add( NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                // The membership test uses the untrimmed cell text. Two cells that
                                // name the same file with different spacing add two entries to
                                // pics.
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                // Blank icon cells fall back to the form icon. That control's
                                // BackgroundImage and the image's Tag must both be set, since
                                // ToString is called on the Tag.
                                NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }

                            }



                            // Label colors have no level mapping. checkBox5 affects only the
                            // normal icon color.
                            if (NormalLabelColorcomboBox1.Text == "无")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                            {
                                // The label color cell is used untrimmed, exactly as typed.
                                NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }





                            // The label scale never takes its value from the sheet. The column
                            // only decides, in proportional mode, whether the label keeps the form
                            // scale or gets "0.0".
                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                // In proportional mode the label scale follows whether the row has
                                // a scale cell. A non-empty cell keeps the form's label scale, and
                                // an empty one gets 0.0. This branch reads NormalLabelScal even
                                // though the test above is on the label combo box.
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

                            // Highlight values are worked out on every row, even when highlight
                            // mode is off. In this branch they reach the output only through the
                            // "号塔高亮" style of per-row highlight mode.
                            if (HighlightIconColorcomboBox9.Text == "无")
                            {

                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }



                            // The highlight icon scale has no proportional rule. A non-blank cell
                            // is used as given.
                            if (HighlightIconScalecomboBox8.Text == "无")
                            {

                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }

                            // This block runs on every row, so the highlight icon's path is added
                            // to pics even when highlight mode is off.
                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {

                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }


                            // The highlight label color follows the same three-way rule as the
                            // normal label color, with no level mapping.
                            if (HighlightLabelColorcomboBox11.Text == "无")
                            {

                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }


                            // The highlight label scale, unlike the normal one, can be taken
                            // straight from the sheet cell.
                            if (HighlightLabelScalecomboBox10.Text == "无")
                            {

                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            // With a shared icon, IconSyle is replaced on every row by the single
                            // "ABC" style built from the form controls, so only one style is left
                            // in the end.
                            if (ShareIconCheckedBox.Checked)//所有地标使用一个样式
                            {
                                // creatpointarraystyle receives both states, normal then
                                // highlight. Each state is given as icon color, icon scale, icon,
                                // label color and label scale.
                                if (isHightlightMode)//当前是两种状态的高亮模式
                                {
                                    // The shared styles in both grouped branches pass the full
                                    // icon path from the tag, not the file name that per-row
                                    // styles use.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else//普通高亮
                                {
                                    // The plain shared style passes only the normal-state values,
                                    // in the same order as the first half of the pair call.
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else//所有地标都使用不同样式
                            {

                                if (isHightlightMode)
                                {

                                    // Besides the two state styles, each row's text also includes
                                    // creatzdyiconfrom's output for the pair id, placed first.
                                    if (!checkBoxXmlStyle.Checked)//styles的id手动输入
                                    {
                                        // Each row adds a pair style named plackname plus index
                                        // plus "号塔". It switches between the "正常" normal style and
                                        // the "高亮" highlight style, matching the styleUrl chosen
                                        // above.
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald)
                                  + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

                                    }
                                    else//styles 样式的id由excel提供
                                    {
                                        // When style ids come from the sheet, each cell's text is
                                        // appended only if IconSyle does not already contain it.
                                        // Repeated text is kept once, and so is any text already
                                        // contained inside earlier text.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            // The sheet cell's text goes into the style block
                                            // verbatim, with no escaping or wrapping added here.
                                            IconSyle = IconSyle + dataGridView1[comboBoxPairStyle.SelectedIndex, i].Value.ToString();
                                        }
                                        if (!IconSyle.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxNormalStyrl.SelectedIndex, i].Value.ToString();
                                        }
                                        // The three cells are tested in order (pair, normal,
                                        // highlight), and each test sees any text added by the one
                                        // before it on the same row.
                                        if (!IconSyle.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString()))
                                        {
                                            IconSyle = IconSyle + dataGridView1[comboBoxHightligtStyle.SelectedIndex, i].Value.ToString();
                                        }

                                    }
                                }
                                else
                                {
                                    // In plain mode each row adds one normal style, whose id
                                    // matches the "号塔正常" styleUrl.
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }

                            }


                        }
                    }
                             #endregion
                        else
                        {
                            // The category changed at row i, so everything collected so far is
                            // wrapped in a folder named after the previous category and moved to
                            // pointcolect. This must happen before temp1 is updated, or the folder
                            // would take the new category's name.
                            kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                            temp1 = dataGridView1[kindtag, i].Value.ToString();
                            // Folders go into pointcolect in the order their groups end, which
                            // follows grid order.
                            pointcolect.Append(kmldata);
                            // After this reset the next concatenation starts from null, which
                            // string concatenation treats as empty, so the new group starts fresh.
                            kmldata = null;
                            // The row that starts a new category is handled in this same
                            // iteration, so it becomes the first placemark of the new folder
                            // instead of being skipped.
                            if (dataGridView1[LongitudeColumn, i].Value != null)
                            {
                                if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                                {
                                    // From here to the end of this branch the steps match the
                                    // matching-category branch for row i. Both copies give the
                                    // same placemark and style text for a row, except that this
                                    // one first closes the previous folder.
                                    plackname = creatpointname(i);

                                    if (!IsShareIconMode)
                                    {
                                        if (isHightlightMode)
                                        {
                                            if (checkBoxXmlStyle.Checked)
                                            {
                                                // As in the other branch, the pair id text comes
                                                // from the column chosen in comboBoxPairStyletag.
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
                                    kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;//placemark 开始
                                    // kmldata2 is not reset at a category change, so it runs on
                                    // across groups with no folder tags around its placemarks.
                                    kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;//placemark 开始
                                    for (int f = 0; f < pointdescriptionarray.Count; f++)
                                    {
                                        // description is empty here because the previous row's
                                        // style block emptied it, so the new folder's first
                                        // placemark starts with clean text.
                                        description = description + "<hr>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[f])].HeaderCell.Value.ToString() + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[f]), i].Value.ToString() + "</hr>";

                                    }
                                    for (int f = 0; f < htmltablelist.Count; f++)
                                    {
                                        description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[f]), i].Value.ToString());
                                    }

                                    // The advertisement rule is the same as in the other branch:
                                    // it is left out only for a registered copy with checkBox1
                                    // checked.
                                    if (!isreg)
                                    {
                                        description = description + System.Environment.NewLine + advertisement;
                                    }
                                    else if (!checkBox1.Checked)//用户注册并且没有去除广告
                                    {

                                        description = description + System.Environment.NewLine + advertisement;
                                    }

                                    if (checkBox5DMS.Checked)
                                    {
                                        // The first placemark of the new folder gets the same
                                        // coordinate text, converted the same way, as any other
                                        // row.
                                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                        kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                    }
                                    else if (PTKcheckBox5.Checked)
                                    {
                                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                        kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                    }
                                    else if (RTKcheckBox5.Checked)
                                    {
                                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                        kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;//placemark 的内容
                                    }
                                    else
                                    {
                                        kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;//placemark 的内容
                                        kmldata2 = kmldata2 + cadathead + creatpointinnerpicture(i) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;//placemark 的内容
                                    }
                                }

                                #region styles--
                                // Here too the reset sits inside the longitude null check, so it
                                // runs for every row whose longitude cell is non-null.
                                description = "";

                                // A change of category does not change how style values are
                                // chosen, and the same per-row rules run below for row i.
                                if (NormalIconColorcomboBox7.Text == "无")
                                {
                                    NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                                }
                                else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox5.Checked)//启用颜色等级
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




                                if (NormalIconScalcomboBox6.Text == "无")
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }
                                else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                                {
                                    if (checkBox6.Checked)
                                    {

                                        // Worked example: base 0.5, cell 30, divisor 10 and factor
                                        // 0.2 give 0.5 + 3 × 0.2 = 1.1. The arithmetic is in
                                        // decimal, so no binary rounding enters the sum.
                                        NormalIconScald = (NormalIconScale.Value + (decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value) * numericUpDown6.Value).ToString();

                                    }
                                    else
                                    {
                                        NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString();
                                    }

                                }
                                else if (checkBox6.Checked)
                                {
                                    // A blank scale cell in proportional mode gives "0.0" here as
                                    // well.
                                    NormalIconScald = "0.0";
                                }
                                else
                                {
                                    NormalIconScald = NormalIconScale.Value.ToString();
                                }





                                if (NormalIconHrefcomboBox5.Text == "无")
                                {
                                    // Icons are referenced by file name, as in the other branches.
                                    NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());

                                    // pics grows across rows and groups, with one entry per
                                    // distinct path text, and nothing in this method removes
                                    // entries.
                                    if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                    {
                                        pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                    }
                                }
                                else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                                {
                                    // Icons taken from the sheet here are added to pics, so they
                                    // are gathered for packaging.
                                    NormalIconHrefd = Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                    if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                    }
                                }
                                else
                                {
                                    NormalIconHrefd = Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                    if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                    {
                                        pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                    }

                                }



                                if (NormalLabelColorcomboBox1.Text == "无")
                                {
                                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                                }
                                else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                                }





                                if (NormalLabelScalcomboBox3.Text == "无")
                                {
                                    NormalLabelScald = NormalLabelScale.Value.ToString();
                                }
                                else if (checkBox6.Checked)
                                {
                                    // In proportional mode this test only checks whether the cell
                                    // is blank. The value in the column is never copied into the
                                    // label scale.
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

                                if (HighlightIconColorcomboBox9.Text == "无")
                                {

                                    HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                                }
                                else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                                {
                                    // The highlight icon color cell is used untrimmed. Color
                                    // levels do not apply to it.
                                    HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                                }



                                if (HighlightIconScalecomboBox8.Text == "无")
                                {

                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }
                                else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightIconScaled = HiglightIconScal.Value.ToString();
                                }

                                if (HighlightIconHrefcomboBox4.Text == "无")
                                {

                                    // Highlight icons in this branch use the file name and are
                                    // added to pics.
                                    HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                    if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                    {
                                        pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                    }
                                }
                                else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                                {
                                    HighlightIconHrefd = Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                    {
                                        pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                    }
                                }
                                else
                                {
                                    HighlightIconHrefd = Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                    if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                    {
                                        pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                    }
                                }


                                if (HighlightLabelColorcomboBox11.Text == "无")
                                {

                                    HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                                }
                                else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                                }


                                if (HighlightLabelScalecomboBox10.Text == "无")
                                {

                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                                else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                                {
                                    HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                                }
                                else
                                {
                                    HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                                }
                                // When the shared box is checked, the per-row values worked out
                                // above do not reach the output. Only the button colors, the
                                // numeric scales and the icon tags go into "ABC".
                                if (ShareIconCheckedBox.Checked)//所有地标使用一个样式
                                {
                                    if (isHightlightMode)//当前是两种状态的高亮模式
                                    {
                                        IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HiglightIcon.BackgroundImage.Tag.ToString(), ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                    }
                                    else//普通高亮
                                    {
                                        IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIcon.BackgroundImage.Tag.ToString(), ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                    }
                                }
                                else//所有地标都使用不同样式
                                {

                                    if (isHightlightMode)
                                    {

                                        if (!checkBoxXmlStyle.Checked)//styles的id手动输入
                                        {
                                            // Worked example: point "B" at grid index 12 gets the
                                            // pair id "B12号塔", the normal id "B12号塔正常" and the
                                            // highlight id "B12号塔高亮".
                                            IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald)
                                      + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

                                        }
                                        else//styles 样式的id由excel提供
                                        {
                                            // Same order and substring test as in the
                                            // matching-category branch.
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
                                        // Plain per-row mode adds one style per row that reaches
                                        // this block, so IconSyle grows with the number of such
                                        // rows.
                                        IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                    }

                                }
                            }
                            #endregion
                        }

                } kmldata = "<Folder><name>" + System.Security.SecurityElement.Escape(temp1) + "</name>" + kmldata + "</Folder>";
                // This appends the last open group, which the loop never closes because the loop
                // only closes a group when a later row carries a different category.
                pointcolect.Append(kmldata);
                // Grouped mode returns the style block followed by all folders gathered in
                // pointcolect. kmldata2 is overwritten here, so the text it collected with the
                // other picture builder is not part of what is returned.
                kmldata2 = IconSyle + pointcolect.ToString();
                // The grouped branch always ends with this return, so the ungrouped code below
                // runs only when the category box reads "无".
                return kmldata2;
            }

            else
            {
                #region 生成地标


                // Ungrouped mode visits every row from the start row to the end, including the
                // last one. Rows with an empty longitude or latitude are skipped for the
                // placemark, but still reach the style block below.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    // Only the longitude cell is tested for null. The latitude cell and the other
                    // selected cells must hold values, because ToString is called on them
                    // directly.
                    if (dataGridView1[LongitudeColumn, i].Value != null)
                    {
                        // Rows that pass this test get a placemark. The style block further down
                        // runs for them and also for rows that fail it.
                        if (dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            // Names and style ids use the same scheme as the grouped branches, so
                            // a given row gets the same ids in either mode.
                            plackname = creatpointname(i);

                            if (!IsShareIconMode)
                            {
                                if (isHightlightMode)
                                {
                                    if (checkBoxXmlStyle.Checked)
                                    {
                                        // As in grouped mode, the pair id text comes from the
                                        // column chosen in comboBoxPairStyletag.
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
                            kmldata = kmldata + conplacemarkname + plackname + condescriptiontxt;//placemark 开始
                            // Only the opening of each placemark is added to kmldata2 here. The
                            // rest of the placemark goes into kmldata alone, and kmldata2 is not
                            // part of the returned text.
                            kmldata2 = kmldata2 + conplacemarkname + plackname + condescriptiontxt;//placemark 开始
                            for (int f = 0; f < pointdescriptionarray.Count; f++)
                            {
                                // Ungrouped mode lays out the selected columns as rows of a
                                // bordered two-column table: header, then value.
                                description = description + "<tr><td>" + dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[f])].HeaderCell.Value.ToString() + "</td><td>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[f]), i].Value.ToString() + "</td></tr>";

                            }
                            // With no description columns checked, the description still starts
                            // with an empty bordered table element.
                            description = "<table border=\"1\">" + description + "</table>";
                            for (int f = 0; f < htmltablelist.Count; f++)
                            {
                                // Excel2Html output follows the closing table tag, so the HTML
                                // tables sit below the field table.
                                description = description + Excel2Html(dataGridView1[Convert.ToInt32(htmltablelist[f]), i].Value.ToString());
                            }
                            // Both branches add only a line break here, so ungrouped output
                            // carries no advertisement text.
                            if (!isreg)
                            {
                                description = description + System.Environment.NewLine;
                            }
                            else if (!checkBox1.Checked)//用户注册并且没有去除广告
                            {

                                description = description + System.Environment.NewLine;
                            }


                            if (checkBox5DMS.Checked)
                            {
                                // The last grid row, and any row whose next row lacks coordinates,
                                // gets no distance text. A null next cell counts as lacking
                                // coordinates.
                                if (i < dataGridView1.Rows.Count - 1)
                                {
                                    // As in the first pass, a leg is measured only when this row
                                    // and the next both have coordinates. Using the same test
                                    // keeps distanceList in step with the legs summed into
                                    // starttoenddistance.
                                    if (dataGridView1[LongitudeColumn, i + 1].Value != null && dataGridView1[LatitudeColumn, i + 1].Value != null && dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                    {
                                        linedistance = GetDistance(Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));//求出两坐标的距离
                                        // distanceList holds one leg per measured row in order.
                                        // The distance from the start sums every leg except the
                                        // one just added, which leads to the next point. For
                                        // example, with legs 100, 250 and 80, the third point
                                        // shows 350 from the start and 80 to the next point.
                                        distanceList.Add(linedistance);
                                        for (int fg = 0; fg < distanceList.Count - 1; fg++)
                                        {
                                            fulldistance = fulldistance + (double)distanceList[fg];
                                        }
                                        // The leg is stored and the sum is formed even with the
                                        // box unchecked. Turning the box on changes only the text,
                                        // not the numbers.
                                        if (distance_checkBox.Checked)
                                        {
                                            // The distance lines go in front of the table that was
                                            // already built. Distance to the end is the route
                                            // total minus the distance already covered. With a 430
                                            // total and 350 covered, this gives 80.
                                            description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;

                                        }
                                        // fulldistance is rebuilt from distanceList for every
                                        // point, so it must go back to zero here, or sums would
                                        // pile up across rows.
                                        fulldistance = 0d;

                                    }
                                }
                                // Rows with no measured leg, the last grid row among them, reach
                                // this line with their description unchanged and so carry no
                                // distance lines.
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i,picwidth,picheight) + description + cadatend + yyfg + yyyy + dmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else if (PTKcheckBox5.Checked)
                            {
                                if (i < dataGridView1.Rows.Count - 1)
                                {
                                    // As in the first pass, PTK and RTK modes need non-null
                                    // next-row cells here, because ToString is called on them
                                    // before the blank test.
                                    if (dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                    {
                                        linedistance = GetDistance(Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));//求出两坐标的距离
                                        // Each mode appends to the same distanceList, but only one
                                        // mode runs per call, so every stored leg comes from a
                                        // single converter.
                                        distanceList.Add(linedistance);
                                        for (int fg = 0; fg < distanceList.Count - 1; fg++)
                                        {
                                            fulldistance = fulldistance + (double)distanceList[fg];
                                        }
                                        if (distance_checkBox.Checked)
                                        {
                                            // The distance figures come from double.ToString with
                                            // no rounding set here, so they can show many decimal
                                            // places.
                                            description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;

                                        }
                                        fulldistance = 0d;
                                    }


                                }
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + PTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }
                            else if (RTKcheckBox5.Checked)
                            {
                                if (i < dataGridView1.Rows.Count - 1)
                                {
                                    if (dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                    {
                                        linedistance = GetDistance(Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, i + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, i + 1].Value.ToString())));//求出两坐标的距离
                                        distanceList.Add(linedistance);
                                        for (int fg = 0; fg < distanceList.Count - 1; fg++)
                                        {
                                            fulldistance = fulldistance + (double)distanceList[fg];
                                        }
                                        if (distance_checkBox.Checked)
                                        {
                                            description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;

                                        }
                                        fulldistance = 0d;
                                    }
                                }
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + RTKdmf2d(dataGridView1[LongitudeColumn, i].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, i].Value.ToString()) + qjzbsj;
                            }

                            else
                            {
                                if (i < dataGridView1.Rows.Count - 1)
                                {
                                    if (dataGridView1[LongitudeColumn, i + 1].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, i + 1].Value.ToString().Trim() != "")
                                    {
                                        linedistance = GetDistance(Convert.ToDouble(dataGridView1[LatitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i].Value.ToString()), Convert.ToDouble(dataGridView1[LatitudeColumn, i + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, i + 1].Value.ToString()));//求出两坐标的距离
                                        distanceList.Add(linedistance);
                                        for (int fg = 0; fg < distanceList.Count - 1; fg++)
                                        {
                                            fulldistance = fulldistance + (double)distanceList[fg];
                                        }
                                        if (distance_checkBox.Checked)
                                        {
                                            description = "距离下一点" + linedistance.ToString() + "米" + System.Environment.NewLine + "距离起点" + fulldistance.ToString() + "米" + System.Environment.NewLine + "距离终点累距" + (starttoenddistance - fulldistance).ToString() + "米" + description;

                                        }
                                        fulldistance = 0d;
                                    }
                                }
                                // Ungrouped mode builds only kmldata, so the returned placemarks
                                // all use the packaged-picture form.
                                kmldata = kmldata + cadathead + creatpointinnerpictureforkmz(i, picwidth, picheight) + description + cadatend + yyfg + yyyy + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString() + qjzbsj;//placemark 的内容
                            }

                            #region styles--
                            // Because the next row's description starts from empty text, this
                            // row's distance lines and table never leak into it.
                            description = "";

                            // Style values in ungrouped mode follow the same per-row rules as the
                            // grouped branches.
                            if (NormalIconColorcomboBox7.Text == "无")
                            {
                                NormalIconColord = ToHexColor(NormalIconColorButton8.BackColor);
                            }
                            else if (dataGridView1[NormalIconColor, i].Value.ToString().Trim() != "")
                            {
                                if (checkBox5.Checked)//启用颜色等级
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




                            if (NormalIconScalcomboBox6.Text == "无")
                            {
                                NormalIconScald = NormalIconScale.Value.ToString();
                            }
                            else if (dataGridView1[NormalIconScal, i].Value.ToString().Trim() != "")
                            {

                                if (checkBox6.Checked)
                                {

                                    // decimal.Parse reads the cell with the current culture's
                                    // number format, so the cell's decimal separator must match
                                    // that culture.
                                    NormalIconScald = (NormalIconScale.Value + (decimal.Parse(dataGridView1[NormalIconScal, i].Value.ToString()) / numericUpDown8.Value) * numericUpDown6.Value).ToString();

                                }
                                else
                                {
                                    // Only this branch trims the literal scale cell before it is
                                    // used.
                                    NormalIconScald = dataGridView1[NormalIconScal, i].Value.ToString().Trim();
                                }

                            }
                            else if (checkBox6.Checked)
                            {
                                NormalIconScald = "0.0";
                            }
                            else
                            {

                                NormalIconScald = NormalIconScale.Value.ToString();

                            }





                            if (NormalIconHrefcomboBox5.Text == "无")
                            {
                                // GetFileName keeps only the part after the last directory
                                // separator. For example, "C:\icons\a.png" becomes "a.png", while
                                // the full text goes into pics.
                                NormalIconHrefd = System.IO.Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[NormalIconHref, i].Value.ToString().Trim() != "")
                            {
                                // A cell that already holds a bare file name passes through
                                // GetFileName unchanged and is added to pics as that bare name.
                                NormalIconHrefd = System.IO.Path.GetFileName(dataGridView1[NormalIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[NormalIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[NormalIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                NormalIconHrefd = System.IO.Path.GetFileName(NormalIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(NormalIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(NormalIcon.BackgroundImage.Tag.ToString());
                                }

                            }



                            if (NormalLabelColorcomboBox1.Text == "无")
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }
                            else if (dataGridView1[NormalLabelColor, i].Value.ToString().Trim() != "")
                            {
                                NormalLabelColord = dataGridView1[NormalLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                NormalLabelColord = ToHexColor(NormalLabelColorbutton8.BackColor);
                            }





                            if (NormalLabelScalcomboBox3.Text == "无")
                            {
                                NormalLabelScald = NormalLabelScale.Value.ToString();
                            }
                            else if (checkBox6.Checked)
                            {
                                // As in grouped mode, proportional mode only checks whether this
                                // cell is blank, to choose between the form label scale and "0.0".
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

                            // Highlight values are worked out for every row here too, and the
                            // highlight icon file name feeds the shared pair style below.
                            if (HighlightIconColorcomboBox9.Text == "无")
                            {

                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }
                            else if (dataGridView1[HighlightIconColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconColord = dataGridView1[HighlightIconColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconColord = ToHexColor(HiglightIconColorButton.BackColor);
                            }



                            if (HighlightIconScalecomboBox8.Text == "无")
                            {

                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightIconScale, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconScaled = dataGridView1[HighlightIconScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightIconScaled = HiglightIconScal.Value.ToString();
                            }

                            if (HighlightIconHrefcomboBox4.Text == "无")
                            {

                                HighlightIconHrefd = System.IO.Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }
                            else if (dataGridView1[HighlightIconHref, i].Value.ToString().Trim() != "")
                            {
                                HighlightIconHrefd = System.IO.Path.GetFileName(dataGridView1[HighlightIconHref, i].Value.ToString());
                                if (!pics.Contains(dataGridView1[HighlightIconHref, i].Value.ToString()))
                                {
                                    pics.Add(dataGridView1[HighlightIconHref, i].Value.ToString());
                                }
                            }
                            else
                            {
                                HighlightIconHrefd = System.IO.Path.GetFileName(HiglightIcon.BackgroundImage.Tag.ToString());
                                if (!pics.Contains(HiglightIcon.BackgroundImage.Tag.ToString()))
                                {
                                    pics.Add(HiglightIcon.BackgroundImage.Tag.ToString());
                                }
                            }


                            if (HighlightLabelColorcomboBox11.Text == "无")
                            {

                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }
                            else if (dataGridView1[HighlightLabelColor, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelColord = dataGridView1[HighlightLabelColor, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelColord = ToHexColor(HiglightLabelColorbutton.BackColor);
                            }


                            if (HighlightLabelScalecomboBox10.Text == "无")
                            {

                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            else if (dataGridView1[HighlightLabelScale, i].Value.ToString().Trim() != "")
                            {
                                HighlightLabelScaled = dataGridView1[HighlightLabelScale, i].Value.ToString();
                            }
                            else
                            {
                                HighlightLabelScaled = HiglightLabelScal.Value.ToString();
                            }
                            // In ungrouped shared mode the icon arguments are this row's file
                            // names, so a sheet icon column can change the icon of the "ABC"
                            // style.
                            if (ShareIconCheckedBox.Checked)//所有地标使用一个样式
                            {
                                if (isHightlightMode)//当前是两种状态的高亮模式
                                {
                                    // Ungrouped shared styles use the file names worked out for
                                    // this row, so the final shared style reflects the last row
                                    // processed.
                                    IconSyle = cr.creatpointarraystyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString(), ToHexColor(HiglightIconColorButton.BackColor), HiglightIconScal.Value.ToString(), HighlightIconHrefd, ToHexColor(HiglightLabelColorbutton.BackColor), HiglightLabelScal.Value.ToString());
                                }
                                else//普通高亮
                                {
                                    // The plain shared style is rebuilt on each row with this
                                    // row's normal icon file name and the form's other values.
                                    IconSyle = cr.creatzdyplacemarkstyle("ABC", ToHexColor(NormalIconColorButton8.BackColor), NormalIconScale.Value.ToString(), NormalIconHrefd, ToHexColor(NormalLabelColorbutton8.BackColor), NormalLabelScale.Value.ToString());
                                }
                            }
                            else//所有地标都使用不同样式
                            {

                                if (isHightlightMode)
                                {

                                    if (!checkBoxXmlStyle.Checked)//styles的id手动输入
                                    {
                                        // The ids follow the same pattern as the grouped branches,
                                        // so "B" at grid index 12 gets "B12号塔", "B12号塔正常" and
                                        // "B12号塔高亮".
                                        IconSyle = IconSyle + creatzdyiconfrom(plackname + i.ToString() + "号塔") + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald)
                                  + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔高亮", HighlightIconColord, HighlightIconScaled, HighlightIconHrefd, HighlightLabelColord, HighlightLabelScaled);

                                    }
                                    else//styles 样式的id由excel提供
                                    {
                                        // Sheet-provided style text is added under the same
                                        // substring test and in the same pair, normal, highlight
                                        // order as in grouped mode.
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
                                    // Each row that reaches this block adds its own "号塔正常" style,
                                    // including rows whose placemark was skipped for blank
                                    // coordinates.
                                    IconSyle = IconSyle + creatzdyplacemarkstyle(plackname + i.ToString() + "号塔正常", NormalIconColord, NormalIconScald, NormalIconHrefd, NormalLabelColord, NormalLabelScald);
                                }

                            }
                        }
                    }
                    #endregion
                }

                #endregion
            
            // Ungrouped mode returns the style block first and then every placemark, so the caller
            // receives styles ahead of the placemarks that name them.
            return IconSyle + kmldata; }
        
            #endregion
        }

        #endregion 创建端CADATA1
    }
}
