/*
 * Walks every row of a grid, reads a latitude cell and a longitude cell, converts the pair with
 * the offset formulas below and writes the results back into the same cells. wgs84ToGcj02 adds an
 * offset built from transformLat and transformLon; gcj02ToWgs84 has no closed form and inverts it
 * by calling wgs84ToGcj02 repeatedly. Only constants are shared, and cellValue keeps each cell's
 * stored type.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace EXCEL转KML高级模式通用版本改版
{
    /// <summary>
    /// Converts the coordinates of a grid in place between GCJ-02 (the Chinese "Mars" datum used
    /// by Chinese web maps) and WGS-84 (GPS, Google Earth).
    /// </summary>
    public class DgvToDgvChangeProj
    {
        // Krasovsky 1940 ellipsoid, as the published GCJ-02 formulas use.
        private const double a = 6378245.0;
        private const double ee = 0.00669342162296594323;

        /// <summary>
        /// mode 1: GCJ-02 to WGS-84 (radio "cj20转wgs84"); mode 2: WGS-84 to GCJ-02 (radio
        /// "wgs84转cj20"). Rows whose two cells are not numbers (headers, blanks, the new-row line)
        /// are left as they are.
        /// </summary>
        public void dgvToDgvChangeProj(DataGridView dgv, int mode, int latColumn, int lonColumn)
        {
            // Rows.Count also counts the grid's new-row line when it is shown; its null cells fail
            // TryParse, so that row is skipped.
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                object latValue = dgv[latColumn, i].Value;
                object lonValue = dgv[lonColumn, i].Value;
                double lat, lon;
                // Both values are formatted and parsed with the invariant culture, so a double
                // 39.9 or the text "39.9" parses, while text with a comma decimal such as "39,9"
                // does not and the row is left as it is.
                if (!double.TryParse(Convert.ToString(latValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                    || !double.TryParse(Convert.ToString(lonValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
                {
                    continue;
                }
                double newLat, newLon;
                // Any mode other than 1 takes the WGS-84 to GCJ-02 direction.
                if (mode == 1)
                {
                    gcj02ToWgs84(lat, lon, out newLat, out newLon);
                }
                else
                {
                    wgs84ToGcj02(lat, lon, out newLat, out newLon);
                }
                // Both cells are written only after the conversion, because each new value depends
                // on the old latitude and longitude together.
                dgv[latColumn, i].Value = cellValue(latValue, newLat);
                dgv[lonColumn, i].Value = cellValue(lonValue, newLon);
            }
        }

        // A number stays a number; text stays text.
        private static object cellValue(object oldValue, double v)
        {
            // Rounds to 8 decimal places (about a millimetre), e.g. 39.123456789 becomes
            // 39.12345679; a double cell gets a double back and any other cell gets
            // invariant-culture text.
            v = Math.Round(v, 8);
            if (oldValue is double)
            {
                return v;
            }
            return v.ToString(CultureInfo.InvariantCulture);
        }

        private static bool outOfChina(double lat, double lon)
        {
            // True when the point lies outside a fixed longitude and latitude rectangle; such
            // points get no offset in either direction.
            return lon < 72.004 || lon > 137.8347 || lat < 0.8293 || lat > 55.8271;
        }

        private static void wgs84ToGcj02(double lat, double lon, out double gLat, out double gLon)
        {
            if (outOfChina(lat, lon))
            {
                gLat = lat;
                gLon = lon;
                return;
            }
            // transformLat and transformLon take the point shifted by 105 in longitude and 35 in
            // latitude and return raw offsets that the lines below scale into degrees.
            double dLat = transformLat(lon - 105.0, lat - 35.0);
            double dLon = transformLon(lon - 105.0, lat - 35.0);
            double radLat = lat / 180.0 * Math.PI;
            double magic = Math.Sin(radLat);
            magic = 1 - ee * magic * magic;
            double sqrtMagic = Math.Sqrt(magic);
            // Scales the raw offsets into degrees using the meridian radius
            // a(1-ee)/(1-ee·sin²φ)^1.5 for latitude and the prime-vertical radius a/√(1-ee·sin²φ)
            // times cos φ for longitude.
            dLat = (dLat * 180.0) / ((a * (1 - ee)) / (magic * sqrtMagic) * Math.PI);
            dLon = (dLon * 180.0) / (a / sqrtMagic * Math.Cos(radLat) * Math.PI);
            gLat = lat + dLat;
            gLon = lon + dLon;
        }

        // The inverse by iteration: move the WGS-84 guess until its GCJ-02 image meets the point.
        internal static void gcj02ToWgs84(double lat, double lon, out double wLat, out double wLon)
        {
            // The guess starts at the GCJ-02 point itself; each pass maps the guess forward and
            // shifts it by the gap between that image and the target.
            wLat = lat;
            wLon = lon;
            // At most 30 passes; a point outside the rectangle maps to itself, gives a zero gap on
            // the first pass and is returned unchanged.
            for (int i = 0; i < 30; i++)
            {
                double gLat, gLon;
                wgs84ToGcj02(wLat, wLon, out gLat, out gLon);
                double dLat = lat - gLat;
                double dLon = lon - gLon;
                wLat += dLat;
                wLon += dLon;
                // Stops once both corrections are under 1e-10 degrees; after 30 passes the last
                // guess is returned whether or not it met that bound.
                if (Math.Abs(dLat) < 1e-10 && Math.Abs(dLon) < 1e-10)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Raw latitude offset for the shifted coordinates x (longitude) and y (latitude);
        /// transformLon below is the longitude counterpart with its own terms.
        /// </summary>
        private static double transformLat(double x, double y)
        {
            double ret = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(y * Math.PI) + 40.0 * Math.Sin(y / 3.0 * Math.PI)) * 2.0 / 3.0;
            ret += (160.0 * Math.Sin(y / 12.0 * Math.PI) + 320 * Math.Sin(y * Math.PI / 30.0)) * 2.0 / 3.0;
            return ret;
        }

        private static double transformLon(double x, double y)
        {
            double ret = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * Math.Sqrt(Math.Abs(x));
            ret += (20.0 * Math.Sin(6.0 * x * Math.PI) + 20.0 * Math.Sin(2.0 * x * Math.PI)) * 2.0 / 3.0;
            ret += (20.0 * Math.Sin(x * Math.PI) + 40.0 * Math.Sin(x / 3.0 * Math.PI)) * 2.0 / 3.0;
            ret += (150.0 * Math.Sin(x / 12.0 * Math.PI) + 300.0 * Math.Sin(x / 30.0 * Math.PI)) * 2.0 / 3.0;
            return ret;
        }
    }
}
