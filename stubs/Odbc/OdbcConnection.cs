// Stand-in for System.Data.Odbc.OdbcConnection and OdbcDataAdapter: the ODBC "Microsoft Text Driver" is a
// Windows host and Mono's ODBC needs a driver manager this machine lacks. The connection string's Dbq names
// the folder; "select * from [file.csv]" reads that CSV file (first row = column names) through the
// System.Data.OleDb stand-in's text source.
using System.Data.Common;
using System.Data.OleDb;

namespace System.Data.Odbc
{
    public sealed class OdbcConnection
    {
        public OdbcConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }
    }

    public sealed class OdbcDataAdapter
    {
        private readonly string selectCommandText;
        private readonly OdbcConnection selectConnection;

        public OdbcDataAdapter(string selectCommandText, OdbcConnection selectConnection)
        {
            this.selectCommandText = selectCommandText;
            this.selectConnection = selectConnection;
        }

        /// <summary>Adds the answer to dataSet as a table named "Table".</summary>
        public int Fill(DataSet dataSet)
        {
            DbConnectionStringBuilder odbc = new DbConnectionStringBuilder(true);
            odbc.ConnectionString = selectConnection.ConnectionString;
            DbConnectionStringBuilder text = new DbConnectionStringBuilder();
            text["Data Source"] = odbc["Dbq"];
            text["Extended Properties"] = "text;HDR=YES";
            DataTable table = new DataTable("Table");
            int count = new OleDbDataAdapter(selectCommandText, text.ConnectionString).Fill(table);
            dataSet.Tables.Add(table);
            return count;
        }
    }
}
