using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 按已有族实例的类型放置族
    /// </summary>
    public class PlaceFamily
    {
        private Document m_Doc;

        public PlaceFamily(Document doc)
        {
            m_Doc = doc;
        }

        /// <summary>
        /// 在点上放置与fi同类型的族实例，给出标高时放在该标高上
        /// </summary>
        public FamilyInstance Go(FamilyInstance fi, XYZ point, Level level)
        {
            // Without a level, the point-only overload is used, so the instance is tied to no
            // level.
            if (level == null)
            {
                // Always non-structural. Like any model change, this needs an open transaction
                // from the caller.
                return m_Doc.Create.NewFamilyInstance(point, fi.Symbol, StructuralType.NonStructural);
            }
            return m_Doc.Create.NewFamilyInstance(point, fi.Symbol, level, StructuralType.NonStructural);
        }
    }
}
