using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DXJ.Teresa.GIS.Buffer
{
    /// <summary>
    /// One edge of a polyline's buffer: the line offset sideways by a distance in degrees.
    /// </summary>
    public static class PolylineBuffer
    {
        private const double a = 6378137.0;
        private const double e2 = 0.00669437999014;

        /// <summary>
        /// coords: KML coordinates "lon,lat[,alt]" separated by white space (line breaks or
        /// spaces). Returns the polyline moved distance degrees (of latitude, the unit of the
        /// coordinates: the 线间距 box holds 0.0000333, about 3.7 m) to its left, seen along the
        /// direction of travel (a negative distance moves it to the right), as KML coordinates
        /// "lon,lat,0" each followed by "\r\n", the form the callers build for the route itself;
        /// they then replace ",0" with the line's height. At a bend the two offset segments are
        /// joined at their intersection.
        /// </summary>
        public static string GetLeftBufferEdgeCoordsToKMLPlacemark(string coords, double distance)
        {
            List<double[]> points = new List<double[]>();
            foreach (string item in coords.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Split(',');
                double lon = double.Parse(parts[0], CultureInfo.InvariantCulture);
                double lat = double.Parse(parts[1], CultureInfo.InvariantCulture);
                // A repeated point has no direction; it is dropped.
                if (points.Count > 0 && points[points.Count - 1][0] == lon && points[points.Count - 1][1] == lat)
                {
                    continue;
                }
                points.Add(new double[] { lon, lat });
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < points.Count; i++)
            {
                double[] p = points[i];
                double lon = p[0], lat = p[1];
                if (points.Count > 1)
                {
                    // Local metric frame (x east, y north, metres) centred on this vertex.
                    double phi = lat * Math.PI / 180;
                    double w = 1 - e2 * Math.Sin(phi) * Math.Sin(phi);
                    double mRadius = a * (1 - e2) / (w * Math.Sqrt(w));
                    double nRadius = a / Math.Sqrt(w) * Math.Cos(phi);
                    double x = 0, y = 0, metres = distance * Math.PI / 180 * mRadius;
                    if (i == 0)
                    {
                        offsetEnd(toLocal(points[1], p, mRadius, nRadius), false, metres, out x, out y);
                    }
                    else if (i == points.Count - 1)
                    {
                        offsetEnd(toLocal(points[i - 1], p, mRadius, nRadius), true, metres, out x, out y);
                    }
                    else
                    {
                        offsetJoin(toLocal(points[i - 1], p, mRadius, nRadius), toLocal(points[i + 1], p, mRadius, nRadius), metres, out x, out y);
                    }
                    lat += y / mRadius * 180 / Math.PI;
                    lon += x / nRadius * 180 / Math.PI;
                }
                sb.Append(lon.ToString("0.##########", CultureInfo.InvariantCulture)).Append(",");
                sb.Append(lat.ToString("0.##########", CultureInfo.InvariantCulture)).Append(",0\r\n");
            }
            return sb.ToString();
        }

        private static double[] toLocal(double[] q, double[] origin, double mRadius, double nRadius)
        {
            return new double[] {
                (q[0] - origin[0]) * Math.PI / 180 * nRadius,
                (q[1] - origin[1]) * Math.PI / 180 * mRadius };
        }

        // The left normal of the direction (dx, dy), unit length.
        private static double[] leftNormal(double dx, double dy)
        {
            double len = Math.Sqrt(dx * dx + dy * dy);
            return new double[] { -dy / len, dx / len };
        }

        // The first or last vertex: moved along the normal of its only segment. other is the
        // neighbour in the local frame; isLast tells whether the segment runs into the vertex.
        private static void offsetEnd(double[] other, bool isLast, double distance, out double x, out double y)
        {
            double[] n = isLast ? leftNormal(-other[0], -other[1]) : leftNormal(other[0], other[1]);
            x = n[0] * distance;
            y = n[1] * distance;
        }

        // An inner vertex (at the origin) between prev and next: the intersection of the two
        // offset segments' lines.
        private static void offsetJoin(double[] prev, double[] next, double distance, out double x, out double y)
        {
            double len1 = Math.Sqrt(prev[0] * prev[0] + prev[1] * prev[1]);
            double len2 = Math.Sqrt(next[0] * next[0] + next[1] * next[1]);
            double[] d1 = new double[] { -prev[0] / len1, -prev[1] / len1 };
            double[] d2 = new double[] { next[0] / len2, next[1] / len2 };
            double[] n1 = leftNormal(d1[0], d1[1]);
            double[] n2 = leftNormal(d2[0], d2[1]);
            double cross = d1[0] * d2[1] - d1[1] * d2[0];
            if (Math.Abs(cross) < 1e-9)
            {
                // Straight on (or turning straight back): no intersection, the normal offset.
                x = n1[0] * distance;
                y = n1[1] * distance;
                return;
            }
            // n1*D + t*d1 = n2*D + s*d2  =>  t = ((n2 - n1)*D x d2) / (d1 x d2)
            double wx = (n2[0] - n1[0]) * distance;
            double wy = (n2[1] - n1[1]) * distance;
            double t = (wx * d2[1] - wy * d2[0]) / cross;
            x = n1[0] * distance + t * d1[0];
            y = n1[1] * distance + t * d1[1];
        }
    }
}
