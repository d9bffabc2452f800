/*
 * Reads the placemarks of one KML or KMZ file through KML地标读取, sorts the records into point, line
 * and polygon row lists, and hands each non-empty list to 写xls, which writes it with NPOI under
 * its header row. isDFM must be set before LoadDiskKM is called; when true, 度分秒 rewrites point
 * longitude and latitude before the rows are built. A message box then lists the files made, or
 * says none were.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace KML处理专家
{
    /// <summary>
    /// 新版kml转excel：一个KML/KMZ文件的点、线、面分别写成一个xls文件，
    /// 表头与“新版导出的excel逆向转成kml”识别的模板一致，放在KML文件旁与其同名的目录中，
    /// 所以选中该目录即可逆向转回kml。
    /// </summary>
    public class KMLtoEXCEL
    {
        /// <summary>
        /// 点的经纬度写成度分秒格式（如116°23′30.5″）
        /// </summary>
        public bool isDFM;

        public void LoadDiskKM(string path)
        {
            List<KML地标读取.地标> list = KML地标读取.读地标(KML地标读取.打开(path));
            string name = Path.GetFileNameWithoutExtension(path);
            string dir = Path.Combine(Path.GetDirectoryName(path), name);
            // CreateDirectory does nothing when the directory already exists, so a second run
            // writes into it again.
            Directory.CreateDirectory(dir);

            List<string[]> points = new List<string[]>();
            List<string[]> lines = new List<string[]>();
            List<string[]> polygons = new List<string[]>();
            foreach (KML地标读取.地标 d in list)
            {
                // Anything that is neither 点 nor 线 goes to the polygon list; 读地标 produces only
                // these three types.
                if (d.类型 == "点")
                {
                    // A point's coordinate string is "lon,lat[,alt]": "116.39,39.9" gives lon
                    // 116.39, lat 39.9 and height "0"; a missing latitude becomes an empty cell.
                    string[] a = d.坐标.Split(',');
                    string lon = a[0];
                    string lat = a.Length > 1 ? a[1] : "";
                    if (isDFM)
                    {
                        lon = 度分秒(lon);
                        lat = 度分秒(lat);
                    }
                    // Column order here must match the point header array passed to 写xls below.
                    points.Add(new string[] { d.名称, d.描述, lon, lat, a.Length > 2 ? a[2] : "0", d.图标颜色, d.图标大小, d.图标路径, d.标签颜色, d.标签大小 });
                }
                else if (d.类型 == "线")
                {
                    // Line rows keep the whole coordinate string in one cell, in the order of the
                    // line header.
                    lines.Add(new string[] { d.名称, d.坐标, d.描述, d.线颜色, d.线宽, d.海拔模式 });
                }
                else
                {
                    polygons.Add(new string[] { d.名称, d.描述, d.坐标, d.内环坐标, d.线颜色, d.线宽, d.填充颜色, d.海拔模式 });
                }
            }

            List<string> files = new List<string>();
            // A workbook is written only for a type with at least one record, so a file holding
            // only points yields a single _点.xls.
            if (points.Count > 0)
            {
                files.Add(写xls(Path.Combine(dir, name + "_点.xls"), new string[] { "地标名", "描述文本", "经度", "纬度", "高程", "图标颜色", "图标大小", "图标路径", "标签颜色", "标签大小" }, points));
            }
            if (lines.Count > 0)
            {
                files.Add(写xls(Path.Combine(dir, name + "_线.xls"), new string[] { "线路名", "线路坐标串", "描述文本", "线路颜色", "线路大小", "AltitudfeMode" }, lines));
            }
            if (polygons.Count > 0)
            {
                files.Add(写xls(Path.Combine(dir, name + "_面.xls"), new string[] { "多边形名称", "多边形描述", "外环坐标", "内环坐标", "外边框颜色", "外边线大小", "填充颜色", "海拔模式" }, polygons));
            }
            if (files.Count == 0)
            {
                MessageBox.Show("文件中没有点、线、面地标");
            }
            else
            {
                MessageBox.Show("已经生成文件：" + Environment.NewLine + string.Join(Environment.NewLine, files.ToArray()));
            }
        }

        private static string 写xls(string path, string[] head, List<string[]> rows)
        {
            // Every cell is written as text, coordinates and sizes included; the header is row
            // index 0 and record i goes to row i+1.
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            IRow r = sheet.CreateRow(0);
            for (int j = 0; j < head.Length; j++)
            {
                r.CreateCell(j).SetCellValue(head[j]);
            }
            for (int i = 0; i < rows.Count; i++)
            {
                r = sheet.CreateRow(i + 1);
                for (int j = 0; j < rows[i].Length; j++)
                {
                    r.CreateCell(j).SetCellValue(rows[i][j]);
                }
            }
            // FileMode.Create replaces an existing file of the same name; the stream is closed
            // before the path is returned for the message.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                book.Write(fs);
            }
            return path;
        }

        /// <summary>
        /// 小数度转度分秒，秒保留两位小数
        /// </summary>
        private static string 度分秒(string v)
        {
            // Works in whole hundredths of a second, so rounding cannot produce 60 seconds:
            // 116.391806 × 360000 rounds to 41901050, giving 116°, 141050 / 6000 = 23′ and 3050 /
            // 100 = 30.5″. The sign is set aside and only the magnitude split, so -116.391806
            // gives -116°23′30.5″. v must be an invariant-culture number or double.Parse throws.
            double d = double.Parse(v, CultureInfo.InvariantCulture);
            string sign = d < 0 ? "-" : "";
            long 百分秒 = (long)Math.Round(Math.Abs(d) * 360000);
            long deg = 百分秒 / 360000;
            long min = 百分秒 % 360000 / 6000;
            double sec = 百分秒 % 6000 / 100.0;
            return sign + deg + "°" + min + "′" + sec.ToString("0.##", CultureInfo.InvariantCulture) + "″";
        }
    }
}
