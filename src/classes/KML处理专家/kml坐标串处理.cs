using System;
using System.Data;
using System.Globalization;

namespace KML处理专家
{
    /// <summary>
    /// 将KML坐标串（"经度,纬度,高度 经度,纬度,高度 …"）解析为经度、纬度两列的数据表
    /// </summary>
    public class kml坐标串处理
    {
        /// <summary>
        /// 坐标串中的每个坐标为一行；gcjToWgs为真时由GCJ-02（火星坐标）转为WGS-84
        /// </summary>
        public DataTable coordnateStringToDatatable(string coords, bool gcjToWgs)
        {
            DataTable dt = 新表();
            foreach (string t in 拆分(coords))
            {
                dt.Rows.Add(经纬度(t, gcjToWgs));
            }
            return dt;
        }

        /// <summary>
        /// 坐标串的第一个坐标
        /// </summary>
        public DataRow GetFirstcoordnateStringToDr(string coords, bool gcjToWgs)
        {
            DataTable dt = 新表();
            return dt.Rows.Add(经纬度(拆分(coords)[0], gcjToWgs));
        }

        private static DataTable 新表()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("经度", typeof(string)));
            dt.Columns.Add(new DataColumn("纬度", typeof(string)));
            return dt;
        }

        private static string[] 拆分(string coords)
        {
            return coords.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static object[] 经纬度(string 坐标, bool gcjToWgs)
        {
            string[] a = 坐标.Split(',');
            if (!gcjToWgs)
            {
                return new object[] { a[0], a[1] };
            }
            double lon, lat;
            EXCEL转KML高级模式通用版本改版.DgvToDgvChangeProj.gcj02ToWgs84(double.Parse(a[1], CultureInfo.InvariantCulture), double.Parse(a[0], CultureInfo.InvariantCulture), out lat, out lon);
            return new object[] { lon.ToString("0.########", CultureInfo.InvariantCulture), lat.ToString("0.########", CultureInfo.InvariantCulture) };
        }
    }
}
