/*
 * Builds KML line placemarks from rows of dataGridView1, using column choices and style settings
 * read from the form's controls. There are three variants: one asks for a file through
 * saveFileDialog1 and writes it, one returns the styles and placemarks as a string, and one writes
 * to a path it is given. Each variant first copies control selections into Form fields, rebuilds
 * the checked-column index lists and clears the shared buffers kmldata, linecolcet and
 * linestyletxt. It then appends placemarks to linecolcet in consecutive-row, one-segment-per-row
 * or per-row-style modes, and collects styles in linestyletxt, so output is styles followed by
 * placemarks. Because these buffers are Form fields, each call overwrites the previous result.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        //生成新的线段标注
        public void createlinesegmentnew(string savefilename)
        {
            // Turned off for the length of the run and turned back on just before the method
            // returns.
            button4.Enabled = false;
            // Both text boxes must hold integers; Convert.ToInt32 throws FormatException on other
            // text, and that happens before any buffer is reset.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            // Stored 0-based, and the loops below subtract one more, so the grid index used is the
            // entered value minus two.
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;//经纬度开始行
            // Each combo's SelectedIndex is used directly as a dataGridView1 column index, so the
            // combo items must list the grid columns in grid order; a combo with nothing selected
            // gives -1.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            // The end columns are read only in the one-segment-per-row mode, where a single row
            // holds both endpoints.
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;
            //normalicon
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;
            //highlighticon
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;
            //normallabel
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;
            //hightlightlabel
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;
            //lineicon
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            //motion
            LineHight = comboBoxLineHight.SelectedIndex;
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;
            LineHightMode = comboBox1LineMode.SelectedIndex;



            //准备点数组
            pointnamearray.Clear();//用来存储名称的数组
            // The three lists hold the positions of checked items as strings and are turned back
            // into column indices with Convert.ToInt32 when they are used.
            pointdescriptionarray.Clear();//用来存储文本信息的数组
            pointpicturearray.Clear();//用来存储图片信息的数组

            // All modes append with +=, so without this reset a second export would repeat the
            // previous placemarks and styles.
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;
            //获得点需要的数组
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    // The checked position is stored, e.g. checking items 0 and 3 yields "0" and
                    // "3", so the checklist items must line up with grid columns.
                    pointnamearray.Add(i.ToString());
                }
            }
            //取得文本信息数组
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            //取得图片信息数组
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }



            // DescriptionName is the description prefix; when isreg is false it starts with the
            // advertisement text, which reaches the first placemark built below.
            string DescriptionName = "";
            if (!isreg)
            {
                DescriptionName += advertisement;
            }



            if (isSameColumn)//同一列经度缩进共同画线
            {
                // The start row is shifted twice. textBox6 holds a 1-based row, LonLatStartRow
                // subtracts one and this loop subtracts another, so entering 3 starts at grid
                // index 1. Each step pairs row i with row i+1. With RowCount 10 the last pair is
                // rows 7 and 8, so the final grid row is never read. A null or blank longitude or
                // latitude in either row skips the pair.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    //经纬度在同一行的时候画线方法
                    if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != ""
                        && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                        Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                    {
                        //编辑要写入的kml数据
                        kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt
                            + DescriptionName +
                            "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                            + LineModecomboBox1.Text + linemodend
                            + dataGridView1[LongitudeColumn, i].Value.ToString() + ","
                            + dataGridView1[LatitudeColumn, i].Value.ToString() + ","
                            + LineHightNumbericUpdown.Value.ToString() + " "
                            + dataGridView1[LongitudeColumn, i + 1].Value.ToString() + ","
                            + dataGridView1[LatitudeColumn, i + 1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        // The kmldata above names the segment after both rows joined by 到, uses
                        // the shared #lineshare style and puts both endpoints at the height from
                        // LineHightNumbericUpdown. For example, rows at 120.1/30.2 and 120.3/30.4
                        // with height 10 give the coordinates "120.1,30.2,10 120.3,30.4,10".
                        linecolcet += kmldata;
                    }
                }



            }




            // In this mode each row carries its own complete coordinate text and its own style
            // values, so each row becomes one placemark with a private style.
            if (isinsamexls)
            {
                // Starts at the same grid index as the pairing loop but runs to the last row,
                // since no row i+1 is read.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)//循环添加点标记
                {

                    // Rows whose coordinate cell is null or blank produce nothing, but
                    // DescriptionName is still reset for them below.
                    if (dataGridView1[LonLatColumn, i].Value != null &&
                        dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {


                        // Adds one <hr>header:value</hr> entry per checked text column;
                        // SecurityElement.Escape turns characters such as & and < in the header
                        // and cell into XML entities.
                        for (int j = 0; j < pointdescriptionarray.Count; j++)  //组合描述
                        {
                            DescriptionName = DescriptionName + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[j]), i].Value.ToString()) + "</hr>";
                        }

                        // The style id embeds the row index, e.g. row 5 gives linestyle5, which
                        // matches the #linestyle5 styleUrl written into that row's placemark; the
                        // four arguments are the raw cell texts.
                        linestyletxt = linestyletxt + cr.creatlinearraystyle("linestyle" + i.ToString(),
                        dataGridView1[NormalLineColor, i].Value.ToString(),
                   dataGridView1[NormalLineScale, i].Value.ToString(),
                   dataGridView1[HighlightLineColor, i].Value.ToString(),
                   dataGridView1[HighlightLineScale, i].Value.ToString());


                        // The altitude mode comes from the row's LineHightMode cell, after
                        // conattiduemode. The coordinate cell is inserted verbatim, so it must
                        // already hold KML coordinate text.
                        kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt
                            + DescriptionName + "</description><styleUrl>#linestyle" + i.ToString()
                            + conattiduemode + dataGridView1[LineHightMode, i].Value.ToString()
                            + linemodend + dataGridView1[LonLatColumn, i].Value.ToString() + lineplaceend;
                        linecolcet += kmldata;

                    }
                    // Reset after every row, so the next placemark's description starts empty; the
                    // isSameRow loop below therefore also starts from an empty description.
                    DescriptionName = "";//字符串清空
                }


                // Here this block sits inside isinsamexls, so the one-segment-per-row mode runs
                // only when isinsamexls is also set.
                if (isSameRow)//同一行纬度缩进共同画线
                {
                    // Each row is a complete segment: the start point comes from the
                    // longitude/latitude columns and the end point from the end columns, both at
                    // the LineHightNumbericUpdown height, and the placemark is named after the
                    // single row.
                    for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                    {
                        //经纬度在同一行的时候画线方法
                        if (dataGridView1[LongitudeColumn, i].Value != null
                            && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" &&
                            dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                        {
                            //编辑要写入的kml数据
                            kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + DescriptionName +
                                "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                                + LineModecomboBox1.Text + linemodend
                                + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString()
                                + "," + LineHightNumbericUpdown.Value.ToString() + " "
                                + dataGridView1[endLongitudeColumn, i].Value.ToString() + ","
                                + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," +
                                LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                            linecolcet += kmldata;
                        }
                    }
                }
            }
                // The shared #lineshare style is emitted once, and only when a mode that
                // references it ran. Its colours come from the two buttons' BackColor through
                // ToHexColor and its scales from the numeric up-downs.
                if (isSameColumn || isSameRow)
                {
                    linestyletxt = linestyletxt + cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(),
                     NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
                }

                // If the dialog is cancelled nothing is written, and the built strings stay in the
                // shared fields.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    //如果不是这种格式的就加入一个扩展名
                    string fileNames = saveFileDialog1.FileName;
                    // The != comparison is ordinal and case-sensitive, so "route.KML" becomes
                    // "route.KML.kml".
                    if (Path.GetExtension(fileNames) != ".kml")
                    {

                        fileNames = fileNames + ".kml";
                    }

                    // The document name is the dialog's file name without its extension, so it is
                    // the same whether or not .kml was appended. Passing Encoding.UTF8 makes
                    // File.WriteAllText write a byte order mark.
                    File.WriteAllText(fileNames, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>", Encoding.UTF8);

                }
                button4.Enabled = true;
        }
        /// <summary>
        /// Runs the same collection as createlinesegmentnew but returns styles followed by
        /// placemarks, with no KML header, closing tags or file dialog, and leaves button4
        /// untouched.
        /// </summary>
        public string createlinesegmentnewreturn( )
        {
           
            // Same control-to-field copy as in the export method; the fields it sets are shared
            // with the rest of the form.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;//经纬度开始行
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;
            //normalicon
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;
            //highlighticon
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;
            //normallabel
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;
            //hightlightlabel
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;
            //lineicon
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            //motion
            LineHight = comboBoxLineHight.SelectedIndex;
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;
            LineHightMode = comboBox1LineMode.SelectedIndex;



            //准备点数组
            pointnamearray.Clear();//用来存储名称的数组
            pointdescriptionarray.Clear();//用来存储文本信息的数组
            pointpicturearray.Clear();//用来存储图片信息的数组

            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;
            //获得点需要的数组
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            //取得文本信息数组
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            //取得图片信息数组
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }



            // Same prefix rule as in createlinesegmentnew.
            string DescriptionName = "";
            if (!isreg)
            {
                DescriptionName += advertisement;
            }



            if (isSameColumn)//同一列经度缩进共同画线
            {
                // Same consecutive-row pairing as in createlinesegmentnew: each row is paired with
                // the next, stopping before the last grid row.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    //经纬度在同一行的时候画线方法
                    if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != ""
                        && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                        Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                    {
                        //编辑要写入的kml数据
                        kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i + 1) + condescriptiontxt
                            + DescriptionName +
                            "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                            + LineModecomboBox1.Text + linemodend
                            + dataGridView1[LongitudeColumn, i].Value.ToString() + ","
                            + dataGridView1[LatitudeColumn, i].Value.ToString() + ","
                            + LineHightNumbericUpdown.Value.ToString() + " "
                            + dataGridView1[LongitudeColumn, i + 1].Value.ToString() + ","
                            + dataGridView1[LatitudeColumn, i + 1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        linecolcet += kmldata;
                    }
                }



            }




            // Same per-row placemark and private-style build as in createlinesegmentnew.
            if (isinsamexls)
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)//循环添加点标记
                {

                    if (dataGridView1[LonLatColumn, i].Value != null &&
                        dataGridView1[LonLatColumn, i].Value.ToString().Trim() != "")
                    {



                        for (int j = 0; j < pointdescriptionarray.Count; j++)  //组合描述
                        {
                            DescriptionName = DescriptionName + "<hr>" + System.Security.SecurityElement.Escape(dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[j])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(dataGridView1[Convert.ToInt32(pointdescriptionarray[j]),i].Value.ToString()) + "</hr>";
                        }

                        linestyletxt = linestyletxt + cr.creatlinearraystyle("linestyle" + i.ToString(),
                        dataGridView1[NormalLineColor, i].Value.ToString(),
                   dataGridView1[NormalLineScale, i].Value.ToString(),
                   dataGridView1[HighlightLineColor, i].Value.ToString(),
                   dataGridView1[HighlightLineScale, i].Value.ToString());


                        kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt
                            + DescriptionName + "</description><styleUrl>#linestyle" + i.ToString()
                            + conattiduemode + dataGridView1[LineHightMode, i].Value.ToString()
                            + linemodend + dataGridView1[LonLatColumn, i].Value.ToString() + lineplaceend;
                        linecolcet += kmldata;

                    }
                    // Here the description resets to the advertisement text rather than to empty,
                    // so the next row's description starts with it.
                    DescriptionName = advertisement;
                }


            }
            // Here the row mode sits outside the isinsamexls block, so it runs on isSameRow alone,
            // with DescriptionName holding whatever the previous branch left in it.
            if (isSameRow)//同一行纬度缩进共同画线
            {
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    //经纬度在同一行的时候画线方法
                    if (dataGridView1[LongitudeColumn, i].Value != null
                        && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" &&
                        dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        //编辑要写入的kml数据
                        kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + DescriptionName +
                            "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                            + LineModecomboBox1.Text + linemodend
                            + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString()
                            + "," + LineHightNumbericUpdown.Value.ToString() + " "
                            + dataGridView1[endLongitudeColumn, i].Value.ToString() + ","
                            + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," +
                            LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        linecolcet += kmldata;
                    }
                }
            }
            // The shared style is added only when a mode that references #lineshare could have
            // run.
            if (isSameColumn || isSameRow)
            {
                linestyletxt = linestyletxt + cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(),
                 NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            }
            // Styles come first, then placemarks; the result is empty when no row matched and
            // neither isSameColumn nor isSameRow is set.
            return linestyletxt + linecolcet;
        }
        /// <summary>
        /// Writes to the given path without a dialog and supports two modes: consecutive-row
        /// segments when isSameColumn is set and one segment per row otherwise. It has no
        /// isinsamexls branch.
        /// </summary>
        public void createlinesegment(string savefilename)
        {
            // Unlike the other two methods, this one does not read the motion combos, so
            // LineHight, LonLatColumn and LineHightMode keep the values an earlier call left.
            TablehasLonStart = Convert.ToInt32(textBox1.Text);
            LonLatStartRow = Convert.ToInt32(textBox6.Text) - 1;//经纬度开始行
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;
            //normalicon
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;
            //highlighticon
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;
            //normallabel
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;
            //hightlightlabel
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;
            //lineicon
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;



            //准备点数组
            pointnamearray.Clear();//用来存储名称的数组
            pointdescriptionarray.Clear();//用来存储文本信息的数组
            pointpicturearray.Clear();//用来存储图片信息的数组

            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;
            //获得点需要的数组
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            //取得文本信息数组
            for (int i = 0; i < IconInnerTextColumns.Items.Count; i++)
            {
                if (IconInnerTextColumns.GetItemChecked(i))
                {
                    pointdescriptionarray.Add(i.ToString());
                }
            }
            //取得图片信息数组
            for (int i = 0; i < IconInnerImageColumns.Items.Count; i++)
            {
                if (IconInnerImageColumns.GetItemChecked(i))
                {
                    pointpicturearray.Add(i.ToString());
                }
            }



            // Same prefix rule as in createlinesegmentnew.
            string DescriptionName = "";
            if (!isreg)
            {
                DescriptionName += advertisement;
            }



            if (isSameColumn)//同一列经度缩进共同画线
            {
                // Same consecutive-row pairing as in createlinesegmentnew, ending before the last
                // grid row.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount - 2; i++)
                {
                    //经纬度在同一行的时候画线方法
                    if (Convert.ToString(dataGridView1[LongitudeColumn, i].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, i].Value).Trim() != ""
                        && Convert.ToString(dataGridView1[LongitudeColumn, i + 1].Value).Trim() != "" &&
                        Convert.ToString(dataGridView1[LatitudeColumn, i + 1].Value).Trim() != "")
                    {
                        //编辑要写入的kml数据
                        kmldata = conplacemarkname + creatpointname(i) + "到" + creatpointname(i+1) + condescriptiontxt
                            + DescriptionName +
                            "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                            + LineModecomboBox1.Text + linemodend
                            + dataGridView1[LongitudeColumn, i].Value.ToString() + ","
                            + dataGridView1[LatitudeColumn, i].Value.ToString() + ","
                            + LineHightNumbericUpdown.Value.ToString() + " "
                            + dataGridView1[LongitudeColumn, i + 1].Value.ToString() + ","
                            + dataGridView1[LatitudeColumn, i + 1].Value.ToString() + "," + LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        linecolcet += kmldata;
                    }
                }

               

            }
            else
            {
                // Whatever isSameRow holds, this branch runs when isSameColumn is off, so one
                // segment per row is the default here.
                for (int i = LonLatStartRow - 1; i < dataGridView1.RowCount; i++)
                {
                    //经纬度在同一行的时候画线方法
                    if (dataGridView1[LongitudeColumn, i].Value != null
                        && dataGridView1[LongitudeColumn, i].Value.ToString().Trim() != "" &&
                        dataGridView1[LatitudeColumn, i].Value.ToString().Trim() != "")
                    {
                        //编辑要写入的kml数据
                        kmldata = conplacemarkname + creatpointname(i) + condescriptiontxt + DescriptionName +
                            "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                            + LineModecomboBox1.Text + linemodend
                            + dataGridView1[LongitudeColumn, i].Value.ToString() + "," + dataGridView1[LatitudeColumn, i].Value.ToString()
                            + "," + LineHightNumbericUpdown.Value.ToString() + " "
                            + dataGridView1[endLongitudeColumn, i].Value.ToString() + ","
                            + dataGridView1[endLatitudeColumn, i].Value.ToString() + "," +
                            LineHightNumbericUpdown.Value.ToString() + lineplaceend;
                        linecolcet += kmldata;
                    }
                }
            }
            // Assigned rather than appended, and always written, since both branches reference
            // #lineshare.
            linestyletxt = cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(),
             NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());


            // Same case-sensitive extension check as in createlinesegmentnew, applied to the path
            // argument.
            if (Path.GetExtension(savefilename) != ".kml")
            {

                savefilename = savefilename + ".kml";
            }

            // No encoding argument is passed, so File.WriteAllText writes UTF-8 without a byte
            // order mark, unlike createlinesegmentnew.
            File.WriteAllText(savefilename, kmlstartconname + Path.GetFileNameWithoutExtension(savefilename) + "</name>" + linestyletxt + linecolcet + "</Document></kml>");

        }

    }
}
