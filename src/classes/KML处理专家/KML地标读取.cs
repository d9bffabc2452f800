/*
 * Loads a KML document, from a plain file or from the first .kml entry of a KMZ archive, and
 * flattens its placemarks into 地标 records. 读地标 first indexes every Style and StyleMap by id, then
 * emits one record per Point, LineString or Polygon under each Placemark, copying name and
 * description and resolving the style through 地标样式, 引用样式 and 取样式. Every XPath query matches on
 * local-name(), so documents with or without the KML namespace read the same. 地标类型 classifies a
 * whole placemark by its first geometry.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Ionic.Zip;

namespace KML处理专家
{
    /// <summary>
    /// 读取KML/KMZ文件中的地标：名称、描述、几何类型（点、线、面）、坐标串和样式。
    /// filesearch、KMLtoEXCEL 和 TabbedXmlExplorerWindow 共用。
    /// </summary>
    internal static class KML地标读取
    {
        internal class 地标
        {
            /// <summary>
            /// The whole Placemark element, shared by every record split from it.
            /// </summary>
            public XmlElement 节点;
            public string 类型;//点、线、面
            public string 名称 = "";
            public string 描述 = "";
            public string 坐标 = "";//KML坐标串，面为外环
            public string 内环坐标 = "";//多个内环以;分隔
            /// <summary>
            /// These defaults stay whenever the geometry or its style gives no value; 取样式
            /// overwrites only fields whose KML text is non-empty.
            /// </summary>
            public string 海拔模式 = "clampToGround";
            public string 图标颜色 = "ffffffff";
            public string 图标大小 = "1";
            public string 图标路径 = "http://maps.google.com/mapfiles/kml/pushpin/ylw-pushpin.png";
            public string 标签颜色 = "ffffffff";
            public string 标签大小 = "1";
            public string 线颜色 = "ffffffff";
            public string 线宽 = "1";
            public string 填充颜色 = "ffffffff";
        }

        /// <summary>
        /// 打开KML文件；KMZ文件读取压缩包中的第一个kml文件
        /// </summary>
        public static XmlDocument 打开(string path)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities the document refers
            // to.
            doc.XmlResolver = null;
            if (path.ToLower().EndsWith(".kmz"))
            {
                using (ZipFile zip = ZipFile.Read(path))
                {
                    foreach (ZipEntry e in zip)
                    {
                        // Takes the first entry in archive order whose name ends in .kml, in any
                        // case; further kml entries are ignored.
                        if (e.FileName.ToLower().EndsWith(".kml"))
                        {
                            // The entry is extracted to memory and rewound so Load reads it from
                            // the start.
                            MemoryStream ms = new MemoryStream();
                            e.Extract(ms);
                            ms.Position = 0;
                            doc.Load(ms);
                            return doc;
                        }
                    }
                }
                // Reached only when no entry name ends in .kml.
                throw new FileNotFoundException("kmz文件中没有kml文件", path);
            }
            doc.Load(path);
            return doc;
        }

        /// <summary>
        /// 文档中的全部地标，多几何地标的每个点、线、面各为一条
        /// </summary>
        public static List<地标> 读地标(XmlDocument doc)
        {
            Dictionary<string, XmlElement> 样式表 = new Dictionary<string, XmlElement>();
            // Ids are indexed across the whole document; an element without an id is skipped and
            // on duplicate ids the first in document order wins.
            foreach (XmlElement s in doc.SelectNodes("//*[local-name()='Style' or local-name()='StyleMap']"))
            {
                string id = s.GetAttribute("id");
                if (id != "" && !样式表.ContainsKey(id))
                {
                    样式表.Add(id, s);
                }
            }

            List<地标> list = new List<地标>();
            foreach (XmlElement pm in doc.SelectNodes("//*[local-name()='Placemark']"))
            {
                // The style is resolved once per placemark and applied to every geometry record
                // made from it.
                XmlElement style = 地标样式(pm, 样式表);
                // Descendant search, so geometries nested inside a MultiGeometry each yield a
                // record; a placemark with no geometry yields none.
                foreach (XmlElement g in pm.SelectNodes(".//*[local-name()='Point' or local-name()='LineString' or local-name()='Polygon']"))
                {
                    地标 d = new 地标();
                    d.节点 = pm;
                    d.名称 = 子文本(pm, "name");
                    d.描述 = 子文本(pm, "description");
                    // altitudeMode is read from the geometry element itself; when absent the
                    // clampToGround default stays.
                    string mode = 子文本(g, "altitudeMode");
                    if (mode != "")
                    {
                        d.海拔模式 = mode;
                    }
                    if (g.LocalName == "Point")
                    {
                        d.类型 = "点";
                        d.坐标 = 整理坐标(子文本(g, "coordinates"));
                    }
                    else if (g.LocalName == "LineString")
                    {
                        d.类型 = "线";
                        d.坐标 = 整理坐标(子文本(g, "coordinates"));
                    }
                    else
                    {
                        d.类型 = "面";
                        // Only the first outer ring is read; without one 坐标 stays empty.
                        XmlNode outer = g.SelectSingleNode("*[local-name()='outerBoundaryIs']/*[local-name()='LinearRing']/*[local-name()='coordinates']");
                        if (outer != null)
                        {
                            d.坐标 = 整理坐标(outer.InnerText);
                        }
                        List<string> inner = new List<string>();
                        foreach (XmlNode n in g.SelectNodes("*[local-name()='innerBoundaryIs']/*[local-name()='LinearRing']/*[local-name()='coordinates']"))
                        {
                            inner.Add(整理坐标(n.InnerText));
                        }
                        // Two holes give "ringA;ringB"; a polygon without holes gives an empty
                        // string.
                        d.内环坐标 = string.Join(";", inner.ToArray());
                    }
                    if (style != null)
                    {
                        取样式(style, d);
                    }
                    list.Add(d);
                }
            }
            return list;
        }

        /// <summary>
        /// 地标的第一个几何的类型：点、线、面，没有几何时为空串
        /// </summary>
        public static string 地标类型(XmlElement pm)
        {
            // Descendant search in document order, so a MultiGeometry mixing types is classified
            // by whichever geometry comes first.
            XmlNode g = pm.SelectSingleNode(".//*[local-name()='Point' or local-name()='LineString' or local-name()='Polygon']");
            if (g == null)
            {
                return "";
            }
            if (g.LocalName == "Point")
            {
                return "点";
            }
            if (g.LocalName == "LineString")
            {
                return "线";
            }
            return "面";
        }

        /// <summary>
        /// 地标内的Style，或styleUrl指向的Style；StyleMap取normal样式
        /// </summary>
        private static XmlElement 地标样式(XmlElement pm, Dictionary<string, XmlElement> 样式表)
        {
            // An inline Style child takes precedence over styleUrl.
            XmlElement s = 子元素(pm, "Style");
            if (s == null)
            {
                s = 引用样式(子文本(pm, "styleUrl"), 样式表);
            }
            // The loop has no break, so when several Pairs have key normal the last one is used;
            // with none, s becomes null and the record keeps its defaults.
            if (s != null && s.LocalName == "StyleMap")
            {
                XmlElement normal = null;
                foreach (XmlNode p in s.ChildNodes)
                {
                    if (p.LocalName == "Pair" && 子文本(p, "key") == "normal")
                    {
                        normal = 子元素(p, "Style");
                        if (normal == null)
                        {
                            normal = 引用样式(子文本(p, "styleUrl"), 样式表);
                        }
                    }
                }
                s = normal;
            }
            return s;
        }

        private static XmlElement 引用样式(string url, Dictionary<string, XmlElement> 样式表)
        {
            // Keeps the text after '#', so "#s1" and "other.kml#s1" both look up s1 among this
            // document's own styles; text without '#' is used whole. TryGetValue leaves s null
            // when the id is unknown.
            string id = url.Substring(url.IndexOf('#') + 1);
            XmlElement s;
            样式表.TryGetValue(id, out s);
            return s;
        }

        private static void 取样式(XmlElement style, 地标 d)
        {
            // The four sub-styles are optional and read independently; a missing one leaves its
            // fields at their current values.
            XmlElement icon = 子元素(style, "IconStyle");
            if (icon != null)
            {
                d.图标颜色 = 有值(子文本(icon, "color"), d.图标颜色);
                d.图标大小 = 有值(子文本(icon, "scale"), d.图标大小);
                XmlElement href = 子元素(icon, "Icon");
                if (href != null)
                {
                    d.图标路径 = 有值(子文本(href, "href"), d.图标路径);
                }
            }
            XmlElement label = 子元素(style, "LabelStyle");
            if (label != null)
            {
                d.标签颜色 = 有值(子文本(label, "color"), d.标签颜色);
                d.标签大小 = 有值(子文本(label, "scale"), d.标签大小);
            }
            XmlElement line = 子元素(style, "LineStyle");
            if (line != null)
            {
                d.线颜色 = 有值(子文本(line, "color"), d.线颜色);
                d.线宽 = 有值(子文本(line, "width"), d.线宽);
            }
            XmlElement poly = 子元素(style, "PolyStyle");
            if (poly != null)
            {
                d.填充颜色 = 有值(子文本(poly, "color"), d.填充颜色);
            }
        }

        private static string 有值(string v, string 缺省)
        {
            return v == "" ? 缺省 : v;
        }

        private static XmlElement 子元素(XmlNode n, string localName)
        {
            // Looks only at direct children and returns the first whose local name matches,
            // whatever its namespace.
            foreach (XmlNode c in n.ChildNodes)
            {
                if (c.NodeType == XmlNodeType.Element && c.LocalName == localName)
                {
                    return (XmlElement)c;
                }
            }
            return null;
        }

        private static string 子文本(XmlNode n, string localName)
        {
            XmlElement c = 子元素(n, localName);
            // A missing child and an empty one both give an empty string, which 有值 treats as "keep
            // the default".
            return c == null ? "" : c.InnerText.Trim();
        }

        /// <summary>
        /// 坐标之间只留一个空格
        /// </summary>
        private static string 整理坐标(string s)
        {
            // Collapses every whitespace run, newlines and tabs included, to one space, e.g. "
            // 116,39,0\n    117,40,0 " becomes "116,39,0 117,40,0".
            return Regex.Replace(s.Trim(), @"\s+", " ");
        }
    }
}
