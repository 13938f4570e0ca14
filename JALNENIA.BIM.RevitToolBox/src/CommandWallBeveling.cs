/*
 * External command for beveling walls. Execute builds a ControlValidator over the active UI
 * document with a filter that accepts walls, then passes it to BevelWall and returns that method's
 * result. AllowWallJoin reads whether joins are allowed at each end of a wall.
 */
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Application = Autodesk.Revit.ApplicationServices.Application;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandWallBeveling : RevitCommandBase
    {
        #region Fields
        private Document m_doc;
        private UIDocument m_uiDoc;
        private Selection m_selection;
        private Application m_application;

        private FormBeveling m_formBeveling;
        #endregion

        /// <summary>
        /// 执行外部命令
        /// </summary>
        /// <param name="commandData">ExternalCommandData</param>
        /// <param name="message">message</param>
        /// <param name="elements">ElementSet</param>
        /// <returns>success</returns>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //1.构建Validator对象
            var validator = new ControlValidator(commandData.Application.ActiveUIDocument, (elem) =>
            {
                // The switch is on the constant "Walls", so the filter accepts exactly Wall
                // elements.
                switch ("Walls")
                {
                    case "Levels":
                        return (elem is Level);
                    case "Walls":
                        return (elem is Wall);
                }
                return false;
            });

            // The command's result is whatever BevelWall returns.
            return BevelWall(validator);
        }

        #region Private Methed

        /// <summary>
        /// 倒角墙
        /// </summary>
        /// <param name="validator">验证</param>
        /// <returns>结果</returns>
        private Result BevelWall(ControlValidator validator)
        {
            
            return Result.Succeeded;
        }

        /// <summary>
        /// 创建倒角墙
        /// </summary>
        /// <param name="firstLine">第一个线</param>
        /// <param name="secondLine">第二个线</param>
        /// <param name="intersectionPt">交叉点</param>
        /// <param name="firstWall">第一个墙</param>
        /// <param name="secondWall">第二个墙</param>
        /// <param name="firstReverse">第一个反转</param>
        /// <param name="secondReverse">第二个反转</param>
        private void CreatBevelWall(Line firstLine, Line secondLine, XYZ intersectionPt, Wall firstWall, Wall secondWall, bool firstReverse, bool secondReverse)
        {
            
        }

        /// <summary>
        /// Checks whether joins are allowed at both ends of the wall and returns when they are.
        /// </summary>
        private void AllowWallJoin(Wall wall, Curve curve, bool isReverse)
        {
            // End 0 is the wall's start and end 1 is its end.
            bool flg0 = WallUtils.IsWallJoinAllowedAtEnd(wall, 0);
            bool flg1 = WallUtils.IsWallJoinAllowedAtEnd(wall, 1);

            //如果墙允许链接
            if (flg0 && flg1)
            {
                return;
            }
        }

        #endregion
    }
}
