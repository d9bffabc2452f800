/*
 * Builds KML line segments from the rows of dataGridView1 and saves them, with optional conversion
 * into other GIS formats and a spreadsheet of segment lengths. Two public methods point
 * dataGridView1 at another grid's data and load the column settings and an INI file. One of them
 * then also generates output. The menu handler inserts a temporary distance column and copies the
 * form's combo box choices into fields. It then runs up to three independent builders, which
 * append placemarks to linecolcet and styles to linestyletxt: consecutive rows of one
 * longitude/latitude column pair, a coordinate list held in one cell, or start and end columns in
 * the same row. It writes the KML, copies it under gisTemp for conversion, moves the converted
 * folders beside it and finally removes the temporary column.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shares dataGridView1's data with the caller's grid and runs the same setup sequence as
        /// bandDgvAndIniSetting: settings from the grid columns, then the checked items from the
        /// INI file, then checkalltextfromnumber. It then hands the row range and save path to
        /// createpoin20160613, so the generation step sees the data and settings those calls just
        /// loaded.
        /// </summary>
        public void createPoint20160613(DataGridView dgv, int startrow, int endrow, string inifile, string savepath, int innertextstartnumber)
        {
            // Only the DataSource is copied, so both grids show the same bound data rather than a
            // separate copy of the rows.
            dataGridView1.DataSource = dgv.DataSource;
            initializeSettingFromDataGridView(dataGridView1);
            readINIFileOnlyChecked(inifile);
            checkalltextfromnumber(innertextstartnumber);
            createpoin20160613(startrow, endrow, savepath);
        }

        /// <summary>
        /// Does the setup half of createPoint20160613 in the same order but writes no file, leaving
        /// the form bound and configured for a later call.
        /// </summary>
        public void bandDgvAndIniSetting(DataGridView dgv, string inifile, int innertextstartnumber)
        {
            dataGridView1.DataSource = dgv.DataSource;
            initializeSettingFromDataGridView(dataGridView1);
            readINIFileOnlyChecked(inifile);
            checkalltextfromnumber(innertextstartnumber);
        }

        /// <summary>
        /// Handles the segment menu item. The temporary column inserted here must be removed on
        /// every exit after a successful insert. This happens in the registration branch, in each
        /// validation failure and at the end, including when the save dialog is cancelled.
        /// </summary>
        private void 生成线段ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                distDGV = dataGridView1;
                DataGridViewTextBoxColumn dgvtbc = new DataGridViewTextBoxColumn();
              // With n columns the new column is inserted at n-1, just before the last one, and
              // after the insert it sits at index Count-2. For example, 5 columns give columncount
              // 4, the grid grows to 6 and RemoveAt(6-2) later removes exactly the inserted column
              // again.
              columncount = distDGV.Columns.Count-1;
                dgvtbc.HeaderText = "当前点与下一点距离";
                // Inserting into an empty grid throws, and the catch takes that as "no data
                // imported". columncount is used later only in the same-column branches.
                distDGV.Columns.Insert(columncount, dgvtbc);
            }
            catch
            {
                MessageBox.Show("没有导入数据,现出错误");
                return;
            }


            // This branch still shows the "已经生成" message after removing the column, although no
            // KML has been built.
            if (cantuse == true)
            {
                MessageBox.Show("限止使用此功能,注册后才能使用");
                distDGV.Columns.RemoveAt(distDGV.Columns.Count - 2);
                MessageBox.Show("已经生成");
                return;
            }

            // button4 stays disabled until the end of the handler. The early validation returns
            // below set button3 instead, so they leave button4 as it is here.
            button4.Enabled = false;
            // Both text boxes are parsed with Convert.ToInt32, so non-numeric text throws a
            // FormatException here, outside the try block.
            TablehasLonStart = System.Convert.ToInt32(this.textBox1.Text);
            // The user enters a 1-based start row. The loops below start at LonLatStartRow - 1, so
            // an entry of 3 gives LonLatStartRow 2 and a first grid index of 1.
            LonLatStartRow = System.Convert.ToInt32(this.textBox6.Text) - 1;
            //判断是否同列
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;
            endLongitudeColumn = LongitudeColumncomboBox2.SelectedIndex;
            endLatitudeColumn = LatitudeColumncomboBox2.SelectedIndex;
            //显示小图标参数
            NormalIconColor = NormalIconColorcomboBox7.SelectedIndex;
            NormalIconScal = NormalIconScalcomboBox6.SelectedIndex;
            NormalIconHref = NormalIconHrefcomboBox5.SelectedIndex;
            //高亮小图标参数
            HighlightIconColor = HighlightIconColorcomboBox9.SelectedIndex;
            HighlightIconScale = HighlightIconScalecomboBox8.SelectedIndex;
            HighlightIconHref = HighlightIconHrefcomboBox4.SelectedIndex;
            //显示文字参数
            NormalLabelScal = NormalLabelScalcomboBox3.SelectedIndex;
            NormalLabelColor = NormalLabelColorcomboBox1.SelectedIndex;
            //高亮文字参数
            HighlightLabelScale = HighlightLabelScalecomboBox10.SelectedIndex;
            HighlightLabelColor = HighlightLabelColorcomboBox11.SelectedIndex;
            //线段显示
            NormalLineColor = NormalLineColorcomboBox13.SelectedIndex;
            NormalLineScale = NormalLineScalecomboBox12.SelectedIndex;
            //线段显示
            HighlightLineColor = HighlightLineColorcomboBox15.SelectedIndex;
            HighlightLineScale = HightlightLineScalecomboBox14.SelectedIndex;
            //线段高度
            LineHight = comboBoxLineHight.SelectedIndex;
            LonLatColumn = comboBox1LonLatarray.SelectedIndex;
            LineHightMode = comboBox1LineMode.SelectedIndex;
  
            //数组清除
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            kmldata = "";
            linecolcet = "";
            linestyletxt = "";
            sameicon = true;

            // Each checked list position is stored as a string and later turned back into a column
            // index with Convert.ToInt32. Item i must therefore stand for grid column i.
            for (int i = 0; i < IconNameColumns.Items.Count; i++)
            {
                if (IconNameColumns.GetItemChecked(i))
                {
                    pointnamearray.Add(i.ToString());
                }
            }
            for (int i = 0; i < checkedListBox2.Items.Count; i++)
            {
                if (checkedListBox2.GetItemChecked(i))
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

            #region 可以实现同一个文件导入导出
            string temptxt = "";
            // temptxt is assigned again at the start of each row in all three builders, so the
            // value set in this branch does not reach the output.
            if (!isreg)
            {
                temptxt += advertisement;
            }
            // The three modes are tested with separate ifs rather than else-if. If more than one
            // flag is set, linecolcet gathers placemarks from each mode in turn.
            if (isSameColumn)
            {
                // "未选定" marks an unselected column. With no longitude or latitude column the run
                // stops before any placemark is built and the inserted column is removed.
                if (LongitudeColumncomboBox1.Text == "未选定")
                {
                    MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                    button3.Enabled = true;
                    distDGV.Columns.RemoveAt(distDGV.Columns.Count - 2);
                    return;
                }
                if (LatitudeColumncomboBox1.Text == "未选定")
                {
                    button3.Enabled = true;
                    MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                    distDGV.Columns.RemoveAt(distDGV.Columns.Count - 2);
                    return;
                }
                //如果其设置在同一列开始
                //第一个循环是实现Excel循环输出
                for (int aa = LonLatStartRow - 1; aa < (dataGridView1.RowCount - 2); aa++)
                {
                    // A null or blank longitude or latitude in this row or the next skips the
                    // segment.
                    if (Convert.ToString(dataGridView1[LongitudeColumn, aa].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, aa].Value).Trim() != "" && Convert.ToString(dataGridView1[LongitudeColumn, aa + 1].Value).Trim() != "" && Convert.ToString(dataGridView1[LatitudeColumn, aa + 1].Value).Trim() != "")
                    {
                        //KML的Name
                        //文字描述叠加开始
                        temptxt = "";
                        // The description is an HTML table with one header/value row per checked
                        // description column, taken from the segment's start row only. In this
                        // mode the text is not passed through SecurityElement.Escape, unlike the
                        // other two modes.
                        for (int i = 0; i < pointdescriptionarray.Count; i++)
                        {
                            temptxt += "<tr><td>" + this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString() + "</td><td>" + this.dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), aa].Value.ToString() + "</td></tr>";
                        }
                        temptxt = "<table border=\"1\">" + temptxt + "</table>";
                        //终点高度是否手动设置，如果不是则使用另外一列,更是就设置为一个值
                        if (comboBoxLineHight.Text == "未选定")
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                            LineHightd1 = LineHightd;
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, aa].Value.ToString();
                            LineHightd1 = dataGridView1[LineHight, aa + 1].Value.ToString();
                        }
                        //判断GPS经纬度显示样式
                        if (rB_dmsStyle.Checked)
                        {
                            string temptxt1 = "这条线大概长约:";
                            // GetDistance takes latitude before longitude for each point (lat1,
                            // lon1, lat2, lon2), and the result is rounded to two decimals, so
                            // 1234.5678 becomes 1234.57. The text prefix and the "米" suffix label
                            // the value as an approximate length in metres.
                            double plength = Math.Round(GetDistance(System.Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, aa + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, aa + 1].Value.ToString()))), 2);
                            temptxt = temptxt1 + plength.ToString() + "米" + temptxt;

                            // The length is stored in the temporary column on the start row of the
                            // segment. After the last pair, the final row's cell in that column
                            // stays empty.
                            DataGridViewCell celltest = (distDGV)[columncount, aa];
                            double plength1 = Math.Round(GetDistance(System.Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(dmf2d(dataGridView1[LatitudeColumn, aa + 1].Value.ToString())), Convert.ToDouble(dmf2d(dataGridView1[LongitudeColumn, aa + 1].Value.ToString()))), 2);
                            celltest.Value = plength1.ToString();

                            temptxt = cadathead + creatpointinnerpicture(aa) + temptxt + "]]>";
                            // Every segment points to #lineshare. That style is only added to
                            // linestyletxt after the loops.
                            kmldata = conplacemarkname + creatpointname(aa) + "到" + creatpointname(aa + 1) + condescriptiontxt + temptxt + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[LongitudeColumn, aa + 1].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, aa + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                        }
                        else if (rb_dfmne.Checked)
                        {
                            string temptxt1 = "这条线大概长约:";
                            double plength = Math.Round(GetDistance(System.Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(PTKdmf2d(dataGridView1[LatitudeColumn, aa + 1].Value.ToString())), Convert.ToDouble(PTKdmf2d(dataGridView1[LongitudeColumn, aa + 1].Value.ToString()))), 2);
                            temptxt = temptxt1 + plength.ToString() + "米" + temptxt;
                            (distDGV)[columncount, aa].Value = plength.ToString();
                            temptxt = cadathead + creatpointinnerpicture(aa) + temptxt + "]]>";
                            kmldata = conplacemarkname + creatpointname(aa) + "到" + creatpointname(aa + 1) + condescriptiontxt + temptxt + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[LongitudeColumn, aa + 1].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, aa + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            string temptxt1 = "这条线大概长约:";
                            double plength = Math.Round(GetDistance(System.Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, aa + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, aa + 1].Value.ToString()))), 2);
                            temptxt = temptxt1 + plength.ToString() + "米" + temptxt;
                            temptxt = cadathead + creatpointinnerpicture(aa) + temptxt + "]]>";
                            DataGridViewCell celltest = (distDGV)[columncount, aa];
                            double plength1 = Math.Round(GetDistance(System.Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString())), System.Convert.ToDouble(RTKdmf2d(dataGridView1[LatitudeColumn, aa + 1].Value.ToString())), Convert.ToDouble(RTKdmf2d(dataGridView1[LongitudeColumn, aa + 1].Value.ToString()))), 2);
                            celltest.Value = plength1.ToString();
                            kmldata = conplacemarkname + creatpointname(aa) + "到" + creatpointname(aa + 1) + condescriptiontxt + temptxt + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[LongitudeColumn, aa + 1].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, aa + 1].Value.ToString()) + "," + LineHightd1 + lineplaceend;
                        }
                        else
                        {
                            string temptxt1 = "这条线大概长约:";
                            double plength = Math.Round(GetDistance(System.Convert.ToDouble(dataGridView1[LatitudeColumn, aa].Value.ToString()), System.Convert.ToDouble(dataGridView1[LongitudeColumn, aa].Value.ToString()), System.Convert.ToDouble(dataGridView1[LatitudeColumn, aa + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, aa + 1].Value.ToString())), 2);
                            temptxt = temptxt1 + plength.ToString() + "米" + temptxt;
                            temptxt = cadathead + creatpointinnerpicture(aa) + temptxt + "]]>";
                            DataGridViewCell celltest = (distDGV)[columncount, aa];
                            double plength1 = Math.Round(GetDistance(System.Convert.ToDouble(dataGridView1[LatitudeColumn, aa].Value.ToString()), System.Convert.ToDouble(dataGridView1[LongitudeColumn, aa].Value.ToString()), System.Convert.ToDouble(dataGridView1[LatitudeColumn, aa + 1].Value.ToString()), Convert.ToDouble(dataGridView1[LongitudeColumn, aa + 1].Value.ToString())), 2);
                            celltest.Value = plength1.ToString();
                            // The raw cell strings are copied into the coordinates unchanged, so
                            // whatever text the cells hold appears verbatim in the KML.
                            kmldata = conplacemarkname + creatpointname(aa) + "到" + creatpointname(aa + 1) + condescriptiontxt + temptxt + "</description><styleUrl>#lineshare</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>" + LineModecomboBox1.Text + linemodend + dataGridView1[LongitudeColumn, aa].Value.ToString() + "," + dataGridView1[LatitudeColumn, aa].Value.ToString() + "," + LineHightd + " " + dataGridView1[LongitudeColumn, aa + 1].Value.ToString() + "," + dataGridView1[LatitudeColumn, aa + 1].Value.ToString() + "," + LineHightd1 + lineplaceend;
                        }
                        // kmldata holds only the latest placemark. linecolcet is the running body
                        // that is written to the file after all modes have run.
                        linecolcet += kmldata;
                    }
                }
            }
            if (isinsamexls)
            {
                if (comboBox1LonLatarray.Text == "未选定")
                {
                    MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置好参数后再转换！");
                    button3.Enabled = true;
                    distDGV.Columns.RemoveAt(distDGV.Columns.Count - 2);
                    return;
                }
                //选定经纬度在同一单元格
                for (int aa = LonLatStartRow - 1; aa < dataGridView1.RowCount; aa++)
                {
                    if (dataGridView1[LonLatColumn, aa].Value != null && dataGridView1[LonLatColumn, aa].Value.ToString().Trim() != "")

                    {
                        //KML的Name
                        //文字描述叠加开始
                        temptxt = "";
                        for (int i = 0; i < pointdescriptionarray.Count; i++)
                        {
                            // SecurityElement.Escape replaces characters such as &, < and > in
                            // headers and cell values, so spreadsheet text cannot break the KML
                            // markup around the description.
                            temptxt += "<tr><td>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString()) + "</td><td>" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), aa].Value.ToString()) + "</td></tr>";
                        }
                        temptxt = "<table border=\"1\">" + temptxt + "</table>";
                        //判断其文字默认颜色及比例是否需要修改
                        //线段显示
                        if (NormalLineColorcomboBox13.Text == "未选定")
                        {
                            NormalLineColord = ToHexColor(NormalLineColorButton8.BackColor).ToString();
                        }
                        else
                        {
                            NormalLineColord = dataGridView1[NormalLineColor, aa].Value.ToString();
                        }
                        if (NormalLineScalecomboBox12.Text == "未选定")
                        {
                            NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, aa].Value.ToString();
                        }
                        //线段显示
                        if (HighlightLineColorcomboBox15.Text == "未选定")
                        {
                            HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, aa].Value.ToString();
                        }
                        if (HightlightLineScalecomboBox14.Text == "未选定")
                        {
                            HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, aa].Value.ToString();
                        }
                        //线段高度
                        if (comboBoxLineHight.Text == "未选定")
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, aa].Value.ToString();
                        }
                        if (comboBox1LineMode.Text == "未选定")
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, aa].Value.ToString();
                        }
                        //p判断样式方式
                        if (!checkBoxXmlStyle.Checked)
                        {
                            linestyleurl = "linestyle" + aa.ToString();
                            linestyletxt += cr.creatlinearraystyle("linestyle" + aa.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                        }
                        else
                        {
                            //先判断一样不一样
                            linestyleurl = dataGridView1[comboBoxPairStyletag.SelectedIndex, aa].Value.ToString();
                            //再判断，已经提取出来的里面是否含有
                            if (!linestyletxt.Contains(dataGridView1[comboBoxPairStyle.SelectedIndex, aa].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxPairStyle.SelectedIndex, aa].Value.ToString();
                            }
                            if (!linestyletxt.Contains(dataGridView1[comboBoxNormalStyrl.SelectedIndex, aa].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxNormalStyrl.SelectedIndex, aa].Value.ToString();
                            }
                            if (!linestyletxt.Contains(dataGridView1[comboBoxHightligtStyle.SelectedIndex, aa].Value.ToString()))
                            {
                                linestyletxt += dataGridView1[comboBoxHightligtStyle.SelectedIndex, aa].Value.ToString();
                            }
                        }
                        //生成语句
                        if (!rB_dmsStyle.Checked && !rb_dfmne.Checked && !rbDMSLikeDStyle.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(aa) + condescriptiontxt + temptxt + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + dataGridView1[LonLatColumn, aa].Value.ToString() + lineplaceend;
                        }
                        else if (rb_dfmne.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(aa) + condescriptiontxt + temptxt + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, aa].Value.ToString(), PTKdmf2d) + lineplaceend;
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(aa) + condescriptiontxt + temptxt + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, aa].Value.ToString(), RTKdmf2d) + lineplaceend;
                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(aa) + condescriptiontxt + temptxt + desctiptionconid + linestyleurl + conattiduemode + LineHightModed + linemodend + ConvertCoordinateList(dataGridView1[LonLatColumn, aa].Value.ToString(), dmf2d) + lineplaceend;
                        }
                        // The ",0" ending each point in the coordinate text becomes "," plus
                        // the height, so "116.1,39.9,0" with height 50 gives "116.1,39.9,50".
                        // The name and the description stay as they are.
                        int coordstart = kmldata.LastIndexOf(linemodend) + linemodend.Length;
                        kmldata = kmldata.Substring(0, coordstart) + ZeroHeightsTo(kmldata.Substring(coordstart), LineHightd);
                        linecolcet += kmldata;
                    }
                }
            }
            //选定经纬度度在同一行
            if (isSameRow)
            {
                // Each row is one complete segment, from its start longitude/latitude columns to
                // its end columns.
                for (int aa = LonLatStartRow - 1; aa < dataGridView1.RowCount; aa++)
                {
                    // The longitude cell is tested for null before ToString. The latitude cell is
                    // only tested for blank text.
                    if (dataGridView1[LongitudeColumn, aa].Value != null && dataGridView1[LongitudeColumn, aa].Value.ToString().Trim() != "" && dataGridView1[LatitudeColumn, aa].Value.ToString().Trim() != "")
                    {
                        //KML的Name
                        //文字描述叠加开始
                        temptxt = "";
                        for (int i = 0; i < pointdescriptionarray.Count; i++)
                        {
                            // Here each description column becomes an "<hr>header:value</hr>"
                            // entry rather than a table row, with both parts escaped.
                            temptxt += "<hr>" + System.Security.SecurityElement.Escape(this.dataGridView1.Columns[Convert.ToInt32(pointdescriptionarray[i])].HeaderCell.Value.ToString()) + ":" + System.Security.SecurityElement.Escape(this.dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), aa].Value.ToString()) + "</hr>";
                        }
                        //判断其文字默认颜色及比例是否需要修改
                        //线段显示
                        if(NormalLineColorcomboBox13.Text=="未选定"){
                            NormalLineColord=ToHexColor(NormalLineColorButton8.BackColor).ToString();
                        }
                        else{
                            NormalLineColord=dataGridView1[NormalLineColor, aa].Value.ToString();
                        }
                        if (NormalLineScalecomboBox12.Text == "未选定")
                        {
                            NormalLineScaled = NormalLineScalnumericUpDown6.Value.ToString();
                        }
                        else
                        {
                            NormalLineScaled = dataGridView1[NormalLineScale, aa].Value.ToString();
                        }
                        //线段显示
                        if (HighlightLineColorcomboBox15.Text == "未选定")
                        {
                            HighlightLineColord = ToHexColor(HighLightLineColorbutton9.BackColor).ToString();
                        }
                        else
                        {
                            HighlightLineColord = dataGridView1[HighlightLineColor, aa].Value.ToString();
                        }
                        if (HightlightLineScalecomboBox14.Text == "未选定")
                        {
                            HighlightLineScaled = HighlighLineScalnumericUpDown8.Value.ToString();
                        }
                        else
                        {
                            HighlightLineScaled = dataGridView1[HighlightLineScale, aa].Value.ToString();
                        }
                        //线段高度
                        if (comboBoxLineHight.Text == "未选定")
                        {
                            LineHightd = LineHightNumbericUpdown.Value.ToString();
                        }
                        else
                        {
                            LineHightd = dataGridView1[LineHight, aa].Value.ToString();
                        }
                        //线段高度模式
                        if (comboBox1LineMode.Text == "未选定")
                        {
                            LineHightModed = LineModecomboBox1.Text;
                        }
                        else
                        {
                            LineHightModed = dataGridView1[LineHightMode, aa].Value.ToString();
                        }
                        // One style per row is always added here, with id "linestyle" plus the row
                        // index, matching the "#linestyle" + aa reference in the placemark.
                        linestyletxt += cr.creatlinearraystyle("linestyle" + aa.ToString(), NormalLineColord, NormalLineScaled, HighlightLineColord, HighlightLineScaled);
                        // With no radio checked, the four cells are copied as they are. Otherwise
                        // the checked format's converter is applied to all four values.
                        if (!rB_dmsStyle.Checked && !rbDMSLikeDStyle.Checked && !rb_dfmne.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(aa) + condescriptiontxt + temptxt + "</description><styleUrl>#linestyle" + aa.ToString() + conattiduemode + LineHightModed + linemodend + dataGridView1[LongitudeColumn, aa].Value.ToString() + "," + dataGridView1[LatitudeColumn, aa].Value.ToString() + "," + LineHightd + " " + dataGridView1[endLongitudeColumn, aa].Value.ToString() + "," + dataGridView1[endLatitudeColumn, aa].Value.ToString() + "," + LineHightd + lineplaceend;
                        }
                        else if (rbDMSLikeDStyle.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(aa) + condescriptiontxt + temptxt + "</description><styleUrl>#linestyle" + aa.ToString() + conattiduemode + LineHightModed + linemodend + RTKdmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString()) + "," + RTKdmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString()) + "," + LineHightd + " " + RTKdmf2d(dataGridView1[endLongitudeColumn, aa].Value.ToString()) + "," + RTKdmf2d(dataGridView1[endLatitudeColumn, aa].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        else if (rb_dfmne.Checked)
                        {
                            kmldata = conplacemarkname + creatpointname(aa) + condescriptiontxt + temptxt + "</description><styleUrl>#linestyle" + aa.ToString() + conattiduemode + LineHightModed + linemodend + PTKdmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString()) + "," + PTKdmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString()) + "," + LineHightd + " " + PTKdmf2d(dataGridView1[endLongitudeColumn, aa].Value.ToString()) + "," + PTKdmf2d(dataGridView1[endLatitudeColumn, aa].Value.ToString()) + "," + LineHightd + lineplaceend;
                        }
                        else
                        {
                            kmldata = conplacemarkname + creatpointname(aa) + condescriptiontxt + temptxt + "</description><styleUrl>#linestyle" + aa.ToString() + conattiduemode + LineHightModed + linemodend + dmf2d(dataGridView1[LongitudeColumn, aa].Value.ToString()) + "," + dmf2d(dataGridView1[LatitudeColumn, aa].Value.ToString()) + "," + LineHightd + " " + dmf2d(dataGridView1[endLongitudeColumn, aa].Value.ToString()) + "," + dmf2d(dataGridView1[endLatitudeColumn, aa].Value.ToString()) + "," + LineHightd + lineplaceend;
                    
                        }
                        temptxt = "";
                        linecolcet += kmldata;
                    }
                }
            }
            // This appends the single "lineshare" style that all same-column segments refer to,
            // after any per-row styles collected above. It is built from the form controls, not
            // the grid.
            if (isSameColumn)
            {
                //经纬度在同一列时默认只产生一种样式
                linestyletxt = linestyletxt + cr.creatlinearraystyle("lineshare", ToHexColor(NormalLineColorButton8.BackColor).ToString(), NormalLineScalnumericUpDown6.Value.ToString(), ToHexColor(HighLightLineColorbutton9.BackColor), HighlighLineScalnumericUpDown8.Value.ToString());
            }


            #endregion
            #region 导出文件

            // The suggested name is the name of the file shown in textBox4, without its extension,
            // plus "线段".
            saveFileDialog1.Filter = "KML文件|*.kml";
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(textBox4.Text) + "线段";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string file = saveFileDialog1.FileName;

                #region 防止文件格式重复
                // Path.GetExtension compares case-sensitively here, so a name ending in ".KML"
                // also gets ".kml" appended.
                if (Path.GetExtension(file) != ".kml")
                {
                    file += ".kml";
                }
                #endregion
                // Styles are written before placemarks so that the document carries every
                // referenced style. The document name is the saved file name without its
                // extension. The text is written as UTF-8.
                File.WriteAllText(file, kmlstartconname + Path.GetFileNameWithoutExtension(saveFileDialog1.FileName) + "</name>" + linestyletxt + linecolcet + "</Document></kml>", Encoding.UTF8);
                // The copy under gisTemp uses the name returned by PinYinConverter.Get. That name
                // is the input path for every conversion below and also names each work folder.
                // The copy overwrites an earlier file of the same name.
                string pinyin = MyPinYin.PinYinConverter.Get(Path.GetFileName(file));
                File.Copy(file, gisTemp + Path.DirectorySeparatorChar + pinyin, true);
                //生成的文件
                targetShpFolder = convertPathShpLineSegment + Path.DirectorySeparatorChar + pinyin;
                if (!System.IO.Directory.Exists(targetShpFolder))
                {
                    System.IO.Directory.CreateDirectory(targetShpFolder);
                }

                targetCadFolder = convertPathCadLineSegment + Path.DirectorySeparatorChar + pinyin;
                if (!System.IO.Directory.Exists(targetCadFolder))
                {
                    System.IO.Directory.CreateDirectory(targetCadFolder);
                }
                targetKmlFolder = convertPathKmlLineSegment + Path.DirectorySeparatorChar + pinyin;
                if (!System.IO.Directory.Exists(targetKmlFolder))
                {
                    System.IO.Directory.CreateDirectory(targetKmlFolder);
                }
                targetGmlFolder = convertPathGmlLineSegment + Path.DirectorySeparatorChar + pinyin;
                if (!System.IO.Directory.Exists(targetGmlFolder))
                {
                    System.IO.Directory.CreateDirectory(targetGmlFolder);
                }
                targetGpxFolder = convertPathGpxLineSegment + Path.DirectorySeparatorChar + pinyin;
                if (!System.IO.Directory.Exists(targetGpxFolder))
                {
                    System.IO.Directory.CreateDirectory(targetGpxFolder);
                }
                targetMapinfoFolder = convertPathMapinfoLineSegment + Path.DirectorySeparatorChar + pinyin;
                if (!System.IO.Directory.Exists(targetMapinfoFolder))
                {
                    System.IO.Directory.CreateDirectory(targetMapinfoFolder);
                }
                // Each checked format is converted from the temp copy into its work folder. The
                // folder is then moved beside the saved KML with a format suffix. A folder with
                // that name left there by an earlier run is replaced.
                if (checkBox8.Checked)//Shpfile
                {
                    // The output file takes the work folder path plus the pinyin name, with its
                    // extension changed to the format's own, such as ".shp". The source is the
                    // copy under gisTemp.
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.shp), Path.ChangeExtension(targetShpFolder + Path.DirectorySeparatorChar + pinyin, ".shp"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                    MoveFolderReplacing(targetShpFolder, Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(file) + "Shp线段文件");
                }
                if (checkBox9.Checked)//cadfile
                {
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.dxf), Path.ChangeExtension(targetCadFolder + Path.DirectorySeparatorChar + pinyin, ".dxf"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                    MoveFolderReplacing(targetCadFolder, Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(file) + "CAD线段文件");
                }
                if (checkBox10.Checked)//Gml
                {
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gml), Path.ChangeExtension(targetGmlFolder + Path.DirectorySeparatorChar + pinyin, ".gml"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                    MoveFolderReplacing(targetGmlFolder, Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(file) + "GML线段文件");
                }
                if (checkBox11.Checked)//Gpx
                {
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.gpx), Path.ChangeExtension(targetGpxFolder + Path.DirectorySeparatorChar + pinyin, ".gpx"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                    MoveFolderReplacing(targetGpxFolder, Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(file) + "Gpx线段文件");
                }
                if (checkBox12.Checked)//Mapinfo
                {
                    gisconvert.convertGisFile(gisconvert.GetEnumDescription(ogr2ogr.filetype.mapinfo), Path.ChangeExtension(targetMapinfoFolder + Path.DirectorySeparatorChar + pinyin, ".tab"), gisTemp + Path.DirectorySeparatorChar + pinyin);
                    MoveFolderReplacing(targetMapinfoFolder, Path.GetDirectoryName(file) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(file) + "Mapinfo线段文件");
                }
                //导出距离表
                if (exportDistExcelChk.Checked == true)
                {
                    ExportExcel(Path.ChangeExtension(file, ".xls"), distDGV);
                }
            }

            // This line and the column removal below run whether or not the save dialog returned
            // OK.
            button4.Enabled = true;
            #endregion
            // Same index rule as the insert: the inserted column is still at Count-2, because the
            // grid's column count has not changed since then.
            distDGV.Columns.RemoveAt(distDGV.Columns.Count - 2);
            MessageBox.Show("已经生成");
        }
    }
}
