// Part of the stand-in for Revit's API: family instances, placed symbols of a family.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}

namespace Autodesk.Revit.DB
{
    public enum FamilyPlacementType
    {
        Invalid = -1, OneLevelBased, OneLevelBasedHosted, TwoLevelsBased, ViewBased, WorkPlaneBased, CurveBased, CurveBasedDetail,
        CurveDrivenStructural, Adaptive
    }

    public class FamilyInstance : Element
    {
        internal ElementId hostId = ElementId.InvalidElementId;
        internal FamilyInstance() { }

        public FamilySymbol Symbol => document.GetElement(GetTypeId()) as FamilySymbol;
        public Structure.StructuralType StructuralType { get; internal set; }
        public Element Host => document.GetElement(hostId);
        public bool FacingFlipped { get; private set; }
        public bool HandFlipped { get; private set; }
        public bool flipFacing() { FacingFlipped = !FacingFlipped; return true; }
        public bool flipHand() { HandFlipped = !HandFlipped; return true; }
        /// <summary>Stand-in: the instance's location point (no family sets its own calculation point here).</summary>
        public XYZ GetSpatialElementCalculationPoint() => (Location as LocationPoint)?.Point;

        /// <summary>Stand-in: a fitting's or equipment's connectors are not modelled, so the MEP model has no connector manager.</summary>
        public MEPModel MEPModel => new MEPModel(null);

        /// <summary>Stand-in: a new instance of the symbol at the point, on the active view's level, in the family's category,
        /// with the instance parameters (and values) of the family's first placed instance, standing for the family's defaults.</summary>
        internal static FamilyInstance Place(Document document, XYZ location, FamilySymbol symbol, Element host, Structure.StructuralType structuralType)
        {
            if (symbol == null || !symbol.IsValidObject) throw new Exceptions.ArgumentException("The symbol is not valid.");
            var model = document.AllElements.OfType<FamilyInstance>().FirstOrDefault(f => f.Symbol?.familyId == symbol.familyId);
            var fi = new FamilyInstance { category = symbol.category };
            document.Add(fi);
            fi.StructuralType = structuralType;
            fi.location = new LocationPoint(fi, location);
            fi.LevelId = document.ActiveView?.LevelId ?? ElementId.InvalidElementId;
            fi.hostId = host?.Id ?? ElementId.InvalidElementId;
            if (model != null)
                foreach (var p in model.parameters.Where(p => p.BuiltInParameter != BuiltInParameter.ELEM_TYPE_PARAM && fi.LookupParameter(p.Definition.Name) == null))
                    fi.AddParameter(p.Definition.Name, p.BuiltInParameter, p.StorageType, p.value).GUID = p.GUID;
            else
                foreach (var p in symbol.Family?.instanceParameters ?? new List<FamilyParameter>())
                    fi.AddParameter(p.Definition.Name, BuiltInParameter.INVALID, p.StorageType,
                        p.StorageType == StorageType.Double ? 0.0 : p.StorageType == StorageType.Integer ? (object)0 : p.StorageType == StorageType.String ? "" : (object)ElementId.InvalidElementId);
            fi.SetTypeId(symbol.Id);
            return fi;
        }

        /// <summary>Stand-in: an instance on the level, at the point or along the curve (a beam); a column stands from the level
        /// to the next level above (the same level when there is none), with its base and top levels and offsets as parameters.</summary>
        internal static FamilyInstance PlaceOnLevel(Document document, Location location, FamilySymbol symbol, Level level, Structure.StructuralType structuralType)
        {
            if (level == null || level.Document != document) throw new Exceptions.ArgumentException("The level is not a level of the document.");
            var point = location as LocationPoint;
            FamilyInstance fi = Place(document, point?.Point ?? XYZ.Zero, symbol, null, structuralType);
            fi.LevelId = level.Id;
            if (point == null)
            {
                fi.location = new LocationCurve(fi, ((LocationCurve)location).Curve);
                fi.Set(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM, "Reference Level", StorageType.ElementId, level.Id);
                return fi;
            }
            if (structuralType == Structure.StructuralType.Column)
            {
                Level top = document.AllElements.OfType<Level>().Where(l => l.Elevation > level.Elevation).OrderBy(l => l.Elevation).FirstOrDefault() ?? level;
                fi.Set(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM, "Base Level", StorageType.ElementId, level.Id);
                fi.Set(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM, "Base Offset", StorageType.Double, point.Point.Z - level.Elevation);
                fi.Set(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM, "Top Level", StorageType.ElementId, top.Id);
                fi.Set(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM, "Top Offset", StorageType.Double, 0.0);
                fi.Set(BuiltInParameter.INSTANCE_ELEVATION_PARAM, "Elevation", StorageType.Double, point.Point.Z);
                fi.Set(BuiltInParameter.INSTANCE_HEAD_LEVEL_PARAM, "Head Level", StorageType.ElementId, top.Id);
                fi.Set(BuiltInParameter.INSTANCE_HEAD_OFFSET_PARAM, "Head Offset", StorageType.Double, 0.0);
                fi.Set(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE, "Cross-Section Rotation", StorageType.Double, 0.0);
            }
            return fi;
        }

        void Set(BuiltInParameter id, string name, StorageType storage, object value) =>
            (get_Parameter(id) ?? AddParameter(name, id, storage, value)).value = value;
    }
}
