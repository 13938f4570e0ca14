// Part of the stand-in for Revit's API: the document's display units (Units, FormatOptions, DisplayUnitType, ForgeTypeId).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum UnitSystem { Metric, Imperial }

    public enum UnitType { UT_Undefined = -2, UT_Custom = -1, UT_Length = 0, UT_Area, UT_Volume, UT_Angle }

    public enum DisplayUnitType
    {
        DUT_UNDEFINED = -2, DUT_CUSTOM = -1, DUT_METERS = 0, DUT_CENTIMETERS, DUT_MILLIMETERS, DUT_DECIMAL_FEET,
        DUT_FEET_FRACTIONAL_INCHES, DUT_FRACTIONAL_INCHES, DUT_DECIMAL_INCHES, DUT_ACRES, DUT_HECTARES,
        DUT_METERS_CENTIMETERS, DUT_CUBIC_YARDS, DUT_SQUARE_FEET, DUT_SQUARE_METERS, DUT_CUBIC_FEET, DUT_CUBIC_METERS,
        DUT_DECIMAL_DEGREES, DUT_DEGREES_AND_MINUTES, DUT_GENERAL, DUT_FIXED, DUT_PERCENTAGE, DUT_SQUARE_INCHES,
        DUT_SQUARE_CENTIMETERS, DUT_SQUARE_MILLIMETERS, DUT_CUBIC_INCHES, DUT_CUBIC_CENTIMETERS, DUT_CUBIC_MILLIMETERS,
        DUT_LITERS, DUT_GALLONS_US, DUT_AMPERES = 60, DUT_VOLTS = 64, DUT_CUBIC_FEET_PER_MINUTE = 101,
        DUT_LITERS_PER_SECOND, DUT_CUBIC_METERS_PER_SECOND, DUT_CUBIC_METERS_PER_HOUR, DUT_GALLONS_US_PER_MINUTE,
        DUT_GALLONS_US_PER_HOUR, DUT_LITERS_PER_MINUTE = 196, DUT_CUBIC_FEET_PER_SECOND, DUT_CUBIC_CENTIMETERS_PER_SECOND,
        DUT_CUBIC_INCHES_PER_MINUTE, DUT_CUBIC_INCHES_PER_SECOND,
    }

    /// <summary>Conversions between display units and Revit's internal units (feet, radians).</summary>
    public static class UnitUtils
    {
        public static double ConvertToInternalUnits(double value, DisplayUnitType displayUnit) => value / Factor(displayUnit);

        public static double ConvertFromInternalUnits(double value, DisplayUnitType displayUnit) => value * Factor(displayUnit);

        /// <summary>Display units per internal unit.</summary>
        static double Factor(DisplayUnitType unit)
        {
            switch (unit)
            {
                case DisplayUnitType.DUT_METERS: return 0.3048;
                case DisplayUnitType.DUT_CENTIMETERS: return 30.48;
                case DisplayUnitType.DUT_MILLIMETERS: return 304.8;
                case DisplayUnitType.DUT_DECIMAL_INCHES: case DisplayUnitType.DUT_FRACTIONAL_INCHES: return 12.0;
                case DisplayUnitType.DUT_DECIMAL_DEGREES: return 180.0 / System.Math.PI;
                case DisplayUnitType.DUT_SQUARE_METERS: return 0.3048 * 0.3048;
                case DisplayUnitType.DUT_CUBIC_METERS: return 0.3048 * 0.3048 * 0.3048;
                // Units not listed convert unchanged here, such as hectares, liters or any flow.
                // Revit applies each unit's own factor instead.
                default: return 1.0;
            }
        }
    }

    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
    }

    public class FormatOptions
    {
        public FormatOptions(DisplayUnitType displayUnits) { DisplayUnits = displayUnits; }

        public DisplayUnitType DisplayUnits { get; set; }

        /// <summary>Stand-in: the unit's id in the newer API's naming, for the units the stand-in names.</summary>
        public ForgeTypeId GetUnitTypeId()
        {
            switch (DisplayUnits)
            {
                case DisplayUnitType.DUT_MILLIMETERS: return new ForgeTypeId("autodesk.unit.unit:millimeters");
                case DisplayUnitType.DUT_CENTIMETERS: return new ForgeTypeId("autodesk.unit.unit:centimeters");
                case DisplayUnitType.DUT_METERS: return new ForgeTypeId("autodesk.unit.unit:meters");
                case DisplayUnitType.DUT_DECIMAL_FEET: return new ForgeTypeId("autodesk.unit.unit:feet");
                case DisplayUnitType.DUT_DECIMAL_INCHES: return new ForgeTypeId("autodesk.unit.unit:decimalInches");
                case DisplayUnitType.DUT_FRACTIONAL_INCHES: return new ForgeTypeId("autodesk.unit.unit:fractionalInches");
                case DisplayUnitType.DUT_DECIMAL_DEGREES: return new ForgeTypeId("autodesk.unit.unit:degrees");
                // Units not listed get an id that names no unit here, unlike Revit, which gives
                // each unit its own id.
                default: return new ForgeTypeId("");
            }
        }
    }

    public class Units
    {
        readonly Dictionary<UnitType, FormatOptions> options = new Dictionary<UnitType, FormatOptions>();

        /// <summary>Metric: mm, m², m³ and degrees; imperial: feet, ft², ft³ and degrees.</summary>
        public Units(UnitSystem unitSystem)
        {
            bool m = unitSystem == UnitSystem.Metric;
            options[UnitType.UT_Length] = new FormatOptions(m ? DisplayUnitType.DUT_MILLIMETERS : DisplayUnitType.DUT_DECIMAL_FEET);
            options[UnitType.UT_Area] = new FormatOptions(m ? DisplayUnitType.DUT_SQUARE_METERS : DisplayUnitType.DUT_SQUARE_FEET);
            options[UnitType.UT_Volume] = new FormatOptions(m ? DisplayUnitType.DUT_CUBIC_METERS : DisplayUnitType.DUT_CUBIC_FEET);
            options[UnitType.UT_Angle] = new FormatOptions(DisplayUnitType.DUT_DECIMAL_DEGREES);
        }

        /// <summary>
        /// Only length, area, volume and angle have options here, so any other unit type throws
        /// KeyNotFoundException from the dictionary. Revit's units hold options for many more
        /// types.
        /// </summary>
        public FormatOptions GetFormatOptions(UnitType unitType) => options[unitType];
        public void SetFormatOptions(UnitType unitType, FormatOptions options) => this.options[unitType] = options;
    }

    public static class UnitFormatUtils
    {
        /// <summary>Stand-in: the unit types that a document's units give format options.</summary>
        public static bool CanFormatForUnits(UnitType unitType) => unitType >= UnitType.UT_Length;
    }

    public partial class Document
    {
        Units units = new Units(UnitSystem.Metric);

        public Units GetUnits() => units;
        public void SetUnits(Units units) { CheckModifiable(); this.units = units; }
    }
}
