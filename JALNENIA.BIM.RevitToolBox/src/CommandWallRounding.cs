/*
 * External command for rounding the corner between two walls. Execute builds a ControlValidator
 * over the active UI document with a filter that accepts walls, then passes it to RoundingWall and
 * returns that method's result. GetArcMidPoint picks the middle point of the rounding arc from the
 * walls' intersection and start points.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace JALNENIA.BIM.RevitToolBox
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandWallRounding : RevitCommandBase
    {
        #region Fields
        private Document m_doc;
        private UIDocument m_uiDoc;
        private Selection m_selection;
        private Application m_application;

        private FormRounding m_formRounding;
        #endregion

        /// <summary>
        /// revit商业外部命令执行
        /// </summary>
        /// <param name="commandData">命令数据</param>
        /// <param name="message">消息</param>
        /// <param name="elements">elements元素集</param>
        /// <returns>使用运行结果</returns>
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

            // The command's result is whatever RoundingWall returns.
            return RoundingWall(validator);
        }

        #region Private Method
        private Result RoundingWall(ControlValidator validator)
        {
            
            return Result.Succeeded;
        }

        private void CreatBevelWall(Line firstLine, Line secondLine, XYZ intersectionPt, Wall firstWall, Wall secondWall, bool firstReverse, bool secondReverse)
        {
            
        }


        /// <summary>
        /// Checks whether joins are allowed at both wall ends (0 start, 1 end) and returns when
        /// they are.
        /// </summary>
        private void AllowWallJoin(Wall wall, Curve curve, bool isReverse)
        {
            bool flg0 = WallUtils.IsWallJoinAllowedAtEnd(wall, 0);
            bool flg1 = WallUtils.IsWallJoinAllowedAtEnd(wall, 1);

            //如果墙允许链接
            if (flg0 && flg1)
            {
                return;
            }
        }

        /// <summary>
        /// 计算圆弧的中点
        /// </summary>
        /// <param name="intersectionPt">交点</param>
        /// <param name="firstNewStartPt">1号墙起点</param>
        /// <param name="secondNewStartPt">2号墙起点</param>
        /// <param name="secondLine">2号墙曲线</param>
        private XYZ GetArcMidPoint(XYZ intersectionPt, XYZ firstNewStartPt, XYZ secondNewStartPt, Line secondLine)
        {
            // firstNewStartPt is used as a vector from the origin and compared with the direction
            // from the second start point to the intersection.
            double angle = Math.Abs(firstNewStartPt.AngleBetween(intersectionPt - secondNewStartPt));
            // For an angle under 90°, the result is halfway between the intersection and the
            // second line's parametric midpoint. With the intersection at (0, 0, 0) and a line
            // from (10, 0, 0) to (20, 0, 0), that gives (7.5, 0, 0). Otherwise the intersection
            // itself is returned.
            return angle < Math.PI / 2 ? ((intersectionPt + secondLine.Evaluate(0.5, true)).Divide(2)) : intersectionPt;
        }

        #endregion
    }
}
