using System;
using System.Globalization;
using System.Text;

namespace 坐标解算
{
    /// <summary>
    /// 基站扇区坐标解算: the arc of an antenna sector on the WGS-84 ellipsoid.
    /// </summary>
    public class Class1
    {
        private const double a = 6378137.0;
        private const double f = 1 / 298.257223563;
        private const double b = a * (1 - f);

        public Class1()
        {
        }

        /// <summary>
        /// Returns the sector's arc as KML coordinates "lon,lat,alt lon,lat,alt ...": points at
        /// radius metres from the site, one per degree from azimuth - beamwidth/2 to
        /// azimuth + beamwidth/2 (azimuth in degrees clockwise from north). alt is written as
        /// given; callers pass 0 and replace ",0" with the height, then put the site point at both
        /// ends to close the ring. The heights (siteHeight, antennaHeight) do not change the arc.
        /// </summary>
        public string getcoordslist(double lon, double lat, double siteHeight, double radius, double azimuth, double beamwidth, double alt, double antennaHeight)
        {
            int steps = (int)Math.Ceiling(Math.Abs(beamwidth));
            if (steps < 1)
            {
                steps = 1;
            }
            double start = azimuth - beamwidth / 2;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i <= steps; i++)
            {
                double plon, plat;
                destination(lon, lat, start + beamwidth * i / steps, radius, out plon, out plat);
                if (i > 0)
                {
                    sb.Append(" ");
                }
                sb.Append(plon.ToString("0.########", CultureInfo.InvariantCulture)).Append(",");
                sb.Append(plat.ToString("0.########", CultureInfo.InvariantCulture)).Append(",");
                sb.Append(alt.ToString(CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        // Vincenty's direct solution: the point at distance s (metres) and bearing az (degrees)
        // from (lon1, lat1).
        private static void destination(double lon1, double lat1, double az, double s, out double lon2, out double lat2)
        {
            double alpha1 = az * Math.PI / 180;
            double sinAlpha1 = Math.Sin(alpha1);
            double cosAlpha1 = Math.Cos(alpha1);
            double tanU1 = (1 - f) * Math.Tan(lat1 * Math.PI / 180);
            double cosU1 = 1 / Math.Sqrt(1 + tanU1 * tanU1);
            double sinU1 = tanU1 * cosU1;
            double sigma1 = Math.Atan2(tanU1, cosAlpha1);
            double sinAlpha = cosU1 * sinAlpha1;
            double cosSqAlpha = 1 - sinAlpha * sinAlpha;
            double uSq = cosSqAlpha * (a * a - b * b) / (b * b);
            double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));

            double sigma = s / (b * A);
            double sigmaP;
            double cos2SigmaM, sinSigma, cosSigma;
            int iterations = 0;
            do
            {
                cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
                sinSigma = Math.Sin(sigma);
                cosSigma = Math.Cos(sigma);
                double deltaSigma = B * sinSigma * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
                    - B / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
                sigmaP = sigma;
                sigma = s / (b * A) + deltaSigma;
            } while (Math.Abs(sigma - sigmaP) > 1e-12 && ++iterations < 100);

            cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
            sinSigma = Math.Sin(sigma);
            cosSigma = Math.Cos(sigma);
            double tmp = sinU1 * sinSigma - cosU1 * cosSigma * cosAlpha1;
            double phi2 = Math.Atan2(sinU1 * cosSigma + cosU1 * sinSigma * cosAlpha1, (1 - f) * Math.Sqrt(sinAlpha * sinAlpha + tmp * tmp));
            double lambda = Math.Atan2(sinSigma * sinAlpha1, cosU1 * cosSigma - sinU1 * sinSigma * cosAlpha1);
            double C = f / 16 * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha));
            double L = lambda - (1 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));

            lat2 = phi2 * 180 / Math.PI;
            lon2 = lon1 + L * 180 / Math.PI;
        }
    }
}
