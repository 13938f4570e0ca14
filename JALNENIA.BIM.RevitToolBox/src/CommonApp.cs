using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using JALNENIA.BIMPLAT.RAC;
using JALNENIA.BIMPLAT.RevitExtUI;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Manual transaction mode: Revit opens no transaction for this application's commands, so
    /// model changes must start their own Transaction.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class CommonApp : IExternalApplication
    {
        private const string APP_CONFIG_FILE = "RevitToolBox.config";
        private static string m_strRevitRunVersion;

        public static string RevitRunVersion
        {
            get
            {
                return m_strRevitRunVersion;
            }
            set
            {
                m_strRevitRunVersion = value;
            }
        }

        /// <summary>
        /// mgr must be created first, because the static helpers here and the unit conversion read
        /// CommonApp.mgr.
        /// </summary>
        public Result OnStartup(UIControlledApplication application)
        {
            // Revit 启动
            mgr = new CDocumentManager();
            application.ViewActivated += (sender, e) => mgr.SetActiveModel(e.Document);
            RevitRunVersion = application.ControlledApplication.VersionName;
            Util.ComUtil.RevitVersion = RevitRunVersion;

            // ---------------------------
            // 获取配置文件名
            // ---------------------------
            // 如果用户指定配置文件位置
            string configFile = System.Windows.Forms.Application.UserAppDataPath + "\\" + APP_CONFIG_FILE;
            // A config file under the user's application data folder takes precedence. Otherwise
            // the one in the application base directory is used, and only the first location is
            // checked for existence.
            if (File.Exists(configFile))
            {
                // do nothing
            }
            else// 否则
            {
                // 配置文件在启动文件一致的目录下
                configFile = AppDomain.CurrentDomain.BaseDirectory + APP_CONFIG_FILE;
            }

            // ---------------------------
            // 指定配置文件名
            // ---------------------------
            RevitAddInUtility.Config.ConfigFactory.Initialize(configFile);

            // ---------------------------
            // 初始化部分
            // ---------------------------
            JALNENIA.BIMPLAT.RevitExtUI.InitConfigManage configManage = new JALNENIA.BIMPLAT.RevitExtUI.InitConfigManage();
            // 获取注册表服务文件路径
            string strValue = RevitAddInUtility.Config.ConfigFactory.Instance.GetConfigValue("RegFile");

            // The RegFile value is resolved against the folder of the entry assembly. Path.Combine
            // returns the value unchanged when it is already rooted.
            string strPath = Assembly.GetEntryAssembly().Location;

            FileInfo fileInfo = new FileInfo(Assembly.GetEntryAssembly().Location);
            strPath = fileInfo.Directory.FullName;

            strValue = System.IO.Path.Combine(strPath, strValue);

            JALNENIA.BIMPLAT.RevitExtUI.RegInitConfig regInitConfig = new JALNENIA.BIMPLAT.RevitExtUI.RegInitConfig(strValue);
            configManage.RegInitConfig = regInitConfig;

            string strRegAddress = JALNENIA.BIMPLAT.RAC.PlatData.GetRegistryLocUiPath();

            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            // 删除命令生成的临时文件
            DeleteAddinFile();

            return Result.Succeeded;
        }

        /// <summary>
        /// Stays null until OnStartup runs, so anything that reads mgr needs the application to
        /// have started.
        /// </summary>
        internal static JALNENIA.BIMPLAT.RAC.CDocumentManager mgr = null;

        /// <summary>
        /// Only logs the registry path, and the manager's last error when there is no active model.
        /// The return value stays false.
        /// </summary>
        public static bool CheckRegManage()
        {
            bool bReturn = false;

            string strRegAddress = JALNENIA.BIMPLAT.RAC.PlatData.GetRegistryLocUiPath();
            RevitAddInUtility.Log4jLog4Net.Log.Info(strRegAddress);

            //宿主应用
            object obj = mgr.GetActiveModel();
            if (obj == null)
            {
                RevitAddInUtility.Log4jLog4Net.Log.Info(mgr.LastError);
            }

            return bReturn;
        }

        /// <summary>
        /// 删除命令生成的临时文件
        /// </summary>
        private bool DeleteAddinFile()
        {
            bool bReturn = false;

            // 获取未删除的文件清单
            List<string> listWhenUse = Util.FileUtil.IsFileUsingList();
            for (int i = 0; i < listWhenUse.Count; i++)
            {
                RevitAddInUtility.Log4jLog4Net.Log.Info(listWhenUse[i]);
            }

            return bReturn;
        }

        /// <summary>
        /// 设置环境变量
        /// </summary>
        private void SetEnvPath()
        {
            try
            {
                // 应用程序DLL文件位置
                string strDllPath = Assembly.GetEntryAssembly().Location;

                //  获取exe文件所在的文件夹的文件信息。
                FileInfo fileInfo = new FileInfo(strDllPath);
                // Goes three folders above the entry assembly's folder. For example,
                // R\x\y\z\app.exe gives R\_platform\Session.
                string strPath = fileInfo.Directory.Parent.Parent.Parent.FullName;
                strPath += @"\_platform\Session";

                // If the variable is not set, GetEnvironmentVariable returns null and Split
                // throws. The catch below logs that.
                string[] so = System.Environment.GetEnvironmentVariable("LZBIMTOOLBOX_PATH").Split(';');
                foreach (string strVar in so)
                {
                    JALNENIA.BIM.RevitCommonLib.Log.WriteLog(strVar);
                }
                string strOldPath = Environment.GetEnvironmentVariable("LZBIMTOOLBOX_PATH", EnvironmentVariableTarget.User);
            }
            catch (Exception exc)
            {
                JALNENIA.BIM.RevitCommonLib.Log.WriteLog("Set environment variable error: " + exc.Message);
            }
        }
    }
}
