/*
 * Geometry helpers: ordering boundary curves end to end, turning 2D segments into Revit lines and
 * arcs at Z 0, reading a room's boundary loops and bounding walls, and building floor rectangles
 * in door openings. The methods are independent of each other. Those that take the application use
 * its creation methods to build curves and curve arrays. Wall collections are returned through out
 * parameters and filled while the geometry is gathered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using JALNENIA.BIMPLAT.GeometryMath2D;

namespace JALNENIA.BIM.RevitApplication.CommonFunction
{
    /// <summary>
    /// 楼板边线、房间边界与墙洞口的几何工具
    /// </summary>
    public static partial class Tools
    {
        /// <summary>
        /// 两端点视为相连的距离（英尺）
        /// </summary>
        private const double Tolerance = 1e-6;

        /// <summary>
        /// 楼板的默认类型名
        /// </summary>
        public static string SetThickness = "常规 - 150mm";

        /// <summary>
        /// 将曲线首尾相接排序：每条曲线的起点接上一条的终点（需要时反向），接不上时另起一段
        /// </summary>
        public static List<Curve> SortBoundCurves(Autodesk.Revit.ApplicationServices.Application app, List<Curve> curves)
        {
            // Works on a copy, so the caller's list is left unchanged.
            List<Curve> rest = new List<Curve>(curves);
            List<Curve> sorted = new List<Curve>();
            while (rest.Count > 0)
            {
                // Each chain begins with the earliest remaining curve and only grows forward from
                // its end. A curve that would precede it therefore starts a later chain.
                Curve current = rest[0];
                rest.RemoveAt(0);
                sorted.Add(current);
                while (true)
                {
                    XYZ end = current.GetEndPoint(1);
                    // Takes the first remaining curve with either endpoint within Tolerance of the
                    // current end.
                    Curve next = rest.FirstOrDefault(c => c.GetEndPoint(0).IsAlmostEqualTo(end, Tolerance) || c.GetEndPoint(1).IsAlmostEqualTo(end, Tolerance));
                    if (next == null)
                    {
                        break;
                    }
                    rest.Remove(next);
                    // A curve matched by its end point is reversed. For example, (2,0)-(1,0)
                    // following (0,0)-(1,0) becomes (1,0)-(2,0). Separate chains simply follow one
                    // another in the output, with no marker between them.
                    current = next.GetEndPoint(0).IsAlmostEqualTo(end, Tolerance) ? next : next.CreateReversed();
                    sorted.Add(current);
                }
            }
            return sorted;
        }

        /// <summary>
        /// 平面圆弧段转为 Revit 圆弧：自起点逆时针转过 angle 到终点，Z=0
        /// </summary>
        public static Curve SetArc(Autodesk.Revit.ApplicationServices.Application app, CSegment2D segment, double angle)
        {
            double dx = segment.EndX - segment.StartX, dy = segment.EndY - segment.StartY;
            double half = Math.Sqrt(dx * dx + dy * dy) / 2;
            // 圆心在弦的左侧（逆时针），距弦中点 h；弧的中点在圆心的另一侧，距圆心一个半径
            double h = half / Math.Tan(angle / 2);
            double radius = half / Math.Sin(angle / 2);
            // This is the unit normal to the left of the chord.
            double nx = -dy / (2 * half), ny = dx / (2 * half);
            XYZ mid = new XYZ((segment.StartX + segment.EndX) / 2 - nx * (radius - h), (segment.StartY + segment.EndY) / 2 - ny * (radius - h), 0);
            return app.Create.NewArc(new XYZ(segment.StartX, segment.StartY, 0), new XYZ(segment.EndX, segment.EndY, 0), mid);
        }

        /// <summary>
        /// 平面线段转为 Revit 直线，Z=0
        /// </summary>
        public static Curve SetLine(Autodesk.Revit.ApplicationServices.Application app, CSegment2D segment)
        {
            return app.Create.NewLineBound(new XYZ(segment.StartX, segment.StartY, 0), new XYZ(segment.EndX, segment.EndY, 0));
        }

        /// <summary>
        /// 点所在房间的边界（每个环一组，门洞处不断开）和围成它的墙；点不在房间内时为 null
        /// </summary>
        public static List<CurveArray> GetRoomWallCurveWithNoneDoor(Autodesk.Revit.ApplicationServices.Application app, out Walls walls, Document doc, XYZ point)
        {
            // Assigned before any return, so callers get an empty collection even when no room is
            // found.
            walls = new Walls();
            Room room = doc.GetRoomAtPoint(point);
            if (room == null)
            {
                return null;
            }
            List<CurveArray> profile = new List<CurveArray>();
            // Each boundary loop, read with default options, becomes one CurveArray.
            foreach (IList<BoundarySegment> loop in room.GetBoundarySegments(new SpatialElementBoundaryOptions()))
            {
                CurveArray curves = app.Create.NewCurveArray();
                foreach (BoundarySegment segment in loop)
                {
                    curves.Append(segment.GetCurve());
                    // Boundary elements that are not walls fail the cast and are skipped. Contains
                    // is checked before each Add.
                    Wall wall = doc.GetElement(segment.ElementId) as Wall;
                    if (wall != null && !walls.Contains(wall))
                    {
                        walls.Add(wall);
                    }
                }
                profile.Add(curves);
            }
            return profile;
        }

        /// <summary>
        /// 类别为 category、名称为 name 的 T 类类型
        /// </summary>
        public static T GetWallId<T, C>(Document doc, C category, string name) where T : Element
        {
            // Delegates entirely to RevitTools.GetElementType.
            return RevitTools.GetElementType<T, C>(doc, category, name);
        }

        /// <summary>
        /// 墙上每个门洞处的楼板轮廓：门宽乘墙厚的矩形；墙上无门时为 null
        /// </summary>
        public static List<CurveArray> GetDoorFloor(this Wall wall, Autodesk.Revit.ApplicationServices.Application app, Level level, out Walls walls)
        {
            // The out collection always holds just this wall.
            walls = new Walls { wall };
            Line wallLine = (wall.Location as LocationCurve)?.Curve as Line;
            // Walls whose location is not a straight line return null.
            if (wallLine == null)
            {
                return null;
            }
            XYZ along = wallLine.Direction.Normalize();
            // A horizontal perpendicular to the wall, scaled to half the wall type's width.
            XYZ across = new XYZ(-along.Y, along.X, 0) * (wall.WallType.Width / 2);
            List<CurveArray> floors = new List<CurveArray>();
            // Collects all door instances in the wall's document and keeps those hosted by this
            // wall.
            var doors = new FilteredElementCollector(wall.Document).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Doors)
                .Cast<FamilyInstance>().Where(d => d.Host != null && d.Host.Id == wall.Id);
            foreach (FamilyInstance door in doors)
            {
                // The door's location point is projected onto the wall line, so the rectangle is
                // centred on the wall axis.
                XYZ center = wallLine.Project((door.Location as LocationPoint).Point).XYZPoint;
                XYZ halfWidth = along * (door.Symbol.get_Parameter(BuiltInParameter.DOOR_WIDTH).AsDouble() / 2);
                // For example, with a wall along X, width 0.6 and a 3 ft door at (5,0), the
                // corners are (3.5,-0.3), (6.5,-0.3), (6.5,0.3) and (3.5,0.3).
                XYZ[] corners = { center - halfWidth - across, center + halfWidth - across, center + halfWidth + across, center - halfWidth + across };
                CurveArray profile = app.Create.NewCurveArray();
                for (int i = 0; i < 4; i++)
                {
                    // The modulo joins the last corner back to the first, closing the loop.
                    profile.Append(app.Create.NewLineBound(corners[i], corners[(i + 1) % 4]));
                }
                floors.Add(profile);
            }
            // When no door is hosted, the result is null, not an empty list.
            return floors.Count == 0 ? null : floors;
        }
    }
}
