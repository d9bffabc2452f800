/*
 * Loads a spreadsheet or CSV file into dataGridView1, then turns grid rows into KML text. Files
 * are read through OLE DB (ACE or Jet), the ODBC text driver, a CSV helper or NPOI. After a load,
 * initializeSettingFromDataGridView fills every column-picker combo box with the grid's headers
 * and selects the trailing "无" column by default. The row builders then read cells by the column
 * indexes held in pointnamearray, pointdescriptionarray and pointpicturearray, so a table must be
 * bound before they are called. The remaining helpers build KML style strings, convert
 * degree-minute-second text to decimal degrees, and map a number to a level colour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Management;
using System.Runtime.Serialization.Formatters.Binary;
using KML处理专家;
using 读取EXCEL;
using System.Drawing;
using System.Drawing.Imaging;
using Utility;
using GetImageThumbnail;
using ACCESS连接类;
using DotNet.Utilities;
using photo2kml;
using WindowsApplication1;
using DXJ.Teresa.GIS;
using System.Drawing.Drawing2D;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        KML处理专家.AutoSizeFormClass asc = new KML处理专家.AutoSizeFormClass();
        /// <summary>
        /// initializeSettingFromDataGridView appends every header here on each call and does not
        /// clear the list first, so loading a second table adds its headers after the first
        /// table's.
        /// </summary>
        public ArrayList DatagridViewHeadText = new ArrayList();
        //文件访问路径
        private ArrayList pics = new ArrayList();
        private ImagesDIY imageThumbnail = new ImagesDIY();
        /// <summary>
        /// Each creatpointinnerpictureforkmz overload sets MaxImageLength to 500 before use, so
        /// thumbnails are capped at 500 pixels on their longer side whatever value was set earlier.
        /// </summary>
        private ImageGlass.ThumbBar.ThumbnailCreation myThumbnail = new ImageGlass.ThumbBar.ThumbnailCreation();
        //点名字符串数组1,2
        public ArrayList pointnamearray = new ArrayList();
        //点描述字符串数组1,2
        public ArrayList pointdescriptionarray = new ArrayList();
        //点图片描述字符串数组1,2
        public ArrayList pointpicturearray = new ArrayList();
        //目标表格
        public ArrayList targetexcellist = new ArrayList();
        //描述表格
        public ArrayList htmltablelist = new ArrayList();
        //根据ID是否自行设定
        public bool IsShareIconMode = true;

        //用来创建KML / point collection from schema
        StringBuilder pointcolect = new StringBuilder();
        ArrayList distanceList = new ArrayList();
        string altText = "";
        ArrayList firstlon = new ArrayList();
        ArrayList firstlat = new ArrayList();
        ArrayList firstxlsname = new ArrayList();
        ArrayList startlon = new ArrayList();
        ArrayList startlat = new ArrayList();
        ArrayList xlsnametag = new ArrayList();
        creatsimplepointarray cr = new creatsimplepointarray();//创建简单坐标点数组实例

        //重复设置唯一图片标志
        bool sameicon = true;
        photo2kml.SoftReg sr = new SoftReg();
        /// <summary>
        /// Field initializers run before the constructor body, so this opens
        /// HKEY_CURRENT_USER\SOFTWARE for writing and creates, or opens if they already exist, the
        /// nested subkeys each time a Form1 is created; a registry error here stops the form from
        /// being built.
        /// </summary>
        Microsoft.Win32.RegistryKey retkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE", true).CreateSubKey("soldetro").CreateSubKey("soldetro.INI");
        //测试序列号是为了方式加密
        public string[] usbserailnumberList = new string[] { "000AEB5DB7AABEC095BA102B", "F3B9ECC2", "05679D62", "B80B4E04", "D4EF2868", 
        "1BB532A4", "0C3C405C", "0C490313", "BB1EDCEA", "10C0FD18", "B9B4C7FD", "66E21F24", "2041E8BF", "3F0E7B8600C331CE4A5773F5",
        "0350015120001399", "53F722F54E4A5ACF43687215","07B70480589D1CB4","50E5495131F71F1089440765","C5003C20DA79430000000014",
        "1210051104D3","20131230001636C",
        "4C530001090105122374","4C530001080105121523","4C530001200105122372","4C530001300105122262","4C530001250105122373",
        "4C530001010105122380","4C531001540105122250","4C530001030105122374","4C530001290105122371","4C530001270105122261",
        "4C531001370105122252","4C531001360105122251","4C531001500105122251","4C530001100105122374","4C531001340105122252"};
        private string usbserailnumberstring = "53F722F54E4A5ACF43687215";//默认为测试序列号 为了方便调试
        KML转换类 km = new KML转换类();//KML转换类 kml生成类

        ArrayList modelist = new ArrayList();
        public bool isHightlightMode = true;
        bool isShare3dModel = true;
        bool isSameColumn = true;
        #region 其他功能组件
        /// <summary>
        /// 如果需要选取两个点画线，则为需要
        /// </summary>
        //储存主点对
        public List<PointF> p = new List<PointF>();
        //生成的线KML素材 线点
        StringBuilder linecolectbuilder = new StringBuilder();
        //生成的线KML素材 线结构
        StringBuilder linefolder = new StringBuilder();

        #endregion

        #region 数据库相关
        /// <summary>
        /// The field initializers above, including the registry access, have already run when this
        /// body starts; InitializeComponent then creates the designer controls used by every method
        /// below.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        //连接excel表模式
        OleDbConnection conn = new OleDbConnection();
        //数据库变量 数据连接
        DataTable dtdatabase = new DataTable();
        //excel文件
        DataTable dtexcel = new DataTable();
        //报表数据库
        DataTable dt1 = new DataTable();
        #endregion

        string linepointarray = "";
        string linedesctition = "";
        string linepointarray1 = "";
        string linepointarray2 = "";

        #region 打开文件
        /// <summary>
        /// Import through Form2 is reachable only when is2 or is3 is true; otherwise only a message
        /// box is shown and nothing is loaded.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            //导入文件方式涉及到批量导入，放在批量xls转sqlite功能里实现

            if (is2 || is3)
            {
                //导入文件
                Form2 f2 = new Form2();
                // Show is non-modal, so this handler returns at once while Form2 stays open on its
                // own.
                f2.Show();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("此功能是中级版本功能，必须购买中级版本才能使用");
            }
        }
        #endregion

        #region 打开EXCEL的通用方式
        /// <summary>
        /// Lists every sheet of the workbook in listBox1 but loads only the first one into the
        /// grid. HDR=YES makes the first sheet row the column names, and IMEX=1 makes the provider
        /// read mixed-type columns as text.
        /// </summary>
        public void GetDataFromExcelWithAppointSheetName(string Path)
        {
            string strCon = "Provider=Microsoft.Ace.OleDb.12.0;data source=" + Path + ";Extended Properties='Excel 12.0; HDR=YES; IMEX=1'"; //此连接可以操作.xls与.xlsx文件 (支持Excel2003 和 Excel2007 的连接字符串)
            OleDbConnection objConn = new OleDbConnection(strCon);
            objConn.Open();
            // The "Table" restriction limits the schema rows to worksheets and named ranges; each
            // row's TABLE_NAME is the identifier used in the select below.
            DataTable dt = objConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });
            string[] TableName = new string[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                TableName[i] = dt.Rows[i]["TABLE_NAME"].ToString();
                // listBox1 gets the names in the same order as TableName, which lets
                // listBox1_DoubleClick pass SelectedIndex straight to the sheet-index overload.
                listBox1.Items.Add(TableName[i]);
            }
            OleDbDataAdapter oada = null;

            DataTable dtxls = new DataTable();
            // A workbook whose schema returns no tables leaves TableName empty, and TableName[0]
            // then throws IndexOutOfRangeException.
            string sqlcomd = "select * from [" + TableName[0] + "]";//只取表单1的内容  也可以改为动态取表单1(TableName[0])
            // The adapter gets the connection string rather than objConn, so Fill opens and closes
            // a second connection of its own.
            oada = new OleDbDataAdapter(sqlcomd, strCon);
            oada.Fill(dtxls);
            // An empty trailing row is appended, as in button2_Click and GetDataFromCSV.
            dtxls.Rows.Add();
            dataGridView1.DataSource = dtxls;
        }

        /// <summary>
        /// Reads one CSV file through the Jet text driver, which treats the folder as the database
        /// and each file in it as a table; the table is bound to the grid and returned.
        /// </summary>
        public System.Data.DataTable getCsvData(string pCsvpath)
        {

            try
            {
                System.Data.DataTable dtExport = new System.Data.DataTable();
                //构建连接字符串   
                OleDbConnection connExport = new OleDbConnection();
                OleDbCommand myCommandCsv = new System.Data.OleDb.OleDbCommand();
                OleDbDataAdapter adapterexport = new System.Data.OleDb.OleDbDataAdapter();

                // Directory.GetParent gives the folder of the file, and concatenation turns it
                // into its full path; HDR=YES takes column names from the first line and
                // FMT=Delimited splits fields on the delimiter.
                connExport.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Directory.GetParent(pCsvpath) + ";Extended Properties='text;HDR=YES;FMT=Delimited;'";
                connExport.Open();
                connExport.GetSchema("Tables");
                connExport.GetSchema("Columns");

                myCommandCsv.Connection = connExport;
                DataTable dt = connExport.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });
                string[] TableName = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    TableName[i] = dt.Rows[i]["TABLE_NAME"].ToString();
                }

                // The file passed in is read as the table, even when the folder holds several text
                // files.
                myCommandCsv.CommandText = "select * from [" + Path.GetFileName(pCsvpath) + "]"; // from后面跟的是文件名
                adapterexport.SelectCommand = myCommandCsv;

                adapterexport.Fill(dtExport);
                dataGridView1.DataSource = dtExport;
                return dtExport;
            }
            catch (Exception ex)
            {
                // Any failure, from a missing provider to an unreadable file, shows the full
                // exception text and returns null, so callers must check for null before using the
                // table.
                MessageBox.Show(ex.ToString());
                return null;
            }
        }

        //打开csv文件方式
        public DataSet GetDataSetFromCSV(string filePath, string fileName)
        {
            //定义一个连接 的字符创,filePath为CSV文件所在的文件夹
            string strConnection = "Driver={Microsoft Text Driver (*.txt; *.csv)};Dbq=";
            // For the ODBC text driver Dbq names the folder, and the select below names the file
            // inside it.
            strConnection += filePath;
            strConnection += ";Extensions=asc,csv,tab,txt;";

            System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(strConnection);

            DataSet dsCSV = new DataSet();

            try
            {
                // Every ']' is doubled so that a file name containing one stays inside the
                // bracketed identifier; for example "a]b.csv" becomes [a]]b.csv].
                string sql = "select * from [" + fileName.Replace("]", "]]") + "]";
                OdbcDataAdapter dadapter = new OdbcDataAdapter(sql, conn);
                // The connection is never opened by hand: Fill opens it for the query and closes
                // it again afterwards.
                dadapter.Fill(dsCSV);
                // Fill with no table name puts the result into a table called "Table", which is
                // Tables[0].
                dataGridView1.DataSource = dsCSV.Tables[0];
                return dsCSV;
            }
            catch (Exception ex)
            {
                // The exception goes on to the caller; opencsv does not catch it, so a failed read
                // surfaces in whatever called opencsv.
                throw ex;
            }
        }

        //打开csv文件方式
        private void GetDataFromCSV(string Path)
        {

            DataTable dtcsv = new DataTable();

            dtcsv = DotNet.Utilities.CsvHelper.OpenCSV(Path);
            dtcsv.Rows.Add();//用最后一行 记录是否经过纠偏   true还是false
            dataGridView1.DataSource = dtcsv;
        }


        //打开Excel文件导入方式
        /// <summary>
        /// 从Excel表格中读取数据
        /// </summary>
        /// <param name="Path">xls文件路径</param>
        private void GetDataFromExcelWithAppointSheetName(string Path, int i)
        {
            // Same ACE connection as the one-argument overload, but the sheet comes from index i,
            // and no empty row is appended and listBox1 is left untouched.
            string strCon = "Provider=Microsoft.Ace.OleDb.12.0;data source=" + Path + ";Extended Properties='Excel 12.0; HDR=YES; IMEX=1'";
            OleDbConnection objActiveWorkbook = new OleDbConnection(strCon);
            objActiveWorkbook.Open();
            DataTable dt = objActiveWorkbook.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });
            string[] TableName = new string[dt.Rows.Count];
            for (int i1 = 0; i1 < dt.Rows.Count; i1++)
            {
                TableName[i1] = dt.Rows[i1]["TABLE_NAME"].ToString();
            }
            OleDbDataAdapter oada = null;

            DataTable dtxls = new DataTable();
            // i comes from listBox1.SelectedIndex; with no selection it is -1, and an index
            // outside TableName throws IndexOutOfRangeException.
            string sqlcomd = "select * from [" + TableName[i] + "]";
            oada = new OleDbDataAdapter(sqlcomd, strCon);
            dtxls = new DataTable();
            oada.Fill(dtxls);
            dataGridView1.DataSource = dtxls;
        }

        public DataTable GetDataFromExcelWithAppointSheetNameReturnDataTable(string Path, int i)
        {
            // Jet 4.0 with "Excel 8.0" reads only the older binary .xls format; with no HDR
            // setting the provider's default treats the first row as headers.
            string strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path + ";Extended Properties=Excel 8.0;";
            OleDbConnection objActiveWorkbook = new OleDbConnection(strCon);
            objActiveWorkbook.Open();
            DataTable dt = objActiveWorkbook.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });
            string[] TableName = new string[dt.Rows.Count];
            for (int i1 = 0; i1 < dt.Rows.Count; i1++)
            {
                TableName[i1] = dt.Rows[i1]["TABLE_NAME"].ToString();
            }
            OleDbDataAdapter oada = null;

            DataTable dtxls = new DataTable();
            string sqlcomd = "select * from [" + TableName[i] + "]";
            oada = new OleDbDataAdapter(sqlcomd, strCon);
            dtxls = new DataTable();
            oada.Fill(dtxls);
            // Returns the sheet without binding it to the grid, so the grid and the combo boxes
            // keep showing their current table.
            return dtxls;
        }
        #endregion

        #region 导入excel通用方法
        /// <summary>
        /// excel 和数据库导入通用模块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void button2_Click(object sender, System.EventArgs e)
        {
            // A null result means the dialog was cancelled or the chosen file had another
            // extension; nothing is changed in that case.
            DataTable tbxls = openXlsUseNPOI();
            if (tbxls == null)
            {
                return;
            }
            // NewRow gives a row with the table's schema, so the grid shows one empty trailing row
            // after the data.
            tbxls.Rows.Add(tbxls.NewRow());
            dataGridView1.DataSource = tbxls;
            initializeSettingFromDataGridView(dataGridView1);
        }

        /// <summary>
        /// 初始化与载入相关关键字段设置,使用最原始模式
        /// </summary>
        public void initializeSettingFromDataGridView(DataGridView dgv)
        {
            // The "无" column is added only if missing and then becomes the last column, which is
            // why the defaults further down select index Count - 1. For example, with five data
            // columns the grid ends up with six columns and each default selection is index 5,
            // "无".
            if (!((DataTable)dgv.DataSource).Columns.Contains("无"))
            {
                ((DataTable)dgv.DataSource).Columns.Add("无");
            }

            // Clearing before refilling makes a reload replace the previous table's headers
            // instead of adding to them.
            NormalIconScalcomboBox6.Items.Clear(); NormalIconColorcomboBox7.Items.Clear(); NormalIconHrefcomboBox5.Items.Clear(); NormalLabelColorcomboBox1.Items.Clear(); NormalLabelScalcomboBox3.Items.Clear();
            NormalLineColorcomboBox13.Items.Clear(); NormalLineColorcomboBox13.Items.Clear(); NormalLineScalecomboBox12.Items.Clear(); HighlightIconColorcomboBox9.Items.Clear();
            HighlightIconHrefcomboBox4.Items.Clear(); HighlightIconScalecomboBox8.Items.Clear(); HighlightLabelColorcomboBox11.Items.Clear(); HighlightLabelScalecomboBox10.Items.Clear();
            HighlightLineColorcomboBox15.Items.Clear(); HightlightLineScalecomboBox14.Items.Clear();
            //特色面初始化
            comboBox1PolygonName.Items.Clear(); comboBox1PolygonDes.Items.Clear(); comboBox2PolygonOuter.Items.Clear(); comboBox3PolygonOutColor.Items.Clear();
            comboBox4PolygonAltitude.Items.Clear(); comboBox5PolyonLineWidth.Items.Clear(); comboBox6PolorFillColor.Items.Clear(); comboBox1kindtag.Items.Clear();

            comboBoxPairStyle.Items.Clear(); comboBoxNormalStyrl.Items.Clear(); comboBoxHightligtStyle.Items.Clear(); comboBoxPairStyle.Items.Clear();
            LatitudeColumncomboBox1.Items.Clear(); LongitudeColumncomboBox1.Items.Clear(); AltcomBox.Items.Clear(); comboBox1LonLatarray.Items.Clear();
            comboBoxLineHight.Items.Clear(); comboBox1LineMode.Items.Clear(); LatitudeColumncomboBox2.Items.Clear(); LongitudeColumncomboBox2.Items.Clear();
            IconNameColumns.Items.Clear(); IconInnerTextColumns.Items.Clear(); IconInnerImageColumns.Items.Clear(); ModelColumnscomboBox1.Items.Clear();
            modelHeadingcomboBox2.Items.Clear(); checkedListBoxTable.Items.Clear(); targetexcelname.Items.Clear(); comboBox1.Items.Clear();
            //sector部分
            comboBox1半径.Items.Clear(); comboBox2高度.Items.Clear(); comboBox3方向角.Items.Clear(); comboBox4半功率角.Items.Clear(); comboBox5倾角.Items.Clear();
            // Every grid column, including "无", offers its header text to every column picker, so
            // combo index j refers to grid column j.
            for (int j = 0; j < dgv.Columns.Count; j++)
            {
                DatagridViewHeadText.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                //基本点部分
                NormalIconScalcomboBox6.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                NormalIconColorcomboBox7.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                NormalIconHrefcomboBox5.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                NormalLabelColorcomboBox1.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                NormalLabelScalcomboBox3.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                //基本线部分
                NormalLineColorcomboBox13.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                NormalLineScalecomboBox12.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                //高亮线部分
                comboBoxLineHight.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox1LineMode.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                HighlightIconColorcomboBox9.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                HighlightIconHrefcomboBox4.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                HighlightIconScalecomboBox8.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                HighlightLabelColorcomboBox11.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                HighlightLabelScalecomboBox10.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                HighlightLineColorcomboBox15.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                HightlightLineScalecomboBox14.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                LatitudeColumncomboBox1.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                LongitudeColumncomboBox1.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                AltcomBox.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox1LonLatarray.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                LatitudeColumncomboBox2.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                LongitudeColumncomboBox2.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                IconNameColumns.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                IconInnerTextColumns.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                IconInnerImageColumns.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                targetexcelname.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                ModelColumnscomboBox1.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                checkedListBoxTable.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBoxPairStyle.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBoxNormalStyrl.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBoxHightligtStyle.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBoxPairStyletag.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                //特色面初始化
                comboBox1PolygonName.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox1PolygonDes.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox2PolygonOuter.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox3PolygonOutColor.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox4PolygonAltitude.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox5PolyonLineWidth.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox6PolorFillColor.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                //sector部分
                comboBox1半径.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox2高度.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox3方向角.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox4半功率角.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox5倾角.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());
                comboBox1kindtag.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());

                comboBox1.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());

                modelHeadingcomboBox2.Items.Add(dgv.Columns[j].HeaderCell.Value.ToString());

            }

            // Count - 1 is the "无" column added above, so by default no real data column is chosen
            // for these settings.
            LatitudeColumncomboBox1.SelectedIndex = dgv.Columns.Count - 1;
            LongitudeColumncomboBox1.SelectedIndex = dgv.Columns.Count - 1;
            NormalIconColorcomboBox7.SelectedIndex = dgv.Columns.Count - 1;
            NormalIconHrefcomboBox5.SelectedIndex = dgv.Columns.Count - 1;
            NormalIconScalcomboBox6.SelectedIndex = dgv.Columns.Count - 1;
            NormalLabelColorcomboBox1.SelectedIndex = dgv.Columns.Count - 1;
            NormalLabelScalcomboBox3.SelectedIndex = dgv.Columns.Count - 1;

            HighlightIconColorcomboBox9.SelectedIndex = dgv.Columns.Count - 1;
            HighlightIconHrefcomboBox4.SelectedIndex = dgv.Columns.Count - 1;
            HighlightIconScalecomboBox8.SelectedIndex = dgv.Columns.Count - 1;
            HighlightLabelColorcomboBox11.SelectedIndex = dgv.Columns.Count - 1;
            HighlightLabelScalecomboBox10.SelectedIndex = dgv.Columns.Count - 1;

            NormalLineColorcomboBox13.SelectedIndex = dgv.Columns.Count - 1;
            NormalLineScalecomboBox12.SelectedIndex = dgv.Columns.Count - 1;
            HighlightLineColorcomboBox15.SelectedIndex = dgv.Columns.Count - 1;
            HightlightLineScalecomboBox14.SelectedIndex = dgv.Columns.Count - 1;
            ModelColumnscomboBox1.SelectedIndex = dgv.Columns.Count - 1;
            modelHeadingcomboBox2.SelectedIndex = dgv.Columns.Count - 1;
            // Marks that a table has been loaded and its column settings filled.
            isXlsFileOpen = true;
        }
        /// <summary>
        /// Clears listBox1 first because the loader appends sheet names to it; the chosen path goes
        /// into filename, which listBox1_DoubleClick later reuses to load a different sheet.
        /// </summary>
        public void openxlsbuttonclic()
        {
            listBox1.Items.Clear();
            this.openFileDialog1.Filter = "2003版excel文件&2007版本excel文件|*.xls;*.xlsx|CSV文件|*.csv";
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                filename = this.openFileDialog1.FileName;
                GetDataFromExcelWithAppointSheetName(filename);//将excel数据导入dataGridView
                initializeSettingFromDataGridView(dataGridView1);//将必要设置参数初始化
            }
        }
        /// <summary>
        /// The extension test uses ToLower, so ".XLSX" and ".Csv" are accepted as well; any other
        /// file, or a cancelled dialog, returns null.
        /// </summary>
        public DataTable openXlsUseNPOI()
        {
            this.openFileDialog1.Filter = "2003版excel文件&2007版本excel文件|*.xls;*.xlsx|CSV文件|*.csv";
            DataTable dt = null;
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK && (this.openFileDialog1.FileName.ToLower().EndsWith(".xls")
                || this.openFileDialog1.FileName.ToLower().EndsWith(".xlsx") || this.openFileDialog1.FileName.ToLower().EndsWith(".csv")))
            {
                //采用尝试方式打开，如果失败则采用另外一种方式载入
                try { dt = NPOIExcelHelper.Import(openFileDialog1.FileName); }
                catch { dt = NPOIExcelHelper.Import2007(openFileDialog1.FileName); }
                // If Import throws, Import2007 is tried on the same file; an exception from
                // Import2007 is not caught and reaches the caller.
                return dt;
            }
            else { return null; }
        }


        /// <summary>
        /// 打开指定的excel文件并初始化相关设置
        /// </summary>
        public void openxlsAndInitialize(string xlsname)
        {
            // Same steps as openxlsbuttonclic but for a path given by the caller; filename is not
            // updated, so a later double-click in listBox1 still uses the earlier file.
            listBox1.Items.Clear();
            GetDataFromExcelWithAppointSheetName(xlsname);//将excel数据导入dataGridView
            initializeSettingFromDataGridView(dataGridView1);//将必要设置参数初始化
        }
        /// <summary>
        /// 打开excel表
        /// </summary>
        /// <param name="filepath"></param>
        public void openxls(string filepath)
        {
            // Unlike initializeSettingFromDataGridView this adds "无" without checking, so a sheet
            // that already has a column named "无" makes DataTable throw DuplicateNameException.
            GetDataFromExcelWithAppointSheetName(filepath);
            ((DataTable)dataGridView1.DataSource).Columns.Add("无");
        }
        /// <summary>
        /// 打开csv文件
        /// </summary>
        /// <param name="filepath"></param>
        public void opencsv(string filepath)
        {
            // The full path is split into its folder and file name, as GetDataSetFromCSV expects;
            // "无" is then added to the table it bound to the grid.
            GetDataSetFromCSV(Directory.GetParent(filepath).ToString(), Path.GetFileName(filepath));
                
            ((DataTable)dataGridView1.DataSource).Columns.Add("无");
        }
        /// <summary>
        /// Loads the sheet whose position in listBox1 was double-clicked from the workbook stored
        /// in filename, then rebuilds every column picker for it.
        /// </summary>
        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            //打开工作簿坏境
            GetDataFromExcelWithAppointSheetName(filename, listBox1.SelectedIndex);
            initializeSettingFromDataGridView(dataGridView1);
        }
        #endregion

        #region 创建名字描述等语句
        // ============  创建名字描述语句=========================
        // 只需要在测试的地方调用此语句即可 例如 当hang=0 等于 第一行的数据 
        /// <summary>
        /// 根据选定的相关变量 创建每个点的名字的 字符串
        /// </summary>
        /// <param name="hang">为dataGridView控件的行数</param>
        /// <returns></returns>
        public string creatpointname(int hang)
        {
            // Concatenates the chosen cells of row hang with no separator, in pointnamearray
            // order; for example cells "A1" and "北" give "A1北". Each entry is converted with
            // Convert.ToInt32 to a grid column index, and an empty DataTable cell holds DBNull,
            // whose ToString is empty.
            string result = "";
            for (int i = 0; i < pointnamearray.Count; i++)//pointnamearray用来存取 点名字的列数
            {

                result += dataGridView1[Convert.ToInt32(pointnamearray[i]), hang].Value.ToString();
            }
            // Escaped, since the name is written into the KML as text.
            return System.Security.SecurityElement.Escape(result);
        }
        /// <summary>
        /// 根据选定的相关数据 创建每个点的描述的字符串 例如 <>\t</>等方式实现内容自动换行与自动空格等方式
        /// </summary>
        /// <param name="hang">在dataGridView中行数</param>
        /// <returns></returns>
        public string creatdescriptiontxt(int hang)
        {
            // Each chosen column contributes "<hr>label:value</hr>", where the label is read from
            // row TablehasLonStart - 1 of the same column, not from the column header. For
            // example, with TablehasLonStart = 1 the label comes from row 0. Values are not
            // escaped, so markup typed into a cell passes into the description unchanged.
            string result = "";
            for (int i = 0; i < pointdescriptionarray.Count; i++)//pointdescriptionarray用来存取 点描述相关列数的值，并且传递给了此方法
            {

                result += "<hr>" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), TablehasLonStart - 1].Value + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), hang].Value.ToString() + "</hr>";
            }
            return result;
        }
        /// <summary>
        /// 获得描述中包含的图片，图片的路径在dataGridView相关列中存在
        /// </summary>
        /// <param name="hang"></param>
        /// <returns></returns>
        public string creatpointinnerpicture(int hang)
        {
            // Wraps each chosen cell's text between imghead and imgend as it stands, so the image
            // reference is the raw path or address from the cell.
            string result = "";
            for (int i = 0; i < pointpicturearray.Count; i++)
            {
                result += imghead + dataGridView1[Convert.ToInt32(pointpicturearray[i]), hang].Value.ToString() + imgend;
            }
            return result;
        }
        /// <summary>
        /// 用于创建KML文件，将图片文件拷贝到相关目录
        /// </summary>
        /// <param name="hang"></param>
        /// <returns></returns>
        public string creatpointinnerpictureforkmz(int hang)
        {
            //缩略图最大边长设置为500
            myThumbnail.MaxImageLength = 500;
            //缩略图存放在文件夹：thumbnail
            string result = "";
            // Only an existing local file that is not in pics and does not start with "http:" gets
            // a thumbnail; an address, a blank cell, a missing file or a path found in pics is
            // emitted as an absolute reference with backslashes turned into slashes.
            for (int i = 0; i < pointpicturearray.Count; i++)
            {
                string path = dataGridView1[Convert.ToInt32(pointpicturearray[i]), hang].Value.ToString();
                if (!pics.Contains(path) && path.StartsWith("http:") == false && path.Trim() != "" && File.Exists(path))
                {
                    //换location路径下面  创建文件夹
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + "thumbnail");

                    // The thumbnail is written beside the image, for example C:\p\a.png becomes
                    // C:\p\thumbnail\aThumbnail.jpg, and the tag then refers to
                    // "./aThumbnail.jpg", a path relative to the KML.
                    myThumbnail.StoreThumbnail(path, System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + "thumbnail" + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileNameWithoutExtension(path) + "Thumbnail.jpg", true);
                    path = System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + "thumbnail" + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileNameWithoutExtension(path) + "Thumbnail.jpg";

                    // pics receives the thumbnail path, which is the path the emitted tag refers
                    // to.
                    pics.Add(path);//缩略图汇总
                    result += "<img  src=\"./" + System.IO.Path.GetFileName(path) + imgend;
                }
                else
                {
                    result += imghead + path.Replace(@"\", @"/") + imgend;
                }
            }
            return result;
        }
        /// <summary>
        /// 用于创建KML文件，将图片文件拷贝到相关目录
        /// </summary>
        /// <param name="hang"></param>
        /// <returns></returns>
        public string creatpointinnerpictureforkmz(int hang, bool isThumbnail)
        {
            //缩略图最大边长设置为500
            myThumbnail.MaxImageLength = 500;
            //缩略图存放在文件夹：thumbnail
            string result = "";
            for (int i = 0; i < pointpicturearray.Count; i++)
            {
                string path = dataGridView1[Convert.ToInt32(pointpicturearray[i]), hang].Value.ToString();
                if (!pics.Contains(path) && path.StartsWith("http:") == false && path.Trim() != "" && File.Exists(path))
                {
                    //换location路径下面  创建文件夹
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + "thumbnail");

                    // With isThumbnail false the thumbnail folder is still created, but no
                    // thumbnail is written and the original file name goes into pics and the tag.
                    if (isThumbnail)
                    {
                        myThumbnail.StoreThumbnail(path, System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + "thumbnail" + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileNameWithoutExtension(path) + "Thumbnail.jpg", true);
                        path = System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + "thumbnail" + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileNameWithoutExtension(path) + "Thumbnail.jpg";
                    }
                    pics.Add(path);//缩略图汇总
                    result += "<img  src=\"./" + System.IO.Path.GetFileName(path) + imgend;
                }
                else
                {
                    result += imghead + path.Replace(@"\", @"/") + imgend;
                }
            }
            return result;
        }
        /// <summary>
        /// 用于创建KML文件，将图片文件拷贝到相关目录
        /// </summary>
        /// <param name="hang"></param>
        /// <returns></returns>
        public string creatpointinnerpictureforkmz(int hang, int innerpicWidth, int innerpicHeight)
        {
            //缩略图最大边长设置为500
            myThumbnail.MaxImageLength = 500;
            string result = "";
            // No thumbnail is written here; each tag carries the caller's size instead. For a
            // local C:\p\a.png with width 300 and height 200 the text is "<img  src=\"./a.png
            // \"width=\"300\" height=\"200" followed by imgend.
            for (int i = 0; i < pointpicturearray.Count; i++)
            {
                string path = dataGridView1[Convert.ToInt32(pointpicturearray[i]), hang].Value.ToString();
                if (!pics.Contains(path) && path.StartsWith("http:") == false && path.Trim() != "" && File.Exists(path))
                {
                    //换location路径下面  创建文件夹
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar + "thumbnail");

                    pics.Add(path);//缩略图汇总
                    result += "<img  src=\"./" + System.IO.Path.GetFileName(path) + " \"width=\"" + innerpicWidth + "\" height=\"" + innerpicHeight + imgend;
                }
                else
                {
                    result += imghead + path.Replace(@"\", @"/") + " \"width=\"" + innerpicWidth + "\" height=\"" + innerpicHeight + imgend;
                }
            }
            return result;
        }
        /// <summary>
        /// 创建样式iconstyle的语句,  由具体的参数组成
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string creatzdyiconfrom(string id)
        {
            // Builds a StyleMap whose normal pair points to "#" + id + "正常" and whose highlight
            // pair points to "#" + id + "高亮"; styles created with creatzdyplacemarkstyle or
            // creaticonstyle under exactly those two ids are needed for the references to resolve.
            string ret = "";
            ret = iconhead + id + iconnormalhead + id + "正常</styleUrl></Pair><Pair><key>highlight</key><styleUrl>#" + id + "高亮</styleUrl></Pair></StyleMap>";
            return ret;
        }
        /// <summary>
        /// 创建默认的样式语句，包括图标size 图标color 图标的url， 文字color 大小等信息
        /// </summary>
        public string creatzdyplacemarkstyle(string id, string iconcolor, string iconsize, string iconsrc, string icontxtcolor, string iconnamesize)
        {
            string ret = "";
            // The arguments are placed between fixed fragments in this order: icon colour, icon
            // scale, icon href, label colour, label scale; the values are inserted as given,
            // without conversion or escaping.
            ret = "<Style id=\"" + id + concolor + iconcolor + "</color><scale>" + iconsize + coniconhref + iconsrc + connamecolor + icontxtcolor + "</color><scale>" + iconnamesize + conplacemarkend;
            return ret;
        }
        /// <summary>
        /// 创建样式IconStyle模式 只有图片url，应用于高亮模式
        /// </summary>
        public string creaticonstyle(string id, string url)
        {
            string ret = "";
            ret = "<Style id=\"" + id + yszj + url + ysw;
            return ret;
        }
        /// <summary>
        /// 创建线型KML的默认样式 位于<styles></styles>里面
        /// </summary>
        /// <param name="id"></param>
        /// <param name="linecolor"></param>
        /// <param name="linewidth"></param>
        /// <returns></returns>
        public string creatzdylinestyle(string id, string linecolor, string linewidth)
        {
            string ret = "";
            // Line colour and width are placed between the lineconcolor, lineconwidth and
            // linestyleend fragments, giving one Style element with the given id.
            ret += "<Style id=\"" + id + lineconcolor + linecolor + lineconwidth + linewidth + linestyleend;
            return ret;
        }
        #endregion

        #region 度分秒转度
        //度分秒转度方法 
        public string dmf2d(string dmf)
        {
            string[] sArray = dmf.Split('°');
            if (sArray.Length == 2)
            {
                string dd = sArray[0];
                string mf = (sArray[1]);
                // The minute mark may be a prime or an ASCII apostrophe; the seconds marks ″ and "
                // are then stripped so only the number is left.
                char[] fenesplit = new char[] { '′', '\'', '\'' };
                string[] sArray1 = mf.Split(fenesplit);
                string ff = sArray1[0];
                string miao = sArray1[1].Replace("″", "");
                miao = miao.Replace("\"", ""); miao = miao.Replace("″", "");
                miao = miao.Replace("\"", "");


                // Worked example: "30°15′36″" gives 30 + 15/60 + 36/3600 = 30.26. The input must
                // split into exactly two parts on '°', and the minute part must contain a minute
                // mark, or sArray1[1] does not exist. A parse failure gives null.
                try { ddd = (Convert.ToDouble(dd) + Convert.ToDouble(ff) / 60.0 + (Convert.ToDouble(miao) / 3600.0)); }
                catch { return null; }
                return ddd.ToString();
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        ///  PTK:度分秒处理方法
        /// </summary>
        /// <param name="dmf"></param>
        /// <returns></returns>
        public string PTKdmf2d(string dmf)
        {
            // Expects "degrees:minutes:seconds" with an optional N or E after the seconds; for
            // example "120:30:36E" gives 120 + 30/60 + 36/3600 = 120.51. Parse errors are not
            // caught here, so a non-numeric part, or an S or W suffix, throws FormatException to
            // the caller.
            string[] sArray = dmf.Split(':');
            if (sArray.Length == 3)
            {
                string dd = sArray[0];

                string mf = (sArray[1]);
                string miao = sArray[2];
                miao = miao.Replace("N", null); miao = miao.Replace("E", null);
                double ddd2 = (Convert.ToDouble(dd) + Convert.ToDouble(mf) / 60.0 + (Convert.ToDouble(miao) / 3600.0));


                return ddd2.ToString();
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// RTK:度分秒方法
        /// </summary>
        /// <param name="dmf"></param>
        /// <returns></returns>
        public string RTKdmf2d(string dmf)
        {
            // Expects "ddd.mmss…", with two minute digits and then seconds digits after the point.
            // For example "120.303612" gives minutes "30" and seconds "3612", which becomes
            // "36.12", so 120 + 30/60 + 36.12/3600 ≈ 120.510033.
            string[] sArray = dmf.Split('.');
            string mf, miao;
            if (sArray.Length == 2)
            {
                string dd = sArray[0];
                // Fewer than two digits after the point make Substring throw, and fewer than four
                // make the Insert below throw ArgumentOutOfRangeException.
                mf = (sArray[1]).Substring(0, 2);
                miao = (sArray[1]).Substring(2, sArray[1].Length - 2);

                miao = miao.Insert(2, ".");
                // Leading zeros are removed from the minutes and seconds, for example "05" becomes
                // "5"; the numeric result is the same with or without them.
                if (mf.StartsWith("0"))
                {
                    mf = mf.Substring(1, mf.Length - 1);
                }
                if (miao.StartsWith("0"))
                {
                    miao = miao.Substring(1, miao.Length - 1);
                }

                double ddd2 = (Convert.ToDouble(dd) + Convert.ToDouble(mf) / 60.0 + (Convert.ToDouble(miao) / 3600.0));


                return ddd2.ToString();
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// Puts the longitude and latitude of every point of a one-cell coordinate list through
        /// convert; heights stay as they are.
        /// </summary>
        public static string ConvertCoordinateList(string coordinates, Func<string, string> convert)
        {
            // Splits a cell of "lon,lat[,height]" tuples on any whitespace; only the first two
            // values of each tuple are converted, and the tuples are rejoined with single spaces.
            // Input that is empty or only whitespace returns "".
            string[] points = coordinates.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int p = 0; p < points.Length; p++)
            {
                string[] values = points[p].Split(',');
                values[0] = convert(values[0]);
                if (values.Length > 1)
                {
                    // A tuple without a comma has only its first value converted; a null from
                    // convert, such as dmf2d's parse failure, is written by string.Join as an
                    // empty field, for example ",30.26,10".
                    values[1] = convert(values[1]);
                }
                points[p] = string.Join(",", values);
            }
            return string.Join(" ", points);
        }
        /// <summary>
        /// 根据数值所在的等级返回颜色
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string getColorFromLevelNumber(string s)
        {
            // decimal.Parse throws on empty or non-numeric text. The thresholds are tested from
            // level 4 down and the first match wins; with levels 100, 50, 20 and 0, the value "60"
            // gives yellow, and a value below level 1 gives null.
            decimal result = decimal.Parse(s);
            if (result >= Level4numericUpDown6.Value)
            {
                return ToHexColor(Color.Red);
            }
            else if (result >= Level3numericUpDown8.Value)
            {
                return ToHexColor(Color.Yellow);
            }
            else if (result >= Level2numericUpDown10.Value)
            {
                return ToHexColor(Color.Orange);
            }
            else if (result >= Level1numericUpDown9.Value)
            {
                return ToHexColor(Color.Blue);
            }
            return null;
        }
        #endregion
    }
}
