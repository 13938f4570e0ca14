/*
 * Builds OleDb connection strings for Access files and runs queries and write-backs through them.
 * Query failures are logged and yield an empty table instead of an exception, so callers can fall
 * back to defaults. GetConnectToDB_Config joins the system config folder with a fixed relative
 * path and formats it with GetConnectStringByCollection. GetHistoryMarkTable first reads a
 * connection string from the XML file at strConn, then queries through GetCommanRecordSetBySql and
 * merges the rows into the caller's table. SetDataTableToAcess sends a table's pending changes
 * back through commands generated from strSql.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 配置数据库（Access文件，经OleDb读写）。
    /// 读不到数据库时查询得到空表，调用方按空表取默认值。
    /// </summary>
    public partial class CommonFunc
    {
        /// <summary>
        /// 配置数据库 RevitSystem\Config\RevitToolBox.accdb 的连接字符串
        /// </summary>
        public static string GetConnectToDB_Config()
        {
            return GetConnectStringByCollection(GetSystemConfigFilePath() + @"\RevitSystem\Config\RevitToolBox.accdb");
        }

        /// <summary>
        /// Access文件的OleDb连接字符串
        /// </summary>
        public static string GetConnectStringByCollection(string strFilePath)
        {
            // The path goes into Data Source exactly as given, and the ACE 12.0 provider must be
            // installed for any connection to open.
            return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + strFilePath + ";Persist Security Info=False;";
        }

        /// <summary>
        /// 执行查询；连接不上或查询出错时返回空表
        /// </summary>
        public static DataTable GetCommanRecordSetBySql(string strSql, string strConnect)
        {
            DataTable dtTable = new DataTable();
            try
            {
                using (OleDbConnection connection = new OleDbConnection(strConnect))
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, connection))
                {
                    // Fill opens the closed connection itself and closes it afterwards, so no
                    // explicit Open is needed.
                    adapter.Fill(dtTable);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so the caller gets whatever rows Fill added before
                // the failure, usually none.
                JALNENIA.BIM.RevitCommonLib.Log.WriteLog("查询配置数据库失败，" + ex.Message);
            }
            return dtTable;
        }

        /// <summary>
        /// 以连接配置文件（strConn，DataSet XML中的ConnectString）所指的数据库执行查询，结果填入dtTable；
        /// 读不到时dtTable不变
        /// </summary>
        public static void GetHistoryMarkTable(string strSql, DataTable dtTable)
        {
            // This stays empty when the file is missing, unreadable or has no ConnectString
            // column. The query then fails inside GetCommanRecordSetBySql, is logged there, and
            // leaves dtTable as it was.
            string strConnect = "";
            try
            {
                if (File.Exists(strConn))
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(strConn);
                    // Only the first row of the first table in the XML is read.
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Columns.Contains("ConnectString"))
                    {
                        strConnect = ds.Tables[0].Rows[0]["ConnectString"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                JALNENIA.BIM.RevitCommonLib.Log.WriteLog("读取连接配置失败，" + ex.Message);
            }
            // Merge updates rows whose primary key matches and appends the others; an empty result
            // adds nothing.
            dtTable.Merge(GetCommanRecordSetBySql(strSql, strConnect));
        }

        /// <summary>
        /// 把表中的修改写回数据库（按strSql的表生成更新语句）；失败时返回false，strFailerror为错误信息
        /// </summary>
        public static bool SetDataTableToAcess(string strSql, string strConnect, DataTable dtTable, out string strFailerror, object objParam)
        {
            strFailerror = "";
            try
            {
                using (OleDbConnection connection = new OleDbConnection(strConnect))
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, connection))
                using (OleDbCommandBuilder builder = new OleDbCommandBuilder(adapter))
                {
                    // OleDbCommandBuilder can only generate UPDATE and DELETE when strSql's result
                    // has a primary key or unique column. Only rows marked Added, Modified or
                    // Deleted are sent.
                    adapter.Update(dtTable);
                }
                return true;
            }
            catch (Exception ex)
            {
                strFailerror = ex.Message;
                return false;
            }
        }
    }
}
