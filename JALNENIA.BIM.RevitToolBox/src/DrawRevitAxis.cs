/*
 * Builds a straight Revit grid layout from dialog data given in millimetres. The constructor keeps
 * the active document, the data and an optional grid type. CreateGrids converts offsets to feet,
 * lays one set of grids along X and one along the angled direction, and rotates every end point
 * about the origin by the insert angle. It creates all grids inside one transaction through
 * AddGrid, which sets the type and name and records each id.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using _Application = Autodesk.Revit.ApplicationServices.Application;


//增加Revit轴网
namespace JALNENIA.BIM.RevitToolBox
{
    public class DrawRevitAxis
    {
        /// <summary>
        /// Negative, so basePoint + direction * OutSideLen falls before the base point and length -
        /// OutSideLen runs past the far end, making each grid overhang the outer grids by the same
        /// amount at both ends.
        /// </summary>
        public const double OutSideLen = -16.404199475065617;
        public const double ExtendLen = -5.468011811023622;

        #region Private Fields

        private readonly Autodesk.Revit.ApplicationServices.Application rvtApp;
        private readonly UIApplication rvtUIapp;
        private readonly Autodesk.Revit.DB.Document rvtDoc;

        /// <summary>
        /// Turns millimetres into feet, Revit's internal length unit, since one foot is 304.8 mm;
        /// for example, 3000 mm becomes about 9.843.
        /// </summary>
        private readonly double lenRation;

        // 记录左右（东西向）轴线
        private double leftRightEndX;
        private double leftRightEndY;
        private double leftRightStartX;
        private double leftRightStartY;
        /// <summary>
        /// Never cleared, so calling CreateGrids twice on one instance returns the grids from both
        /// calls.
        /// </summary>
        private List<ElementId> listAllGrids;
        private List<ElementId> listRotateGris;
        private GridType m_gridType;

        // 记录上下（南北向）轴线
        private double upDownEndX;
        private double upDownEndY;
        private double upDownStartX;
        private double upDownStartY;

        #endregion Private Fields

        private AxisLineData axisLineData;

        /// <summary>
        /// axisLineData: 直线轴网对话框确定后的数据（mm）；gridType为null时用文档的默认轴网类型
        /// </summary>
        public DrawRevitAxis(UIApplication uiApp, AxisLineData axisLineData, GridType gridType)
        {
            rvtUIapp = uiApp;
            rvtApp = uiApp.Application;
            rvtDoc = uiApp.ActiveUIDocument.Document;
            lenRation = 1 / 304.8;
            this.axisLineData = axisLineData;
            m_gridType = gridType;
            listAllGrids = new List<ElementId>();
            listRotateGris = new List<ElementId>();
        }

        /// <summary>
        /// 在一个事务中建立轴网：竖向轴线沿夹角方向、位于上下开间的位置，横向轴线位于左右进深的位置，
        /// 两端各伸出OutSideLen；再整体绕原点转过插入角。返回建立的轴网
        /// </summary>
        public List<ElementId> CreateGrids()
        {
            double udLen = axisLineData.UpDownLen * lenRation;
            double lrLen = axisLineData.LeftRightLen * lenRation;
            XYZ along = new XYZ(1, 0, 0);
            // 夹角以float弧度保存：先取回四位小数的度数，90度时竖向轴线才正好竖直
            double angle = System.Math.Round(axisLineData.angle * 180 / System.Math.PI, 4) * System.Math.PI / 180;
            XYZ slant = new XYZ(System.Math.Cos(angle), System.Math.Sin(angle), 0);
            // The insert angle is in degrees, and the axis is Z through the origin, so the whole
            // layout turns about the project origin.
            Transform rotate = Transform.CreateRotation(XYZ.BasisZ, axisLineData.insertAngel * System.Math.PI / 180);
            using (Transaction trans = new Transaction(rvtDoc, "绘制轴网"))
            {
                trans.Start();
                for (int i = 0; i < axisLineData.updownData.Count; i++)
                {
                    // Vertical grids are placed at X offsets from updownData and run along slant
                    // for the left-right depth; updownDataAxisNum is read with the same index, so
                    // it needs at least as many entries.
                    XYZ basePoint = along * (axisLineData.updownData[i] * lenRation);
                    AddGrid(rotate, basePoint + slant * OutSideLen, basePoint + slant * (lrLen - OutSideLen),
                        axisLineData.updownDataAxisNum[i].axisLable);
                }
                for (int i = 0; i < axisLineData.leftrightData.Count; i++)
                {
                    // Horizontal grids are offset along slant, not Y, so at angles other than 90
                    // they start on the slanted lines, and each runs along X for the up-down span.
                    XYZ basePoint = slant * (axisLineData.leftrightData[i] * lenRation);
                    AddGrid(rotate, basePoint + along * OutSideLen, basePoint + along * (udLen - OutSideLen),
                        axisLineData.leftrightAxisNum[i].axisLable);
                }
                trans.Commit();
            }
            return listAllGrids;
        }

        private void AddGrid(Transform rotate, XYZ start, XYZ end, string lable)
        {
            Grid grid = Grid.Create(rvtDoc, Line.CreateBound(rotate.OfPoint(start), rotate.OfPoint(end)));
            if (m_gridType != null)
            {
                grid.ChangeTypeId(m_gridType.Id);
            }
            grid.Name = lable;
            listAllGrids.Add(grid.Id);
            if (axisLineData.insertAngel != 0)
            {
                listRotateGris.Add(grid.Id);
            }
        }
    }
}
