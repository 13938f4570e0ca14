/*
 * Looks up an element by integer id and returns it only when it is a family instance, otherwise
 * null.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 族实例的查找
    /// </summary>
    public class RanXFamily
    {
        /// <summary>
        /// 根据编号查找族实例，找不到时返回null
        /// </summary>
        public FamilyInstance FindFamilyInstanceByUniId(Document doc, int id)
        {
            return doc.GetElement(new ElementId(id)) as FamilyInstance;
        }
    }
}
