using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Serialization;

namespace RevitStart
{
    /// <summary>
    /// Revit启动程序配置信息类
    /// </summary>
    public class RevitStartInfo
    {
        #region 变量定义

        /// <summary>
        /// Plain storage with no checks; the class raises no change notification, so bound views
        /// see a new value only on rebinding.
        /// </summary>
        private string _Title;
        private string _Version;
        /// <summary>
        /// Null until assigned. Items added to the collection notify listeners, but replacing the
        /// whole collection through the setter does not.
        /// </summary>
        private ObservableCollection<string> _DetectRevitVer;

        private string _StartRevitVer;
        private string _StartRevitMode;
        /// <summary>
        /// Held as text, like the options in _StartSecondSet, so readers must parse it and cope
        /// with text that is not a number.
        /// </summary>
        private string _StartSeconds;
        private ObservableCollection<string> _StartSecondSet;

        /// <summary>
        /// Stored as given; nothing here checks that the file exists.
        /// </summary>
        private string _LogoImage;
        private string _StartAddinFile;
        private string _WebSiteUrl;
        private string _QQ;
        private string _CompanyName;

        /// <summary>
        /// Zero until set; the window is placed at these coordinates when it loads.
        /// </summary>
        private int _Top;
        private int _Left;
        /// <summary>
        /// Zero if never set; nothing here supplies a default size.
        /// </summary>
        private int _FontSize;
        #endregion

        #region 属性

        /// <summary>
        /// 窗口标题
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary>
        /// 版本
        /// </summary>
        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        /// <summary>
        /// 检测的Revit版本
        /// </summary>
        public ObservableCollection<string> DetectRevitVer
        {
            get { return _DetectRevitVer; }
            set { _DetectRevitVer = value; }
        }

        /// <summary>
        /// Revit默认启动版本
        /// </summary>
        public string StartRevitVer
        {
            get { return _StartRevitVer; }
            set { _StartRevitVer = value; }
        }

        /// <summary>
        /// Revit默认启动模式
        /// </summary>
        public string StartRevitMode
        {
            get { return _StartRevitMode; }
            set { _StartRevitMode = value; }
        }

        /// <summary>
        /// 默认启动倒数秒
        /// </summary>
        public string StartSeconds
        {
            get { return _StartSeconds; }
            set { _StartSeconds = value; }
        }

        /// <summary>
        /// 倒数时间选项
        /// </summary>
        public ObservableCollection<string> StartSecondSet
        {
            get { return _StartSecondSet; }
            set { _StartSecondSet = value; }
        }

        /// <summary>
        /// 启动Logo图片
        /// </summary>
        public string LogoImage
        {
            get { return _LogoImage; }
            set { _LogoImage = value; }
        }

        /// <summary>
        /// Revit启动后需要加载的插件
        /// </summary>
        public string StartAddinFile
        {
            get { return _StartAddinFile; }
            set { _StartAddinFile = value; }
        }

        /// <summary>
        /// 网址
        /// </summary>
        public string WebSiteUrl
        {
            get { return _WebSiteUrl; }
            set { _WebSiteUrl = value; }
        }

        /// <summary>
        /// QQ群
        /// </summary>
        public string QQ
        {
            get { return _QQ; }
            set { _QQ = value; }
        }

        /// <summary>
        /// 公司
        /// </summary>
        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }

        /// <summary>
        /// 窗口加载时需要设置的Top值
        /// </summary>
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        /// <summary>
        /// 窗口加载时需要设置的Left值
        /// </summary>
        public int Left
        {
            get { return _Left; }
            set { _Left = value; }
        }

        /// <summary>
        /// 提示信息的字体大小
        /// </summary>
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }
        #endregion

        /// <summary>
        /// 读取启动程序旁的配置文件（本类的XML序列化形式）；Logo和插件的相对路径取自配置文件所在目录
        /// </summary>
        public static RevitStartInfo Load(string file)
        {
            RevitStartInfo info;
            using (FileStream stream = File.OpenRead(file))
            {
                info = (RevitStartInfo)new XmlSerializer(typeof(RevitStartInfo)).Deserialize(stream);
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(file));
            info.LogoImage = Path.Combine(folder, info.LogoImage ?? string.Empty);
            info.StartAddinFile = Path.Combine(folder, info.StartAddinFile ?? string.Empty);
            return info;
        }
    }
}
