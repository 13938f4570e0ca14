/*
 * External command that first runs AlongPathBalcony.SelectWay for the picks and the new floors. It
 * then hands the two public curve lists that SelectWay filled to Command, together with
 * commandData and the document, and runs it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitToolBox
{
    using JALNENIA.BIM.RevitCommonLib;

    /// <summary>
    /// 命令执行方法类
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandRamp : RevitCommandBase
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
            #region 请选择路径曲线，两个楼板

            // 操作的UIDocument
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;

            // 操作的document
            Document doc = uiDoc.Document;
            #endregion

            AlongPathBalcony apb = new AlongPathBalcony(commandData.Application.ActiveUIDocument, new ControlValidator(new LzBimForm(), false));

            apb.SelectWay();

            // SelectWay returns no status, so Command runs even after a cancelled or rejected
            // pick, with lists that may be empty.
            Command apb_c = new Command(apb.FloorCurveStructList, apb.HandRaiCurveStructList, commandData, doc);
            apb_c.Execute();
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
