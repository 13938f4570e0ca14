// Part of the stand-in for Revit's API: MEP curves (ducts, pipes), connectors, duct sizes, MEP system types, spaces and zones.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>Stand-in: a duct or pipe with a connector at each end of its location curve.</summary>
    public class MEPCurve : Element
    {
        internal MEPCurve() { }

        public ConnectorManager ConnectorManager
        {
            get
            {
                var set = new ConnectorSet();
                var c = (location as LocationCurve)?.Curve;
                if (c != null) { set.items.Add(new Connector(c.GetEndPoint(0))); set.items.Add(new Connector(c.GetEndPoint(1))); }
                return new ConnectorManager(set);
            }
        }

        internal static T Create<T>(Document document, T curve, ElementId systemTypeId, ElementId typeId, ElementId levelId, XYZ start, XYZ end) where T : MEPCurve
        {
            if (!(document.GetElement(levelId) is Level)) throw new Exceptions.ArgumentException("levelId is not a level.");
            document.Add(curve);
            curve.location = new LocationCurve(curve, Line.CreateBound(start, end));
            curve.LevelId = levelId;
            curve.SetTypeId(typeId);
            return curve;
        }
    }

    public class Connector
    {
        internal Connector(XYZ origin) { Origin = origin; }
        public XYZ Origin { get; }
    }

    public class ConnectorSet : IEnumerable
    {
        internal readonly List<Connector> items = new List<Connector>();
        public int Size => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ConnectorManager
    {
        internal ConnectorManager(ConnectorSet connectors) { Connectors = connectors; }
        public ConnectorSet Connectors { get; }
    }

    /// <summary>Base of the piping and duct system types.</summary>
    public class MEPSystemType : ElementType
    {
        internal MEPSystemType() { }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : SpatialElement
    {
        internal Space() { category = BuiltInCategory.OST_MEPSpaces; }
    }

    public class Zone : Element
    {
        internal Zone() { category = BuiltInCategory.OST_HVAC_Zones; }
    }

    public enum DuctShape { Round, Rectangular, Oval }

    public class Duct : MEPCurve
    {
        internal Duct() { category = BuiltInCategory.OST_DuctCurves; }

        public static Duct Create(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            Create(document, new Duct(), systemTypeId, ductTypeId, levelId, startPoint, endPoint);
    }

    public class DuctSizes : List<double> { internal DuctSizes() { } }

    public class DuctSizeSettings
    {
        readonly Dictionary<DuctShape, DuctSizes> sizes = new Dictionary<DuctShape, DuctSizes>();

        public DuctSizes this[DuctShape ductShape]
        {
            get
            {
                DuctSizes s;
                if (!sizes.TryGetValue(ductShape, out s)) sizes[ductShape] = s = new DuctSizes();
                return s;
            }
        }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class Pipe : MEPCurve
    {
        internal Pipe() { category = BuiltInCategory.OST_PipeCurves; }

        public static Pipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            Create(document, new Pipe(), systemTypeId, pipeTypeId, levelId, startPoint, endPoint);

        public static Pipe Create(Document document, ElementId pipeTypeId, ElementId levelId, Connector startConnector, Connector endConnector) =>
            Create(document, new Pipe(), ElementId.InvalidElementId, pipeTypeId, levelId, startConnector.Origin, endConnector.Origin);
    }
}
