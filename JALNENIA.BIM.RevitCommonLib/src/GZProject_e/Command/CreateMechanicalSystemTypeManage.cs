/*
 * Creates duct and pipe system types by duplicating the first existing type of that class the
 * collector returns and giving the copy the new name. The source cannot be chosen, so the new type
 * takes that first type's settings. The calls change the model and so need an open transaction.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace GZProject_e.Command
{
    /// <summary>
    /// 新建风管、管道系统类型：复制项目中已有的第一个同类系统类型并改名，需在事务中调用。
    /// </summary>
    public static class CreateMechanicalSystemTypeManage
    {
        /// <summary>
        /// 项目中没有风管系统类型可复制时返回 null。
        /// </summary>
        public static MechanicalSystemType Create_MechanicalSystemType(Document doc, string name)
        {
            MechanicalSystemType source = new FilteredElementCollector(doc).OfClass(typeof(MechanicalSystemType)).Cast<MechanicalSystemType>().FirstOrDefault();
            // Duplicate returns an ElementType, hence the cast back to the concrete system type.
            return source == null ? null : source.Duplicate(name) as MechanicalSystemType;
        }

        /// <summary>
        /// 项目中没有管道系统类型可复制时返回 null。
        /// </summary>
        public static PipingSystemType Create_PipingSystemType(Document doc, string name)
        {
            PipingSystemType source = new FilteredElementCollector(doc).OfClass(typeof(PipingSystemType)).Cast<PipingSystemType>().FirstOrDefault();
            return source == null ? null : source.Duplicate(name) as PipingSystemType;
        }
    }
}
