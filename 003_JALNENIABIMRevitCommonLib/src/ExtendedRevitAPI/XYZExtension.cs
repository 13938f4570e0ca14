using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib.ExtendedRevitAPI
{
    /// <summary>
    /// 点/向量扩展
    /// </summary>
    public static class XYZExtension
    {
        /// <summary>
        /// 两向量夹角 (0 to π radians)
        /// </summary>
        public static double AngleBetween(this XYZ vector, XYZ other)
        {
            return vector.AngleTo(other);
        }
    }
}
