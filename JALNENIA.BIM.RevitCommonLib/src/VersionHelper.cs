using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Creation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System.Diagnostics;
using Document = Autodesk.Revit.DB.Document;
using View = Autodesk.Revit.DB.View;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Wrappers that route Revit calls through one place, so callers need not track API
    /// differences.
    /// </summary>
    public static class VersionHelper
    {
        public static Element GetElement(this Document doc, ElementId eleid)
        {
            return doc.GetElement(eleid);
        }
        public static Wall CreateWall(this Document document, Curve curve, WallType wallType, Level level, double height, double offset, bool flip, bool structural)
        {
            return Wall.Create(document, curve, wallType.Id, level.Id, height, offset, flip, structural);

        }
        public static Group CreateGroup(this Document doc, ICollection<ElementId> ids)
        {
            return doc.Create.NewGroup(ids);
        }
        public static ViewSection CreateViewSection(this Document doc, BoundingBoxXYZ bdbox)
        {
            // Takes the first section view type found; with none, the invalid id goes to
            // CreateSection.
            var vft = new FilteredElementCollector(doc)
                    .OfClass(typeof(ViewFamilyType))
                    .Cast<ViewFamilyType>()
                    .FirstOrDefault(x => x.ViewFamily == ViewFamily.Section);
            return ViewSection.CreateSection(doc, vft != null ? vft.Id : ElementId.InvalidElementId, bdbox);
        }
        public static ViewPlan CreateViewPlan(this Document doc, string name, Level level, ViewPlanType vpt)
        {
            // Every ViewPlanType other than CeilingPlan gets a floor-plan view type.
            var vf = vpt == ViewPlanType.CeilingPlan ? ViewFamily.CeilingPlan : ViewFamily.FloorPlan;
            var vft = new FilteredElementCollector(doc)
                    .OfClass(typeof(ViewFamilyType))
                    .Cast<ViewFamilyType>()
                    .FirstOrDefault(x => x.ViewFamily == vf);
           // Needs at least one view type of the chosen family in the document, or vft is null
           // here.
           var vp= ViewPlan.Create(doc, vft.Id, level.Id);
            vp.Name = name;
            return vp;
        }
        public static LevelTypeSet GetLevelTypes(this Document doc)
        {
            return doc.LevelTypes;
        }
        public static TextNoteTypeSet GetTextNoteTypeSet(this Document doc)
        {
            return doc.TextNoteTypes;
        }
        public static GridTypeSet GetGridTypeSet(this Document doc)
        {
            return doc.GridTypes;
        }
        public static WallTypeSet GetWallTypeSet(this Document doc)
        {
            return doc.WallTypes;
        }
        public static FloorTypeSet GetFloorTypeSet(this Document doc)
        {
            return doc.FloorTypes;
        }
        public static SketchPlane CreatSketchPlane(this Document doc, Plane plane)
        {
            return SketchPlane.Create(doc,plane);
        }

        /// <summary>
        /// Ray-casts from origin along direction through everything the 3D view shows, returning
        /// every hit with its distance.
        /// </summary>
        public static IList<ReferenceWithContext> GetReferenceWithContexts(this Document doc, View3D view3D, XYZ origin, XYZ direction)
        {
            var referenceIntersect = new ReferenceIntersector(view3D);
            return referenceIntersect.Find(origin, direction);
        }

        public static RoomTag LzNewRoomTag(this Document doc, Room room, UV uv, View view)
        {
            Debug.Print("未实现");
            return null;
        }

        public static Duct CreateDuct(this Document doc, ElementId systemTypeId, ElementId ductTypeId, XYZ startPoint, XYZ endPoint)
        {
            // The level comes from the active view, so the active view must have a generating
            // level, such as a plan.
            return Duct.Create(doc, systemTypeId, ductTypeId, doc.ActiveView.GenLevel.Id, startPoint, endPoint);
        }
        public static Pipe CreatePipe(this Document doc, ElementId systemTypeId, ElementId pipeTypeId, XYZ startPoint, XYZ endPoint)
        {
            return Pipe.Create(doc, systemTypeId, pipeTypeId, doc.ActiveView.GenLevel.Id, startPoint, endPoint);
        }
        public static Pipe CreatePipe(this Document doc, ElementId pipeTypeId, Connector startContor, Connector endContor)
        {
            // Uses the active view's level, like the point-based overloads.
            return Pipe.Create(doc, pipeTypeId, doc.ActiveView.GenLevel.Id, startContor, endContor);
        }

        public static Pipe CreatePipe(this Document doc, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
        {
            return Pipe.Create(doc, systemTypeId, pipeTypeId, levelId, startPoint, endPoint);
        }

        public static IList<ReferenceWithContext> GetReferenceWithContexts(this Document doc, ElementId eleId, View3D view3D, XYZ origin, XYZ direction)
        {
            // Limits hits to the single element eleId, taken as a whole element rather than faces
            // or edges.
            var referenceIntersect = new ReferenceIntersector(eleId, FindReferenceTarget.Element, view3D);
            return referenceIntersect.Find(origin, direction);
        }
        public static IEnumerable<ViewSheetSet> GetViewSheetSets(this Document doc)
        {
            return new FilteredElementCollector(doc)
            .OfClass(typeof(ViewSheetSet))
            .WhereElementIsNotElementType()
            .Cast<ViewSheetSet>();
        }
        public static void ClearSelElements(this UIDocument uidoc)
        {
            var ids = uidoc.Selection.GetElementIds();
            // Nothing selected means nothing to clear, so the selection is not reset.
            if (ids.Count <= 0) return;
            // Empties the returned copy and writes it back, which clears the selection.
            ids.Clear();
            uidoc.Selection.SetElementIds(ids);
        }

        public static ICollection<ElementId> ToIdCollection(this ElementSet elementSet)
        {
            List<ElementId> list = new List<ElementId>();
            foreach (Element ee in elementSet)
            {
                list.Add(ee.Id);
            }
            return list;
        }
        public static FamilySymbolSet GetFamilySymbolSet(this Family family, Document doc)
        {
            return family.Symbols;
        }
        public static IEnumerable GetObjects(this GeometryElement geoele)
        {
            // Materialises the geometry into a list so callers can enumerate it more than once.
            return geoele.Select(x => x).ToList();
        }
        public static Line CreateBoundLine(XYZ startPoint, XYZ endPoint)
        {
            return Line.CreateBound(startPoint, endPoint);
        }
        public static Line CreateUnboundLine(XYZ origin, XYZ direction)
        {

            return Line.CreateUnbound(origin, direction);
        }
        /// <summary>
        /// Index 0 means the start point; any other index means the end point. Each is projected
        /// back onto the curve.
        /// </summary>
        public static XYZ GetPoint(this Curve curve, int index)
        {
            if (index == 0)
            {
                return curve.Project(curve.GetEndPoint(0)).XYZPoint;
            } else
            {
                return curve.Project(curve.GetEndPoint(1)).XYZPoint;
            }
        }
        /// <summary>
        /// Index 0 gives the start parameter and any other index the end parameter, in the arc's
        /// own parameterisation.
        /// </summary>
        public static double GetArcParameter(this Arc arc, int index)
        {
            if (index == 0)
            {
                return arc.Project(arc.GetEndPoint(0)).Parameter;
            } else
            {
                return arc.Project(arc.GetEndPoint(1)).Parameter;
            }
        }
        public static Curve CreateTransformed(this Curve curve, Transform transform)
        {

            var p0 = transform.OfPoint(curve.GetEndPoint(0));
            var p1 = transform.OfPoint(curve.GetEndPoint(1));
            // Returns null when the transform collapses both ends onto one point, since no curve
            // can be built between them.
            if (p0.FuzzyEquals(p1)) return null;
            // Only an exact Line type stays a line. Any other curve becomes an arc through the
            // transformed normalised midpoint (0.5), so non-arc curves lose their shape.
            return curve.GetType().Name == "Line" ? CreateBoundLine(p0, p1) as Curve : Arc.Create(p0, p1, transform.OfPoint(curve.Evaluate(0.5, true)));
        }
        /// <summary>
        /// 获取Revit副版本界面右上角坐标
        /// </summary>
        /// <param name="cmdData"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public static void GetRetangleLeftTop(ExternalCommandData cmdData, out int left, out int top)
        {
            // Offsets from the main window's top-right corner. With Right = 1920 and Top = 0, left
            // = 1800 and top = 60.
            var da = cmdData.Application.MainWindowExtents;
            left = da.Right - 120; top = da.Top + 60;
        }

        public static bool LZPostCommand(this UIApplication uiApp, string name)
        {
            // Unknown names fall back to the Project Information command.
            var cmd = RevitCommandId.LookupPostableCommandId(PostableCommand.ProjectInformation);
            switch (name)
            {
                case "PickObjects":
                    cmd = RevitCommandId.LookupPostableCommandId(PostableCommand.PickObjects);
                    break;
                case "ISOMETRIC":
                    cmd = RevitCommandId.LookupCommandId("ID_VIEW_SWITCH_ISOMETRIC");
                    break;
                default:
                    break;
            }

            // Returns false without posting when Revit refuses the command; posted commands run
            // only after the current API call ends.
            if (uiApp.CanPostCommand(cmd))
            {
                uiApp.PostCommand(cmd);
                return true;
            } else
            {
                return false;
            }
        }
        /// <summary>
        /// 通过点位直接创建线元素
        /// </summary>
        /// <param name="app"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static Line CreatLineBound(this Autodesk.Revit.ApplicationServices.Application app, XYZ p1, XYZ p2)
        {

            var ca = app.Create.CreatLineBound(p1, p2);
            return ca;
        }
        /// <summary>
        /// 通过点位直接创建线元素
        /// </summary>
        /// <param name="app"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <returns></returns>
        public static Line CreatLineBound(this Autodesk.Revit.Creation.Application app, XYZ p1, XYZ p2)
        {

            var ca = app.NewLineBound(p1, p2);
            return ca;
        }
        public static Line CreateNewLine(this Autodesk.Revit.ApplicationServices.Application app, XYZ p1, XYZ p2, bool isBound)
        {
            // A bound line goes through CreatLineBound; an unbound one passes false to the
            // Creation-side overload.
            return isBound ? app.Create.CreatLineBound(p1, p2) : app.Create.CreateNewLine(p1, p2, false);
        }
        public static Line CreateNewLine(this Autodesk.Revit.Creation.Application app, XYZ p1, XYZ p2, bool isBound)
        {
            return isBound ? app.CreatLineBound(p1, p2) : app.NewLine(p1, p2, false);
        }
        public static Arc CreateArc(this Autodesk.Revit.Creation.Application app, XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            return app.NewArc(center, radius, startAngle, endAngle, xAxis, yAxis);
        }
        public static Arc CreateArc(this Autodesk.Revit.Creation.Application app, Plane plane, double radius, double startAngle, double endAngle)
        {
            return app.NewArc(plane, radius, startAngle, endAngle);
        }
        public static Arc CreateArc(this Autodesk.Revit.Creation.Application app, XYZ end0, XYZ end1, XYZ pointOnCurve)
        {
            return app.NewArc(end0, end1, pointOnCurve);
        }

        public static Arc CreateNewArc(this Autodesk.Revit.ApplicationServices.Application app, XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            return app.Create.CreateArc(center, radius, startAngle, endAngle, xAxis, yAxis);
        }

        public static Arc CreateNewArc(this Autodesk.Revit.ApplicationServices.Application app, Plane plane, double radius, double startAngle, double endAngle)
        {
            return app.Create.CreateArc(plane, radius, startAngle, endAngle);
        }

        public static Arc CreateNewArc(this Autodesk.Revit.ApplicationServices.Application app, XYZ end0, XYZ end1, XYZ pointOnCurve)
        {
            return app.Create.CreateArc(end0, end1, pointOnCurve);
        }

        public static NurbSpline CreateNurbSpline(this Autodesk.Revit.Creation.Application app, IList<XYZ> controlPoints, IList<double> weights, IList<double> knots,
            int degree, bool closed, bool rational)
        {
            return app.NewNurbSpline(controlPoints, weights, knots, degree, closed, rational);
        }

        public static NurbSpline CreateNurbSpline(this Autodesk.Revit.Creation.Application app, IList<XYZ> controlPoints, IList<double> weights)
        {
            return app.NewNurbSpline(controlPoints, weights);
        }
        public static Level GetLevel(this Element ele, Document doc)
        {
            return doc.GetElement(ele.LevelId) as Level;
        }
        public static ICollection<ElementId> GetMaterialIds(this Element ele, bool usePaintMaterial)
        {
            // The flag goes straight through: true returns paint materials, false returns the
            // element's own materials.
            var materialInfo = usePaintMaterial ? ele.GetMaterialIds(true) : ele.GetMaterialIds(false);

            return materialInfo.ToList();
        }

        public static Parameter GetParameterByName(this Element element, string paramName)
        {
            return element.get_Parameter(paramName);
        }

        public static Plane GetPlane(this SketchPlane sketchplane)
        {
            return sketchplane.GetPlane();
        }
        public static ElementId GeLevelId(this Wall wall)
        {
           var parid=  wall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
            // When the base constraint parameter is missing, the return is an id of -1 and not
            // null.
            if(parid!=null)
            return parid.AsElementId(); else return new ElementId(-1);
        }
        public static BoundingBoxXYZ GetSectionBox(this View3D view3D)
        {
            return view3D.GetSectionBox();
        }
        public static void SetSectionBox(this View3D view3D, BoundingBoxXYZ sectionBox)
        {
            view3D.SetSectionBox(sectionBox);
        }
        public static void SetVisibility(this View view, Category category, bool visible)
        {
            if (visible)
            {
                view.SetCategoryHidden(category.Id, false);
            }
            else
            {
                view.SetCategoryHidden(category.Id, true);
            }
        }
        public static bool GetVisibility(this View view, Category category)
        {
            return view.GetVisibility(category);
        }

        public static void SetElementOverrides(this View view, ElementId eleId, ElementId fillPatternId, Color color)
        {
            // A fresh settings object replaces all existing overrides on the element, not just
            // colour and pattern.
            var ogs = new OverrideGraphicSettings();
            ogs.SetProjectionLineColor(color);
            ogs.SetSurfaceForegroundPatternId(fillPatternId);
            view.SetElementOverrides(eleId, ogs);
        }
        public static void SetElementColor(this View view, ElementId eleId, Color color)
        {
            // Any earlier pattern or other override on the element is dropped, leaving only the
            // line colour.
            var ogs = new OverrideGraphicSettings();
            ogs.SetProjectionLineColor(color);
            view.SetElementOverrides(eleId, ogs);
        }

        public static Transform GetTransform(XYZ origin, XYZ axis, double angle)
        {
            // Rotates by angle, in radians, about axis through origin.
            return Transform.CreateRotationAtPoint(axis, angle, origin);
        }
        public static Transform GetTransform(XYZ vector)
        {
            // Translation only: the basis stays identity and the origin becomes the vector.
            var translation = vector;
            var result = Transform.Identity;
            result.Origin = translation;
            return result;
        }
        public static Transform GetTransform(Plane plane)
        {
            // Maps plane-local coordinates to model space; the result is only rigid if the plane's
            // axes are orthonormal.
            var am = Transform.Identity;
            am.BasisX = plane.XVec;
            am.BasisY = plane.YVec;
            am.BasisZ = plane.Normal;
            am.Origin = plane.Origin;
            return am;
        }
        public static void SetSelectedElements(this UIDocument uiDoc, ICollection<ElementId> selIds)
        {
            uiDoc.Selection.SetElementIds(selIds);
        }
        public static void ClearSelectedElements(this UIDocument uiDoc)
        {
            // Setting an empty list always clears the selection, even when nothing was selected.
            uiDoc.Selection.SetElementIds(new List<ElementId>());
        }

        public static ICollection<FamilySymbol> GetFamilySymbols(this Family family)
        {
            var doc = family.Document;
            // Ids that do not resolve to a FamilySymbol are silently dropped.
            return family.GetFamilySymbolIds().Select(x => doc.GetElement(x)).OfType<FamilySymbol>().ToList();
        }
        public static DisplayUnitType GetDisplayUnits(this FormatOptions options)
        {
            return options.DisplayUnits;
        }
        public static void SetRename(this SaveAsOptions saveAsOptions, bool saveName)
        {
            saveAsOptions.Rename = saveName;
        }

        public static DuctSizes GetDuctSizes(this DuctSizeSettings ductSizeSet, DuctShape ductShape)
        {
            // Returns the size table for one duct shape only.
            return ductSizeSet[ductShape];
        }
    }
}
