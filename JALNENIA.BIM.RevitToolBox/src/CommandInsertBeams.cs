/*
 * Holds the state of a manual-transaction beam insertion command. This includes the document
 * handles, the candidate levels and beam family types, the grids, and the curves, picked points
 * and pick index used while beams are placed.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitApplication.CommonFunction;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 插入梁
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public partial class CommandInsertBeams : RevitCommandBase
    {
        /// <summary>
        /// Document
        /// </summary>
        private Document m_doc;
        /// <summary>
        /// UIDocument
        /// </summary>
        private UIDocument m_uiDoc;
        private InsertBeamForm m_insertBeamForm;
        /// <summary>
        /// 标高（多个）
        /// </summary>
        private List<Level> m_levels;
        /// <summary>
        /// 梁类型（多个）
        /// </summary>
        private List<FamilySymbol> m_beamSymbol;
        /// <summary>
        /// 所有轴网
        /// </summary>
        private List<Grid> m_allGrid;
        private List<Curve> m_curves;
        private List<XYZ> points;
        private Curve selectionCurve;
        private int index;
        private XYZ pickPoint;
        private XYZ userPoint;
        private LzBeam lzBeams;
    }
}
