/*
 * Places structural column family instances in a Revit document, either at points the user picks
 * or at intersections of grids the user selects. Execute caches the active documents and calls
 * InsertColumns. InsertColumns builds or reuses an InsertColumnsForm from the document's levels
 * and grids, and hands it CreatColumns as a callback. CreatColumns reads the column type, levels,
 * offsets, angle and placement mode from the form. It snaps the bottom and top elevations to
 * levels through GetTopBottomLevelBySplit, gathers positions, and creates and configures the
 * columns in one transaction. m_levels is shared state: InsertColumns must fill it before the
 * snapping can find any level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using JALNENIA.BIM.RevitCommonLib;

using GeoIntersection = JALNENIA.BIM.RevitCommonLib.GeomUtil;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 插入结构柱
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandInsertColumns : RevitCommandBase
    {
        #region Fields
        /// <summary>
        /// Active document, set by Execute and read by every later step, including CreatColumns
        /// when the form calls it.
        /// </summary>
        private Document m_doc;
        private UIDocument m_uiDoc;
        /// <summary>
        /// Column placement form, kept in a field so InsertColumns can show it again instead of
        /// rebuilding it; CreatColumns reads every placement option from it.
        /// </summary>
        private InsertColumnsForm m_insertColumnForm;
        /// <summary>
        /// Document levels, filled and sorted by elevation when the form is first built.
        /// GetTopBottomLevelBySplit and GetInitializeLevel both work on this list, and the snapping
        /// returns null while it is null.
        /// </summary>
        private List<Level> m_levels;
        /// <summary>
        /// Points and values from the last SelectPoints call; only the keys become column
        /// positions.
        /// </summary>
        private Dictionary<XYZ, double> m_insertPoints;
        private List<Grid> m_allGrid;
        /// <summary>
        /// Elevations that GetTopBottomLevelBySplit snaps to levels: the chosen bottom and top
        /// levels' elevations plus their offsets, set by CreatColumns.
        /// </summary>
        private double m_topOffsetBySplit;
        private double m_bottomOffsetBySplit;
        #endregion

        /// <summary>
        /// Caches the active UI document and its document before InsertColumns runs; any exception
        /// is reported through message and turns into Result.Failed.
        /// </summary>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                this.m_uiDoc = commandData.Application.ActiveUIDocument;
                this.m_doc = this.m_uiDoc.Document;
                return this.InsertColumns();
            }
            catch (Exception e)
            {
                message = "Error Message: " + e.Message;
                return Result.Failed;
            }
        }

        #region Private Methods
        private Result InsertColumns()
        {
            // Opens a log section that is popped at the end of this method, on both the UI and the
            // non-UI path.
            LogManager.PushInternalLogHead("Insert Columns");
            if (_ShowUI)
            {
                LogManager.PushLogToUILogger("...");
                // A live form is reused: only its level combo boxes are refreshed, through
                // GetInitializeLevel, before it is shown again.
                if (this.m_insertColumnForm == null || this.m_insertColumnForm.IsDisposed)
                {
                    // Get all level list.
                    m_levels = new List<Level>(this.m_doc.GetAllElements<Level>());
                    double minLevel = double.MaxValue;
                    double maxLevel = double.MinValue;
                    Level bottomLevel = m_levels.FirstOrDefault(l =>
                    {
                        double cendlevel = l.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble();
                        if (cendlevel < minLevel)
                        {
                            minLevel = cendlevel;
                            return true;
                        }
                        else
                            return false;
                    });
                    Level topLevel = m_levels.FirstOrDefault(l =>
                    {
                        double cendlevel = l.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble();
                        Parameter levelHelper = l.get_Parameter(BuiltInParameter.LEVEL_IS_BUILDING_STORY);
                        // A level without the building-story parameter counts as a story;
                        // otherwise the parameter must equal 1.
                        bool isStory = levelHelper != null ? levelHelper.AsInteger() == 1 ? true : false : true;
                        if (cendlevel < maxLevel)
                            return false;
                        else if (cendlevel > maxLevel)
                        {
                            maxLevel = cendlevel;
                            return isStory;
                        }
                        else
                            return false;
                    });
                    int bottomLevelIndex = bottomLevel != null ? m_levels.IndexOf(bottomLevel) : 0;
                    int topLevelIndex = topLevel != null ? m_levels.IndexOf(topLevel) : 0;
                    // Refresh the level list.
                    m_levels.Sort((x, y) => x.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble().CompareTo(y.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble()));
                    // Show the form to get hander.
                    List<Grid> grids = this.m_doc.GetAllElements<Grid>();
                    // The form gets the levels ordered from lowest to highest elevation, every
                    // grid in the document, and CreatColumns as the callback that performs
                    // placement.
                    m_insertColumnForm = new InsertColumnsForm(m_levels, grids, this.CreatColumns);
                    // Set bottom level and top level.
                    if (bottomLevelIndex > 0)
                    {
                        // The bottom combo box is changed only when the index is above 0.
                        m_insertColumnForm.setBottomHeightCombox(bottomLevelIndex);
                    }
                    if (topLevelIndex < m_levels.Count - 1)
                    {
                        // The top combo box is set only when the index is below the last position
                        // of m_levels.
                        m_insertColumnForm.setTopHeightCombox(topLevelIndex);
                    }
                    this.m_insertColumnForm.Show();
                }
                else
                {
                    // Set bottom level and top level.
                    int bottomLevelIndex = 0, topLevelIndex = 0;
                    // Recomputes the indexes from the current m_levels, which was sorted when the
                    // form was first built.
                    GetInitializeLevel(out bottomLevelIndex, out topLevelIndex);
                    if (bottomLevelIndex > 0)
                    {
                        this.m_insertColumnForm.setBottomHeightCombox(bottomLevelIndex);
                    }
                    if (topLevelIndex < m_levels.Count - 1)
                    {
                        this.m_insertColumnForm.setTopHeightCombox(topLevelIndex);
                    }
                    this.m_insertColumnForm.Show();
                }
            }
            else
            {
                // Without UI, placement runs at once, but CreatColumns still reads every option
                // from m_insertColumnForm.
                CreatColumns();
            }
            // Closes the log section pushed at the start of this method.
            LogManager.CurrentLogHead = LogManager.PopInternalLogHead();
            return Result.Succeeded;
        }

        /// <summary>
        /// Does nothing unless the form is open and has a column type and both levels chosen. It
        /// then snaps the requested bottom and top elevations to levels and collects positions from
        /// picked points or grid intersections. It creates one column per position inside a single
        /// transaction.
        /// </summary>
        private void CreatColumns()
        {
            if (this.m_insertColumnForm == null || this.m_insertColumnForm.IsDisposed)
                return;
            FamilySymbol columnSymbol = this.m_insertColumnForm.ColumnSymbol;

            if (columnSymbol == null)
            {
                return;
            }

            Level bottomLevel = this.m_insertColumnForm.BottomLevel;
            Level topLevel = this.m_insertColumnForm.TopColLevel;
            double bottomOffset = this.m_insertColumnForm.BottomOffset;
            double topOffset = this.m_insertColumnForm.TopOffset;
            if (bottomLevel == null || topLevel == null)
            {
                return;
            }

            // These are absolute requested elevations. For example, bottom level at 10 with offset
            // -2 gives 8, and top level at 10 with offset 5 gives 15.
            this.m_bottomOffsetBySplit = bottomLevel.Elevation + bottomOffset;
            this.m_topOffsetBySplit = topLevel.Elevation + topOffset;
            // With levels at 0, 10 and 20, the values above snap to 0 (the highest level at or
            // below 8) and 20 (the lowest level at or above 15).
            List<Level> levels = this.GetTopBottomLevelBySplit();
            // A null result, meaning no level list or no level on one side, keeps the levels
            // chosen on the form.
            if (levels != null && levels.Count > 0)
            {
                bottomLevel = levels[0] ?? bottomLevel;
                topLevel = levels[1] ?? topLevel;
            }

            // IntersectGrid on the form selects grid-intersection placement; otherwise the user
            // picks points.
            CreateMethodType createType = this.m_insertColumnForm.IntersectGrid ? CreateMethodType.Grid_Intersect : CreateMethodType.Hander_Point;
            IEnumerable<XYZ> columns = null;
            if (createType == CreateMethodType.Hander_Point)
            {
                // offsetPos keeps only the X and Y of the crop box corner, so its Z is 0 and the
                // points below are raised by bottomOffset alone.
                XYZ position = this.m_doc.ActiveView.CropBox.Transform.OfPoint(this.m_doc.ActiveView.CropBox.Min);
                XYZ offsetPos = new XYZ(position.X, position.Y, 0.0);

                // The user picks points; a null result ends the method without creating anything.
                m_insertPoints = this.m_doc.SelectPoints(this.m_uiDoc);
                if (m_insertPoints == null)
                    return;

                // Each picked point is raised by bottomOffset, so (5, 5, 0) with offset 1 becomes
                // (5, 5, 1). It is then passed through Round with the application's
                // ShortCurveTolerance.
                columns = m_insertPoints.Keys.Select(p => p + (bottomOffset + offsetPos.Z) * XYZ.BasisZ)
                    .Select(p => p.Round(this.m_doc.Application.ShortCurveTolerance));
            }
            else if (createType == CreateMethodType.Grid_Intersect)
            {
                List<Grid> grids = this.m_doc.GetAllElements<Grid>();
                // The user picks grid lines, filtered by ViewPlanBoundsFilter.
                IList<Reference> refers = this.m_uiDoc.Selection.PickObjects(ObjectType.Element, new ViewPlanBoundsFilter(),
                    "选择定位轴线");

                if (refers == null)
                {
                    return;
                }
                List<Element> elegrids = refers.Select(refer => this.m_doc.GetElement(refer.ElementId)).ToList();

                // Each picked element is paired with its grid curve, or with null when it is not a
                // grid.
                List<MapCurveResult> mapedgrids = MapCurve(this.m_doc, elegrids).ToList();

                var l1 = mapedgrids.Select(g => g.Curve);
                // l2 holds the curves of every grid that was not picked.
                var l2 = grids.Except(mapedgrids.Where(r => r.Curve != null).Select(g => g.OriginElem)).Select(e => e as Grid).Select(gg => gg.Curve);

                // Intersect keeps, once each, the curves that CurveEqualityCompare matches to a
                // picked grid's curve. IntersectAll then turns those curves into points using
                // GeomUtil.IsCurveAndCurveIntersectionPoint. Each point is raised by bottomOffset
                // and rounded like the picked points.
                columns = l1.Concat(l2)
                    .Intersect(
                    from ggg in grids
                    join eee in elegrids on ggg.Id equals eee.Id
                    select ggg.Curve,
                    new CurveEqualityCompare())
                    .IntersectAll((curve1, curve2) => GeoIntersection.IsCurveAndCurveIntersectionPoint(curve1, curve2))
                    .Select(p => p + (bottomOffset ) * XYZ.BasisZ)
                    .Select(p => p.Round(this.m_doc.Application.ShortCurveTolerance));
            }

            // Elevations of the snapped levels, used below for the base height and the head
            // offset.
            double topValue = topLevel.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble();
            double bottomValue = bottomLevel.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble();


            // All instances are created inside one RunInTransaction call.
            m_doc.RunInTransaction(trans =>
            {
                // A family symbol must be active before NewFamilyInstance can place it.
                while (columnSymbol.IsActive == false)
                {
                    //Active family symbol
                    columnSymbol.Activate();
                }
                double offsetAngle = this.m_insertColumnForm.OffsetAngle; // 柱子角度 弧度
                // Angles above PI are brought into range by subtracting 2π. For example, 4
                // rad gives about -2.28 rad, which rotates by the same amount as 4 rad.
                if (offsetAngle > Math.PI)
                {
                    offsetAngle = offsetAngle - Math.PI * 2;
                }
                // In a family document the instances go on the active view's level at Z =
                // bottomOffset; no head level, head offset or rotation is set.
                if (this.m_doc.IsFamilyDocument)
                {
                    Level level = this.m_doc.ActiveView.GenLevel;

                    IList<Element> elements = this.m_doc.Invoke(d =>
                    {
                        IList<Element> createdFamilys = new List<Element>();

                        foreach (var position in columns)
                        {
                            XYZ positionPoint = new XYZ(position.X, position.Y, bottomOffset);
                            FamilyInstance familyInstance = d.Create.NewFamilyInstance(positionPoint, columnSymbol, level, StructuralType.Column);
                            createdFamilys.Add(familyInstance);
                        }

                        return createdFamilys;
                    });
                }
                else
                {
                    IList<Element> elements = this.m_doc.Invoke(d =>
                    {
                        IList<Element> createdFamilys = new List<Element>();

                        foreach (var position in columns)
                        {
                            // Absolute base height: a bottom level at 10 with bottomOffset 2 gives
                            // Z = 12.
                            XYZ positionPoint = new XYZ(position.X, position.Y, bottomValue + bottomOffset);
                            FamilyInstance familyInstance = d.Create.NewFamilyInstance(positionPoint, columnSymbol, bottomLevel, StructuralType.Column);
                            // The instance's elevation parameter gets that same Z, 12 in the
                            // example.
                            familyInstance.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM).Set(positionPoint.Z);
                            familyInstance.get_Parameter(BuiltInParameter.INSTANCE_HEAD_LEVEL_PARAM).Set(topLevel.Id);
                            // Head offset is the form's top offset minus the top level's
                            // elevation, for example 5 - 20 = -15.
                            familyInstance.get_Parameter(BuiltInParameter.INSTANCE_HEAD_OFFSET_PARAM).Set(topOffset - topValue);

                            // The category is matched by its displayed name.
                            if (columnSymbol.Category.Name == "结构柱")
                            {
                                if (bottomOffset != 0)
                                {
                                    // For a non-zero bottomOffset the head offset also subtracts
                                    // bottomOffset, because positionPoint.Z - bottomValue equals
                                    // bottomOffset. For example, 5 - 20 + 10 - 12 = -17.
                                    familyInstance.get_Parameter(BuiltInParameter.INSTANCE_HEAD_OFFSET_PARAM).Set(topOffset - topValue + bottomValue - positionPoint.Z);
                                }
                            }

                            if (offsetAngle != 0)
                            {
                                // Regenerates so the new instance's Location is current before it
                                // is rotated.
                                d.Regenerate();
                                LocationPoint lp = familyInstance.Location as LocationPoint;
                                if (lp != null)
                                {
                                    // A point-based column turns about a vertical axis through its
                                    // location point. continue skips the Add at the end of the
                                    // loop, so the column is added once.
                                    lp.Rotate(Line.CreateUnbound(lp.Point, XYZ.BasisZ), offsetAngle);
                                    createdFamilys.Add(familyInstance);
                                    continue;
                                }
                                // Otherwise the location is taken as a curve, which must be a
                                // line.
                                var curve = ((LocationCurve)familyInstance.Location).Curve;
                                var line = curve as Line;

                                if (line == null)
                                {
                                    throw new ApplicationException();
                                }

                                var direction = line.Direction.Normalize();
                                LocationCurve lc = familyInstance.Location as LocationCurve;


                                // The column rotates about an axis along the line's direction,
                                // through the average of its tessellated points.
                                lc.Rotate(Line.CreateUnbound(curve.Tessellate().Average(), direction), offsetAngle);
                            }
                            createdFamilys.Add(familyInstance);
                        }
                        // One regeneration after the loop updates every created column.
                        d.Regenerate();
                        return createdFamilys;
                    });
                }
            });
        }

        /// <summary>
        /// 图元与其定位曲线：轴线为其曲线，其它图元没有曲线（null）
        /// </summary>
        private static IEnumerable<MapCurveResult> MapCurve(Document doc, IEnumerable<Element> elements)
        {
            return elements.Select(e => new MapCurveResult(e, (e as Grid)?.Curve));
        }

        /// <summary>
        /// Returns [bottom, top], where bottom is the highest level at or below
        /// m_bottomOffsetBySplit and top is the lowest level at or above m_topOffsetBySplit. It
        /// returns null when m_levels is null or either side has no level.
        /// </summary>
        private List<Level> GetTopBottomLevelBySplit()
        {
            Level topLevel = null;
            Level bottomLevel = null;

            if (this.m_levels != null)
            {
                var levelVals = this.m_levels.Select(r => r.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble()).ToList();
                double topValue = this.m_topOffsetBySplit, bottomValue = this.m_bottomOffsetBySplit;
                // The 1e-6 tolerance lets a level whose elevation equals the target, up to
                // rounding, count on both sides.
                var bottomLevelList = levelVals.Where(r => r <= bottomValue + 0.000001);
                var topLeveList = levelVals.Where(r => r >= topValue - 0.000001);

                if (bottomLevelList.Any() && topLeveList.Any())
                {
                    if (bottomLevel == null)
                    {
                        // The largest elevation not above the target is the nearest level below;
                        // the level is then found by an exact match on that same value.
                        double minBottomLevel = bottomLevelList.Max();
                        bottomLevel = this.m_levels.FirstOrDefault(l =>
                        {
                            double cendlevel = l.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble();
                            return cendlevel == minBottomLevel;
                        });
                    }
                    if (topLevel == null)
                    {
                        // Likewise, the smallest elevation not below the target is the nearest
                        // level above.
                        double maxTopLevel = topLeveList.Min();
                        topLevel = this.m_levels.FirstOrDefault(l =>
                        {
                            double cendlevel = l.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble();
                            return cendlevel == maxTopLevel;
                        });
                    }

                    return new List<Level>() { bottomLevel, topLevel };
                }
            }

            return null;
        }

        /// <summary>
        /// Applies the level-picking predicates used when the form is first built to the current
        /// m_levels order and returns their indexes, or 0 where no level matches.
        /// </summary>
        private void GetInitializeLevel(out int bottomLevelIndex, out int topLevelIndex)
        {
            double minLevel = double.MaxValue;
            double maxLevel = double.MinValue;
            Level bottomLevel = m_levels.FirstOrDefault(l =>
            {
                double cendlevel = l.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble();
                if (cendlevel < minLevel)
                {
                    minLevel = cendlevel;
                    return true;
                }
                else
                    return false;
            });
            Level topLevel = m_levels.FirstOrDefault(l =>
            {
                double cendlevel = l.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble();
                Parameter levelHelper = l.get_Parameter(BuiltInParameter.LEVEL_IS_BUILDING_STORY);
                bool isStory = levelHelper != null ? levelHelper.AsInteger() == 1 ? true : false : true;

                if (cendlevel < maxLevel)
                    return false;
                else if (cendlevel > maxLevel)
                {
                    maxLevel = cendlevel;
                    return isStory;
                }
                else
                    return false;
            });

            bottomLevelIndex = bottomLevel != null ? m_levels.IndexOf(bottomLevel) : 0;
            topLevelIndex = topLevel != null ? m_levels.IndexOf(topLevel) : 0;
        }
        #endregion
    }
}
