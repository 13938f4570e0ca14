/*
 * Shows a task dialog for managing wall opening information and holds helpers that read and write
 * a wall's base and top constraints. Execute shows the dialog only when _ShowUI is set. Cancel
 * maps to Cancelled and any other choice to Succeeded; without UI the method returns Succeeded.
 * GetBotLevelVal and GetTopLevelVal turn a wall's constraint levels and offsets into absolute
 * elevations. SetWallBotLevelInfo and SetWallTopLevelInfo write a level id and an offset back to
 * the wall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 拆分洞口作为降板使用
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandSplitWall : RevitCommandBase
    {
        #region Fields
        /// <summary>
        /// Document the elevation helpers use to look up levels; it must be set before they are
        /// called.
        /// </summary>
        private Document m_doc;
        private List<Wall> m_selectWalls;
        private IList<Element> m_tagList;

        /// <summary>
        /// 数组里的XYZ包含一个坐标在墙体中的位置和墙体顶部标高值所组成
        /// </summary>
        private List<IList<XYZ>> m_wallOpeningList;
        #endregion

        /// <summary>
        /// Revit命令
        /// </summary>
        /// <param name="commandData">命令参数</param>
        /// <param name="message">消息错误</param>
        /// <param name="elements">元素集</param>
        /// <returns>结果</returns>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Exceptions raised while the dialog is shown become Result.Failed with their message.
            try
            {
                if (_ShowUI)
                {
                    // Cancel maps to Cancelled; choosing any command link maps to Succeeded.
                    return CreateTaskDialogAndShow() == TaskDialogResult.Cancel ? Result.Cancelled : Result.Succeeded;
                }
                else
                {
                    return Result.Succeeded;
                }
            }
            catch (Exception e)
            {
                message = "Error Message: " + e.Message;
                return Result.Failed;
            }
        }

        #region Private Methods
        /// <summary>
        /// 创建任务对话框
        /// </summary>
        /// <returns>TaskDialogResult</returns>
        private TaskDialogResult CreateTaskDialogAndShow()
        {
            // The dialog's only common button is Cancel. The three command links are added next,
            // and Show returns the one chosen.
            TaskDialog mainDialog = new TaskDialog("开洞信息管理")
            {
                MainInstruction = "开洞信息管理",
                CommonButtons = TaskDialogCommonButtons.Cancel,
            };
            mainDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, "拆分开洞信息");
            mainDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, "修改标记名称");
            mainDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink3, "撤销拆分开洞信息");

            return mainDialog.Show();
        }

        /// <summary>
        /// 拆分墙
        /// </summary>
        /// <param name="uiApp">UI应用程序</param>
        private void SplitWall(UIApplication uiApp)
        {
            
        }

        /// <summary>
        /// 拆分墙
        /// </summary>
        /// <param name="wall"></param>
        /// <returns></returns>
        private List<Wall> SplitWall(Wall wall)
        {
            

            return null;
        }

        /// <summary>
        /// 复制墙
        /// </summary>
        /// <param name="wall">墙</param>
        /// <param name="levels">层集</param>
        /// <returns>墙</returns>
        private List<Wall> CopyWall(Wall wall, List<Level> levels)
        {
            var newWalls = new List<Wall>(levels.Count());

            


            return newWalls;
        }

        /// <summary>
        /// 获取层信息列表
        /// </summary>
        /// <returns>层列表</returns>
        private List<Level> GetLevelList()
        {
            

            return null;
        }

        /// <summary>
        /// 获取墙底部标高
        /// </summary>
        /// <param name="wall">要获取的墙</param>
        /// <returns>墙底部标高</returns>
        private double GetBotLevelVal(Wall wall)
        {
            // Bottom elevation is the base level's elevation plus the base offset; for example, a
            // level at 10 with offset -1 gives 9.
            double bottomOffset = wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble();

            // Needs m_doc to resolve the wall's level element.
            double rst = this.m_doc.GetElement(wall.LevelId).get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble() + bottomOffset;

            return rst;
        }

        /// <summary>
        /// 获取墙顶部标高
        /// </summary>
        /// <param name="wall">要获取的标高</param>
        /// <returns>墙顶部标高</returns>
        private double GetTopLevelVal(Wall wall)
        {
            double topOffset = wall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET).AsDouble();

            // WALL_HEIGHT_TYPE holds the top constraint level's id. If the wall is unconnected
            // that id is invalid, so the top is the base plus the unconnected height.
            Element topLevel = this.m_doc.GetElement(wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).AsElementId());
            if (topLevel == null)
            {
                // Example: a bottom of 9 plus an unconnected height of 12 gives 21.
                return GetBotLevelVal(wall) + wall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble();
            }
            // Example: a top level at 20 with top offset 1.5 gives 21.5.
            double rst = topLevel.get_Parameter(BuiltInParameter.LEVEL_ELEV).AsDouble() + topOffset;

            return rst;
        }

        /// <summary>
        /// 设置墙的底部标高信息
        /// </summary>
        /// <param name="wall">墙</param>
        /// <param name="lvId">标高的元素ID</param> 
        /// <param name="offset">底部偏移</param>
        private void SetWallBotLevelInfo(Wall wall, ElementId lvId, double offset = 0)
        {
            // Writes through parameters, so callers need an open transaction.
            Parameter librariesReLevelPara = wall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
            Parameter bottomOffsetPara = wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
            // The offset is relative to the new level, so level and offset are written together;
            // the default 0 puts the base exactly on the level.
            librariesReLevelPara.Set(lvId); //更改墙底部标高
            bottomOffsetPara.Set(offset);
        }

        /// <summary>
        /// 设置墙的顶部标高信息
        /// </summary>
        /// <param name="wall">墙</param>
        /// <param name="lvId">标高的元素ID</param> 
        /// <param name="offset">顶部偏移</param>
        private void SetWallTopLevelInfo(Wall wall, ElementId lvId, double offset = 0)
        {
            // The top uses the same pattern: WALL_HEIGHT_TYPE is the top constraint level and
            // WALL_TOP_OFFSET its offset, and with the default 0 the top sits on that level.
            Parameter librariesReLevelPara = wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
            Parameter topOffsetPara = wall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
            librariesReLevelPara.Set(lvId); //更改墙顶部标高
            topOffsetPara.Set(offset);
        }

        /// <summary>
        /// 删除无用实例
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="splitedWalls">拆分后新的墙组</param>
        private void DelOtioseInstances(Document doc, List<Wall> splitedWalls)
        {
            
        }

        /// <summary>
        /// 重新在墙上创建洞口
        /// </summary>
        /// <param name="wall">墙</param>
        /// <param name="openLoclist">洞口点信息</param>
        private void CreateOpeningOnWall(Wall wall, List<IList<XYZ>> openLoclist)
        {
            

            
        }
        #endregion

        /// <summary>
        /// FailuresProcessing事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">e</param>
        void Application_FailuresProcessing(object sender, Autodesk.Revit.DB.Events.FailuresProcessingEventArgs e)
        {
            
        }
    }
}
