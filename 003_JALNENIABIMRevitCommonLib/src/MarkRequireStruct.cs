using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// A copy of this struct shares the MarkElement reference, while X and Y are copied by value.
    /// </summary>
    public struct MarkRequireStruct
    {
        public double X;
        public double Y;
        public Element MarkElement;
    }
}
