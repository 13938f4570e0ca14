using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// The part of OperateCurtainData that DesignCurtainForm uses: the wall's panels and grid
    /// outline, read again after each change of the grid.
    /// </summary>
    public partial class OperateCurtainData
    {
        private Wall m_curtainWall;
        private List<Element> m_panels = new List<Element>();
        private List<XYZ> m_vertices = new List<XYZ>();
        private List<Panel2D> m_copyPanels = new List<Panel2D>();

        /// <summary>
        /// 幕墙的嵌板
        /// </summary>
        public List<Element> Panels { get { return m_panels; } }

        /// <summary>
        /// 网格外框的四个角点: 起点底、终点底、终点顶、起点顶
        /// </summary>
        public List<XYZ> Vertices { get { return m_vertices; } }

        /// <summary>
        /// Leaves the document and grid unset, so the methods that read them cannot be used on an
        /// instance built this way.
        /// </summary>
        public OperateCurtainData()
        {
        }

        public OperateCurtainData(LzDocument lzDocument, Curve originCurve, Wall curtainWall, CurtainGrid curtainGrid, XYZ startPoint, XYZ endPoint)
        {
            m_doc = lzDocument.Doc;
            m_curtainWall = curtainWall;
            // A given grid wins over the wall's own. A wall with no curtain grid makes
            // CheckAttachCurtainGrid fail below.
            m_currentCurtainGrid = curtainGrid ?? curtainWall.CurtainGrid;
            m_curtainNormal = curtainWall.Orientation;
            m_creatApp = m_doc.Application.Create;
            // Each end point is overridden independently.
            XYZ start = startPoint ?? originCurve.GetEndPoint(0), end = endPoint ?? originCurve.GetEndPoint(1);
            double height = curtainWall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble();
            // A missing base offset counts as 0. Example: start Z 0, offset 1, height 10 gives
            // bottom corners at Z 1 and top corners at Z 11.
            double bottom = curtainWall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET)?.AsDouble() ?? 0;
            m_vertices = new List<XYZ>
            {
                new XYZ(start.X, start.Y, start.Z + bottom),
                new XYZ(end.X, end.Y, end.Z + bottom),
                new XYZ(end.X, end.Y, end.Z + bottom + height),
                new XYZ(start.X, start.Y, start.Z + bottom + height)
            };
            // Panels are filled at once, so Panels is current right after construction.
            CheckAttachCurtainGrid();
        }

        /// <summary>
        /// 只留下仍在文档中的嵌板
        /// </summary>
        public void CheckPanels()
        {
            // IsValidObject is checked before Id is read, because reading members of a deleted
            // element throws.
            m_panels = m_panels.Where(p => p != null && p.IsValidObject && m_doc.GetElement(p.Id) != null).ToList();
        }

        /// <summary>
        /// 网格改变后重新读取墙上的嵌板
        /// </summary>
        public void CheckAttachCurtainGrid()
        {
            // The list is replaced, not merged. Ids with no element are dropped, and order follows
            // GetPanelIds.
            m_panels = m_currentCurtainGrid.GetPanelIds().Select(id => m_doc.GetElement(id)).Where(e => e != null).ToList();
        }

        /// <summary>
        /// 横向(U)或竖向(V)网格线的条数, 与其上现有竖梃的类型(无竖梃为 null)
        /// </summary>
        public MullionType GetGridMullionType(bool isUGridLine, out int lineCount)
        {
            lineCount = (isUGridLine ? m_currentCurtainGrid.GetUGridLineIds() : m_currentCurtainGrid.GetVGridLineIds()).Count;
            // 横向竖梃两端等高, 竖向的不等高
            var mullion = m_currentCurtainGrid.GetMullionIds().Select(id => m_doc.GetElement(id) as Mullion).FirstOrDefault(m => m?.LocationCurve != null
                && (Math.Abs(m.LocationCurve.GetEndPoint(0).Z - m.LocationCurve.GetEndPoint(1).Z) < 1e-9) == isUGridLine);
            return mullion == null ? null : m_doc.GetElement(mullion.GetTypeId()) as MullionType;
        }

        /// <summary>
        /// 去掉原有竖梃, 横向网格线加 xType、竖向网格线加 yType 的竖梃(类型为空则不加)
        /// </summary>
        public EnumRvtResult SetRevitMullions(MullionType xType, MullionType yType)
        {
            // Deleting and adding share one transaction, so a failure also restores the old
            // mullions.
            return LZTransactionUtil.SetTransaction("竖梃设计", m_doc, (int)TransactionType.creatGridLine, () =>
            {
                var old = m_currentCurtainGrid.GetMullionIds();
                if (old.Count > 0)
                {
                    m_doc.Delete(old);
                }
                // The filter tests only xType: a null type skips every U line.
                foreach (var line in m_currentCurtainGrid.GetUGridLineIds().Select(id => (CurtainGridLine)m_doc.GetElement(id)).Where(l => xType != null))
                {
                    // FullCurve with false covers the whole grid line, not a single segment.
                    line.AddMullions(line.FullCurve, xType, false);
                }
                // A null yType skips every V line.
                foreach (var line in m_currentCurtainGrid.GetVGridLineIds().Select(id => (CurtainGridLine)m_doc.GetElement(id)).Where(l => yType != null))
                {
                    line.AddMullions(line.FullCurve, yType, false);
                }
            });
        }

        /// <summary>
        /// 记下预览嵌板的副本
        /// </summary>
        private void CopyPanels()
        {
            // The list is copied, so later additions or removals in the preview do not change it.
            m_copyPanels = new List<Panel2D>(m_previewCurtain.Panels);
        }
    }
}
