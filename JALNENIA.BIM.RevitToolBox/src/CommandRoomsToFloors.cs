/*
 * Creates floors from rooms. Execute asks the user for rooms and, in one transaction, builds one
 * floor per room from its finish boundary on the room's own level. The public static helpers build
 * profiles from a room's core boundary: GetRoomWallCurve rebuilds each line or arc relative to the
 * shared point FloorTools.ins.ptXYZ through temporary model curves, then passes the result through
 * PredigestProFile. GetLastCurve only adds a curve while its target array is empty. CreatNewCurve
 * creates and deletes document elements, so any caller needs an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitApplication.CommonFunction;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIMPLAT.GeometryMath2D;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 房间变楼板的线(删除)
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandRoomsToFloors : RevitCommandBase
    {
        /// <summary>
        /// Document
        /// </summary>
        private Document m_doc;        
        /// <summary>
        /// UIDocument
        /// </summary>
        private UIDocument m_uiDoc;
        /// <summary>
        /// 视图ID
        /// </summary>
        private ElementId m_viewId;
        /// <summary>
        /// 填充层类型Id
        /// </summary>
        private ElementId m_filledRegionTypeId;
        /// <summary>
        /// 填充层（多个）
        /// </summary>
        private List<FilledRegion> m_filledRegions;
        /// <summary>
        /// 执行函数
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            m_uiDoc = commandData.Application.ActiveUIDocument;
            m_doc = m_uiDoc.Document;
            // An empty selection cancels before any transaction is started.
            List<Room> rooms = CommandRegionToFloor.GetSelected<Room>(m_uiDoc, "选择房间");
            if (rooms.Count == 0)
            {
                return Result.Cancelled;
            }
            using (Transaction trans = new Transaction(m_doc, "房间生成楼板"))
            {
                trans.Start();
                // 每个房间以其边界生成一块楼板，在房间的标高上
                foreach (Room room in rooms)
                {
                    // A null floor type makes Revit use the default floor type. If one room fails,
                    // the exception leaves before Commit, so no floors are kept.
                    m_doc.Create.NewFloor(GetRoomBoundary(room), null, m_doc.GetElement(room.LevelId) as Level, false);
                }
                trans.Commit();
            }
            return Result.Succeeded;
        }

        public static CurveArray GetRoomWallCurve(Room room, Autodesk.Revit.ApplicationServices.Application app, int n, Document doc)
        {
            //创建相应的位置
            SpatialElementBoundaryOptions opt = new SpatialElementBoundaryOptions();
            // Uses the wall core boundary, unlike GetRoomBoundary, which uses the finish face.
            opt.SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.CoreBoundary;
            var s = room.GetBoundarySegments(opt);
            // A room without boundary segments, for example an unplaced one, gives null.
            if (s == null || s.Count == 0)
            {
                return null;
            }
            //定义获取
            CurveArray profile = app.Create.NewCurveArray();
            foreach (var loop in s)
            {
                // Loops with two or fewer segments cannot enclose an area and are skipped; a
                // triangle with 3 segments is kept.
                if (loop.Count <= 2)
                    continue;
                // Starting from the last segment makes the first segment's predecessor wrap around
                // the loop.
                BoundarySegment pre = loop.Last();
                foreach (BoundarySegment segment in loop)
                {
                    try
                    {
                        //异常处理的原因，有些房间边界线不闭合。
                        Curve curve = segment.GetCurve();
                        Curve curvePre = pre.GetCurve();
                        Line line = curve as Line;
                        Line linePre = curvePre as Line;
                        Arc arc = curve as Arc;
                        Arc arcPre = curvePre as Arc;
                        // This snapshot shows whether GetLastCurve appended anything for the
                        // current segment.
                        int size = profile.Size;
                        if (line != null)
                        {
                            // While the profile is empty, GetLastCurve adds a line from
                            // FloorTools.ins.ptXYZ to this line's end point. The segment is then
                            // rebuilt relative to that point.
                            GetLastCurve(app, profile, ref line, ref arc, curve, ref curvePre);
                            curve = CreatNewCurve(curve, doc);
                        }
                        if (arc !=null)
                        {
                            GetLastCurve(app, profile, ref line, ref arc, curve, ref curvePre);
                            curve = CreatNewCurve(curve, doc);
                        }
                        pre = segment;
                        // GetLastCurve has already put the profile's first segment in.
                        if (profile.Size == size)
                            profile.Append(curve);
                    }
                    catch
                    {
                        // Any failure, such as a boundary that does not close, discards the whole
                        // profile and returns null.
                        return null;
                    }
                }
            }
            return PredigestProFile(profile, app, doc);
        }
        /// <summary>
        /// 将曲线进行简化处理
        /// </summary>
        /// <param name="sourceProFile"></param>
        /// <param name="app"></param>
        public static CurveArray PredigestProFile(CurveArray sourceProFile, Autodesk.Revit.ApplicationServices.Application app, Document doc)
        {
            // GetLastCurve only appends while the target is empty, and each curve is either a line
            // or an arc. So the result holds at most one curve, taken from the first line or arc
            // in the source.
            CurveArray targetProfile = app.Create.NewCurveArray();
            Line line = null;
            Arc arc = null;
            foreach (Curve curve in sourceProFile)
            {
                Curve curvePre = curve;
                line = curve as Line;
                arc = curve as Arc;
                if (line != null)
                {
                    GetLastCurve(app, targetProfile, ref line, ref arc, curve, ref curvePre);
                }
                if (arc != null)
                {
                    GetLastCurve(app, targetProfile, ref line, ref arc, curve, ref curvePre);
                }
            }
            return targetProfile;
        }

        private static void GetLastCurve(Autodesk.Revit.ApplicationServices.Application app,
                                         CurveArray targetProfile, ref Line line, ref Arc arc, Curve curve,
                                         ref Curve curvePre)
        {
            if (targetProfile.Size == 0)
            {
                if (line != null)
                {
                    // The first curve is redrawn to start at the shared point
                    // FloorTools.ins.ptXYZ.
                    targetProfile.Append(Line.CreateBound(FloorTools.ins.ptXYZ, line.GetEndPoint(1)));
                }
                if (arc != null)
                {
                    targetProfile.Append(FloorTools.ins.CreateArc(arc));
                }
            }
        }

        public static Curve CreatNewCurve(Curve curve, Document m_doc)
        {
            Line line = curve as Line;
            ModelLine m_line;
            if (line != null)
            {
                // A temporary model line on the active view's sketch plane runs from ptXYZ to the
                // start offset with Z set to 0. Its start point becomes the new curve's start, so
                // the active view needs a sketch plane.
                m_line = m_doc.Create.NewModelCurve(Line.CreateBound(FloorTools.ins.ptXYZ,
                               new XYZ((line.GetEndPoint(0) - FloorTools.ins.ptXYZ).X,
                                   (line.GetEndPoint(0) - FloorTools.ins.ptXYZ).Y, 0)), m_doc.ActiveView.SketchPlane) as
                               ModelLine;
                // The end is offset by ptXYZ and flattened. With ptXYZ at (10,10,3) and the line
                // ending at (20,15,0), the end becomes (10,5,0).
                curve = Line.CreateBound(m_line.GeometryCurve.GetEndPoint(0),
                                                new XYZ((line.GetEndPoint(1) - FloorTools.ins.ptXYZ).X,
                                                       (line.GetEndPoint(1) - FloorTools.ins.ptXYZ).Y, 0));
                // The model line was only needed for its geometry, so it is removed again inside
                // the caller's transaction.
                m_doc.Delete(m_line.Id);
                return curve;
            }
            Arc arc = curve as Arc;
            if (arc != null)
            {
                m_line = m_doc.Create.NewModelCurve(Line.CreateBound(FloorTools.ins.ptXYZ,
                                new XYZ((arc.GetEndPoint(0) - FloorTools.ins.ptXYZ).X,
                                    (arc.GetEndPoint(0) - FloorTools.ins.ptXYZ).Y, 0)), m_doc.ActiveView.SketchPlane) as
                                ModelLine;
                // The arc passes through its normalized midpoint shifted by ptXYZ. That point
                // keeps its Z offset, while the end point is flattened to Z 0.
                curve = Arc.Create(m_line.GeometryCurve.GetEndPoint(0),
                                    new XYZ((arc.GetEndPoint(1) - FloorTools.ins.ptXYZ).X,
                                        (arc.GetEndPoint(1) - FloorTools.ins.ptXYZ).Y, 0),
                                    arc.Evaluate(0.5, true) - FloorTools.ins.ptXYZ);
                m_doc.Delete(m_line.Id);
                return curve;

            }
            // Curve types other than Line and Arc give null.
            return null;

        }
        /// <summary>
        /// 返回闭合的区域边缘
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public static CurveArray GetRoomBoundary(Room room)
        {
            SpatialElementBoundaryOptions opt = new SpatialElementBoundaryOptions();
            // Finish faces are used so the floor reaches the room's visible edge.
            opt.SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish;
            IList<IList<BoundarySegment>> s = room.GetBoundarySegments(opt);
            CurveArray profile = new CurveArray();
            // Every loop goes into one array, so inner loops such as those around columns are
            // appended after the outer loop.
            foreach (IList<BoundarySegment> loop in s)
            {
                foreach (BoundarySegment segment in loop)
                {
                    Curve crv = segment.GetCurve();
                    profile.Append(crv);
                }
            }
            return profile;
        }
    }
}
