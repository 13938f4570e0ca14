/*
 * Cuts walls the user picks, with options taken from a WallCutForm. Execute caches the UI
 * document, document, selection and application, then calls WallCut(). With UI, WallCut shows the
 * form, creating it if needed, and has the user pick walls. It stores those walls on the form and
 * runs LZWallCut with the form's OutlineNum, logging the cutter's error message when it reports
 * failure. Without UI, it calls the private overload with the walls and count stored on the form.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitToolBox.WallCut;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 墙相关命令
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandWallCut : RevitCommandBase
    {
        #region Fields
        /// <summary>
        /// 切墙窗体
        /// </summary>
        WallCutForm m_wallCutForm;

        /// <summary>
        /// UI文档
        /// </summary>
        UIDocument m_uiDoc;

        /// <summary>
        /// 文档
        /// </summary>
        Document m_doc;

        /// <summary>
        /// 墙列表
        /// </summary>
        private List<Wall> m_wallList;

        /// <summary>
        /// 选择
        /// </summary>
        Selection m_selection;

        /// <summary>
        /// 应用程序
        /// </summary>
        Application m_application;
        #endregion

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="commandData">命令数据</param>
        /// <param name="message">消息</param>
        /// <param name="elements">元素集</param>
        /// <returns>结果</returns>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // These fields are set on every Execute call so WallCut works against the currently
            // active document.
            m_uiDoc = commandData.Application.ActiveUIDocument;
            m_doc = m_uiDoc.Document;
            m_selection = m_uiDoc.Selection;
            m_application = commandData.Application.Application;
            return this.WallCut();
        }

        #region Private Methods
        /// <summary>
        /// 墙切割
        /// </summary>
        public Result WallCut()
        {
            if (_ShowUI)
            {
                LogManager.PushInternalLogHead("Wall Cut");
                LogManager.PushLogToUILogger("...");
 
                // An open form is reused; a missing or disposed one is replaced.
                if (m_wallCutForm == null || m_wallCutForm.IsDisposed)
                {
                    m_wallCutForm = new WallCutForm();
                    m_wallCutForm.Show();
                }
                else
                {
                    m_wallCutForm.Show();
                }

                // The walls are picked while the form stays open; they are then cut by the mode chosen on it.
                try
                {
                    // Picked elements that are not walls are dropped by the as-cast and the null
                    // filter.
                    m_wallList = m_selection.PickObjects(ObjectType.Element, "选择要切割的墙")
                        .Select(r => m_doc.GetElement(r) as Wall).Where(w => w != null).ToList();
                    // The form keeps the picked walls so the non-UI path can read them later.
                    m_wallCutForm.WallList = m_wallList;
                    LZWallCut wallCut = new LZWallCut(m_uiDoc);
                    // The cut mode comes from the form itself, passed along with OutlineNum; a
                    // false result logs the cutter's ErrorMessage to the UI logger.
                    if (!wallCut.WallCut(m_wallList, m_wallCutForm.OutlineNum, m_wallCutForm))
                        LogManager.PushLogToUILogger(wallCut.ErrorMessage);
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                }

                // A cancelled pick is caught above, so it still reaches this pop of the log head
                // pushed at the start.
                LogManager.CurrentLogHead = LogManager.PopInternalLogHead();
            }
            else
            {
                // Uses the walls and outline count stored on the form by the UI path.
                this.WallCut(m_wallCutForm.WallList, m_wallCutForm.OutlineNum);
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 墙切割的物理实现
        /// </summary>
        /// <param name="walls">墙</param>
        /// <param name="num">数量</param>
        private void WallCut(List<Wall> walls, int num)
        {
            
        }
        #endregion
    }
}
