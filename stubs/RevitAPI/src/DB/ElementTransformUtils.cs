// Part of the stand-in for Revit's API: moving, rotating and copying elements (ElementTransformUtils).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementToMove, XYZ translation) =>
            Apply(document, elementToMove, Transform.CreateTranslation(translation));

        public static void MoveElements(Document document, ICollection<ElementId> elementsToMove, XYZ translation)
        {
            foreach (ElementId id in elementsToMove) MoveElement(document, id, translation);
        }

        public static void RotateElement(Document document, ElementId elementToRotate, Line axis, double angle) =>
            Apply(document, elementToRotate, Transform.CreateRotationAtPoint(axis.Direction, angle, axis.GetEndPoint(0)));

        /// <summary>A copy of the element (its class, category, level, view, host, parameters and entities) moved by the translation.</summary>
        public static ICollection<ElementId> CopyElement(Document document, ElementId elementToCopy, XYZ translation)
        {
            var e = Get(document, elementToCopy);
            var copy = document.Add((Element)System.Activator.CreateInstance(e.GetType(), true));
            copy.category = e.category;
            copy.LevelId = e.LevelId;
            copy.OwnerViewId = e.OwnerViewId;
            copy.parameters.Clear();
            foreach (var p in e.parameters) copy.AddParameter(p.Definition.Name, p.BuiltInParameter, p.StorageType, p.value).GUID = p.GUID;
            copy.RestoreExtra(e.SaveExtra());
            if (e is FamilyInstance) ((FamilyInstance)copy).hostId = ((FamilyInstance)e).hostId;
            if (e.Location is LocationPoint) copy.location = new LocationPoint(copy, ((LocationPoint)e.Location).Point);
            if (e.Location is LocationCurve) copy.location = new LocationCurve(copy, ((LocationCurve)e.Location).Curve);
            copy.Name = e.Name;
            Apply(document, copy.Id, Transform.CreateTranslation(translation));
            // Only the one copy's id is returned here; Revit's list can also hold the ids of
            // elements copied along with it, such as hosted ones.
            return new List<ElementId> { copy.Id };
        }

        static Element Get(Document document, ElementId id)
        {
            document.CheckModifiable();
            var e = document.GetElement(id);
            if (e == null) throw new Exceptions.ArgumentException("The element " + id + " does not exist in the document.");
            return e;
        }

        static void Apply(Document document, ElementId id, Transform t)
        {
            var e = Get(document, id);
            // Only elements with a point or curve location, and openings, move in this stub; any
            // other element, such as a floor, throws, while Revit moves those too.
            var lp = e.Location as LocationPoint;
            var lc = e.Location as LocationCurve;
            if (lp != null) lp.Point = t.OfPoint(lp.Point);
            else if (lc != null) lc.Curve = lc.Curve.CreateTransformed(t);
            else if (e is Opening) ((Opening)e).Transform(t);
            else throw new Exceptions.ArgumentException("The element " + id + " has no location to move.");
        }
    }
}
