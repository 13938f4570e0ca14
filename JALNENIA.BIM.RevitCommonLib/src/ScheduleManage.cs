/*
 * For every category that has placed elements, collects the instance and type parameters found on
 * those elements, and builds the WinForms field tree for the table definition window. All scanning
 * happens once in the constructor, which fills CategoryList and SchedulableParamList and publishes
 * the list through ParamComponentDataUtility.Components. The tree builder therefore needs an
 * instance that has already been built. IsFilteredField marks mass-category fields as not usable
 * for matrix tables.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 文档中可列表的类别及其参数，和表格定义窗口的字段树。
    /// </summary>
    public class ScheduleManage
    {
        private readonly Document _doc;

        public ScheduleManage(Document doc)
        {
            _doc = doc;
            // Categories are found first because parameters are collected per category.
            CategoryList = GetFilteredCategoryForSchedule(doc);
            SchedulableParamList = new List<RevitParamComponent>();
            foreach (Category cat in CategoryList)
            {
                // Instance parameters come from the placed elements of the category; the distinct
                // type ids of those same elements then give the types, skipping invalid ids and
                // ids that resolve to no element.
                var elements = new FilteredElementCollector(doc).OfCategoryId(cat.Id).WhereElementIsNotElementType().ToElements();
                AddParams(cat, elements, false);
                var types = elements.Select(e => e.GetTypeId()).Where(id => id != ElementId.InvalidElementId).Distinct()
                    .Select(id => doc.GetElement(id)).Where(t => t != null).ToList();
                AddParams(cat, types, true);
            }
            // Publishes the list to a static that other code reads; each new ScheduleManage
            // replaces it.
            ParamComponentDataUtility.Components = SchedulableParamList;
        }

        public List<Category> CategoryList { get; private set; }
        public List<RevitParamComponent> SchedulableParamList { get; private set; }

        private void AddParams(Category cat, IEnumerable<Element> elements, bool isType)
        {
            foreach (Element e in elements)
            {
                foreach (Parameter p in e.Parameters)
                {
                    string name = p.Definition.Name;
                    // A parameter is kept once per category and per instance or type kind, keyed
                    // by name; e.g. when two walls both have Comments, only the first adds it,
                    // while a type parameter with the same name is kept as a separate entry.
                    if (SchedulableParamList.Any(c => c.CatId == cat.Id.IntegerValue && c.IsType == isType && c.Name == name)) continue;
                    // Parameters stored as double or integer count as numbers; string and
                    // ElementId storage do not.
                    SchedulableParamList.Add(new RevitParamComponent
                    {
                        FieldId = name, Name = name, CatId = cat.Id.IntegerValue, IsType = isType,
                        IsNumber = p.StorageType == StorageType.Double || p.StorageType == StorageType.Integer,
                        ParameterId = p.Id.IntegerValue
                    });
                }
            }
        }

        /// <summary>
        /// 文档中有构件（非类型、非视图）的类别。
        /// </summary>
        public static List<Category> GetFilteredCategoryForSchedule(Document doc)
        {
            // Scans every non-type element in the document and skips views and elements without a
            // category; Distinct removes repeats by Category equality.
            return new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements()
                .Where(e => e.Category != null && !(e is Autodesk.Revit.DB.View))
                .Select(e => e.Category).Distinct().ToList();
        }

        /// <summary>
        /// 字段树：两个公用属性节点，每个类别一个节点。参数节点的文字为“分组~参数名”，
        /// 其下每个类别一个叶节点（Tag 为类别），勾选叶节点即把参数加入表格。
        /// </summary>
        public static TreeNode[] BuildAllUsefulFieldsTreeNodeArray(ScheduleManage scm)
        {
            var nodes = new List<TreeNode>();
            // Both common-property groups list every column of TableDefine.columnList, each with
            // one leaf per category whose Tag is the Category object.
            foreach (string group in new[] { "公用属性-实例属性", "公用属性-类型属性" })
            {
                var groupNode = new TreeNode(group);
                foreach (LZColumnDefine col in TableDefine.columnList)
                {
                    // Node text joins the group and the column source with ~, e.g. 公用属性-实例属性~类别.
                    var fieldNode = groupNode.Nodes.Add(group + "~" + col.SourceType);
                    foreach (Category cat in scm.CategoryList)
                        fieldNode.Nodes.Add(new TreeNode(cat.Name) { Tag = cat });
                }
                nodes.Add(groupNode);
            }
            foreach (Category cat in scm.CategoryList)
            {
                // Category and parameter nodes carry strings in Tag (the category name and the
                // parameter id as text), while leaves carry the Category object.
                var catNode = new TreeNode(cat.Name) { Tag = cat.Name };
                foreach (RevitParamComponent p in scm.SchedulableParamList.Where(c => c.CatId == cat.Id.IntegerValue))
                {
                    // The prefix separates instance from type parameters; e.g. a type parameter
                    // Width becomes 类型属性-属性类型~Width.
                    var paramNode = catNode.Nodes.Add((p.IsType ? "类型属性-属性类型~" : "实例属性-属性类型~") + p.Name);
                    paramNode.Tag = p.ParameterId.ToString();
                    paramNode.Nodes.Add(new TreeNode(p.Name) { Tag = cat });
                }
                nodes.Add(catNode);
            }
            return nodes.ToArray();
        }

        /// <summary>
        /// 体量类别的参数不能作为矩阵表格的行列。
        /// </summary>
        public static bool IsFilteredField(Document doc, string scheduleUid, string sourceType)
        {
            // True only when scheduleUid parses as an integer equal to the mass category id; a
            // non-numeric uid gives false.
            return int.TryParse(scheduleUid, out int catId) && catId == (int)BuiltInCategory.OST_Mass;
        }
    }
}
