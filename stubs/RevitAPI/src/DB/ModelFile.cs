// Part of the stand-in for Revit's API: the stand-in's own plain XML model file (Document.Load, SaveModel).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>Stand-in: opens a model file written by SaveModel; elements are recreated as their named class.</summary>
        public static Document Load(string path)
        {
            // Revit opens a document with Application.OpenDocumentFile from its own project or
            // family file, and Document has no static Load; here a plain XML file is parsed, and
            // each element row is rebuilt by reflection as the class it names.
            XElement root = XDocument.Load(path).Root;
            var doc = new Document(false) { loading = true };
            doc.Title = (string)root.Attribute("title") ?? Path.GetFileNameWithoutExtension(path);
            doc.IsFamilyDocument = (string)root.Attribute("family") == "true";
            if (doc.IsFamilyDocument) doc.FamilyManager = FamilyManager.Read(root);
            doc.PathName = Path.GetFullPath(path);
            foreach (XElement b in root.Elements("binding"))
                doc.bindings.Add(new KeyValuePair<XElement, BuiltInCategory[]>(b, ((string)b.Attribute("categories")).Split(' ')
                    .Select(c => (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), c)).ToArray()));
            foreach (XElement x in root.Elements("element"))
            {
                string cls = (string)x.Attribute("class");
                Type type = typeof(Element).Assembly.GetTypes().FirstOrDefault(t => t.Name == cls && typeof(Element).IsAssignableFrom(t));
                if (type == null) throw new Exceptions.ArgumentException("Unknown element class in model file: " + cls);
                var e = doc.Put((Element)Activator.CreateInstance(type, true), (int)x.Attribute("id"));
                e.Name = (string)x.Attribute("name") ?? "";
                if (x.Attribute("category") != null) e.category = (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)x.Attribute("category"));
                if (x.Attribute("level") != null) e.LevelId = new ElementId((int)x.Attribute("level"));
                if (x.Attribute("view") != null) e.OwnerViewId = new ElementId((int)x.Attribute("view"));
                if (x.Attribute("type") != null) e.SetTypeId(new ElementId((int)x.Attribute("type")));
                if (x.Attribute("familyId") != null) ((FamilySymbol)e).familyId = new ElementId((int)x.Attribute("familyId"));
                e.pinned = (string)x.Attribute("pinned") == "true";
                if (x.Attribute("hidden") != null)
                    ((View)e).hidden = new HashSet<ElementId>(((string)x.Attribute("hidden")).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(i => new ElementId(int.Parse(i))));
                if (x.Attribute("viewFamily") != null) ((ViewFamilyType)e).ViewFamily = (ViewFamily)Enum.Parse(typeof(ViewFamily), (string)x.Attribute("viewFamily"));
                if (x.Attribute("kind") != null) ((WallType)e).Kind = (WallKind)Enum.Parse(typeof(WallKind), (string)x.Attribute("kind"));
                if (x.Attribute("masking") != null) ((FilledRegion)e).IsMasking = (string)x.Attribute("masking") == "true";
                if (x.Attribute("host") != null) ((FamilyInstance)e).hostId = new ElementId((int)x.Attribute("host"));
                if (x.Attribute("lineStyle") != null) ((CurveElement)e).lineStyleId = new ElementId((int)x.Attribute("lineStyle"));
                if (x.Attribute("placement") != null) ((Family)e).FamilyPlacementType = (FamilyPlacementType)Enum.Parse(typeof(FamilyPlacementType), (string)x.Attribute("placement"));
                XElement c = x.Element("curve"), p = x.Element("point"), pl = x.Element("plane");
                if (e is Floor) ((Floor)e).boundary.AddRange(x.Elements("curve").Select(ReadCurve));
                else if (c != null) e.location = new LocationCurve(e, ReadCurve(c));
                foreach (XElement loop in x.Elements("loop"))
                {
                    if (e is FilledRegion) ((FilledRegion)e).boundaries.Add(CurveLoop.Create(loop.Elements("curve").Select(ReadCurve).ToList()));
                    else ((SpatialElement)e).boundary.Add(loop.Elements("curve").Select(lc => new BoundarySegment(ReadCurve(lc),
                        lc.Attribute("element") == null ? ElementId.InvalidElementId : new ElementId((int)lc.Attribute("element")))).ToList());
                }
                if (p != null) e.location = new LocationPoint(e, Xyz(p, "x", "y", "z"));
                if (e is Opening) e.location = new Location { owner = e };
                if (x.Attribute("viewType") != null) ((View)e).plainViewType = (ViewType)Enum.Parse(typeof(ViewType), (string)x.Attribute("viewType"));
                if (e is Opening) foreach (XElement oc in x.Elements("curve")) ((Opening)e).BoundaryCurves.Append(ReadCurve(oc));
                if (pl != null) ((SketchPlane)e).plane = Plane.CreateByOriginAndBasis(Xyz(pl, "ox", "oy", "oz"), Xyz(pl, "xx", "xy", "xz"), Xyz(pl, "yx", "yy", "yz"));
                foreach (XElement px in x.Elements("param")) ReadParam(e, px);
                if (x.Element("schedule") != null) ((ViewSchedule)e).ReadDefinition(x.Element("schedule"));
            }
            if (root.Attribute("activeView") != null) doc.activeViewId = new ElementId((int)root.Attribute("activeView"));
            doc.loading = false;
            return doc;
        }

        /// <summary>Stand-in: writes the model as plain XML that Load reads back.</summary>
        public void SaveModel(string path)
        {
            var root = new XElement("model", new XAttribute("title", Title), new XAttribute("family", IsFamilyDocument ? "true" : "false"),
                new XAttribute("activeView", activeViewId.IntegerValue), FamilyManager?.Write(), bindings.Select(b => b.Key));
            foreach (Element e in elements.Values)
            {
                var x = new XElement("element", new XAttribute("id", e.Id.IntegerValue), new XAttribute("class", e.GetType().Name),
                    new XAttribute("name", e.Name ?? ""));
                if (e.category != BuiltInCategory.INVALID) x.Add(new XAttribute("category", e.category));
                if (e.LevelId.IntegerValue != -1) x.Add(new XAttribute("level", e.LevelId.IntegerValue));
                if (e.OwnerViewId.IntegerValue != -1) x.Add(new XAttribute("view", e.OwnerViewId.IntegerValue));
                if (e.GetTypeId().IntegerValue != -1) x.Add(new XAttribute("type", e.GetTypeId().IntegerValue));
                if (e is FamilySymbol) x.Add(new XAttribute("familyId", ((FamilySymbol)e).familyId.IntegerValue));
                if (e.pinned) x.Add(new XAttribute("pinned", "true"));
                if ((e as WallType)?.Kind > WallKind.Basic) x.Add(new XAttribute("kind", ((WallType)e).Kind));
                if ((e as View)?.hidden.Count > 0) x.Add(new XAttribute("hidden", string.Join(" ", ((View)e).hidden.Select(i => i.IntegerValue))));
                if (e is ViewFamilyType) x.Add(new XAttribute("viewFamily", ((ViewFamilyType)e).ViewFamily));
                if (e is FilledRegion) x.Add(new XAttribute("masking", ((FilledRegion)e).IsMasking ? "true" : "false"));
                if ((e as FamilyInstance)?.hostId.IntegerValue > 0) x.Add(new XAttribute("host", ((FamilyInstance)e).hostId.IntegerValue));
                if (e is Family) x.Add(new XAttribute("placement", ((Family)e).FamilyPlacementType));
                if ((e as CurveElement)?.lineStyleId.IntegerValue > 0) x.Add(new XAttribute("lineStyle", ((CurveElement)e).lineStyleId.IntegerValue));
                var lc = e.location as LocationCurve;
                if (lc != null) x.Add(WriteCurve(lc.Curve));
                if (e is Floor) x.Add(((Floor)e).boundary.Select(WriteCurve));
                if (e is FilledRegion) x.Add(((FilledRegion)e).boundaries.Select(l => new XElement("loop", l.Select(WriteCurve))));
                if (e is SpatialElement)
                    x.Add(((SpatialElement)e).boundary.Select(l => new XElement("loop", l.Select(s =>
                    {
                        XElement cx = WriteCurve(s.GetCurve());
                        if (s.ElementId != ElementId.InvalidElementId) cx.Add(new XAttribute("element", s.ElementId.IntegerValue));
                        return cx;
                    }))));
                var lp = e.location as LocationPoint;
                if (lp != null) x.Add(new XElement("point", Attrs(lp.Point, "x", "y", "z")));
                var sp = e as SketchPlane;
                if (sp != null)
                    x.Add(new XElement("plane", Attrs(sp.plane.Origin, "ox", "oy", "oz"), Attrs(sp.plane.XVec, "xx", "xy", "xz"),
                        Attrs(sp.plane.YVec, "yx", "yy", "yz")));
                foreach (Parameter p in e.parameters.Where(p => p.BuiltInParameter != BuiltInParameter.ELEM_TYPE_PARAM))
                    x.Add(new XElement("param", new XAttribute("name", p.Definition.Name),
                        p.BuiltInParameter != BuiltInParameter.INVALID ? new XAttribute("bip", p.BuiltInParameter) : null,
                        new XAttribute("type", p.StorageType), new XAttribute("value", Text(p)),
                        p.IsShared ? new XAttribute("guid", p.GUID) : null));
                if (e is ViewSchedule) x.Add(((ViewSchedule)e).WriteDefinition());
                root.Add(x);
            }
            new XDocument(root).Save(path);
        }

        /// <summary>The model file's project parameters: a binding (a param row with the categories it is bound to) gives each
        /// new element of those categories the parameter, with the binding's value as its start.</summary>
        readonly List<KeyValuePair<XElement, BuiltInCategory[]>> bindings = new List<KeyValuePair<XElement, BuiltInCategory[]>>();

        void Bind(Element e)
        {
            foreach (var b in bindings.Where(b => b.Value.Contains(e.category) && !(e is ElementType))) ReadParam(e, b.Key);
        }

        /// <summary>A curve row: kind="line" with its ends, or kind="arc" with centre, radius, angles and axes.</summary>
        static Curve ReadCurve(XElement c) =>
            (string)c.Attribute("kind") == "arc"
                ? (Curve)Arc.Create(Xyz(c, "cx", "cy", "cz"), (double)c.Attribute("radius"), (double)c.Attribute("start"),
                    (double)c.Attribute("end"), Xyz(c, "xx", "xy", "xz"), Xyz(c, "yx", "yy", "yz"))
                : Line.CreateBound(Xyz(c, "x0", "y0", "z0"), Xyz(c, "x1", "y1", "z1"));

        static XElement WriteCurve(Curve curve) =>
            curve is Arc
                ? new XElement("curve", new XAttribute("kind", "arc"), Attrs(((Arc)curve).Center, "cx", "cy", "cz"),
                    new XAttribute("radius", ((Arc)curve).Radius), new XAttribute("start", curve.GetEndParameter(0)),
                    new XAttribute("end", curve.GetEndParameter(1)), Attrs(((Arc)curve).XDirection, "xx", "xy", "xz"),
                    Attrs(((Arc)curve).YDirection, "yx", "yy", "yz"))
                : new XElement("curve", new XAttribute("kind", "line"), Attrs(curve.GetEndPoint(0), "x0", "y0", "z0"),
                    Attrs(curve.GetEndPoint(1), "x1", "y1", "z1"));

        static void ReadParam(Element e, XElement x)
        {
            string name = (string)x.Attribute("name"), text = (string)x.Attribute("value") ?? "";
            var bip = x.Attribute("bip") == null ? BuiltInParameter.INVALID : (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)x.Attribute("bip"));
            var storage = x.Attribute("type") == null ? StorageType.String : (StorageType)Enum.Parse(typeof(StorageType), (string)x.Attribute("type"));
            Parameter p = (bip != BuiltInParameter.INVALID ? e.get_Parameter(bip) : e.LookupParameter(name)) ?? e.AddParameter(name, bip, storage, null);
            if (x.Attribute("guid") != null) p.GUID = new Guid((string)x.Attribute("guid"));
            switch (p.StorageType)
            {
                case StorageType.Double: p.value = double.Parse(text, CultureInfo.InvariantCulture); break;
                case StorageType.Integer: p.value = int.Parse(text, CultureInfo.InvariantCulture); break;
                case StorageType.ElementId: p.value = new ElementId(int.Parse(text, CultureInfo.InvariantCulture)); break;
                default: p.value = text; break;
            }
        }

        static string Text(Parameter p)
        {
            switch (p.StorageType)
            {
                case StorageType.Double: return p.AsDouble().ToString("R", CultureInfo.InvariantCulture);
                case StorageType.Integer: return p.AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return p.AsElementId().IntegerValue.ToString(CultureInfo.InvariantCulture);
                default: return p.AsString() ?? "";
            }
        }

        static XYZ Xyz(XElement x, string a, string b, string c) => new XYZ(
            double.Parse((string)x.Attribute(a), CultureInfo.InvariantCulture),
            double.Parse((string)x.Attribute(b), CultureInfo.InvariantCulture),
            double.Parse((string)x.Attribute(c), CultureInfo.InvariantCulture));

        static XAttribute[] Attrs(XYZ p, string a, string b, string c) => new[]
        {
            new XAttribute(a, p.X.ToString("R", CultureInfo.InvariantCulture)),
            new XAttribute(b, p.Y.ToString("R", CultureInfo.InvariantCulture)),
            new XAttribute(c, p.Z.ToString("R", CultureInfo.InvariantCulture)),
        };
    }
}
