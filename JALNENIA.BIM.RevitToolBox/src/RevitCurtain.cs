/*
 * Wraps one curtain grid of a curtain wall in the active Revit document. The constructor reads the
 * grid's U lines, V lines, mullions and panels into lists, and GetGirdLines rereads the lines and
 * mullions and then rebuilds the grid's outline corners. ClearAllGrid deletes the listed lines and
 * mullions from the document. GetUGridPoints and GetVGridPoints lay out points between the wall's
 * start and end points or up the wall's height, and both pass the spacing to GetGridPoints.
 * GetCurtainGridVertexes builds the outline from the cells' edge points, and GridVertexesVectors
 * returns that outline as Vector4 values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class RevitCurtain
    {
        #region 字段
        private LzDocument m_lzDocument;
        private CurtainGrid m_activeCurtainGrid;
        private Wall m_curtainWall;
        /// <summary>
        /// The wall's start and end points are shared by several steps. The horizontal layout runs
        /// between them, the vertical layout rises from the start point, and the direction from
        /// start to end decides the Y order of the outline corners.
        /// </summary>
        private Vector4 m_startPoint;
        private Vector4 m_endPoint;
        private PreviewCurtain m_previewCurtain;
        private ExternalCommandData m_commanData;
        private Document m_doc;
        private List<CurtainGridLine> m_uGridLines;
        private List<CurtainGridLine> m_vGridLines;
        private List<Mullion> m_mullions;
        private List<Element> m_panels;
        /// <summary>
        /// Four outline corners written by GetCurtainGridVertexes. The constructor leaves this list
        /// empty, and it stays empty until GetGirdLines runs.
        /// </summary>
        private List<XYZ> m_GridVertexesXYZ;
        private List<XYZ> m_uGridPoints;
        private List<XYZ> m_vGridPoints;
        /// <summary>
        /// The constructor sets these to null and 0. LineToBeMoved has no setter.
        /// </summary>
        private CurtainGridLine m_lineToBeMoved;
        private int m_moveOffset;
        private OperateCurtainData m_operateCurtainData;
        #endregion

        #region 属性

        public LzDocument LZDocument
        {
            get { return m_lzDocument; }
        }

        public List<XYZ> UGridPoints
        {
            get { return m_uGridPoints; }
            set { m_uGridPoints = value; }
        }
        public List<XYZ> VGridPoints
        {
            get { return m_vGridPoints; }
            set { m_vGridPoints = value; }
        }
        public Vector4 StartPoint
        {
            get { return m_startPoint; }
            set { m_startPoint = value; }
        }

        public Vector4 EndPoint
        {
            get { return m_endPoint; }
            set { m_endPoint = value; }
        }

        /// <summary>
        /// Builds a new list on every read, copying each corner into a Vector4. When there are no
        /// corners it returns an empty list, not null.
        /// </summary>
        public List<Vector4> GridVertexesVectors
        {
            get
            {
                var lVectors = new List<Vector4>();
                if (m_GridVertexesXYZ != null)
                {
                    int vertexCouint = m_GridVertexesXYZ.Count;
                    for (int i = 0; i < vertexCouint; i++)
                    {
                        XYZ vertex = m_GridVertexesXYZ[i];
                        lVectors.Add(new Vector4(vertex.X, vertex.Y, vertex.Z));
                    }
                }
                return (lVectors);
            }
        }

        public CurtainGrid ActiveCurtainGrid
        {
            get { return m_activeCurtainGrid; }
        }
        public PreviewCurtain PreviewCurtain
        {
            get { return m_previewCurtain; }
        }
        public OperateCurtainData OperateCurtainData
        {
            get
            {
                return m_operateCurtainData;
            }
            set { m_operateCurtainData = value; }
        }
        public List<CurtainGridLine> UGridLines
        {
            get { return m_uGridLines; }
        }
        public List<CurtainGridLine> VGridLines
        {
            get
            {
                return m_vGridLines;
            }
        }
        public List<Mullion> Mullions
        {
            get { return m_mullions; }
        }
        public List<Element> Panels
        {
            get { return m_panels; }
            set { m_panels = value; }
        }
        public List<XYZ> GridVertexesXYZ
        {
            get { return m_GridVertexesXYZ; }
        }
        public Wall CurtainWall
        {
            get { return m_curtainWall; }
            set { m_curtainWall = value; }
        }
        public CurtainGridLine LineToBeMoved
        {
            get { return m_lineToBeMoved; }
        }
        public int MoveOffset
        {
            get { return m_moveOffset; }
            set { m_moveOffset = value; }
        }

        #endregion
        /// <summary>
        /// The document comes from RevitMgr.ComandData's active UI document, not from the grid or
        /// the wall, so the grid must belong to that document for GetElement to resolve its ids.
        /// The as-cast together with the null filter drops any id whose element is not of the
        /// expected class.
        /// </summary>
        public RevitCurtain(LzDocument lzDoc, System.Drawing.Rectangle boundary, CurtainGrid curtainGrid, Vector4 startPt, Vector4 endPt, Wall curtainWall)
        {
            m_curtainWall = curtainWall;
            m_lzDocument = lzDoc;
            m_commanData = RevitMgr.ComandData;
            m_doc = m_commanData.Application.ActiveUIDocument.Document;
            m_lineToBeMoved = null;
            m_moveOffset = 0;
            m_activeCurtainGrid = curtainGrid;
            m_startPoint = startPt;
            m_endPoint = endPt;
            m_GridVertexesXYZ = new List<XYZ>();
            m_uGridLines = curtainGrid.GetUGridLineIds().Select(lId => m_doc.GetElement(lId) as CurtainGridLine).Where(cgl => (null != cgl)).ToList();
            m_vGridLines = curtainGrid.GetVGridLineIds().Select(lId => m_doc.GetElement(lId) as CurtainGridLine).Where(cgl => (null != cgl)).ToList();
            m_mullions = curtainGrid.GetMullionIds().Select(lId => m_doc.GetElement(lId) as Mullion).Where(cgl => (null != cgl)).ToList();
            // Each element is cast to Panel and then widened to Element, so only Panel instances
            // end up in Panels.
            m_panels = curtainGrid.GetPanelIds().Select(lId => m_doc.GetElement(lId) as Panel).Where(cgl => (null != cgl)).ToList<Element>();
            m_operateCurtainData = new OperateCurtainData();

        }
        /// <summary>
        /// Deletes every listed U line, V line and mullion by id. Revit allows Delete only while a
        /// transaction is open, so the caller must start one first. The first exception shows its
        /// message in a dialog and skips all remaining deletes. The lists are not emptied
        /// afterwards; call GetGirdLines to reread the grid.
        /// </summary>
        public void ClearAllGrid()
        {
            try
            {
                if (m_uGridLines.Any())
                {
                    foreach (CurtainGridLine grid in m_uGridLines)
                    {
                        m_doc.Delete(grid.Id);
                    }
                }
                if (m_vGridLines.Any())
                {
                    foreach (CurtainGridLine grid in m_vGridLines)
                    {
                        m_doc.Delete(grid.Id);
                    }
                }
                if (m_mullions.Any())
                {
                    foreach (Mullion mull in m_mullions)
                    {
                        m_doc.Delete(mull.Id);
                    }
                }
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Error", ex.Message);
            }
        }
        /// <summary>
        /// Lays out points along the wall's plan line. Left measures from the end point toward the
        /// start, Right from the start toward the end, and Middle works outward from the centre.
        /// Any other value returns null.
        /// </summary>
        private List<XYZ> GetUGridPoints(double uSpacing, double uOffset, HorizAlineType alineType)
        {
            XYZ point1 = new XYZ(m_endPoint.X, m_endPoint.Y, m_endPoint.Z);
            XYZ point2 = new XYZ(m_startPoint.X, m_startPoint.Y, m_startPoint.Z);
            switch (alineType)
            {
                case HorizAlineType.Left:
                    return (GetGridPoints(point1, point2, uSpacing, uOffset, false));
                case HorizAlineType.Middle:
                    return (GetGridPoints(point1, point2, uSpacing, uOffset, true));
                case HorizAlineType.Right:
                    return (GetGridPoints(point2, point1, uSpacing, uOffset, false));
                default:
                    return null;
            }
        }
        /// <summary>
        /// Lays out points on the vertical line through the start point, from its Z up by the
        /// wall's WALL_USER_HEIGHT_PARAM value. Bottom measures upward, Top measures downward from
        /// the top, and Middle works from mid-height. Any other value returns null.
        /// </summary>
        private List<XYZ> GetVGridPoints(double vSpacing, double vOffset, VertAlineType alineType)
        {
            XYZ point1 = new XYZ(m_startPoint.X, m_startPoint.Y, m_startPoint.Z);
            XYZ point2 = new XYZ(point1.X, point1.Y, point1.Z + m_curtainWall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble());
            switch (alineType)
            {
                case VertAlineType.Bottom:
                    return (GetGridPoints(point1, point2, vSpacing, vOffset, false));

                case VertAlineType.Middle:
                    return (GetGridPoints(point1, point2, vSpacing, vOffset, true));

                case VertAlineType.Top:
                    return (GetGridPoints(point2, point1, vSpacing, vOffset, false));
            }
            return null;
        }
        /// <summary>
        /// Returns pt1, then a point every spacing along the segment from offset on (from offset plus
        /// spacing when offset is zero or less), then pt2. The last gap may be shorter than spacing.
        /// Example: length 10, spacing 3 gives 0, 3, 6, 9, 10; with offset 2 it gives 0, 2, 5, 8, 10.
        /// </summary>
        private List<XYZ> GetGridPoints(XYZ pt1, XYZ pt2, double spacing, double offset, bool isMid)
        {
            // The offset moves the points from pt1 towards pt2; the middle layout moves whole.
            double dMax = m_doc.Application.ShortCurveTolerance;
            // Spacing must be greater than zero: both loops advance only by adding spacing and
            // stop only once they pass the length.
            double distance = pt2.DistanceTo(pt1);
            double dDistance = distance;
            List<XYZ> pts = new List<XYZ>();
            // The middle layout never adds pt1. The list starts with the shifted midpoint and then
            // grows in pairs placed i from each end, both shifted by offset. Example: length 10,
            // spacing 3, offset 0 gives 3, 5, 7 and then pt2 at 10; offset 1 gives 4, 6, 8, 10.
            if (isMid)
            {
                XYZ midPt = (pt1 + pt2) / 2.0f + ((pt2 - pt1).Normalize() * offset);
                pts.Add(midPt);
                dDistance = distance / 2.0f;
                for (double i = spacing; i < dDistance; i += spacing)
                {
                    XYZ pClose = pt1 + ((pt2 - pt1).Normalize() * (i + offset));
                    pts.Insert(0, pClose);
                    XYZ pFar = pt2 - ((pt2 - pt1).Normalize() * (i - offset));
                    pts.Add(pFar);
                }
            }
            else
            {
                pts.Add(pt1);
                // The loop stops strictly before the length, so a point landing exactly on pt2 is
                // not added twice. A negative offset counts back from one spacing: offset -1 with
                // spacing 3 starts at 2, giving 0, 2, 5, 8, 10 for length 10.
                for (double j = offset > 0 ? offset : offset + spacing; j < dDistance; j += spacing)
                {
                    XYZ p = pt1 + ((pt2 - pt1).Normalize() * j);
                    pts.Add(p);
                }
            }
            pts.Add(pt2);
            return (pts);
        }
        /// <summary>
        /// 获取所有的Grid（UGrid，VGrid，Mullion）,并设置这个三个列表的值
        /// </summary>
        public void GetGirdLines()
        {
            // Nothing happens when no grid is set. The lists are replaced, not cleared, so lists
            // obtained earlier from UGridLines, VGridLines or Mullions keep their old contents.
            // The corners are computed last because GetCurtainGridVertexes checks m_panels and
            // m_mullions.
            if ((m_activeCurtainGrid != null))
            {
                m_uGridLines = new List<CurtainGridLine>();
                m_vGridLines = new List<CurtainGridLine>();
                m_mullions = new List<Mullion>();
                GetULines();
                GetVLines();
                GetMullions();
                GetCurtainGridVertexes();
            }
        }
        private void GetULines()
        {
            if (m_activeCurtainGrid != null)
            {
                ICollection<ElementId> lGridLineSet = m_activeCurtainGrid.GetUGridLineIds();
                m_uGridLines = lGridLineSet.Select(lId => m_doc.GetElement(lId) as CurtainGridLine).Where(cgl => (null != cgl)).ToList();
            }
        }
        private void GetVLines()
        {
            if (m_activeCurtainGrid != null)
            {
                ICollection<ElementId> lGridLineSet = m_activeCurtainGrid.GetVGridLineIds();
                m_vGridLines = lGridLineSet.Select(lId => m_doc.GetElement(lId) as CurtainGridLine).ToList();
            }
        }
        private void GetMullions()
        {
            if (m_activeCurtainGrid != null)
            {
                ICollection<ElementId> lIdSet = m_activeCurtainGrid.GetMullionIds();
                m_mullions = lIdSet.Select(lId => m_doc.GetElement(lId) as Mullion).Where(m => (null != m)).ToList();
            }
        }
        /// <summary>
        /// Keeps every element that the panel ids resolve to, with no cast to Panel.
        /// </summary>
        private void GetAllPanels()
        {
            if (m_activeCurtainGrid != null)
            {
                ICollection<ElementId> lPanels = m_activeCurtainGrid.GetPanelIds();
                m_panels = lPanels.Select(lId => m_doc.GetElement(lId)).ToList();
            }
        }
        /// <summary>
        /// The outline is taken from the cell points' bounding box: four corners bottom and top at
        /// each plan end of the wall, following the wall direction, which suits a vertical planar grid.
        /// </summary>
        private void GetCurtainGridVertexes()
        {
            if (m_activeCurtainGrid != null)
            {
                ICollection<XYZ> lGridPoints;
                XYZ minXYZ = new XYZ(0, 0, 0);
                XYZ maxXYZ = new XYZ(0, 0, 0);
                ICollection<CurtainCell> cells = m_activeCurtainGrid.GetCurtainCells();
                if (null != m_panels)
                {
                    // Seeds both corners from the first cell point and then widens them, so the
                    // box covers exactly the cells' points.
                    GetVertexesByCells(cells, ref minXYZ, ref maxXYZ);
                }
                if (null != m_mullions)
                {
                    m_GridVertexesXYZ.Clear();
                    lGridPoints = GetPoints(cells);
                    GetVertexesByPoints(lGridPoints.ToList(), ref minXYZ, ref maxXYZ);
                }
                // Example: start (0,5) and end (4,1) give 4 × -4 = -16, so flipY is true. The
                // corners then run from (minX, maxY) to (maxX, minY), which follows the wall's
                // plan diagonal instead of the box's opposite diagonal.
                bool flipY = (m_endPoint.X - m_startPoint.X) * (m_endPoint.Y - m_startPoint.Y) < 0;
                double y0 = flipY ? maxXYZ.Y : minXYZ.Y;
                double y1 = flipY ? minXYZ.Y : maxXYZ.Y;
                // Corner order is bottom at the start end, bottom at the far end, top at the far
                // end, then top at the start end.
                this.m_GridVertexesXYZ = new List<XYZ>
                {
                    new XYZ(minXYZ.X, y0, minXYZ.Z),
                    new XYZ(maxXYZ.X, y1, minXYZ.Z),
                    new XYZ(maxXYZ.X, y1, maxXYZ.Z),
                    new XYZ(minXYZ.X, y0, maxXYZ.Z)
                };
            }
        }
        /// <summary>
        /// Collects the edge points of every cell into one list. Arcs with a radius of at least
        /// 0.001 internal units are tessellated. Smaller arcs add only their start point, found by
        /// evaluating the curve at its first end parameter. All other curves are tessellated.
        /// </summary>
        private List<XYZ> GetPoints(ICollection<CurtainCell> cells)
        {
            double num2 = 0.001;
            var result = new List<XYZ>();
            foreach(var cell in cells)
            {
                foreach (CurveArray curveLoop in cell.CurveLoops)
                {
                    foreach (Curve curve in curveLoop)
                    {
                        var pt = curve.GetEndPointParameter(0);
                        var pt1 = curve.Evaluate(pt, false);
                        if (curve is Arc arc)
                        {
                            if (num2 <= arc.Radius)
                            {
                                result.AddRange(curve.Tessellate());
                                result.AddRange(curve.Tessellate());
                            }
                            else
                            {
                                result.Add(pt1);
                            }
                        }
                        else
                        {
                            result.AddRange(curve.Tessellate());
                        }
                    }
                }
                // After each cell, this pass runs over the whole list built so far. It drops the
                // second of any two neighbouring points that IsAlmostEqualTo treats as equal, so
                // ends shared by adjacent edges collapse. It then drops a last point that repeats
                // the first.
                for (int i = 0; i < result.Count - 1; i++)
                {
                    if (result[i].IsAlmostEqualTo(result[i + 1]))
                    {
                        result.RemoveAt(i + 1);
                    }
                }
                if (result.Count > 1 && result[0].IsAlmostEqualTo(result[result.Count - 1]))
                {
                    result.RemoveAt(result.Count - 1);
                }
            }
            return result;
        }
        /// <summary>
        /// Widens min and max one component at a time; a null list leaves both unchanged. Example:
        /// min (0,0,0), max (1,1,1) and point (2,-1,0.5) give min (0,-1,0) and max (2,1,1).
        /// </summary>
        private void GetVertexesByPoints(List<XYZ> points, ref XYZ minXYZ, ref XYZ maxXYZ)
        {
            if (null != points)
            {
                foreach (var pt in points)
                {
                    minXYZ = new XYZ(pt.X < minXYZ.X ? pt.X : minXYZ.X, pt.Y < minXYZ.Y ? pt.Y : minXYZ.Y, pt.Z < minXYZ.Z ? pt.Z : minXYZ.Z);
                    maxXYZ = new XYZ(pt.X > maxXYZ.X ? pt.X : maxXYZ.X, pt.Y > maxXYZ.Y ? pt.Y : maxXYZ.Y, pt.Z > maxXYZ.Z ? pt.Z : maxXYZ.Z);
                }
            }
        }
        private void GetVertexesByCells(ICollection<CurtainCell> cells, ref XYZ minXYZ, ref XYZ maxXYZ)
        {
            // When there are no cells, or the cells yield no points, min and max are left as the
            // caller passed them.
            if ((null != cells) && (cells.Count > 0))
            {
                List<XYZ> result = GetPoints(cells);
                if (result.Count > 0)
                {
                    minXYZ = result[0];
                    maxXYZ = result[0];
                    GetVertexesByPoints(result, ref minXYZ, ref maxXYZ);
                }
            }
        }
    }
}
