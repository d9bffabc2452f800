using System.Data;
using System.Net;
using System.Text.RegularExpressions;

namespace KML处理专家
{
    /// <summary>
    /// Turns an HTML table, pasted as text, into a table that the window shows and then saves to
    /// Excel with Export.toExcel.
    /// </summary>
    public static class htmltableToExcel
    {
        /// <summary>The table the last ExportHtmlTableToExcel call read.</summary>
        public static DataTable dt;

        /// <summary>
        /// Reads the first &lt;table&gt; of the text (the whole text when there is none): one row per
        /// &lt;tr&gt;, one column per &lt;td&gt; or &lt;th&gt;. A first row made of &lt;th&gt; cells
        /// gives the column names; otherwise the columns are Column1, Column2, ... and every row is
        /// data. Cell text is the cell's markup without tags, entities decoded, spaces collapsed.
        /// </summary>
        public static void ExportHtmlTableToExcel(string html)
        {
            dt = new DataTable();
            Match table = Regex.Match(html, @"<table[^>]*>(.*?)</table>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            string body = table.Success ? table.Groups[1].Value : html;
            bool first = true;
            foreach (Match tr in Regex.Matches(body, @"<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                MatchCollection cells = Regex.Matches(tr.Groups[1].Value, @"<t([dh])[^>]*>(.*?)</t[dh]>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                if (first && cells.Count > 0 && cells[0].Groups[1].Value.ToLower() == "h")
                {
                    foreach (Match th in cells)
                    {
                        string name = CellText(th.Groups[2].Value);
                        string unique = name;
                        for (int k = 1; name.Length > 0 && dt.Columns.Contains(unique); k++)
                        {
                            unique = name + k;
                        }
                        dt.Columns.Add(unique, typeof(string));
                    }
                    first = false;
                    continue;
                }
                first = false;
                while (dt.Columns.Count < cells.Count)
                {
                    dt.Columns.Add("Column" + (dt.Columns.Count + 1), typeof(string));
                }
                DataRow row = dt.NewRow();
                for (int j = 0; j < cells.Count; j++)
                {
                    row[j] = CellText(cells[j].Groups[2].Value);
                }
                dt.Rows.Add(row);
            }
        }

        private static string CellText(string markup)
        {
            string text = Regex.Replace(markup, @"<[^>]*>", " ");
            text = WebUtility.HtmlDecode(text);
            return Regex.Replace(text, @"\s+", " ").Trim();
        }
    }
}
