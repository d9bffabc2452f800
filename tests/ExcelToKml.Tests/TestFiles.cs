using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace ExcelToKml.Tests
{
    /// <summary>Files the tests write and read: temp folders, workbooks, KMZ archives, KML coordinates.</summary>
    public static class TestFiles
    {
        public static readonly XNamespace K = "http://www.opengis.net/kml/2.2";

        /// <summary>A new empty folder under the temp folder, named prefix and a GUID.</summary>
        public static string NewFolder(string prefix)
        {
            string dir = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The path of a file named name in a new folder (the file is not made).</summary>
        public static string TempFile(string prefix, string name)
        {
            return Path.Combine(NewFolder(prefix), name);
        }

        /// <summary>An empty workbook of the path's format: .xlsx is XSSF, anything else HSSF (.xls).</summary>
        public static IWorkbook NewWorkbook(string path)
        {
            return path.EndsWith(".xlsx") ? new XSSFWorkbook() : (IWorkbook)new HSSFWorkbook();
        }

        /// <summary>Adds a sheet holding the rows from its first row on: a string as text, any other value as a number.</summary>
        public static void AddSheet(IWorkbook book, string name, params object[][] rows)
        {
            ISheet sheet = book.CreateSheet(name);
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] is string s) row.CreateCell(c).SetCellValue(s);
                    else row.CreateCell(c).SetCellValue(Convert.ToDouble(rows[r][c], CultureInfo.InvariantCulture));
                }
            }
        }

        public static string Save(IWorkbook book, string path)
        {
            using (var fs = File.Create(path)) book.Write(fs);
            return path;
        }

        /// <summary>A workbook of one sheet, Sheet1, holding the rows (the first is usually the header); gives back path.</summary>
        public static string Workbook(string path, params object[][] rows)
        {
            IWorkbook book = NewWorkbook(path);
            AddSheet(book, "Sheet1", rows);
            return Save(book, path);
        }

        /// <summary>Every entry of a zip (KMZ) by name, with its bytes.</summary>
        public static Dictionary<string, byte[]> ReadZip(string path)
        {
            var entries = new Dictionary<string, byte[]>();
            using (var zip = Ionic.Zip.ZipFile.Read(path))
                foreach (var e in zip)
                {
                    var ms = new MemoryStream();
                    e.Extract(ms);
                    entries[e.FileName] = ms.ToArray();
                }
            return entries;
        }

        /// <summary>The KMZ's one KML (DotNetZip writes Chinese entry names as '?', so found by extension).</summary>
        public static XDocument KmlOf(Dictionary<string, byte[]> kmz)
        {
            return XDocument.Load(new MemoryStream(kmz.Single(e => e.Key.EndsWith(".kml")).Value));
        }

        /// <summary>The names of a KML's placemarks, in order.</summary>
        public static string[] Names(XDocument doc)
        {
            return doc.Descendants(K + "Placemark").Select(p => (string)p.Element(K + "name")).ToArray();
        }

        /// <summary>The first coordinates text in each element of the kind (Point, LineString, outerBoundaryIs…), in order.</summary>
        public static string[] Coordinates(XDocument doc, string geometry)
        {
            return doc.Descendants(K + geometry).Select(g => g.Descendants(K + "coordinates").First().Value).ToArray();
        }

        /// <summary>The tuples of a coordinates text, which spaces and line breaks part.</summary>
        public static string[] Tuples(string coordinates)
        {
            return coordinates.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>The numbers of one tuple "lon,lat[,alt]".</summary>
        public static double[] Numbers(string tuple)
        {
            return tuple.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>A coordinates text as its points, each the numbers of its tuple.</summary>
        public static double[][] Points(string coordinates)
        {
            return Tuples(coordinates).Select(Numbers).ToArray();
        }
    }
}
