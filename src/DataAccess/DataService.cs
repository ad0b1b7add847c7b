/*
 * Runs raw SQL against one connection string: oDataSet fills a DataSet from a query, and DataSave
 * runs a statement and reports whether any row changed. Each call opens and closes its own
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace BRAVETIX.DataAccess
{
    /// <summary>
    /// 用 SQL 语句访问数据库
    /// </summary>
    public class DataService
    {
        private string connectionString;

        public DataService(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// 执行查询，返回数据集
        /// </summary>
        public DataSet oDataSet(string sql)
        {
            return oDataSet(sql, new SqlParameter[0]);
        }

        /// <summary>
        /// 执行带参数的查询，返回数据集
        /// </summary>
        public DataSet oDataSet(string sql, SqlParameter[] parms)
        {
            DataSet ds = new DataSet();
            // Fill opens and closes the connection itself. SqlException is not caught here, and
            // null parameter values are not turned into DBNull.
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connectionString))
            {
                adapter.SelectCommand.Parameters.AddRange(parms);
                adapter.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// 执行语句，至少影响一行时返回 true
        /// </summary>
        public bool DataSave(string sql)
        {
            return DataSave(sql, new SqlParameter[0]);
        }

        /// <summary>
        /// 执行带参数的语句，至少影响一行时返回 true；服务器报错时返回 false。
        /// 值为 null 的参数按数据库 NULL 传送
        /// </summary>
        public bool DataSave(string sql, SqlParameter[] parms)
        {
            // This changes the caller's parameter objects in place. A SqlParameter already added
            // to another command cannot be added again, so each call needs fresh parameters.
            foreach (SqlParameter parm in parms)
            {
                if (parm.Value == null)
                {
                    parm.Value = DBNull.Value;
                }
            }
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddRange(parms);
                    conn.Open();
                    // An UPDATE matching three rows returns 3, giving true; one matching none, or
                    // a statement run with NOCOUNT on (which returns -1), gives false.
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
            catch (SqlException)
            {
                return false;
            }
        }
    }
}
