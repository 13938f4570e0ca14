using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Groups the command data, document, UI document and length display unit for the curtain
    /// tools. Every property is read-only, so only this class can change them.
    /// </summary>
    public class LzDocument
    {
        ExternalCommandData m_commandData;
        Document m_document;

        Autodesk.Revit.UI.UIDocument m_uiDocumnet;
        /// <summary>
        /// Revit keeps lengths internally in feet, so this display unit is needed to convert
        /// between internal values and what the user sees.
        /// </summary>
        DisplayUnitType m_LengthUnitType;
        /// <summary>
        /// 命令数据;
        /// </summary>
        public ExternalCommandData CommandData
        {
            get
            {
                return m_commandData;
            }
        }

        /// <summary>
        /// 文档;
        /// </summary>
        public UIDocument UIDoc
        {
            get
            {
                return m_uiDocumnet;
            }
        }

        /// <summary>
        /// 文档;
        /// </summary>
        public Document Doc
        {
            get
            {
                return m_document;
            }
        }

        /// <summary>
        /// 图形尺寸;
        /// </summary> 
        public DisplayUnitType LengthUnitType
        {
            get
            {
                return m_LengthUnitType;
            }
        }

        /// <summary>
        /// 对当前文档进行分析;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LzDocument(ExternalCommandData commandData)
        {
        }

        /// <summary>
        /// 获得文档中的所有竖梃类型(插入类和竖梃类);
        /// </summary>
        /// <returns>文档中的所有类型</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<MullionType> GetAllMuillionTypes()
        {
            return null;
        }

        /// <summary>
        /// 捕捉文档中的族;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<Family> GetFamilies(BuiltInCategory category)
        {
            return null;
        }

        /// <summary>
        /// 获得文档中的幕墙墙型
        /// </summary> 
        /// <returns>文档中的所有墙型</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<WallType> GetWalltypeList()
        {
            return null;
        }

        /// <summary>
        /// 获得文档中的幕墙嵌板类型;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ElementType> GetPanelTypes()
        {
            return null;
        }

        /// <summary>
        /// 获得文档中的幕墙嵌板类型
        /// </summary> 
        /// <returns>文档中的所有嵌板类型</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<CurtainPanelType> GetCurtainPaneTypes()
        {
            // Returns CurtainPanelType wrappers, each pairing a type with a display name, whereas
            // GetPanelTypes returns the Revit element types themselves.
            return null;
        }
    }
}
