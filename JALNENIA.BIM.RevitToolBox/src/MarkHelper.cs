/*
 * Extension and static helpers that gather geometry and annotation anchors from Revit elements for
 * 3D dimensions. Solids come from get_Geometry with default Options, taking the largest-volume
 * solid that has faces. Faces, edges, grids and levels are then filtered by normal, direction,
 * elevation range or overlap with a line. The kept grids, levels and edges are wrapped as
 * LZMarkData, sorted by their Point, and turned into a ReferenceArray in that order. Other helpers
 * drop grids and levels that already have matching annotation family instances in the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 标注3d帮助类
    /// </summary>
    public static class MarkHelper
    {
        public static List<DimensionType> GetDimTypes(this Document doc, params DimensionStyleType[] dimTypes)
        {
            // Takes the definition name of the element-type parameter from the element at
            // MarkInstallSet.Instance.MarkElementID. It then keeps dimension types whose StyleType
            // is in dimTypes, whose name is not one of the three listed names, that have a
            // LineStyle, and whose first parameter of that name holds a valid id. If dimTypes is
            // empty, no type matches and the list is empty.
            Parameter param = doc.GetElement(MarkInstallSet.Instance.MarkElementID).get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM);
            return doc.GetElements(typeof(DimensionType))
                .Cast<DimensionType>()
                .Where(d => dimTypes.Contains(d.StyleType) && d.Name != "<对角线>" &&
                    d.Name != "<按总计>" &&
                    d.Name != "<顶点刻度>" &&
                    d.LineStyle != null &&
                    d.GetParameters(param.Definition.Name).First().AsElementId() != ElementId.InvalidElementId
                    ).ToList();
        }
        /// <summary>
        /// 由构件获取面积最大的平面
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="normal"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static Face GetMaxAreaPlanerFace(this Element ele, XYZ normal, Document doc)
        {
            Func<Face, double> areaOfFace = f => f.Area;
            // Picks the largest-area planar face whose normal matches normal. If there is none, it
            // tries again with the reversed normal, because the face filter depends on direction.
            // The result is null when neither direction matches.
            Face face = ele.GetGeometryPlanerFace(normal, doc).OrderByDescending(areaOfFace).FirstOrDefault();
            if (face == null)
            {
                face = ele.GetGeometryPlanerFace(normal.Negate(), doc).OrderByDescending(areaOfFace).FirstOrDefault();
            }
            return face;
        }
        /// <summary>
        /// 由构件获取所有面
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static List<Face> GetAllFaceInSolidEle(this Element ele, Document doc)
        {
            SelectFaceManager sfm = new SelectFaceManager(doc);
            Solid solid = ele.GetSolid(doc);
            // Hands the largest solid from GetSolid to SelectFaceManager.GetParallelFace.
            return sfm.GetParallelFace(solid);
        }
        /// <summary>
        /// 获取单位长度的立体
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static Solid GetSolid(this Element ele, Document doc)
        {
            Func<Solid, double> solidFunc = s => s.Volume;
            // Only top-level GeometryInstance objects are searched; any other top-level object
            // maps to null and is dropped. Each instance gives its largest-volume solid that has
            // at least one face, and the largest of those is returned. The result is null when no
            // instance holds such a solid.
            return ele.get_Geometry(new Options()).Select(g => g is GeometryInstance ? ((GeometryInstance)g).GetInstanceGeometry().OfType<Solid>().Where(u => u.Faces.Size > 0).OrderByDescending(solidFunc).FirstOrDefault() : null).Where(u=>u!=null).OrderByDescending(solidFunc).FirstOrDefault();
        }
        /// <summary>
        /// 获取单位长度的转换后的立体
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static Solid GetSolid(this Element ele, Document doc,ref Transform transform)
        {
            Func<Solid, double> solidFunc = s => s.Volume;
            // transform is overwritten with each GeometryInstance's Transform as the loop reaches
            // it. So it ends as the transform of the instance that gave the solid, or of the last
            // instance seen when null is returned. If there is no instance, the caller's value is
            // left as it was.
            foreach (GeometryObject g in ele.get_Geometry(new Options()))
            {
                if (g is GeometryInstance)
                {
                    transform = ((GeometryInstance)g).Transform;
                    if (((GeometryInstance)g).GetInstanceGeometry().OfType<Solid>().Where(u => u.Faces.Size > 0).OrderByDescending(solidFunc).FirstOrDefault() != null)
                    {
                        return ((GeometryInstance)g).GetInstanceGeometry().OfType<Solid>().Where(u => u.Faces.Size > 0).OrderByDescending(solidFunc).FirstOrDefault();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获取所有平面
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static List<PlanarFace> GetAllPlanarFaces(this Element ele,  Document doc)
        {
            SelectFaceManager sfm = new SelectFaceManager(doc);
            Solid solid = ele.GetSolid(doc);
            return sfm.GetAllPlanarFace(solid);
        }

        /// <summary>
        /// 由构件获取平面
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="normal"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static IEnumerable<Face> GetGeometryPlanerFace(this Element ele, XYZ normal, Document doc)
        {
            Func<Solid, double> solidOrderFunc = s => s.Volume;
            // Keeps only PlanarFace objects whose Normal is almost equal to normal, so a face
            // pointing the opposite way is excluded.
            Func<Solid, IEnumerable<Face>> filterFuncSo = s => s.Faces.Cast<Face>().Select(f => f as PlanarFace).Where(f => f != null && f.Normal.IsAlmostEqualTo(normal));
            foreach (GeometryObject g in ele.get_Geometry(new Options()))
            {
                // The first top-level Solid ends the search at once, even if none of its faces
                // match the normal.
                if (g is Solid)
                {
                    return filterFuncSo(g as Solid);
                }
                if (g is GeometryInstance)
                {
                    // For an instance, matching faces come from its largest solid, plus the
                    // largest solid of a nested instance when that is the first object in its
                    // geometry. An empty result moves on to the next top-level object instead of
                    // returning.
                    IEnumerable<Face> faces = new List<Face>();
                    GeometryInstance instance = g as GeometryInstance;
                    GeometryElement geometry = instance.GetInstanceGeometry();
                    Solid solid = geometry.OfType<Solid>().Where(u => u.Faces.Size > 0).OrderByDescending(solidOrderFunc).FirstOrDefault();
                    if (solid != null)
                    {
                        faces = filterFuncSo(solid);
                    }
                    GeometryInstance symbol = geometry.FirstOrDefault() as GeometryInstance;
                    if (symbol != null)
                    {
                        GeometryElement symGeo = symbol.GetInstanceGeometry();
                        Solid symSolid = symGeo.OfType<Solid>().Where(u => u.Faces.Size > 0).OrderByDescending(solidOrderFunc).FirstOrDefault();
                        if (symSolid != null)
                        {
                            // Concat and filterFuncSo are lazy, so the returned sequence is only
                            // filtered when the caller enumerates it.
                            faces = faces.Concat(filterFuncSo(symSolid));
                        }
                    }
                    if (faces.Any())
                    {
                        return faces;
                    }
                }
            }
            // Returned when no top-level solid or instance gave any faces.
            return new List<Face>();
        }
        /// <summary>
        /// 由构件获取边缘
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="normal"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static IEnumerable<Edge> GetGeometryEleEdge(this Element ele, XYZ normal, Document doc, XYZ pickPoint, bool isViewSection)
        {
            GeometryElement geometry;
            if (isViewSection)
            {
                // ComputeReferences is set here so that the returned edges carry the
                // Edge.Reference values that GetRefByEdgeAndGrid appends.
                geometry = ele.get_Geometry(new Options() { ComputeReferences=true });
            }else
            {
                geometry = ele.get_Geometry(new Options());
            }
            Func<Solid, double> solidOrderFunc = s => s.Volume;
            Func<Solid, IEnumerable<Edge>> filterFuncSo = s =>s.Edges.Cast<Edge>().ToList();
            // The first top-level Solid returns every edge of the largest-volume top-level solid.
            // Instance geometry is not searched, so an element whose geometry sits only inside
            // instances gives an empty list.
            foreach (var g in geometry)
            {
                if (g is Solid)
                {
                    return filterFuncSo(geometry.OfType<Solid>().OrderByDescending(solidOrderFunc).FirstOrDefault());
                }
            }
            return new List<Edge>();
        }
        /// <summary>
        /// Changes edges in place. It removes edges whose unit direction, crossed with normal, has
        /// a Z component above 0.1 in absolute value. Example: normal (1,0,0) and an edge along
        /// (0,1,0) give a cross of (0,0,-1), so the edge is removed; an edge along (1,0,0) gives
        /// zero and is kept. Zero-length edges are kept without this test. The loop runs over a
        /// copy so that removing edges does not break it.
        /// </summary>
        public static void FilterSameOrientationEdge(List<Edge> edges, XYZ normal,XYZ pickPoint,bool isLineWall)
        {
            foreach(Edge edge in edges.ToList())
            {
                XYZ xYZ = (edge.AsCurve().GetEndPoint(1) - edge.AsCurve().GetEndPoint(0)).Normalize();
                if (edge.ApproximateLength==0)
                {
                    continue;
                }
                if (Math.Abs(xYZ.CrossProduct(normal).Z) > 0.1)
                {
                    edges.Remove(edge);
                }
            }
            if (isLineWall)
            {
                // A line wall sorts edges farthest from pickPoint first. Otherwise the nearest
                // edge comes first.
                edges.Sort((a, b) => b.AsCurve().Distance(pickPoint).CompareTo(a.AsCurve().Distance(pickPoint)));
            }
            else
            {
                edges.Sort((a, b) => a.AsCurve().Distance(pickPoint).CompareTo(b.AsCurve().Distance(pickPoint)));
            }
        }
        /// <summary>
        /// 由线获取所有在线上的垂直轴网
        /// </summary>
        /// <param name="line"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static List<Grid> GetVerticalGridsWithLine(this Line line, Document doc)
        {
            List<Grid> grids = new List<Grid>();
            Line line2 = Line.CreateBound(line.GetEndPoint(0), line.GetEndPoint(1));
            // Keeps grids whose Name differs from the quoted string, whose curve overlaps the
            // rebuilt bound line, and whose endpoint chord passes IsVertical().
            Func<Grid, bool> isInsideGrid = grid => ("【非轴网】 【无标题】" != grid.Name) && line2.Intersect(grid.Curve) == SetComparisonResult.Overlap && Line.CreateBound(grid.Curve.GetEndPoint(0), grid.Curve.GetEndPoint(1)).Direction.IsVertical();
            grids = doc.GetElements(typeof(Grid)).Cast<Grid>().Where(isInsideGrid).ToList();
            return grids;
        }
        /// <summary>
        /// 在立面图中通过轴线过滤平面
        /// </summary>
        /// <param name="bottomLevel"></param>
        /// <param name="topLevel"></param>
        /// <param name="planarFaces"></param>
        /// <param name="topLine"></param>
        /// <returns></returns>
        public static IEnumerable<PlanarFace> FilterFaceByLevelValue(this Level bottomLevel, Level topLevel, IEnumerable<PlanarFace> planarFaces,Line topLine)
        {
            List<PlanarFace> pFaces = new List<PlanarFace>();
            foreach (PlanarFace planarFace in planarFaces)
            {
                // A face is kept when IsRangeValue places it between the two levels' GetElevation
                // values, using topLine for the crossing test.
                if (planarFace.IsRangeValue(bottomLevel.GetElevation(), topLevel.GetElevation(), topLine))
                {
                    pFaces.Add(planarFace);
                }
            }
            return pFaces;
        }
        /// <summary>
        /// 在立面图中通过轴线过滤边缘
        /// </summary>
        /// <param name="bottomLevel"></param>
        /// <param name="topLevel"></param>
        /// <param name="edges"></param>
        /// <returns></returns>
        public static IEnumerable<Edge> FilterEdgeByLevelValue(this Level bottomLevel, Level topLevel, IEnumerable<Edge> edges)
        {
            List<Edge> pFaces = new List<Edge>();
            foreach (Edge edge in edges)
            {
                // Only the edge's start point is tested, through the edge overload of
                // IsRangeValue.
                if (edge.IsRangeValue(bottomLevel.GetElevation(), topLevel.GetElevation()))
                {
                    pFaces.Add(edge);
                }
            }
            return pFaces;
        }
        /// <summary>
        /// 边缘是否在lzyBIM标立面面内
        /// </summary>
        /// <param name="edge"></param>
        /// <param name="baseValue"></param>
        /// <param name="topValue"></param>
        /// <returns></returns>
        public static bool IsRangeValue(this Edge edge, double baseValue, double topValue)
        {
            // Both bounds are inclusive within a 1.ToFootUnit() tolerance, and only endpoint 0's Z
            // is compared. Example: with base 0 and top 10, an edge starting at Z 10 passes even
            // if its other end is higher.
            return (edge.GetEndPoint(0).Z.IsLessThanOrEqual(topValue, 1.ToFootUnit())) && (edge.GetEndPoint(0).Z.IsGreaterThanOrEqual(baseValue, 1.ToFootUnit()));
        }
        /// <summary>
        /// 平面是否在lzyBIM标立面面内
        /// </summary>
        /// <param name="planarFace"></param>
        /// <param name="baseValue"></param>
        /// <param name="topValue"></param>
        /// <returns></returns>
        public static bool IsRangeValue(this PlanarFace planarFace, double baseValue, double topValue,Line topLine)
        {
            bool flag = false;
            // A face whose normal is perpendicular to Z is rejected at once, so only faces whose
            // normal has a Z component can pass.
            if (planarFace.Normal.IsPerpendicularTo(new XYZ(0, 0, 1)))
            {
                return false;
            }
            IntersectionResultArray results = new IntersectionResultArray();
            // Either test is enough. One is the first intersection of the face with topLine lying
            // in range. The other is the face's GetBoundingBoxXYZ lying wholly within base and
            // top, using the same tolerance.
            planarFace.Intersect(topLine, out results);
            IntersectionResult result = results == null ? null : results.OfType<IntersectionResult>().FirstOrDefault();
            if (result != null && (result.XYZPoint.Z.IsLessThanOrEqual(topValue, 1.ToFootUnit())) && (result.XYZPoint.Z.IsGreaterThanOrEqual(baseValue, 1.ToFootUnit())))
            {
                flag = true;
            }
            if ((planarFace.GetBoundingBoxXYZ().Max.Z.IsLessThanOrEqual(topValue, 1.ToFootUnit())) && (planarFace.GetBoundingBoxXYZ().Min.Z.IsGreaterThanOrEqual(baseValue, 1.ToFootUnit())))
            {
                flag = true;
            }
            return flag;
        }
        /// <summary>
        /// 排除符合墙已有轴线
        /// </summary>
        /// <param name="m_doc"></param>
        /// <param name="grids"></param>
        /// <param name="walls"></param>
        public static void ExcludeGrids(this Document m_doc, List<Grid> grids,List<Wall> walls)
        {
            // For each wall, this finds instances of the named family whose "指定墙" parameter id
            // equals the wall's id. For each one, it removes the first grid whose curve midpoint
            // (normalized parameter 0.5) almost equals the instance's location point. The family
            // filter runs before isWallLine, so only instances of that family have their parameter
            // read. Each instance removes at most one grid.
            Func<FamilyInstance, bool> isGridMark = f => f.Symbol.Family.Name.Equals("LzGist_IsoAnn_LZY抽外墙定位轴线（<N>）") && f.Location != null;
            foreach (Wall item in walls)
            {
                Func<FamilyInstance, bool> isWallLine = f => (f.GetParaValue("指定墙") as ElementId).IntegerValue == item.Id.IntegerValue && f.Location != null;
                List<FamilyInstance> instances = m_doc.GetElementsOfType<FamilyInstance>().Where(isGridMark).Where(isWallLine).ToList();
                foreach (FamilyInstance ins in instances)
                {
                    XYZ point = (ins.Location as LocationPoint).Point;
                    IEnumerable<Grid> isMarkGrids = grids.Where(u => point.IsAlmostEqualTo(u.Curve.Evaluate(0.5, true)));
                    if (isMarkGrids.Any())
                    {
                        grids.Remove(isMarkGrids.FirstOrDefault());
                    }
                }
            }
        }
        public static void ExcludeGrids(this Document m_doc, List<Grid> grids, List<Wall> walls,XYZ offsetPt)
        {
            Func<FamilyInstance, bool> isGridMark = f => f.Symbol.Family.Name.Equals("LzGist_IsoAnn_LZY抽外墙定位轴线（<N>）") && f.Location != null;
            foreach (Wall item in walls)
            {
                Func<FamilyInstance, bool> isWallLine = f => (f.GetParaValue("指定墙") as ElementId).IntegerValue == item.Id.IntegerValue && f.Location != null;
                List<FamilyInstance> instances = m_doc.GetElementsOfType<FamilyInstance>().Where(isGridMark).Where(isWallLine).ToList();
                foreach (FamilyInstance ins in instances)
                {
                    XYZ point = (ins.Location as LocationPoint).Point;
                    // Same as the overload above, except the grid midpoint is shifted by offsetPt
                    // before it is compared with the instance point.
                    IEnumerable<Grid> isMarkGrids = grids.Where(u => point.IsAlmostEqualTo(u.Curve.Evaluate(0.5, true).Add(offsetPt)));
                    if (isMarkGrids.Any())
                    {
                        grids.Remove(isMarkGrids.FirstOrDefault());
                    }
                }
            }
        }
        /// <summary>
        /// 由节点和轴线获取3d标注数据集
        /// </summary>
        /// <param name="faces"></param>
        /// <param name="grids"></param>
        /// <returns></returns>
        public static List<LZMarkData> GetLzMarkData(List<PlanarFace> faces,List<Grid> grids)
        {
            // Grids come first, then faces, each in input order, with no sorting.
            List<LZMarkData> result = new List<LZMarkData>();
            foreach (Grid grid in grids)
            {
                result.Add(new LZMarkData(grid));
            }
            foreach (PlanarFace plane in faces)
            {
                result.Add(new LZMarkData(plane));
            }
            return result;
        }
        /// <summary>
        /// 由边和轴线获取3d标注数据集
        /// </summary>
        /// <param name="edges"></param>
        /// <param name="grids"></param>
        /// <returns></returns>
        public static List<LZMarkData> GetLzMarkData(List<Edge> edges, List<Grid> grids,List<Level> levels,bool isHorizontal,Transform transform)
        {
            // Levels, grids and edges are wrapped in that order, with levels and edges sharing
            // transform. The result is then sorted by OrderLzMarkData, so this input order only
            // settles ties.
            List<LZMarkData> result = new List<LZMarkData>();
            foreach (Level grid in levels)
            {
                result.Add(new LZMarkData(grid,transform));
            }
            foreach (Grid grid in grids)
            {
                result.Add(new LZMarkData(grid));
            }
            foreach (Edge plane in edges)
            {
                result.Add(new LZMarkData(plane, transform));
            }
            return OrderLzMarkData(result, isHorizontal);
        }
        /// <summary>
        /// 由边和轴线获取3d标注数据集
        /// </summary>
        /// <param name="edges"></param>
        /// <param name="grids"></param>
        /// <returns></returns>
        public static List<LZMarkData> GetLzMarkData(List<Edge> edges, List<Grid> grids, List<Level> levels, bool isHorizontal, Transform transform,XYZ offsetPt)
        {
            List<LZMarkData> result = new List<LZMarkData>();
            foreach (Level grid in levels)
            {
                result.Add(new LZMarkData(grid, transform));
            }
            foreach (Grid grid in grids)
            {
                result.Add(new LZMarkData(grid));
            }
            foreach (Edge plane in edges)
            {
                // Same as the overload above, except each edge item also carries offsetPt.
                result.Add(new LZMarkData(plane, transform,offsetPt));
            }
            return OrderLzMarkData(result, isHorizontal);
        }
        /// <summary>
        /// 由平面和轴线获取3d标注引用
        /// </summary>
        /// <param name="faces"></param>
        /// <param name="grids"></param>
        /// <returns></returns>
        public static ReferenceArray GetRefByFaceAndGrid(List<PlanarFace> faces, List<Grid> grids)
        {
            // Grid references come first, then face references, in input order.
            ReferenceArray result = new ReferenceArray();
            foreach (Grid grid in grids)
            {
                result.Append(grid.GetReference());
            }
            foreach (PlanarFace plane in faces)
            {
                result.Append(plane.Reference);
            }
            return result;
        }
        /// <summary>
        /// 由边和轴线获取3d标注引用
        /// </summary>
        /// <param name="edges"></param>
        /// <param name="grids"></param>
        /// <returns></returns>
        public static ReferenceArray GetRefByEdgeAndGrid(List<Edge> edges, List<Grid> grids, List<Level> levels,bool isHorizontal,Transform transform)
        {
            ReferenceArray result = new ReferenceArray();
            // The references follow the order from OrderLzMarkData. Each item holds one source, so
            // each appends exactly one reference. A level is referenced through GetCorrectParent()
            // when that is not null, and otherwise through the level itself.
            List<LZMarkData> datas = GetLzMarkData(edges, grids, levels, isHorizontal, transform);
            foreach (LZMarkData data in datas)
            {
                if (data.MGrid != null)
                {
                    result.Append(data.MGrid.GetReference());
                }
                if (data.MLevel != null)
                {
                    result.Append(new Reference(data.MLevel.GetCorrectParent() == null?data.MLevel:data.MLevel.GetCorrectParent()));
                }
                if (data.MPlanarFace != null)
                {
                    result.Append(data.MPlanarFace.Reference);
                }
                if (data.MEdge != null)
                {
                    result.Append(data.MEdge.Reference);
                }
            }
            return result;
        }
        /// <summary>
        /// 由边和轴线获取3d标注引用
        /// </summary>
        /// <param name="edges"></param>
        /// <param name="grids"></param>
        /// <returns></returns>
        public static ReferenceArray GetRefByEdgeAndGrid(List<Edge> edges, List<Grid> grids, List<Level> levels, bool isHorizontal, Transform transform,RevitLinkInstance linkInstace)
        {
            ReferenceArray result = new ReferenceArray();
            List<LZMarkData> datas = GetLzMarkData(edges, grids, levels, isHorizontal, transform);
            foreach (LZMarkData data in datas)
            {
                if (data.MGrid != null)
                {
                    result.Append(data.MGrid.GetReference());
                }
                if (data.MLevel != null)
                {
                    result.Append(new Reference(data.MLevel.GetCorrectParent() == null ? data.MLevel : data.MLevel.GetCorrectParent()));
                }
                if (data.MPlanarFace != null)
                {
                    result.Append(data.MPlanarFace.Reference);
                }
                if (data.MEdge != null)
                {
                    // Edge references are turned into link references through linkInstace. Grid,
                    // level and face references are appended unchanged.
                    result.Append(data.MEdge.Reference.CreateLinkReference(linkInstace));
                }
            }
            return result;
        }
        /// <summary>
        /// 定义有序的参照点,轴网-水平，标高——竖直排列
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="isHorizontal"></param>
        /// <returns></returns>
        private static List<LZMarkData> OrderLzMarkData(List<LZMarkData> datas,bool isHorizontal)
        {
            if (isHorizontal)
            {
                // In horizontal mode, items whose Point.Z IsEqual(0) come first, sorted by X,
                // followed by items with nonzero Z sorted by Z. Example: (5,0,0), (2,0,0) and
                // (0,0,3) give (2,0,0), (5,0,0), (0,0,3).
                IOrderedEnumerable <LZMarkData> orderByX = datas.Where(u => u.Point.Z.IsEqual(0)).OrderBy(u => u.X);
                return orderByX.Concat(datas.Where(u=>u.Point.Z.IsNotZero()).OrderBy(u => u.Z)).ToList();
            }
            else
            {
                // Vertical mode: items at the plan origin are sorted by Z, then items away from
                // the origin by plan distance from the origin. Example: (3,4,5) has key 5. Each
                // item falls into exactly one group.
                IOrderedEnumerable<LZMarkData> orderByZ = datas.Where(u => u.Point.X.IsEqual(0)&& u.Point.Y.IsEqual(0)).OrderBy(u => u.Z);
                return orderByZ.Concat(datas.Where(u => !(u.Point.X.IsEqual(0) && u.Point.Y.IsEqual(0))).OrderBy(u => Math.Sqrt(Math.Pow(u.X,2)+ Math.Pow( u.Y, 2)))).ToList();
            }
        }
        /// <summary>
        /// 过滤已有的标高集,不标注已标注的标高
        /// </summary>
        /// <param name="levels"></param>
        public static void FilterMarkLevel(List<Level> levels, XYZ point,View view)
        {
            // The marked levels are collected first and removed afterwards, so the list is not
            // changed while the Where is still reading it. IsMarkedLevel is called with a null
            // transform.
            List<Level> levelList = levels.Where(l =>IsMarkedLevel(l, point,view, null)).ToList();
            foreach(Level level in levelList)
            {
                levels.Remove(level);
            }
        }
        /// <summary>
        /// 根据中心线判断是否该标记标高————30011
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static bool IsMarkedLevel(this Level level,XYZ point,View view, Transform transform)
        {
            Func<FamilyInstance, bool> isOnLevel = f => f.LevelId == level.Id;
            // Positions are matched by folding each point into one scalar: the annotation point's
            // YZXPoint().X + Y + XZYPoint().Z minus the sum of point.ReDefineRemoveZ()'s
            // components. A match needs an absolute difference below 0.1.ToFootUnit(). The first
            // candidate set is generic annotation instances of one named family, with a valid
            // LevelId, at a matching position.
            List<FamilyInstance> divIns = level.Document.GetElementsOfType<FamilyInstance>().Where(l => l.Symbol.Family.Name == "LzGist_2dAnno_LZY抽梁3d矩上扇标高式样" && l.Category.Id.IntegerValue.Equals((int)BuiltInCategory.OST_GenericAnnotation) && !l.LevelId.Equals(ElementId.InvalidElementId) && Math.Abs(((LocationPoint)l.Location).Point.YZXPoint().X + ((LocationPoint)l.Location).Point.Y + ((LocationPoint)l.Location).Point.XZYPoint().Z - point.ReDefineRemoveZ().X-point.ReDefineRemoveZ().Y-point.ReDefineRemoveZ().Z)<0.1.ToFootUnit()).ToList();
            Func<FamilyInstance, bool> isHaveLevelMark = ins => level.GetCorrectParent().AsElementId().Equals(ins.LevelId) && ins.LevelId != null;
            // The level counts as marked if any first-set instance has LevelId equal to level.Id.
            // Otherwise it counts if an instance of the second named family, owned by view and at
            // a matching position, has LevelId equal to the level's GetCorrectParent() id.
            return divIns.Any(isOnLevel) || level.Document.GetElementsOfType<FamilyInstance>().Where(l => l.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericAnnotation).Where(l => l.Symbol.Family.Name == "LzGist_LevelMark_LZY标高10.15.9" && l.OwnerViewId == view.Id && !l.LevelId.Equals(ElementId.InvalidElementId) && Math.Abs(((LocationPoint)l.Location).Point.YZXPoint().X + ((LocationPoint)l.Location).Point.Y + ((LocationPoint)l.Location).Point.XZYPoint().Z - point.ReDefineRemoveZ().X - point.ReDefineRemoveZ().Y - point.ReDefineRemoveZ().Z) < 0.1.ToFootUnit()).Any(isHaveLevelMark);
        }
    }
}
