// Stand-in for System.Data.OleDb.OleDbCommand and OleDbDataAdapter (see OleDbConnection.cs): the command
// carries the SQL to the stand-in connection, the adapter fills a DataTable with the answer.

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        /// <summary>Runs INSERT, CREATE TABLE, ... on an Access (SQLite) source; the connection must be open.</summary>
        public int ExecuteNonQuery()
        {
            return Connection.Execute(CommandText, parameters.Values);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Named parameters (@p0 …), handed to SQLite under the same names.</summary>
    public sealed class OleDbParameterCollection
    {
        internal readonly Collections.Generic.List<Collections.Generic.KeyValuePair<string, object>> Values =
            new Collections.Generic.List<Collections.Generic.KeyValuePair<string, object>>();

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(new Collections.Generic.KeyValuePair<string, object>(parameterName, value ?? DBNull.Value));
        }
    }

    public sealed class OleDbDataAdapter
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectCommand = new OleDbCommand(selectCommandText, new OleDbConnection(selectConnectionString));
        }

        public OleDbCommand SelectCommand { get; set; }

        /// <summary>Adds the rows of the select (and its columns, when the table has none yet) to dataTable;
        /// a closed connection is opened for the fill and closed again.</summary>
        public int Fill(DataTable dataTable)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool opened = connection.State != ConnectionState.Open;
            if (opened)
            {
                connection.Open();
            }
            try
            {
                DataTable result = connection.Select(SelectCommand.CommandText);
                dataTable.Load(result.CreateDataReader());
                return result.Rows.Count;
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }
    }
}
