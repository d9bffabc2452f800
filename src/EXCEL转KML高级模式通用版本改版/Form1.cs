/*
 * Loads rows from Excel workbooks or CSV files into dataGridView1, then lists the grid's column
 * headers in many combo boxes so the user can choose which column feeds each KML property. Loading
 * uses OLE DB (ACE for the first sheet, Jet or ACE for a chosen sheet), ODBC, CsvHelper or
 * NPOIExcelHelper. After loading, initializeSettingFromDataGridView adds a "未选定" column and
 * selects the last column in most mapping boxes. The row helpers read the column indexes kept in
 * pointnamearray, pointdescriptionarray and pointpicturearray to build a placemark's name,
 * description HTML and image tags. The style helpers join KML style fragments, and the coordinate
 * helpers turn several degree-minute-second layouts into decimal degrees. The loaders share
 * dataGridView1, listBox1, textBox4, filename and isXlsFileOpen, so a grid must be loaded before
 * the initializer or the row helpers run.
 */
#region
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GetImageThumbnail;
using ImageGlass.ThumbBar;
using 读取EXCEL;
using KML处理专家;
using WindowsApplication1;
using DotNet.Utilities;
#endregion

namespace EXCEL转KML高级模式通用版本改版 {
    public partial class Form1 : Form {
        #region 变量类构造函数等
        private AutoSizeFormClass asc = new AutoSizeFormClass();
        /// <summary>
        /// Each call of initializeSettingFromDataGridView appends every header text of the grid to
        /// this list, in column order.
        /// </summary>
        public ArrayList DatagridViewHeadText = new ArrayList();
        /// <summary>
        /// Holds the thumbnail paths made by creatpointinnerpictureforkmz. A cell whose path is
        /// already in this list is written into the description as it stands and is not thumbnailed
        /// again.
        /// </summary>
        private ArrayList pics = new ArrayList();
        private ImagesDIY imageThumbnail = new ImagesDIY();
        private ThumbnailCreation myThumbnail = new ThumbnailCreation();
        /// <summary>
        /// Column indexes chosen for the placemark name. They are stored as objects and read back
        /// with Convert.ToInt32, and creatpointname walks them in list order.
        /// </summary>
        public ArrayList pointnamearray = new ArrayList();
        /// <summary>
        /// Column indexes whose values creatdescriptiontxt puts into the description, in list
        /// order.
        /// </summary>
        public ArrayList pointdescriptionarray = new ArrayList();
        /// <summary>
        /// Column indexes holding image paths or links, read by creatpointinnerpicture and
        /// creatpointinnerpictureforkmz.
        /// </summary>
        public ArrayList pointpicturearray = new ArrayList();
        public ArrayList targetexcellist = new ArrayList();
        public ArrayList htmltablelist = new ArrayList();
        public bool IsShareIconMode = true;
        private StringBuilder pointcolect = new StringBuilder();
        private ArrayList distanceList = new ArrayList();
        private string altText = "";
        private ArrayList firstlon = new ArrayList();
        private ArrayList firstlat = new ArrayList();
        private ArrayList firstxlsname = new ArrayList();
        private ArrayList startlon = new ArrayList();
        private ArrayList startlat = new ArrayList();
        private ArrayList xlsnametag = new ArrayList();
        private creatsimplepointarray cr = new creatsimplepointarray();
        private bool sameicon = true;
        private photo2kml.SoftReg sr = new photo2kml.SoftReg();
        /// <summary>
        /// The key is opened with write access and the subkeys are made when the form is
        /// constructed, so they exist under HKEY_CURRENT_USER once the form is created.
        /// CreateSubKey returns the existing key when it is already there.
        /// </summary>
        private Microsoft.Win32.RegistryKey retkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE", true).CreateSubKey("txzdqrj").CreateSubKey("txzdqrj.INI");
        private string usbserailnumberstring = "53F722F54E4A5ACF43687215";

        public string[] usbserailnumberList = new string[] { "001A4D5F1A5CBEC129193E4F", "F3B9ECC2", "000AEB5DB7AABEC095BA102B", "05679D62", "B80B4E04", "D4EF2868", "1BB532A4", "0C3C405C", "0C490313", "BB1EDCEA", "10C0FD18", "B9B4C7FD", "66E21F24", "2041E8BF", "3F0E7B8600C331CE4A5773F5", "0350015120001399", "53F722F54E4A5ACF43687215", "07B70480589D1CB4","50E5495131F71F1089440765","C5003C20DA79430000000014","1210051104D3","20131230001636C","4C530001090105122374","4C530001080105121523","4C530001200105122372","4C530001300105122262",
                                                          "4C530001250105122373","4C530001010105122380","4C531001540105122250","4C530001030105122374","4C530001290105122371","4C530001270105122261","4C531001370105122252","4C531001360105122251","4C531001500105122251","4C530001100105122374","4C531001340105122252","041403000006CA55","030000F200012532","510831690","12F8B80A","00000011A6FCE422" };
        private KML转换类 km = new KML转换类();
        private ArrayList modelist = new ArrayList();
        public bool isHightlightMode = true;
        private bool isShare3dModel = true;
        private bool isSameColumn = true;
        private string tempkmlline = "";
        public List<PointF> p = new List<PointF>();
        private StringBuilder linecolectbuilder = new StringBuilder();
        private StringBuilder linefolder = new StringBuilder();
        private OleDbConnection conn = new OleDbConnection();
        private DataTable dtdatabase = new DataTable();
        private DataTable dtexcel = new DataTable();
        private DataTable dt1 = new DataTable();
        private string linepointarray = "";
        private string linedesctition = "";
        private string linepointarray1 = "";
        private string linepointarray2 = "";
        private ogr2ogr gisconvert = new ogr2ogr();
        private DgvToDgvChangeProj dgvChangeProj = new DgvToDgvChangeProj();
        #endregion


        #region Form1构造函数加载

        public Form1() {
            // Every field initializer above, including the registry key, has already run when the
            // designer builds the controls here.
            InitializeComponent();
        }

        #endregion

        #region 加载Excel

        private void button1_Click(object sender, EventArgs e) {
            // Opens the separate 读取EXCEL.Form2 window only when is2 or is3 is set. Otherwise the
            // user gets a message saying the feature needs the mid-level edition.
            if (is2 || is3) {
                读取EXCEL.Form2 myform2 = new 读取EXCEL.Form2();
                myform2.Show();
            } else {
                MessageBox.Show("此功能是中级版本功能，必须购买中级版本才能使用");
            }
        }

        //获得EXCEL的数据和工作表
        public void GetDataFromExcelWithAppointSheetName(string Path) {
            // The ACE 12.0 provider reads both .xls and .xlsx. HDR=YES takes the first row as
            // column names, and IMEX=1 reads mixed-type columns as text.
            string strEx12 = @"Provider=Microsoft.Ace.OleDb.12.0;data source=" + Path + ";Extended Properties='Excel 12.0; HDR=YES; IMEX=1'";
            OleDbConnection MyConn01 = new OleDbConnection(strEx12);
            MyConn01.Open();
            DataTable sheetsName = MyConn01.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });  //获取Excel的架构，用于获得工作表的名称  
            string[] sheets = new string[sheetsName.Rows.Count]; //用于返回工作表的名称  
            // Every sheet name goes into listBox1 so that a double click can reload a sheet by its
            // index. The list is not cleared here, which is why openxlsbuttonclic and
            // openxlsAndInitialize clear it before calling.
            for (int i = 0; i < sheetsName.Rows.Count; i++) {
                sheets[i] = sheetsName.Rows[i]["TABLE_NAME"].ToString();
                listBox1.Items.Add(sheets[i]);
            }
            OleDbDataAdapter MyData01 = null;
            DataTable ds = new DataTable();
            string strExcel = "";
            // Only the first sheet the schema lists is loaded. A workbook with no sheets makes
            // sheets[0] throw IndexOutOfRangeException.
            strExcel = "select * from [" + sheets[0] + "]";

            // The adapter is given the connection string, not MyConn01, so Fill opens and closes a
            // connection of its own.
            MyData01 = new OleDbDataAdapter(strExcel, strEx12);
            MyData01.Fill(ds);
            // An empty row is appended after the data, so the bound grid ends with one blank row.
            ds.Rows.Add();
            dataGridView1.DataSource = ds;
        }



        /// <summary>
        /// Same steps as the overload above, but the table is bound to the given grid. The sheet
        /// names still go into this form's listBox1.
        /// </summary>
        public void GetDataFromExcelWithAppointSheetName(string Path, DataGridView dgv) {
            string strEx12 = @"Provider=Microsoft.Ace.OleDb.12.0;data source=" + Path + ";Extended Properties='Excel 12.0; HDR=YES; IMEX=1'";
            OleDbConnection MyConn01 = new OleDbConnection(strEx12);
            MyConn01.Open();
            DataTable sheetsName = MyConn01.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });  //获取Excel的架构，用于获得工作表的名称  
            string[] sheets = new string[sheetsName.Rows.Count]; //用于返回工作表的名称  
            for (int i = 0; i < sheetsName.Rows.Count; i++) {
                sheets[i] = sheetsName.Rows[i]["TABLE_NAME"].ToString();
                listBox1.Items.Add(sheets[i]);
            }
            OleDbDataAdapter MyData01 = null;
            DataTable ds = new DataTable();
            string strExcel = "";
            strExcel = "select * from [" + sheets[0] + "]";

            MyData01 = new OleDbDataAdapter(strExcel, strEx12);
            MyData01.Fill(ds);
            ds.Rows.Add();
            dgv.DataSource = ds;
        }

        public DataTable getCsvData(string pCsvpath) {
            try {
                DataTable dbCsvDataTable = new DataTable();
                OleDbConnection odcConnection = new OleDbConnection();
                OleDbCommand odcCommand = new OleDbCommand();
                OleDbDataAdapter odaDataAdapter = new OleDbDataAdapter();
                //Csv文件所在路径  
                odcConnection.ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Directory.GetParent(pCsvpath) + ";Extended Properties='text;HDR=YES;FMT=Delimited;'";
                odcConnection.Open();
                odcConnection.GetSchema("Tables");
                odcConnection.GetSchema("Columns");
                odcCommand.Connection = odcConnection;

                DataTable sheetsName = odcConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });  //获取架构，用于获得表的名称  
                string[] sheets = new string[sheetsName.Rows.Count]; //用于返回表的名称  
                for (int i = 0; i < sheetsName.Rows.Count; i++) {
                    sheets[i] = sheetsName.Rows[i]["TABLE_NAME"].ToString();
                }
                string r = @"select * from [" + sheets[0] + "]";
                odcCommand.CommandText = r;
                odaDataAdapter.SelectCommand = odcCommand;
                odaDataAdapter.Fill(dbCsvDataTable);
                dataGridView1.DataSource = dbCsvDataTable;
                return dbCsvDataTable;
            } catch (Exception generatedExceptionName) {
                MessageBox.Show(generatedExceptionName.ToString());
                return null;
            }
        }

        public DataSet GetDataSetFromCSV(string filePath, string fileName) {
            // modify a inner string of ODBC connection string to get the directory
            string strConn = @"Driver={Microsoft Text Driver (*.txt; *.csv)};Dbq=";
            strConn += filePath;
            strConn += ";Extensions=asc,csv,tab,txt;";
            OdbcConnection Conn = new OdbcConnection(strConn);
            DataSet changeds = new DataSet();
            try {
                string strSQL = "select * from [" + fileName + "]";
                OdbcDataAdapter myCommand = new OdbcDataAdapter(strSQL, Conn);
                myCommand.Fill(changeds);
                dataGridView1.DataSource = changeds.Tables[0];
                return changeds;
            } catch (Exception e) {
                throw e;
            }
        }

        private void GetDataFromCSV(string Path) {
            DataTable ds = new DataTable();
            // CsvHelper parses the file. A blank row is then added, as in the Excel loaders.
            ds = CsvHelper.OpenCSV(Path);
            ds.Rows.Add();
            dataGridView1.DataSource = ds;
        }

        /// <summary>
        /// Loads sheet i, counted in the same schema order that filled listBox1, so a list position
        /// maps to the same sheet. Unlike the single-argument overload, it neither appends a blank
        /// row nor touches listBox1. An i of -1, which is what SelectedIndex gives when nothing is
        /// selected, makes sheets[i] throw.
        /// </summary>
        private void GetDataFromExcelWithAppointSheetName(string Path, int i)
        {
            // The same ACE string as the single-argument overload, which opens .xls and .xlsx.
            string strCon3 = "Provider=Microsoft.Ace.OleDb.12.0;data source=" + Path
                             + ";Extended Properties='Excel 12.0; HDR=YES; IMEX=1'";

            OleDbConnection conn3 = new OleDbConnection(strCon3);
            conn3.Open();
            DataTable sheetsName = conn3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });  //获取Excel的架构，用于获得工作表的名称  
            string[] sheets = new string[sheetsName.Rows.Count]; //用于返回工作表的名称  
            for (int ii = 0; ii < sheetsName.Rows.Count; ii++) {
                sheets[ii] = sheetsName.Rows[ii]["TABLE_NAME"].ToString();
            }

            OleDbDataAdapter odda3 = null;
            DataTable ds = new DataTable();
            string strExcel3 = "select * from ["
            + sheets[i] + "]";
            odda3 = new OleDbDataAdapter(strExcel3, strCon3);
            ds = new DataTable();
            odda3.Fill(ds);
            dataGridView1.DataSource = ds;
        }
        public DataTable GetDataFromExcelWithAppointSheetNameReturnDataTable(string Path, int i)
        {
            // Jet 4.0 with Excel 8.0 reads only the older .xls format. The table is returned
            // without being bound to any grid.
            string strCon3 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path
                             + ";Extended Properties=Excel 8.0;";

            OleDbConnection conn3 = new OleDbConnection(strCon3);
            conn3.Open();
            DataTable sheetsName = conn3.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "Table" });  //获取Excel的架构，用于获得工作表的名称  
            string[] sheets = new string[sheetsName.Rows.Count]; //用于返回工作表的名称  
            for (int ii = 0; ii < sheetsName.Rows.Count; ii++) {
                sheets[ii] = sheetsName.Rows[ii]["TABLE_NAME"].ToString();
            }

            OleDbDataAdapter odda3 = null;
            DataTable ds = new DataTable();
            string strExcel3 = "select * from ["
            + sheets[i] + "]";
            odda3 = new OleDbDataAdapter(strExcel3, strCon3);
            ds = new DataTable();
            odda3.Fill(ds);
            return ds;
        }

        //初始化设置窗体
        public void button2_Click(object sender, EventArgs e) {
            // A null result means the dialog was cancelled or the name had another extension, and
            // nothing changes then.
            DataTable dtbl = openXlsUseNPOI();
            if (dtbl == null) {
                return;
            }
            // The added blank row matches the trailing empty row that the OLE DB loaders add.
            dtbl.Rows.Add(dtbl.NewRow());
            dataGridView1.DataSource = dtbl;
            initializeSettingFromDataGridView(dataGridView1);
        }

        public void initializeSettingFromDataGridView(DataGridView dgv) {

            // The Contains check stops a second initialization from adding the column twice. When
            // the column already exists it keeps its position, and the selections below still pick
            // whatever column is last.
            if (((DataTable)(dgv.DataSource)).Columns.Contains("未选定")) {
            } else {
                ((DataTable)(dgv.DataSource)).Columns.Add("未选定");
                // Mono's DataGridView makes no column for a column added to its bound table: bind again.
                object 数据源 = dgv.DataSource; dgv.DataSource = null; dgv.DataSource = 数据源;
            }

            //初始化设置窗体
            this.NormalIconScalcomboBox6.Items.Clear();
            // Every box is emptied first so that loading a second file does not append its headers
            // after those of the first.
            this.NormalIconColorcomboBox7.Items.Clear();
            this.NormalIconHrefcomboBox5.Items.Clear();
            this.NormalLabelColorcomboBox1.Items.Clear();
            this.NormalLabelScalcomboBox3.Items.Clear();
            this.NormalLineColorcomboBox13.Items.Clear();
            this.checkedListBox2.Items.Clear();
            this.NormalLineScalecomboBox12.Items.Clear();
            this.HighlightIconColorcomboBox9.Items.Clear();
            this.HighlightIconHrefcomboBox4.Items.Clear();
            this.HighlightIconScalecomboBox8.Items.Clear();
            this.HighlightLabelColorcomboBox11.Items.Clear();
            this.HighlightLabelScalecomboBox10.Items.Clear();
            this.HighlightLineColorcomboBox15.Items.Clear();
            this.HightlightLineScalecomboBox14.Items.Clear();
            this.comboBox1PolygonName.Items.Clear();
            this.comboBox1PolygonDes.Items.Clear();
            this.comboBox2PolygonOuter.Items.Clear();
            this.comboBox3PolygonOutColor.Items.Clear();
            this.comboBox4PolygonAltitude.Items.Clear();
            this.comboBox5PolyonLineWidth.Items.Clear();
            this.comboBox6PolorFillColor.Items.Clear();
            this.comboBox1kindtag.Items.Clear();
            this.comboBoxPairStyle.Items.Clear();
            this.comboBoxNormalStyrl.Items.Clear();
            this.comboBoxHightligtStyle.Items.Clear();
            this.comboBoxPairStyletag.Items.Clear();
            this.LatitudeColumncomboBox1.Items.Clear();
            this.LongitudeColumncomboBox1.Items.Clear();
            this.AltcomBox.Items.Clear();
            this.comboBox1LonLatarray.Items.Clear();
            this.comboBoxLineHight.Items.Clear();
            this.comboBox1LineMode.Items.Clear();
            this.LatitudeColumncomboBox2.Items.Clear();
            this.LongitudeColumncomboBox2.Items.Clear();
            this.IconNameColumns.Items.Clear();
            this.IconInnerTextColumns.Items.Clear();
            this.IconInnerImageColumns.Items.Clear();
            this.ModelColumnscomboBox1.Items.Clear();
            this.modelHeadingcomboBox2.Items.Clear();
            this.checkedListBoxTable.Items.Clear();
            this.targetexcelname.Items.Clear();
            comboBox1.Items.Clear();
            comboBox1半径.Items.Clear();
            comboBox2高度.Items.Clear();
            comboBox3方向角.Items.Clear();
            comboBox4半功率角.Items.Clear();
            comboBox5倾角.Items.Clear();

            //根据打开EXCEL文件的数据源初始化这些ComboBox
            for (int i = 0; i < dgv.Columns.Count; i++) {
                // Each box gets the same items in grid column order, so an item's index in any box
                // equals the grid column index it stands for.
                this.DatagridViewHeadText.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.NormalIconScalcomboBox6.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.NormalIconColorcomboBox7.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.NormalIconHrefcomboBox5.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.NormalLabelColorcomboBox1.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.NormalLabelScalcomboBox3.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.NormalLineColorcomboBox13.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.NormalLineScalecomboBox12.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBoxLineHight.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox1LineMode.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.HighlightIconColorcomboBox9.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.HighlightIconHrefcomboBox4.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.HighlightIconScalecomboBox8.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.HighlightLabelColorcomboBox11.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.HighlightLabelScalecomboBox10.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.HighlightLineColorcomboBox15.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.HightlightLineScalecomboBox14.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.LatitudeColumncomboBox1.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.LongitudeColumncomboBox1.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.AltcomBox.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox1LonLatarray.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.LatitudeColumncomboBox2.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.LongitudeColumncomboBox2.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.IconNameColumns.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.IconInnerTextColumns.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                checkedListBox2.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.IconInnerImageColumns.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.targetexcelname.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());//列出所有表头，而不只是已经勾选的
                this.ModelColumnscomboBox1.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.checkedListBoxTable.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.comboBoxPairStyle.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBoxNormalStyrl.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBoxHightligtStyle.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBoxPairStyletag.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.comboBox1PolygonName.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox1PolygonDes.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox2PolygonOuter.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox3PolygonOutColor.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox4PolygonAltitude.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox5PolyonLineWidth.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox6PolorFillColor.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.comboBox1半径.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox2高度.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox3方向角.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox4半功率角.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.comboBox5倾角.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.comboBox1kindtag.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());

                this.comboBox1.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
                this.modelHeadingcomboBox2.Items.Add(dgv.Columns[i].HeaderCell.Value.ToString());
            }

            //为新增的列设置默认的图标和样式和颜色
            LatitudeColumncomboBox1.SelectedIndex = (dgv.Columns.Count - 1);
            // Count - 1 selects the last column, which after a fresh add is "未选定". For example, a
            // sheet with 名称, 经度 and 纬度 gets 未选定 as a fourth column, so Count is 4 and index 3 is
            // selected. Boxes not set here, such as LatitudeColumncomboBox2 and IconNameColumns,
            // are left with no selection.
            LongitudeColumncomboBox1.SelectedIndex = (dgv.Columns.Count - 1);
            NormalIconColorcomboBox7.SelectedIndex = (dgv.Columns.Count - 1);
            NormalIconHrefcomboBox5.SelectedIndex = (dgv.Columns.Count - 1);
            NormalIconScalcomboBox6.SelectedIndex = (dgv.Columns.Count - 1);
            NormalLabelColorcomboBox1.SelectedIndex = (dgv.Columns.Count - 1);
            NormalLabelScalcomboBox3.SelectedIndex = (dgv.Columns.Count - 1);
            HighlightIconColorcomboBox9.SelectedIndex = (dgv.Columns.Count - 1);
            HighlightIconHrefcomboBox4.SelectedIndex = (dgv.Columns.Count - 1);
            HighlightIconScalecomboBox8.SelectedIndex = (dgv.Columns.Count - 1);
            HighlightLabelColorcomboBox11.SelectedIndex = (dgv.Columns.Count - 1);
            HighlightLabelScalecomboBox10.SelectedIndex = (dgv.Columns.Count - 1);
            NormalLineColorcomboBox13.SelectedIndex = (dgv.Columns.Count - 1);
            NormalLineScalecomboBox12.SelectedIndex = (dgv.Columns.Count - 1);
            HighlightLineColorcomboBox15.SelectedIndex = (dgv.Columns.Count - 1);
            HightlightLineScalecomboBox14.SelectedIndex = (dgv.Columns.Count - 1);
            this.ModelColumnscomboBox1.SelectedIndex = (dgv.Columns.Count - 1);
            this.modelHeadingcomboBox2.SelectedIndex = (dgv.Columns.Count - 1);
            AltcomBox.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox1kindtag.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox1PolygonName.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox1PolygonDes.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox2PolygonOuter.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox3PolygonOutColor.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox4PolygonAltitude.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox5PolyonLineWidth.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox6PolorFillColor.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox1半径.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox2高度.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox3方向角.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox4半功率角.SelectedIndex = (dgv.Columns.Count - 1);
            comboBox5倾角.SelectedIndex = (dgv.Columns.Count - 1);
            // Marks that a table is bound and the mapping boxes are filled.
            isXlsFileOpen = true;
        }

        public void openxlsbuttonclic() {
            // listBox1 is cleared before the loader lists the new file's sheets. The path is kept
            // in filename so that listBox1_DoubleClick can reopen another sheet of the same file.
            listBox1.Items.Clear();
            openFileDialog1.Filter = "2003版excel文件&2007版本excel文件|*.xls;*.xlsx|CSV文件|*.csv";
            if (openFileDialog1.ShowDialog() == DialogResult.OK) {
                //获取文件的完整路径和文件名称
                filename = openFileDialog1.FileName;
                textBox4.Text = filename;
                // The ACE loader is used whatever extension was chosen in the dialog.
                GetDataFromExcelWithAppointSheetName(filename);
                initializeSettingFromDataGridView(dataGridView1);
            }
        }

        public DataTable openXlsUseNPOI() {
            openFileDialog1.Filter = "2003版excel文件&2007版本excel文件|*.xls;*.xlsx|CSV文件|*.csv";
            // The name is lowered first, so ".XLS" or ".CSV" names open as well; other names give
            // null.
            if (openFileDialog1.ShowDialog() == DialogResult.OK && (openFileDialog1.FileName.ToLower().EndsWith(".xls") || openFileDialog1.FileName.ToLower().EndsWith(".xlsx") || openFileDialog1.FileName.ToLower().EndsWith(".csv"))) {
                try {
                    textBox4.Text = openFileDialog1.FileName;
                    // Import is tried first, and any exception falls back to Import2007 for the
                    // other workbook format, or to CsvHelper for a .csv; a failure there propagates.
                    return NPOIExcelHelper.Import(openFileDialog1.FileName);
                } catch {
                    textBox4.Text = openFileDialog1.FileName;
                    return openFileDialog1.FileName.ToLower().EndsWith(".csv") ? CsvHelper.OpenCSV(openFileDialog1.FileName) : NPOIExcelHelper.Import2007(openFileDialog1.FileName);
                }
            } else {
                return null;
            }
        }

        public void openxlsAndInitialize(string xlsname) {
            // Does the same as openxlsbuttonclic without a dialog: the caller supplies the
            // workbook path.
            listBox1.Items.Clear();
            GetDataFromExcelWithAppointSheetName(xlsname);
            initializeSettingFromDataGridView(dataGridView1);
        }

        public void openxls(string filepath) {
            // Loads the first sheet and adds the "未选定" column without filling the mapping boxes.
            this.GetDataFromExcelWithAppointSheetName(filepath);
            ((DataTable)(dataGridView1.DataSource)).Columns.Add("未选定");
            // Mono's DataGridView makes no column for a column added to its bound table: bind again.
            object 数据源 = dataGridView1.DataSource; dataGridView1.DataSource = null; dataGridView1.DataSource = 数据源;

        }

        public void opencsv(string filepath) {
            // The folder and the bare file name are passed separately because the ODBC text driver
            // takes the folder as Dbq and the file as the table.
            this.GetDataSetFromCSV(Directory.GetParent(filepath).ToString(), Path.GetFileName(filepath));
            ((DataTable)(dataGridView1.DataSource)).Columns.Add("未选定");

        }


        private void listBox1_DoubleClick(object sender, EventArgs e) {
            // Reloads the double-clicked sheet from the file remembered in filename. The mapping
            // boxes are then rebuilt, because the new sheet's columns can differ.
            GetDataFromExcelWithAppointSheetName(filename, listBox1.SelectedIndex);
            initializeSettingFromDataGridView(dataGridView1);
        }

        #endregion

        #region 输出功能

        /// <summary>
        /// 根据用户选取字段的值来拼装出野外采集点的名字
        /// </summary>
        public string creatpointname(int hang) {
            string tritide = "";
            for (int i = 0; i < pointnamearray.Count; i++) {
                // Values are joined with no separator. Chosen columns 2 and 0 holding "A区" and
                // "01" give "A区01". A cell whose Value is null throws here.
                tritide = tritide + dataGridView1[Convert.ToInt32(pointnamearray[i]), hang].Value.ToString();
            }
            // Escaped, since the name is written into the KML as text.
            return System.Security.SecurityElement.Escape(tritide);
        }

        public string creatdescriptiontxt(int hang) {
            string txt = "";
            for (int i = 0; i < pointdescriptionarray.Count; i++) {
                // Each chosen column adds "<hr>label:value</hr>". The value comes from the chosen
                // column in row hang. The label part comes from row TablehasLonStart - 1 at column
                // i, which is the position in the list, not the chosen column index.
                txt = txt + "<hr>" + dataGridView1[i, TablehasLonStart - 1] + ":" + dataGridView1[Convert.ToInt32(pointdescriptionarray[i]), hang].Value.ToString() + "</hr>";
            }
            return txt;
        }

        public string creatpointinnerpicture(int hang) {
            string picstr = "";
            for (int i = 0; i < pointpicturearray.Count; i++) {
                // Each cell value is placed between imghead and imgend exactly as it is, so the
                // path or link from the sheet goes straight into the KML.
                picstr = picstr + imghead + dataGridView1[Convert.ToInt32(pointpicturearray[i]), hang].Value.ToString() + imgend;
            }
            return picstr;
        }

        public string creatpointinnerpictureforkmz(int hang) {
            // Thumbnails are limited to 500 pixels on their longer side before they are packed for
            // a KMZ.
            myThumbnail.MaxImageLength = 500;
            string picstr = "";
            for (int i = 0; i < pointpicturearray.Count; i++) {
                string picspath = dataGridView1[Convert.ToInt32(pointpicturearray[i]), hang].Value.ToString();
                // Four cases keep the path as written, with backslashes turned to forward slashes:
                // a path already in pics, one starting with "http:" (only that prefix is matched),
                // a blank cell, and a file that does not exist.
                if (pics.Contains(picspath)
                    || picspath.StartsWith("http:")
                    || picspath.Trim() == ""
                    || !File.Exists(picspath)) {
                    picstr = picstr + imghead + picspath.Replace("\\", "/") + imgend;
                } else {
                    // CreateDirectory does nothing when the folder exists. For C:\pics\a.png the
                    // thumbnail becomes C:\pics\thumbnail\aThumbnail.jpg.
                    Directory.CreateDirectory(Path.GetDirectoryName(picspath) + Path.DirectorySeparatorChar + "thumbnail");
                    myThumbnail.StoreThumbnail(picspath, Path.GetDirectoryName(picspath) + Path.DirectorySeparatorChar + "thumbnail" + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(picspath) + "Thumbnail.jpg", true);
                    picspath = Path.GetDirectoryName(picspath) + Path.DirectorySeparatorChar + "thumbnail" + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(picspath) + "Thumbnail.jpg";
                    // Recording the thumbnail path lets later rows that name this thumbnail take
                    // the first branch instead of generating a thumbnail of a thumbnail.
                    pics.Add(picspath);
                    // The src is relative: "./" plus only the thumbnail's file name, for example
                    // "./aThumbnail.jpg".
                    picstr = picstr + "<img  src=\"./" + Path.GetFileName(picspath) + imgend;
                }
            }
            return picstr;
        }

        #endregion

        #region 常见样式
        /// <summary>
        /// 共享默认样式
        /// </summary>
        public string creatzdyiconfrom(string id) {
            // Builds a StyleMap whose normal and highlight pairs point to "#" + id + "正常" and "#"
            // + id + "高亮". For id "A" those are #A正常 and #A高亮, so styles with exactly those ids
            // have to be emitted for the map to resolve.
            return iconhead + id +
                                                       iconnormalhead + id + "正常</styleUrl></Pair><Pair><key>highlight</key><styleUrl>#" + id + "高亮</styleUrl></Pair></StyleMap>";
        }

        /// <summary>
        /// 自定义样式
        /// </summary>
        public string creatzdyplacemarkstyle(string id, string iconcolor, string iconsize, string iconsrc, string icontxtcolor, string iconnamesize) {
            // The colour, size, icon link and label values are inserted between the fixed
            // fragments exactly as given, with no escaping or checking.
            return "<Style id=\"" + id +
                                     concolor + iconcolor
                                     + "</color><scale>" +
                                     iconsize
                                     + coniconhref
                                     + iconsrc
                                     + connamecolor
                                     + icontxtcolor
                                     + "</color><scale>" +
                                     iconnamesize
                                     + conplacemarkend;
        }

        /// <summary>
        /// 图标样式
        /// </summary>
        public string creaticonstyle(string id, string url) {
            // Joins the id and the icon link between the fragments yszj and ysw.
            return "<Style id=\"" + id + yszj + url + ysw;
        }

        /// <summary>
        /// 自定义线样式
        /// </summary>
        public string creatzdylinestyle(string id, string linecolor, string linewidth) {
            // Colour and width are inserted as given between the line-style fragments.
            return "<Style id=\"" + id + lineconcolor + linecolor + lineconwidth + linewidth + linestyleend;
        }
        #endregion

        #region 基础函数
        /// <summary>
        /// 度分秒与经纬度转换
        /// </summary>
        public string dmf2d(string dmf) {
            // The text must hold exactly one degree sign. With none or more than one, the method
            // returns null.
            string[] b = dmf.Split('°');
            if (b.Length == 2) {
                string d = b[0];
                string fandm = b[1];
                // The part after the degree sign is split on a prime or an apostrophe. The text
                // after the minute mark is the seconds, with its double-prime or double-quote
                // stripped.
                string[] f = fandm.Split('′', '\'', '\'');
                string f1 = f[0];
                string m = f[1].Replace("″", "");
                m = m.Replace("\"", "");
                m = m.Replace("″", "");
                m = m.Replace("\"", "");
                try {
                    // A parse failure gives null, as text without a degree sign does.
                    ddd = Convert.ToDouble(d) + Convert.ToDouble(f1) / 60 + Convert.ToDouble(m) / 3600;
                } catch {
                    return null;
                }
                return ddd + "";
            }

            return null;
        }

        /// <summary>
        /// The ",0" that ends each point of a coordinate text becomes "," plus the height, so
        /// "116.1,0.5,0 116.2,0.5,0" with height 50 gives "116.1,0.5,50 116.2,0.5,50"; other
        /// numbers stay.
        /// </summary>
        public static string ZeroHeightsTo(string coordinates, object height) {
            // The lookahead only checks the next character without consuming it, so ",0" is
            // replaced only when whitespace, "<" or the end follows. ",0.5" and ",05" stay
            // untouched. The height object is turned into text by string concatenation.
            return System.Text.RegularExpressions.Regex.Replace(coordinates, @",0(?=\s|<|$)", "," + height);
        }

        /// <summary>
        /// 重要更新，增加对参考坐标格式的转换
        /// </summary>
        public string PTKdmf2d(string dmf) {
            // Expects "degrees:minutes:seconds". Any other number of colon-separated parts returns
            // null.
            string[] b = dmf.Split(':'); //如果是浮点数则=1
            if (b.Length == 3) {
                string d = b[0];
                string fandm = b[1];
                string mandns = b[2];

                mandns = mandns.Replace("N", null);
                mandns = mandns.Replace("E", null);

                double dds = Convert.ToDouble(d) + Convert.ToDouble(fandm) / 60 + Convert.ToDouble(mandns) / 3600;
                return dds + "";
            }
            return null;
        }

        public string RTKdmf2d(string dmf) {
            // Reads the packed form ddd.mmss…: the whole part is degrees, the first two digits
            // after the point are minutes, and the rest are seconds with a point placed after
            // their second digit. Text with no point or more than one returns null.
            string[] b = dmf.Split('.');
            if (b.Length == 2) {
                string d = b[0];
                string fandm = b[1].Substring(0, 2);
                string mandns = b[1].Substring(2, (b[1].Length - 2));
                // For "116.2330123": minutes are "23" and the seconds become "30.123", so 116 +
                // 23/60 + 30.123/3600 = 116.3917008…. At least four digits must follow the point,
                // because fewer make Substring or Insert throw.
                mandns = mandns.Insert(2, ".");
                // Removing a leading zero does not change the parsed value: "05" and "5" both
                // parse as 5.
                if (fandm.StartsWith("0")) {
                    fandm = fandm.Substring(1, (fandm.Length - 1));
                }
                if (mandns.StartsWith("0")) {
                    mandns = mandns.Substring(1, (mandns.Length - 1));
                }
                double dds = Convert.ToDouble(d) + Convert.ToDouble(fandm) / 60 + Convert.ToDouble(mandns) / 3600;
                return dds + "";
            }
            return null;
        }

        /// <summary>
        /// Puts the longitude and latitude of every point of a one-cell coordinate list through
        /// convert, so "116°23′30″,39°54′0″,0 116°24′0″,39°54′0″,0" with dmf2d gives
        /// "116.391666…,39.9,0 116.4,39.9,0"; heights stay as they are.
        /// </summary>
        public static string ConvertCoordinateList(string coordinates, Func<string, string> convert) {
            // Points may be separated by spaces, tabs or line breaks, and empty pieces are
            // dropped. The result rejoins the points with single spaces.
            string[] points = coordinates.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int p = 0; p < points.Length; p++) {
                string[] values = points[p].Split(',');
                // If convert returns null, as dmf2d does for decimal text, string.Join writes an
                // empty value. "116.4,39.9,0" passed through dmf2d therefore becomes ",,0".
                values[0] = convert(values[0]);
                // A point with only one value has just that value converted. Any third or later
                // value, such as a height, is copied unchanged.
                if (values.Length > 1) {
                    values[1] = convert(values[1]);
                }
                points[p] = string.Join(",", values);
            }
            return string.Join(" ", points);
        }



        /// <summary>
        /// 根据线路等级的数字获取线路的颜色代码
        /// </summary>
        public string getColorFromLevelNumber(string s) {
            // decimal.Parse throws on text that is not a number.
            decimal i = decimal.Parse(s);
            // Levels are tested from highest to lowest and the first threshold met wins. With
            // thresholds 1, 2, 3 and 4, "2.5" fails 4 and 3 and meets 2, so it gets orange. Values
            // below the level-1 threshold return null.
            if (i >= Level4numericUpDown6.Value) {
                return ToHexColor(System.Drawing.Color.Red);
            } else if (i >= Level3numericUpDown8.Value) {
                return ToHexColor(System.Drawing.Color.Yellow);
            } else if (i >= Level2numericUpDown10.Value) {
                return ToHexColor(System.Drawing.Color.Orange);
            } else if (i >= Level1numericUpDown9.Value) {
                return ToHexColor(System.Drawing.Color.Blue);
            } else {
                return null;
            }
        }

        #endregion
    }
}
