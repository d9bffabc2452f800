using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using 读取EXCEL;

namespace WindowsApplication1
{
    /// <summary>
    /// KML 转换：按几何类型统计地标，导出 Excel、MIF、Access，点连线、连面，线和面拆成线段或点，
    /// 线的缓冲线，三维模型地标，高程请求地址。
    /// 输入是 KML 文本（完整文档，或主窗口拼出的 Placemark 片段），元素按本地名查找，与命名空间无关；
    /// MultiGeometry 中的每个几何各算一个。窗口把所选文件按文本读入，KMZ（zip，以 PK 开头）读成的文本里没有几何。
    /// </summary>
    public class KML转换类
    {
        /// <summary>
        /// 导出 Excel 时经纬度写成度分秒（如 116°23′30.12″），否则写成十进制度数。
        /// </summary>
        public bool isDFMOK;

        /// <summary>
        /// 模型文档头，停在 Document 的 name 元素内，调用方接着写文档名和 "&lt;/name&gt;"。
        /// </summary>
        public string modekmlhead = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\"><Document><name>";

        /// <summary>
        /// 模型文档尾。
        /// </summary>
        public string modekmlend = "</Document></kml>";

        /// <summary>
        /// 缓冲线离原线的距离（米）。
        /// </summary>
        private const double 缓冲距离 = 100;

        private const string 连接串头 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";

        private readonly creatsimplepointarray cr = new creatsimplepointarray();

        #region 解析
        private class 坐标
        {
            public string 经度;
            public string 纬度;
            /// <summary>没有高度时为 null</summary>
            public string 高度;

            public double 经度值 { get { return double.Parse(经度, CultureInfo.InvariantCulture); } }
            public double 纬度值 { get { return double.Parse(纬度, CultureInfo.InvariantCulture); } }
            public double 高度值 { get { return 高度 == null ? 0 : double.Parse(高度, CultureInfo.InvariantCulture); } }

            public override string ToString()
            {
                return 高度 == null ? 经度 + "," + 纬度 : 经度 + "," + 纬度 + "," + 高度;
            }
        }

        /// <summary>
        /// 一个几何：所属地标的名称、描述，高度模式，坐标环（点和线只有一个；面的第一个是外边界，其余是内边界）。
        /// </summary>
        private class 要素
        {
            public string 名称;
            public string 描述;
            public string 高度模式;
            /// <summary>所属 Placemark 的编号（MultiGeometry 的几何共用一个，编号接着往下排）</summary>
            public 编号 序号;
            public List<List<坐标>> 环 = new List<List<坐标>>();
        }

        private class 编号
        {
            public int n;
        }

        private static List<要素> 读要素(string kml, string 类型)
        {
            List<要素> list = new List<要素>();
            if (string.IsNullOrEmpty(kml) || kml.StartsWith("PK"))
            {
                return list;
            }
            XmlDocument doc = new XmlDocument();
            string text = kml.TrimStart('\uFEFF').Trim();
            if (text.StartsWith("<?xml") || text.IndexOf("<kml") >= 0)
            {
                doc.LoadXml(text);
            }
            else
            {
                doc.LoadXml("<kml>" + text + "</kml>");
            }

            string 路径;
            if (类型 == "Point")
            {
                路径 = ".//*[local-name()='Point']";
            }
            else if (类型 == "LineString")
            {
                路径 = ".//*[local-name()='LineString']";
            }
            else
            {
                路径 = ".//*[local-name()='Polygon'] | .//*[local-name()='LinearRing'][not(parent::*[local-name()='outerBoundaryIs' or local-name()='innerBoundaryIs'])]";
            }

            foreach (XmlNode pm in doc.SelectNodes("//*[local-name()='Placemark']"))
            {
                string name = 子元素文本(pm, "name");
                string desc = 子元素文本(pm, "description");
                编号 序号 = new 编号();
                foreach (XmlNode g in pm.SelectNodes(路径))
                {
                    要素 f = new 要素();
                    f.名称 = name;
                    f.描述 = desc;
                    f.序号 = 序号;
                    string mode = 子元素文本(g, "altitudeMode");
                    f.高度模式 = mode == "" ? null : mode;
                    if (g.LocalName == "Polygon")
                    {
                        foreach (XmlNode c in g.SelectNodes("*[local-name()='outerBoundaryIs']/*[local-name()='LinearRing']/*[local-name()='coordinates']"))
                        {
                            f.环.Add(解析坐标(c.InnerText));
                        }
                        foreach (XmlNode c in g.SelectNodes("*[local-name()='innerBoundaryIs']/*[local-name()='LinearRing']/*[local-name()='coordinates']"))
                        {
                            f.环.Add(解析坐标(c.InnerText));
                        }
                    }
                    else
                    {
                        f.环.Add(解析坐标(子元素文本(g, "coordinates")));
                    }
                    list.Add(f);
                }
            }
            return list;
        }

        private static string 子元素文本(XmlNode node, string localName)
        {
            XmlNode c = node.SelectSingleNode("*[local-name()='" + localName + "']");
            return c == null ? "" : c.InnerText.Trim();
        }

        /// <summary>
        /// "经度,纬度[,高度]" 以任意空白分隔；逗号两边的空白先去掉。
        /// </summary>
        private static List<坐标> 解析坐标(string text)
        {
            List<坐标> list = new List<坐标>();
            text = Regex.Replace(text, @"\s*,\s*", ",");
            foreach (string token in text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] p = token.Split(',');
                if (p.Length < 2)
                {
                    continue;
                }
                坐标 c = new 坐标();
                c.经度 = p[0];
                c.纬度 = p[1];
                c.高度 = p.Length > 2 && p[2] != "" ? p[2] : null;
                list.Add(c);
            }
            return list;
        }

        /// <summary>
        /// 每个点要素的坐标（取各点的第一个坐标）。
        /// </summary>
        private static List<坐标> 点坐标(List<要素> points)
        {
            List<坐标> list = new List<坐标>();
            foreach (要素 f in points)
            {
                if (f.环[0].Count > 0)
                {
                    list.Add(f.环[0][0]);
                }
            }
            return list;
        }

        /// <summary>
        /// 去掉环末尾与首点相同的闭合点。
        /// </summary>
        private static List<坐标> 去闭合点(List<坐标> ring)
        {
            List<坐标> list = new List<坐标>(ring);
            if (list.Count > 1 && list[0].经度 == list[list.Count - 1].经度 && list[0].纬度 == list[list.Count - 1].纬度)
            {
                list.RemoveAt(list.Count - 1);
            }
            return list;
        }
        #endregion

        #region 生成 KML 文本
        private static string 转义(string s)
        {
            return s == null ? "" : SecurityElement.Escape(s);
        }

        private static string 坐标串(List<坐标> coords)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < coords.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(coords[i].ToString());
            }
            return sb.ToString();
        }

        private string 文档(string name, string styles, string body)
        {
            return modekmlhead + 转义(name) + "</name>" + styles + body + modekmlend;
        }

        private static string 线地标(string name, string styleId, string altitudeMode, string coords)
        {
            return "<Placemark><name>" + 转义(name) + "</name><styleUrl>#" + styleId + "</styleUrl><LineString><tessellate>1</tessellate><altitudeMode>"
                + (altitudeMode ?? "clampToGround") + "</altitudeMode><coordinates>" + coords + "</coordinates></LineString></Placemark>";
        }

        private static string 点地标(string name, string altitudeMode, 坐标 c)
        {
            return "<Placemark><name>" + 转义(name) + "</name><Point>"
                + (altitudeMode == null ? "" : "<altitudeMode>" + altitudeMode + "</altitudeMode>")
                + "<coordinates>" + c.ToString() + "</coordinates></Point></Placemark>";
        }

        /// <summary>
        /// 线样式 ABC：平时红色 2 像素，高亮黄色 4 像素。
        /// </summary>
        private string 线样式()
        {
            return cr.creatlinearraystyle("ABC", "ff0000ff", "2", "ff00ffff", "4");
        }

        /// <summary>
        /// 相邻两点连成一段，每段一个地标。
        /// </summary>
        private static string 拆成线段(string name, string styleId, string altitudeMode, List<坐标> coords, ref int 段号)
        {
            StringBuilder sb = new StringBuilder();
            for (int k = 0; k + 1 < coords.Count; k++)
            {
                段号++;
                sb.Append(线地标(name + "第" + 段号 + "段", styleId, altitudeMode, coords[k] + " " + coords[k + 1]));
            }
            return sb.ToString();
        }
        #endregion

        #region 统计
        /// <summary>点的个数（MultiGeometry 中每个点各算一个）。</summary>
        public int numberofpoint(string kml)
        {
            return 读要素(kml, "Point").Count;
        }

        /// <summary>线（LineString）的个数。</summary>
        public int numberofline(string kml)
        {
            return 读要素(kml, "LineString").Count;
        }

        /// <summary>面的个数：Polygon，加上不在 Polygon 里的 LinearRing。</summary>
        public int numberoflinearring(string kml)
        {
            return 读要素(kml, "Polygon").Count;
        }
        #endregion

        #region 导出 Excel
        /// <summary>
        /// 点表：名称、经度、纬度、高度、描述，每点一行；询问保存路径后写 .xls。
        /// </summary>
        public void kmlpointtoexcel(string kml)
        {
            List<object[]> rows = new List<object[]>();
            foreach (要素 f in 读要素(kml, "Point"))
            {
                foreach (坐标 c in f.环[0])
                {
                    rows.Add(new object[] { f.名称, 经纬度值(c.经度值), 经纬度值(c.纬度值), c.高度值, f.描述 });
                }
            }
            保存Excel("点", new string[] { "名称", "经度", "纬度", "高度", "描述" }, rows);
        }

        /// <summary>
        /// 线表：名称、序号、经度、纬度、高度、描述，每个线节点一行（描述只写在每条线的第一行）。
        /// </summary>
        public void kmllinetoexcel(string kml)
        {
            List<object[]> rows = new List<object[]>();
            foreach (要素 f in 读要素(kml, "LineString"))
            {
                List<坐标> line = f.环[0];
                for (int k = 0; k < line.Count; k++)
                {
                    rows.Add(new object[] { f.名称, (double)(k + 1), 经纬度值(line[k].经度值), 经纬度值(line[k].纬度值), line[k].高度值, k == 0 ? f.描述 : "" });
                }
            }
            保存Excel("线", new string[] { "名称", "序号", "经度", "纬度", "高度", "描述" }, rows);
        }

        /// <summary>
        /// 面表：名称、边界（外边界 / 内边界1…）、序号、经度、纬度、高度、描述，每个边界节点一行。
        /// </summary>
        public void kmllinearringtoexcel(string kml)
        {
            List<object[]> rows = new List<object[]>();
            foreach (要素 f in 读要素(kml, "Polygon"))
            {
                for (int r = 0; r < f.环.Count; r++)
                {
                    List<坐标> ring = f.环[r];
                    for (int k = 0; k < ring.Count; k++)
                    {
                        rows.Add(new object[] { f.名称, r == 0 ? "外边界" : "内边界" + r, (double)(k + 1), 经纬度值(ring[k].经度值), 经纬度值(ring[k].纬度值), ring[k].高度值, r == 0 && k == 0 ? f.描述 : "" });
                    }
                }
            }
            保存Excel("面", new string[] { "名称", "边界", "序号", "经度", "纬度", "高度", "描述" }, rows);
        }

        /// <summary>
        /// isDFMOK 时为度分秒文本，否则为数值。
        /// </summary>
        private object 经纬度值(double value)
        {
            if (!isDFMOK)
            {
                return value;
            }
            double v = Math.Abs(value);
            int d = (int)Math.Floor(v);
            double minutes = (v - d) * 60;
            int m = (int)Math.Floor(minutes);
            double s = Math.Round((minutes - m) * 60, 2);
            if (s >= 60)
            {
                s -= 60;
                m++;
            }
            if (m >= 60)
            {
                m -= 60;
                d++;
            }
            return (value < 0 ? "-" : "") + d + "°" + m + "′" + s.ToString("0.##", CultureInfo.InvariantCulture) + "″";
        }

        private static void 保存Excel(string sheetName, string[] header, List<object[]> rows)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Excel文件|*.xls";
            dialog.DefaultExt = "xls";
            dialog.FileName = sheetName;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string path = dialog.FileName;
            if (!path.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
            {
                path += ".xls";
            }

            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(sheetName);
            IRow first = sheet.CreateRow(0);
            for (int i = 0; i < header.Length; i++)
            {
                first.CreateCell(i).SetCellValue(header[i]);
            }
            for (int r = 0; r < rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int i = 0; i < rows[r].Length; i++)
                {
                    object v = rows[r][i];
                    if (v is double)
                    {
                        row.CreateCell(i).SetCellValue((double)v);
                    }
                    else
                    {
                        string s = (string)v;
                        // 一个单元格最多 32767 个字符（长的描述 HTML 会超过）。
                        row.CreateCell(i).SetCellValue(s.Length > 32767 ? s.Substring(0, 32767) : s);
                    }
                }
            }
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
            workbook.Close();
            MessageBox.Show("文件： " + path + " 保存成功", "信息提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region 点连线、连面
        /// <summary>
        /// 所有点按顺序连成一条线，返回完整 KML 文档。
        /// </summary>
        public string kmlpointtoline(string kml)
        {
            List<要素> points = 读要素(kml, "Point");
            if (points.Count == 0)
            {
                return 文档("点连成线", "", "");
            }
            string name = points[0].名称 + "到" + points[points.Count - 1].名称;
            return 文档("点连成线", 线样式(), 线地标(name, "ABC", points[0].高度模式, 坐标串(点坐标(points))));
        }

        /// <summary>
        /// 相邻两点连成一段线（"甲到乙"），返回完整 KML 文档。
        /// </summary>
        public string kmlpointtomanyline(string kml)
        {
            List<要素> points = 读要素(kml, "Point");
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 1 < points.Count; i++)
            {
                if (points[i].环[0].Count == 0 || points[i + 1].环[0].Count == 0)
                {
                    continue;
                }
                sb.Append(线地标(points[i].名称 + "到" + points[i + 1].名称, "ABC", points[i].高度模式, points[i].环[0][0] + " " + points[i + 1].环[0][0]));
            }
            return 文档("相邻点连成多段线", 线样式(), sb.ToString());
        }

        /// <summary>
        /// 所有点按顺序围成一个面（首点补在末尾闭合），返回完整 KML 文档。
        /// </summary>
        public string kmlpointtoLinearRing(string kml)
        {
            List<要素> points = 读要素(kml, "Point");
            List<坐标> ring = 点坐标(points);
            if (ring.Count == 0)
            {
                return 文档("点连成面", "", "");
            }
            if (去闭合点(ring).Count == ring.Count)
            {
                ring.Add(ring[0]);
            }
            string style = "<Style id=\"ABC\"><LineStyle><color>ff0000ff</color><width>2</width></LineStyle><PolyStyle><color>7f00ff00</color></PolyStyle></Style>";
            string placemark = "<Placemark><name>" + 转义(points[0].名称 + "到" + points[points.Count - 1].名称) + "</name><styleUrl>#ABC</styleUrl><Polygon><tessellate>1</tessellate><altitudeMode>"
                + (points[0].高度模式 ?? "clampToGround") + "</altitudeMode><outerBoundaryIs><LinearRing><coordinates>" + 坐标串(ring)
                + "</coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark>";
            return 文档("点连成面", style, placemark);
        }
        #endregion

        #region 线、面拆分
        /// <summary>
        /// 把 kml 中每条线拆成相邻两点的线段地标（名称为原名加"第n段"，样式 #styleId），
        /// 返回地标片段，调用方放进自己的 Document 并写出 styleId 的样式。
        /// </summary>
        public string kmllinetomanylines(string kml, string styleId)
        {
            StringBuilder sb = new StringBuilder();
            foreach (要素 f in 读要素(kml, "LineString"))
            {
                sb.Append(拆成线段(f.名称, styleId, f.高度模式, f.环[0], ref f.序号.n));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 每条线拆成线段，返回完整 KML 文档。
        /// </summary>
        public string kmllinetomanylines(string kml)
        {
            return 文档("线分解成多条线", 线样式(), kmllinetomanylines(kml, "ABC"));
        }

        /// <summary>
        /// 每个面的边界（外边界和内边界）拆成线段，返回完整 KML 文档。
        /// </summary>
        public string kmllinearringtomanylines(string kml)
        {
            StringBuilder sb = new StringBuilder();
            foreach (要素 f in 读要素(kml, "Polygon"))
            {
                foreach (List<坐标> ring in f.环)
                {
                    sb.Append(拆成线段(f.名称, "ABC", f.高度模式, ring, ref f.序号.n));
                }
            }
            return 文档("面分解成多条线", 线样式(), sb.ToString());
        }

        /// <summary>
        /// 每条线的节点成为点地标（名称为线名加"-序号"），返回地标片段。
        /// </summary>
        public string kmllinetopoint(string kml)
        {
            StringBuilder sb = new StringBuilder();
            foreach (要素 f in 读要素(kml, "LineString"))
            {
                foreach (坐标 c in f.环[0])
                {
                    f.序号.n++;
                    sb.Append(点地标(f.名称 + "-" + f.序号.n, f.高度模式, c));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 每个面边界的节点成为点地标（闭合的末点不重复），返回地标片段。
        /// </summary>
        public string kmllinearringtopoint(string kml)
        {
            StringBuilder sb = new StringBuilder();
            foreach (要素 f in 读要素(kml, "Polygon"))
            {
                foreach (List<坐标> ring in f.环)
                {
                    foreach (坐标 c in 去闭合点(ring))
                    {
                        f.序号.n++;
                        sb.Append(点地标(f.名称 + "-" + f.序号.n, f.高度模式, c));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 每条线的缓冲线：离线 缓冲距离 米、两侧平行、两端平头的闭合轮廓线，返回地标片段（样式写在地标内）。
        /// </summary>
        public string kmllinetocoordbufferkml(string kml)
        {
            StringBuilder sb = new StringBuilder();
            foreach (要素 f in 读要素(kml, "LineString"))
            {
                string coords = 缓冲轮廓(f.环[0], 缓冲距离);
                if (coords == "")
                {
                    continue;
                }
                sb.Append("<Placemark><name>" + 转义(f.名称 + "缓冲线") + "</name><Style><LineStyle><color>ff0000ff</color><width>2</width></LineStyle></Style>"
                    + "<LineString><tessellate>1</tessellate><coordinates>" + coords + "</coordinates></LineString></Placemark>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 在以线的平均纬度为准的局部平面（米）上，求左侧偏移线，再求反向线的左侧偏移线（即右侧，从终点回到起点），
        /// 两段首尾相接并回到起点。少于两个不同的点时返回空串。
        /// </summary>
        private static string 缓冲轮廓(List<坐标> line, double distance)
        {
            List<double[]> pts = new List<double[]>();
            double lat0 = 0;
            foreach (坐标 c in line)
            {
                lat0 += c.纬度值;
            }
            if (line.Count == 0)
            {
                return "";
            }
            lat0 /= line.Count;
            double ky = 110574.0;
            double kx = 111320.0 * Math.Cos(lat0 * Math.PI / 180);
            foreach (坐标 c in line)
            {
                double[] p = new double[] { c.经度值 * kx, c.纬度值 * ky };
                if (pts.Count == 0 || pts[pts.Count - 1][0] != p[0] || pts[pts.Count - 1][1] != p[1])
                {
                    pts.Add(p);
                }
            }
            if (pts.Count < 2)
            {
                return "";
            }
            List<double[]> left = 左偏移(pts, distance);
            List<double[]> reversed = new List<double[]>(pts);
            reversed.Reverse();
            List<double[]> outline = new List<double[]>(left);
            outline.AddRange(左偏移(reversed, distance));
            outline.Add(left[0]);

            StringBuilder sb = new StringBuilder();
            foreach (double[] p in outline)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append((p[0] / kx).ToString("0.#########", CultureInfo.InvariantCulture) + "," + (p[1] / ky).ToString("0.#########", CultureInfo.InvariantCulture) + ",0");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 折线向行进方向左侧平移 d：端点沿所在线段法线移动，中间点沿两段法线的角平分线移动 d / cos(半角)
        /// （尖角处最多 4d）。
        /// </summary>
        private static List<double[]> 左偏移(List<double[]> pts, double d)
        {
            int n = pts.Count;
            double[][] normals = new double[n - 1][];
            for (int i = 0; i < n - 1; i++)
            {
                double dx = pts[i + 1][0] - pts[i][0];
                double dy = pts[i + 1][1] - pts[i][1];
                double len = Math.Sqrt(dx * dx + dy * dy);
                normals[i] = new double[] { -dy / len, dx / len };
            }
            List<double[]> result = new List<double[]>();
            for (int i = 0; i < n; i++)
            {
                double[] nv;
                double scale = d;
                if (i == 0)
                {
                    nv = normals[0];
                }
                else if (i == n - 1)
                {
                    nv = normals[n - 2];
                }
                else
                {
                    double bx = normals[i - 1][0] + normals[i][0];
                    double by = normals[i - 1][1] + normals[i][1];
                    double len = Math.Sqrt(bx * bx + by * by);
                    if (len < 1e-9)
                    {
                        nv = normals[i - 1];
                    }
                    else
                    {
                        nv = new double[] { bx / len, by / len };
                        double cos = nv[0] * normals[i][0] + nv[1] * normals[i][1];
                        scale = d / Math.Max(cos, 0.25);
                    }
                }
                result.Add(new double[] { pts[i][0] + nv[0] * scale, pts[i][1] + nv[1] * scale });
            }
            return result;
        }
        #endregion

        #region MIF
        private const string MIF头 = "Version 300\r\nCharset \"WindowsSimpChinese\"\r\nDelimiter \",\"\r\nCoordSys Earth Projection 1, 104\r\nColumns 1\r\n  Name Char(254)\r\nData\r\n\r\n";

        private static string 经纬度文本(坐标 c)
        {
            return c.经度 + " " + c.纬度 + "\r\n";
        }

        /// <summary>
        /// 点转 MapInfo MIF 文本（WGS84 经纬度），每点一个 Point 对象。
        /// </summary>
        public string kmlpointtomif(string kml)
        {
            StringBuilder sb = new StringBuilder(MIF头);
            foreach (坐标 c in 点坐标(读要素(kml, "Point")))
            {
                sb.Append("Point " + 经纬度文本(c));
                sb.Append("    Symbol (35,0,12)\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 线转 MIF 文本，每条线一个 Pline 对象。
        /// </summary>
        public string kmllinetomif(string kml)
        {
            StringBuilder sb = new StringBuilder(MIF头);
            foreach (要素 f in 读要素(kml, "LineString"))
            {
                List<坐标> line = f.环[0];
                sb.Append("Pline " + line.Count + "\r\n");
                foreach (坐标 c in line)
                {
                    sb.Append(经纬度文本(c));
                }
                sb.Append("    Pen (1,2,0)\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 面转 MIF 文本，每个面一个 Region 对象（外边界和内边界各为一个多边形）。
        /// </summary>
        public string kmllinearringtomif(string kml)
        {
            StringBuilder sb = new StringBuilder(MIF头);
            foreach (要素 f in 读要素(kml, "Polygon"))
            {
                sb.Append("Region " + f.环.Count + "\r\n");
                foreach (List<坐标> ring in f.环)
                {
                    sb.Append("  " + ring.Count + "\r\n");
                    foreach (坐标 c in ring)
                    {
                        sb.Append(经纬度文本(c));
                    }
                }
                sb.Append("    Pen (1,2,0)\r\n    Brush (2,16777215,16777215)\r\n");
            }
            return sb.ToString();
        }
        #endregion

        #region 导入 Access
        /// <summary>
        /// 点写入 Access 文件的表 [点]（名称、描述、经度、纬度、高度）；表不存在时先建表。
        /// </summary>
        public void kmlpointtoaccess(string kml, string mdbPath)
        {
            List<object[]> rows = new List<object[]>();
            foreach (要素 f in 读要素(kml, "Point"))
            {
                foreach (坐标 c in f.环[0])
                {
                    rows.Add(new object[] { f.名称, f.描述, c.经度值, c.纬度值, c.高度值 });
                }
            }
            写入Access(mdbPath,
                "CREATE TABLE [点] ([名称] TEXT(255), [描述] MEMO, [经度] DOUBLE, [纬度] DOUBLE, [高度] DOUBLE)",
                "INSERT INTO [点] ([名称], [描述], [经度], [纬度], [高度]) VALUES (@p0, @p1, @p2, @p3, @p4)",
                rows);
        }

        /// <summary>
        /// 线写入表 [线]（名称、描述、点数、坐标串）。
        /// </summary>
        public void kmllinetoaccess(string kml, string mdbPath)
        {
            List<object[]> rows = new List<object[]>();
            foreach (要素 f in 读要素(kml, "LineString"))
            {
                rows.Add(new object[] { f.名称, f.描述, f.环[0].Count, 坐标串(f.环[0]) });
            }
            写入Access(mdbPath,
                "CREATE TABLE [线] ([名称] TEXT(255), [描述] MEMO, [点数] INTEGER, [坐标] MEMO)",
                "INSERT INTO [线] ([名称], [描述], [点数], [坐标]) VALUES (@p0, @p1, @p2, @p3)",
                rows);
        }

        /// <summary>
        /// 面写入表 [面]（名称、描述、外边界点数、外边界坐标串、内边界坐标串，多个内边界以 ";" 分隔）。
        /// </summary>
        public void kmllinearringtoaccess(string kml, string mdbPath)
        {
            List<object[]> rows = new List<object[]>();
            foreach (要素 f in 读要素(kml, "Polygon"))
            {
                List<string> inner = new List<string>();
                for (int r = 1; r < f.环.Count; r++)
                {
                    inner.Add(坐标串(f.环[r]));
                }
                rows.Add(new object[] { f.名称, f.描述, f.环.Count > 0 ? f.环[0].Count : 0, f.环.Count > 0 ? 坐标串(f.环[0]) : "", string.Join(";", inner.ToArray()) });
            }
            写入Access(mdbPath,
                "CREATE TABLE [面] ([名称] TEXT(255), [描述] MEMO, [点数] INTEGER, [坐标] MEMO, [内边界坐标] MEMO)",
                "INSERT INTO [面] ([名称], [描述], [点数], [坐标], [内边界坐标]) VALUES (@p0, @p1, @p2, @p3, @p4)",
                rows);
        }

        private static void 写入Access(string mdbPath, string createSql, string insertSql, List<object[]> rows)
        {
            using (OleDbConnection conn = new OleDbConnection(连接串头 + mdbPath))
            {
                conn.Open();
                using (OleDbCommand create = new OleDbCommand(createSql, conn))
                {
                    try
                    {
                        create.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        // 表已存在：追加到原表。
                    }
                }
                foreach (object[] row in rows)
                {
                    using (OleDbCommand insert = new OleDbCommand(insertSql, conn))
                    {
                        for (int i = 0; i < row.Length; i++)
                        {
                            insert.Parameters.AddWithValue("@p" + i, row[i]);
                        }
                        insert.ExecuteNonQuery();
                    }
                }
            }
        }
        #endregion

        #region 三维模型
        /// <summary>
        /// 一个三维模型地标。lonlat 为 "经度,纬度"，heading 为模型朝向（度），modelHref 原样作为模型地址。
        /// </summary>
        public string creat3dplacemark(string name, string modelHref, string lonlat, string heading)
        {
            string[] p = lonlat.Split(',');
            return "<Placemark><name>" + 转义(name) + "</name><Model><altitudeMode>relativeToGround</altitudeMode><Location><longitude>" + p[0].Trim()
                + "</longitude><latitude>" + p[1].Trim() + "</latitude><altitude>0</altitude></Location><Orientation><heading>" + heading
                + "</heading><tilt>0</tilt><roll>0</roll></Orientation><Scale><x>1</x><y>1</y><z>1</z></Scale><Link><href>" + 转义(modelHref)
                + "</href></Link></Model></Placemark>";
        }

        /// <summary>
        /// 每个点放一个模型（daePath），返回完整 KML 文档。
        /// </summary>
        public string kmlpointto3D(string kml, string daePath)
        {
            StringBuilder sb = new StringBuilder();
            foreach (要素 f in 读要素(kml, "Point"))
            {
                foreach (坐标 c in f.环[0])
                {
                    sb.Append(creat3dplacemark(f.名称, daePath, c.经度 + "," + c.纬度, "0"));
                }
            }
            return 文档("点转3D模型", "", sb.ToString());
        }
        #endregion

        /// <summary>
        /// 第一条线的高程请求地址（Google Elevation API，path 为 "纬度,经度|…"，samples 为采样数）。
        /// </summary>
        public string getkmllinepointtoelevationurl(string kml, string samples)
        {
            List<要素> lines = 读要素(kml, "LineString");
            List<string> path = new List<string>();
            if (lines.Count > 0)
            {
                foreach (坐标 c in lines[0].环[0])
                {
                    path.Add(c.纬度 + "," + c.经度);
                }
            }
            return "https://maps.googleapis.com/maps/api/elevation/xml?path=" + string.Join("|", path.ToArray()) + "&samples=" + samples;
        }
    }
}
