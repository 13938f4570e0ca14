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
    /// <summary>
    /// Places straight and rotated grid lines in the active Revit document, keeping the start and
    /// end coordinates of the east-west and north-south axes it adds.
    /// </summary>
    public class DrawRevitAxis
    {
        /// <summary>
        /// Both offsets are negative, so adding them moves a point back along the axis direction
        /// rather than forward.
        /// </summary>
        public const double OutSideLen = -16.404199475065617;
        public const double ExtendLen = -5.468011811023622;

        #region Private Fields

        private readonly Autodesk.Revit.ApplicationServices.Application rvtApp;
        private readonly UIApplication rvtUIapp;
        private readonly Autodesk.Revit.DB.Document rvtDoc;

        /// <summary>
        /// Readonly, so this ratio can only be set in a constructor and stays fixed for the
        /// object's lifetime.
        /// </summary>
        private readonly double lenRation;

        // 记录左右（东西向）轴线
        private double leftRightEndX;
        private double leftRightEndY;
        private double leftRightStartX;
        private double leftRightStartY;
        /// <summary>
        /// Element ids of the created grids. All grids and the rotated subset are kept apart so the
        /// rotated ones can be handled on their own.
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
    }
}
