/*
 * Handlers for the main form's template, view and export menus plus a few option controls, all
 * sharing the form's fields. Opening a template loads an .xls or .csv into dataGridView1, appends
 * a "未选定" placeholder column and refills the column pickers from the grid headers. The one-click
 * exports build one KML document from point, line, segment and model fragment builders, which each
 * receive the same ZipFile. That KML is then written to disk and packed into a .kmz beside it.
 * Other handlers open working folders in Explorer, guard the projection radio buttons against
 * repeated clicks and open helper forms.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Ionic.Zip;

using KML处理专家;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
      
        /// <summary>
        /// Loads a template sheet, then refills every column-mapping list from its headers as 打开XLS
        /// does. Each mapping is reset to the placeholder.
        /// </summary>
        private void 打开模板表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
      
                // Cleared before the dialog opens, so it is emptied even when the user cancels.
                listBox1.Items.Clear();
                // The branches below compare the lower-cased name, so a file such as "DATA.XLS"
                // still takes the Excel loader.
                openFileDialog1.Filter = "EXCEL文件|*.xls|CSV文件|*.csv";
                 if (openFileDialog1.ShowDialog() == DialogResult.OK)
                 {
                     filename = openFileDialog1.FileName;
                     // A name ending in neither extension runs no loader, so the steps below act
                     // on whatever table the grid is already bound to.
                     if (filename.ToLower().EndsWith(".xls"))
                     {
                         GetDataFromExcelWithAppointSheetName(filename);
                     }
                     else if (filename.ToLower().EndsWith(".csv"))
                     {
                         // The CSV loader takes the folder and the bare file name apart, e.g.
                         // C:\data\a.csv is passed as "C:\data" and "a.csv".
                         GetDataSetFromCSV(Directory.GetParent(filename).ToString(), Path.GetFileName(filename));
                     }
                    ((DataTable)dataGridView1.DataSource).Columns.Add("未选定");
                    // Mono's DataGridView makes no column for a column added to its bound table: bind again.
                    object 数据源 = dataGridView1.DataSource; dataGridView1.DataSource = null; dataGridView1.DataSource = 数据源;
                    // Filled from the rebound grid's headers, so the appended "未选定" column is the
                    // last entry.
                    targetexcelnamecomboBox1.Items.Clear();
                   for( int i = 0; i < dataGridView1.Columns.Count; i++)
                    {
                        targetexcelnamecomboBox1.Items.Add(dataGridView1.Columns[i].HeaderCell.Value.ToString());
                    }
                    // The shared initialisation clears and refills every other picker as 打开XLS does.
                    initializeSettingFromDataGridView(dataGridView1);
                 
                     // Set only after a file was chosen and loaded; a cancelled dialog leaves the
                     // flag unchanged.
                     isXlsFileOpen = true;
                 }
       
        }

        /// <summary>
        /// Batch mode works from the folder of the last opened template and writes one KML named
        /// after that folder.
        /// </summary>
        private void 以此模板批量生成ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without an opened template there is no folder to search, so only a prompt is shown.
            if (!string.IsNullOrEmpty(filename) && filename.Trim() != "")
            {
                // Cleared first because whatever it holds after searthxlstokml is written verbatim
                // as the document body; text left from an earlier run would otherwise be included.
                tempkmlline = "";
                searthxlstokml(System.IO.Path.GetDirectoryName(filename));
                // The last folder segment names the output, e.g. template C:\gis\roads\t.xls gives
                // "roads" and writes <StartupPath>\roads.kml.
                string[] filepath2 = System.IO.Path.GetDirectoryName(filename).Split(Path.DirectorySeparatorChar);
                      string filenamelines = filepath2[filepath2.Length - 1];
                string kmlfilepath = Application.StartupPath + Path.DirectorySeparatorChar + filenamelines + ".kml";
                // kmlstartconname opens the document up to the name element; this call supplies
                // the name text and the closing tags around the collected placemarks.
                File.WriteAllText(kmlfilepath, kmlstartconname + filenamelines + "</name>" + tempkmlline + "</Document></kml>",Encoding.UTF8);
                if (MessageBox.Show("已经生成,是否打开所在文件夹", ",ok", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Explorer opens the template's folder; the KML itself was written to the
                    // application folder.
                    System.Diagnostics.Process.Start("Explorer.exe", System.IO.Path.GetDirectoryName(filename));
                }
            }
            else
            {
                MessageBox.Show("请确定是否打开模板表并且设置好参数");
            }
        }

        private void 软件注册ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form2 f = new Form2();
            f.Show();
        }

        private void 生成目录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The first entry of GetLogicalDrives is used, e.g. "C:\" gives "C:\gisCovnertFile";
            // the result is kept in the convertPath field.
            string[] drivers = Directory.GetLogicalDrives();  //获取系统所有驱动器         
             convertPath = drivers[0] + "gisCovnertFile";
            if (Directory.Exists(convertPath))
            {
               System.Diagnostics.Process.Start("explorer.exe", convertPath);
            }
            else
            {
                // Created on first use so Explorer always has an existing folder to open.
                Directory.CreateDirectory(convertPath);
               System.Diagnostics.Process.Start("explorer.exe", convertPath);
            }

        }

        private void 缓存目录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] drivers = Directory.GetLogicalDrives();  //获取系统所有驱动器         
            // The cache folder sits on the same first drive as the output folder.
            gisTemp = drivers[0] + "gisTempFile";
            if (Directory.Exists(gisTemp))
            {
                System.Diagnostics.Process.Start("explorer.exe", gisTemp);
            }
            else
            {
                Directory.CreateDirectory(gisTemp);
                System.Diagnostics.Process.Start("explorer.exe", gisTemp);
            }
        }

      
        private void checkBox_defaultLnglatStyle_CheckedChanged(object sender, EventArgs e)
        {
                  
        }

        private void 查看生成的AotoCad文件目录ToolStripMenuItem_Click(object sender, EventArgs e)
         {
            System.Diagnostics.Process.Start("explorer.exe", convertPathCad);
            
        }

        private void 查看生成的Shp文件目录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", convertPathShp);
        }

        private void checkBox9_CheckedChanged(object sender, EventArgs e)
        {
            // While isreg is false the check is undone at once and the user is offered the 关于 form
            // instead.
            if (isreg == false)
		    {
			    checkBox9.Checked = false;
			    
			    if (MessageBox.Show("未注册版本,限制使用,是否立即注册？", "是否注册", MessageBoxButtons.YesNo) == DialogResult.Yes)
			    {
				    关于 f = new 关于();
				    f.Show();
			    }
		    }
        }

        private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
         
    
        }

        private void 一键生成点线ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Created before the dialog and passed to every fragment builder, so files they add
            // travel in the same archive as the KML.
            ZipFile zip = new ZipFile();
            StringBuilder kmlstringall = new StringBuilder();
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string pathtemp = saveFileDialog1.FileName;
                // The comparison is case-sensitive: "a.KML" becomes "a.KML.kml", while "a" becomes
                // "a.kml".
                if (Path.GetExtension(pathtemp) != ".kml")
                {
                    pathtemp += ".kml";
                }
                string finalfilepath;
                // The KML is written under the PinYinConverter form of the file name in the chosen
                // folder, while the .kmz keeps the name as typed.
                string changefilename = MyPinYin.PinYinConverter.Get(Path.GetFileName(pathtemp));
                finalfilepath = Path.GetDirectoryName(pathtemp) + Path.DirectorySeparatorChar + changefilename;
                kmlstringall.Append(kmlstartconname);
                // The name element holds the full path from the dialog, not just the file name.
                kmlstringall.Append(saveFileDialog1.FileName);
                kmlstringall.Append("</name>");
                // Fragments are appended in order, points first and lines second, between the name
                // and the closing tags.
                kmlstringall.Append(this.createPointKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append(createLineKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append("</Document></kml>");
                File.WriteAllText(finalfilepath, kmlstringall.ToString(),Encoding.UTF8);
                // An empty directory name puts the KML at the root of the archive.
                zip.AddFile(finalfilepath, "");              
                // The .kmz sits beside the KML, taking the typed name with its extension changed.
                zip.Save(Path.ChangeExtension(pathtemp, ".kmz"));
            }


        }

        /// <summary>
        /// Same steps as the point-and-line export, but lines come from the segment builder.
        /// </summary>
        private void 一键生成点线段ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZipFile zip = new ZipFile();
            StringBuilder kmlstringall = new StringBuilder();
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string pathtemp = saveFileDialog1.FileName;
                if (Path.GetExtension(pathtemp) != ".kml")
                {
                    pathtemp += ".kml";
                }
                string finalfilepath;
                string changefilename = MyPinYin.PinYinConverter.Get(Path.GetFileName(pathtemp));
                finalfilepath = Path.GetDirectoryName(pathtemp) + Path.DirectorySeparatorChar + changefilename;
                kmlstringall.Append(kmlstartconname);
                kmlstringall.Append(saveFileDialog1.FileName);
                kmlstringall.Append("</name>");
                kmlstringall.Append(this.createPointKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append(createLineSegmentKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append("</Document></kml>");
                File.WriteAllText(finalfilepath, kmlstringall.ToString(), Encoding.UTF8);
                zip.AddFile(finalfilepath, "");
                zip.Save(Path.ChangeExtension(pathtemp, ".kmz"));
            }
        }

        /// <summary>
        /// Runs the point-and-segment export for a given path without showing a dialog.
        /// </summary>
        public void createpointLinesegmentKmz(string savepath)
        {
            ZipFile zip = new ZipFile();
            StringBuilder kmlstringall = new StringBuilder();

                string pathtemp = savepath;
                if (Path.GetExtension(pathtemp) != ".kml")
                {
                    pathtemp += ".kml";
                }
                string finalfilepath;
                string changefilename = MyPinYin.PinYinConverter.Get(Path.GetFileName(pathtemp));
                finalfilepath = Path.GetDirectoryName(pathtemp) + Path.DirectorySeparatorChar + changefilename;
                kmlstringall.Append(kmlstartconname);
                // The name text comes from saveFileDialog1.FileName, not from savepath.
                kmlstringall.Append(saveFileDialog1.FileName);
                kmlstringall.Append("</name>");
                kmlstringall.Append(this.createPointKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append(createLineSegmentKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append("</Document></kml>");
                File.WriteAllText(finalfilepath, kmlstringall.ToString(), Encoding.UTF8);
                zip.AddFile(finalfilepath, "");
                zip.Save(Path.ChangeExtension(pathtemp, ".kmz"));
            
        }

        /// <summary>
        /// Items come from the grid columns in order, so the selected index is also the column
        /// index.
        /// </summary>
        private void LongitudeColumncomboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LongitudeColumn = LongitudeColumncomboBox1.SelectedIndex;
        }

        /// <summary>
        /// Each projection button counts its own clicks and clears the other's count, so a
        /// conversion runs only on the first click after switching. E.g. clicking 2 converts with
        /// mode 1, clicking 2 again only warns, then clicking 3 converts with mode 2.
        /// </summary>
        private void radioButton2_Click(object sender, EventArgs e)
        {
            rB3clicktime = 0;
            if (radioButton2.Checked == true)
            {
                rB2clicktime++;
              
                // Both coordinate pickers must name a real column; otherwise the button is
                // unchecked and its count reset so the next click can convert.
                if (LatitudeColumncomboBox1.Text != "未选定"&&LongitudeColumncomboBox1.Text != "未选定")
                {
                    if (rB2clicktime < 2)
                    {
                        // dataGridView1 is rewritten by dgvToDgvChangeProj using mode 1 and the
                        // stored latitude and longitude column indexes.
                        dgvChangeProj.dgvToDgvChangeProj(dataGridView1, 1, LatitudeColumn, LongitudeColumn);
                    }
                    else
                    { MessageBox.Show("已经选择请不要反复选中"); }                
                }
                else
                {
                    radioButton2.Checked = false;
                    rB2clicktime = 0;
                    MessageBox.Show("请设置经度所在列和纬度所在列");
                }
                
            }
        }

        /// <summary>
        /// Mirror of radioButton2_Click with mode 2; clicking here resets radioButton2's count.
        /// </summary>
        private void radioButton3_Click(object sender, EventArgs e)
        {
            rB2clicktime = 0;
            if (radioButton3.Checked == true)
            {
                rB3clicktime++;
                if (LatitudeColumncomboBox1.Text != "未选定" && LongitudeColumncomboBox1.Text != "未选定")
                {
                    if (rB3clicktime < 2)
                    {
                        // Mode 2 is passed here, against mode 1 from radioButton2.
                        dgvChangeProj.dgvToDgvChangeProj(dataGridView1, 2, LatitudeColumn, LongitudeColumn);
                    }
                    else
                    { MessageBox.Show("已经选中，请不要反复选中"); }
                }
                else
                {
                    radioButton3.Checked = false;
                    rB3clicktime = 0;
                    MessageBox.Show("请设置经度所在列和纬度所在列");
                }



            }
        }

        private void button39_Click(object sender, EventArgs e)
        {
            // Checks every entry in checkedListBox2.
            for (int i = 0; i < checkedListBox2.Items.Count; i++)
            {
                checkedListBox2.SetItemChecked(i, true);
            }
        }

        private void button38_Click_1(object sender, EventArgs e)
        {
            // Inverts each entry: checked ones are cleared and unchecked ones checked.
            for (int i = 0; i < checkedListBox2.Items.Count; i++)
            {
                if (checkedListBox2.GetItemChecked( i) == true)
                { checkedListBox2.SetItemChecked( i, false); }
                else
                {

                    checkedListBox2.SetItemChecked(i, true);
                }
            
            }
        }

        /// <summary>
        /// Adds a third fragment, the models, after points and segments; all three builders share
        /// the zip.
        /// </summary>
        private void 一键生成点线段模型ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZipFile zip = new ZipFile();
            StringBuilder kmlstringall = new StringBuilder();
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string pathtemp = saveFileDialog1.FileName;
                if (Path.GetExtension(pathtemp) != ".kml")
                {
                    pathtemp += ".kml";
                }
                string finalfilepath;
                string changefilename = MyPinYin.PinYinConverter.Get(Path.GetFileName(pathtemp));
                finalfilepath = Path.GetDirectoryName(pathtemp) + Path.DirectorySeparatorChar + changefilename;
                kmlstringall.Append(kmlstartconname);
                kmlstringall.Append(saveFileDialog1.FileName);
                kmlstringall.Append("</name>");
                kmlstringall.Append(this.createPointKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append(createLineSegmentKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append(this.createModelWithoutXmlHeader2016616(zip));
                kmlstringall.Append("</Document></kml>");
                File.WriteAllText(finalfilepath, kmlstringall.ToString(), Encoding.UTF8);
                zip.AddFile(finalfilepath, "");
                zip.Save(Path.ChangeExtension(pathtemp, ".kmz"));
            }
        }

        /// <summary>
        /// Dialog-free form of the point, segment and model export for a given path; its name text
        /// comes from saveFileDialog1.FileName as well.
        /// </summary>
        public void createpointLinesegmentModelKmz(string savepath)
        {
            ZipFile zip = new ZipFile();
            StringBuilder kmlstringall = new StringBuilder();

            
                string pathtemp = savepath;
                if (Path.GetExtension(pathtemp) != ".kml")
                {
                    pathtemp += ".kml";
                }
                string finalfilepath;
                string changefilename = MyPinYin.PinYinConverter.Get(Path.GetFileName(pathtemp));
                finalfilepath = Path.GetDirectoryName(pathtemp) + Path.DirectorySeparatorChar + changefilename;
                kmlstringall.Append(kmlstartconname);
                // The document name is taken from the dialog's last file name, not from savepath.
                kmlstringall.Append(saveFileDialog1.FileName);
                kmlstringall.Append("</name>");
                kmlstringall.Append(this.createPointKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append(createLineSegmentKmlWithoutXmlHeader2016616(zip));
                kmlstringall.Append(this.createModelWithoutXmlHeader2016616(zip));
                kmlstringall.Append("</Document></kml>");
                File.WriteAllText(finalfilepath, kmlstringall.ToString(), Encoding.UTF8);
                zip.AddFile(finalfilepath, "");
                zip.Save(Path.ChangeExtension(pathtemp, ".kmz"));
            
        }

        private void 以此模板批量生成点线段模型ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void kmlexcel相互转换ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opened modeless, so the main form stays usable while it is shown.
            EXCEL和KML相互转换 f = new EXCEL和KML相互转换();
            f.Show();
        }

        private void gPS相片转谷歌ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            photo2kml.Form3 f = new photo2kml.Form3();
            f.Show();
        }

        private void world文档ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Explorer is asked to open the manual stored in the application folder.
            System.Diagnostics.Process.Start("explorer.exe", Application.StartupPath+Path.DirectorySeparatorChar+"EXCEL转KML专家使用说明书2016924.doc");
        }

        private void 测试ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
                分割符输入窗口 f = new 分割符输入窗口();
                f.Show();
            
        }

        private void 单表多线批量生成线ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Reuses the polygon button's handler, passing on the same sender and arguments.
        /// </summary>
        private void 生成多边形ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            button18_Click(sender, e);
        }



        /// <summary>
        /// 作用程序集中的附属组件自动释放，必须存在
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's components only on an explicit dispose, not during
            // finalisation, before the base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }



}
