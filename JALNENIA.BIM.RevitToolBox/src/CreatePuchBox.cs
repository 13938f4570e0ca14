/*
 * Places one generic model family instance at a punch's location and sizes it from the punch's
 * width and height. Which size parameter receives the height depends on the punch direction.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 洞口盒：以洞口中心点放置的常规模型族实例，尺寸取自洞口信息
    /// </summary>
    public static class CreatePuchBox
    {
        /// <summary>
        /// 在洞口中心放置洞口盒。截面为洞口的宽和高：墙上（水平方向）为长度×高度，楼板上（Z向）为长度×宽度。
        /// </summary>
        public static FamilyInstance CreatePunchBoxByCentrePoint(PunchInfo punch, Document doc, ElementId levelId, StructuralType structuralType)
        {
            // First throws when no generic model type has a name containing 洞口; otherwise the
            // first match in collector order is used.
            var symbol = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel)
                .Cast<FamilySymbol>().First(s => s.Name.Contains("洞口"));
            var box = doc.Create.NewFamilyInstance(punch.Location, symbol, doc.GetElement(levelId) as Level, structuralType);
            // LookupParameter returns null when the family lacks the parameter, and the Set call
            // then throws.
            box.LookupParameter("长度").Set(punch.Width);
            // A direction along +Z or −Z means a floor opening, so the height goes to 宽度; any
            // other direction sends it to 高度.
            bool vertical = punch.PunchDirection.IsAlmostEqualTo(XYZ.BasisZ) || punch.PunchDirection.IsAlmostEqualTo(-XYZ.BasisZ);
            box.LookupParameter(vertical ? "宽度" : "高度").Set(punch.Height);
            return box;
        }
    }
}
