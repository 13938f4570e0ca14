// Part of the stand-in for Revit's API: the family manager of a family document (its parameters and their values).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FamilyParameter
    {
        internal object value;
        internal FamilyParameter(string name, BuiltInParameterGroup group) { Definition = new InternalDefinition(name, BuiltInParameter.INVALID) { ParameterGroup = group }; }
        public Definition Definition { get; }
    }

    public class FamilyParameterSet : IEnumerable
    {
        readonly List<FamilyParameter> items;
        internal FamilyParameterSet(IEnumerable<FamilyParameter> parameters) { items = parameters.ToList(); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>Stand-in: the parameters of a family document. No family document can be opened here (Document.EditFamily
    /// refuses), so none is made; the members keep what they are given.</summary>
    public class FamilyManager
    {
        readonly Document document;
        readonly List<FamilyParameter> parameters = new List<FamilyParameter>();
        internal FamilyManager(Document document) { this.document = document; }

        public FamilyParameterSet Parameters => new FamilyParameterSet(parameters);

        public FamilyParameter AddParameter(string parameterName, BuiltInParameterGroup parameterGroup, ParameterType parameterType, bool isInstance)
        {
            document.CheckModifiable();
            var p = new FamilyParameter(parameterName, parameterGroup);
            parameters.Add(p);
            return p;
        }

        public void Set(FamilyParameter familyParameter, string value) => Assign(familyParameter, value);
        public void Set(FamilyParameter familyParameter, double value) => Assign(familyParameter, value);
        public void Set(FamilyParameter familyParameter, int value) => Assign(familyParameter, value);
        public void Set(FamilyParameter familyParameter, ElementId value) => Assign(familyParameter, value);

        void Assign(FamilyParameter p, object value)
        {
            document.CheckModifiable();
            p.value = value;
        }
    }
}
