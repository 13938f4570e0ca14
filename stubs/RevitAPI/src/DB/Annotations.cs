// Part of the stand-in for Revit's API: line subclasses, the curve-element filter, fill patterns and text notes.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ModelLine : ModelCurve
    {
        internal ModelLine() { }
    }

    public class DetailLine : DetailCurve
    {
        internal DetailLine() { }
    }

    public enum CurveElementType { Invalid = -1, ModelCurve, DetailCurve, SymbolicCurve, ReferenceLine, AreaBasedLoadBoundaryLine, RoomSeparation, AreaSeparation, SpaceSeparation }

    public class CurveElementFilter : ElementFilter
    {
        readonly CurveElementType type;
        public CurveElementFilter(CurveElementType curveElementType) { type = curveElementType; }

        public override bool PassesFilter(Element element) =>
            type == CurveElementType.ModelCurve ? element is ModelCurve : type == CurveElementType.DetailCurve && element is DetailCurve;
    }

    public enum FillPatternTarget { Drafting, Model }

    public class FillPatternElement : Element
    {
        internal FillPatternElement() { }

        public static FillPatternElement GetFillPatternElementByName(Document doc, FillPatternTarget target, string name) =>
            doc.AllElements.OfType<FillPatternElement>().FirstOrDefault(f => f.Name == name);
    }

    public class TextNote : Element
    {
        internal TextNote()
        {
            category = BuiltInCategory.OST_TextNotes;
            AddParameter("Text", BuiltInParameter.INVALID, StorageType.String, "");
        }

        public string Text => LookupParameter("Text").AsString();
        public XYZ Coord => ((LocationPoint)location).Point;

        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, ElementId typeId)
        {
            if (!(document.GetElement(viewId) is View)) throw new Exceptions.ArgumentException("viewId is not a view.");
            if (!(document.GetElement(typeId) is TextNoteType)) throw new Exceptions.ArgumentException("typeId is not a text note type.");
            var t = (TextNote)document.Add(new TextNote());
            t.OwnerViewId = viewId;
            t.location = new LocationPoint(t, position);
            t.LookupParameter("Text").Set(text);
            t.SetTypeId(typeId);
            return t;
        }
    }
}
