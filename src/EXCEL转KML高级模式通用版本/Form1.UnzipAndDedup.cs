/*
 * Extracts a zip archive into a freshly emptied directory, skipping any entry whose resolved path
 * would land outside it, and reduces a list of strings to unique, trimmed, lower-case entries.
 * unzip deletes the target, builds an absolute base path ending in a separator, and passes each
 * entry to IsEntryInsideDir before extracting it.
 */
using System;
using NPOI.HSSF.UserModel;
using System.Runtime.InteropServices; //用于COM组件操作
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Data.SQLite;
using System.Diagnostics;//Stopwatch  used for record the time 
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Ionic.Zip;
using System.Xml.Serialization;
using System.IO;

namespace EXCEL转KML高级模式通用版本
{
    public partial class Form1 : Form
    {
        //开始添加本程序的根本代码
        #region
        //解压文件夹
        public void unzip(string zipfilepath, string savedir) //第一个参数为zip文件的路径，saveDir为解压后的文件夹.
        {
            // An existing target directory is deleted with all its contents, so files from an
            // earlier extraction never remain.
            if (Directory.Exists(savedir))
            {
                DirectoryInfo di = new DirectoryInfo(savedir);
                di.Delete(true);
            }

            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(savedir) ? "." : savedir);
            // The trailing separator stops a sibling such as "out2" from passing the prefix test
            // for the base "out".
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }

            using (ZipFile zip = ZipFile.Read(zipfilepath))
            {
                foreach (ZipEntry e in zip)
                {
                    if (!IsEntryInsideDir(baseDir, e.FileName))
                    {
                        continue;
                    }
                    e.Extract(savedir);
                }
            }
        }

        private static bool IsEntryInsideDir(string baseDir, string entryName)
        {
            if (string.IsNullOrEmpty(entryName))
            {
                return false;
            }
            // Entry names use '/', which is converted first; GetFullPath collapses "..", so
            // "../x.txt" resolves above baseDir and is rejected.
            string target = Path.GetFullPath(Path.Combine(baseDir, entryName.Replace('/', Path.DirectorySeparatorChar)));
            return target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>  
        /// 从字符串列表中去掉重复项  
        /// </summary>  
        /// <param name="list">字符串列表</param>  
        /// <returns>返回去掉重复项后的字符串列表</returns>  
        public static ArrayList DedupStringList(ArrayList list)
        {
            if (list == null)
            {
                return new ArrayList(0);
            }

            ArrayList newList = new ArrayList();
            Dictionary<string, string> dedupDict = new Dictionary<string, string>();

            // Elements must be strings, and a null element throws at Trim. Example: " A ", "a" and
            // "" give ["a"].
            foreach (string tmp in list)
            {
                if (!string.IsNullOrEmpty(tmp.Trim()))
                {
                    string item = tmp.Trim().ToLower();
                    if (!dedupDict.ContainsKey(item))
                    {
                        dedupDict.Add(item, string.Empty);
                        newList.Add(item);
                    }
                }
            }
            newList.TrimToSize();
            return newList;
        }

        #endregion
        //结束添加本程序的根本代码
    }


}
