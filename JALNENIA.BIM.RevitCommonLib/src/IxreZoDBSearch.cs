/*
 * Static lookups in a Revit document: typed element fetch, family symbol and type Ids by name,
 * opening a family for editing, checking family parameters, and building a display name. Name
 * matches are exact and case-sensitive, and the first hit in collector order wins.
 */
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 在文档中查找元素。
    /// </summary>
    public static class IxreZoDBSearch
    {
        /// <summary>
        /// Id 对应的元素；不存在或不是 T 时为 null。
        /// </summary>
        public static T GetElement<T>(Document doc, ElementId id) where T : Element
        {
            // The "as" cast gives null both for a missing element and for one of another class.
            return doc.GetElement(id) as T;
        }

        /// <summary>
        /// 族名、类型名对应的族类型 Id；没有时为无效 Id。
        /// </summary>
        public static ElementId GetElementIdInFamilySymbol(Document doc, string familyName, string typeName)
        {
            // Both the family name and the type name must match. When several symbols match, the
            // first one returned by the collector is used.
            FamilySymbol symbol = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .FirstOrDefault(s => s.FamilyName == familyName && s.Name == typeName);
            return symbol == null ? ElementId.InvalidElementId : symbol.Id;
        }

        /// <summary>
        /// 名称对应的 T 类元素 Id；没有时为无效 Id。
        /// </summary>
        public static ElementId GetElementIdInType<T>(Document doc, string name) where T : Element
        {
            // Compares Element.Name only. Elements of type T that share a name are not told apart.
            Element element = new FilteredElementCollector(doc).OfClass(typeof(T)).FirstOrDefault(e => e.Name == name);
            return element == null ? ElementId.InvalidElementId : element.Id;
        }

        /// <summary>
        /// 打开族的编辑文档。
        /// </summary>
        public static Document GetFamilyDocument(Document doc, Family family)
        {
            // EditFamily returns a separate family document. Changes made in it reach this
            // document only when the family is loaded back.
            return doc.EditFamily(family);
        }

        /// <summary>
        /// 族是否已有该名称的参数。
        /// </summary>
        public static bool HasFamilyTypeParameter(FamilyManager familyManager, string name)
        {
            // Matches on the definition name exactly, across all family parameters regardless of
            // kind.
            return familyManager.Parameters.Cast<FamilyParameter>().Any(p => p.Definition.Name == name);
        }

        /// <summary>
        /// 图元的“族: 类型”名，没有类型的图元取其自身名称。
        /// </summary>
        public static string GetNameValue(Document doc, Element ele)
        {
            // For an element with no type, GetTypeId gives the invalid Id, the lookup yields null,
            // and the element's own name is used.
            ElementType type = doc.GetElement(ele.GetTypeId()) as ElementType;
            if (type == null)
            {
                return ele.Name;
            }
            // For example, family "Door" with type "900x2100" gives "Door: 900x2100". An empty
            // family name gives just "900x2100".
            return type.FamilyName.Length == 0 ? type.Name : type.FamilyName + ": " + type.Name;
        }
    }
}
