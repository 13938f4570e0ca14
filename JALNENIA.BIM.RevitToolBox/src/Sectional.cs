using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 构件实体
    /// </summary>
    public static class Sectional
    {
        /// <summary>
        /// 构件几何中面数最多的实体；没有实体时为 null
        /// </summary>
        public static Solid ComputeSolidsFromModelElements(Element element)
        {
            // Reads the element's geometry with references computed.
            GeometryElement geometry = element.get_Geometry(new Options { ComputeReferences = true });
            if (geometry == null)
            {
                return null;
            }
            // Only solids at the top level of the geometry are considered, and the one with the
            // most faces wins. The result is null if there is no solid.
            return geometry.OfType<Solid>().OrderByDescending(s => s.Faces.Size).FirstOrDefault();
        }
    }
}
