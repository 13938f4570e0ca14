/*
 * Small extensions for MEP work: GUID text, vector angle, connector lookup, instance position,
 * finding or creating a coloured filled region type, and turning text parts into a PointJoin.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace ComLib.BC
{
    /// <summary>
    /// 机电构件用到的扩展方法。
    /// </summary>
    public static class MepExtension
    {
        /// <summary>
        /// GUID 的标准文字形式（带连字符）。
        /// </summary>
        public static string ToStrFormat(this Guid guid)
        {
            // Format "D" gives 32 hex digits in hyphen-separated groups.
            return guid.ToString("D");
        }

        /// <summary>
        /// 两个向量之间的夹角（弧度，0 到 PI）。
        /// </summary>
        public static double Angle2D_Cord(this XYZ vector, XYZ other)
        {
            // The angle is measured in 3D; no projection onto a plane is made.
            return vector.AngleTo(other);
        }

        /// <summary>
        /// 风管、管道或族实例的连接件；没有连接件的构件返回 null。
        /// </summary>
        public static ConnectorSet GetConnectors(this Element element)
        {
            if (element is MEPCurve)
                return ((MEPCurve)element).ConnectorManager.Connectors;
            FamilyInstance fi = element as FamilyInstance;
            // A family instance without an MEPModel, or any other element type, gives null through
            // the null-conditional chain.
            return fi?.MEPModel?.ConnectorManager?.Connectors;
        }

        /// <summary>
        /// 族实例的位置：定位点，或定位线的中点；没有位置时为 null。
        /// </summary>
        public static XYZ GetLocation2(this FamilyInstance instance)
        {
            if (instance.Location is LocationPoint)
                return ((LocationPoint)instance.Location).Point;
            if (instance.Location is LocationCurve)
                return ((LocationCurve)instance.Location).Curve.Evaluate(0.5, true);
            return null;
        }

        /// <summary>
        /// 按名称找填充区域类型；没有时复制第一个填充区域类型，改名并设为给定颜色（没有事务时自开事务）。
        /// 项目中没有任何填充区域类型时返回 null。
        /// </summary>
        public static FilledRegionType FindFilledRegionType(this Document doc, string name, byte red, byte green, byte blue)
        {
            // All filled region types are loaded once, serving both the name lookup and the
            // template for duplication.
            var types = new FilteredElementCollector(doc).OfClass(typeof(FilledRegionType)).Cast<FilledRegionType>().ToList();
            FilledRegionType type = types.FirstOrDefault(t => t.Name == name);
            // Returns the match, or null when the project has no type to copy.
            if (type != null || types.Count == 0)
                return type;
            // A transaction is opened only when the document is not already modifiable. Inside a
            // caller's transaction, the change joins it; a null using target is allowed.
            using (Transaction trans = doc.IsModifiable ? null : new Transaction(doc, "新建填充区域类型"))
            {
                trans?.Start();
                // Copies the first collected type, so everything but the name and colour comes
                // from it.
                type = (FilledRegionType)types[0].Duplicate(name);
                type.Color = new Color(red, green, blue);
                trans?.Commit();
            }
            return type;
        }

        /// <summary>
        /// 把每段文字转换为点，组成一组点。
        /// </summary>
        public static PointJoin Join(this string[] parts, Func<string, object> convert)
        {
            // OfType drops conversion results that are not XYZ, including null.
            return new PointJoin(parts.Select(convert).OfType<XYZ>());
        }
    }
}
