using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 墙体窗口用的方法
    /// </summary>
    public static class WallFormUtilities
    {
        /// <summary>
        /// 墙的定位线
        /// </summary>
        public static Curve GetWallCurve(Wall wall)
        {
            return (wall.Location as LocationCurve)?.Curve;
        }
    }
}
