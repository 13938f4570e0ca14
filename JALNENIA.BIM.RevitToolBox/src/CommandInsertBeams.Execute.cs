using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 插入梁：在窗体中选定梁类型、外伸宽、Z偏移、标高和插入方式，再依次点选起点和终点（两点插入），
    /// 或框选区域、在区域内轴线的相邻交点之间（区域插入）生成梁，每个勾选的标高各一根
    /// </summary>
    public partial class CommandInsertBeams
    {
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            m_uiDoc = commandData.Application.ActiveUIDocument;
            m_doc = m_uiDoc.Document;
            // Levels are sorted from low to high elevation.
            m_levels = m_doc.GetAllElements<Level>().OrderBy(l => l.Elevation).ToList();
            // Any family symbol in the structural framing category counts as a beam type. With
            // none, the command fails before the form is shown.
            m_beamSymbol = m_doc.GetAllElements<FamilySymbol>()
                .Where(s => s.Category != null && s.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming).ToList();
            if (m_beamSymbol.Count == 0)
            {
                message = "项目中没有梁类型，请先载入梁族";
                return Result.Failed;
            }
            m_allGrid = m_doc.GetAllElements<Grid>();
            m_insertBeamForm = new InsertBeamForm(m_levels, m_doc.ActiveView.GenLevel, commandData.Application);
            // SelfEsc cancels even when the dialog returned OK.
            if (m_insertBeamForm.ShowDialog() != DialogResult.OK || m_insertBeamForm.SelfEsc)
            {
                return Result.Cancelled;
            }
            m_curves = m_insertBeamForm.InsertBeaMode == InsertBeamMode.Zone ? GetZoneCurves() : GetPickedCurves();
            if (m_curves.Count == 0)
            {
                return Result.Cancelled;
            }
            lzBeams = new LzBeam(m_doc, m_uiDoc);
            // Every curve gives one beam per checked level, so 3 curves and 2 levels give 6 beams.
            foreach (Level level in m_insertBeamForm.CheckedLevels)
            {
                foreach (Curve curve in m_curves)
                {
                    lzBeams.CreatBeamFamilyInstance(m_doc, m_insertBeamForm.BeamSymbol, new List<Curve> { curve }, level,
                        m_insertBeamForm.OutBeamOutboardWidth, m_insertBeamForm.ZOffset);
                }
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 依次拾取起点和终点，每两点一根梁，按Esc结束
        /// </summary>
        private List<Curve> GetPickedCurves()
        {
            List<Curve> curves = new List<Curve>();
            points = new List<XYZ>();
            try
            {
                // Points are picked in start/end pairs. Esc at either prompt ends the loop, and a
                // start point without an end is dropped.
                while (true)
                {
                    pickPoint = m_uiDoc.Selection.PickPoint("请拾取梁的起点");
                    userPoint = m_uiDoc.Selection.PickPoint("请拾取梁的终点");
                    points.Add(pickPoint);
                    points.Add(userPoint);
                    curves.Add(Line.CreateBound(pickPoint, userPoint));
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            return curves;
        }

        /// <summary>
        /// 框选区域：区域内每条轴线上，与其它轴线的相邻交点之间各一段
        /// </summary>
        private List<Curve> GetZoneCurves()
        {
            List<Curve> curves = new List<Curve>();
            PickedBox box;
            try
            {
                // Esc returns an empty list, which cancels the command.
                box = m_uiDoc.Selection.PickBox(PickBoxStyle.Enclosing, "请框选插入梁的区域");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return curves;
            }
            foreach (Grid grid in m_allGrid)
            {
                selectionCurve = grid.Curve;
                XYZ start = selectionCurve.GetEndPoint(0);
                // Grids that do not cross (null) and crossings outside the box are dropped. The
                // rest are sorted by distance from this grid's start, so consecutive entries are
                // neighbouring intersections.
                List<XYZ> crossings = m_allGrid.Where(g => g.Id != grid.Id)
                    .Select(g => GeomUtil.IsCurveAndCurveIntersectionPoint(selectionCurve, g.Curve))
                    .Where(p => p != null && InBox(p, box))
                    .OrderBy(p => p.DistanceTo(start)).ToList();
                for (int i = 0; i + 1 < crossings.Count; i++)
                {
                    // Pairs closer than the short curve tolerance are skipped, for example where
                    // three grids meet at one point.
                    if (crossings[i].DistanceTo(crossings[i + 1]) > m_doc.Application.ShortCurveTolerance)
                    {
                        curves.Add(Line.CreateBound(crossings[i], crossings[i + 1]));
                    }
                }
            }
            return curves;
        }

        private static bool InBox(XYZ p, PickedBox box)
        {
            // Each corner pair is ordered before comparing, so the test works for either drag
            // direction. Only X and Y are tested.
            return p.X >= System.Math.Min(box.Min.X, box.Max.X) && p.X <= System.Math.Max(box.Min.X, box.Max.X)
                && p.Y >= System.Math.Min(box.Min.Y, box.Max.Y) && p.Y <= System.Math.Max(box.Min.Y, box.Max.Y);
        }
    }
}
