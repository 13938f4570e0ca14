using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class CommonFunc
    {
        #region 私有属性
        /// <summary>
        /// Static caches shared by every caller. xmlConfigTables and xmlConfigFields are always
        /// assigned together.
        /// </summary>
        private static string strConn = "";
        private static WindowWrapper revitMain = null;
        private static DataTable xmlConfigTables = null;
        private static DataTable xmlConfigFields = null;
        private static bool loadingXmlConfig = false;
        #endregion

        #region 公共属性
        /// <summary>
        /// 系统安装路径
        /// </summary>
        /// <returns></returns>
        public static string GetSystemInstallPath()
        {
            // Path.Combine throws on null, so this throws when GetSystemConfigFilePath finds
            // nothing.
            string str = GetSystemConfigFilePath();
            str = Path.Combine(str, "RevitToolBox");
            return str;
        }

        /// <summary>
        /// 获取系统的RevitSystem目录（Config & Library）
        /// </summary>
        /// <returns></returns>
        public static string GetSystemConfigFilePath()
        {
            // The roaming AppData common folder is tried first. When it exists, the other lookups
            // below never run, even if nothing inside it matches.
            var lzCommonPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Autodesk\Auto-JALNENIA\RevitCommon";

            if (Directory.Exists(lzCommonPath))//如果已经存在该文件夹路径
            {
                // A database directly under the common folder wins over any subfolder.
                var files = Directory.GetFiles(lzCommonPath, @"ConfigRevit\RevitSystem\Config\RevitToolBox.accdb");
                if (files.Length > 0)
                {
                    return string.Format(@"{0}\ConfigRevit", lzCommonPath);
                }

                // Subfolders are tried in enumeration order; the first one holding the database
                // wins.
                foreach (var dir in Directory.GetDirectories(lzCommonPath))
                {
                    var configRevitPath = Path.Combine(dir, "ConfigRevit");
                    if (Directory.Exists(configRevitPath))
                    {
                        files = Directory.GetFiles(configRevitPath, @"RevitSystem\Config\RevitToolBox.accdb");
                        if (files.Length > 0)
                        {
                            return configRevitPath;
                        }

                    }
                }
            }
            else   //如果不存在
            {
                #region 方式1
                /*方式1
                 * 入口程序集文件夹(入口程序集也就是dll之类的文件夹)
                 * 在调试环境下是调试文件的位置
                 * 在发布环境下是发布文件的位置,也就是相对路径里说的".\\"
                 * */

                var currPath = Environment.CurrentDirectory;//取得系统当前目录

                // CurrentDirectory is the process working folder, not the assembly folder.
                var currProPath = Path.Combine(currPath, @"ConfigRevit\RevitSystem\Config");                //拼接成字符串
                // Unlike GetConfigFilePath, this branch checks only that the Config folder exists,
                // not that the database file exists.
                if (Directory.Exists(currProPath))  //如果对应工程文件夹存在
                {
                    return Path.Combine(currPath, @"ConfigRevit");
                }

                var parentPath = Directory.GetParent(currPath);//获取父级目录
                var parentProPath = Path.Combine(parentPath.FullName, @"ConfigRevit\RevitSystem\Config");            //拼接成字符串
                if (Directory.Exists(parentProPath)) //如果父级目录存在对应工程文件夹
                {
                    return Path.Combine(parentPath.FullName, @"ConfigRevit");
                }

                // Siblings of the parent folder are tried in enumeration order; the first match
                // wins.
                var appTopDir = parentPath.Parent;
                if (appTopDir == null)
                    return null;
                foreach (var dir in appTopDir.GetDirectories())
                {
                    var defaultProPath = dir;
                    if (defaultProPath != null)
                    {
                        var pathProPath = Path.Combine(defaultProPath.FullName, @"ConfigRevit\RevitSystem\Config");        //拼接成字符串
                        if (Directory.Exists(pathProPath))  //如果对应工程文件夹存在
                        {
                            return Path.Combine(defaultProPath.FullName, @"ConfigRevit");;
                        }
                    }
                }
                #endregion

                #region 方式2
                // Last resort is the first folder next to the assembly's parent whose name
                // contains "Config". For an assembly in ...\App\Bin, a folder ...\App\Config gives
                // ...\App\Config\ConfigRevit.
                var currDir = (new FileInfo(typeof(CommonFunc).Assembly.Location)).Directory;

                var configPath = currDir.Parent.GetDirectories()?.FirstOrDefault(q => q.Name.Contains("Config"))?.FullName;

                // Directory.Exists(null) is false, so no match falls through to null.
                if (Directory.Exists(configPath))
                {
                    return Path.Combine(configPath, @"ConfigRevit");
                }
                #endregion

            }

            return null;
        }

        /// <summary>
        /// 获取根目录
        /// </summary>
        /// <returns></returns>
        public static string GetInstallPath()
        {
            string str = GetConfigFilePath();
            str = Path.Combine(str, "RevitToolBox");
            return str;
        }

        /// <summary>
        /// 获取ConfigRevit文件夹路径（工程文件夹目录）
        /// </summary>
        /// <returns></returns>
        public static string GetConfigFilePath()
        {
            #region MyRegion 方式1
            /*方式1
             * 入口程序集文件夹(入口程序集也就是dll之类的文件夹)
             * 在调试环境下是调试文件的位置
             * 在发布环境下是发布文件的位置,也就是相对路径里说的".\\"
             * */

            var currPath = Environment.CurrentDirectory;//取得系统当前目录

            var currProPath = Path.Combine(currPath, @"ConfigRevit\RevitSystem\Config\RevitToolBox.accdb");                //拼接成字符串
            if (File.Exists(currProPath))  //如果对应工程文件夹存在
            {
                return Path.Combine(currPath, @"ConfigRevit");
            }

            var parentPath = Directory.GetParent(currPath);//获取父级目录
            var parentProPath = Path.Combine(parentPath.FullName, @"ConfigRevit\RevitSystem\Config\RevitToolBox.accdb");            //拼接成字符串
            if (File.Exists(parentProPath)) //如果父级目录存在对应工程文件夹
            {
                return Path.Combine(parentPath.FullName, @"ConfigRevit");
            }

            var appTopDir = parentPath.Parent;
            if (appTopDir == null)
                return null;
            foreach (var dir in appTopDir.GetDirectories())
            {
                var defaultProPath = dir;
                if (defaultProPath != null)
                {
                    var pathProPath = Path.Combine(defaultProPath.FullName,
                        @"ConfigRevit\RevitSystem\Config\RevitToolBox.accdb");        //拼接成字符串
                    if (File.Exists(pathProPath))  //如果对应工程文件夹存在
                    {
                        return Path.Combine(defaultProPath.FullName, @"ConfigRevit");
                    }
                }
            }
            //完成
            #endregion

            #region 方式2
            var currDir = (new FileInfo(typeof(CommonFunc).Assembly.Location)).Directory;

            var configPath = currDir.Parent.GetDirectories()?.FirstOrDefault(q => q.Name.Contains("Config"))?.FullName;

            if (Directory.Exists(configPath))
            {
                return Path.Combine(configPath, @"ConfigRevit");
            }
            #endregion

            return null;
        }

        /// <summary>
        /// 获取配置文件路径
        /// </summary>
        /// <param name="strTable"></param>
        /// <returns></returns>
        public static string GetConnectXMLFile(string strTable)
        {
            // This default is returned when no configured connection matches. With install root
            // C:\ it is C:\ConfigRevit\RevitSystem\Config\XmlString.xml.
            var path = string.Format(@"{0}ConfigRevit\RevitSystem\Config\XmlString.xml", Path.GetPathRoot(GetSystemInstallPath()));
            if (xmlConfigTables == null)
            {
                if (loadingXmlConfig)
                    return path;
                GetXMLConfigTables();
            }
            var dt = xmlConfigTables;
            var dtf = xmlConfigFields;
            // Quotes are doubled for the Select filter, so a'b becomes a''b. A null name becomes
            // an empty name.
            var filterTable = (strTable ?? "").Replace("'", "''");
            var dtfConfig = dtf.Select("TableName='" + filterTable + "' and FieldName='connection'");
            if (dt != null)
            {
                var dtConfig = dt.Select("Value='" + filterTable + "'");
                if (dtConfig.Length > 0)
                {
                    if (dtfConfig.Length > 0)
                    {
                        // The configured value is used as it stands. It gets the drive root
                        // prefixed only when it contains a backslash and the prefixed file exists,
                        // so ConfigRevit\x.xml with root C:\ becomes C:\ConfigRevit\x.xml.
                        path = dtfConfig[0]["FieldValue"].ToString();
                        var paths = path.Split('\\');
                        var xmlRoot = Path.GetPathRoot(GetSystemInstallPath());
                        if (paths.Length > 1 && File.Exists(xmlRoot + path))
                            path = xmlRoot + path;
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// XML配置表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetXMLConfigTables()
        {
            // Runs the same two queries as GetXMLConfigFields, so either call fills both caches.
            if (xmlConfigTables == null)
            {
                string strtableSql = "SELECT LZTables.id, LZTables.TableType AS Type," +
                                    "LZTables.Value, LZTables.Caption, LZTables.SortIndex," +
                                    "LZTables.Public, LZTables.Remark" +
                                " From LZTables" +
                                " WHERE(LZTables.TableType = 'HISTORYMARK') AND" +
                                    "(LZTables.Public = True)" +
                                " ORDER BY LZTables.SortIndex";
                DataTable tables = new DataTable();
                // This first query runs before strConn is assigned below, so it uses whatever
                // value strConn holds at that moment.
                GetHistoryMarkTable(strtableSql, tables);
                string strfielduseSql = "SELECT LZTables.Value AS TableName," +
                                    "LZTables.SortIndex, LZFields.FieldName," +
                                    "LZFields.FieldValue, LZFields.Nullable," +
                                    "LZFields.Visible, LZFields.[Type] " +
                                 "FROM LZFields INNER JOIN " +
                                        "LZTables " +
                                               "ON LZTables.id = LZFields.TablesID " +
                                "WHERE(LZTables.TableType = 'HISTORYMARK') AND" +
                                    "(LZTables.Public = True)" +
                                "GROUP BY LZTables.Value, LZTables.SortIndex," +
                                    "LZFields.FieldName, LZFields.FieldValue," +
                                    "LZFields.Nullable, LZFields.Visible," +
                                    "LZFields.[Type] " +
                                "ORDER BY LZTables.SortIndex ";
                loadingXmlConfig = true;
                try
                {
                    strConn = GetConnectXMLFile(Variables.LoadConnectHistoryMark);
                }
                finally
                {
                    loadingXmlConfig = false;
                }
                DataTable fields = new DataTable();
                GetHistoryMarkTable(strfielduseSql, fields);
                // The caches are assigned only after both queries finish. A throw leaves them
                // null, and the next call loads again.
                xmlConfigTables = tables;
                xmlConfigFields = fields;
            }
            return xmlConfigTables;
        }

        public static DataTable GetXMLConfigFields()
        {
            if (xmlConfigFields == null)
            {
                string strtableSql = "SELECT LZTables.id, LZTables.TableType AS Type," +
                                   "LZTables.Value, LZTables.Caption, LZTables.SortIndex," +
                                   "LZTables.Public, LZTables.Remark" +
                               " From LZTables" +
                               " WHERE(LZTables.TableType = 'HISTORYMARK') AND" +
                                   "(LZTables.Public = True)" +
                               " ORDER BY LZTables.SortIndex";
                DataTable tables = new DataTable();
                GetHistoryMarkTable(strtableSql, tables);
                string strfielduseSql = "SELECT LZTables.Value AS TableName," +
                                    "LZTables.SortIndex, LZFields.FieldName," +
                                    "LZFields.FieldValue, LZFields.Nullable," +
                                    "LZFields.Visible, LZFields.[Type] " +
                                 "FROM LZFields INNER JOIN " +
                                        "LZTables " +
                                               "ON LZTables.id = LZFields.TablesID " +
                                "WHERE(LZTables.TableType = 'HISTORYMARK') AND" +
                                    "(LZTables.Public = True)" +
                                "GROUP BY LZTables.Value, LZTables.SortIndex," +
                                    "LZFields.FieldName, LZFields.FieldValue," +
                                    "LZFields.Nullable, LZFields.Visible," +
                                    "LZFields.[Type] " +
                                "ORDER BY LZTables.SortIndex ";
                strConn = GetConnectXMLFile(Variables.LoadConnectHistoryMark);
                DataTable fields = new DataTable();
                GetHistoryMarkTable(strfielduseSql, fields);
                xmlConfigTables = tables;
                xmlConfigFields = fields;
            }
            return xmlConfigFields;
        }

        public static string GetRibbonMenuFile()
        {
            // When GetConfigFilePath returns null, the concatenation leaves only the relative
            // suffix.
            return GetConfigFilePath() + @"\RevitSystem\Config\RevitToolBox.accdb";
        }


        /// <summary>
        /// 根据项目名取得数据库文件路径
        /// </summary>
        /// <param name="strTable"></param>
        /// <returns></returns>
        internal static DataTable GetTableData(string strTable)
        {
            string strConn = GetConnectToDB_Config();
            // Closing brackets are doubled inside the brackets, so a]b becomes [a]]b]. A null name
            // gives [].
            string strtableSql = "select * from [" + (strTable ?? "").Replace("]", "]]") + "]";
            DataTable dtTable = GetCommanRecordSetBySql(strtableSql, strConn);
            return dtTable;
        }

        /// <summary>
        /// 获取层高配置表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetCengGaoConfig()
        {
            string strtableSql = "select * from LZ_ConfigRevit_CengGaoindex";
            string strConn = GetConnectToDB_Config();
            DataTable dtTable = GetCommanRecordSetBySql(strtableSql, strConn);
            return dtTable;
        }

        /// <summary>
        /// 获取GridXConfig配置表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetGridXConfig()
        {
            var strtableSql = string.Format("select * from LZ_ConfigRevit_GridXindex order by SortIndex");
            var strConn = GetConnectToDB_Config();
            var dtTable = GetCommanRecordSetBySql(strtableSql, strConn);
            return dtTable;
        }

        /// <summary>
        /// 获取GridYConfig配置表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetGridYConfig()
        {
            var strtableSql = string.Format("select * from LZ_ConfigRevit_GridYindex order by SortIndex");
            var strConn = GetConnectToDB_Config();
            var dtTable = GetCommanRecordSetBySql(strtableSql, strConn);
            return dtTable;
        }

        public static DataTable GetArcGridAngleConfig()
        {
            var strtableSql = string.Format("select SortIndex,AngleValue from LZ_ConfigRevit_ArcGridAngleindex ");
            var strConn = GetConnectToDB_Config();
            var dtTable = GetCommanRecordSetBySql(strtableSql, strConn);
            return dtTable;
        }

        public static string GetFamilyPathConfig()
        {
            string strtableSql = "select * from LZConfig where LZName='FamilyPath'";
            string strConn = GetConnectToDB_Config();
            DataTable dtTable = GetCommanRecordSetBySql(strtableSql, strConn);
            // Gives "" when there is no FamilyPath row. A DBNull value also turns into "".
            if (dtTable.Rows.Count > 0)
            {
                return dtTable.Rows[0]["LZValue"].ToString();
            }
            else
            {
                return "";
            }
        }

        public static string GetWorkPathConfig()
        {
            string strtableSql = "select * from LZConfig where LZName='WorkPath'";
            string strConn = GetConnectToDB_Config();
            DataTable dtTable = GetCommanRecordSetBySql(strtableSql, strConn);
            if (dtTable.Rows.Count > 0)
            {
                return dtTable.Rows[0]["LZValue"].ToString();
            }
            else
            {
                return "";
            }
        }

        public static bool SetFamilyPath(string strPath, out string strFailerror)
        {
            // ntype 1 selects nameConfigpath[0] and 2 selects nameConfigpath[1].
            return SavePathToDB(strPath, 1, out strFailerror);
        }

        public static bool SetWorkPath(string strPath, out string strFailerror)
        {
            return SavePathToDB(strPath, 2, out strFailerror);
        }

        internal static bool SavePathToDB(string strPath, int ntype, out string strFailerror)
        {
            // ntype is a 1-based index into nameConfigpath. Zero or a value above its length
            // throws.
            string strtableSql = "select * from LZConfig where LZName='" + Variables.nameConfigpath[ntype - 1] + "'";
            // Writes go to Config.accdb in the folder that GetConfigFilePath finds.
            string strConn = GetConnectStringByCollection(GetConfigFilePath() + @"\RevitSystem\Config\Config.accdb");
            DataTable dtTable = GetCommanRecordSetBySql(strtableSql, strConn);
            if (dtTable.Rows.Count > 0)
            {
                // Only the first row with the name is changed; any duplicate rows keep their old
                // value.
                dtTable.Rows[0]["LZValue"] = strPath;
                return SetDataTableToAcess(strtableSql, strConn, dtTable, out strFailerror,
                    null);
            }
            else
            {
                strFailerror = "没有路径配置";
                return false;
            }
        }

        /// <summary>
        /// 获取RevitMian对象
        /// </summary>
        /// <returns></returns>
        public static WindowWrapper GetRevitMain()
        {
            // The main window handle is taken once and cached. If the first call comes before the
            // process has a main window, MainWindowHandle is zero and that zero stays cached.
            if (revitMain == null)
            {
                // Revit3 获取主窗体
                IntPtr mainWindowHandle = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                revitMain = new WindowWrapper(mainWindowHandle);
            }
            return revitMain;
        }
        #endregion
    }
}
