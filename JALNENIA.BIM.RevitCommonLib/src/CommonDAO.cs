/*
 * Runs SQL Server statements for the configuration readers. GetRecords fills a DataSet from a
 * query, and ExecNorsql runs a statement with optional parameters. Each call uses and disposes its
 * own connection, and any exception becomes a null or false result.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 配置数据库的读写（SQL Server）。
    /// </summary>
    public static class CommonDAO
    {
        /// <summary>
        /// 执行查询；连接不上或查询出错时返回null。
        /// </summary>
        public static DataSet GetRecords(string strConnect, string strSQL)
        {
            try
            {
                // Fill opens the closed connection itself and closes it again, so no Open call is
                // needed here.
                using (SqlConnection connection = new SqlConnection(strConnect))
                using (SqlDataAdapter adapter = new SqlDataAdapter(strSQL, connection))
                {
                    DataSet ds = new DataSet();
                    adapter.Fill(ds);
                    return ds;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 执行非查询语句（可带参数）；失败时返回false，strFailerror为错误信息。
        /// </summary>
        public static bool ExecNorsql(string strConnect, string strSQL, out string strFailerror, params SqlParameter[] parameters)
        {
            // Assigned first so the out parameter is set on every path; it stays empty on success.
            strFailerror = "";
            try
            {
                using (SqlConnection connection = new SqlConnection(strConnect))
                using (SqlCommand command = new SqlCommand(strSQL, connection))
                {
                    // With no parameters given, params passes an empty array and nothing is added.
                    command.Parameters.AddRange(parameters);
                    connection.Open();
                    command.ExecuteNonQuery();
                    return true;
                }
            }
            catch (Exception ex)
            {
                strFailerror = ex.Message;
                return false;
            }
        }
    }
}
