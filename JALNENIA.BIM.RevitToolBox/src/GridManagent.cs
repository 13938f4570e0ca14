/*
 * Static helpers that query, create and pick Revit grids. Most queries read every grid through
 * FilterFunction.GetInstancesOfCategory and split them by MultiSegmentGrid.GetMultiSegementGridId:
 * an invalid id marks a standalone grid, and any other id marks a segment of a multi-segment grid.
 * Standalone grids are wrapped in AxisEquation objects, with line grids listed ahead of arc grids.
 * The creation helpers and CreateGridType change the document, so they need an open transaction.
 * The pick helpers return null when the pick fails or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;


namespace JALNENIA.BIM.RevitToolBox
{
    public static class GridManagent
    {
        /// <summary>
        /// Returns the segment grids owned by multiGrid by comparing the owner id of every grid in
        /// the document with multiGrid's id; uiDoc is only used for its Document.
        /// </summary>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.Grid> GetMultiGrids(Autodesk.Revit.UI.UIDocument uiDoc, Autodesk.Revit.DB.MultiSegmentGrid multiGrid)
        {
            return (from g in JALNENIA.BIM.RevitCommonLib.FilterFunction.GetInstancesOfCategory(uiDoc.Document, Autodesk.Revit.DB.BuiltInCategory.OST_Grids, true).OfType<Autodesk.Revit.DB.Grid>()
                    where Autodesk.Revit.DB.MultiSegmentGrid.GetMultiSegementGridId(g).IntegerValue == multiGrid.Id.IntegerValue
                    select g).ToList<Autodesk.Revit.DB.Grid>();
        }

        /// <summary>
        /// Keeps only grids whose owner id is invalid, so segments of multi-segment grids are
        /// excluded; IsExistCurrentGidLable searches this set.
        /// </summary>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.Grid> GetAllGrids(Autodesk.Revit.DB.Document doc)
        {
            return (from g in JALNENIA.BIM.RevitCommonLib.FilterFunction.GetInstancesOfCategory(doc, Autodesk.Revit.DB.BuiltInCategory.OST_Grids, true).OfType<Autodesk.Revit.DB.Grid>()
                    where Autodesk.Revit.DB.MultiSegmentGrid.GetMultiSegementGridId(g).IntegerValue == ElementId.InvalidElementId.IntegerValue
                    select g).ToList<Autodesk.Revit.DB.Grid>();
        }
        /// <summary>
        /// Applies the same filter as GetAllGrids; the AxisEquation helpers below build on this
        /// one.
        /// </summary>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.Grid> GetAllNoneMulitGrids(Autodesk.Revit.DB.Document doc)
        {
            return (from g in JALNENIA.BIM.RevitCommonLib.FilterFunction.GetInstancesOfCategory(doc, Autodesk.Revit.DB.BuiltInCategory.OST_Grids, true).OfType<Autodesk.Revit.DB.Grid>()
                    where Autodesk.Revit.DB.MultiSegmentGrid.GetMultiSegementGridId(g).IntegerValue == ElementId.InvalidElementId.IntegerValue
                    select g).ToList<Autodesk.Revit.DB.Grid>();
        }
        /// <summary>
        /// Narrows the standalone grids to straight ones; arcs and any other curve types are
        /// dropped.
        /// </summary>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.Grid> GetAllNoneMultiLineGrid(Autodesk.Revit.DB.Document doc)
        {
            return (from g in JALNENIA.BIM.RevitCommonLib.FilterFunction.GetInstancesOfCategory(doc, Autodesk.Revit.DB.BuiltInCategory.OST_Grids, true).OfType<Autodesk.Revit.DB.Grid>()
                    where Autodesk.Revit.DB.MultiSegmentGrid.GetMultiSegementGridId(g).IntegerValue == ElementId.InvalidElementId.IntegerValue && g.Curve is Autodesk.Revit.DB.Line
                    select g).ToList<Autodesk.Revit.DB.Grid>();
        }

        /// <summary>
        /// Returns the entries judged unique. Entries whose IsSameInAllDirection flag is already
        /// true are kept without comparison; every other entry is flagged true and then checked
        /// against later entries. The flag is written back onto the input objects.
        /// </summary>
        private static System.Collections.Generic.List<JALNENIA.BIM.RevitToolBox.LZMultiGrid> PromiseMulIsSameDir(System.Collections.Generic.List<JALNENIA.BIM.RevitToolBox.LZMultiGrid> allMulit)
        {
            System.Collections.Generic.List<JALNENIA.BIM.RevitToolBox.LZMultiGrid> list = new System.Collections.Generic.List<JALNENIA.BIM.RevitToolBox.LZMultiGrid>();
            for (int i = 0; i != allMulit.Count; i++)
            {
                if (allMulit[i].IsSameInAllDirection)
                {
                    list.Add(allMulit[i]);
                }
                else
                {
                    allMulit[i].IsSameInAllDirection = true;
                    System.Collections.Generic.List<Autodesk.Revit.DB.Grid> grids;
                    allMulit[i].GetLeftSideCurveByDirection(out grids, true);
                    // Each entry is compared only with entries after it. For example, if three
                    // entries hold the same left-side grids, entry 0 is cleared because it matches
                    // 1, and entry 1 is cleared because it matches 2. Entry 2 has no later match,
                    // so only the last entry of such a group survives.
                    for (int j = i + 1; j != allMulit.Count; j++)
                    {
                        if (allMulit[i].GridLstAll.Count == allMulit[j].GridLstAll.Count)
                        {
                            System.Collections.Generic.List<Autodesk.Revit.DB.Grid> otherGrids;
                            allMulit[j].GetLeftSideCurveByDirection(out otherGrids, true);
                            // Except leaves nothing when every left-side grid of entry i also
                            // appears among entry j's, under the Grid type's default equality.
                            if (grids.Except(otherGrids).Count() == 0)
                            {
                                allMulit[i].IsSameInAllDirection = false;
                            }
                        }
                    }
                    if (allMulit[i].IsSameInAllDirection)
                    {
                        list.Add(allMulit[i]);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Thin extension wrapper around Curve.IsAlike.
        /// </summary>
        public static bool IsLikeCurve(this Autodesk.Revit.DB.Curve curve, Autodesk.Revit.DB.Curve comCurve)
        {
            return curve.IsAlike(comCurve);
        }

        /// <summary>
        /// Builds AxisEquations for standalone line grids, followed by standalone arc grids; other
        /// curve types are skipped. The grid query runs twice, once per curve kind, and isMark is
        /// passed to every AxisEquation.
        /// </summary>
        public static System.Collections.Generic.List<AxisEquation> GetAxisEquationByMultiGrids(Autodesk.Revit.DB.Document doc, Autodesk.Revit.UI.UIDocument uiDoc, bool isMark)
        {
            return (from g in GridManagent.GetAllNoneMulitGrids(doc)
                    where g.Curve is Autodesk.Revit.DB.Line
                    select new AxisEquation(uiDoc, g, isMark)).Concat<AxisEquation>(from g in GridManagent.GetAllNoneMulitGrids(doc)
                                                                                    where g.Curve is Autodesk.Revit.DB.Arc
                                                                                    select new AxisEquation(uiDoc, g, isMark)).ToList<AxisEquation>();
        }

        /// <summary>
        /// Like the overload above, but keeps only grids whose curve is closer to clickPoint than
        /// 10.0.MiliUnitFeet(3), measured with Curve.Distance, and always passes false for isMark.
        /// </summary>
        public static System.Collections.Generic.List<AxisEquation> GetAxisEquationByMultiGrids(Autodesk.Revit.DB.Document doc, Autodesk.Revit.UI.UIDocument uiDoc, Autodesk.Revit.DB.XYZ clickPoint)
        {
            return (from g in GridManagent.GetAllNoneMulitGrids(doc)
                    where g.Curve is Autodesk.Revit.DB.Line && g.Curve.Distance(clickPoint) < 10.0.MiliUnitFeet(3)
                    select new AxisEquation(uiDoc, g, false)).Concat<AxisEquation>(from g in GridManagent.GetAllNoneMulitGrids(doc)
                                                                                   where g.Curve is Autodesk.Revit.DB.Arc && g.Curve.Distance(clickPoint) < 10.0.MiliUnitFeet(3)
                                                                                   select new AxisEquation(uiDoc, g, false)).ToList<AxisEquation>();
        }

        /// <summary>
        /// Each segment maps to its owner through GetMultiSegmengGrids, so an owner reached through
        /// several segments appears several times until Distinct merges the copies under the type's
        /// default equality.
        /// </summary>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.MultiSegmentGrid> GetAllMultiGrids(Autodesk.Revit.DB.Document doc)
        {
            return (from g in JALNENIA.BIM.RevitCommonLib.FilterFunction.GetInstancesOfCategory(doc, Autodesk.Revit.DB.BuiltInCategory.OST_Grids, true).OfType<Autodesk.Revit.DB.Grid>()
                    where Autodesk.Revit.DB.MultiSegmentGrid.GetMultiSegementGridId(g).IntegerValue != ElementId.InvalidElementId.IntegerValue
                    select g.GetMultiSegmengGrids()).Distinct<Autodesk.Revit.DB.MultiSegmentGrid>().ToList<Autodesk.Revit.DB.MultiSegmentGrid>();
        }

        /// <summary>
        /// Wraps every standalone grid, of any curve type, with the single-argument AxisEquation
        /// constructor, so neither uiDoc nor marking is involved.
        /// </summary>
        public static System.Collections.Generic.List<AxisEquation> GetAllNoneMultiGridsAxiss(Autodesk.Revit.DB.Document doc)
        {
            return (from g in JALNENIA.BIM.RevitCommonLib.FilterFunction.GetInstancesOfCategory(doc, Autodesk.Revit.DB.BuiltInCategory.OST_Grids, true).OfType<Autodesk.Revit.DB.Grid>()
                    where Autodesk.Revit.DB.MultiSegmentGrid.GetMultiSegementGridId(g).IntegerValue == ElementId.InvalidElementId.IntegerValue
                    select new AxisEquation(g)).ToList<AxisEquation>();
        }

        /// <summary>
        /// Unlike the helpers above, this one also includes segments of multi-segment grids.
        /// </summary>
        public static System.Collections.Generic.List<AxisEquation> GetAllAxiss(Autodesk.Revit.UI.UIDocument uiDoc, bool isMark)
        {
            return (from g in JALNENIA.BIM.RevitCommonLib.FilterFunction.GetInstancesOfCategory(uiDoc.Document, Autodesk.Revit.DB.BuiltInCategory.OST_Grids, true).OfType<Autodesk.Revit.DB.Grid>()
                    select new AxisEquation(uiDoc, g, isMark)).ToList<AxisEquation>();
        }

        /// <summary>
        /// isArc selects one branch: false yields only standalone line grids and true only
        /// standalone arc grids. The other Concat side is always empty, although its grid query
        /// still runs.
        /// </summary>
        public static System.Collections.Generic.List<AxisEquation> GetSameTypeGrids(Autodesk.Revit.UI.UIDocument uiDoc, Autodesk.Revit.DB.Document doc, bool isArc, bool isMark)
        {
            return (from g in GridManagent.GetAllNoneMulitGrids(doc)
                    where g.Curve is Autodesk.Revit.DB.Line && !isArc
                    select new AxisEquation(uiDoc, g, isMark)).Concat<AxisEquation>(from g in GridManagent.GetAllNoneMulitGrids(doc)
                                                                                    where g.Curve is Autodesk.Revit.DB.Arc && isArc
                                                                                    select new AxisEquation(uiDoc, g, isMark)).ToList<AxisEquation>();
        }

        /// <summary>
        /// Applies the same isArc branching, limited to grids within 10.0.MiliUnitFeet(3) of
        /// clickPoint, with isMark always false.
        /// </summary>
        public static System.Collections.Generic.List<AxisEquation> GetSameTypeGrids(Autodesk.Revit.UI.UIDocument uiDoc, Autodesk.Revit.DB.Document doc, bool isArc, Autodesk.Revit.DB.XYZ clickPoint)
        {
            return (from g in GridManagent.GetAllNoneMulitGrids(doc)
                    where !isArc && g.Curve is Autodesk.Revit.DB.Line && g.Curve.Distance(clickPoint) < 10.0.MiliUnitFeet(3)
                    select new AxisEquation(uiDoc, g, false)).Concat<AxisEquation>(from g in GridManagent.GetAllNoneMulitGrids(doc)
                                                                                   where isArc && g.Curve is Autodesk.Revit.DB.Arc && g.Curve.Distance(clickPoint) < 10.0.MiliUnitFeet(3)
                                                                                   select new AxisEquation(uiDoc, g, false)).ToList<AxisEquation>();
        }

        /// <summary>
        /// Filters axiss, or all standalone grids when axiss is null, down to those whose m_Axis
        /// curve is a line or an arc; the list passed in is left unchanged.
        /// </summary>
        public static System.Collections.Generic.List<AxisEquation> GetLineArcGrids(Autodesk.Revit.DB.Document doc, System.Collections.Generic.List<AxisEquation> axiss = null)
        {
            return ((axiss != null) ? axiss : GridManagent.GetAllNoneMultiGridsAxiss(doc)).Where(g => g.m_Axis.Curve is Autodesk.Revit.DB.Line || g.m_Axis.Curve is Autodesk.Revit.DB.Arc).ToList<AxisEquation>();
        }

        /// <summary>
        /// Returns one center per standalone arc grid, so arcs that share a center give repeated
        /// points.
        /// </summary>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> GetAllCenters(Autodesk.Revit.DB.Document doc)
        {
            System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> list = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
            foreach (Autodesk.Revit.DB.Grid grid in from g in GridManagent.GetAllNoneMulitGrids(doc)
                                                    where g.Curve is Autodesk.Revit.DB.Arc
                                                    select g)
            {
                list.Add(((Autodesk.Revit.DB.Arc)grid.Curve).Center);
            }
            return list;
        }

        /// <summary>
        /// Every m_Axis curve is cast to Arc, so a line entry throws InvalidCastException; lists
        /// from GetLineArcGrids need their lines removed first.
        /// </summary>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> GetAllCenters(System.Collections.Generic.List<AxisEquation> arcGrids)
        {
            System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> list = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
            foreach (AxisEquation arcGrid in arcGrids)
            {
                list.Add(((Autodesk.Revit.DB.Arc)arcGrid.m_Axis.Curve).Center);
            }
            return list;
        }

        /// <summary>
        /// grid must be a line grid, because its curve is cast to Line. The returned point has X
        /// from that line's origin, Y from GeoMethod.CalLinesLocationSymt and Z equal to 0.
        /// </summary>
        public static Autodesk.Revit.DB.XYZ GetLineCenter(Autodesk.Revit.UI.UIDocument uiDoc, Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.Grid grid)
        {
            Autodesk.Revit.DB.Line line = (Autodesk.Revit.DB.Line)grid.Curve;
            // Collects the lines of grids in the active view whose Direction.AbsoluteValue() is
            // almost equal to that of grid's line; non-grid and non-line elements map to null and
            // are removed.
            System.Collections.Generic.List<Autodesk.Revit.DB.Line> source = new FilteredElementCollector(doc, doc.ActiveView.Id).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_Grids).OfClass(typeof(Autodesk.Revit.DB.Grid)).ToList<Autodesk.Revit.DB.Element>()
                .Select(delegate (Autodesk.Revit.DB.Element ele)
                {
                    Autodesk.Revit.DB.Grid otherGrid = ele as Autodesk.Revit.DB.Grid;
                    return (otherGrid == null || !(otherGrid.Curve is Autodesk.Revit.DB.Line) || !((Autodesk.Revit.DB.Line)otherGrid.Curve).Direction.AbsoluteValue().IsAlmostEqualTo(line.Direction.AbsoluteValue())) ? null : ((Autodesk.Revit.DB.Line)otherGrid.Curve);
                }).Where(l => l != null).ToList<Autodesk.Revit.DB.Line>();
            // Each line contributes its Y extent, |start Y − end Y|. For example, a grid from
            // (0,0) to (0,20) gives 20. Duplicate extents are removed before rounding by
            // RoundValueListDouble.
            System.Collections.Generic.List<double> lengths = GeoOpUtility.RoundValueListDouble(source.Select(delegate (Autodesk.Revit.DB.Line l)
            {
                return Math.Abs(l.GetEndPoint(0).Y - l.GetEndPoint(1).Y);
            }).Distinct<double>().ToList<double>());
            // Each extent becomes the pair [extent / 2, start Y of grid's own line], so an extent
            // of 20 gives [10, y0]. Only element 1 of the array returned by CalLinesLocationSymt
            // is used.
            double[] value = GeoMethod.CalLinesLocationSymt(lengths.Select(delegate (double s)
            {
                double[] array = new double[2];
                array[0] = s / 2.0;
                array[1] = line.GetEndPoint(0).Y;
                return array;
            }).ToList<double[]>());
            return new Autodesk.Revit.DB.XYZ(line.Origin.X, value[1], 0.0);
        }

        /// <summary>
        /// Looks for a grid in the active view that is one of msg's side curves and has the same
        /// curve as curGrid; returns null when none matches.
        /// </summary>
        public static Autodesk.Revit.DB.Grid GetGridOfSameCurveType(Autodesk.Revit.DB.Grid curGrid, Autodesk.Revit.DB.MultiSegmentGrid msg, Autodesk.Revit.DB.Document doc)
        {
            FilteredElementCollector filteredElementCollector = new FilteredElementCollector(doc, doc.ActiveView.Id);
            // Ids of the grids returned by msg.GetLeftorRightSideCurves(true), used as the
            // membership set for the query below.
            System.Collections.Generic.List<ElementId> msGridListID = (from p in msg.GetLeftorRightSideCurves(true)
                                                                       select p.Id).ToList<ElementId>();
            // A candidate must be one of those side grids, have a curve for which IsSame returns
            // true against curGrid's curve, and be a line or an arc; the first match in collector
            // order wins.
            return (from g in filteredElementCollector.OfClass(typeof(Autodesk.Revit.DB.Grid)).WherePasses(new ElementCategoryFilter(Autodesk.Revit.DB.BuiltInCategory.OST_Grids)).OfType<Autodesk.Revit.DB.Grid>()
                    where msGridListID.Contains(g.Id) && g.Curve.IsSame(curGrid.Curve) && (g.Curve is Arc || g.Curve is Autodesk.Revit.DB.Line)
                    select g).FirstOrDefault<Autodesk.Revit.DB.Grid>();
        }

        /// <summary>
        /// Creates a grid type by duplicating the first GridType in the document under a name the
        /// user confirms. Any existing type with a clashing name is deleted only after the user
        /// confirms with OK. Returns null when the user declines or cancels.
        /// </summary>
        public static Autodesk.Revit.DB.GridType CreateGridType(Autodesk.Revit.DB.Document doc, string strGridName, bool bDispStartMark, bool bDispEndtMark)
        {
            IList<Autodesk.Revit.DB.Element> elementsOfClass = new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.GridType)).ToElements();
            foreach (Autodesk.Revit.DB.GridType gridType in elementsOfClass)
            {
                if (gridType.Name == strGridName)
                {
                    LZBaseDialog lZBaseDialog = new LZBaseDialog("重复轴网类型", "场景中已经存在与当前文字一致的轴网类型名称");
                    if (lZBaseDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return null;
                    }
                    doc.Delete(gridType.Id);
                }
            }
            // The user may edit the name. Only Cancel aborts; every other dialog result continues
            // with InputXyz as the new name.
            LZInputDialog lZInputDialog = new LZInputDialog("输入轴网类型", "输入轴网类型：(当前类型不受控于规定线型样式，请后自行定义！)", strGridName);
            if (lZInputDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return null;
            }
            strGridName = lZInputDialog.InputXyz;

            // The types are queried again because the name may have changed and a type may have
            // been deleted above; the same confirm-and-delete rule applies to the new name.
            elementsOfClass = new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.GridType)).ToElements();
            foreach (Autodesk.Revit.DB.GridType gridType in elementsOfClass)
            {
                if (gridType.Name == strGridName)
                {
                    LZBaseDialog lZBaseDialog = new LZBaseDialog("重复轴网类型", "场景中已经存在与当前文字一致的轴网类型名称");
                    if (lZBaseDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return null;
                    }
                    doc.Delete(gridType.Id);
                }
            }
            // The first GridType found serves as the template, and Duplicate copies its settings
            // under strGridName.
            Autodesk.Revit.DB.ElementType element = (Autodesk.Revit.DB.ElementType)new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.GridType)).FirstElement();
            Autodesk.Revit.DB.GridType element2 = (Autodesk.Revit.DB.GridType)element.Duplicate(strGridName);
            // Two parameters of the new type are looked up by fixed GUIDs through
            // ElementParamFilter.FindParameterByElementId; they receive 1 or 0 from bDispStartMark
            // and bDispEndtMark.
            Parameter parameter = ElementParamFilter.FindParameterByElementId(element2.ParametersMap, new Guid("4635611c-2f34-4a6b-957e-fb9ae9fe6e0f"));
            parameter.Set(bDispStartMark ? 1 : 0);
            parameter = ElementParamFilter.FindParameterByElementId(element2.ParametersMap, new Guid("7e9728a9-be46-4147-926a-be4b47472c7e"));
            parameter.Set(bDispEndtMark ? 1 : 0);
            return element2;
        }

        /// <summary>
        /// Creates a straight grid from (startX, startY) to (endX, endY) in the z = 0 plane, writes
        /// strNum to the 轴线符号 parameter, and switches to gridType when one is given.
        /// Line.CreateBound throws if the two points are too close.
        /// </summary>
        public static Autodesk.Revit.DB.Grid CreatSignalAxis(Autodesk.Revit.DB.Document doc, double startX, double startY, double endX, double endY, string strNum, Autodesk.Revit.DB.GridType gridType)
        {
            Autodesk.Revit.DB.Line geomLine = Autodesk.Revit.DB.Line.CreateBound(new Autodesk.Revit.DB.XYZ(startX, startY, 0.0), new Autodesk.Revit.DB.XYZ(endX, endY, 0.0));
            Autodesk.Revit.DB.Grid grid = Autodesk.Revit.DB.Grid.Create(doc, geomLine);
            grid.LookupParameter("轴线符号").Set(strNum);
            if (gridType != null)
            {
                grid.ChangeTypeId(gridType.Id);
            }
            return grid;
        }

        /// <summary>
        /// Follows the same steps as CreatSignalAxis; any radial layout comes only from the
        /// endpoints the caller passes.
        /// </summary>
        public static Autodesk.Revit.DB.Grid CreatRadialAxis(Autodesk.Revit.DB.Document doc, double startX, double startY, double endX, double endY, string strNum, Autodesk.Revit.DB.GridType gridType)
        {
            Autodesk.Revit.DB.Line geomLine = Autodesk.Revit.DB.Line.CreateBound(new Autodesk.Revit.DB.XYZ(startX, startY, 0.0), new Autodesk.Revit.DB.XYZ(endX, endY, 0.0));
            Autodesk.Revit.DB.Grid grid = Autodesk.Revit.DB.Grid.Create(doc, geomLine);
            grid.LookupParameter("轴线符号").Set(strNum);
            if (gridType != null)
            {
                grid.ChangeTypeId(gridType.Id);
            }
            return grid;
        }

        /// <summary>
        /// Creates an arc grid around centralAngel in the XY plane. Revit reads startAngel and
        /// endAngel in radians, measured from the X axis toward the Y axis. Here the type is
        /// applied before the label, the reverse of the line helpers.
        /// </summary>
        public static Autodesk.Revit.DB.Grid CreatArcAxis(Autodesk.Revit.DB.Document doc, double radius, double startAngel, double endAngel, string lable, Autodesk.Revit.DB.XYZ centralAngel, Autodesk.Revit.DB.GridType gridType)
        {
            Autodesk.Revit.DB.Arc geomArc = Autodesk.Revit.DB.Arc.Create(centralAngel, radius, startAngel, endAngel, XYZ.BasisX, XYZ.BasisY);
            Autodesk.Revit.DB.Grid grid = Autodesk.Revit.DB.Grid.Create(doc, geomArc);
            if (gridType != null)
            {
                grid.ChangeTypeId(gridType.Id);
            }
            grid.LookupParameter("轴线符号").Set(lable);
            return grid;
        }

        /// <summary>
        /// Lets the user pick a grid and wraps it as an AxisEquation. For a segment of a
        /// multi-segment grid, the reference is resolved from the owner's first side curve and the
        /// picked point.
        /// </summary>
        public static AxisEquation SelectRefGrid(Autodesk.Revit.UI.UIDocument uiDoc, string prompt)
        {
            AxisEquation result;
            try
            {
                Autodesk.Revit.DB.Document document = uiDoc.Document;
                Autodesk.Revit.DB.Reference reference = uiDoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, new SelectionFilter<Autodesk.Revit.DB.Element>(document, Autodesk.Revit.DB.BuiltInCategory.OST_Grids), prompt);
                // The picked point is converted against the active view by
                // ExtUACS.ConvertCoordXYZToDatamCrop; only the multi-segment branch uses it.
                XYZ pixelPoint = ExtUACS.ConvertCoordXYZToDatamCrop(reference.GlobalPoint, uiDoc.ActiveView);
                Autodesk.Revit.DB.Grid grid = document.GetElement(reference.ElementId) as Autodesk.Revit.DB.Grid;
                ElementId multiGridId = Autodesk.Revit.DB.MultiSegmentGrid.GetMultiSegementGridId(grid);
                // An invalid owner id means a standalone grid, which is wrapped directly.
                // Otherwise AxisGridRefFindLZ.FindLzGridRefCurveFace uses the first curve from
                // GetLeftorRightSideCurves(true) and the converted point.
                result = ((multiGridId.IntegerValue != ElementId.InvalidElementId.IntegerValue) ? new AxisEquation(uiDoc, AxisGridRefFindLZ.FindLzGridRefCurveFace(document, ((Autodesk.Revit.DB.MultiSegmentGrid)document.GetElement(multiGridId)).GetLeftorRightSideCurves(true).First(), pixelPoint)) : new AxisEquation(uiDoc, grid));
            }
            catch
            {
                // Revit throws OperationCanceledException when the user cancels the pick; that and
                // any other failure give null.
                result = null;
            }
            return result;
        }

        public static Autodesk.Revit.DB.Element SelectRefGenGird(Autodesk.Revit.UI.UIDocument uiDoc, string prompt)
        {
            Autodesk.Revit.DB.Element element;
            try
            {
                Autodesk.Revit.DB.Document document = uiDoc.Document;
                // The predicate accepts grids and family instances of any category, so no category
                // list is involved.
                Autodesk.Revit.DB.Reference reference = uiDoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, new SelectionFilter<Autodesk.Revit.DB.Element>(document, g => g is Autodesk.Revit.DB.Grid || g is FamilyInstance), prompt);
                element = document.GetElement(reference);
            }
            catch
            {
                element = null;
            }
            return element;
        }

        public static bool IsExistCurrentGidLable(string lable, Autodesk.Revit.DB.Document doc)
        {
            // Compares trimmed labels exactly, including case, and only against standalone grids
            // from GetAllGrids.
            return GridManagent.GetAllGrids(doc).Any(g => g.LookupParameter("轴线符号").AsString().Trim() == lable.Trim());
        }

        public static void AgainGridName(System.Collections.Generic.List<Autodesk.Revit.DB.Grid> gridList)
        {
            System.Random random = new System.Random();
            foreach (Autodesk.Revit.DB.Grid grid in gridList)
            {
                // Each label becomes a random integer from 0 to 9,999,998, drawn from one Random
                // instance per call.
                grid.GetLabelParam().Set(random.Next(9999999).ToString());
            }
        }

        /// <summary>
        /// Collects the line grids in the active view that run parallel to refGrid and maps each
        /// one to a point aligned with refGrid's origin. Returns the points sorted along the axis
        /// across the grids, plus a map from each point back to its grid.
        /// </summary>
        public static void MapPointWithGrid(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.Grid refGrid, bool isHorizonal, out System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> listXYZ, out Dictionary<Autodesk.Revit.DB.XYZ, Autodesk.Revit.DB.Grid> pointGridMap)
        {
            Dictionary<Autodesk.Revit.DB.XYZ, Autodesk.Revit.DB.Grid> map = new Dictionary<Autodesk.Revit.DB.XYZ, Autodesk.Revit.DB.Grid>();
            // refGrid must be a line grid; for any other curve, the as cast gives null.
            Autodesk.Revit.DB.XYZ refDirection = (refGrid.Curve as Autodesk.Revit.DB.Line).Direction;
            // IsAlmostEqualTo compares the direction vectors as they are, so grids pointing the
            // opposite way are left out; refGrid itself is included.
            System.Collections.Generic.List<Autodesk.Revit.DB.Grid> list = (from g in new FilteredElementCollector(doc, doc.ActiveView.Id).OfClass(typeof(Autodesk.Revit.DB.Grid)).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_Grids).ToList<Autodesk.Revit.DB.Element>()
                                                                            where g is Autodesk.Revit.DB.Grid && (g as Autodesk.Revit.DB.Grid).Curve is Autodesk.Revit.DB.Line && ((g as Autodesk.Revit.DB.Grid).Curve as Autodesk.Revit.DB.Line).Direction.IsAlmostEqualTo(refDirection)
                                                                            select g as Autodesk.Revit.DB.Grid).ToList<Autodesk.Revit.DB.Grid>();
            System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> points = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
            foreach (Autodesk.Revit.DB.Grid item in list)
            {
                // origin is read again for every grid, so each point starts from refGrid's origin
                // rather than from the previous result.
                Autodesk.Revit.DB.XYZ origin = (refGrid.Curve as Autodesk.Revit.DB.Line).Origin;
                Autodesk.Revit.DB.Line line = (Autodesk.Revit.DB.Line)item.Curve;
                System.Action<double, double> action = delegate (double editX, double editY)
                {
                    Autodesk.Revit.DB.XYZ point = new Autodesk.Revit.DB.XYZ(editX, editY, 0.0);
                    points.Add(point);
                    map.Add(point, item);
                };
                // In the horizontal case, the point keeps refGrid's X and takes Y and Z from the
                // other grid's origin through the view's AXISY and AXISZ; the vertical case keeps
                // Y and takes X instead.
                if (isHorizonal)
                {
                    origin = new Autodesk.Revit.DB.XYZ(origin.X, doc.ActiveView.AXISY(line.Origin), doc.ActiveView.AXISZ(line.Origin));
                    action(doc.ActiveView.AXISX(origin), doc.ActiveView.AXISY(origin));
                }
                else
                {
                    origin = new Autodesk.Revit.DB.XYZ(doc.ActiveView.AXISX(line.Origin), origin.Y, doc.ActiveView.AXISZ(line.Origin));
                    action(doc.ActiveView.AXISX(origin), doc.ActiveView.AXISY(origin));
                }
            }

            // Points are sorted by Y when isHorizonal is true and by X otherwise. The map keys are
            // these same XYZ instances, so lookups should use points taken from listXYZ.
            listXYZ = points.OrderBy(xyz => isHorizonal ? xyz.Y : xyz.X).ToList<Autodesk.Revit.DB.XYZ>();
            pointGridMap = map;
        }
    }
}
