using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 坡道生成与坡道剖面草图
    /// </summary>
    public partial class Command
    {
        /// <summary>
        /// 坡道每侧的默认宽度（600 mm）
        /// </summary>
        private const double DefaultSideWidth = 600 / 304.8;

        private readonly Document m_Doc;
        private readonly List<CurveStruct> m_PathList;
        private readonly List<CurveStruct> m_DirectionList;
        private readonly View m_View;
        private readonly Floor m_Floor;

        /// <summary>
        /// 沿路径生成坡道：路径曲线为坡道中线，方向曲线指明上坡方向
        /// </summary>
        public Command(List<CurveStruct> pathList, List<CurveStruct> directionList, ExternalCommandData commandData, Document doc)
        {
            m_PathList = pathList;
            m_DirectionList = directionList;
            m_Doc = doc;
        }

        /// <summary>
        /// 在视图中绘制坡道板的剖面草图及尺寸
        /// </summary>
        public Command(View view, Floor floor, Document doc)
        {
            m_View = view;
            m_Floor = floor;
            m_Doc = doc;
        }

        /// <summary>
        /// 生成的坡道板或草图线
        /// </summary>
        public List<Element> Created { get; } = new List<Element>();

        /// <summary>
        /// Only the section constructor sets m_Floor, so a non-null floor selects the section
        /// drawing and a null one builds the ramp.
        /// </summary>
        public void Execute()
        {
            if (m_Floor != null)
            {
                DrawSection();
            }
            else
            {
                BuildRamp();
            }
        }

        private void BuildRamp()
        {
            // When either list is null or empty, nothing is built and Created stays empty.
            if (m_PathList == null || m_PathList.Count == 0 || m_DirectionList == null || m_DirectionList.Count == 0)
            {
                return;
            }
            List<Curve> curves = m_PathList.Select(cs => cs.Curve).ToList();
            XYZ pathDir = curves[0].GetEndPoint(1) - curves[0].GetEndPoint(0);
            XYZ upDir = m_DirectionList[0].EndPoint - m_DirectionList[0].StarPoint;
            // A negative dot product means the first path curve runs against the uphill direction.
            // Each curve is then reversed and the list order flipped, so the chain runs uphill
            // from end to end.
            if (pathDir.DotProduct(upDir) < 0)
            {
                curves = curves.Select(c => c.CreateReversed()).Reverse().ToList();
            }
            // Takes the active view's level. Without one, it takes the lowest level in the
            // document by elevation.
            Level level = m_Doc.ActiveView == null ? null : m_Doc.ActiveView.GenLevel;
            level = level ?? new FilteredElementCollector(m_Doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).FirstOrDefault();
            FloorType floorType = new FilteredElementCollector(m_Doc).OfClass(typeof(FloorType)).Cast<FloorType>().FirstOrDefault();
            using (Transaction ts = new Transaction(m_Doc, "坡道"))
            {
                ts.Start();
                try
                {
                    Ramp ramp = new Ramp(curves, DefaultSideWidth, DefaultSideWidth, level, m_Doc);
                    Floor[] floors = ramp.CreateFlatPairFloor(floorType, 0, "0");
                    ramp.AdjustFloor(floors, new RampForm { Ramp = ramp });
                    Created.AddRange(floors);
                    ts.Commit();
                }
                catch (Exception ex)
                {
                    ts.RollBack();
                    TaskDialog.Show("坡道", "坡道生成失败：" + ex.Message);
                }
            }
        }

        private void DrawSection()
        {
            Solid solid = Sectional.ComputeSolidsFromModelElements(m_Floor);
            // With no solid or no faces, it reports and returns before any transaction is opened.
            if (solid == null || solid.Faces.Size == 0)
            {
                TaskDialog.Show("坡道", "楼板没有几何实体。");
                return;
            }
            // Only the first edge loop of the first face, in the order the solid returns them, is
            // drawn.
            EdgeArray top = solid.Faces.get_Item(0).EdgeLoops.get_Item(0);
            List<Curve> curves = top.Cast<Edge>().Select(e => e.AsCurve()).ToList();
            using (Transaction ts = new Transaction(m_Doc, "坡道剖面"))
            {
                ts.Start();
                List<ModelLine> lines = new List<ModelLine>();
                foreach (Curve c in curves)
                {
                    // Each edge is redrawn as a straight segment between its end points, so an arc
                    // edge becomes its chord. Lines that come back null are skipped.
                    ModelLine ml = Line.CreateBound(c.GetEndPoint(0), c.GetEndPoint(1)).SetLineOnViewPlane(m_Doc, m_View);
                    if (ml != null)
                    {
                        lines.Add(ml);
                        Created.Add(ml);
                    }
                }
                // The dimension needs at least three drawn lines. It measures between the first
                // and the third, along the line that GetRecanglatePoint3 returns.
                if (lines.Count >= 3)
                {
                    ReferenceArray references = new ReferenceArray();
                    references.Append(lines[0].GeometryCurve.Reference);
                    references.Append(lines[2].GeometryCurve.Reference);
                    Line diagonal = (Line)CurveCollect.GetRecanglatePoint3(curves).Curve;
                    Created.Add(m_Doc.Create.NewDimension(m_View, diagonal, references));
                }
                ts.Commit();
            }
        }
    }
}
