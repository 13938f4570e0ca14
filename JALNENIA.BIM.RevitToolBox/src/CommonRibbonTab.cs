/*
 * Holds one ribbon tab's description as plain data: a name, a display title and a list of panel
 * descriptions. It has no behaviour of its own.
 */
using System.Collections.Generic;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace JALNENIA.BIM.RevitToolBox
{
    public class CommonRibbonTab
    {
        #region Fields

        /// <summary>
        /// Starts null, because the parameterless constructor does not create the list. Readers of
        /// CommonRibbonPanels must handle null until a caller assigns a list.
        /// </summary>
        private List<CommonRibbonPanel> m_CommonRibbonPanels;

        private string m_Name;

        private string m_Title;

        #endregion Fields

        #region Constructors

        public CommonRibbonTab()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// 标签名称
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// 选项卡标题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public List<CommonRibbonPanel> CommonRibbonPanels
        {
            get { return m_CommonRibbonPanels; }
            set { m_CommonRibbonPanels = value; }
        }

        #endregion Properties
    }
}
