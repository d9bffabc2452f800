using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace EXCEL转KML高级模式通用版本改版
{
    /// <summary>
    /// Converts a GIS file to another format with GDAL's ogr2ogr program (on PATH).
    /// </summary>
    public class ogr2ogr
    {
        /// <summary>
        /// The output formats; each Description is the OGR driver name that ogr2ogr -f takes.
        /// </summary>
        public enum filetype
        {
            [Description("ESRI Shapefile")]
            shp,
            [Description("DXF")]
            dxf,
            [Description("GML")]
            gml,
            [Description("GPX")]
            gpx,
            [Description("MapInfo File")]
            mapinfo
        }

        /// <summary>
        /// The driver name of a format, from its Description.
        /// </summary>
        public string GetEnumDescription(filetype value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes[0].Description;
        }

        /// <summary>
        /// Runs "ogr2ogr -f driver outPath inPath" and waits until it ends.
        /// </summary>
        public void convertGisFile(string driver, string outPath, string inPath)
        {
            ProcessStartInfo info = new ProcessStartInfo("ogr2ogr", "-f \"" + driver + "\" \"" + outPath + "\" \"" + inPath + "\"");
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            // GDAL's LIBKML reader gives every KML layer the geometry type "unknown", on which the GPX
            // writer makes no layer (an empty .gpx); the plain KML reader gives the placemarks' type.
            info.EnvironmentVariables["GDAL_SKIP"] = "LIBKML";
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
            }
        }
    }
}
