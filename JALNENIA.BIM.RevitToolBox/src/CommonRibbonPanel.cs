using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 此类是把初始化的数据库文件进行读取并赋值的另一个实体
    /// </summary>
    public class CommonRibbonPanel
    {
        /// <summary>
        /// The item list is null until assigned, and Enabled and Visible default to false, so a new
        /// panel is hidden and disabled.
        /// </summary>
        private System.Collections.Generic.List<CommonRibbonItem> m_CommonRibbonItems;
        private string m_Name;
        private string m_Title;
        private bool m_Enabled;
        private bool m_Visible;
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
        /// 面板显示名称
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        /// <summary>
        /// Check by 20160128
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
        /// 按钮集合
        /// </summary>
        public System.Collections.Generic.List<CommonRibbonItem> CommonRibbonItems
        {
            get { return m_CommonRibbonItems; }
            set { m_CommonRibbonItems = value; }
        }
        #endregion

    }
}
