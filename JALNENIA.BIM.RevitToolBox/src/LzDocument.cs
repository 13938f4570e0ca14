using System.Collections.Generic;
using System.Linq;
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
        /// 文档(与 Doc 相同);
        /// </summary>
        public Document Document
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
            m_commandData = commandData;
            m_uiDocumnet = commandData.Application.ActiveUIDocument;
            m_document = m_uiDocumnet.Document;
            m_LengthUnitType = m_document.GetUnits().GetFormatOptions(UnitType.UT_Length).DisplayUnits;
        }

        /// <summary>
        /// 预览图中文字的字体;
        /// </summary>
        public System.Drawing.Font Font { get; } = System.Drawing.SystemFonts.DefaultFont;

        /// <summary>
        /// 获得文档中的所有竖梃类型(插入类和竖梃类);
        /// </summary>
        /// <returns>文档中的所有类型</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<MullionType> GetAllMuillionTypes()
        {
            return new FilteredElementCollector(m_document).OfClass(typeof(MullionType)).Cast<MullionType>().ToList();
        }

        /// <summary>
        /// 捕捉文档中的族;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<Family> GetFamilies(BuiltInCategory category)
        {
            return new FilteredElementCollector(m_document).OfClass(typeof(Family)).Cast<Family>()
                .Where(f => f.FamilyCategory != null && f.FamilyCategory.Id.IntegerValue == (int)category).ToList();
        }

        /// <summary>
        /// 获得文档中的幕墙墙型
        /// </summary> 
        /// <returns>文档中的所有墙型</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<WallType> GetWalltypeList()
        {
            return new FilteredElementCollector(m_document).OfClass(typeof(WallType)).Cast<WallType>()
                .Where(t => t.Kind == WallKind.Curtain).ToList();
        }

        /// <summary>
        /// 获得文档中的幕墙嵌板类型;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ElementType> GetPanelTypes()
        {
            return new FilteredElementCollector(m_document).OfClass(typeof(PanelType)).Cast<ElementType>().ToList();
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
            return GetPanelTypes().Select(t => new CurtainPanelType { ElementType = t, Name = t.Name }).ToList();
        }
    }
}
