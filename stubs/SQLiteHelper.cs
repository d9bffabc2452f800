// Stand-in for the small SQLiteHelper library (SQLiteHelper, SQLiteTable, SQLiteColumn, ColType) that the
// KML window uses under the namespace System.Data.SQLite: creates, drops and fills tables through
// System.Data.SQLite 2.0.4, the values passed as parameters.
using System.Collections.Generic;
using System.Text;

namespace System.Data.SQLite
{
    public enum ColType
    {
        Text
    }

    public class SQLiteColumn
    {
        internal readonly string name;
        internal readonly ColType type;
        internal readonly bool primaryKey, autoIncrement, notNull;
        internal readonly string defaultValue;

        public SQLiteColumn(string colName, ColType colDataType, bool primaryKey, bool autoIncrement, bool notNull, string defaultValue)
        {
            name = colName;
            type = colDataType;
            this.primaryKey = primaryKey;
            this.autoIncrement = autoIncrement;
            this.notNull = notNull;
            this.defaultValue = defaultValue;
        }
    }

    public class SQLiteTable
    {
        internal readonly string name;
        public List<SQLiteColumn> Columns = new List<SQLiteColumn>();

        public SQLiteTable(string name)
        {
            this.name = name;
        }
    }

    public class SQLiteHelper
    {
        private readonly SQLiteCommand cmd;

        /// <summary>cmd has its Connection set and open.</summary>
        public SQLiteHelper(SQLiteCommand command)
        {
            cmd = command;
        }

        public void DropTable(string table)
        {
            Execute("DROP TABLE IF EXISTS " + Quote(table), null);
        }

        public void CreateTable(SQLiteTable table)
        {
            StringBuilder sql = new StringBuilder("CREATE TABLE " + Quote(table.name) + " (");
            for (int i = 0; i < table.Columns.Count; i++)
            {
                SQLiteColumn column = table.Columns[i];
                sql.Append(i == 0 ? "" : ", ").Append(Quote(column.name)).Append(" ").Append(column.type.ToString().ToUpperInvariant());
                if (column.primaryKey)
                {
                    sql.Append(" PRIMARY KEY");
                }
                if (column.autoIncrement)
                {
                    sql.Append(" AUTOINCREMENT");
                }
                if (column.notNull)
                {
                    sql.Append(" NOT NULL");
                }
                if (!string.IsNullOrEmpty(column.defaultValue))
                {
                    sql.Append(" DEFAULT '").Append(column.defaultValue.Replace("'", "''")).Append("'");
                }
            }
            Execute(sql.Append(")").ToString(), null);
        }

        public void Insert(string tableName, Dictionary<string, object> dic)
        {
            StringBuilder names = new StringBuilder(), values = new StringBuilder();
            int i = 0;
            foreach (string key in dic.Keys)
            {
                names.Append(i == 0 ? "" : ", ").Append(Quote(key));
                values.Append(i == 0 ? "" : ", ").Append("@v").Append(i++);
            }
            Execute("INSERT INTO " + Quote(tableName) + " (" + names + ") VALUES (" + values + ")", dic);
        }

        private void Execute(string sql, Dictionary<string, object> dic)
        {
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            if (dic != null)
            {
                int i = 0;
                foreach (object value in dic.Values)
                {
                    cmd.Parameters.AddWithValue("@v" + i++, value);
                }
            }
            cmd.ExecuteNonQuery();
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
