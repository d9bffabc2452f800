/*
 * Reads the placemarks of a KML file into three string-typed DataTables, one each for points,
 * lines and polygons, and can show them in this form. Open builds the tables and fills them by
 * sorting each placemark on its 类型. It returns them in a fixed order and, when asked, replaces the
 * tabs of tabControl1 with one grid per table.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using KML处理专家;

namespace XmlExplorer.Controls
{
    /// <summary>
    /// 把一个KML文件读成点、线、面三个表；“超级kml转excel”用它填三个表格
    /// </summary>
    public class TabbedXmlExplorerWindow : Form
    {
        private TabControl tabControl1 = new TabControl();

        public TabbedXmlExplorerWindow()
        {
            Text = "KML";
            ClientSize = new System.Drawing.Size(640, 400);
            tabControl1.Dock = DockStyle.Fill;
            Controls.Add(tabControl1);
        }

        /// <summary>
        /// 返回三个表，依次为：
        /// 点（名称、经度、纬度、高程、描述），线（名称、坐标、描述），面（名称、坐标、描述），
        /// 坐标为KML坐标串，面为外环。show为真时三个表显示在本窗口的选项卡中。
        /// </summary>
        public List<DataTable> Open(string kmlPath, bool show)
        {
            DataTable points = new DataTable("点");
            foreach (string c in new string[] { "名称", "经度", "纬度", "高程", "描述" })
            {
                points.Columns.Add(c, typeof(string));
            }
            DataTable lines = new DataTable("线");
            DataTable polygons = new DataTable("面");
            foreach (string c in new string[] { "名称", "坐标", "描述" })
            {
                lines.Columns.Add(c, typeof(string));
                polygons.Columns.Add(c, typeof(string));
            }

            // Each placemark lands in exactly one table: 类型 "点" picks points and "线" picks lines,
            // and every other value, not only "面", falls through to polygons.
            foreach (KML地标读取.地标 d in KML地标读取.读地标(KML地标读取.打开(kmlPath)))
            {
                if (d.类型 == "点")
                {
                    // A point's coordinate string is split on commas: "116.3,39.9" gives longitude
                    // 116.3, latitude 39.9 and elevation "0", and a string with no comma leaves
                    // latitude empty.
                    string[] a = d.坐标.Split(',');
                    points.Rows.Add(d.名称, a[0], a.Length > 1 ? a[1] : "", a.Length > 2 ? a[2] : "0", d.描述);
                }
                else if (d.类型 == "线")
                {
                    lines.Rows.Add(d.名称, d.坐标, d.描述);
                }
                else
                {
                    polygons.Rows.Add(d.名称, d.坐标, d.描述);
                }
            }

            List<DataTable> ldt = new List<DataTable>();
            ldt.Add(points);
            ldt.Add(lines);
            ldt.Add(polygons);

            if (show)
            {
                // Clearing first makes a second call with show replace the tabs instead of adding
                // three more.
                tabControl1.TabPages.Clear();
                foreach (DataTable t in ldt)
                {
                    TabPage page = new TabPage(t.TableName);
                    DataGridView grid = new DataGridView();
                    grid.Dock = DockStyle.Fill;
                    grid.DataSource = new DataView(t);
                    page.Controls.Add(grid);
                    tabControl1.TabPages.Add(page);
                }
            }
            return ldt;
        }
    }
}
