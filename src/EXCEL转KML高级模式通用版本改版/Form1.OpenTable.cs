/*
 * Loads spreadsheets into a DataGridView and collects the user's column and style choices into
 * shared form fields ahead of a KML conversion. The menu handler and openxlsToDGVonlyUseNPOI both
 * get a DataTable from openXlsUseNPOI, append one blank row and bind it; only the menu path then
 * calls initializeSettingFromDataGridView. button37_Click reads the combo boxes and checked lists
 * into fields and empties the output buffers, so it needs a loaded grid first.
 * openxlsToDGVonlyUseOfiice instead picks a file by dialog and hands it to
 * GetDataFromExcelWithAppointSheetName.
 */
using System;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
	/// <summary>
	/// Form1 的摘要说明。
	/// </summary>
	public partial class Form1  : System.Windows.Forms.Form
	{
        private void button37_Click(object sender, EventArgs e)
        {
            // The notice has no return, so the rest of the handler still runs.
            if (cantuse == true)
            {
                MessageBox.Show("使用的功能有限制,注册后才能使用更多功能，目前版本支持小数度的转换，支持更多请注册，点关于可以看到注册信息");
            }

            // Disabled after parsing, so non-numeric text (Convert.ToInt32 throws) leaves it on;
            // it is re-enabled on the missing-column returns and at the end.
            TablehasLonStart = Convert.ToInt32(textBox1.Text); //经纬度开始列的序号
            // The box holds a 1-based row number, stored 0-based: entering 3 gives 2.
            LonLatStartRow = -1 + Convert.ToInt32(textBox6.Text); //真正的经纬度的起始行
            button3.Enabled = false; 


            // "未选定" is the combo text meaning no column chosen; longitude and latitude are both
            // required, and each early return re-enables button3.
            if (LongitudeColumncomboBox1.Text == "未选定")
            {
                MessageBox.Show("开什么完笑，地球这么大，经度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                button3.Enabled = true;
                return;
            }
            if (LatitudeColumncomboBox1.Text == "未选定")
            {
                button3.Enabled = true;
                MessageBox.Show("开什么完笑，地球这么大，经纬度都没有怎么定位,请设置经度及纬度所在列，其它可根据需要转换的情况设置！");
                return;
            }


            // SelectedIndex is taken directly as the grid column index, so the combo items must be
            // in the grid's column order.
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;//这里是相对的
            LatitudeColumn = LatitudeColumncomboBox1.SelectedIndex;

            AltColumn = AltcomBox.SelectedIndex;

            // These style settings are stored as SelectedIndex values, which are -1 when a combo
            // has nothing selected.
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


            kindtag = comboBox1kindtag.SelectedIndex;


            // Clearing every list, string and distance total first keeps a previous run's columns
            // and KML text from carrying into this one.
            pointnamearray.Clear();
            pointdescriptionarray.Clear();
            pointpicturearray.Clear();
            targetexcellist.Clear();
            htmltablelist.Clear();
            this.description = "";
            yyfg = "";
            kmldata = "";
            kmldata2 = "";
            IconSyle = "";
            plackname = "";

            this.distanceList.Clear();
            linedistance = 0.0;
            starttoenddistance = 0.0;

            // Each loop stores the indexes of the checked items as strings, in ascending order, so
            // an index also names a grid column when the list mirrors the columns.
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
            for (int i = 0; i < checkedListBoxTable.Items.Count; i++)
            {
                if (checkedListBoxTable.GetItemChecked(i))
                {
                    htmltablelist.Add(i.ToString());
                }
            }

            for (int i = 0; i < this.targetexcelname.Items.Count; i++)
            {
                if (targetexcelname.GetItemChecked(i))
                {
                    targetexcellist.Add(i.ToString());
                }
            }


           
            // The scan runs to RowCount, so it also reaches the blank row appended when the table
            // was loaded.
            for(int i=LonLatStartRow-1;i<dataGridView1.RowCount;i++ )
            {
             string ss=Convert.ToString(dataGridView1[this.LongitudeColumn, i].Value);
            }
            button3.Enabled = true;
        }


    

        private void button38_Click(object sender, EventArgs e)
        {
           
        }

        private void 打开ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A null table means nothing was loaded, and the grid keeps its current contents.
            System.Data.DataTable dataSet = openXlsUseNPOI();
            System.Data.DataTable d = dataSet;
            if (d != null)
            {
                // The extra empty row is added before binding, so the grid and the settings built
                // from it both see it.
                d.Rows.Add(d.NewRow());
                dataGridView1.DataSource = d;
                this.initializeSettingFromDataGridView(dataGridView1);
            }
        }
        public void openxlsToDGVonlyUseNPOI(DataGridView dgv)
        {

            System.Data.DataTable dataSet = openXlsUseNPOI();//注意这里，其实经纬度列的转换判定就靠这个行的大小
            System.Data.DataTable d = dataSet;

            if (d == null)
            {
                return;
            }
            d.Rows.Add(d.NewRow());//这个用于表示意思就是总共行数并不计算表头
            dgv.DataSource = d;
        }
        public void openxlsToDGVonlyUseOfiice(DataGridView dgv)
        {


            // The filter offers two choices: Excel workbooks in either format, or CSV files.
            openFileDialog1.Filter = "2003版excel文件&2007版本excel文件|*.xls;*.xlsx|CSV文件|*.csv";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The chosen path is kept in the filename field; cancelling the dialog leaves that
                // field and the grid unchanged.
                filename = openFileDialog1.FileName;

                GetDataFromExcelWithAppointSheetName(filename, dgv);
            }

         
        }
   

    }
}
