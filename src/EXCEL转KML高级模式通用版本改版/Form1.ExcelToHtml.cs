/*
 * Three independent helpers on the form: one maps a numeric string to a colour through a ladder of
 * threshold controls and colour buttons, two use Excel automation to turn a workbook into HTML,
 * and one takes the file name from a URL. ExcelToHtml has Excel save the workbook as an .html file
 * beside the source and returns that path, while Excel2Html reads every used cell's displayed text
 * and builds an HTML table string in memory. Each Excel method starts its own Excel instance and
 * releases the COM objects it obtained before returning.
 */
using System;

using System.IO;
using System.Text;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Diagnostics;

namespace EXCEL转KML高级模式通用版本改版
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The checks form a descending ladder: numericUpDown12, 11, 10, 9, 13, 14, 15, with each
        /// band the half-open range [lower, upper) picking the next button from button20 to
        /// button26, and anything below numericUpDown15 getting button27; e.g. with thresholds 100
        /// and 80 for 12 and 11, "90" fails the first test and matches the second, giving
        /// button21's colour.
        /// </summary>
        public string getColorFromLevelNumber红玫红蓝白(string s)
        {
            // decimal.Parse throws on text that is not a number, so callers must pass numeric
            // strings.
            decimal value = decimal.Parse(s);
            if(value>=numericUpDown12.Value){
                return ToHexColor(this.button20.BackColor,70);
            }
            if (value < numericUpDown12.Value && value >= numericUpDown11.Value)
            {
                return ToHexColor(this.button21.BackColor, 70);
            }
            if (value < numericUpDown11.Value && value >= numericUpDown10.Value)
            {
                return ToHexColor(this.button22.BackColor, 70);
            }
            if (value < numericUpDown10.Value && value >= numericUpDown9.Value)
            {
                return ToHexColor(this.button23.BackColor, 70);
            }
            if (value < numericUpDown9.Value && value >= numericUpDown13.Value)
            {
                return ToHexColor(this.button24.BackColor, 70);
            }
            if (value < numericUpDown13.Value && value >= numericUpDown14.Value)
            {
                return ToHexColor(this.button25.BackColor, 70);
            }
            if (value < numericUpDown14.Value && value >= numericUpDown15.Value)
            {
                return ToHexColor(this.button26.BackColor, 70);
            }
            return ToHexColor(this.button27.BackColor, 70);
        }

        #region excel转html
        /// <summary>
        /// Excel文件转Html文件
        /// </summary>
        /// <param name="excelFileName">Excel文件路径</param>
        public string ExcelToHtml(string excelFileName)
        {
            // An empty path yields null instead of a path, and no Excel instance is started.
            if (excelFileName != "")
            {
                // Snapshot of the EXCEL processes already running, taken before this method starts
                // its own, so the cleanup loop below can tell them apart.
                Process[] excelBefore = Process.GetProcessesByName("EXCEL");
                Excel.Application exApp = new Excel.ApplicationClass();
                Excel.Workbook exWb = null;  //工作簿
                Excel.Worksheet exWs = null;  //工作表

                exWb = exApp.Application.Workbooks.Open(excelFileName,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                // Only the first sheet is referenced, and only so it can be released later; SaveAs
                // works on the whole workbook.
                exWs = (Excel.Worksheet)exWb.Worksheets[1];
                String exfullname = excelFileName.ToString();
                // Drops the extension and appends "html", so "data.xls" or "data.xlsx" becomes
                // "data.html".
                string strpreName = Path.ChangeExtension(exfullname, null) + ".";
                strpreName = strpreName + "html";
                object htmlFile = strpreName;
                object format = Excel.XlFileFormat.xlHtml;

                //关闭前保存
                exApp.DisplayAlerts = false;
                // Saving in xlHtml format writes the html file next to the source, at the path
                // built above.
                exWb.SaveAs(htmlFile, format, Missing.Value, Missing.Value,
                    Missing.Value, Missing.Value, Excel.XlSaveAsAccessMode.xlNoChange,
                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                // Passing false closes the workbook without writing changes back to the original
                // Excel file.
                object saveChanges = false;
                exWb.Close(saveChanges, Missing.Value, Missing.Value);
                exApp.Quit();

                //释放资源
                System.Runtime.InteropServices.Marshal.ReleaseComObject(exWs); //释放excel进程
                exWs = null;
                GC.Collect();

                System.Runtime.InteropServices.Marshal.ReleaseComObject(exWb);
                exWb = null;
                GC.Collect();

                System.Runtime.InteropServices.Marshal.ReleaseComObject(exApp.Application.Workbooks);
                GC.Collect();

                System.Runtime.InteropServices.Marshal.ReleaseComObject(exApp);
                exApp = null;
                GC.Collect();

                //从任务列表中获取所有Excel进程
                Process[] myProcesses;
                DateTime startTime;
                myProcesses =
                     Process.GetProcessesByName("EXCEL");

                foreach (Process myProcess
                   in myProcesses)
                {
                    // Only an EXCEL process that this method started (one not running before it
                    // opened Excel) is killed, if it is still running.
                    startTime = System.DateTime.Now;
                    if (!Array.Exists(excelBefore, p => p.Id == myProcess.Id))
                    {
                        if (!myProcess.HasExited)
                        {
                            myProcess.Kill();
                        }
                    }


                }
                // The returned value is the html path, not the html content.
                return htmlFile.ToString();
            }
            return null;
        }


        /// <summary>
        /// Excel文件转换为Html文件
        /// </summary>
        /// <param name="fileName">特定Excel文件</param>
        /// <returns>已经转换为Html文本</returns>
        public string Excel2Html(string fileName)
        {
            // Unlike ExcelToHtml, this builds the HTML as a string and writes no file.
            StringBuilder strHtml = new StringBuilder();
            if (!File.Exists(fileName))
            {
                // A missing file gives a readable message string instead of an exception, so
                // callers cannot tell it from real HTML by type alone.
                return "没有找到" + fileName + "文件!";
            }
            strHtml.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">");
            strHtml.AppendLine("<html>");
            strHtml.AppendLine("<head>");
            strHtml.AppendLine("<title>" + fileName + "</title>");
            // The page declares gb2312, so whoever writes this string to disk has to use a
            // matching encoding.
            strHtml.AppendLine("<meta http-equiv=\"content-type\" content=\"text/html; charset=gb2312\" />");
            strHtml.AppendLine("<meta name=\"generator\" content=\"Generator of sample.example\">");
            strHtml.AppendLine("</head>");
            strHtml.AppendLine("<body>");

            Excel.Application excel = null;

            object missing = System.Reflection.Missing.Value;
            Excel.Workbooks workbooks = null;
            Excel.Workbook workbook = null;
            Excel.Worksheet worksheet = null;
            Excel.Range range = null;

            try
            {
                excel = new Excel.ApplicationClass();
                // Alerts are suppressed so that opening and closing the workbook cannot block on a
                // dialog.
                excel.UserControl = true;
                excel.DisplayAlerts = false;
                excel.Application.Workbooks.Open(fileName, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                workbooks = excel.Workbooks;
                workbook = workbooks[1];
                // Excel collections are 1-based, hence i + 1 when indexing sheets.
                for (int i = 0; i < workbook.Worksheets.Count; i++)
                {
                    worksheet = (Excel.Worksheet)workbook.Worksheets[i + 1];
                    if (worksheet == null)
                    {
                        break;
                    }
                    int CountOfRow = worksheet.UsedRange.Rows.Count;
                    int CountOfCol = worksheet.UsedRange.Columns.Count;
                    // A sheet with fewer than two used rows or columns ends the whole loop, so
                    // sheets after it are not output either.
                    if (CountOfRow < 2 || CountOfCol < 2)
                    {
                        break;
                    }
                    strHtml.AppendLine("<table width=\"100%\" cellpadding=0 cellspacing=0 border=1 bordercolor=\"#888888\" style=\"border-collapse:collapse;padding:4px;\">");
                    for (int rowIndex = 0; rowIndex < CountOfRow; rowIndex++)
                    {
                        strHtml.AppendLine("<tr>");
                        for (int colIndex = 0; colIndex < CountOfCol; colIndex++)
                        {
                            // A one-cell range is read per cell, which makes one COM call per
                            // cell; Text is the cell's displayed, formatted value, not its raw
                            // value.
                            range = worksheet.get_Range(worksheet.Cells[rowIndex + 1, colIndex + 1], worksheet.Cells[rowIndex + 1, colIndex + 1]);
                            if (range != null)
                            {
                                strHtml.AppendLine("<td>" + range.Text + "</td>");
                            }
                            else
                            {
                                strHtml.AppendLine("<td></td>");
                            }
                        }
                        strHtml.AppendLine("</tr>");
                    }
                    strHtml.AppendLine("</table>");
                    strHtml.AppendLine("<br>");
                }
            }
            finally
            {
                // The nesting mirrors acquisition order, so cleanup only touches objects that were
                // actually obtained before any exception; only the last range and worksheet
                // assigned are still referenced here.
                if (excel != null)
                {
                    if (workbooks != null)
                    {
                        if (workbook != null)
                        {
                            if (worksheet != null)
                            {
                                if (range != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
                                    range = null;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(worksheet);
                                worksheet = null;
                            }
                            // Closing with false discards any changes so the source workbook is
                            // left untouched.
                            workbook.Close(false, missing, missing);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                            workbook = null;
                        }
                        workbooks.Close();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(workbooks);
                        workbooks = null;
                    }
                    excel.Application.Workbooks.Close();
                    excel.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(excel);
                    excel = null;

                    GC.Collect();
                }
            }

            // These closing tags are added only on success; if the Excel work throws, the
            // exception leaves the method after cleanup and no string is returned.
            strHtml.AppendLine("</body>");
            strHtml.AppendLine("</html>");
            return strHtml.ToString();
        }

        /// <summary>
        /// 从URL中取出文件名
        /// </summary>
        /// <param name="url">URL地址</param>
        /// <returns>文件名</returns>
        public static string GetUrlFileName(string url)
        {
            // Null or empty input gives an empty string instead of throwing.
            if (url == null || url == "")
            {
                return "";
            }
            string[] strs = url.Split('/');
            return strs[strs.Length - 1].Split('?')[0];
        }
        #endregion
    }

}
