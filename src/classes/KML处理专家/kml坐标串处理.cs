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
            GcjToWgs(double.Parse(a[0], CultureInfo.InvariantCulture), double.Parse(a[1], CultureInfo.InvariantCulture), out lon, out lat);
            return new object[] { lon.ToString("0.########", CultureInfo.InvariantCulture), lat.ToString("0.########", CultureInfo.InvariantCulture) };
        }

        #region GCJ-02与WGS-84
        private const double 长半轴 = 6378245.0;
        private const double 偏心率平方 = 0.00669342162296594323;

        /// <summary>
        /// GCJ-02转WGS-84：反复求WGS-84→GCJ-02的偏移并修正，直到与输入一致；中国境外不变
        /// </summary>
        private static void GcjToWgs(double gLon, double gLat, out double wLon, out double wLat)
        {
            wLon = gLon;
            wLat = gLat;
            if (境外(gLon, gLat))
            {
                return;
            }
            for (int i = 0; i < 10; i++)
            {
                double cLon, cLat;
                WgsToGcj(wLon, wLat, out cLon, out cLat);
                double dLon = gLon - cLon;
                double dLat = gLat - cLat;
                wLon += dLon;
                wLat += dLat;
                if (Math.Abs(dLon) < 1e-10 && Math.Abs(dLat) < 1e-10)
                {
                    break;
                }
            }
        }

        private static void WgsToGcj(double lon, double lat, out double mgLon, out double mgLat)
        {
            double dLat = 纬度偏移(lon - 105.0, lat - 35.0);
            double dLon = 经度偏移(lon - 105.0, lat - 35.0);
            double radLat = lat / 180.0 * Math.PI;
            double magic = Math.Sin(radLat);
            magic = 1 - 偏心率平方 * magic * magic;
            double sqrtMagic = Math.Sqrt(magic);
            dLat = (dLat * 180.0) / ((长半轴 * (1 - 偏心率平方)) / (magic * sqrtMagic) * Math.PI);
            dLon = (dLon * 180.0) / (长半轴 / sqrtMagic * Math.Cos(radLat) * Math.PI);
            mgLat = lat + dLat;
            mgLon = lon + dLon;
        }

        private static bool 境外(double lon, double lat)
        {
            return lon < 72.004 || lon > 137.8347 || lat < 0.8293 || lat > 55.8271;
        }

        private static double 纬度偏移(double x, double y)
        {
            double ret = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(y * Math.PI) + 40.0 * Math.Sin(y / 3.0 * Math.PI)) * 2.0 / 3.0;
            ret += (160.0 * Math.Sin(y / 12.0 * Math.PI) + 320.0 * Math.Sin(y * Math.PI / 30.0)) * 2.0 / 3.0;
            return ret;
        }

        private static double 经度偏移(double x, double y)
        {
            double ret = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(x * Math.PI) + 40.0 * Math.Sin(x / 3.0 * Math.PI)) * 2.0 / 3.0;
            ret += (150.0 * Math.Sin(x / 12.0 * Math.PI) + 300.0 * Math.Sin(x / 30.0 * Math.PI)) * 2.0 / 3.0;
            return ret;
        }
        #endregion
    }
}
