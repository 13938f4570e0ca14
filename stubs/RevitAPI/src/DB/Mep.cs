// Part of the stand-in for Revit's API: MEP curves (ducts, pipes) and their types, connectors, the MEP model of family instances, duct sizes, MEP system types, spaces and zones.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>Stand-in: a duct or pipe with a connector at each end of its location curve.</summary>
    public class MEPCurve : Element
    {
        internal MEPCurve()
        {
            AddParameter("System Abbreviation", BuiltInParameter.RBS_DUCT_SYSTEM_ABBREVIATION_PARAM, StorageType.String, "");
            AddParameter("System Type", BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM, StorageType.ElementId, ElementId.InvalidElementId);
        }

        Connector[] ends;

        /// <summary>The two end connectors, each at its end of the current curve.</summary>
        public ConnectorManager ConnectorManager
        {
            get
            {
                var set = new ConnectorSet();
                if ((location as LocationCurve)?.Curve != null)
                {
                    if (ends == null) ends = new[] { new Connector(this, 0), new Connector(this, 1) };
                    set.items.AddRange(ends);
                }
                return new ConnectorManager(set);
            }
        }

        public double Diameter
        {
            get { return get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM)?.AsDouble() ?? 0; }
            set { get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).Set(value); }
        }

        public Level ReferenceLevel => document.GetElement(LevelId) as Level;

        /// <summary>Stand-in: the system the curve belongs to, standing for its system type ("System Type"); null without one.</summary>
        public MEPSystem MEPSystem
        {
            // Each read builds a new MEPSystem that is never added to the document, so two reads
            // give different objects; Revit returns the system element that the curve belongs to.
            get
            {
                var typeId = get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM).AsElementId();
                return document.GetElement(typeId) is MEPSystemType ? new MEPSystem(document, typeId) : null;
            }
        }
        public double Width => get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM)?.AsDouble() ?? 0;
        public double Height => get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM)?.AsDouble() ?? 0;

        /// <summary>
        /// Only the level is checked here; Revit's Create also rejects a system type or curve type
        /// of the wrong kind.
        /// </summary>
        internal static T Create<T>(Document document, T curve, ElementId systemTypeId, ElementId typeId, ElementId levelId, XYZ start, XYZ end) where T : MEPCurve
        {
            if (!(document.GetElement(levelId) is Level)) throw new Exceptions.ArgumentException("levelId is not a level.");
            document.Add(curve);
            curve.location = new LocationCurve(curve, Line.CreateBound(start, end));
            curve.LevelId = levelId;
            curve.SetTypeId(typeId);
            curve.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM).value = systemTypeId;
            return curve;
        }
    }

    public enum ConnectorProfileType { Invalid = -1, Round = 0, Rectangular = 1, Oval = 2 }

    /// <summary>Stand-in: the system of an MEP curve, known by its system type.</summary>
    public class MEPSystem : Element
    {
        internal MEPSystem(Document document, ElementId systemTypeId) { this.document = document; SetTypeId(systemTypeId); }
    }

    public enum ConnectorType { Invalid = 0, End = 1, Curve = 2, Physical = 3, Reference = 4, Logical = 8, MasterSurface = 16, NodeReference = 32, AnyEnd = 129 }

    /// <summary>Stand-in: an end connector of a duct or pipe. Joining connectors (and fittings) is not modelled, so a
    /// connector has no references.</summary>
    public class Connector
    {
        readonly int end = -1;
        readonly XYZ origin;

        internal Connector(XYZ origin) { this.origin = origin; ConnectorType = ConnectorType.End; }
        internal Connector(Element owner, int end) { Owner = owner; this.end = end; ConnectorType = ConnectorType.End; }

        public XYZ Origin => end < 0 ? origin : ((LocationCurve)Owner.Location).Curve.GetEndPoint(end);
        public Element Owner { get; }
        public ConnectorType ConnectorType { get; }

        /// <summary>Stand-in: a duct with a width is rectangular, other curves are round.</summary>
        public ConnectorProfileType Shape => (Owner as MEPCurve)?.Width > 0 ? ConnectorProfileType.Rectangular : ConnectorProfileType.Round;
        public double Width => (Owner as MEPCurve)?.Width ?? 0;
        public double Height => (Owner as MEPCurve)?.Height ?? 0;
        public double Radius => ((Owner as MEPCurve)?.Diameter ?? 0) / 2;

        /// <summary>The connectors joined to this one: none here.</summary>
        public ConnectorSet AllRefs => new ConnectorSet();
    }

    public class ConnectorSet : IEnumerable
    {
        internal readonly List<Connector> items = new List<Connector>();
        public int Size => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
        public ConnectorSetIterator ForwardIterator() => new ConnectorSetIterator(items);
    }

    public class ConnectorSetIterator : IEnumerator
    {
        readonly List<Connector> items;
        int index = -1;
        internal ConnectorSetIterator(List<Connector> items) { this.items = items; }
        public object Current => items[index];
        public bool MoveNext() => ++index < items.Count;
        public void Reset() => index = -1;
    }

    public class ConnectorManager
    {
        internal ConnectorManager(ConnectorSet connectors) { Connectors = connectors; }
        public ConnectorSet Connectors { get; }
    }

    /// <summary>The MEP part of a family instance: its connectors (a fitting's, kept on the instance); null connectors for others.</summary>
    public class MEPModel
    {
        internal MEPModel(ConnectorManager connectorManager) { ConnectorManager = connectorManager; }
        public ConnectorManager ConnectorManager { get; }
    }

    public enum MEPSystemClassification
    {
        UndefinedSystemClassification = 0, SupplyAir = 1, ReturnAir = 2, ExhaustAir = 3, SupplyHydronic = 7, ReturnHydronic = 8,
        DomesticHotWater = 9, DomesticColdWater = 10, Sanitary = 11, Vent = 12, Storm = 13, FireProtectWet = 19, FireProtectDry = 20,
        FireProtectPreaction = 21, FireProtectOther = 22, OtherPipe = 23, PowerCircuit = 24, Fitting = 25, Global = 26,
        DataCircuit = 27, CommunicationCircuit = 28, Controls = 29, SecurityCircuit = 30, FireAlarmCircuit = 31, NurseCallCircuit = 32,
        Other = 33
    }

    /// <summary>Base of the piping and duct system types: classification, abbreviation and graphics, kept as given.
    /// Stand-in: SystemClassification can be set, as this project's code does.</summary>
    public class MEPSystemType : ElementType
    {
        internal MEPSystemType() { }

        Color lineColor = Color.InvalidColorValue;
        MEPSystemClassification classification;
        ElementId linePatternId = ElementId.InvalidElementId;
        int lineWeight = -1;

        public MEPSystemClassification SystemClassification
        {
            get { return classification; }
            set { document?.CheckModifiable(); classification = value; }
        }

        public string Abbreviation
        {
            get { return LookupParameter("Abbreviation")?.AsString() ?? ""; }
            set { (LookupParameter("Abbreviation") ?? AddParameter("Abbreviation", BuiltInParameter.INVALID, StorageType.String, "")).Set(value); }
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { document?.CheckModifiable(); lineColor = value; }
        }

        public ElementId LinePatternId
        {
            get { return linePatternId; }
            set { document?.CheckModifiable(); linePatternId = value; }
        }

        public int LineWeight
        {
            get { return lineWeight; }
            set { document?.CheckModifiable(); lineWeight = value; }
        }

        internal override object SaveExtra() => new object[] { base.SaveExtra(), lineColor, classification, linePatternId, lineWeight };

        internal override void RestoreExtra(object state)
        {
            var s = (object[])state;
            base.RestoreExtra(s[0]);
            lineColor = (Color)s[1]; classification = (MEPSystemClassification)s[2]; linePatternId = (ElementId)s[3]; lineWeight = (int)s[4];
        }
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
        internal Duct()
        {
            category = BuiltInCategory.OST_DuctCurves;
            AddParameter("Width", BuiltInParameter.RBS_CURVE_WIDTH_PARAM, StorageType.Double, 0.0);
            AddParameter("Height", BuiltInParameter.RBS_CURVE_HEIGHT_PARAM, StorageType.Double, 0.0);
        }

        public static Duct Create(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            Create(document, new Duct(), systemTypeId, ductTypeId, levelId, startPoint, endPoint);
    }

    public class DuctType : MEPCurveType
    {
        internal DuctType() { category = BuiltInCategory.OST_DuctCurves; }
    }

    public class MechanicalSystemType : MEPSystemType
    {
        internal MechanicalSystemType() { category = BuiltInCategory.OST_DuctSystem; }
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
        internal Pipe()
        {
            category = BuiltInCategory.OST_PipeCurves;
            AddParameter("Diameter", BuiltInParameter.RBS_PIPE_DIAMETER_PARAM, StorageType.Double, 0.0);
            AddParameter("Slope", BuiltInParameter.RBS_PIPE_SLOPE, StorageType.Double, 0.0);
            AddParameter("Assembly Code", BuiltInParameter.UNIFORMAT_CODE, StorageType.String, "");
        }

        public PipeType PipeType
        {
            get { return document.GetElement(GetTypeId()) as PipeType; }
            set { document.CheckModifiable(); SetTypeId(value.Id); }
        }

        public static Pipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            Create(document, new Pipe(), systemTypeId, pipeTypeId, levelId, startPoint, endPoint);

        /// <summary>
        /// Here only the connectors' origins are used and the system type is left invalid; Revit
        /// connects the new pipe to both connectors.
        /// </summary>
        public static Pipe Create(Document document, ElementId pipeTypeId, ElementId levelId, Connector startConnector, Connector endConnector) =>
            Create(document, new Pipe(), ElementId.InvalidElementId, pipeTypeId, levelId, startConnector.Origin, endConnector.Origin);
    }

    public class PipeType : MEPCurveType
    {
        internal PipeType() { category = BuiltInCategory.OST_PipeCurves; }
    }

    public class PipingSystemType : MEPSystemType
    {
        internal PipingSystemType() { category = BuiltInCategory.OST_PipingSystem; }
    }
}
