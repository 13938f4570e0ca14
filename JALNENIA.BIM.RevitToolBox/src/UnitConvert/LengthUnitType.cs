/*
 * Names the length units used for conversion, from feet down to millimetres.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox.UnitConvert
{
    public enum LengthUnitType
    {
        ft,
        inch,
        m,
        cm,
        mm,
    }
}
