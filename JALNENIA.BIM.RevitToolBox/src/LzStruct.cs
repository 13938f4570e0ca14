/*
 * Groups small value types and enums for axis labelling, curtain grid editing, curve and segment
 * states, alignment and column placement. Several enums give one value two names, so members from
 * different sections compare equal.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace JALNENIA.BIM.RevitToolBox
{
    #region 一键标轴线

    /// <summary>
    /// Describes one arc axis by start angle, end angle, radius and label text.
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
        SetAllPanelType,
        /// <summary>
        /// DesignCurtainForm 的名称: 与上面的操作相同, 另有显示和隐藏墙板
        /// </summary>
        SelectLine = Waiting,
        /// <summary>
        /// Each alias equals its counterpart, so a switch cannot list both names as case labels,
        /// and ToString on such a value may return either name.
        /// </summary>
        AddLine = AddGridLine,
        MoveLine = MoveGridLine,
        DeleteLine = DeleteGridLine,
        HoverGridLine = AddLineMullion,
        HoverSegment = AddSegMullion,
        ChangeSinglePanelType = SetSinglePanelType,
        ChangeAllPanelType = SetAllPanelType,
        /// <summary>
        /// Counting resumes after ChangeAllPanelType (10), so DisplayPanel is 11 and HidePanel 12.
        /// </summary>
        DisplayPanel,
        HidePanel
    }

    public enum CurveType
    {
        Line,
        Arc,
        /// <summary>
        /// Segment's definition state: the left and right flags add up to DEFINED.
        /// </summary>
        NOTFINISHED = 0,
        /// <summary>
        /// Shares value 1 with Arc, as NOTFINISHED shares 0 with Line.
        /// </summary>
        LEFTDEFINED = 1,
        RIGHTDEFINED = 2,
        /// <summary>
        /// 1 | 2 = 3; NOTDEFINE (4) lies outside both flag bits.
        /// </summary>
        DEFINED = LEFTDEFINED | RIGHTDEFINED,
        NOTDEFINE = 4
    }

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
        Up,
        /// <summary>
        /// 幕墙网格的对齐: 左、居中、右 (DesignCurtainForm, RevitCurtain)
        /// </summary>
        Left,
        /// <summary>
        /// Left, Middle and Right take 3, 4 and 5, distinct from Down, Mid and Up (0, 1, 2).
        /// </summary>
        Middle,
        Right
    }

    public enum InsertColumunMode
    {
        InsertPoint,
        OneGridPointOfIntersection,
        MulitGridiPointOfIntersection,
        Point,
        Zone
    }
}
