using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 点的扩展方法。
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

        /// <summary>
        /// 两点的前 count 个坐标交错排成数组：count 为3时为 [X1, X2, Y1, Y2, Z1, Z2]。
        /// </summary>
        public static double[] DistributeTo(this XYZ point, XYZ other, int count)
        {
            var result = new double[count * 2];
            for (int i = 0; i < count; i++)
            {
                result[i * 2] = point[i];
                result[i * 2 + 1] = other[i];
            }
            return result;
        }

        /// <summary>
        /// 点的基准标高：当前文档中标高不高于该点的最高标高；点低于全部标高时为InvalidElementId。
        /// </summary>
        public static ElementId GetBaseLevel(this XYZ point)
        {
            var doc = Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp.ActiveUIDocument.Document;
            var level = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>()
                .Where(l => l.Elevation <= point.Z + 1e-9).OrderByDescending(l => l.Elevation).FirstOrDefault();
            return level == null ? ElementId.InvalidElementId : level.Id;
        }
    }
}
