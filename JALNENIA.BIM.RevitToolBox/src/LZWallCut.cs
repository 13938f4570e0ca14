using JALNENIA.BIM.RevitToolBox.WallCut;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitToolBox
{
    public class LZWallCut
    {
        private UIDocument m_uiDoc;   //文档相关

        private Document m_doc;
        private string errorMessage;
        private int errorType;

        /// <summary>
        /// The setter is private, so only this class can set the message and type.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            private set
            {
                errorMessage = value;
            }
        }

        public int ErrorType
        {
            get
            {
                return errorType;
            }
            private set
            {
                errorType = value;
            }
        }

        /// <summary>
        /// uiDoc must not be null, because its Document is read here.
        /// </summary>
        public LZWallCut(UIDocument uiDoc)
        {
            this.m_uiDoc = uiDoc;
            this.m_doc = uiDoc.Document;
        }

        /// <summary>
        /// 按窗体选定的剪切方式切割墙: for each straight wall, one picked point splits it in two there (OnePointCutWall); two picked
        /// points take out the piece between them (TwoPointsCutWall). A point that is not inside the wall leaves that wall whole, and
        /// the result is false with ErrorMessage and ErrorType (1) set. The mode is read after each point is picked, so a mode chosen on
        /// the open form while the first point is being picked holds.
        /// </summary>
        public bool WallCut(List<Wall> walls, int num, WallCutForm m_wallCutForm)
        {
            bool yn = true;
            double tolerance = m_doc.Application.ShortCurveTolerance;
            using (Transaction trans = new Transaction(m_doc, "墙切割"))
            {
                trans.Start();
                foreach (Wall wall in walls)
                {
                    LocationCurve location = wall.Location as LocationCurve;
                    Line line = location == null ? null : location.Curve as Line;
                    if (line == null)
                        continue;
                    XYZ start = line.GetEndPoint(0), end = line.GetEndPoint(1);
                    List<XYZ> points = new List<XYZ>();
                    do
                        points.Add(line.Project(m_uiDoc.Selection.PickPoint("选择切割点")).XYZPoint);
                    while (points.Count < (m_wallCutForm.WallsCutMode == WallCutMode.TwoPointsCutWall ? 2 : 1));
                    int pointCount = points.Count;
                    points.Sort((a, b) => a.DistanceTo(start).CompareTo(b.DistanceTo(start)));
                    if (points[0].DistanceTo(start) < tolerance || points[pointCount - 1].DistanceTo(end) < tolerance ||
                        (pointCount == 2 && points[1].DistanceTo(points[0]) < tolerance))
                    {
                        ErrorMessage = "切割点不在墙 " + wall.Id + " 上";
                        ErrorType = 1;
                        yn = false;
                        continue;
                    }
                    ElementId copyId = ElementTransformUtils.CopyElement(m_doc, wall.Id, XYZ.Zero).First();
                    location.Curve = Line.CreateBound(start, points[0]);
                    ((LocationCurve)m_doc.GetElement(copyId).Location).Curve = Line.CreateBound(points[pointCount - 1], end);
                }
                trans.Commit();
            }
            return yn;
        }
    }
}
