/*
 * Finds where the axes of selected pipes, ducts or conduits cross walls and floors, cuts openings
 * there, marks the crossings with circles in the active view, and replays openings from an XML
 * punch report. GetCrossings intersects a curve's line with each wall's mid-plane and with each
 * floor box's mid-height plane; PunchMEP and ExecBatchPunch pass the resulting Crossing objects to
 * NewOpening. Created openings and circles are remembered by id, so RemoveElements and
 * DeleteAllArc can delete them later. CircleArc takes its radius from the curve found by
 * LocateElements, and ReadReport's split depends on which report ids ExecBatchPunch has already
 * punched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 开洞业务逻辑：找出管线(风管、水管、线管)穿过结构构件(墙、楼板)的位置，在那里开洞，
    /// 并在剖面、立面视图中用圆弧标出碰撞位置。长度均为Revit内部单位(英尺)。
    /// </summary>
    public class PunchBusinessLogic
    {
        /// <summary>
        /// 开孔形状
        /// </summary>
        public enum OpeningShape
        {
            Circular,
            Rectangle
        }

        /// <summary>
        /// 管线穿过结构构件的一处位置
        /// </summary>
        public class Crossing
        {
            public MEPCurve MepCurve { get; set; }

            /// <summary>
            /// 被穿过的墙或楼板
            /// </summary>
            public Element Host { get; set; }

            /// <summary>
            /// 管线中心线与构件中面的交点
            /// </summary>
            public XYZ Point { get; set; }

            /// <summary>
            /// 构件厚度方向(墙的法向或Z轴)
            /// </summary>
            public XYZ Normal { get; set; }

            /// <summary>
            /// 管线在构件内的长度
            /// </summary>
            public double Depth { get; set; }
        }

        /// <summary>
        /// Ids of the circles drawn by NewArc; DeleteAllArc deletes them and empties the list.
        /// </summary>
        private readonly List<ElementId> m_arcIds = new List<ElementId>();

        /// <summary>
        /// Ids of every opening NewOpening has created, including batch ones, for RemoveElements to
        /// delete.
        /// </summary>
        private readonly List<ElementId> m_openingIds = new List<ElementId>();

        /// <summary>
        /// Curve chosen by LocateElements; CircleArc sizes its radius from it.
        /// </summary>
        private MEPCurve m_located;

        public PunchBusinessLogic()
        {
            OpenEleFra = new OpenElementFrame();
            // The default clearance is 50 mm, stored as about 0.164 ft.
            Clearance = UnitConvertHelper.MmToFeet(50);
        }

        /// <summary>
        /// 批量开洞：开洞逻辑绑定到文档
        /// </summary>
        public PunchBusinessLogic(Document doc) : this()
        {
            m_document = doc;
        }

        private readonly Document m_document;

        public UIDocument UiDocument { get; set; }

        public Document ActiveDoc
        {
            // UiDocument takes precedence; the document passed to the constructor is used only
            // while UiDocument is unset.
            get { return UiDocument == null ? m_document : UiDocument.Document; }
        }

        /// <summary>
        /// 开孔主体
        /// </summary>
        public OpenElementFrame OpenEleFra { get; private set; }

        /// <summary>
        /// 多根管线合并开孔时参与合并的管线；开孔偏移改变后清空
        /// </summary>
        public IList<Element> StackModelData { get; set; }

        /// <summary>
        /// 是否为洞口添加尺寸文字
        /// </summary>
        public bool UseOpeningTag { get; set; }

        /// <summary>
        /// Set only by PunchMEP and LocateElements; the other methods leave it unchanged.
        /// </summary>
        public CommandErrorCode ErrorCode { get; private set; }

        /// <summary>
        /// 上次开洞或碰撞检查中被管线穿过的结构构件
        /// </summary>
        public IEnumerable<Element> StructureElements { get; private set; }

        /// <summary>
        /// 智能开洞时洞口每边比管线大出的距离
        /// </summary>
        public double Clearance { get; set; }

        /// <summary>
        /// 当前选中的管线
        /// </summary>
        public IList<MEPCurve> SelectedMepCurves()
        {
            // Requires UiDocument to be set. Selected elements that are not MEP curves are
            // dropped.
            return UiDocument.Selection.GetElementIds().Select(id => ActiveDoc.GetElement(id)).OfType<MEPCurve>().ToList();
        }

        /// <summary>
        /// 文档中可开洞的结构构件：墙和楼板
        /// </summary>
        public IList<Element> GetStructureElements()
        {
            // Every wall and floor in the document is returned, including ones outside the active
            // view, and the collector runs again on each call.
            return new FilteredElementCollector(ActiveDoc).WhereElementIsNotElementType().ToElements()
                .Where(e => e is Wall || e is Floor).ToList();
        }

        /// <summary>
        /// 管线穿过的各个结构构件及穿过位置
        /// </summary>
        public IList<Crossing> GetCrossings(MEPCurve mepCurve)
        {
            // Only straight curves take part: a location that is not a Line becomes null and
            // yields no crossings.
            var crossings = GetCrossings(AecModel.StructElementHelper.GetLoc.GetCurve(mepCurve) as Line);
            foreach (var crossing in crossings)
            {
                crossing.MepCurve = mepCurve;
            }

            return crossings;
        }

        private IList<Crossing> GetCrossings(Line axis)
        {
            var crossings = new List<Crossing>();
            if (axis == null)
            {
                return crossings;
            }

            foreach (var host in GetStructureElements())
            {
                // GetStructureElements returns only walls and floors, so the cast to Floor in the
                // else branch holds.
                var crossing = host is Wall ? CrossWall((Wall)host, axis) : CrossFloor((Floor)host, axis);
                if (crossing != null)
                {
                    crossing.Host = host;
                    crossings.Add(crossing);
                }
            }

            return crossings;
        }

        /// <summary>
        /// 管线与墙中面的交点：须在管线两端之间、墙的长度和高度范围内
        /// </summary>
        private Crossing CrossWall(Wall wall, Line axis)
        {
            var wallLine = AecModel.StructElementHelper.GetLoc.GetCurve(wall) as Line;
            if (wallLine == null)
            {
                return null;
            }

            // The horizontal normal of the wall line defines the wall's vertical mid-plane through
            // its location line; a wall running along +X gets the normal (0, -1, 0).
            var normal = wallLine.Direction.CrossProduct(XYZ.BasisZ).Normalize();
            var point = CrossPlane(axis, wallLine.GetEndPoint(0), normal);
            if (point == null)
            {
                return null;
            }

            // This is the distance of the hit along the wall from its start point; it must lie
            // between 0 and the wall length, that is, between the wall's ends.
            var along = (point - wallLine.GetEndPoint(0)).DotProduct(wallLine.Direction);
            var level = ActiveDoc.GetElement(wall.LevelId) as Level;
            // The band starts at the level elevation plus the base offset and rises by the
            // unconnected height; a wall whose level does not resolve starts at elevation 0.
            var bottom = (level == null ? 0 : level.Elevation) + ParameterValue(wall, BuiltInParameter.WALL_BASE_OFFSET);
            var top = bottom + ParameterValue(wall, BuiltInParameter.WALL_USER_HEIGHT_PARAM);
            if (along < 0 || along > wallLine.Length || point.Z < bottom || point.Z > top)
            {
                return null;
            }

            // Depth is the wall width divided by the cosine between the axis and the normal: a
            // pipe crossing a 0.5 ft wall at 60° to the normal gets a depth of 1 ft.
            return new Crossing { Point = point, Normal = normal, Depth = wall.Width / Math.Abs(axis.Direction.DotProduct(normal)) };
        }

        /// <summary>
        /// 管线与楼板中面的交点：须在管线两端之间、楼板范围内
        /// </summary>
        private Crossing CrossFloor(Floor floor, Line axis)
        {
            // The floor's model bounding box serves as its outline, so any point inside the box in
            // X and Y is accepted as a hit.
            var box = floor.get_BoundingBox(null);
            if (box == null)
            {
                return null;
            }

            // The cutting plane is horizontal and passes through the box's mid-height.
            var point = CrossPlane(axis, (box.Min + box.Max) / 2, XYZ.BasisZ);
            if (point == null || point.X < box.Min.X || point.X > box.Max.X || point.Y < box.Min.Y || point.Y > box.Max.Y)
            {
                return null;
            }

            // Depth is the box thickness divided by the vertical part of the axis direction; a
            // vertical pipe through a 0.5 ft slab gets a depth of 0.5 ft.
            return new Crossing { Point = point, Normal = XYZ.BasisZ, Depth = (box.Max.Z - box.Min.Z) / Math.Abs(axis.Direction.Z) };
        }

        /// <summary>
        /// 线段与平面的交点；平行或交点不在线段上时为null
        /// </summary>
        private static XYZ CrossPlane(Line axis, XYZ origin, XYZ normal)
        {
            var start = axis.GetEndPoint(0);
            var end = axis.GetEndPoint(1);
            // The unnormalised segment vector makes t a fraction of the segment: t is 0 at the
            // start and 1 at the end.
            var denominator = (end - start).DotProduct(normal);
            if (Math.Abs(denominator) < 1e-9)
            {
                return null;
            }

            // Example: start z 0, end z 10 and a plane at z 4 with a Z normal give t = 0.4, so the
            // point has z 4.
            var t = (origin - start).DotProduct(normal) / denominator;
            return t < 0 || t > 1 ? null : start + (end - start) * t;
        }

        private static double ParameterValue(Element element, BuiltInParameter parameterId)
        {
            var parameter = element.get_Parameter(parameterId);
            // A missing parameter counts as 0; for example, a wall without the height parameter
            // gets a zero-height band.
            return parameter == null ? 0 : parameter.AsDouble();
        }

        /// <summary>
        /// 在穿过位置开洞：楼板上为圆形或矩形轮廓，墙上为矩形洞(圆形取其外接正方形)。需要打开的事务。
        /// </summary>
        public Opening NewOpening(Crossing crossing, OpeningShape shape, double diameter, double width, double height)
        {
            Opening opening;
            if (crossing.Host is Wall)
            {
                // This is the horizontal direction along the wall face; the opening is defined by
                // two opposite corners in the wall plane.
                var along = XYZ.BasisZ.CrossProduct(crossing.Normal).Normalize();
                // For a circular shape the diameter serves as both sides: a 0.5 ft diameter gives
                // a 0.5 × 0.5 ft rectangle centred on the crossing.
                var halfWidth = (shape == OpeningShape.Circular ? diameter : width) / 2;
                var halfHeight = (shape == OpeningShape.Circular ? diameter : height) / 2;
                opening = ActiveDoc.Create.NewOpening((Wall)crossing.Host,
                    crossing.Point - along * halfWidth - XYZ.BasisZ * halfHeight,
                    crossing.Point + along * halfWidth + XYZ.BasisZ * halfHeight);
            }
            else
            {
                var profile = new CurveArray();
                var c = crossing.Point;
                if (shape == OpeningShape.Circular)
                {
                    // The circle is built from two half arcs of the given diameter in a horizontal
                    // plane at the crossing's height.
                    profile.Append(Arc.Create(c, diameter / 2, 0, Math.PI, XYZ.BasisX, XYZ.BasisY));
                    profile.Append(Arc.Create(c, diameter / 2, Math.PI, 2 * Math.PI, XYZ.BasisX, XYZ.BasisY));
                }
                else
                {
                    // The corners run counter-clockwise from the bottom left, and edge i joins
                    // corner i to corner (i + 1) mod 4, which closes the loop back to the first
                    // corner.
                    var corners = new[]
                    {
                        c + new XYZ(-width / 2, -height / 2, 0), c + new XYZ(width / 2, -height / 2, 0),
                        c + new XYZ(width / 2, height / 2, 0), c + new XYZ(-width / 2, height / 2, 0)
                    };
                    for (var i = 0; i < 4; i++)
                    {
                        profile.Append(Line.CreateBound(corners[i], corners[(i + 1) % 4]));
                    }
                }

                // The true argument asks for an opening cut perpendicular to the face.
                opening = ActiveDoc.Create.NewOpening(crossing.Host, profile, true);
            }

            // The id is recorded so RemoveElements can delete the opening later; the list keeps
            // growing across calls until then.
            m_openingIds.Add(opening.Id);
            return opening;
        }

        /// <summary>
        /// 为选中的管线在它们穿过的结构构件上开洞，洞口为管线截面每边加Clearance。
        /// 没有选中管线或管线没有穿过结构构件时ErrorCode为MissElementError。
        /// </summary>
        public void PunchMEP()
        {
            // One curve may cross several hosts and one host may be crossed by several curves;
            // each pair gets its own opening.
            var crossings = SelectedMepCurves().SelectMany(GetCrossings).ToList();
            // Hosts are recorded before the early return, so StructureElements becomes empty when
            // nothing is crossed.
            StructureElements = crossings.Select(c => c.Host).Distinct().ToList();
            ErrorCode = crossings.Count == 0 ? CommandErrorCode.MissElementError : CommandErrorCode.None;
            if (crossings.Count == 0)
            {
                return;
            }

            using (var trans = new Transaction(ActiveDoc, "智能开洞"))
            {
                trans.Start();
                foreach (var crossing in crossings)
                {
                    var mep = crossing.MepCurve;
                    // A positive Diameter selects a round opening; otherwise width and height give
                    // a rectangle. A 100 mm (0.328 ft) pipe with the default clearance gets about
                    // a 0.656 ft hole.
                    var round = mep.Diameter > 0;
                    NewOpening(crossing, round ? OpeningShape.Circular : OpeningShape.Rectangle,
                        mep.Diameter + 2 * Clearance, mep.Width + 2 * Clearance, mep.Height + 2 * Clearance);
                }

                trans.Commit();
            }
        }

        /// <summary>
        /// 删除本次开的洞口(不做实体切割)
        /// </summary>
        public void RemoveElements()
        {
            DeleteAll(m_openingIds, "删除洞口");
        }

        /// <summary>
        /// 碰撞检查的对象：选中管线穿过的结构构件
        /// </summary>
        public ICollection<Element> GetHitCheckCollection()
        {
            // This runs the same crossing search as PunchMEP but keeps only the distinct hosts and
            // changes nothing in the model.
            var hits = SelectedMepCurves().SelectMany(GetCrossings).Select(c => c.Host).Distinct().ToList();
            StructureElements = hits;
            return hits;
        }

        /// <summary>
        /// 自动定位的构件：选中的第一根管线；没有时为null，ErrorCode为MissElementError
        /// </summary>
        public Element LocateElements()
        {
            m_located = SelectedMepCurves().FirstOrDefault();
            ErrorCode = m_located == null ? CommandErrorCode.MissElementError : CommandErrorCode.None;
            return m_located;
        }

        /// <summary>
        /// 视图的视线方向(圆弧所在平面的法向)
        /// </summary>
        public XYZ GetZLineDirectionCollection(UIDocument uiDoc)
        {
            return uiDoc.ActiveView.ViewDirection;
        }

        /// <summary>
        /// 在视图平面上，管线与各碰撞构件的交点处、以自动定位的管线半宽加Clearance为半径的圆
        /// </summary>
        public IList<Arc> CircleArc(LocationCurve location, ICollection<ElementId> hitIds, XYZ zDirection, View view)
        {
            // The radius is half the largest of diameter, width and height, plus Clearance: a 0.5
            // × 0.3 ft duct gives about 0.25 + 0.164 = 0.414 ft. With no located curve, only
            // Clearance remains.
            var radius = (m_located == null ? 0 : Math.Max(m_located.Diameter, Math.Max(m_located.Width, m_located.Height)) / 2) + Clearance;
            // When the view direction is nearly vertical, X becomes the circle's first axis;
            // otherwise a horizontal axis perpendicular to the view direction is used, so the
            // circle lies in the view plane.
            var xAxis = Math.Abs(zDirection.Z) > 0.9 ? XYZ.BasisX : zDirection.CrossProduct(XYZ.BasisZ).Normalize();
            var yAxis = zDirection.CrossProduct(xAxis).Normalize();
            // Crossings are recomputed from the given location, and only hosts listed in hitIds
            // get a circle.
            return GetCrossings(location.Curve as Line).Where(c => hitIds.Contains(c.Host.Id))
                .Select(c => Arc.Create(c.Point, radius, 0, 2 * Math.PI, xAxis, yAxis)).ToList();
        }

        /// <summary>
        /// 在当前视图中画出碰撞圆弧
        /// </summary>
        public void NewArc(IList<Arc> arcs, ElementId mepId)
        {
            using (var trans = new Transaction(ActiveDoc, "碰撞标记"))
            {
                trans.Start();
                foreach (var arc in arcs)
                {
                    // Detail curves are placed in the active view, so that view must accept
                    // view-specific curves.
                    m_arcIds.Add(ActiveDoc.Create.NewDetailCurve(ActiveDoc.ActiveView, arc).Id);
                }

                trans.Commit();
            }
        }

        /// <summary>
        /// 删除画出的碰撞圆弧
        /// </summary>
        public void DeleteAllArc()
        {
            DeleteAll(m_arcIds, "删除碰撞标记");
        }

        private void DeleteAll(List<ElementId> ids, string name)
        {
            // Ids whose elements are already gone are dropped, and the list is cleared before the
            // delete, so a repeated call finds nothing and opens no transaction.
            var existing = ids.Where(id => ActiveDoc.GetElement(id) != null).ToList();
            ids.Clear();
            if (existing.Count == 0)
            {
                return;
            }

            using (var trans = new Transaction(ActiveDoc, name))
            {
                trans.Start();
                ActiveDoc.Delete(existing);
                trans.Commit();
            }
        }

        /// <summary>
        /// 一次开洞的事务记录：ID为所开洞口
        /// </summary>
        public class TransNumber
        {
            public ElementId ID { get; set; }
        }

        /// <summary>
        /// 破洞报告的全部记录：每行一个洞口，MEPPunchA_ID、构件ID(被开洞的墙或楼板)、
        /// 洞口中心X、Y、Z及宽、高(毫米)
        /// </summary>
        public DataTable ReportDataTable { get; private set; }

        /// <summary>
        /// 报告与模型的差集：构件在模型中不存在的记录
        /// </summary>
        public DataTable JoinDataTable { get; private set; }

        /// <summary>
        /// 尚未开洞的记录
        /// </summary>
        public DataTable NotJoinDataTable { get; private set; }

        /// <summary>
        /// MEPPunchA_ID values that ExecBatchPunch has punched during this object's life;
        /// ReadReport uses them to decide which rows are still open.
        /// </summary>
        private readonly HashSet<string> m_punchedIds = new HashSet<string>();

        /// <summary>
        /// 读取破洞报告(XML)；无法解析或缺少MEPPunchA_ID、构件ID列时返回false
        /// </summary>
        public bool ReadReport(string path)
        {
            var report = new DataSet();
            try
            {
                // Any read failure, such as a missing file or malformed XML, is reported as false.
                report.ReadXml(path);
            }
            catch (Exception)
            {
                return false;
            }

            // Only the first table is used, and both key columns must be present in it.
            if (report.Tables.Count == 0 || !report.Tables[0].Columns.Contains("MEPPunchA_ID") || !report.Tables[0].Columns.Contains("构件ID"))
            {
                return false;
            }

            ReportDataTable = report.Tables[0];
            // Clone copies the schema without the rows, so both result tables share the report's
            // columns.
            JoinDataTable = ReportDataTable.Clone();
            NotJoinDataTable = ReportDataTable.Clone();
            foreach (DataRow row in ReportDataTable.Rows)
            {
                int id;
                // A row goes to JoinDataTable when its host id is not an integer or names no
                // element in the active document.
                if (!int.TryParse(row["构件ID"].ToString(), out id) || ActiveDoc.GetElement(new ElementId(id)) == null)
                {
                    JoinDataTable.ImportRow(row);
                }

                // Independently of that check, a row whose MEPPunchA_ID has not been punched yet
                // goes to NotJoinDataTable, so one row can land in both tables.
                if (!m_punchedIds.Contains(row["MEPPunchA_ID"].ToString()))
                {
                    NotJoinDataTable.ImportRow(row);
                }
            }

            return true;
        }

        /// <summary>
        /// 按报告记录在各自构件上开矩形洞(一个事务)，返回每个洞口的事务记录和说明
        /// </summary>
        public List<Tuple<TransNumber, string>> ExecBatchPunch(IList<DataRow> rows)
        {
            var result = new List<Tuple<TransNumber, string>>();
            using (var trans = new Transaction(ActiveDoc, "批量开洞"))
            {
                trans.Start();
                foreach (var row in rows)
                {
                    // Each row must hold the integer id of an element that exists in the active
                    // document.
                    var host = ActiveDoc.GetElement(new ElementId(int.Parse(row["构件ID"].ToString())));
                    // The wall normal comes from the location line, as in CrossWall; any other
                    // host is treated like a floor, with a vertical normal.
                    var wallLine = host is Wall ? AecModel.StructElementHelper.GetLoc.GetCurve(host) as Line : null;
                    var crossing = new Crossing
                    {
                        Host = host,
                        Point = new XYZ(Mm(row, "X"), Mm(row, "Y"), Mm(row, "Z")),
                        Normal = wallLine == null ? XYZ.BasisZ : wallLine.Direction.CrossProduct(XYZ.BasisZ).Normalize()
                    };
                    // Report rows are always cut as rectangles, whatever the host, with width and
                    // height converted from millimetres to feet.
                    var opening = NewOpening(crossing, OpeningShape.Rectangle, 0, Mm(row, "宽"), Mm(row, "高"));
                    m_punchedIds.Add(row["MEPPunchA_ID"].ToString());
                    result.Add(Tuple.Create(new TransNumber { ID = opening.Id }, string.Format("洞口{0}：构件{1}已开洞", row["MEPPunchA_ID"], host.Id.IntegerValue)));
                }

                trans.Commit();
            }

            return result;
        }

        private static double Mm(DataRow row, string column)
        {
            // Values are parsed with the invariant culture, so "1200.5" reads as 1200.5 mm on
            // every system before it is converted to feet.
            return UnitConvertHelper.MmToFeet(double.Parse(row[column].ToString(), System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
