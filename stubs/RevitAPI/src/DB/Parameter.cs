// Part of the stand-in for Revit's API: parameters, values stored on an element by name and by BuiltInParameter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public abstract class Definition
    {
        internal Definition(string name) { Name = name; }
        public string Name { get; }
        public BuiltInParameterGroup ParameterGroup { get; internal set; } = BuiltInParameterGroup.INVALID;
        /// <summary>Stand-in: from the storage type; an id parameter named for a material is a Material parameter.</summary>
        public ParameterType ParameterType { get; internal set; }
        /// <summary>The group under its older name (ParameterGroup).</summary>
        public BuiltInParameterGroup BuiltInParameterGroup => ParameterGroup;
    }

    public class InternalDefinition : Definition
    {
        internal InternalDefinition(string name, BuiltInParameter id) : base(name) { BuiltInParameter = id; }
        public BuiltInParameter BuiltInParameter { get; }
    }

    public class Parameter
    {
        internal object value;

        internal Parameter(Element element, string name, BuiltInParameter id, StorageType storage, object value)
        {
            Element = element; Definition = new InternalDefinition(name, id); StorageType = storage; this.value = value;
            Definition.ParameterType = storage == StorageType.String ? ParameterType.Text : storage == StorageType.Integer ? ParameterType.Integer
                : storage == StorageType.Double ? ParameterType.Number
                : name.Contains("Material") || id.ToString().Contains("MATERIAL") ? ParameterType.Material : ParameterType.Invalid;
        }

        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; internal set; }
        public bool HasValue => value != null;
        /// <summary>A shared parameter's GUID (the model file's guid attribute); Guid.Empty for others.</summary>
        public Guid GUID { get; internal set; }
        public bool IsShared => GUID != Guid.Empty;
        /// <summary>A built-in parameter's id; the parameter elements of project and shared parameters are not kept here,
        /// so theirs is InvalidElementId.</summary>
        public ElementId Id => BuiltInParameter != BuiltInParameter.INVALID ? new ElementId(BuiltInParameter) : ElementId.InvalidElementId;
        internal BuiltInParameter BuiltInParameter => ((InternalDefinition)Definition).BuiltInParameter;

        public string AsString() => StorageType == StorageType.String ? (string)value : null;
        public double AsDouble() => StorageType == StorageType.Double && value != null ? (double)value : 0;
        public int AsInteger() => StorageType == StorageType.Integer && value != null ? (int)value : 0;

        public ElementId AsElementId() =>
            StorageType == StorageType.ElementId && value != null ? (ElementId)value : ElementId.InvalidElementId;

        /// <summary>The value as text; numbers are shown in internal units, an id as the name of its element.</summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double: return AsDouble().ToString(CultureInfo.InvariantCulture);
                case StorageType.Integer: return AsInteger().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId: return Element.Document?.GetElement(AsElementId())?.Name;
                default: return AsString();
            }
        }

        public bool Set(string value) => Assign(StorageType.String, value);
        public bool Set(double value) => Assign(StorageType.Double, value);
        public bool Set(int value) => Assign(StorageType.Integer, value);
        public bool Set(ElementId value) => Assign(StorageType.ElementId, value);

        /// <summary>Stand-in: numbers are read in internal units (as AsValueString shows them); text and ids are refused.</summary>
        public bool SetValueString(string valueString)
        {
            double d;
            int i;
            if (StorageType == StorageType.Double && double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return !IsReadOnly && Set(d);
            if (StorageType == StorageType.Integer && int.TryParse(valueString, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return !IsReadOnly && Set(i);
            return false;
        }

        bool Assign(StorageType storage, object v)
        {
            Element.document?.CheckModifiable();
            if (IsReadOnly) throw new Exceptions.InvalidOperationException("The parameter is read-only.");
            if (storage != StorageType) return false;
            value = v;
            return true;
        }
    }

    /// <summary>The parameters of an element.</summary>
    public class ParameterSet : IEnumerable
    {
        readonly List<Parameter> items;
        internal ParameterSet(IEnumerable<Parameter> parameters) { items = new List<Parameter>(parameters); }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>An element's parameters by name.</summary>
    public class ParameterMap : IEnumerable
    {
        readonly List<Parameter> items;
        internal ParameterMap(IEnumerable<Parameter> parameters) { items = new List<Parameter>(parameters); }
        public int Size => items.Count;
        public bool Contains(string key) => items.Exists(p => p.Definition.Name == key);
        public Parameter get_Item(string key) => items.Find(p => p.Definition.Name == key);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
