using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Linq;


namespace JALNENIA.BIM.RevitCommonLib
{
    public partial class CommonFunc
    {
        private static WindowWrapper revitMain;

        private static string strInstallPath;
        public static string InstallPathRAC
        {
            get { return strInstallPath; }
            set { strInstallPath = value; }
        }

        private static string strSystemInstallPath;
        public static string SystemInstallPathRAC
        {
            get { return CommonFunc.strSystemInstallPath; }
            set { CommonFunc.strSystemInstallPath = value; }
        }
        public static string InstallPathMEP
        {
            get { return strInstallPathMEP; }
            set { strInstallPathMEP = value; }
        }
        private static string strInstallPathMEP;

        public static string SystemInstallPathMEP
        {
            get { return CommonFunc.strSystemInstallPathMEP; }
            set { CommonFunc.strSystemInstallPathMEP = value; }
        }

        private static string strSystemInstallPathMEP;

        private static DataTable xmlConfigTables;

        private static DataTable xmlConfigFields;

        private static bool   isApplyRAC;
        public static bool IsApplyRAC
        {

            get { return CommonFunc.isApplyRAC; }
            set { CommonFunc.isApplyRAC = value; }
        }
        public static string GetInstallPath()
        {
            return strInstallPath;
        }

        public static string GetSystemInstallPath()
        {
            return CommonFunc.strSystemInstallPath;
        }

        /// <summary>
        /// strSystemInstallPath is joined directly to "Config\\", so it must end with a path
        /// separator. The same holds for every path built below.
        /// </summary>
        public static string GetSystemConfigFilePath()
        {
            return strSystemInstallPath+"Config\\Lz_BIM_Revit数据库名.txt"; 
        }
        public static string GetSystemConfigFilePath(string strXmlFile)
        {
            return strSystemInstallPath + "Config\\" + strXmlFile;
        }

        /// <summary>
        /// Takes the first file in the Config folder. With several files a message is shown and the
        /// first is still used.
        /// </summary>
        public static string GetConfigFilePath()
        {
            var dirname = GetSystemInstallPath() + "Config";
            var filepath = JALNENIA.BIM.RevitCommonLib.CommonFunc.GetFilesFromDirectory(dirname);

            if (filepath.Length > 1)
            {
                MessageBox.Show("Config文件夹有多份config文件，请检查", "提示");
            }

            string strConfigFile = filepath[0];

            return strConfigFile;
      }

        public static string GetConfigFilePath(string strConFigFile)
        {

            return strSystemInstallPath + "Config\\" + strConFigFile;

        }


        /// <summary>
        /// Every caller gets the same connection file, whatever table it names.
        /// </summary>
        public static string GetConnectXMLFile(string strTable)
        {
            return strSystemInstallPath+"Config\\Lz_BIM_Revit数据库名.txt";
        }

        /// <summary>
        /// Loaded once and kept in a static field, so later calls return the same table without
        /// reading the folder again. Reads the first file in the XML folder together with its
        /// inline schema.
        /// </summary>
        public static DataTable GetXMLConfigTables()
        {
            if (xmlConfigTables == null)
            {
                var dirname = GetSystemInstallPath() + "XML";
                var filepath = JALNENIA.BIM.RevitCommonLib.CommonFunc.GetFilesFromDirectory(dirname);

                if (filepath.Length > 1)
                {
                    MessageBox.Show("XML文件夹有多份config文件，请检查", "提示");
                }

                var strPath = filepath[0];

                DataSet dataSet = new DataSet();
                dataSet.ReadXml(strPath, XmlReadMode.ReadSchema);

                xmlConfigTables = dataSet.Tables["Tables"];
            }
            return xmlConfigTables;
        }

        /// <summary>
        /// Reads the same file as GetXMLConfigTables again and keeps its "Fields" table, cached the
        /// same way.
        /// </summary>
        public static DataTable GetXMLConfigFields()
        {
            if (xmlConfigFields == null)
            {
                var dirname = GetSystemInstallPath() + "XML";
                var filepath = JALNENIA.BIM.RevitCommonLib.CommonFunc.GetFilesFromDirectory(dirname);

                if (filepath.Length > 1)
                {
                    MessageBox.Show("XML文件夹有多份config文件，请检查", "提示");
                }

                var strPath = filepath[0];

                DataSet dataSet = new DataSet();
                dataSet.ReadXml(strPath, XmlReadMode.ReadSchema);

                xmlConfigFields = dataSet.Tables["Fields"];
            }
            return xmlConfigFields;
        }

        /// <summary>
        /// The menu file name comes from ConfigurationXml.Theadmin.Getmenu.
        /// </summary>
        public static string GetRibbonMenuFile()
        {
            return strSystemInstallPath+"Config\\"+ConfigurationXml.Theadmin.Getmenu;
        }
        public static string GetRibbonMenuFile(string strMenuFile)
        {
            return strSystemInstallPath + "Config\\" + strMenuFile;
        }

        /// <summary>
        /// Returns null when no row's TableName equals strTable.
        /// </summary>
        internal static DataTable GetTableData(string strTable)
        {
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();
            ds.ReadXml(CommonFunc.GetConnectXMLFile(strTable));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (ds.Tables[0].Rows[i]["TableName"].ToString() == strTable)
                {
                    foreach (DataColumn column in ds.Tables[0].Columns)
                    {
                        DataColumn dataColumn = new DataColumn(column.ColumnName);
                        dt.Columns.Add(dataColumn);
                    }

                    DataRow dataRow = dt.NewRow();
                    foreach (DataRow row in new[] { ds.Tables[0].Rows[i] })
                    {
                        dataRow = dt.NewRow();
                        foreach (DataColumn column in ds.Tables[0].Columns)
                        {
                            dataRow[column.ColumnName] = row[column.ColumnName];
                        }

                        dt.Rows.Add(dataRow);
                    }

                    return dt;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取脚手架标高配置文件
        /// </summary>
        /// <returns></returns>
        public static DataTable GetCengGaoConfig()
        {
            DataTable isRacLevelConfigure = new DataTable();

            string strConnect = CommonService.GetConnectString(GetConnectXMLFile("CengGaoData"));//连接字符串

            // Single quotes in the project name are doubled so it stays one SQL literal, and a
            // null name becomes empty. The result holds both the project's rows and the shared
            // default-project rows.
            string strSQL = "Select * from " + "[CengGaoData]" + @" Where PROJECT_NAME='" + (GetProjectName() ?? "").Replace("'", "''")
                + @"' or PROJECT_NAME='" + "项目默认" + "'";
            DataSet ds = CommonDAO.GetRecords(strConnect, strSQL);
            // Returns null when the query gives no table, and an empty table when no rows match.
            if (ds != null && ds.Tables.Count > 0)

                isRacLevelConfigure = ds.Tables[0];
            else
                return null;

            return isRacLevelConfigure;
        }

        /// <summary>
        /// 获取脚手架轴网配置文件
        /// </summary>
        /// <returns></returns>
        public static DataTable GetGridXConfig()
        {
            DataTable isRacLevelConfigure = new DataTable();

            string strConnect = CommonService.GetConnectString(GetConnectXMLFile("GridXData"));//连接字符串

            string strSQL = "Select * from " + "[GridXData]" + @" Where PROJECT_NAME='" + (GetProjectName() ?? "").Replace("'", "''")
                + @"' or PROJECT_NAME='" + "项目默认" + "'";
            DataSet ds = CommonDAO.GetRecords(strConnect, strSQL);
            if (ds != null && ds.Tables.Count > 0)

                isRacLevelConfigure = ds.Tables[0];
            else
                return null;

            return isRacLevelConfigure;
        }

        /// <summary>
        /// 获取脚手架轴网配置文件
        /// </summary>
        /// <returns></returns>
        public static DataTable GetGridYConfig()
        {
            DataTable isRacLevelConfigure = new DataTable();

            string strConnect = CommonService.GetConnectString(GetConnectXMLFile("GridYData"));//连接字符串

            string strSQL = "Select * from " + "[GridYData]" + @" Where PROJECT_NAME='" + (GetProjectName() ?? "").Replace("'", "''")
                + @"' or PROJECT_NAME='" + "项目默认" + "'";
            DataSet ds = CommonDAO.GetRecords(strConnect, strSQL);
            if (ds != null && ds.Tables.Count > 0)

                isRacLevelConfigure = ds.Tables[0];
            else
                return null;

            return isRacLevelConfigure;
        }

        /// <summary>
        /// 获取脚手架扇形轴网角度配置文件
        /// </summary>
        /// <returns></returns>
        public static DataTable GetArcGridAngleConfig()
        {
            DataTable isRacLevelConfigure = new DataTable();

            string strConnect = CommonService.GetConnectString(GetConnectXMLFile("ArcGridAngle"));//连接字

            string strSQL = "Select * from " + "[ArcGridAngle]" + @" Where PROJECT_NAME='" + (GetProjectName() ?? "").Replace("'", "''")
                + @"' or PROJECT_NAME='" + "项目默认" + "'";
            DataSet ds = CommonDAO.GetRecords(strConnect, strSQL);
            if (ds != null && ds.Tables.Count > 0)

                isRacLevelConfigure = ds.Tables[0];
            else
                return null;
            return isRacLevelConfigure;
        }

        /// <summary>
        ///获取族文件的路径配置
        /// </summary>
        /// <returns></returns>
        public static string GetFamilyPathConfig()
        {
            string strConnect = CommonService.GetConnectString(GetConnectXMLFile("DgnFamilyPath"));//连接字

            try
            {
                // The project id is quoted with its quotes doubled. Rows with PROJECT_ID '0' are
                // the shared defaults.
                string strSQL = string.Format(@"Select * from ""DgnFamilyPath"" Where PROJECT_ID='{0}' or PROJECT_ID='0'",
                    Convert.ToString(GetCurProjectId()).Replace("'", "''"));
                DataSet ds = CommonDAO.GetRecords(strConnect, strSQL);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    return ds.Tables[0].Select(null, "PROJECT_ID DESC")[0]["PATH"].ToString();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user, and the method then returns null.
                MessageBox.Show("读取族文件路径配置文件错误：" + ex.Message);
            }

            return null;
        }

        /// <summary>
        ///获取块文件的路径配置
        /// </summary>
        /// <returns></returns>
        public static string GetWorkPathConfig()
        {
            string strConnect = CommonService.GetConnectString(GetConnectXMLFile("WorkPath"));

            try
            {
                // Same lookup as GetFamilyPathConfig, against the WorkPath table: a project row
                // wins over the shared '0' row.
                string strSQL = string.Format(@"Select * from ""WorkPath"" Where PROJECT_ID='{0}' or PROJECT_ID='0'",
                    Convert.ToString(GetCurProjectId()).Replace("'", "''"));
                DataSet ds = CommonDAO.GetRecords(strConnect, strSQL);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    return ds.Tables[0].Select(null, "PROJECT_ID DESC")[0]["PATH"].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取块文件路径配置文件错误：" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// 设置族文件的路径配置
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public static bool SetFamilyPath(String strPath, out string strFailerror)
        {
            return SavePathToDB(strPath, 0, out strFailerror);
        }

        /// <summary>
        /// 设置块文件的路径配置
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public static bool SetWorkPath(string strPath, out string strFailerror)
        {
            return SavePathToDB(strPath, 1, out strFailerror);
        }

        /// <summary>
        /// 保存路径到数据库中
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="ntype">0:族文件;1:块文件;2:</param>
        /// <returns></returns>
        internal static bool SavePathToDB(string strPath, int ntype, out string strFailerror)
        {
            string strConnect = CommonService.GetConnectString(GetConnectXMLFile("SettingPath"));//连接字
            string strSQL = "DELETE from \"SettingPath\" where PROJECT_ID='%ID%' and NTYPE='%TYPE%'";
            // PROJECT_ID is fixed to '0', so the statement targets only the shared rows of this
            // NTYPE.
            strSQL = strSQL.Replace("%ID%", "0").Replace("%TYPE%", ntype.ToString());

            // The old row is deleted, then the path is stored in its place; strFailerror carries
            // the message of the step that failed.
            if (!CommonDAO.ExecNorsql(strConnect, strSQL, out strFailerror))
                return false;

            return CommonDAO.ExecNorsql(strConnect,
                "INSERT into \"SettingPath\" (PROJECT_ID, NTYPE, PATH) values (@ID, @TYPE, @PATH)", out strFailerror,
                new SqlParameter("@ID", "0"), new SqlParameter("@TYPE", ntype.ToString()), new SqlParameter("@PATH", strPath));
        }


        /// <summary>
        /// 得到会话内部的window程序
        /// </summary>
        /// <returns></returns>
        public static WindowWrapper GetRevitMain()
        {
            if (revitMain == null)
                revitMain = new WindowWrapper(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
            return revitMain;
        }

        /// <summary>
        /// 根据字符添加的方式返回 添加或者削减后的字符
        /// </summary>
        /// <param name="str">待添加的字符</param>
        /// <param name="isAppend">是否是向后添加，否则是削减</param>
        /// <param name="num">添加或削减的数量</param>
        /// <param name="isfirst">是否优先添加字母，默认：是</param>
        /// <returns></returns>
        public static string GetLableAddOrMinus(string str, bool isAppend, int num, bool isFirst)
        {
            // A null label gives null.
            if (str == null) return null;

            LzLableStruct lzlbs = GetLzLableStruct(str);

            int startlev = lzlbs.Level;
            int startl = lzlbs.Letter;

            if (isAppend)
            {
                //优先字母
                if (isFirst)
                {
                    startl = startl + num;

                    // Every 26 letters carry into the level. Letter 3 plus 30 gives 33, so the
                    // level rises by 33 / 26 = 1.
                    startlev = startlev + startl / 26;

                    startl = startl - (startl / 26) * 26 - 1;
                }
                else
                {
                    // With isFirst false, num goes straight onto the level.
                    startlev = startlev + num;
                }

            }
            else
            {
                if (isFirst)
                {
                    startl = startl - num;

                    // Borrows from the level when the letter drops below zero. Letter 2 minus 5
                    // gives -3, and -3 / 26 truncates to 0, so the level drops by 1 and the letter
                    // becomes 25 + (-3 % 26) = 22.
                    if (startl < 0)
                    {
                        startlev = startlev + startl / 26 - 1;
                        startl = 26 - 1 + (startl % 26);
                    }
                }
                else
                {
                    startlev = startlev - num;
                }

            }

            return GetLable(lzlbs.IsNum, startlev, lzlbs.StartPart, lzlbs.IsUpper);
        }

        /// <summary>
        /// 将标高符号分解为：是否为整数、数据顺序、起始数字、是否为大写
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static LzLableStruct GetLzLableStruct(string str)
        {
            // A label containing E or e is treated as numeric and keeps its prefix exactly as
            // written.
            LzLableStruct lzlb = new LzLableStruct();

            if (str.IndexOf("E") != -1 || str.IndexOf("e") != -1)
            {
                lzlb.IsNum = true;
            }
            else
            {
                lzlb.IsNum = false;
            }

            // Splitting on anything other than digits and '.' leaves the digit runs. The first run
            // becomes Level and must parse as an integer, and the label is cut to the text before
            // it, so "B12" gives Level 12 and prefix "B".
            Regex r = new Regex("[^0-9.]");

            string[] strv = r.Split(str);

            for (int i = 0; i < strv.Length; i++)
            {
                if (strv[i] != "")
                {
                    lzlb.Level = System.Convert.ToInt32(strv[i]);

                    str = str.Substring(0, str.IndexOf(strv[i]));

                    break;
                }
            }

            if (lzlb.IsNum == false)
            {
                // Only the first character of the prefix sets Letter: 'B' gives 66 - 64 = 2.
                foreach (char c in str)
                {
                    char cc = System.Convert.ToChar(c.ToString().ToUpper());

                    if (char.IsUpper(cc))
                    {
                        lzlb.IsUpper = true;
                        lzlb.Letter = System.Convert.ToInt32(cc) - 64;
                    }
                    else
                    {
                        lzlb.IsUpper = false;
                        lzlb.Letter = System.Convert.ToInt32(cc) - 96;
                    }
                    //取得开头字母
                    break;

                }

                //追加 从A-Z

                if ((lzlb.Letter + str.Length) <= 26) str = str + str;
            }

            // For a letter prefix, a short prefix was doubled just above. "B" with Letter 2 has 2
            // + 1 <= 26, so StartPart becomes "BB".
            lzlb.StartPart = str;

            return lzlb;
        }

        /// <summary>
        /// 将首末序号转为对应的 字符
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isUpper"></param>
        /// <returns></returns>
        public static string Integer2Letter(int index, bool isUpper)
        {
            int key = 0;

            if (isUpper) key = 64; else key = 96;

            // Integer2Letter(1, true) is "A", and Integer2Letter(2, false) is "b".
            return System.Convert.ToChar(index + key).ToString();
        }

        /// <summary>
        ///  生成名称
        /// </summary>
        /// <param name="isNum">是否为数字</param>
        /// <param name="index">起始数值</param>
        /// <param name="startPart">起始字符</param>
        /// <param name="isUpper">是否是大写</param>
        /// <returns></returns>
        public static string GetLable(bool isNum, int index, string startPart, bool isUpper)
        {
            // A numeric label is the prefix followed by the number: "E" and 4 give "E4".
            if (isNum)
                return startPart + index;

            // An index below 1 is raised to 1.
            if (index <= 0) index = 1;

            int indexStart = (index / 26);

            //标高生成规则：先水平生成扩展，再垂直扩展，可参考增加列表，17：1A;2B  2:18B;26D  3：27Ab;28Ac
            if (indexStart == 0)
            {
                // Below 26, the letter cycles through startPart and the number counts full cycles.
                // With startPart "AB", 1 gives "A1", 2 gives "B1" and 3 gives "A2".
                int indexmod = index - 1;

                if (startPart != null)
                {
                    // startPart must be non-empty here, since its length is the divisor.
                    int count = (indexmod / startPart.Length);

                    indexmod = indexmod % startPart.Length;

                    int recordChar = 0;

                    foreach (char c in startPart)
                    {
                        //字母不变，修改数字
                        if (indexmod == recordChar)
                        {

                            if (isUpper)
                                return c.ToString().ToUpper() + (count + 1);
                            else
                                return c.ToString().ToLower() + (count + 1);

                        }
                        recordChar++;
                    }

                }
                else
                {
                    if (isUpper)
                        return Integer2Letter(indexmod, isUpper);
                    else
                        return Integer2Letter(indexmod, isUpper);
                }

            }

            //判断 34，qA = > lzlbs.Part   51  zA
            else
            {
                // From 26 up, the label is the count of 26s followed by a letter, so 28 gives
                // "1A". When the remainder is 0, as for 27, the letter is dropped and the result
                // is "1".
                int indexMod = index - (indexStart * 26) - 1;

                string part = indexStart + Integer2Letter(indexMod, isUpper);

                if (indexMod == 0) part = part.Substring(0, part.Length - 1);

                return part;
            }

            return null;

        }

        /// <summary>
        /// 得到标高序列号
        /// </summary>
        /// <param name="lableName"></param>
        /// <returns></returns>
        public static int GetIndex(string lableName)
        {
            var index = 0;
            //标高生成规则：先水平生成扩展，再垂直扩展，可参考增加列表，17：1A;2B  2:18B;26D  3：27Ab;28Ac
            {
                // Labels starting with "T" carry a plain number, so "T12" gives 12. Otherwise the
                // first character must be a digit and the second a letter, and "1A" gives 1 * 26 +
                // 0 + 1 = 27. Either form needs at least two characters.
                string pref = lableName.Substring(0, 1);

                if (pref != "T")
                {
                    int indexStart = System.Convert.ToInt32(pref);

                    string str = lableName.Substring(1, 1);
                    var strIndex = Letter2Index(System.Convert.ToChar(str));

                    index = (indexStart * 26) + strIndex + 1;
                }
                else
                {
                    string str = lableName.Substring(1, lableName.Length - 1);
                    index = System.Convert.ToInt32(str);
                }
            }

            return index;

        }

        /// <summary>
        /// 对应字母的序号
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public static int Letter2Index(char strName)
        {
            // Letters count from 0 in either case, so 'a' and 'A' both give 0. Any other character
            // is taken as a digit, with '7' giving 7.
            if (strName >= 'a' && strName <= 'z')
            {
                return System.Convert.ToInt32(strName) - 97;
            }
            else if (strName >= 'A' && strName <= 'Z')
            {
                return System.Convert.ToInt32(strName) - 65;
            }
            else
            {
                return System.Convert.ToInt32(strName) - 48;
            }
        }
    }
}
