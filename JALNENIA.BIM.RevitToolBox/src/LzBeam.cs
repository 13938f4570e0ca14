/*
 * Places beams in a Revit document from lines. It asks InsertBeamForm for a beam type, an outboard
 * width, a Z offset and levels, then creates a structural beam along the curve on each chosen
 * level. Each curve is mapped through the inverse of a cached document transform and lifted toward
 * the target level before NewFamilyInstance runs inside its own transaction. A second, separate
 * transaction then writes the outboard width parameter, and the new beam is selected;
 * m_beamFamilyInstance carries the last created beam between those steps. Helpers order points
 * along a curve, split a curve at points, test whether a point lies on a segment, and read column
 * faces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using static JALNENIA.BIM.RevitApplication.CommonFunction.Tools;
using System.Collections;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.DB.Events;


namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 定义梁属性
    /// </summary>
    public class LzBeam
    {
        #region 字段
        /// <summary>
        /// 构造的梁型
        /// </summary>
        private FamilyInstance m_beamFamilyInstance;
        #endregion
        #region 构造

        /// <summary>
        /// Ignores doc and leaves m_doc and m_uiDoc null, so GetLZBeam needs the two-argument
        /// constructor; the creation methods take their document as a parameter instead.
        /// </summary>
        public LzBeam(Document doc)
        {
        }

        private Document m_doc;
        private UIDocument m_uiDoc;
        /// <summary>
        /// Kept across GetLZBeam calls, so a later call with isNewForm false reuses the last
        /// dialog's choices without showing it again.
        /// </summary>
        private InsertBeamForm m_insertBeamForm;
        /// <summary>
        /// 为true时，下一次GetLZBeam先打开插入梁窗体
        /// </summary>
        public bool isNewForm = true;

        /// <summary>
        /// Keeps the document and UI document that GetLZBeam uses for the level list, the active
        /// view and the dialog.
        /// </summary>
        public LzBeam(Document doc, UIDocument uiDoc)
        {
            m_doc = doc;
            m_uiDoc = uiDoc;
        }
        #endregion

        /// <summary>
        /// 沿曲线在窗体勾选的各标高上生成梁：先（新窗体时）由用户选定梁类型、外伸宽、Z偏移和标高，取消时不生成
        /// </summary>
        public void GetLZBeam(Curve curve)
        {
            // The dialog is shown when isNewForm is true or when no form exists yet; any result
            // other than OK returns before a beam is made.
            if (isNewForm || m_insertBeamForm == null)
            {
                // Levels are listed by ascending elevation. The active view's GenLevel becomes the
                // single preselected level, and every level is checked when the view has none.
                List<Level> levels = new FilteredElementCollector(m_doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
                m_insertBeamForm = new InsertBeamForm(levels, m_doc.ActiveView.GenLevel, m_uiDoc.Application);
                if (m_insertBeamForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            // One beam per checked level, all along the same curve; the width passed is the form's
            // raw millimetre value, while ZOffset is already in feet.
            foreach (Level level in m_insertBeamForm.CheckedLevels)
            {
                CreatBeamFamilyInstance(m_doc, m_insertBeamForm.BeamSymbol, new List<Curve> { curve }, level, m_insertBeamForm.OutBeamOutboardWidth, m_insertBeamForm.ZOffset);
            }
        }

        #region 方法
        /// <summary>
        /// outBeamWidthOffset is in millimetres, and zOffset is in feet with half of it added to
        /// the lift in CreateBeamCurves. Each beam has its own transaction, so a failure rolls back
        /// only that beam.
        /// </summary>
        public void CreatBeamFamilyInstance(Document doc, FamilySymbol beamSymbol, List<Curve> curves, Level level, double outBeamWidthOffset, double zOffset)
        {
            m_beamFamilyInstance = null;
            // Millimetres to feet, then divided by three: 400 gives about 1.312 ft and then 0.437
            // ft.
            double outerBeamOutboardWidth = UnitConverter.Instance.ConvertToSystemUnit(outBeamWidthOffset, UnitConveterEnum.MillimeterToFoot) / 3;
            Curve curve = null;
            foreach (Curve item in curves)
            {
                // The first curve sets the reference. Later curves take their lift from the
                // start point of that first curve as given, so each is raised as the first one is.
                if (curve == null)
                {
                    // CreateBeamCurves casts to Line, so any other curve type throws here, before
                    // the try block, and the exception reaches the caller.
                    curve = CreateBeamCurves(doc, zOffset, item.GetEndPoint(0), item.GetEndPoint(1), item, level);
                    if (curve != null && beamSymbol != null)
                    {
                        using (Transaction a = new Transaction(doc))
                        {
                            a.Start("创建横梁");
                            try
                            {
                                // On this transaction, failures are cleared after a rollback and
                                // WarningSwallower is installed as the failures preprocessor.
                                FailureHandlingOptions failureHandlingOptions = doc.GetFailureHandlingOptions();
                                failureHandlingOptions.SetClearAfterRollback(true);
                                failureHandlingOptions.SetFailuresPreprocessor(new WarningSwallower());
                                a.SetFailureHandlingOptions(failureHandlingOptions);
                                // With a curve, a level and StructuralType.Beam, NewFamilyInstance
                                // places a structural framing instance along the curve.
                                m_beamFamilyInstance = doc.Create.NewFamilyInstance(curve, beamSymbol, level, StructuralType.Beam);
                                a.Commit();
                                // The width is written only after Commit, because
                                // SetOutBeamOutboardWidth opens its own transaction and Revit does
                                // not allow a transaction to start while another is open.
                                SetOutBeamOutboardWidth(doc, m_beamFamilyInstance, outerBeamOutboardWidth);
                                // Each successful curve selects its new beam, so after the loop
                                // the last beam created is the one left selected.
                                new UIDocument(doc).Selection.SetElementIds(new List<ElementId> { m_beamFamilyInstance.Id });
                            }
                            catch
                            {
                                // An exception thrown before Commit discards that beam, and the
                                // loop goes on with the next curve.
                                a.RollBack();
                            }

                        }

                    }
                }
                else
                {
                    Curve curve2 = CreateBeamCurves(doc, zOffset, curves[0].GetEndPoint(0), item.GetEndPoint(1), item, level);
                    if (curve2 != null && beamSymbol != null)
                    {
                        using (Transaction a = new Transaction(doc))
                        {
                            a.Start("创建横梁");
                            try
                            {
                                // This transaction sets no failure options, so failures from later
                                // curves follow the document's default handling.
                                m_beamFamilyInstance = doc.Create.NewFamilyInstance(curve2, beamSymbol, level, StructuralType.Beam);
                                a.Commit();
                                SetOutBeamOutboardWidth(doc, m_beamFamilyInstance, outerBeamOutboardWidth);
                                new UIDocument(doc).Selection.SetElementIds(new List<ElementId> { m_beamFamilyInstance.Id });
                            }
                            catch
                            {
                                a.RollBack();
                            }

                        }

                    }
                }

            }
        }


        /// <summary>
        /// Same as the six-argument overload, except that failure options are installed for every
        /// curve and the width goes through the overload that skips a missing parameter; userPoint
        /// is only passed along.
        /// </summary>
        public void CreatBeamFamilyInstance(Document doc, FamilySymbol beamSymbol, List<Curve> curves, Level level, double outBeamWidthOffset, double zOffset, XYZ userPoint)
        {
            m_beamFamilyInstance = null;
            double outerBeamOutboardWidth = UnitConverter.Instance.ConvertToSystemUnit(outBeamWidthOffset, UnitConveterEnum.MillimeterToFoot) / 3;
            Curve curve = null;
            foreach (Curve item in curves)
            {
                if (curve == null)
                {
                    curve = CreateBeamCurves(doc, zOffset, item.GetEndPoint(0), item.GetEndPoint(1), item, level);
                    if (curve != null && beamSymbol != null)
                    {
                        using (Transaction a = new Transaction(doc))
                        {
                            a.Start("创建横梁");
                            try
                            {
                                FailureHandlingOptions failureHandlingOptions = doc.GetFailureHandlingOptions();
                                failureHandlingOptions.SetClearAfterRollback(true);
                                failureHandlingOptions.SetFailuresPreprocessor(new WarningSwallower());
                                a.SetFailureHandlingOptions(failureHandlingOptions);
                                m_beamFamilyInstance = doc.Create.NewFamilyInstance(curve, beamSymbol, level, StructuralType.Beam);
                                a.Commit();
                                SetOutBeamOutboardWidth(doc, m_beamFamilyInstance, outerBeamOutboardWidth, userPoint);
                                new UIDocument(doc).Selection.SetElementIds(new List<ElementId> { m_beamFamilyInstance.Id });
                            }
                            catch (Exception)
                            {
                                a.RollBack();
                            }
                        }
                    }
                }
                else
                {
                    Curve curve2 = CreateBeamCurves(doc, zOffset, curves[0].GetEndPoint(0), item.GetEndPoint(1), item, level);
                    if (curve2 != null && beamSymbol != null)
                    {
                        using (Transaction a = new Transaction(doc))
                        {
                            a.Start("创建横梁");
                            try
                            {
                                FailureHandlingOptions failureHandlingOptions = doc.GetFailureHandlingOptions();
                                failureHandlingOptions.SetClearAfterRollback(true);
                                failureHandlingOptions.SetFailuresPreprocessor(new WarningSwallower());
                                a.SetFailureHandlingOptions(failureHandlingOptions);
                                m_beamFamilyInstance = doc.Create.NewFamilyInstance(curve2, beamSymbol, level, StructuralType.Beam);
                                a.Commit();
                                SetOutBeamOutboardWidth(doc, m_beamFamilyInstance, outerBeamOutboardWidth, userPoint);
                                new UIDocument(doc).Selection.SetElementIds(new List<ElementId> { m_beamFamilyInstance.Id });
                            }
                            catch (Exception)
                            {
                                a.RollBack();
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same flow with no outboard width: beams are created, lifted and selected, but no
        /// parameter is written.
        /// </summary>
        public void CreatBeamFamilyInstance(Document doc, FamilySymbol beamSymbol, List<Curve> curves, Level level, double zOffset)
        {
            m_beamFamilyInstance = null;
            Curve curve = null;
            foreach (Curve item in curves)
            {
                if (curve == null)
                {
                    curve = CreateBeamCurves(doc, zOffset, item.GetEndPoint(0), item.GetEndPoint(1), item, level);
                    if (curve != null && beamSymbol != null)
                    {
                        using (Transaction a = new Transaction(doc))
                        {
                            a.Start("创建横梁");
                            try
                            {
                                FailureHandlingOptions failureHandlingOptions = doc.GetFailureHandlingOptions();
                                failureHandlingOptions.SetClearAfterRollback(true);
                                failureHandlingOptions.SetFailuresPreprocessor(new WarningSwallower());
                                a.SetFailureHandlingOptions(failureHandlingOptions);
                                m_beamFamilyInstance = doc.Create.NewFamilyInstance(curve, beamSymbol, level, StructuralType.Beam);
                                a.Commit();
                                new UIDocument(doc).Selection.SetElementIds(new List<ElementId> { m_beamFamilyInstance.Id });
                            }
                            catch (Exception)
                            {
                                a.RollBack();
                            }

                        }

                    }
                }
                else
                {
                    Curve curve2 = CreateBeamCurves(doc, zOffset, curves[0].GetEndPoint(0), item.GetEndPoint(1), item, level);
                    if (curve2 != null && beamSymbol != null)
                    {
                        using (Transaction a = new Transaction(doc))
                        {
                            a.Start("创建横梁");
                            try
                            {
                                m_beamFamilyInstance = doc.Create.NewFamilyInstance(curve2, beamSymbol, level, StructuralType.Beam);
                                a.Commit();
                                new UIDocument(doc).Selection.SetElementIds(new List<ElementId> { m_beamFamilyInstance.Id });
                            }
                            catch (Exception)
                            {
                                a.RollBack();
                            }

                        }

                    }
                }

            }
        }
        /// <summary>
        /// 创建并移动梁位置
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="ZOffset"></param>
        /// <param name="startP"></param>
        /// <param name="endP"></param>
        /// <param name="item"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        private Curve CreateBeamCurves(Document doc, double ZOffset, XYZ startP, XYZ endP, Curve item, Level level)
        {
            // The lift depends on startP.Z alone, and the geometry that moves is item itself.
            XYZ zab = new XYZ();
            Curve result = null;

            double elevation = level.Elevation;
            // The lift brings the start point to the level, plus half of ZOffset. For example,
            // start Z 0 ft, level 10 ft and ZOffset 0.328 ft give a lift of about 10.164 ft.
            double Z = elevation - startP.Z;
            zab = new XYZ(0, 0, Z + (ZOffset / 2));
            // The line is first mapped through the inverse of the transform cached for this
            // document and only then lifted by zab.
            Transform transform = CrackBasePointCache.Instance.GetBTCache(doc);
            // The cast limits this method to Line curves; any other curve type throws
            // InvalidCastException.
            Line line1 = (Line)item;
            Curve c = line1.CreateTransformed(transform.Inverse);
            result = c.CreateTransformed(Transform.CreateTranslation(zab));

            return result;
        }
        /// <summary>
        /// 移动梁造型
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="startP"></param>
        /// <param name="endP"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public Curve CreateBeamCurves(Document doc, XYZ startP, XYZ endP, Curve item)
        {
            // The translation is zero, so the result is just item mapped through the inverse
            // cached transform; startP and endP do not change it.
            XYZ zab = new XYZ();
            Curve result = null;
            double Z = 0;
            zab = new XYZ(0, 0, Z);
            Transform transform = CrackBasePointCache.Instance.GetBTCache(doc);
            Line line1 = (Line)item;
            Curve c = line1.CreateTransformed(transform.Inverse);
            result = c.CreateTransformed(Transform.CreateTranslation(zab));

            return result;
        }
        /// <summary>
        /// 设置反外伸梁参数
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="beam"></param>
        /// <param name="outBeamOutBoardWidth"></param>
        public void SetOutBeamOutboardWidth(Document doc, FamilyInstance beam, double outBeamOutBoardWidth)
        {
            // The parameter is looked up by name. When the beam lacks it, LookupParameter returns
            // null and the Set call throws, which rolls this transaction back.
            using (Transaction a = new Transaction(doc))
            {
                a.Start("设置反外伸梁参数");
                try
                {
                    beam.LookupParameter("反外伸梁宽").Set(outBeamOutBoardWidth);
                    a.Commit();
                    // Selects m_beamFamilyInstance rather than beam; the two are the same instance
                    // when this is called from CreatBeamFamilyInstance.
                    new UIDocument(doc).Selection.SetElementIds(new List<ElementId> { m_beamFamilyInstance.Id });
                }
                catch (Exception)
                {
                    a.RollBack();
                }

            }
        }
        public void SetOutBeamOutboardWidth(Document doc, FamilyInstance beam, double outBeamOutBoardWidth, XYZ userPoint)
        {
            using (Transaction a = new Transaction(doc))
            {
                a.Start("设置反外伸梁参数");
                try
                {
                    // The null-conditional call skips a missing parameter, so the transaction then
                    // commits with no change; userPoint does not affect the result.
                    beam.LookupParameter("反外伸梁宽")?.Set(outBeamOutBoardWidth);
                    a.Commit();
                    new UIDocument(doc).Selection.SetElementIds(new List<ElementId> { m_beamFamilyInstance.Id });
                }
                catch (Exception)
                {
                    a.RollBack();
                }

            }
        }
        private void Application_FailuresProcessing(object sender, FailuresProcessingEventArgs e)
        {
            // Removes every warning from the failures being processed; errors stay and follow
            // normal handling.
            FailuresAccessor failuresAccessor = e.GetFailuresAccessor();
            failuresAccessor.DeleteAllWarnings();
        }
        /// <summary>
        /// 交点是否在线上
        /// </summary>
        /// <param name="point">交点</param>
        /// <param name="curve">线</param>
        /// <returns></returns>
        public bool PointOnCurve(XYZ point, Curve curve)
        {
            XYZ end1 = curve.GetEndPoint(0);
            XYZ end2 = curve.GetEndPoint(1);
            // By the triangle inequality, the two distances add up to the segment length only for
            // points on the straight segment between the endpoints. For ends (0,0,0) and (10,0,0),
            // the point (4,0,0) gives 4+6-10 = 0, which is true, and (4,3,0) gives 5+6.708-10 =
            // 1.708, which is false. For an arc, this tests the chord.
            return Math.Abs(point.DistanceTo(end1) + point.DistanceTo(end2) - end1.DistanceTo(end2)) < 4.3654880998370167E-08;
        }
        /// <summary>
        /// 线上的点根据到轴线中心的距离由近至远排序
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="pts"></param>
        /// <returns></returns>
        public List<XYZ> PointsCmpositor(Curve curve, List<XYZ> pts)
        {
            // Nulls are removed from the caller's own list, walking backwards so each removal does
            // not shift the indexes still to be visited.
            for (int i = pts.Count - 1; i >= 0; i--)
            {
                if (pts[i] == null)
                {
                    pts.RemoveAt(i);
                }
            }
            // Points are ordered by their distance to the curve point evaluated at the mean of the
            // two end parameters, read as a normalized parameter; equal distances keep their input
            // order.
            var res = from p in pts
                      orderby
                      p.DistanceTo(curve.Evaluate((curve.GetEndParameter(0) + curve.GetEndParameter(1)) / 2, true))
                      select p;
            return res.ToList();
        }
        /// <summary>
        /// 线要生成的横梁图形
        /// </summary>
        /// <param name="m_doc"></param>
        /// <param name="beamCurves"></param>
        /// <param name="level"></param>
        /// <param name="zOffset"></param>
        /// <returns></returns>
        public List<Curve> GetBeamCurves(Document m_doc, List<Curve> beamCurves, Level level, double zOffset)
        {
            double elevation = level.Elevation;
            double Z = 0.0;
            // Unlike CreateBeamCurves, the lift here has no elevation term and is half of zOffset:
            // 0.328 ft gives 0.164 ft.
            XYZ zab = new XYZ(0, 0, Z + zOffset / 2);
            Transform transform = CrackBasePointCache.Instance.GetBTCache(m_doc);
            // Each curve is cast to Line, so other types throw; it is then mapped through the
            // inverse cached transform and lifted. The output keeps the input order.
            return beamCurves.Select(item => (Line)item).Select(line1 => line1.CreateTransformed(transform.Inverse)).Select(trans => trans.CreateTransformed(Transform.CreateTranslation(zab))).ToList();
        }
        /// <summary>
        /// 获取所有柱子的基准部分
        /// </summary>
        /// <param name="m_doc"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        private List<Face> GetColumnFaces(Document m_doc, FamilyInstance column)
        {
            // The view used is the last one whose name equals the literal below; when none
            // matches, the method returns an empty list.
            Autodesk.Revit.DB.View v = null;
            var collector = new FilteredElementCollector(m_doc);
            var views = collector.OfClass(typeof(Autodesk.Revit.DB.View)).WhereElementIsNotElementType();
            foreach (Autodesk.Revit.DB.View item in views)
            {
                if (item.Name == "标高 1")
                {
                    v = item;
                }
            }
            if (v == null)
            {
                return new List<Face>();
            }
            Options options = new Options();
            options.DetailLevel = ViewDetailLevel.Coarse;
            options.ComputeReferences = true;
            options.View = v;
            // Coarse geometry with references is read as seen in that view, and the first Solid in
            // it supplies face 0.
            GeometryElement geom = column.get_Geometry(options);
            Solid instanceGeometry = null;
            List<Face> columnSurfaces = new List<Face>();
            if (geom != null)
            {
                instanceGeometry = geom.Cast<GeometryObject>()
                                .FirstOrDefault(g => g as Solid != null) as Solid;
                PlanarFace face = instanceGeometry.Faces
                          .get_Item(0) as PlanarFace;
                // Face 0 is used only when it is planar; otherwise the list stays empty.
                if (face != null)
                {
                    IList<CurveLoop> edgeArray = face.GetEdgesAsCurveLoops();
                    foreach (CurveLoop edgeItem in edgeArray)
                    {
                        IList<Curve> edges = edgeItem.ToList();
                        foreach (Curve currentEdge in edges)
                        {
                            // For each edge of face 0's loops, the geometry is read again in the
                            // active view and its face at index 5 is added. The list therefore
                            // holds that same face once per edge, for example four entries for a
                            // rectangular face 0.
                            Options optionss = new Options();
                            optionss.DetailLevel = ViewDetailLevel.Coarse;
                            optionss.ComputeReferences = true;
                            optionss.View = m_doc.ActiveView;
                            GeometryElement geomm = column.get_Geometry(optionss);
                            Solid instanceGeometryy = geomm.Cast<GeometryObject>()
                                .FirstOrDefault(g => g as Solid != null) as Solid;
                            PlanarFace planeFacee = instanceGeometryy.Faces
                                .get_Item(5) as PlanarFace;
                            columnSurfaces.Add(planeFacee);
                        }
                    }
                }
            }
            return columnSurfaces;
        }
        public bool SelectedIsNull(Document m_doc, IList<Reference> eRefList)
        {
            // Returns true unless the case below sets state to false; the break inside that case
            // leaves the switch, not the loop, so later references are still visited.
            bool state = true;
            foreach (Reference eReference in eRefList)
            {
                Element element = m_doc.GetElement(eReference);
                // The category is compared as the string form of its integer id.
                string revitCategoryId = element.Category.Id.IntegerValue.ToString();
                switch (revitCategoryId)
                {
                    case "-2001320":
                        if (element == null)
                        {
                            state = false;
                            break;
                        }
                        break;
                }
            }
            return state;
        }
        private List<Curve> CreateSegmentsByPoints(Document doc, Curve curve, List<XYZ> points)
        {
            // PointsCmpositor drops nulls from the list the caller passed and returns the points
            // sorted.
            points = PointsCmpositor(curve, points);
            List<Curve> result = new List<Curve>();
            // With more than two points, Count/2 pieces are built from pairs; two or fewer points
            // return the whole curve unchanged.
            if (points.Count > 2)
            {
                XYZ start;
                XYZ end;
                // With four sorted points p0..p3, i = 0 gives a piece from the curve start to p1,
                // and i = 1 is the last pass, giving p3 to the curve end. With three points the
                // single pass is the last one, giving p1 to the curve end. With an odd count, the
                // last point is not used.
                for (int i = 0; i < points.Count / 2; i++)
                {
                    if (i == 0)
                    {
                        start = curve.GetEndPoint(0);
                        end = points[2 * i + 1];
                    }
                    else
                    {
                        start = points[2 * i];
                        end = points[2 * i + 1];
                    }

                    if (points.Count / 2 - 1 != i)
                    {
                        result.Add(Line.CreateBound(start, end));
                    }
                    else
                    {
                        // The final pass ignores start and runs from its end point to the curve's
                        // end point.
                        result.Add(Line.CreateBound(end, curve.GetEndPoint(1)));
                    }
                }
            }
            else
            {
                result.Add(curve);
            }
            return result;
        }
        #endregion
    }
}
