/*
 * Finds geometry inside family instances: either a face whose area equals a parameter value, or
 * the first curve of the symbol geometry placed at the instance.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 族实例几何的查找
    /// </summary>
    public static class FamilyGeometryExtension
    {
        /// <summary>
        /// 面积等于该参数值的面的参照（大样中宽、高参数记下了所标注的面）；没有时为null
        /// </summary>
        public static Reference GetGeometryObjectReferenceByValue(this Element element, string parameterName)
        {
            // The parameter must exist. Its internal value is compared with face areas, also in
            // internal units, within 1e-9.
            double value = element.LookupParameter(parameterName).AsDouble();
            // ComputeReferences is set so that the faces carry references. Only solids inside
            // geometry instances are searched.
            var faces = element.get_Geometry(new Options { ComputeReferences = true })?.OfType<GeometryInstance>()
                .SelectMany(g => g.GetInstanceGeometry().OfType<Solid>()).SelectMany(s => s.Faces.OfType<Face>());
            return faces?.FirstOrDefault(f => Math.Abs(f.Area - value) < 1e-9)?.Reference;
        }

        /// <summary>
        /// 族类型几何中的第一条线（按实例位置）
        /// </summary>
        public static Curve GetSymbolGeometryCurve(this FamilyInstance instance)
        {
            // First throws when the geometry holds no curve; the method returns null only when the
            // element has no geometry.
            return instance.get_Geometry(new Options())?.OfType<GeometryInstance>()
                .SelectMany(g => g.GetInstanceGeometry().OfType<Curve>()).First();
        }
    }
}
