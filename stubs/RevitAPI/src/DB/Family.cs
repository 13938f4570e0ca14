// Part of the stand-in for Revit's API: the family editor (a family document's types and parameters, as its model file
// lists them) and a document's preview image, which only Revit can draw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public class FamilyParameter
    {
        internal FamilyParameter(string name, BuiltInParameterGroup group, ParameterType type, StorageType storage, string formula)
        {
            Definition = new InternalDefinition(name, BuiltInParameter.INVALID) { ParameterGroup = group, ParameterType = type };
            StorageType = storage;
            Formula = formula;
        }

        public Definition Definition { get; }
        public StorageType StorageType { get; }
        /// <summary>An instance parameter (the model file's instance="true"), else a type parameter.</summary>
        public bool IsInstance { get; internal set; }
        /// <summary>The formula, or null when the parameter has none.</summary>
        public string Formula { get; }
    }

    public class FamilyParameterSet : IEnumerable
    {
        readonly List<FamilyParameter> items;
        internal FamilyParameterSet(IEnumerable<FamilyParameter> parameters) { items = parameters.ToList(); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class FamilyTypeSet : IEnumerable
    {
        readonly List<FamilyType> items;
        internal FamilyTypeSet(IEnumerable<FamilyType> types) { items = types.ToList(); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>The types and parameters of the family that a family document edits.</summary>
    public class FamilyManager
    {
        readonly List<FamilyParameter> parameters = new List<FamilyParameter>();
        readonly List<FamilyType> types = new List<FamilyType>();
        FamilyType currentType;
        /// <summary>The family's category (the model file's category attribute), which a project that loads it gives it.</summary>
        internal BuiltInCategory category;

        internal FamilyManager() { }

        public FamilyTypeSet Types => new FamilyTypeSet(types);
        public IList<FamilyParameter> GetParameters() => parameters.ToList();
        public FamilyParameterSet Parameters => new FamilyParameterSet(parameters);

        public FamilyParameter AddParameter(string parameterName, BuiltInParameterGroup parameterGroup, ParameterType parameterType, bool isInstance)
        {
            var p = new FamilyParameter(parameterName, parameterGroup, parameterType,
                parameterType == ParameterType.Text ? StorageType.String : parameterType == ParameterType.Integer || parameterType == ParameterType.YesNo
                    ? StorageType.Integer : StorageType.Double, null) { IsInstance = isInstance };
            parameters.Add(p);
            return p;
        }

        /// <summary>Sets the parameter's value in the current type.</summary>
        public void Set(FamilyParameter familyParameter, string value) => CurrentType.values[familyParameter] = value;
        public void Set(FamilyParameter familyParameter, double value) => CurrentType.values[familyParameter] = value;
        public void Set(FamilyParameter familyParameter, int value) => CurrentType.values[familyParameter] = value;
        public void Set(FamilyParameter familyParameter, ElementId value) => CurrentType.values[familyParameter] = value;

        /// <summary>The type whose values the family shows; the first type until another is set.</summary>
        public FamilyType CurrentType
        {
            get { return currentType ?? types.FirstOrDefault(); }
            set
            {
                if (!types.Contains(value)) throw new Exceptions.ArgumentException("The type is not a type of this family.");
                currentType = value;
            }
        }

        /// <summary>Model file: familyParameter rows (name, group, type, storage, formula), then familyType rows holding
        /// value rows (param, value).</summary>
        internal static FamilyManager Read(XElement root)
        {
            var fm = new FamilyManager { category = Parse((string)root.Attribute("category"), BuiltInCategory.INVALID) };
            foreach (XElement x in root.Elements("familyParameter"))
                fm.parameters.Add(new FamilyParameter((string)x.Attribute("name"),
                    Parse((string)x.Attribute("group"), BuiltInParameterGroup.INVALID), Parse((string)x.Attribute("type"), ParameterType.Invalid),
                    Parse((string)x.Attribute("storage"), StorageType.String), (string)x.Attribute("formula")) { IsInstance = (string)x.Attribute("instance") == "true" });
            foreach (XElement x in root.Elements("familyType"))
            {
                var type = new FamilyType((string)x.Attribute("name"));
                foreach (XElement v in x.Elements("value"))
                {
                    var p = fm.parameters.FirstOrDefault(q => q.Definition.Name == (string)v.Attribute("param"));
                    if (p == null) throw new Exceptions.ArgumentException("Unknown family parameter in model file: " + (string)v.Attribute("param"));
                    type.values[p] = Value(p.StorageType, (string)v.Attribute("value"));
                }
                fm.types.Add(type);
            }
            return fm;
        }

        internal IEnumerable<XObject> Write() =>
            new XObject[] { new XAttribute("category", category) }.Concat(parameters.Select(p => new XElement("familyParameter", new XAttribute("name", p.Definition.Name),
                    new XAttribute("group", p.Definition.ParameterGroup), new XAttribute("type", p.Definition.ParameterType),
                    new XAttribute("storage", p.StorageType), p.Formula == null ? null : new XAttribute("formula", p.Formula),
                    p.IsInstance ? new XAttribute("instance", "true") : null))
                .Concat(types.Select(t => new XElement("familyType", new XAttribute("name", t.Name),
                    t.values.Select(v => new XElement("value", new XAttribute("param", v.Key.Definition.Name), new XAttribute("value", Text(v.Value))))))));

        static string Text(object value) =>
            value is ElementId ? ((ElementId)value).IntegerValue.ToString(CultureInfo.InvariantCulture)
            : value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);

        static T Parse<T>(string text, T none) where T : struct => text == null ? none : (T)Enum.Parse(typeof(T), text);

        static object Value(StorageType storage, string text)
        {
            switch (storage)
            {
                case StorageType.Double: return double.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.Integer: return int.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.ElementId: return new ElementId(int.Parse(text, CultureInfo.InvariantCulture));
                default: return text;
            }
        }
    }

    /// <summary>A document's preview image. Drawing it is Revit's work: the stand-in has no picture to give.</summary>
    public class ThumbnailImage
    {
        internal ThumbnailImage() { }

        public System.Drawing.Bitmap GetBitmap() =>
            throw new System.InvalidOperationException("Document.get_Thumbnail: drawing a preview image is Revit's work.");
    }
}
