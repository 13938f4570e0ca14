// Part of the stand-in for Revit's API: the creation factories (app.Create, doc.Create).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        internal Application() { }

        public CurveArray NewCurveArray() => new CurveArray();
        public Line NewLineBound(XYZ start, XYZ end) => Line.CreateBound(start, end);
        public Line NewLineUnbound(XYZ origin, XYZ dir) => Line.CreateUnbound(origin, dir);
        public Line NewLine(XYZ start, XYZ end, bool bound) => bound ? Line.CreateBound(start, end) : Line.CreateUnbound(start, end - start);
        public Arc NewArc(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis) =>
            Arc.Create(center, radius, startAngle, endAngle, xAxis, yAxis);
        public Arc NewArc(Plane plane, double radius, double startAngle, double endAngle) =>
            Arc.Create(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);
        public Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc) => Arc.Create(end0, end1, pointOnArc);
        public Plane NewPlane(XYZ normal, XYZ origin) => new Plane(normal, origin);
        public NurbSpline NewNurbSpline(IList<XYZ> controlPoints, IList<double> weights, IList<double> knots, int degree, bool closed, bool rational) =>
            NurbSpline.Create(controlPoints, weights, knots, degree, closed, rational);
        public NurbSpline NewNurbSpline(IList<XYZ> controlPoints, IList<double> weights) =>
            throw new System.InvalidOperationException("Application.NewNurbSpline needs Revit's kernel.");
    }

    public class Document
    {
        readonly Autodesk.Revit.DB.Document doc;

        internal Document(Autodesk.Revit.DB.Document document) { doc = document; }

        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            if (elementIds.Any(id => doc.GetElement(id) == null)) throw new Exceptions.ArgumentException("An element to group does not exist.");
            var g = (Group)doc.Add(new Group());
            g.members.AddRange(elementIds);
            g.Name = "Group " + doc.AllElements.OfType<Group>().Count();
            // Members that are all owned by one view make a detail group of that view, as in Revit.
            var views = elementIds.Select(id => doc.GetElement(id).OwnerViewId).Distinct().ToList();
            bool detail = views.Count == 1 && views[0] != ElementId.InvalidElementId;
            if (detail) { g.OwnerViewId = views[0]; g.category = BuiltInCategory.OST_IOSDetailGroups; }
            var type = (GroupType)doc.Add(new GroupType());
            type.category = g.category;
            type.Name = g.Name;
            g.SetTypeId(type.Id);
            return g;
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Autodesk.Revit.DB.Structure.StructuralType structuralType) =>
            FamilyInstance.Place(doc, location, symbol, null, structuralType);

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, Autodesk.Revit.DB.Structure.StructuralType structuralType) =>
            FamilyInstance.PlaceOnLevel(doc, new LocationPoint(null, location), symbol, level, structuralType);

        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, Autodesk.Revit.DB.Structure.StructuralType structuralType) =>
            FamilyInstance.PlaceOnLevel(doc, new LocationCurve(null, curve), symbol, level, structuralType);

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Autodesk.Revit.DB.Structure.StructuralType structuralType)
        {
            if (host == null || host.Document != doc) throw new Exceptions.ArgumentException("The host is not an element of the document.");
            return FamilyInstance.Place(doc, location, symbol, host, structuralType);
        }

        /// <summary>Stand-in: an opening of the profile in the host (a floor, a roof); the cut itself is Revit's kernel work.</summary>
        public Opening NewOpening(Element hostElement, CurveArray profile, bool bPerpendicularFace)
        {
            if (hostElement == null || profile.Size == 0) throw new Exceptions.ArgumentException("The host or the profile is missing.");
            var o = (Opening)doc.Add(new Opening());
            o.LevelId = hostElement.LevelId;
            o.hostId = hostElement.Id;
            foreach (Curve c in profile) o.BoundaryCurves.Append(c);
            return o;
        }

        /// <summary>Stand-in: a rectangular opening in the wall between the two corners; the cut itself is Revit's kernel work.</summary>
        public Opening NewOpening(Wall wall, XYZ pntStart, XYZ pntEnd)
        {
            if (wall == null) throw new Exceptions.ArgumentException("The wall is missing.");
            var o = (Opening)doc.Add(new Opening { category = BuiltInCategory.OST_SWallRectOpening });
            o.LevelId = wall.LevelId;
            o.hostId = wall.Id;
            o.BoundaryRect.Add(pntStart);
            o.BoundaryRect.Add(pntEnd);
            return o;
        }

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView)
        {
            if (bubbleEnd.IsAlmostEqualTo(freeEnd)) throw new Exceptions.ArgumentException("The ends of the reference plane are the same point.");
            var rp = (ReferencePlane)doc.Add(new ReferencePlane());
            rp.location = new LocationCurve(rp, Line.CreateBound(bubbleEnd, freeEnd));
            rp.CutVector = cutVec;
            return rp;
        }

        public Floor NewFloor(CurveArray profile, FloorType floorType, Level level, bool structural) =>
            Floor.Create(doc, profile, floorType, level, structural);

        public Floor NewFloor(CurveArray profile, bool structural) => Floor.Create(doc, profile, null, null, structural);

        /// <summary>A dimension in the view along the line, measuring between the references (at least two).</summary>
        public Dimension NewDimension(View view, Line line, ReferenceArray references)
        {
            if (references == null || references.Size < 2 || references.items.Contains(null))
                throw new Exceptions.ArgumentException("The references are not geometric references.");
            var d = (Dimension)doc.Add(new Dimension());
            d.location = new LocationCurve(d, line);
            d.OwnerViewId = view.Id;
            d.References.items.AddRange(references.items);
            return d;
        }

        public DetailCurve NewDetailCurve(View view, Curve geometryCurve)
        {
            var c = (DetailCurve)doc.Add(geometryCurve is Line ? new DetailLine() : new DetailCurve());
            c.OwnerViewId = view.Id;
            c.location = new LocationCurve(c, geometryCurve);
            return c;
        }

        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            var plane = sketchPlane.GetPlane();
            foreach (var p in geometryCurve.Tessellate())
                if (System.Math.Abs(p.Subtract(plane.Origin).DotProduct(plane.Normal)) > Curve.Tolerance)
                    throw new Exceptions.ArgumentException("Curve must be in the plane.");
            var c = (ModelCurve)doc.Add(geometryCurve is Line ? new ModelLine() : new ModelCurve());
            c.location = new LocationCurve(c, geometryCurve);
            return c;
        }

        /// <summary>Stand-in: an instance of the symbol owned by the view (a legend component, a detail item).</summary>
        public FamilyInstance NewFamilyInstance(XYZ origin, FamilySymbol symbol, View specView)
        {
            var fi = FamilyInstance.Place(doc, origin, symbol, null, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
            fi.OwnerViewId = specView.Id;
            return fi;
        }
    }
}
