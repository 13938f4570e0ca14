// Part of the stand-in for Revit's API: line subclasses, the curve-element filter, fill and line patterns and text notes (with their
// alignment, width and leaders).
using System.Collections.Generic;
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

    /// <summary>A named line pattern.</summary>
    public class LinePatternElement : Element
    {
        internal LinePatternElement() { category = BuiltInCategory.OST_LinePatterns; }
    }

    public class TextNote : Element
    {
        internal TextNote()
        {
            category = BuiltInCategory.OST_TextNotes;
            AddParameter("Text", BuiltInParameter.INVALID, StorageType.String, "");
        }

        HorizontalTextAlignment horizontal = HorizontalTextAlignment.Left;
        VerticalTextAlignment vertical = VerticalTextAlignment.Top;
        double width;
        List<Leader> leaders = new List<Leader>();

        public string Text
        {
            get { return LookupParameter("Text").AsString(); }
            set { document.CheckModifiable(); LookupParameter("Text").Set(value); }
        }

        /// <summary>Old API member: the note's type.</summary>
        public TextNoteType Symbol
        {
            get { return (TextNoteType)document.GetElement(GetTypeId()); }
            set { document.CheckModifiable(); SetTypeId(value.Id); }
        }

        public XYZ Coord
        {
            get { return ((LocationPoint)location).Point; }
            set { ((LocationPoint)location).Point = value; }
        }

        public HorizontalTextAlignment HorizontalAlignment
        {
            get { return horizontal; }
            set { document.CheckModifiable(); horizontal = value; }
        }

        public VerticalTextAlignment VerticalAlignment
        {
            get { return vertical; }
            set { document.CheckModifiable(); vertical = value; }
        }

        /// <summary>The note's width in paper feet. Stand-in: a new note is as wide as its longest line, each character taken
        /// as wide as the type's text size times its width factor (text layout is Revit's kernel work).</summary>
        public double Width
        {
            get { return width; }
            set { document.CheckModifiable(); width = value; }
        }

        public int LeaderCount => leaders.Count;
        public IList<Leader> GetLeaders() => leaders.ToList();

        /// <summary>Stand-in: the leader starts at the note's position; its end and elbow are set by the caller.</summary>
        public Leader AddLeader(TextNoteLeaderTypes leaderType)
        {
            document.CheckModifiable();
            var leader = new Leader(this);
            leaders.Add(leader);
            return leader;
        }

        internal override object SaveExtra() =>
            new object[] { base.SaveExtra(), horizontal, vertical, width, leaders.Select(l => new[] { l.end, l.elbow }).ToList(), leaders.ToList() };

        internal override void RestoreExtra(object state)
        {
            var s = (object[])state;
            base.RestoreExtra(s[0]);
            horizontal = (HorizontalTextAlignment)s[1]; vertical = (VerticalTextAlignment)s[2]; width = (double)s[3];
            leaders = (List<Leader>)s[5];
            var points = (List<XYZ[]>)s[4];
            for (int i = 0; i < leaders.Count; i++) { leaders[i].end = points[i][0]; leaders[i].elbow = points[i][1]; }
        }

        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, ElementId typeId)
        {
            if (!(document.GetElement(viewId) is View)) throw new Exceptions.ArgumentException("viewId is not a view.");
            if (!(document.GetElement(typeId) is TextNoteType)) throw new Exceptions.ArgumentException("typeId is not a text note type.");
            var t = (TextNote)document.Add(new TextNote());
            t.OwnerViewId = viewId;
            t.location = new LocationPoint(t, position);
            t.LookupParameter("Text").Set(text);
            t.SetTypeId(typeId);
            var type = (TextNoteType)document.GetElement(typeId);
            double scale = type.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();
            t.width = (text ?? "").Split('\r', '\n').Max(l => l.Length) * type.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * scale;
            return t;
        }

        /// <summary>A note with the options' type and alignments. Stand-in: the rotation is not kept.</summary>
        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, TextNoteOptions options)
        {
            var t = Create(document, viewId, position, text, options.TypeId);
            t.horizontal = options.HorizontalAlignment;
            t.vertical = options.VerticalAlignment;
            return t;
        }

        /// <summary>A note of the given width with the options' type and alignments. Stand-in: the rotation is not kept.</summary>
        public static TextNote Create(Document document, ElementId viewId, XYZ position, double width, string text, TextNoteOptions options)
        {
            if (width <= 0) throw new Exceptions.ArgumentException("width must be positive.");
            var t = Create(document, viewId, position, text, options.TypeId);
            t.width = width;
            t.horizontal = options.HorizontalAlignment;
            t.vertical = options.VerticalAlignment;
            return t;
        }
    }

    public enum HorizontalTextAlignment { Left, Center, Right }

    /// <summary>The options of a new text note: its type, alignments and rotation.</summary>
    public class TextNoteOptions
    {
        public TextNoteOptions(ElementId typeId) { TypeId = typeId; }

        public ElementId TypeId { get; set; }
        public HorizontalTextAlignment HorizontalAlignment { get; set; } = HorizontalTextAlignment.Left;
        public VerticalTextAlignment VerticalAlignment { get; set; } = VerticalTextAlignment.Top;
        public double Rotation { get; set; }
    }

    public enum VerticalTextAlignment { Top, Middle, Bottom }

    public enum TextNoteLeaderTypes { TNLT_STRAIGHT_L, TNLT_STRAIGHT_R, TNLT_ARC_L, TNLT_ARC_R }

    /// <summary>The old text alignment flags, one bit each.</summary>
    [System.Flags]
    public enum TextAlignFlags
    {
        TEF_ALIGN_LEFT = 64, TEF_ALIGN_CENTER = 128, TEF_ALIGN_RIGHT = 256,
        TEF_ALIGN_TOP = 512, TEF_ALIGN_BOTTOM = 1024, TEF_ALIGN_MIDDLE = 2048,
    }

    /// <summary>A text note's leader: from its anchor on the note through the elbow to the end.</summary>
    public class Leader
    {
        readonly TextNote note;
        internal XYZ end, elbow;

        internal Leader(TextNote note)
        {
            this.note = note; end = elbow = note.Coord;
        }

        public XYZ Anchor => note.Coord;

        public XYZ End
        {
            get { return end; }
            set { note.Document.CheckModifiable(); end = value; }
        }

        public XYZ Elbow
        {
            get { return elbow; }
            set { note.Document.CheckModifiable(); elbow = value; }
        }
    }
}
