using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 此类是把初始化的数据库文件进行读取并赋值的一个实体
    /// </summary>
    public class CommonRibbonItem
    {
        /// <summary>
        /// Plain holder for one ribbon item read from the database, with no validation.
        /// SubRibbonItems stays null until assigned, so readers must check for null.
        /// </summary>
        private System.Collections.Generic.List<CommonRibbonItem> m_SubRibbonItems;
        private string m_Name;
        private string m_ItemText;
        private string m_ItemType;
        /// <summary>
        /// Enabled and Visible default to false, so an item is disabled and hidden unless set.
        /// </summary>
        private bool m_Enabled;
        private bool m_Visible;
        private string m_ToolTip;
        private string m_ToolTipImage;
        /// <summary>
        /// Image, LargeImage and ToolTipImage are kept as strings only; nothing here loads or
        /// checks them.
        /// </summary>
        private string m_Image;
        private string m_LargeImage;
        private string m_LongDescription;
        /// <summary>
        /// AssemblyName and ClassName are stored as given; nothing here checks that they resolve to
        /// a command.
        /// </summary>
        private string m_AssemblyName;
        private string m_ClassName;
        #region 公共属性

        /// <summary>
        /// Check by 20160128
        /// 内部名称
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Check by 20160128
        /// 按钮名称
        /// </summary>
        public string ItemText
        {
            get { return m_ItemText; }
            set { m_ItemText = value; }
        }

        /// <summary>
        /// Check by 20160128
        /// 类型
        /// </summary>
        public string ItemType
        {
            get { return m_ItemType; }
            set { m_ItemType = value; }
        }

        /// <summary>
        /// Check by 20170128
        /// 是否可用
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// Check by 20160128
        /// 是否可见
        /// </summary>
        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }

        /// <summary>
        /// Check by 20160128
        /// 按钮提示
        /// </summary>
        public string ToolTip
        {
            get { return m_ToolTip; }
            set { m_ToolTip = value; }
        }

        /// <summary>
        /// Check by 20160128
        /// 按钮提示标记图片
        /// </summary>
        public string ToolTipImage
        {
            get { return m_ToolTipImage; }
            set { m_ToolTipImage = value; }
        }

        /// <summary>
        /// Check by 20160128
        /// 按钮正常显示图片
        /// </summary>
        public string Image
        {
            get { return m_Image; }
            set { m_Image = value; }
        }

        /// <summary>
        /// Check by 20160128
        /// 按钮大图片
        /// </summary>
        public string LargeImage
        {
            get { return m_LargeImage; }
            set { m_LargeImage = value; }
        }

        /// <summary>
        /// Check by 20160128
        /// 按钮长描述信息
        /// </summary>
        public string LongDescription
        {
            get { return m_LongDescription; }
            set { m_LongDescription = value; }
        }

        /// <summary>
        /// Check by 20160928
        /// 按钮所使用的DLL程序集
        /// </summary>
        public string AssemblyName
        {
            get { return m_AssemblyName; }
            set { m_AssemblyName = value; }
        }

        /// <summary>
        /// Check by 20160128
        /// 按钮类
        /// </summary>
        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }


        /// <summary>
        /// Check by 2016-11-21
        /// 子按钮集合
        /// </summary>
        public List<CommonRibbonItem> SubRibbonItems
        {
            // Returns the stored list itself, so changes made through it affect this item.
            get { return m_SubRibbonItems; }
            set { m_SubRibbonItems = value; }
        }
        #endregion
    }
}
