using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    #region 一键标轴线

    /// <summary>
    /// Arc axis data: angles are in radians and the radius is in internal units.
    /// </summary>
    public struct LZAxisArc//生成圆形轴线
    {
        public double startAngel;
        public double endAngel;
        public double radius;
        public string lable;
    }

    public enum LZAXISTYPE
    {
        LZLINEAXIS,
        LZARCLINEAXIS,
        LZARCAXIS
    }

    public enum ControlAxisType
    {
        standardType,
        upleftType,
        downrightType
    }
    #endregion

    /// <summary>
    /// Index of a curtain grid line and whether it belongs to the U or V grid.
    /// </summary>
    public struct AddGridLineInfo
    {
        public int Index;
        public bool IsUIndex;
    }

    public enum CurtainOperationType
    {
        Waiting,
        AddGridLine,
        MoveGridLine,
        DeleteGridLine,
        AddSegment,
        DeleteSegment,
        AddLineMullion,
        AddSegMullion,
        DeleteMullion,
        SetSinglePanelType,
        SetAllPanelType
    }

    public enum CurveType
    {
        Line,
        Arc,
        /// <summary>
        /// Segment's definition state: the left and right flags add up to DEFINED.
        /// </summary>
        NOTFINISHED = 0,
        LEFTDEFINED = 1,
        RIGHTDEFINED = 2,
        DEFINED = LEFTDEFINED | RIGHTDEFINED,
        NOTDEFINE = 4
    }

    /// <summary>
    /// Which halves of a split came out empty.
    /// </summary>
    public enum DichotomyResult
    {
        LeftEmpty,
        RightEmpty,
        BothEmpty,
        BothNoEmpty
    }

    public enum HorizAlineType
    {
        Down,
        Mid,
        Up
    }

    public enum InsertColumunMode
    {
        InsertPoint,
        OneGridPointOfIntersection,
        MulitGridiPointOfIntersection
    }
}
