/*
 * Lets the user pick walls inside one transaction group and checks whether a wall's solid overlaps
 * any door on the same level. IsExistWindow intersects the wall's first positive-volume solid with
 * each door's solid.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using System;
using System.Diagnostics;
using System.Linq;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 墙展开
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandWallUnfold : RevitCommandBase
    {
        private UIDocument m_uidoc;
        private Document m_doc;

        public CommandWallUnfold()
            : base(VersionNo.v2018)
        {
        }

        /// <summary>
        /// 执行转换
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (null == Document)
            {
                message = "当前文档为空，请先打开或创建一个文档" ;
                return Result.Failed;
            }

            m_uidoc = commandData.Application.ActiveUIDocument;
            m_doc = commandData.Application.ActiveUIDocument.Document;

            // The group wraps the whole command. Assimilate in finally merges whatever ran into
            // one undo step, whether or not picking succeeded.
            using (TransactionGroup creattransGrp = new TransactionGroup(m_doc, "WallUnfold"))
            {
                creattransGrp.Start();

                try
                {
                    // PickObjects throws when the user cancels. The catch logs that, and the
                    // command still returns Succeeded.
                    var walls = m_uidoc.Selection.PickObjects(ObjectType.Element, new WallFilter()).Cast<Reference>().Select(i => m_doc.GetElement(i) as Wall).ToList();
                }
                catch (Exception)
                {
                    Trace.WriteLine("取消墙选择。");
                }
                finally
                {
                    creattransGrp.Assimilate();
                }
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// 判断墙体是否与门相交
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private bool IsExistWindow(Element element)
        {
            // Uses fine detail level. The first solid with positive volume stands for the wall,
            // and a wall with none yields false.
            var g = element.get_Geometry(new Options() { DetailLevel = ViewDetailLevel.Fine });
            var solid = g.OfType<Solid>().FirstOrDefault(s => s.Volume > 0);
            if (solid == null)
            {
                return false;
            }

            // Only doors whose level matches the wall's level are tested.
            var doorList = new FilteredElementCollector(Document).OfCategory(BuiltInCategory.OST_Doors).OfClass(typeof(FamilyInstance)).Where(i => i.LevelId == element.LevelId).ToList();
            var findInstanceList = doorList.Where(i => {
                // Door geometry is nested in instances, so the solid is read from the instance
                // geometry. A door with no positive-volume solid counts as no overlap.
                Solid doorSolid = i.get_Geometry(new Options() { DetailLevel = ViewDetailLevel.Fine }).OfType<GeometryInstance>().SelectMany(j => j.GetInstanceGeometry().OfType<Solid>()).FirstOrDefault(s => s.Volume > 0);
                if (doorSolid == null)
                {
                    return false;
                }
                var intersectSolid = BooleanOperationsUtils.ExecuteBooleanOperation(solid, doorSolid, BooleanOperationsType.Intersect);
                // Shapes that only touch give zero volume and do not count. Any door with a
                // positive intersection makes the result true.
                if (intersectSolid != null && intersectSolid.Volume > 0)
                {
                    return true;
                }
                return false;
            }).ToList();

            return findInstanceList.Count > 0 ? true : false;
        }
    }
}
