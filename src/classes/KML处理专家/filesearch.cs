/*
 * Walks a directory tree for KML and KMZ files, parses each with KML地标读取 and either lists the
 * records in a grid, or inserts them into three Access tables and optionally writes per-type split
 * copies of each file. 找文件 gathers and sorts the paths, 批量 drives the database work over one open
 * connection, and 界面 sends every grid and text box update through the control's thread. A file
 * whose processing throws is reported and skipped, and is left out of the returned count.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace KML处理专家
{
    /// <summary>
    /// 批量处理一个目录（含子目录）下的kml、kmz文件。各方法在后台线程中调用，
    /// 表格和文本框经由控件线程更新；返回成功处理的文件数。
    /// </summary>
    public class filesearch
    {
        /// <summary>
        /// 目录及子目录中kml、kmz文件的个数
        /// </summary>
        public int howmanykmlandkmz(string folder)
        {
            // Same recursive search and sort as the batch methods, counted instead of processed.
            return 找文件(folder, new string[] { ".kml", ".kmz" }).Count;
        }

        /// <summary>
        /// 每个文件的地标写入access数据库的批量导入点、批量导入线、批量导入面三个表；
        /// 表格每个文件一行：文件、地标数
        /// </summary>
        public int SearchFiletoaccess(string folder, string[] exts, DataGridView dgv, string mdbPath, TextBox tb)
        {
            return 批量(folder, exts, dgv, mdbPath, tb, null);
        }

        /// <summary>
        /// 与SearchFiletoaccess相同，另把每个文件按点、线、面分割为三个kml文件保存到savePath：
        /// 文件名_点.kml、文件名_线.kml、文件名_面.kml（没有该类地标的不生成）
        /// </summary>
        public int SearchKMLFileandcut(string folder, string[] exts, DataGridView dgv, string mdbPath, TextBox tb, string savePath)
        {
            return 批量(folder, exts, dgv, mdbPath, tb, savePath);
        }

        /// <summary>
        /// 把各文件的地标列到表格：名称、坐标串
        /// </summary>
        public int SearchFiletodatagridview(string folder, string[] exts, DataGridView dgv)
        {
            int n = 0;
            foreach (string f in 找文件(folder, exts))
            {
                try
                {
                    List<KML地标读取.地标> list = KML地标读取.读地标(KML地标读取.打开(f));
                    // The records are read off the UI thread; only adding the rows runs through
                    // 界面.
                    界面(dgv, delegate
                    {
                        foreach (KML地标读取.地标 d in list)
                        {
                            dgv.Rows.Add(d.名称, d.坐标);
                        }
                    });
                    n++;
                }
                catch (Exception ex)
                {
                    // On failure the file path goes in the name column and the message in the
                    // coordinate column.
                    界面(dgv, delegate { dgv.Rows.Add(f, "出错：" + ex.Message); });
                }
            }
            return n;
        }

        private int 批量(string folder, string[] exts, DataGridView dgv, string mdbPath, TextBox tb, string savePath)
        {
            int n = 0;
            // One connection, opened once, serves table creation and every insert for all files,
            // and is disposed at the end of the using block.
            using (OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mdbPath))
            {
                conn.Open();
                // Tables are created on every call; 建表 swallows the error when one exists, so rows
                // from earlier runs stay and new rows are appended.
                建表(conn, "CREATE TABLE [批量导入点] ([文件名] LONGTEXT, [名称] LONGTEXT, [描述] LONGTEXT, [经度] LONGTEXT, [纬度] LONGTEXT, [高程] LONGTEXT)");
                建表(conn, "CREATE TABLE [批量导入线] ([文件名] LONGTEXT, [名称] LONGTEXT, [描述] LONGTEXT, [坐标] LONGTEXT)");
                建表(conn, "CREATE TABLE [批量导入面] ([文件名] LONGTEXT, [名称] LONGTEXT, [描述] LONGTEXT, [坐标] LONGTEXT)");
                foreach (string f in 找文件(folder, exts))
                {
                    try
                    {
                        XmlDocument doc = KML地标读取.打开(f);
                        List<KML地标读取.地标> list = KML地标读取.读地标(doc);
                        foreach (KML地标读取.地标 d in list)
                        {
                            写地标(conn, f, d);
                        }
                        // Splitting reuses the document parsed above, so each file is read once
                        // for both the inserts and the split files.
                        if (savePath != null)
                        {
                            分割(doc, f, savePath);
                        }
                        // The per-file count is the number of geometry records, not of placemarks.
                        界面(dgv, delegate { dgv.Rows.Add(f, list.Count); });
                        界面(tb, delegate { tb.AppendText(Environment.NewLine + f + "：" + list.Count + "个地标"); });
                        n++;
                    }
                    catch (Exception ex)
                    {
                        // A failing file is only logged: n is not raised and the loop moves on.
                        // Rows it inserted before the failure remain in the tables.
                        界面(tb, delegate { tb.AppendText(Environment.NewLine + f + " 出错：" + ex.Message); });
                    }
                }
            }
            界面(tb, delegate { tb.AppendText(Environment.NewLine + "完成" + n + "个文件"); });
            return n;
        }

        /// <summary>
        /// 表已存在时CREATE TABLE出错，忽略
        /// </summary>
        private static void 建表(OleDbConnection conn, string sql)
        {
            try
            {
                new OleDbCommand(sql, conn).ExecuteNonQuery();
            }
            catch (Exception)
            {
            }
        }

        private static void 写地标(OleDbConnection conn, string file, KML地标读取.地标 d)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;
            List<string> values = new List<string>();
            values.Add(file);
            values.Add(d.名称);
            values.Add(d.描述);
            // Points split "lon,lat,alt" into three columns, e.g. "116.39,39.9" stores 116.39,
            // 39.9 and "0"; lines and polygons store the whole string.
            if (d.类型 == "点")
            {
                string[] a = d.坐标.Split(',');
                values.Add(a[0]);
                values.Add(a.Length > 1 ? a[1] : "");
                values.Add(a.Length > 2 ? a[2] : "0");
                cmd.CommandText = "INSERT INTO [批量导入点] ([文件名], [名称], [描述], [经度], [纬度], [高程]) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)";
            }
            else
            {
                values.Add(d.坐标);
                // The table name comes from 类型, so 线 goes to 批量导入线 and 面 to 批量导入面; for polygons
                // only the outer ring is stored.
                cmd.CommandText = "INSERT INTO [批量导入" + d.类型 + "] ([文件名], [名称], [描述], [坐标]) VALUES (@p0, @p1, @p2, @p3)";
            }
            for (int i = 0; i < values.Count; i++)
            {
                // OleDb binds parameters by position, not by name, so values must be added in the
                // same order as the placeholders in CommandText.
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 复制文档，只留下一类地标（按地标的第一个几何），其余结构和样式不变
        /// </summary>
        private static void 分割(XmlDocument doc, string file, string savePath)
        {
            foreach (string 类型 in new string[] { "点", "线", "面" })
            {
                // Each type works on a fresh clone, so placemarks removed for one type are still
                // there for the next.
                XmlDocument part = (XmlDocument)doc.Clone();
                int kept = 0;
                foreach (XmlElement pm in part.SelectNodes("//*[local-name()='Placemark']"))
                {
                    // A placemark with no geometry matches no type and is dropped from all three
                    // copies.
                    if (KML地标读取.地标类型(pm) == 类型)
                    {
                        kept++;
                    }
                    else
                    {
                        pm.ParentNode.RemoveChild(pm);
                    }
                }
                if (kept > 0)
                {
                    // The output name uses only the file name, so same-named files in different
                    // subfolders write to one path and the later one in sorted order replaces the
                    // earlier.
                    part.Save(Path.Combine(savePath, Path.GetFileNameWithoutExtension(file) + "_" + 类型 + ".kml"));
                }
            }
        }

        private static List<string> 找文件(string folder, string[] exts)
        {
            List<string> files = new List<string>();
            // Searches every subdirectory; the ordinal sort gives a stable processing order.
            foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                // Extensions are lowercased before lookup, so exts entries must be lowercase with
                // the dot, like ".kml".
                if (Array.IndexOf(exts, Path.GetExtension(f).ToLower()) >= 0)
                {
                    files.Add(f);
                }
            }
            files.Sort(StringComparer.Ordinal);
            return files;
        }

        private static void 界面(Control c, MethodInvoker m)
        {
            // Invoke blocks until the UI thread has run the delegate, so the captured file, list
            // and exception are still current; on the UI thread the delegate just runs directly.
            if (c.InvokeRequired)
            {
                c.Invoke(m);
            }
            else
            {
                m();
            }
        }
    }
}
