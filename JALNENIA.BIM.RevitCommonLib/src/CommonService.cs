/*
 * Reads a connection string from a DataSet XML file, falling back to an empty string.
 */
using System.Data;
using System.IO;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 数据库连接的配置。
    /// </summary>
    public static class CommonService
    {
        /// <summary>
        /// 连接配置文件（DataSet XML）第一行的ConnectString；文件不存在或没有该值时为空串。
        /// </summary>
        public static string GetConnectString(string strXmlFile)
        {
            if (!File.Exists(strXmlFile)) return "";

            DataSet ds = new DataSet();
            // ReadXml infers the tables; only the first row of the first table is consulted.
            ds.ReadXml(strXmlFile);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || !ds.Tables[0].Columns.Contains("ConnectString"))
                return "";

            // A DBNull cell also becomes an empty string through ToString.
            return ds.Tables[0].Rows[0]["ConnectString"].ToString();
        }
    }
}
