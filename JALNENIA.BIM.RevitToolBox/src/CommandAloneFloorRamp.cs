/*
 * External command that runs the along-path balcony tool. It builds an AlongPathBalcony on the
 * active document with a ControlValidator over a new LzBimForm and runs SelectWay. It reports
 * Succeeded whatever SelectWay did, since that method shows its own messages and opens its own
 * transaction.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 沿路径统配阳台命令类
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandAloneFloorRamp : RevitCommandBase
    {
        /// <summary>
        /// 命令的执行方法
        /// </summary>
        /// <param name="commandData">外部命令数据对象</param>
        /// <param name="message">目前命令执行消息</param>
        /// <param name="elements">关联的结果元素集</param>
        /// <returns>命令的执行结果</returns>
        public override Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            AlongPathBalcony apb = new AlongPathBalcony(commandData.Application.ActiveUIDocument, new ControlValidator(new LzBimForm(),false));

            apb.SelectWay();

            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }

}
