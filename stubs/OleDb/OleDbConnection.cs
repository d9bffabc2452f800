// Stand-in for System.Data.OleDb.OleDbConnection (with OleDbSchemaGuid and OleDbException): the OLE DB
// providers (Jet 4.0, ACE 12.0) are Windows hosts, and Mono's own OleDbConnection throws even when created.
// This class is compiled into the program, so it is used instead of the framework's (warning CS0436).
// It reads the data source named in the connection string itself:
//   - an Excel workbook (.xls/.xlsx, or "Excel" in Extended Properties) through NPOI: each sheet is a table
//     named "<sheet>$", the first row gives the column names when HDR=YES (the default), else F1, F2, ...;
//   - a text source ("text" in Extended Properties, Data Source = a folder): each .csv/.txt/.tab/.asc file
//     of the folder is a table named like the Jet text driver does ("a#csv"; "a.csv" is accepted too);
//   - anything else (an .mdb Access file) is an SQLite database file at that path: SQL goes to
//     System.Data.SQLite as written.
// Excel and text tables answer "select * from [table]".
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        private static readonly Regex selectAll = new Regex(
            @"^\s*select\s+\*\s+from\s+(?:\[(?<t>[^\]]*)\]|`(?<t>[^`]*)`|(?<t>[^\s;]+))\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private ConnectionState state = ConnectionState.Closed;
        private string source;          // the Data Source, with '\' turned into '/' on Linux
        private bool header;            // HDR=YES
        private IWorkbook workbook;     // Excel source while open
        private bool text;              // text (CSV folder) source
        private SQLiteConnection sqlite; // Access source while open

        public OleDbConnection()
        {
            ConnectionString = "";
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// The string is parsed only when Open runs, so a malformed value fails there; the
        /// framework's OleDbConnection parses it when it is set and throws ArgumentException at
        /// once.
        /// </summary>
        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return state; }
        }

        /// <summary>
        /// The state is not checked, so calling Open on an open connection parses the string and
        /// opens the source again; the framework's OleDbConnection throws InvalidOperationException
        /// instead.
        /// </summary>
        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            source = builder.ContainsKey("Data Source") ? builder["Data Source"].ToString() : "";
            if (Path.DirectorySeparatorChar == '/')
            {
                source = source.Replace('\\', '/');
            }
            string extended = builder.ContainsKey("Extended Properties") ? builder["Extended Properties"].ToString() : "";
            Match hdr = Regex.Match(extended, @"HDR\s*=\s*(\w+)", RegexOptions.IgnoreCase);
            header = !hdr.Success || hdr.Groups[1].Value.Equals("yes", StringComparison.OrdinalIgnoreCase);
            string extension = Path.GetExtension(source).ToLowerInvariant();
            text = extended.IndexOf("text", StringComparison.OrdinalIgnoreCase) >= 0;
            if (text)
            {
                if (!Directory.Exists(source))
                {
                    throw new OleDbException("'" + source + "' is not a valid path.", null);
                }
            }
            else if (!File.Exists(source))
            {
                throw new OleDbException("Could not find file '" + source + "'.", null);
            }
            else if (extended.IndexOf("excel", StringComparison.OrdinalIgnoreCase) >= 0 || extension.StartsWith(".xls"))
            {
                using (FileStream stream = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    workbook = WorkbookFactory.Create(stream);
                }
            }
            else
            {
                SQLiteConnectionStringBuilder sqliteBuilder = new SQLiteConnectionStringBuilder();
                sqliteBuilder.DataSource = source;
                sqlite = new SQLiteConnection(sqliteBuilder.ToString());
                sqlite.Open();
            }
            state = ConnectionState.Open;
        }

        public void Close()
        {
            if (sqlite != null)
            {
                sqlite.Dispose();
            }
            sqlite = null;
            workbook = null;
            state = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>Tables: TABLE_NAME, TABLE_TYPE (restrictions: catalog, schema, table, type).
        /// Columns: TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION (restrictions: catalog, schema, table, column).</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            string tableName = Restriction(restrictions, 2);
            DataTable result = new DataTable();
            result.Columns.Add("TABLE_CATALOG", typeof(string));
            result.Columns.Add("TABLE_SCHEMA", typeof(string));
            result.Columns.Add("TABLE_NAME", typeof(string));
            if (schema == OleDbSchemaGuid.Tables)
            {
                result.TableName = "Tables";
                result.Columns.Add("TABLE_TYPE", typeof(string));
                string tableType = Restriction(restrictions, 3);
                foreach (string[] table in ListTables())
                {
                    if ((tableName == null || tableName == table[0])
                        && (tableType == null || tableType.Equals(table[1], StringComparison.OrdinalIgnoreCase)))
                    {
                        result.Rows.Add(null, null, table[0], table[1]);
                    }
                }
                return result;
            }
            if (schema == OleDbSchemaGuid.Columns)
            {
                result.TableName = "Columns";
                result.Columns.Add("COLUMN_NAME", typeof(string));
                result.Columns.Add("ORDINAL_POSITION", typeof(long));
                string columnName = Restriction(restrictions, 3);
                foreach (string[] table in ListTables())
                {
                    if (tableName != null && tableName != table[0])
                    {
                        continue;
                    }
                    DataTable columns;
                    if (sqlite != null)
                    {
                        columns = new DataTable();
                        new SQLiteDataAdapter("select * from \"" + table[0].Replace("\"", "\"\"") + "\" limit 0", sqlite).Fill(columns);
                    }
                    else
                    {
                        columns = ReadTable(table[0]);
                    }
                    foreach (DataColumn column in columns.Columns)
                    {
                        if (columnName == null || columnName == column.ColumnName)
                        {
                            result.Rows.Add(null, null, table[0], column.ColumnName, (long)column.Ordinal + 1);
                        }
                    }
                }
                return result;
            }
            // Only these two rowsets are served here; the framework's OleDbConnection returns any
            // schema rowset the provider supports.
            throw new ArgumentException("The OleDb stand-in serves only the Tables and Columns schemas.");
        }

        public DataTable GetSchema(string collectionName)
        {
            // Any name other than "Columns", an unknown one included, gives the Tables rowset; the
            // framework's GetSchema throws ArgumentException for a collection it does not define.
            return GetOleDbSchemaTable(collectionName == "Columns" ? OleDbSchemaGuid.Columns : OleDbSchemaGuid.Tables, null);
        }

        internal DataTable Select(string sql)
        {
            CheckOpen();
            DataTable result = new DataTable();
            if (sqlite != null)
            {
                try
                {
                    new SQLiteDataAdapter(sql, sqlite).Fill(result);
                }
                catch (SQLiteException e)
                {
                    throw new OleDbException(e.Message, e);
                }
                return result;
            }
            Match match = selectAll.Match(sql);
            if (!match.Success)
            {
                throw new OleDbException("The OleDb stand-in reads Excel and text tables only with 'select * from [table]': " + sql, null);
            }
            return ReadTable(match.Groups["t"].Value);
        }

        internal int Execute(string sql, Collections.Generic.IEnumerable<Collections.Generic.KeyValuePair<string, object>> parameters)
        {
            CheckOpen();
            if (sqlite == null)
            {
                throw new OleDbException("The OleDb stand-in reads Excel and text sources only.", null);
            }
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(sql, sqlite))
                {
                    foreach (Collections.Generic.KeyValuePair<string, object> p in parameters)
                    {
                        command.Parameters.AddWithValue(p.Key, p.Value);
                    }
                    return command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException e)
            {
                throw new OleDbException(e.Message, e);
            }
        }

        private void CheckOpen()
        {
            if (state != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
        }

        private static string Restriction(object[] restrictions, int index)
        {
            return restrictions != null && restrictions.Length > index ? restrictions[index] as string : null;
        }

        /// <summary>{ name, type } of each table, sorted by name as the providers list them.</summary>
        private List<string[]> ListTables()
        {
            CheckOpen();
            List<string[]> tables = new List<string[]>();
            if (sqlite != null)
            {
                using (SQLiteCommand command = new SQLiteCommand(
                    "select name, type from sqlite_master where type in ('table', 'view') and name not like 'sqlite_%' order by name", sqlite))
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        tables.Add(new string[] { reader.GetString(0), reader.GetString(1).ToUpperInvariant() });
                    }
                }
                return tables;
            }
            if (text)
            {
                foreach (string file in Directory.GetFiles(source))
                {
                    string extension = Path.GetExtension(file).ToLowerInvariant();
                    if (extension == ".csv" || extension == ".txt" || extension == ".tab" || extension == ".asc")
                    {
                        tables.Add(new string[] { Path.GetFileNameWithoutExtension(file) + "#" + extension.Substring(1), "TABLE" });
                    }
                }
            }
            else
            {
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    tables.Add(new string[] { workbook.GetSheetName(i) + "$", "TABLE" });
                }
            }
            tables.Sort(delegate (string[] a, string[] b) { return StringComparer.OrdinalIgnoreCase.Compare(a[0], b[0]); });
            return tables;
        }

        /// <summary>The whole of one Excel or text table.</summary>
        private DataTable ReadTable(string name)
        {
            name = name.Trim().Trim('\'');
            List<object[]> rows;
            if (text)
            {
                int hash = name.LastIndexOf('#');
                string file = Path.Combine(source, hash < 0 ? name : name.Substring(0, hash) + "." + name.Substring(hash + 1));
                if (!File.Exists(file))
                {
                    throw new OleDbException("The Microsoft Jet database engine could not find the object '" + name + "'.", null);
                }
                rows = OleDbSourceReader.ReadCsv(file);
            }
            else
            {
                ISheet sheet = workbook.GetSheet(name.EndsWith("$") ? name.Substring(0, name.Length - 1) : name);
                if (sheet == null)
                {
                    throw new OleDbException("The Microsoft Access database engine could not find the object '" + name + "'.", null);
                }
                rows = OleDbSourceReader.ReadSheet(sheet);
            }
            DataTable table = OleDbSourceReader.ToDataTable(rows, header);
            table.TableName = name;
            return table;
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
