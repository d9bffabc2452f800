/*
 * Lets the user open a KML or KMZ file, view its points, lines and polygons in grids, and export
 * them to Excel, Access, MIF, 3D, SQLite or other KML files, and also rebuild KML from Excel
 * sheets in this program's layout. The opened file is held in the shared field kmltxt and the
 * target Access database in datapath; most handlers read one or both and pass them to the KM
 * helper, then ask for a save path and write the returned text. The open handlers clear method1,
 * method2 and method3 and set the one that matches their path; the export menu handlers use
 * method3 to choose between exporting kmltxt through KM and exporting whatever the grids hold.
 * Form1_Load sets datapath, the registration flags isreg and is3 and the trial counter, and
 * several handlers refuse to run unless one of those flags is set. Batch folder jobs run on new
 * threads that write into dataGridView1 and textBox2 directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using WindowsApplication1;
using WindowsFormsApplication7;
using XmlExplorer.Controls;
using 读取EXCEL;
namespace KML处理专家
{
    public partial class EXCEL和KML相互转换 : Form
    {
        #region 全局变量
        /// <summary>
        /// Shared KML helper: counts features, converts kmltxt to Excel, MIF, Access, 3D and
        /// derived KML text, and carries the isDFMOK flag that the export menu handlers copy from
        /// checkBox1 before each call.
        /// </summary>
        KML转换类 KM = new KML转换类();
        /// <summary>
        /// Supplies pointandlinehead and pointandlineend, which the split-to-points and buffer-line
        /// handlers put around KM's output to form a whole file.
        /// </summary>
        creatsimplepointarray cr = new creatsimplepointarray();
        
        /// <summary>
        /// Source of the value that Form1_Load compares with registry subkey names to set isreg and
        /// is3.
        /// </summary>
        photo2kml.SoftReg sr = new photo2kml.SoftReg();
        /// <summary>
        /// Opened, and created when missing, for writing under HKEY_CURRENT_USER\SOFTWARE when the
        /// form is constructed; Form1_Load compares its subkey names with sr.GetRNum1("3").
        /// </summary>
        Microsoft.Win32.RegistryKey retkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE", true).CreateSubKey("txzdqrj").CreateSubKey("txzdqrj.INI");
        private string kmlfile;
        private string kmltxt;
        /// <summary>
        /// Path of the Access database that the import handlers and batch jobs write into;
        /// Form1_Load sets it to the bundled 原始数据.mdb and openkmlfile or button23_Click may switch
        /// it to a copy.
        /// </summary>
        private string datapath;
        /// <summary>
        /// Set in Form1_Load by either the registry subkey match or a drive serial match; the batch
        /// menu handlers return at once with a message when it is false.
        /// </summary>
        public bool isreg;//是否已经注册后才能使用该功能
       
           
        #region 多种方式注册
        private string usbserailnumberstring = "C5003C20DA79430000000014";
        /// <summary>
        /// Compared by exact string equality, entry by entry, with every serial returned by
        /// GetUSBSerailNumber in Form1_Load; any single match sets isreg.
        /// </summary>
        public string[] usbserailnumberList = new string[] { "0352614030011013", "F3B9ECC2", "05679D62", "B80B4E04", "D4EF2868", "1BB532A4", "0C3C405C", "0C490313", "BB1EDCEA", "10C0FD18", "B9B4C7FD", "66E21F24", "2041E8BF", "3F0E7B8600C331CE4A5773F5", "713D560C07DF1AD44D1A0788", "53F722F54E4A5ACF43687215", "07B70480589D1CB4", "50E5495131F71F1089440765", "C5003C20DA79430000000014", "1210051104D3", "20131230001636C", "4C530001090105122374", "4C530001080105121523", "4C530001200105122372", "4C530001300105122262", "4C530001250105122373", "4C530001010105122380", "4C531001540105122250", "4C530001030105122374", "4C530001290105122371", "4C530001270105122261", "4C531001370105122252", "4C531001360105122251", "4C531001500105122251", "4C530001100105122374", "4C531001340105122252", "510831690", "000AEB5DB7AABEC095BA102B" };
        #endregion 多种方式注册



     
        public bool cantuse;

        private bool is2;
        /// <summary>
        /// 是否高级版本,比较通用
        /// </summary>
        private bool is3;

        /// <summary>
        /// Each open path clears all three flags before opening and sets its own one afterwards; of
        /// the three, only method3 is read in this class, by the three export menu handlers.
        /// </summary>
        public bool method1;//通过第一种方法打开kml文件
        public bool method2;//通过第二种方法打开kml文件
        public bool method3;//通过第三种方法打开kml文件

        /// <summary>
        /// Full path of the last opened file; textBox4 shows it, and the Excel export methods take
        /// its base name from textBox4 as a default file name.
        /// </summary>
        public string currentOpenFileName;//kml文件名称


        /// <summary>
        /// Working buffer for searthxlstoOnekml; it is cleared at the start of each call, including
        /// each recursive call, so callers must take its contents before the next call.
        /// </summary>
        StringBuilder m_kml = new StringBuilder();//excel转kml
        /// <summary>
        /// Tables returned by the XML explorer in 超级kml转excel: index 0 feeds the point grid, 1 the
        /// line grid and 2 the polygon grid.
        /// </summary>
        public List<DataTable> ldt = new List<DataTable>();

        /// <summary>
        /// Turns a KML coordinate string from the line grid into a table of longitude and latitude
        /// strings, optionally converting with the checkBox2 setting.
        /// </summary>
        kml坐标串处理 coordnateStringToDatatable = new kml坐标串处理();//解析kml文件，将坐标串表解析为数据表

        #region 使用SQLite对象
        private SQLiteConnection connection;
        private SQLiteCommand selectCommand;
        private SQLiteDataAdapter dataAdapter;
        private DataTable data;
        /// <summary>
        /// Reused by button8_Click_1 and button9_Click_1; each sets DataSource to the chosen .db
        /// path and stores the resulting text in connectionString.
        /// </summary>
        SQLiteConnectionStringBuilder sb = new SQLiteConnectionStringBuilder();
        String connectionString = "";
        #endregion 使用SQLite对象
        #endregion 全局变量

        public EXCEL和KML相互转换()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            openkmlfile();
        }

        #region 处理文件的辅助方法
        
        /// <summary>
        /// 打开KML文件
        /// </summary>
        private void openkmlfile()
        {
            // Cleared first so a flag from an earlier open cannot survive this one.
            method1 = false;
            method2 = false;
            method3 = false;
            // Yes copies the bundled template database to a new file; No points datapath at the
            // template itself, so imports then write into the bundled file.
            if (MessageBox.Show("是否创建新的数据库", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                saveFileDialog1.InitialDirectory = Application.StartupPath;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    // The template is copied with overwrite, and ".mdb" is always appended: a
                    // chosen name of C:\data\roads becomes C:\data\roads.mdb, while roads.mdb
                    // becomes roads.mdb.mdb.
                    File.Copy(Application.StartupPath + "\\原始数据.mdb", saveFileDialog1.FileName + ".mdb", true);
                    datapath = saveFileDialog1.FileName + ".mdb";
                    textBox1.Text = textBox1.Text + Environment.NewLine + "当前数据库为:" + datapath;
                }
            }
            else
            {
                datapath = Application.StartupPath + "\\原始数据.mdb";
                textBox1.Text = textBox1.Text + Environment.NewLine + "当前数据库为:" + datapath;

            }

            
            // The database choice above is made before this dialog, so cancelling here still
            // leaves datapath changed.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                currentOpenFileName = openFileDialog1.FileName;
                textBox4.Text = currentOpenFileName;
                string kmlfile = openFileDialog1.FileName;
                textBox1.Text = textBox1.Text + Environment.NewLine + kmlfile;
                // The file is read as UTF-8 into kmltxt, which every KM-based handler in this
                // class uses as its input.
                kmltxt = File.ReadAllText(kmlfile, Encoding.UTF8);

            }
            // With method3 true, the three export menu handlers convert kmltxt through KM rather
            // than reading the grids.
            method3 = true;
        }
        #endregion

        #region 显示KML文件相关信息处理
        private void button2_Click(object sender, EventArgs e)
        {
          
            // KM scans kmltxt once per count, and each count is requested twice, once for the
            // message box and once for textBox2.
            MessageBox.Show("包含" + KM.numberofpoint(kmltxt) + "个点, 包含" + KM.numberofline(kmltxt) + "条线,包含" + KM.numberoflinearring(kmltxt) + "个面");
            textBox2.Text = "包含" + KM.numberofpoint(kmltxt) + "个点, 包含" + KM.numberofline(kmltxt) + "条线,包含" + KM.numberoflinearring(kmltxt) + "个面";
        }
        #endregion

        #region  导出excel
  
        /// <summary>
        ///  导出点文件
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // KM takes care of the output location and writing for this export; nothing is
            // returned to the form.
            KM.kmlpointtoexcel(kmltxt);

        }
        /// <summary>
        /// 导出线文件
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            KM.kmllinetoexcel(kmltxt);

        }
        /// <summary>
        /// 导出面文件
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            KM.kmllinearringtoexcel(kmltxt);

        }
        #endregion 导出excel

        #region 导出线、点文件
        /// <summary>
        /// kml中点相连生成线文件
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            pointtoline();

        }
        #region 点连成线函数
        private void pointtoline()
        {
            // The KML text is built before the save dialog, so the conversion runs even when the
            // user then cancels and the result is discarded.
            string s = KM.kmlpointtoline(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                // File.WriteAllText without an encoding writes UTF-8 without a byte order mark;
                // the same pattern is used by every save handler below.
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #endregion
        /// <summary>
        /// 相邻点连接成多线段
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            // Same flow as pointtoline but with KM.kmlpointtomanyline, which the handler's summary
            // describes as joining neighbouring points into separate segments.
            string s = KM.kmlpointtomanyline(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }
        }
        #region 点连成多段线函数
        private void pointtolinesegment()
        {
            // Menu counterpart of button7_Click, called from the 数据处理 menu.
            string s = KM.kmlpointtomanyline(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }
        }
        #endregion
        /// <summary>
        /// 点相邻连成面
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            // Builds a ring from the points through KM.kmlpointtoLinearRing, then saves it with
            // the shared save-dialog pattern.
            string s = KM.kmlpointtoLinearRing(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #region 点相邻连成面函数
        public void pointtoLinearRing()
        {
            string s = KM.kmlpointtoLinearRing(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #endregion
        /// <summary>
        /// 将线分割成点
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            // KM returns only the body for the split-out points; cr's head and end strings are put
            // around it to make a complete document.
            string s = cr.pointandlinehead + KM.kmllinetopoint(kmltxt) + cr.pointandlineend;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #region 将线分割成点函数
        /// <summary>
        /// kml线段拆点
        /// </summary>
        public void linetopoint()
        {
            // Menu counterpart of button9_Click, reached through the KML线拆成点 item.
            string s = cr.pointandlinehead + KM.kmllinetopoint(kmltxt) + cr.pointandlineend;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #endregion
        #region 线输出缓冲线
        /// <summary>
        /// kml线段输出缓冲线文件
        /// </summary>
        public void linetobufferline()
        {
            // KM.kmllinetocoordbufferkml supplies the body and cr wraps it, the same framing used
            // by the split-to-points handlers.
            string s = cr.pointandlinehead + KM.kmllinetocoordbufferkml(kmltxt) + cr.pointandlineend;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #endregion 线输出缓冲线
        /// <summary>
        /// 将面分割成点
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            // Like the line split, but the body comes from KM.kmllinearringtopoint, which takes
            // the points from polygon rings.
            string s = cr.pointandlinehead + KM.kmllinearringtopoint(kmltxt) + cr.pointandlineend;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #region 将面分割成点函数
        /// <summary>
        /// kml面拆点
        /// </summary>
        public void Linearringtopoint()
        {
            string s = cr.pointandlinehead + KM.kmllinearringtopoint(kmltxt) + cr.pointandlineend;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #endregion
        #endregion 导出线、点文件

        #region  kml文件转mif文件处理
        /// <summary>
        /// kml文件转mif文件
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            // MIF output is produced entirely by KM; the form only picks the path and writes the
            // string as returned.
            string s = KM.kmlpointtomif(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #region kml文件转mif文件函数
        public void pointtomif()
        {
            string s = KM.kmlpointtomif(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #endregion
        /// <summary>
        /// kml线文件转mif文件
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            // Line variant of the MIF export; the text comes from KM.kmllinetomif.
            string s = KM.kmllinetomif(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #region kml线文件转mif文件函数
        public void linetomif()
        {
            string s = KM.kmllinetomif(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #endregion
        /// <summary>
        /// kml面文件转mif文件
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            // Polygon variant of the MIF export; the text comes from KM.kmllinearringtomif.
            string s = KM.kmllinearringtomif(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }


        }
        #region kml面文件转mif文件函数
        public void linearringtomif()
        {
            string s = KM.kmllinearringtomif(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }


        }
        #endregion
        #endregion

        #region  导入access处理
        /// <summary>
        /// kml点导入access
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            
            // The delegate reads kmltxt and datapath when the thread runs, not when it is created,
            // so both fields must stay unchanged until the import starts.
            Thread KmlpointtoaccessThread = new Thread(new ThreadStart(delegate { KM.kmlpointtoaccess(kmltxt, datapath); }));

            KmlpointtoaccessThread.Start();
         

        }
        #region kml点文件导入access函数
        public void pointtoaccess()
        {
            
           Thread KmlpointtoaccessThread = new Thread(new ThreadStart(delegate { KM.kmlpointtoaccess(kmltxt, datapath); }));
              KmlpointtoaccessThread.Start();

        }
        #endregion

        /// <summary>
        /// kml线文件导入access
        /// </summary>
        private void button15_Click(object sender, EventArgs e)
        {
            // The import runs on its own thread through threadtest, so the form stays responsive
            // while KM writes to the database.
            var KmllinetoaccessThread = new Thread(new ThreadStart(threadtest));
            KmllinetoaccessThread.Start();
           
        }
        private void threadtest()
        {
            // Runs on the worker thread; the message box appears only after KM.kmllinetoaccess
            // returns.
            KM.kmllinetoaccess(kmltxt, datapath);
            MessageBox.Show("you are clever");
        }
        #region kml线文件导入access函数
        public void linetoaccess()
        {
           
            var KmllinetoaccessThread = new Thread(new ThreadStart(threadtest));
            KmllinetoaccessThread.Start();

        }
        #endregion

        private void button16_Click(object sender, EventArgs e)
        {          
                // Unlike the point and line imports, this call runs on the UI thread, so the form
                // does not respond until the polygon import finishes.
                KM.kmllinearringtoaccess(kmltxt, datapath);
           
        }
        #endregion

        #region  kml轨迹拆分
        /// <summary>
        /// kml线拆分为多条线
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            // KM.kmllinetomanylines produces the split lines, and the usual save dialog pattern
            // writes them.
            string s = KM.kmllinetomanylines(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }

        }
        #region kml线拆分为多条线函数
        /// <summary>
        /// kml线拆分为多条线
        /// </summary>
        public void linetomanylines()
        {
            string s = KM.kmllinetomanylines(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }


        }
        #endregion

        /// <summary>
        /// kml面拆分为多条线文件
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            // KM.kmllinearringtomanylines turns polygon rings into separate lines before the save
            // dialog.
            string s = KM.kmllinearringtomanylines(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }


        }
        #region kml面拆分为多条线文件
        /// <summary>
        /// kml面拆分为多条线
        /// </summary>
 
        public void linearringtomanylines()
        {
            string s = KM.kmllinearringtomanylines(kmltxt);
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string path = saveFileDialog1.FileName;
                File.WriteAllText(path, s);
                MessageBox.Show("ok");

            }


        }
        #endregion
        #endregion kml轨迹拆分

        #region kml转3D文件
        /// <summary>
        /// kml转3D文件
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {
            // is3 is set only in Form1_Load by the registry subkey match; the drive serial match
            // does not set it, so this feature stays closed in that case.
            if (is3)
            {
                // The fixed path is passed to KM together with kmltxt; the returned text is what
                // gets saved.
                string s = KM.kmlpointto3D(kmltxt, "c:\\SUPreview2.dae");
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string path = saveFileDialog1.FileName;
                    File.WriteAllText(path, s);
                    MessageBox.Show("ok");

                }
            }
            else
            {
                MessageBox.Show("此为高级版本的功能，注册后才能使用");
            }
        }
        #endregion kml转3D文件

        /// <summary>
        /// 地图上进行查找定位
        /// </summary>
        private void button20_Click(object sender, EventArgs e)
        {
            // The search form is opened modeless only when is3 is set.
            if (is3)
            {
                 查找定位 ff = new 查找定位();
                ff.Show();
            }
            else
            {
                MessageBox.Show("此为最高级版本的功能，请购买高级版本后使用");
            }
        }

        private void button21_Click(object sender, EventArgs e)
        {

            //打开excel文件前,先将已经打开的excel文件关闭

            foreach (Process p in Process.GetProcessesByName("EXCEL"))
            {
                // CloseMainWindow returns false when the process has no main window or cannot be
                // asked to close, and then the process is killed outright.
                if (!p.CloseMainWindow())
                { p.Kill(); }

            }

            // Stays null when the folder dialog is cancelled, and the counting and search calls
            // below still receive it.
            string folder = null;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                folder = folderBrowserDialog1.SelectedPath;

            }

            // Extensions passed to the file search; the search itself decides how to match them.
            string[] commandextension ={ ".kml", ".kmz" };
            filesearch fs = new filesearch();
            // The total is kept so the worker can compare it with the number of files it processed
            // and show a message only when they are equal.
            int howmanyfile = fs.howmanykmlandkmz(folder);
            
            MessageBox.Show(howmanyfile.ToString());

        
                // An empty row is added to dataGridView1 before the worker starts writing into it.
                DataGridViewRow rownow = new DataGridViewRow();
                dataGridView1.Rows.Add(rownow);

                    // The search and import run on a new thread; the delegate captures folder, fs,
                    // howmanyfile and the field datapath.
                    var thstatus = new Thread(new ThreadStart(delegate
                    {
                        int hog = fs.SearchFiletoaccess(folder, commandextension, dataGridView1, datapath, textBox2);
                           if(hog==howmanyfile)
                            {
                                MessageBox.Show("you are clever");
                           }
                    }));
                    // Turning the check off lets the worker thread write to dataGridView1 and
                    // textBox2 without the cross-thread exception that is raised while debugging;
                    // the flag is static and affects every control in the process.
                    Control.CheckForIllegalCrossThreadCalls = false;
                    // Highest priority makes the worker compete strongly with the UI thread for
                    // processor time during the batch.
                    thstatus.Priority = ThreadPriority.Highest;
                    thstatus.Start();
        }


        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {

        }




        #region 批量搜索kml\\kmz并保存到目录下
        /// <summary>
        /// 批量搜索kml\\kmz并保存到目录下
        /// </summary>
        private void button22_Click(object sender, EventArgs e)
        {
            // Two folder choices are made: the source folder to search, then a separate folder
            // that receives the split output.
            string folder = null;
           
            string savepath = null;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                folder = folderBrowserDialog1.SelectedPath;

            }

            string[] commandextension ={ ".kml", ".kmz" };

            filesearch fs = new filesearch();

            //输出文件的数量
            int howmanyfile = fs.howmanykmlandkmz(folder);
            MessageBox.Show(howmanyfile.ToString());

            DataGridViewRow rownow = new DataGridViewRow();
            dataGridView1.Rows.Add(rownow);
           
         

            // The same FolderBrowserDialog is reused, so it opens at the source folder chosen
            // earlier.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                savepath = folderBrowserDialog1.SelectedPath;
            }

            // SearchKMLFileandcut receives the output folder as its last argument; the message is
            // shown only when its return value equals the counted total.
            var thstatus = new Thread(new ThreadStart(delegate
            {
                int hog = fs.SearchKMLFileandcut(folder, commandextension, dataGridView1, datapath, textBox2, savepath);
                if (hog == howmanyfile)
                {
                    MessageBox.Show("you are clever");
                }
            }));
            Control.CheckForIllegalCrossThreadCalls = false;
            thstatus.Start();
        }
        #endregion 批量搜索kml\\kmz并保存到目录下

        #region 创建access数据库

        private void button23_Click(object sender, EventArgs e)
        {
            // Same database choice as in openkmlfile, but without opening a KML file afterwards.
            if (MessageBox.Show("是否创建新的数据库", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                saveFileDialog1.InitialDirectory = Application.StartupPath;

                
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {

                    // An existing target is overwritten, as openkmlfile does.
                    File.Copy(Application.StartupPath + "\\原始数据.mdb", saveFileDialog1.FileName + ".mdb", true);
                    datapath = saveFileDialog1.FileName + ".mdb";
                    textBox1.Text = textBox1.Text + Environment.NewLine + "当前数据库为:" + datapath;
                }
            }
            else
            {
                datapath = Application.StartupPath + "\\原始数据.mdb";
                textBox1.Text = textBox1.Text + Environment.NewLine + "当前数据库为:" + datapath;

            }


        }
        #endregion


        private void button24_Click(object sender, EventArgs e)
        {
            // Shows the text KM builds from the lines in kmltxt with the argument "200"; nothing
            // is saved.
            string url = KM.getkmllinepointtoelevationurl(kmltxt, "200");
            MessageBox.Show(url);
        }


        private void button25_Click(object sender, EventArgs e)
        {
            // The file is loaded into a new KMLtoEXCEL instance; this handler changes none of the
            // form's state or flags.
            KMLtoEXCEL kt = new KMLtoEXCEL();

            OpenFileDialog theOpenFileDialog = new OpenFileDialog();
            theOpenFileDialog.CheckFileExists = true;
            // One filter entry covers both extensions, so KML and KMZ files are listed together.
            theOpenFileDialog.Filter = "KML/KMZ files (*.kml *.kmz)|*.kml;*.kmz";
            theOpenFileDialog.Multiselect = false;
            theOpenFileDialog.RestoreDirectory = true;
            DialogResult theDialogResult = theOpenFileDialog.ShowDialog();
            if (theDialogResult == DialogResult.OK)
            {
                kt.LoadDiskKM(theOpenFileDialog.FileName);
                

            }
        }

        private void 打开kmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The counts are read from kmltxt after openkmlfile returns; if the dialog was
            // cancelled they reflect the previously loaded text.
            openkmlfile();
            numberofpointtextBox3.Text = KM.numberofpoint(kmltxt).ToString();
            numberoflinetextBox4.Text = KM.numberofline(kmltxt).ToString();
            numberoflinearringtextBox5.Text = KM.numberoflinearring(kmltxt).ToString();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Default database at startup; the open handlers and button23_Click may replace it
            // later.
            datapath = Application.StartupPath + "\\原始数据.mdb";
            textBox1.Text = "当前数据库为:" + datapath;


            // Every subkey name is compared with the same value; a match anywhere marks the copy
            // as registered.
            foreach (string keyname in retkey.GetSubKeyNames())
            {
                if (keyname == sr.GetRNum1("3"))
                {

                    isreg = true;

                }

            }  
            // Collects serials of attached drives; each is compared with every entry of
            // usbserailnumberList.
            GetUSBSerailNumber gus = new GetUSBSerailNumber();
              List<string> list= gus.matchDriveLetterWithSerial();
              foreach(string hf in list)
              {
                  foreach(string  md in usbserailnumberList)
                  {
                      
                      // Exact, case-sensitive comparison; a match sets isreg and clears cantuse.
                      if (hf.Equals(md))
                      {
                          isreg = true;
                          cantuse = false;
                      }
                          
                  }
        
              
              }

            // Registered copies skip the trial counter entirely.
            if (isreg)
            {
                MessageBox.Show("欢迎使用天下之大奇软件");
            }
            else
            {
                // Trial path: the count is kept in the value cs of a key under HKEY_LOCAL_MACHINE.
                MessageBox.Show("您现在使用的是试用版，可以免费试用30次！", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    // When the key is missing, GetValue returns null and the unboxing cast throws,
                    // so the catch below creates the value at 0; when only the value is missing,
                    // the default 0 is returned.
                    int kk = (int)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\yanxianluqugaochen", "cs", 0);
                    MessageBox.Show("您已经使用了" + kk + "次！", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch
                {
                    MessageBox.Show("欢迎使用本软件！", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Creates the key and value with type DWord so later reads unbox to int.
                    Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\yanxianluqugaochen", "cs", 0, RegistryValueKind.DWord);
                }

                // The count is read again here so the value created in the catch is also covered.
                int a = (int)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\yanxianluqugaochen", "cs", 0);
                // Below 30 the stored count grows by one per start: 29 becomes 30, and the next
                // start then takes the else branch.
                if (a < 30)
                {
                    int b = a + 1;
                    // SetValue with an int writes a DWord, matching the type created in the catch.
                    Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\yanxianluqugaochen", "cs", b);

                }
                else
                {
                    // Yes opens the registration form modally; No only shows a message and loading
                    // continues.
                    DialogResult dr = MessageBox.Show("试用次数已到！您是否需要注册？", "信息", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (dr == DialogResult.Yes)
                    {
                        photo2kml.Form2 frm = new photo2kml.Form2();
                        frm.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("很抱歉，你使用的功能有限制，有你的支持，我们才能开发出更强大的软件,感谢长久以来对我们关注，你还可以继续使用部分功能！");
                    }

                }

            } 
            // Disables the cross-thread check for the whole process from startup, before any batch
            // thread is created.
            Control.CheckForIllegalCrossThreadCalls = false;


      


            // is3 uses the same subkey match as isreg but ignores drive serials.
            foreach (string keyname in retkey.GetSubKeyNames())
            {
                if (keyname == sr.GetRNum1("3"))
                {

                    is3 = true;

                }

            }  
        }
       #region kml转3d函数
        public void pointto3d()
        {

            if (is3)
            {
                // Menu counterpart of button19_Click, with the same is3 check and fixed path.
                string s = KM.kmlpointto3D(kmltxt, "c:\\SUPreview2.dae");
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string path = saveFileDialog1.FileName;
                    File.WriteAllText(path, s);
                    MessageBox.Show("ok");

                }
            }
            else
            {
                MessageBox.Show("此为高级版本的功能，注册后才能使用");

            }

        }
        #endregion
        #region 打开文件的几种方法
        private void 导出点文件格式的excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The degree-minute-second choice from checkBox1 is copied to KM before each export so
            // KM formats coordinates accordingly.
            if (checkBox1.Checked)
            {
                KM.isDFMOK = true;
            }
            else
            {
                KM.isDFMOK = false;
            }
            // method3 is set only by openkmlfile; otherwise the grid filled by 超级kml转excel is
            // exported.
            if (method3)
            {
                KM.kmlpointtoexcel(kmltxt);

            }
            else
            {
                
                // A grid that has any rows is written through ExportExcel(DataGridView), which
                // uses NPOI rather than Excel itself.
                if (dataGridView3.Rows.Count != 0)
                {
                    ExportExcel(dataGridView3);

                }
                else
                {
                    MessageBox.Show("还没有打开相应的点数据,请打开kml文件");


                }




            }
        }

        private void 导出线文件格式的excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same flag copy as for points, written as a direct assignment.
            KM.isDFMOK = checkBox1.Checked;
            if (method3)
            {
                // KM.kmllinetoexcel reads kmltxt, so this branch exports the file opened by
                // openkmlfile.
                KM.kmllinetoexcel(kmltxt);

            }
            else
            {
                // Falls back to the line grid, dataGridView4.
                if (dataGridView4.Rows.Count != 0)
                {
                    ExportExcel(dataGridView4);

                }
                else
                {
                    MessageBox.Show("还没有打开相应的点数据,请打开kml文件");


                }

            }
        }

        private void 导出面文件格式的excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KM.isDFMOK = checkBox1.Checked;
            if (method3)
            {
                // Polygon export through KM from kmltxt.
                KM.kmllinearringtoexcel(kmltxt);

            }
            else
            {
                // Falls back to the polygon grid, dataGridView5.
                if (dataGridView5.Rows.Count != 0)
                {
                    ExportExcel(dataGridView5);

                }
                else
                {
                    MessageBox.Show("还没有打开相应的点数据,请打开kml文件");


                }

            }

        }
        #endregion



        #region 数据转换
        #region  导出线、点文件
        /// <summary>
        /// kml中点相连生成线文件
        /// </summary>
        private void kML点连成线ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shared with button6_Click through pointtoline.
            pointtoline();
        }




        /// <summary>
        /// 相邻点连接成多线段
        /// </summary>
        private void kML点连成多段线ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pointtolinesegment();

        }



        /// <summary>
        /// 点相邻连成面
        /// </summary>
        private void kML点连成面ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            pointtoLinearRing();
        }




        /// <summary>
        /// 将线分割成点
        /// </summary>
        private void kML线拆成点ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            linetopoint();
        }


        /// <summary>
        /// 将面分割成点
        /// </summary>
        private void kML面拆成点ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Linearringtopoint();
        }


        #endregion 导出线、点文件




        /// <summary>
        /// kml线拆分为多条线
        /// </summary>
        private void kML线分解成多条线ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            linetomanylines();
        }


        /// <summary>
        /// kml面拆分为多条线文件
        /// </summary>
        private void kML面分解成多条线ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            linearringtomanylines();
        }
        #endregion 数据转换








        #region 数据导入
        #region  导入access处理
         /// <summary>
        /// kml点导入access数据库
        /// </summary>
        private void kML点导入ACCESSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts the point import on a separate thread through pointtoaccess.
            pointtoaccess();
        }


        /// <summary>
        /// kml线导入access数据库
        /// </summary>
        private void kML线导入ACCESSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts the line import on a separate thread through threadtest.
            linetoaccess();

        }


        private void kML面导入ACCESSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs on the UI thread, as button16_Click does.
            KM.kmllinearringtoaccess(kmltxt, datapath);
        }
        #endregion

        #region  kml文件转mif文件处理
        /// <summary>
        /// kml文件转mif文件
        /// </summary>
        private void kML点转MIFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pointtomif();
        }


        /// <summary>
        /// kml线文件转mif文件
        /// </summary>
        private void kML线转MIFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            linetomif();
        }


        private void kML面转MIFToolStripMenuItem_Click(object sender, EventArgs e)
        {

            linearringtomif();

        }
        #endregion


        #endregion

        /// <summary>
        /// kml转3D文件
        /// </summary>
        private void kML点转3DToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Gated by is3 inside pointto3d.
            pointto3d();

        }



        #region 批量


        private void kmlkmz批量转accessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Batch conversion requires isreg; the return happens before any Excel process is
            // touched.
            if (!isreg)
            {
                MessageBox.Show("注册后才能使用");
                return;
            }
            //打开excel文件前,先将已经打开的excel文件关闭

            foreach (Process p in Process.GetProcessesByName("EXCEL"))
            {
                // Excel processes are asked to close, and killed when they cannot be, before the
                // batch starts.
                if (!p.CloseMainWindow())
                { p.Kill(); }

            }

            string folder = null;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                folder = folderBrowserDialog1.SelectedPath;

            }

            string[] commandextension ={ ".kml", ".kmz" };
            filesearch fs = new filesearch();
            // The count is compared by the worker with SearchFiletoaccess's return value.
            int howmanyfile = fs.howmanykmlandkmz(folder);
            
            MessageBox.Show(howmanyfile.ToString());

        
                DataGridViewRow rownow = new DataGridViewRow();
                dataGridView1.Rows.Add(rownow);

                    var thstatus = new Thread(new ThreadStart(delegate
                    {
                        // The worker writes into the Access database at datapath and reports
                        // through dataGridView1 and textBox2.
                        int hog = fs.SearchFiletoaccess(folder, commandextension, dataGridView1, datapath, textBox2);
                           if(hog==howmanyfile)
                            {
                                MessageBox.Show("you are clever");
                           }
                    }));
                    Control.CheckForIllegalCrossThreadCalls = false;
                    thstatus.Priority = ThreadPriority.Highest;
                    thstatus.Start();

        }


        #region 批量搜索kml\\kmz并保存到目录下
        /// <summary>
        /// 批量搜索kml\\kmz并保存到目录下
        /// </summary>
        private void 批量分割kmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Splitting needs isreg, checked before any dialog is shown.
            if (!isreg)
            {
                MessageBox.Show("注册后才能使用");
                return;
            }


            string folder = null;

            string savepath = null;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                folder = folderBrowserDialog1.SelectedPath;

            }

            string[] commandextension ={ ".kml", ".kmz" };

            filesearch fs = new filesearch();

            //输出文件的数量
            int howmanyfile = fs.howmanykmlandkmz(folder);
            MessageBox.Show(howmanyfile.ToString());

            DataGridViewRow rownow = new DataGridViewRow();
            dataGridView1.Rows.Add(rownow);



            // Second use of the same dialog picks the output folder; savepath stays null on
            // cancel.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                savepath = folderBrowserDialog1.SelectedPath;
            }




            var thstatus = new Thread(new ThreadStart(delegate
            {
                int hog = fs.SearchKMLFileandcut(folder, commandextension, dataGridView1, datapath, textBox2, savepath);
                if (hog == howmanyfile)
                {
                    MessageBox.Show("you are clever");
                }
            }));
            Control.CheckForIllegalCrossThreadCalls = false;
            thstatus.Start();
        }
        #endregion 批量搜索kml\\kmz并保存到目录下

        #endregion 批量
        private void 新版kml转excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cleared before opening; method2 is set only when a file is actually chosen.
            method1 = false;
            method2 = false;
            method3 = false;
            KMLtoEXCEL kt = new KMLtoEXCEL();
            // kt gets the degree-minute-second choice before it loads the file.
            if (checkBox1.Checked)
            {
                kt.isDFM = true;
            }
            else
            {
                kt.isDFM = false;

            }
            OpenFileDialog theOpenFileDialog = new OpenFileDialog();
            theOpenFileDialog.CheckFileExists = true;
            // Two separate filter entries, so the dialog shows either KML or KMZ files at one
            // time, not both.
            theOpenFileDialog.Filter = "KML files (*.kml)|*.kml|KMZ files|*.kmz";
            theOpenFileDialog.Multiselect = false;
            theOpenFileDialog.RestoreDirectory = true;
            DialogResult theDialogResult = theOpenFileDialog.ShowDialog();
            if (theDialogResult == DialogResult.OK)
            {
                currentOpenFileName = theOpenFileDialog.FileName;
                textBox4.Text = currentOpenFileName;
                 // kmltxt is replaced so the count boxes, and any later KM-based handler, use this
                 // file's text.
                 kmltxt = File.ReadAllText(theOpenFileDialog.FileName, Encoding.UTF8);
                 numberofpointtextBox3.Text = KM.numberofpoint(kmltxt).ToString();
                 numberoflinetextBox4.Text = KM.numberofline(kmltxt).ToString();
                 numberoflinearringtextBox5.Text = KM.numberoflinearring(kmltxt).ToString();
                
                // kt reads the file from disk itself; it does not use kmltxt.
                kt.LoadDiskKM(theOpenFileDialog.FileName);
                string kmltext = File.ReadAllText(theOpenFileDialog.FileName, Encoding.UTF8);
                // method3 stays false, so the export menu handlers will read the grids rather than
                // kmltxt.
                method2 = true;
            }
        }

        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void excel转kmlToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Collects KML fragments from every .xls file in a folder and its subfolders into m_kml,
        /// recognising three sheet layouts by their header texts and driving an Excel-to-KML form
        /// for each; the result is returned as m_kml itself.
        /// </summary>
        public StringBuilder searthxlstoOnekml(string filefoldera)
        {
            // Clearing here is what makes the recursion below work: each call starts with an empty
            // buffer and its caller re-inserts what it had already collected.
            m_kml.Clear();
            DirectoryInfo theFolder = new DirectoryInfo(filefoldera);
            FileInfo[] thefileInfo = theFolder.GetFiles();
            foreach (FileInfo nextfile in thefileInfo)
            {
                // Lower-cased ends-with check: Data.XLS matches, but .xlsx files are skipped.
                if (nextfile.FullName.ToLower().EndsWith(".xls"))
                {
                    // A new form per file; openxlsAndInitialize fills DatagridViewHeadText, which
                    // the header checks below read.
                    EXCEL转KML高级模式通用版本改版.Form1 frm = new EXCEL转KML高级模式通用版本改版.Form1();

                    frm.openxlsAndInitialize(nextfile.FullName);


                    // Point layout: at least ten columns and the first seven headers match; the
                    // layouts differ at header 0, so a file matches at most one of the three.
                    if (frm.DatagridViewHeadText.Count >= 10 &&
                      frm.DatagridViewHeadText[0].ToString() == "地标名" &&
                      frm.DatagridViewHeadText[1].ToString() == "描述文本" &&
                      frm.DatagridViewHeadText[2].ToString() == "经度" &&
                      frm.DatagridViewHeadText[3].ToString() == "纬度" &&
                      frm.DatagridViewHeadText[4].ToString() == "高程" &&
                      frm.DatagridViewHeadText[5].ToString() == "图标颜色" &&
                      frm.DatagridViewHeadText[6].ToString() == "图标大小"
                  )
                    {
                        // Column indexes follow the point layout: longitude in column 2, latitude
                        // 3, icon colour 5, icon size 6, and columns 7 to 9 for the icon link and
                        // label colour and size.
                        frm.LongitudeColumncomboBox1.SelectedIndex = 2;
                        frm.LatitudeColumncomboBox1.SelectedIndex = 3;
                        frm.NormalLabelColorcomboBox1.SelectedIndex = 8;
                        frm.NormalLabelScalcomboBox3.SelectedIndex = 9;
                        frm.NormalIconColorcomboBox7.SelectedIndex = 5;
                        frm.NormalIconScalcomboBox6.SelectedIndex = 6;
                        frm.NormalIconHrefcomboBox5.SelectedIndex = 7;
                        frm.ShareIconCheckedBox.Checked = false;
                        frm.HighlightModeCheckedBox.Checked = false;
                        // Column 0 supplies each placemark's name and column 1 its description
                        // text.
                        frm.IconNameColumns.SetItemChecked(0, true);
                        frm.IconInnerTextColumns.SetItemChecked(1, true);
                        m_kml.Append(frm.createpointreturn());

                    } 

                    // Line layout: six or more columns named in this order, with the coordinate
                    // string in column 1.
                    if (frm.DatagridViewHeadText.Count >= 6 &&
                       frm.DatagridViewHeadText[0].ToString() == "线路名" &&
                      frm.DatagridViewHeadText[1].ToString() == "线路坐标串" &&
                  frm.DatagridViewHeadText[2].ToString() == "描述文本" &&
                  frm.DatagridViewHeadText[3].ToString() == "线路颜色" &&
                  frm.DatagridViewHeadText[4].ToString() == "线路大小" &&
                  frm.DatagridViewHeadText[5].ToString() == "AltitudfeMode"

                   )
                    {
                        frm.IconNameColumns.SetItemChecked(0, true);
                        // Index 1 selects the coordinate string column; radioButton1isinsamexls
                        // marks the coordinates as being in the same sheet.
                        frm.comboBox1LonLatarray.SelectedIndex = 1;
                        frm.radioButton1isinsamexls.Checked = true;
                        frm.IconInnerTextColumns.SetItemChecked(2, true);
                        frm.NormalLineColorcomboBox13.SelectedIndex = 3;
                        frm.NormalLineScalecomboBox12.SelectedIndex = 4;
                        // Highlight colour and width use the same columns 3 and 4 as the normal
                        // style.
                        frm.HighlightLineColorcomboBox15.SelectedIndex = 3;
                        frm.HightlightLineScalecomboBox14.SelectedIndex = 4;
                        frm.comboBox1LineMode.SelectedIndex = 5;
                        m_kml.Append(frm.createlinesegmentnewreturn());
                    }

                    // Polygon layout: eight or more columns, outer ring coordinates in column 2
                    // and inner ring in column 3.
                    if (frm.DatagridViewHeadText.Count >= 8 &&
                   frm.DatagridViewHeadText[0].ToString() == "多边形名称" &&
                  frm.DatagridViewHeadText[1].ToString() == "多边形描述" &&
                  frm.DatagridViewHeadText[2].ToString() == "外环坐标" &&
                  frm.DatagridViewHeadText[3].ToString() == "内环坐标" &&
                  frm.DatagridViewHeadText[4].ToString() == "外边框颜色" &&
                  frm.DatagridViewHeadText[5].ToString() == "外边线大小" &&
                  frm.DatagridViewHeadText[6].ToString() == "填充颜色" &&
                  frm.DatagridViewHeadText[7].ToString() == "海拔模式"
                  )
                    {
                        frm.IconNameColumns.SetItemChecked(0, true);
                        frm.comboBox1LonLatarray.SelectedIndex = 2;
                        frm.radioButton1isinsamexls.Checked = true;
                        frm.IconInnerTextColumns.SetItemChecked(1, true);
                        // Fill colour is column 6, outline width 5, altitude mode 7 and outline
                        // colour 4, matching the header order checked above.
                        frm.comboBox6PolorFillColor.SelectedIndex = 6;

                        frm.comboBox5PolyonLineWidth.SelectedIndex = 5;
                        frm.comboBox4PolygonAltitude.SelectedIndex = 7;
                        frm.comboBox3PolygonOutColor.SelectedIndex = 4;
                        m_kml.Append(frm.createpolygonreturn());
                    }


                }
            }
            // Subfolders are handled after this folder's files.
            DirectoryInfo[] thedir = theFolder.GetDirectories();
            foreach (DirectoryInfo d in thedir)
            {
                // The recursive call clears m_kml, so the text gathered so far is saved and put
                // back in front. Folder A with text a and subfolders B (b) and C (c): after B the
                // buffer is ab, and after C it is abc.
                string collected = m_kml.ToString();
                searthxlstoOnekml(d.FullName);
                m_kml.Insert(0, collected);

            }
            // Returns the shared builder, not a copy; a later call clears it.
            return m_kml;
        }
        private void 本软件导出的excel逆向转换kmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // Written into the chosen folder and named after its last segment: D:\out\roads
                // gives D:\out\roads\roads.kml, while a folder named v1.2 gives v1.kml. The folder
                // path is XML-escaped before use as the document name.
                File.WriteAllText(folderBrowserDialog1.SelectedPath + "\\" + Path.GetFileNameWithoutExtension(folderBrowserDialog1.SelectedPath) + ".kml",
                  "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\"><Document><name>" + System.Security.SecurityElement.Escape(folderBrowserDialog1.SelectedPath) + "</name>" + searthxlstoOnekml(folderBrowserDialog1.SelectedPath).ToString() + "</Document></kml>"
                    );
                MessageBox.Show("已经生成相应的KML文件，请在刚选择的目录中查看结果");
            }
        }

        private void excel转kml专家适合任何模板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the general Excel-to-KML form modally for manual column mapping.
            EXCEL转KML高级模式通用版本改版.Form1 frm = new EXCEL转KML高级模式通用版本改版.Form1();
            frm.ShowDialog();
        }




        private void 关于我们ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same about dialog as the 关于我们 menu item's handler.
            关于2 f = new 关于2();
            f.ShowDialog();
        }

        private void 批量处理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void 关于我们ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            关于2 f = new 关于2();
            f.ShowDialog();
        }

        private void kML线输出缓冲线ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Buffer lines are built from kmltxt through linetobufferline.
            linetobufferline();
        }

        private void kmlkmz批量转excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Batch export to grid needs isreg, checked before any process is closed.
            if (!isreg)
            {
                MessageBox.Show("注册后才能使用");
                return;
            }
            //打开excel文件前,先将已经打开的excel文件关闭

            foreach (Process p in Process.GetProcessesByName("EXCEL"))
            {
                if (!p.CloseMainWindow())
                { p.Kill(); }

            }

            string folder = null;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                folder = folderBrowserDialog1.SelectedPath;

            }

            string[] commandextension ={ ".kml", ".kmz" };
            filesearch fs = new filesearch();
            int howmanyfile = fs.howmanykmlandkmz(folder);

            MessageBox.Show(howmanyfile.ToString());


            DataGridViewRow rownow = new DataGridViewRow();
            dataGridView1.Rows.Add(rownow);

            var thstatus = new Thread(new ThreadStart(delegate
            {
                // This batch fills dataGridView1 only; datapath is not passed.
                int hog = fs.SearchFiletodatagridview(folder, commandextension, dataGridView1);
                if (hog == howmanyfile)
                {
                    MessageBox.Show("you are clever");
                }
            }));
            Control.CheckForIllegalCrossThreadCalls = false;
            thstatus.Priority = ThreadPriority.Highest;
            thstatus.Start();

        }

        private void button1_Click_1(object sender, EventArgs e)
        {
            // The HTML table text from textBox3 is parsed into the static htmltableToExcel.dt,
            // which is shown in dataGridView2 and then exported from that grid.
            htmltableToExcel.ExportHtmlTableToExcel(textBox3.Text);
            this.dataGridView2.DataSource = htmltableToExcel.dt;
            Export kk=new Export();
            kk.toExcel(dataGridView2);
        }

        /// <summary>
        /// Unpacks a zip archive into savedir after deleting any existing folder of that name, so
        /// the folder holds only this archive's entries.
        /// </summary>
        public void unzip(string zipfilepath,string savedir)
        {
            // Delete(true) removes the folder with everything in it.
            if (System.IO.Directory.Exists(savedir))
            {
             DirectoryInfo di = new DirectoryInfo(savedir);
            di.Delete(true);
            }
            // The trailing separator keeps the prefix test exact: with base C:\tmp\kmz\ a target
            // under C:\tmp\kmz2 does not match.
            string basedir = Path.GetFullPath(savedir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipfilepath))
            {
                foreach (Ionic.Zip.ZipEntry e in zip)
                {
                    try
                    {
                        // The entry name is resolved against the base, so a name like ..\a.kml
                        // ends up outside it.
                        string target = Path.GetFullPath(Path.Combine(basedir, e.FileName));
                        // Entries resolving outside savedir are skipped and the loop goes on to
                        // the next entry.
                        if (!target.StartsWith(basedir, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        // A failing entry is ignored by the empty catch, so the remaining entries
                        // are still extracted.
                        e.Extract(savedir);
                    }
                    catch
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Opens a KML or KMZ through the XML explorer window and shows its point, line and polygon
        /// tables in the three tab grids; method1 is set when this completes.
        /// </summary>
        private void 超级kml转excelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            method1 = false;
            method2 = false;
            method3 = false;
            // Setting the filter on the shared dialog also affects later uses of openFileDialog1
            // in openkmlfile.
            openFileDialog1.Filter = "KML files (*.kml或*.kmz)|*.kml;*.kmz";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                currentOpenFileName = openFileDialog1.FileName;
                textBox4.Text = currentOpenFileName;
                //如果已经存在的话，可以不转换
                if (!System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "已经导入的数据库" + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(openFileDialog1.FileName) + ".mdb"))
                {
                    // The explorer window is created minimized because only its Open result is
                    // used; it is hidden again after loading.
                    TabbedXmlExplorerWindow xw = new TabbedXmlExplorerWindow()
                    {
                        WindowState = System.Windows.Forms.FormWindowState.Minimized
                    };

                    xw.Show();
                    // Fixed temporary folder under the program directory; unzip empties it on
                    // every KMZ open.
                    string tempkmlpath = Application.StartupPath + Path.DirectorySeparatorChar + "tempkmz";
                    if (openFileDialog1.FileName.ToLower().EndsWith(".kmz"))
                    {
                        unzip(openFileDialog1.FileName, tempkmlpath);
                        DirectoryInfo TheFolder = new DirectoryInfo(tempkmlpath);
                        FileInfo[] thefileInfo = TheFolder.GetFiles();
                        foreach (FileInfo nextfile in thefileInfo)
                        {
                            // Only the top level of the unpacked folder is searched, and when
                            // several .kml files exist the last one in the listed order wins.
                            if (nextfile.FullName.EndsWith(".kml"))
                            {
                                tempkmlpath = nextfile.FullName;
                            }
                        }
                        // Open returns the table list used below; a KMZ with no .kml at the top
                        // level passes the folder path itself.
                        ldt = xw.Open(tempkmlpath, true);//打开KML文件，显示到表格中
                    }
                    else if (openFileDialog1.FileName.ToLower().EndsWith(".kml"))
                    {
                        ldt = xw.Open(openFileDialog1.FileName, true);//打开KML文件，显示到表格中
                    }

                    // The three grids are bound by position, so the explorer must return points,
                    // lines and polygons in that order.
                    dataGridView3.DataSource = ldt[0];
                    dataGridView4.DataSource = ldt[1];
                    dataGridView5.DataSource = ldt[2];
                    xw.Visible = false;
                    MessageBox.Show("完成");

                    // Set only on this completed path; when the file was already imported nothing
                    // is loaded and method1 stays false.
                    method1 = true;

                }
            }

        }
        /// <summary>
        /// Writes a grid to .xls through Excel itself: headers in row 1, data from row 2, with
        /// string values forced to text.
        /// </summary>
        private void ExportExcel(string fileName, DataGridView myDGV)
        {
            string saveFileName = "";
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = "xls";
            saveDialog.Filter = "Excel文件|*.xls";
            saveDialog.FileName = fileName;
            // The dialog result is not checked; a cancelled dialog is detected below from the file
            // name.
            saveDialog.ShowDialog();

            if (saveDialog.FileName.EndsWith(".xls"))
            {
                saveFileName = saveDialog.FileName;
            }
            else
            {
                saveFileName = saveDialog.FileName + ".xls";
            }

            // After cancel the name is empty, so saveFileName becomes ".xls", which holds no drive
            // colon and ends the method before Excel starts.
            if (saveFileName.IndexOf(":") < 0) return; //被点了取消
            // Starts a hidden Excel instance through COM; xlApp.Quit below closes it.
            Microsoft.Office.Interop.Excel.Application xlApp = new Microsoft.Office.Interop.Excel.Application();
            if (xlApp == null)
            {
                MessageBox.Show("无法创建Excel对象，可能您的机子未安装Excel");
                return;
            }
            Microsoft.Office.Interop.Excel.Workbooks workbooks = xlApp.Workbooks;
            Microsoft.Office.Interop.Excel.Workbook workbook = workbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];//取得sheet1
            //写入标题
            for (int i = 0; i < myDGV.ColumnCount; i++)
            {
                // Excel cells are 1-based, so grid column i goes to column i + 1.
                worksheet.Cells[1, i + 1] = myDGV.Columns[i].HeaderText;
            }
            //写入数值
            for (int r = 0; r < myDGV.Rows.Count; r++)
            {
                for (int i = 0; i < myDGV.ColumnCount; i++)
                {
                    if (myDGV[i, r].Value != null)
                    {
                        if (myDGV[i, r].ValueType == typeof(string))
                        {
                            // The leading apostrophe makes Excel keep the value as text, so
                            // strings like 007 or long digit runs keep their exact form.
                            worksheet.Cells[r + 2, i + 1] = "'" + myDGV[i, r].Value.ToString();
                        }
                        else
                        {
                            worksheet.Cells[r + 2, i + 1] = myDGV[i, r].Value.ToString();
                        }
                    }
                }
                // Lets the UI process messages between rows so the form keeps repainting during a
                // long export.
                System.Windows.Forms.Application.DoEvents();
            }
            if (saveFileName != "")
            {
                try
                {
                    // Marking the workbook saved and using SaveCopyAs writes the file without
                    // Excel prompting; a file open elsewhere lands in the catch.
                    workbook.Saved = true;
                    workbook.SaveCopyAs(saveFileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("导出文件时出错,文件可能正被打开！\n" + ex.Message);
                }
            }
            // Quit closes the Excel instance; GC.Collect then frees the runtime wrappers of the
            // COM objects.
            xlApp.Quit();
            GC.Collect();//强行销毁 
            MessageBox.Show("文件： " + saveFileDialog1.FileName + ".xls 保存成功", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void button2_Click_1(object sender, EventArgs e)
        {
            // Exports the point grid with the NPOI-based overload.
            if (dataGridView3.Rows.Count != 0)
            {
                ExportExcel(dataGridView3);

            }
            else
            {
                MessageBox.Show("还没有打开相应的点数据,请打开kml文件");


            }
        }
        #region 导出Excel文件
        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="dtv"></param>
        private void ExportExcel(DataGridView dtv)
        {
            // Writes a DataGridView to .xls with NPOI, so Excel does not need to be installed.
            string saveFileName = "";
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = "xls";
            saveDialog.Filter = "Excel文件|*.xls";
            // The base name of the opened file is put on saveFileDialog1, which the success
            // message below reads; the dialog actually shown is saveDialog.
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(textBox4.Text);
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                // Appends .xls when missing: roads becomes roads.xls, while roads.xls is kept.
                if (saveDialog.FileName.EndsWith(".xls"))
                {
                    saveFileName = saveDialog.FileName;
                }
                else
                {
                    saveFileName = saveDialog.FileName + ".xls";
                }

                // Written only when the dialog returns OK.
                NPOIExcelHelper.DataGridViewToExcelNoHeaderRow(dtv, saveFileName);

            }
            MessageBox.Show("文件： " + saveFileDialog1.FileName + ".xls 保存成功", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
           
        }
        #endregion 

        /// <summary>
        /// 导出Excel文件
        /// </summary>
        /// <param name="dtable"></param>
        private void ExportExcel(DataTable dtable)
        {
            // Same flow as the grid overload, but for a DataTable, used by the point
            // deduplication.
            string saveFileName = "";
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = "xls";
            saveDialog.Filter = "Excel文件|*.xls";
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(textBox4.Text);
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                if (saveDialog.FileName.EndsWith(".xls"))
                {
                    saveFileName = saveDialog.FileName;
                }
                else
                {
                    saveFileName = saveDialog.FileName + ".xls";
                }

                // NPOI writes the table to the chosen path.
                NPOIExcelHelper.DataTableToExcelNoHeaderText(dtable, saveFileName);

            }


            MessageBox.Show("文件： " + saveFileDialog1.FileName + ".xls 保存成功", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }



        private void button4_Click_1(object sender, EventArgs e)
        {
            if (dataGridView5.Rows.Count != 0)
            {
                ExportExcel(dataGridView5);

            }
            else
            {
                MessageBox.Show("还没有打开相应的点数据,请打开kml文件");


            }
        }

        private void button3_Click_1(object sender, EventArgs e)
        {
            if (dataGridView4.Rows.Count != 0)
            {
                ExportExcel(dataGridView4);

            }
            else
            {
                MessageBox.Show("还没有打开相应的点数据,请打开kml文件");


            }
        }

        private void button5_Click_1(object sender, EventArgs e)
        {
            // Disabled while running so a second click cannot start another run; finally
            // re-enables it even when an exception escapes.
            button5.Enabled = false;
            try
            {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // RowCount - 1 leaves out the grid's new-row placeholder at the end.
                for (int i = 0; i < dataGridView4.RowCount - 1; i++)
                {
                    // Column 1 of the line grid holds the coordinate string; checkBox2 decides
                    // whether the coordinates are converted.
                    DataTable dtzb = coordnateStringToDatatable.coordnateStringToDatatable(dataGridView4[1, i].Value.ToString(), checkBox2.Checked);




                    // One file per line, named after column 0 plus the row index: a line named A/B
                    // in row 3 becomes A_B3.xls, so equal names still give distinct files.
                    NPOIExcelHelper.DataTableToExcelNoHeaderText(dtzb, folderBrowserDialog1.SelectedPath + Path.DirectorySeparatorChar + ToFileNamePart(dataGridView4[0, i].Value.ToString()) + i.ToString() + ".xls");

                }
                MessageBox.Show("ok");

            }
            }
            finally
            {
                button5.Enabled = true;
            }
        }

        /// <summary>
        /// Replaces each character that Windows forbids in file names with an underscore: Road:1
        /// becomes Road_1.
        /// </summary>
        private static string ToFileNamePart(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        /// <summary>
        /// Opens Explorer with the given file selected; the path is quoted so spaces survive.
        /// </summary>
        public  void openAndSelectFile(string path)
        {
            string filePathToLocate = path;
            string argument = String.Format(@"/Select, ""{0}""", filePathToLocate);
            ProcessStartInfo pInfo = new ProcessStartInfo("Explorer.exe", argument);
            Process.Start(pInfo);
        }


        private void button6_Click_1(object sender, EventArgs e)
        {
            // Builds one table holding the first coordinate of every line in the line grid and
            // saves it in the program folder.
            button6.Enabled = false;
            try
            {
            DataRow dr;
            DataTable dtzb = new DataTable();
            dtzb.Columns.Add(new DataColumn("经度", typeof(string)));
            dtzb.Columns.Add(new DataColumn("纬度", typeof(string)));
            // The count includes the new-row placeholder, so a count below 3 means at most one
            // line: a polyline, not segments, and no second row to name the file after.
            if (dataGridView4.RowCount < 3)
            {
                MessageBox.Show("这是线条不是线段，请用导出线表");
                button6.Enabled = true;
                return;
            }
            for (int i = 0; i < dataGridView4.RowCount - 1; i++)
            {
               // Only the first coordinate of each line's string becomes a row.
               dr= coordnateStringToDatatable.GetFirstcoordnateStringToDr(dataGridView4[1, i].Value.ToString(), checkBox2.Checked);
                  


                // A DataRow belongs to one table, so its values are copied through ItemArray into
                // a new row of dtzb.
                dtzb.Rows.Add(dr.ItemArray);

            }



            // Named after row 1, the second line, which the RowCount check above guarantees
            // exists.
            string pathms =Application.StartupPath+Path.DirectorySeparatorChar + ToFileNamePart(dataGridView4[0, 1].Value.ToString()) + ".xls";


            NPOIExcelHelper.DataTableToExcelNoHeaderText(dtzb, pathms);
            // OK opens Explorer with the new file selected; Cancel just leaves it in place.
            if (MessageBox.Show("已经生成文件：" + pathms, "是否打开", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                MessageBox.Show(pathms);
                string filePathToLocate = pathms;
                string argument = String.Format(@"/Select, ""{0}""", filePathToLocate);
                ProcessStartInfo pInfo = new ProcessStartInfo("Explorer.exe", argument);
                Process.Start(pInfo);
            }

            }
            finally
            {
                button6.Enabled = true;
            }
        }

        private void button7_Click_1(object sender, EventArgs e)
        {
            // Like button6_Click_1, but every coordinate of every line is appended, in grid order,
            // into one table.
            button7.Enabled = false;
            try
            {
            DataTable dtzb = new DataTable();
            dtzb.Columns.Add(new DataColumn("经度", typeof(string)));
            dtzb.Columns.Add(new DataColumn("纬度", typeof(string)));
            if (dataGridView4.RowCount < 3)
            {
                MessageBox.Show("这是线条不是线段，请用导出线表");
                button7.Enabled = true;
                return;
            }
         DataTable  dttemp=null;
            for (int i = 0; i < dataGridView4.RowCount - 1; i++)
            {
                // Each line's coordinate string is turned into its own table before its rows are
                // appended.
                dttemp = coordnateStringToDatatable.coordnateStringToDatatable(dataGridView4[1, i].Value.ToString(), checkBox2.Checked);
                  

                   
                        // Rows are copied by value, for the same reason as in button6_Click_1.
                        foreach(DataRow dr in dttemp.Rows)
                        {
                            dtzb.Rows.Add(dr.ItemArray);
                           
                        }

            }



            // Uses the second line's name for the output file, as button6_Click_1 does.
            string pathms = Application.StartupPath + Path.DirectorySeparatorChar + ToFileNamePart(dataGridView4[0, 1].Value.ToString()) + ".xls";


            NPOIExcelHelper.DataTableToExcelNoHeaderText(dtzb, pathms);
            if (MessageBox.Show("已经生成文件：" + pathms, "是否打开", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                MessageBox.Show(pathms);
                string filePathToLocate = pathms;
                string argument = String.Format(@"/Select, ""{0}""", filePathToLocate);
                ProcessStartInfo pInfo = new ProcessStartInfo("Explorer.exe", argument);
                Process.Start(pInfo);
            }
            }
            finally
            {
                button7.Enabled = true;
            }
        }

        private void dataGridView3_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void button8_Click_1(object sender, EventArgs e)
        {
                 // Copies the point grid into a SQLite table named 经纬度数据库, one text column per
                 // grid header.
                 string saveFileName = "";
            SaveFileDialog saveDialog = new SaveFileDialog();
          
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(textBox4.Text);
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                if (saveDialog.FileName.EndsWith(".db"))
                {
                    saveFileName = saveDialog.FileName;
                }
                else
                {
                    // .db is appended when missing, as .xls is in the Excel exports.
                    saveFileName = saveDialog.FileName + ".db";
                }
                // The shared builder gets the path; its text becomes connectionString for both
                // connections below.
                sb.DataSource = saveFileName;


                connectionString = sb.ToString();

                try
                {
                
                    // Opening a connection creates the database file if needed; any failure here
                    // is ignored and the next step runs anyway.
                    using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
                    {
                        cnn.Open();
                        cnn.Close();

                    }
                }
                catch (Exception)
                {
                }

                    #region 创建表，这里可以自动创建添加列名，可惜列的属性不多
                    SQLiteTable tbl = new SQLiteTable("经纬度数据库");
                    foreach (DataGridViewColumn dr in this.dataGridView3.Columns)
                    {
                        // Column names come from the grid's header texts, so the table always
                        // matches the grid's current columns.
                        tbl.Columns.Add(new SQLiteColumn(dr.HeaderText, ColType.Text, false, false, false, ""));
                    }
                    #endregion


                    using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
                    {

                        using (SQLiteCommand mycommand = new SQLiteCommand())
                        {
                            cnn.Open();
                            mycommand.Connection = cnn;
                            SQLiteHelper sh = new SQLiteHelper(mycommand);
                            // The table is dropped and recreated before inserting, so each export
                            // replaces the previous contents.
                            sh.DropTable("经纬度数据库");
                            sh.CreateTable(tbl);

                            try
                            {
                                // Rows.Count includes the placeholder row; any exception inside
                                // this loop ends it through the empty catch, keeping rows already
                                // inserted.
                                for (int i = 0; i < dataGridView3.Rows.Count;  i++)
                                {
                                    Dictionary<string, object> data = new Dictionary<string, object>();
                                    for (int j = 0; j < dataGridView3.Columns.Count; j++)
                                    {
                                        // Keys are header texts, matching the columns created
                                        // above.
                                        data[dataGridView3.Columns[j].HeaderText] = dataGridView3[j, i].Value.ToString();
                                    }
                                    sh.Insert("经纬度数据库", data);

                                }

                            }
                            catch { }
          
                      
                        }
                    }


            }

        }

        private void button9_Click_1(object sender, EventArgs e)
        {
            // Writes the point grid into a SQLite table named points with six text columns, of
            // which name, lat and lon are filled.
            string saveFileName = "";
            SaveFileDialog saveDialog = new SaveFileDialog();
         
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(textBox4.Text);
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                if (saveDialog.FileName.EndsWith(".db"))
                {
                    saveFileName = saveDialog.FileName;
                }
                else
                {
                    saveFileName = saveDialog.FileName + ".db";
                }
                sb.DataSource = saveFileName;


                connectionString = sb.ToString();

                try
                {
                
                        using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
                        {
                            cnn.Open();
                            cnn.Close();

                        }
                }
                catch (Exception)
                {
                }

                        // pointid, descr and alt are created but receive no values in the loop
                        // below.
                        SQLiteTable tbl = new SQLiteTable("points");
                        tbl.Columns.Add(new SQLiteColumn("pointid", ColType.Text, false, false, false, ""));
                        tbl.Columns.Add(new SQLiteColumn("name", ColType.Text, false, false, false, ""));
                        tbl.Columns.Add(new SQLiteColumn("descr", ColType.Text, false, false, false, ""));
                        tbl.Columns.Add(new SQLiteColumn("lat", ColType.Text, false, false, false, ""));
                        tbl.Columns.Add(new SQLiteColumn("lon", ColType.Text, false, false, false, ""));
                        tbl.Columns.Add(new SQLiteColumn("alt", ColType.Text, false, false, false, ""));


                        using (SQLiteConnection cnn = new SQLiteConnection(connectionString))
                        {

                            using (SQLiteCommand mycommand = new SQLiteCommand())
                            {
                                cnn.Open();
                                mycommand.Connection = cnn;
                                SQLiteHelper sh = new SQLiteHelper(mycommand);
                                sh.DropTable("points");
                                sh.CreateTable(tbl);

                                try
                                {
                                    // As in button8_Click_1, an exception ends the loop silently.
                                    for (int i = 0; i < dataGridView3.Rows.Count; i++)
                                    {
                                        Dictionary<string, object> data = new Dictionary<string, object>();
                                        for (int j = 0; j < dataGridView3.Columns.Count; j++)
                                        {
                                            // Columns are matched by header text; a grid without a
                                            // 名称, 纬度 or 经度 header leaves that field out of the
                                            // insert.
                                            if (dataGridView3.Columns[j].HeaderText == "名称")
                                            {
                                                data["name"] = dataGridView3[j, i].Value.ToString();

                                            }
                                            if (dataGridView3.Columns[j].HeaderText == "纬度")
                                            {
                                                data["lat"] = dataGridView3[j, i].Value.ToString();

                                            }
                                            if (dataGridView3.Columns[j].HeaderText == "经度")
                                            {
                                                data["lon"] = dataGridView3[j, i].Value.ToString();

                                            }
                                        }
                                        sh.Insert("points", data);

                                    }

                                }
                                catch { }


                            }
                        }

                }
              

            }
         
        /// <summary>
        /// Copies a grid into a new DataTable of string columns named after the grid columns' Name
        /// values, including every row of Rows.
        /// </summary>
        public DataTable GetDgvToTable(DataGridView dgv)
        {
            DataTable dt = new DataTable();
            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                DataColumn dc = new DataColumn(dgv.Columns[count].Name.ToString());
                dt.Columns.Add(dc);
            }
            for (int count = 0; count < dgv.Rows.Count; count++)
            {
                DataRow dr = dt.NewRow();
                for (int countsub = 0; countsub < dgv.Columns.Count; countsub++)
                {
                    // Convert.ToString turns a null cell into an empty string, so the copy never
                    // holds nulls.
                    dr[countsub] = Convert.ToString(dgv.Rows[count].Cells[countsub].Value);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// Exports the point grid without duplicate positions: a row is kept only when the text of
        /// columns 1 and 2 together has not appeared before.
        /// </summary>
        private void button10_Click_1(object sender, EventArgs e)
        {
            List<string> jingdu = new List<string>();
            // sourcetable rows line up with the grid rows by index, which the loop below relies
            // on.
            DataTable sourcetable = GetDgvToTable(dataGridView3);
            DataTable mytable = new DataTable();
            // Copy then Clear keeps the schema without the rows, so kept rows can be re-added.
            mytable = sourcetable.Copy();
            mytable.Rows.Clear();
            
            // Rows.Count - 1 skips the placeholder row. Rows (116.1, 39.9), (116.1, 39.9), (116.2,
            // 39.9) keep rows 0 and 2.
            for (int i = 0; i < dataGridView3.Rows.Count-1; i++)
            {
                // A row is kept when its longitude and latitude together are not yet in jingdu.
                if (!jingdu.Contains(dataGridView3.Rows[i].Cells[1].Value.ToString() + "," + dataGridView3.Rows[i].Cells[2].Value.ToString()))
                {
                    // Values are copied from the matching source row, keeping every column, not
                    // only the two compared.
                    mytable.Rows.Add(sourcetable.Rows[i].ItemArray);
                   
                    // The key joins the two texts with a comma; the comparison is exact text, so
                    // 116.1 and 116.10 count as different.
                    jingdu.Add(dataGridView3.Rows[i].Cells[1].Value.ToString() + "," + dataGridView3.Rows[i].Cells[2].Value.ToString());
                }
            }
            // Saved through the DataTable overload, which uses NPOI.
            ExportExcel(mytable);
        }
    }
}
