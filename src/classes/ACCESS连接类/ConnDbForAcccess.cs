/*
 * Runs SQL queries against an Access database file through OleDb and returns each result as a new
 * DataTable; the constructor fixes the file path for every later query.
 */
using System.Data;
using System.Data.OleDb;

namespace ACCESS连接类
{
    /// <summary>
    /// 连接Access数据库(mdb)：用OleDb执行查询，结果以DataTable返回。
    /// </summary>
    public class ConnDbForAcccess
    {
        private readonly string connectionString;

        public ConnDbForAcccess(string mdbPath)
        {
            connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + mdbPath + ";Jet OLEDB:Database Password=";
        }

        /// <summary>执行查询语句，返回结果表</summary>
        public DataTable SelectToDataTable(string sql)
        {
            DataTable dt = new DataTable();
            OleDbDataAdapter adapter = new OleDbDataAdapter(sql, connectionString);
            // Fill opens the connection, runs the query and closes it again, so no connection is
            // held between calls.
            adapter.Fill(dt);
            return dt;
        }
    }
}
