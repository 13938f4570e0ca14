/*
 * Turns an opening element into the unit direction in which it cuts through its host, using the
 * end points of the host wall's location curve.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 洞口方向解析
    /// </summary>
    public static class Parser
    {
        /// <summary>
        /// 洞口穿过宿主的方向：墙上洞口为墙的法向，其余（楼板等）为Z向
        /// </summary>
        public static XYZ GetPunchDirection(Element opening)
        {
            var wallCurve = ((((opening as Opening)?.Host ?? (opening as FamilyInstance)?.Host) as Wall)?.Location as LocationCurve)?.Curve;
            if (wallCurve == null)
            {
                return XYZ.BasisZ;
            }
            // A wall from (0,0,0) to (10,0,0) gives (10,0,0) × Z = (0,-10,0), normalised to
            // (0,-1,0); an arc wall uses its chord.
            return (wallCurve.GetEndPoint(1) - wallCurve.GetEndPoint(0)).CrossProduct(XYZ.BasisZ).Normalize();
        }
    }
}
