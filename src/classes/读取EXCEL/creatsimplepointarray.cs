using System.Security;

namespace 读取EXCEL
{
    /// <summary>
    /// KML 样式和简单线地标的文本片段。标记与 Form1 的 creatzdyiconfrom / creatzdyplacemarkstyle /
    /// creatzdylinestyle 相同：一个 StyleMap 的 normal、highlight 指向 id + "正常"、id + "高亮" 两个 Style。
    /// </summary>
    public class creatsimplepointarray
    {
        /// <summary>
        /// 文档头：XML 声明、KML 2.2 根元素和 Document 开始标记。
        /// </summary>
        public string pointandlinehead = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\" xmlns:gx=\"http://www.google.com/kml/ext/2.2\" xmlns:kml=\"http://www.opengis.net/kml/2.2\" xmlns:atom=\"http://www.w3.org/2005/Atom\"><Document>";

        /// <summary>
        /// 文档尾：关闭 pointandlinehead 打开的 Document 和 kml。
        /// </summary>
        public string pointandlineend = "</Document></kml>";

        /// <summary>
        /// 点的高亮样式：StyleMap id，加上 id正常、id高亮 两个图标样式。
        /// </summary>
        public string creatpointarraystyle(string id, string normalIconColor, string normalIconScale, string normalIconHref, string normalLabelColor, string normalLabelScale,
            string highlightIconColor, string highlightIconScale, string highlightIconHref, string highlightLabelColor, string highlightLabelScale)
        {
            return creatstylemap(id)
                + creatzdyplacemarkstyle(id + "正常", normalIconColor, normalIconScale, normalIconHref, normalLabelColor, normalLabelScale)
                + creatzdyplacemarkstyle(id + "高亮", highlightIconColor, highlightIconScale, highlightIconHref, highlightLabelColor, highlightLabelScale);
        }

        /// <summary>
        /// 单一图标样式：图标颜色、比例、图片地址，标签颜色、比例。
        /// </summary>
        public string creatzdyplacemarkstyle(string id, string iconColor, string iconScale, string iconHref, string labelColor, string labelScale)
        {
            return "<Style id=\"" + id + "\"><IconStyle><color>" + iconColor + "</color><scale>" + iconScale
                + "</scale><Icon><href>" + SecurityElement.Escape(iconHref)
                + "</href></Icon><hotSpot x=\"20\" y=\"2\" xunits=\"pixels\" yunits=\"pixels\"/></IconStyle><LabelStyle><color>"
                + labelColor + "</color><scale>" + labelScale + "</scale></LabelStyle></Style>";
        }

        /// <summary>
        /// 线的高亮样式：StyleMap id，加上 id正常、id高亮 两个线样式（颜色 aabbggrr，宽度）。
        /// </summary>
        public string creatlinearraystyle(string id, string normalColor, string normalWidth, string highlightColor, string highlightWidth)
        {
            return creatstylemap(id)
                + "<Style id=\"" + id + "正常\"><LineStyle><color>" + normalColor + "</color><width>" + normalWidth + "</width></LineStyle></Style>"
                + "<Style id=\"" + id + "高亮\"><LineStyle><color>" + highlightColor + "</color><width>" + highlightWidth + "</width></LineStyle></Style>";
        }

        /// <summary>
        /// 一条线地标。styleId 为空时不写 styleUrl；coords 是 KML 坐标串 "经度,纬度[,高度] ..."。
        /// </summary>
        public string creatsimpleline(string name, string desc, string styleId, string coords)
        {
            string s = "<Placemark><name>" + SecurityElement.Escape(name) + "</name><description>" + SecurityElement.Escape(desc) + "</description>";
            if (styleId != "")
            {
                s += "<styleUrl>#" + styleId + "</styleUrl>";
            }
            return s + "<LineString><tessellate>1</tessellate><coordinates>" + coords + "</coordinates></LineString></Placemark>";
        }

        private string creatstylemap(string id)
        {
            return "<StyleMap id=\"" + id + "\"><Pair><key>normal</key><styleUrl>#" + id + "正常</styleUrl></Pair><Pair><key>highlight</key><styleUrl>#" + id + "高亮</styleUrl></Pair></StyleMap>";
        }
    }
}
