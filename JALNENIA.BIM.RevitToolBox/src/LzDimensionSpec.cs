/*
 * Defines the four sides a dimension mark can sit on, and a text-with-position pair for dimension
 * labels.
 */
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

namespace JALNENIA.BIM.RevitToolBox
{
     /// <summary>
    /// 描述：标记上下左右四个方位
    /// </summary>
    public enum DImensionOrientation
    {
        UP,
        DOWN,
        LEFT,
        RIGHT
    }
    public struct DimText
    {
        public string Text;
        /// <summary>
        /// Position is a single-precision 2D System.Drawing.PointF, not a Revit XYZ.
        /// </summary>
        public System.Drawing.PointF point;
    }
}
