// Part of the System.Data.OleDb stand-in (see OleDbConnection.cs): reads the cells of an Excel sheet (NPOI)
// or a CSV file into rows, and rows into a DataTable the way the Jet/ACE providers present them.
using System.Collections.Generic;
using System.IO;
using System.Text;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    internal static class OleDbSourceReader
    {
        /// <summary>The used range of a sheet (first to last row and column holding a value), one object[]
        /// a row: double, DateTime, bool, string, or null for an empty cell.</summary>
        internal static List<object[]> ReadSheet(ISheet sheet)
        {
            int firstRow = -1, lastRow = -1, firstColumn = int.MaxValue, lastColumn = -1;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                foreach (ICell cell in row)
                {
                    if (CellValue(cell) != null)
                    {
                        if (firstRow < 0)
                        {
                            firstRow = r;
                        }
                        lastRow = r;
                        firstColumn = Math.Min(firstColumn, cell.ColumnIndex);
                        lastColumn = Math.Max(lastColumn, cell.ColumnIndex);
                    }
                }
            }
            List<object[]> rows = new List<object[]>();
            for (int r = firstRow; r >= 0 && r <= lastRow; r++)
            {
                IRow row = sheet.GetRow(r);
                object[] values = new object[lastColumn - firstColumn + 1];
                for (int c = firstColumn; row != null && c <= lastColumn; c++)
                {
                    ICell cell = row.GetCell(c);
                    values[c - firstColumn] = cell == null ? null : CellValue(cell);
                }
                rows.Add(values);
            }
            return rows;
        }

        private static object CellValue(ICell cell)
        {
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        return cell.DateCellValue;
                    }
                    return cell.NumericCellValue;
                case CellType.String:
                    string text = cell.StringCellValue;
                    return text == "" ? null : text;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return null;
            }
        }

        /// <summary>The records of a CSV file (comma separated, "..." quoting with "" for a quote and line
        /// breaks allowed inside quotes); an empty unquoted field is null, blank lines are skipped. The file
        /// is UTF-8 (with or without BOM) or else the Chinese ANSI code page 936, as Windows writes it.</summary>
        internal static List<object[]> ReadCsv(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            string text;
            try
            {
                text = new UTF8Encoding(false, true).GetString(bytes);
            }
            catch (DecoderFallbackException)
            {
                text = Encoding.GetEncoding(936).GetString(bytes);
            }
            text = text.TrimStart('\uFEFF');

            List<object[]> rows = new List<object[]>();
            List<object> fields = new List<object>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false, quoted = false;
            for (int i = 0; i <= text.Length; i++)
            {
                char ch = i < text.Length ? text[i] : '\n';
                if (inQuotes && i < text.Length)
                {
                    if (ch != '"')
                    {
                        field.Append(ch);
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else if (ch == '"')
                {
                    inQuotes = quoted = true;
                }
                else if (ch == ',' || ch == '\n')
                {
                    fields.Add(field.Length == 0 && !quoted ? null : field.ToString());
                    field.Length = 0;
                    quoted = false;
                    if (ch == '\n')
                    {
                        if (fields.Count > 1 || fields[0] != null)
                        {
                            rows.Add(fields.ToArray());
                        }
                        fields.Clear();
                    }
                }
                else if (ch != '\r')
                {
                    field.Append(ch);
                }
            }
            return rows;
        }

        /// <summary>Rows to a table: with header the first row names the columns (a blank or repeated name
        /// becomes F1, F2, ... by position, '.' becomes '#' as in Jet), else all are F1, F2, .... A column
        /// whose values all have one type keeps it (double, DateTime, bool); a mixed column is text.</summary>
        internal static DataTable ToDataTable(List<object[]> rows, bool header)
        {
            int width = 0;
            foreach (object[] row in rows)
            {
                width = Math.Max(width, row.Length);
            }
            int first = header ? 1 : 0;
            DataTable table = new DataTable();
            for (int c = 0; c < width; c++)
            {
                string name = header && rows.Count > 0 && c < rows[0].Length ? Convert.ToString(rows[0][c]).Trim().Replace('.', '#') : "";
                if (name == "" || table.Columns.Contains(name))
                {
                    name = "F" + (c + 1);
                }
                Type type = null;
                for (int r = first; r < rows.Count; r++)
                {
                    object value = c < rows[r].Length ? rows[r][c] : null;
                    if (value != null)
                    {
                        type = type == null || type == value.GetType() ? value.GetType() : typeof(string);
                    }
                }
                table.Columns.Add(name, type ?? typeof(string));
            }
            for (int r = first; r < rows.Count; r++)
            {
                DataRow row = table.NewRow();
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] != null)
                    {
                        row[c] = table.Columns[c].DataType == typeof(string) ? Convert.ToString(rows[r][c]) : rows[r][c];
                    }
                }
                table.Rows.Add(row);
            }
            table.AcceptChanges();
            return table;
        }
    }
}
