/*
 * Builds arc-shaped grid layouts in a Revit document from an AxisArcData record and a requested
 * grid direction. DrawGridInSelComGrid resolves the reference grid, either from the stored element
 * id or through SetEntity, checks the orientation of its three shared grids and commits. It then
 * hands a new Transaction to DrawGridInRevit, which writes the arc parameters onto the reference
 * grid and draws four arc groups (up, down, left, right) through DrawArcGridInRevit,
 * DrawMultiSegmentGrids and AppendLoop. CreatMulitGridsAndDel then replaces or deletes duplicate
 * grids and can re-enter DrawGridInRevit. All steps share axisArcData (refGrid id string,
 * orientPoint, radii, angle), centerInfo, myPointGidCount and isHorizonal, and SetOption must run
 * before any drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using JALNENIA.RevitCommonLib.GlobalClasses;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 绘制revit的圆弧轴网
    /// </summary>
    public partial class DrawRevitArcAxis
    {
        private const double DIMLENGTH = 1600;
        /// <summary>
        /// Because this ratio is below 1, (INSIDERATE - 1) is negative, so the offsets built from
        /// it in SetEntity and JudgeOrientation point the opposite way to the radius. For example,
        /// 2 * 2400 * (-0.333) / 0.667 is about -2396.
        /// </summary>
        private const double INSIDERATE = 0.667;//差不多是1600/2400
        private const double ARCEXTEND = Math.PI / 10.0;//圆弧轴网在延长线上延长多绘制了18度(0.3141592653589793)
        // Pi radians == 180 degree     二四象限为正，三一象限为负
        #region 绘制其他的属性、类及其它
        //start设置所需变量

        #region Revit中的

        private readonly UIApplication uiApp;
        private readonly Document doc;//revit文档
        private readonly UIDocument uiDoc;
        /// <summary>
        /// Revit中的圆弧共享三根轴网的guid
        /// </summary>
        public static Guid SHAREGRIDGUID;

        #endregion
        #region 确认圆弧数据

        /// <summary>
        /// 当用户未编辑时候的共享数据
        /// </summary>
        private NoneEditArcAxisData noneEditArcData;

        /// <summary>
        /// 绘制圆弧 axisArcData
        /// </summary>
        private AxisArcData axisArcData;
        #endregion
        #region 绘制直线变量

        /// <summary>
        /// 标头
        /// </summary>
        private List<string> aidedLable;
        /// <summary>
        /// 是否要绘制辅助轴线
        /// </summary>
        private bool isDrawAdiedGid;
        /// <summary>
        /// 本次改变的绘制圆弧时候的角度，用于记录
        /// </summary>
        private float startAngel;
        /// <summary>
        /// 圆弧绘制时候的所居象限
        /// </summary>
        private Quadrant? lastQuadrant;//定义绘制圆弧是时候第一段圆弧所在的象限，用于标记

        /// <summary>
        /// The constructor sets this to true exactly when the requested type is GridType.Vertical.
        /// GetAxisArcDataInDoc maps it back so that true gives Horizontal. The value is also copied
        /// into noneEditArcData and passed to every ArcGridStyle call.
        /// </summary>
        private bool isHorizonal;//上下轴网垂直，左右轴网水平

        /// <summary>
        /// ShareArcGridsNoChang compares this against the orientation of existing arc grids.
        /// GetAxisArcDataInDoc overwrites it from isHorizonal.
        /// </summary>
        private GridType m_gridType;//所需绘制的轴网的类型
        #endregion
        #endregion
        /// <summary>
        /// 绘制revit圆弧轴网
        /// </summary>
        /// <param name="uiDoc"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DrawRevitArcAxis(UIDocument uiDoc, AxisArcData axisArcData, GridType gridType)
        {
            #region 构造函数
            isHorizonal = gridType == GridType.Vertical;
            this.uiDoc = uiDoc;
            this.doc = this.uiDoc.Document;
            this.uiApp = uiDoc.Application;

            // Later methods read and overwrite refGrid and orientPoint on this field, and
            // DrawGridInSelComGrid returns the same field to its caller.
            this.axisArcData = axisArcData;
            this.m_gridType = gridType;
            //数据收集
            this.isDrawAdiedGid = false;
            // DrawArcGridInRevit reads indices 1 to 4 of this list, so the configured label list
            // needs at least five entries. GetLines replaces the whole list.
            this.aidedLable = Options.options.gridDefOpts.auxGridLable;
            #endregion
        }

        #region 2015-6-29 统一调度

        /// <summary>
        /// 根据编辑的圆弧或是前若干步骤变量来绘制圆弧轴网
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReturnResult DrawGridInRevit(Transaction transToControl, Grid refGrid)
        {
            // Stays null until DrawDirectGrid fills it through its out parameter. A null center
            // later makes center.Copy() in DrawArcGridInRevit throw.
            XYZ center = null;
            // The next line dereferences noneEditArcData, which the constructor never assigns, so
            // SetOption is called first.
            SetOption();
            noneEditArcData.isHorizontal = isHorizonal;
            // The using block disposes the Transaction it receives. For that reason the callers in
            // DrawGridInSelComGrid pass a freshly constructed Transaction each time.
            using (transToControl)
            {
                // If the transaction cannot start, nothing is drawn or written and Failed is
                // returned.
                if (transToControl.Start("绘制revit圆弧轴网") != TransactionStatus.Started)
                    return ReturnResult.Failed;

                // With no reference grid, the layout is drawn from scratch. Otherwise the document
                // is first checked for a conflicting arc grid.
                if (refGrid == null)
                {
                    DrawDirectGrid(out center, out refGrid, transToControl);
                }
                else
                {
                    // A false result means another arc grid with the same orientation already
                    // exists. The open transaction is committed with nothing drawn, a dialog
                    // reports the commit result, and Failed is returned whether or not the commit
                    // succeeded.
                    if (!ShareArcGridsNoChang())
                    {
                        if (transToControl.Commit() != TransactionStatus.Committed)
                            Autodesk.Revit.UI.TaskDialog.Show("执行结果", "执行失败" + MethodBase.GetCurrentMethod().Name);
                        else
                            Autodesk.Revit.UI.TaskDialog.Show("执行结果", "执行成功" + MethodBase.GetCurrentMethod().Name);
                        return ReturnResult.Failed;
                    }
                    //如果不是画的原始轴网，一直都是空的
                    axisArcData.orientPoint = null;
                    // The reference grid id is stored before redrawing, because DrawDirectGrid
                    // overwrites refGrid through its out parameter.
                    axisArcData.refGrid = refGrid.Id.IntegerValue.ToString();
                    DrawDirectGrid(out center, out refGrid, transToControl);
                }
                // Fallback used for the orient point coordinates when axisArcData.orientPoint is
                // null.
                XYZ origin = new XYZ(0, 0, 0);

                // The six writes store the arc definition on the reference grid: arc flag, orient
                // point X and Y, outer radius, inner radius and angle to X. On the redraw branch
                // orientPoint was nulled just above, so unless DrawDirectGrid assigns it, X and Y
                // are written as 0.
                SharedParameter.AddGridNumAndData(refGrid, Enum.GetName(typeof(ArcParameters), ArcParameters.IsArc), EnumHelper.ArcParametersArry[1]);

                SharedParameter.AddGridNumAndData(refGrid, Enum.GetName(typeof(ArcParameters), ArcParameters.OrientPointX), axisArcData.orientPoint == null ? origin.X : axisArcData.orientPoint.X);
                SharedParameter.AddGridNumAndData(refGrid, Enum.GetName(typeof(ArcParameters), ArcParameters.OrientPointY), axisArcData.orientPoint == null ? origin.Y : axisArcData.orientPoint.Y);
                SharedParameter.AddGridNumAndData(refGrid, Enum.GetName(typeof(ArcParameters), ArcParameters.RadiusOut), axisArcData.radiusOut);
                SharedParameter.AddGridNumAndData(refGrid, Enum.GetName(typeof(ArcParameters), ArcParameters.RadiusIn), axisArcData.radiusIn);
                SharedParameter.AddGridNumAndData(refGrid, Enum.GetName(typeof(ArcParameters), ArcParameters.AngleToX), axisArcData.angleToX);

                // Only after the parameters are stored is a null orientPoint replaced by the
                // origin, so GetCenter later offsets from (0, 0, 0).
                if (axisArcData.orientPoint == null)
                    axisArcData.orientPoint = origin;
                // Order matters here: the arcs are drawn first, CreatMulitGridsAndDel then cleans
                // up duplicates and may call DrawGridInRevit again, and only after that are the
                // text notes added.
                DrawArcGridInRevit(center);
                CreatMulitGridsAndDel(noneEditArcData);
                // This reads the flag on axisArcData, not the isDrawAdiedGid field, which the
                // constructor sets to false.
                if (axisArcData.isDrawAidedGid)
                {
                    CreatAxisTextNotes(center, upAxisLineData);
                    CreatAxisTextNotes(center, downAxisLineData);
                    CreatAxisTextNotes(center, leftAxisLineData);
                    CreatAxisTextNotes(center, rightAxisLineData);
                }
                // The dialog reports whether the commit succeeded, but the method returns
                // Fininshed in either case.
                if (transToControl.Commit() != TransactionStatus.Committed)
                    Autodesk.Revit.UI.TaskDialog.Show("执行结果", "执行失败" + MethodBase.GetCurrentMethod().Name);
                else
                    Autodesk.Revit.UI.TaskDialog.Show("执行结果", "执行成功" + MethodBase.GetCurrentMethod().Name);
            }
            return ReturnResult.Fininshed;
        }

        /// <summary>
        /// 判断数据是否为重复
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ShareArcGridsNoChang()
        {
            // Reassigned for every arc grid in the loop below, so only the current grid's data is
            // inspected.
            List<GridData> gridDatas = null;
            Element ele = this.doc.GetElement(this.axisArcData.refGrid);
            // Only the grids that carry an arc radius of their own are checked.
            var myGridArc = from g in this.doc.FindeAllParameters(typeof(Grid))

                            where HasArcRadius(g)

                            select g;

            if (myGridArc != null)
            {
                // The query runs here. Only grids whose outer and inner radius parameters are both
                // nonzero and of the same sign, as tested by HasArcRadius, are visited.
                foreach (var grid in myGridArc)
                {
                    gridDatas = grid.YieldBackRevitGridsData();
                    // Grids without data are skipped. The test below reads entries 0 to 2, so any
                    // grid that is not skipped needs at least three.
                    if(gridDatas.Count == 0) continue;


                    // bo is true only when the first three data entries are all YAxes.
                    bool bo= gridDatas[0].OrientationType == OrientationType.YAxes
                    && gridDatas[1].OrientationType == OrientationType.YAxes
                    && gridDatas[2].OrientationType == OrientationType.YAxes;


                    // The pairs (bo true, Vertical) and (bo false, Horizontal) pass. Any other
                    // pairing returns false on the first such grid, for example bo true while a
                    // Horizontal grid is requested.
                    if (bo && this.m_gridType != GridType.Vertical
                        || !bo && this.m_gridType != GridType.Horizontal)
                    {
                        //该重复图元内有圆弧、且是同方向的轴网
                        return false;//表示不能绘制共享轴网
                    }
                }
            }
            //该重复图元，无圆弧或是方向不同、都可以绘制共享轴网
            return true;
        }
        #endregion
        #region 2015-6-26 根据编辑的和之前的数据绘制直线
        /// <summary>
        /// 根据编辑的圆弧或是前若干步骤变量来绘制圆弧轴网
        /// </summary>
        /// <exception cref="System.NotSupportedException">
        /// 抛出异常说明圆弧轴网不能绘制
        /// </exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AxisArcData DrawGridInSelComGrid(out Transaction transToControl, out Grid refGrid)
        {
            // Same precondition as DrawGridInRevit: options are set before anything is read.
            SetOption();
            refGrid = null;

            // The out parameter points at this same transaction, which is disposed when the block
            // ends on every return or throw path.
            using (Transaction t = new Transaction(doc))
            {
                transToControl = t;
                // On a failed start the method returns null and refGrid stays null.
                if (t.Start("绘制revit轴网") != TransactionStatus.Started)
                {
                    return null;
                }
                // After a previous drawing, the stored id is cleared so that the shared-element
                // branch below runs.
                if (this.axisArcData.hasDrawGrid)
                {
                    this.axisArcData.refGrid = null;//防止之前的状态干扰接下来的新轴网绘制
                }
                #region 如果选择了已经绘制的轴网
                // refGrid holds an element id as decimal text, written from
                // IntegerValue.ToString(). int.Parse throws if it is not numeric.
                if (axisArcData.refGrid != null)
                {
                    ElementId selEleGridId = new ElementId(int.Parse(this.axisArcData.refGrid));
                    Element selEleGrid = doc.GetElement(selEleGridId);

                    //很多时候图元会被删掉
                    if (selEleGrid == null)
                    {
                        // Returns the data untouched with refGrid still null. The transaction was
                        // started but is not committed, so disposing it rolls it back.
                        return axisArcData;
                    }
                    // The cast yields null if the element exists but is not a Grid.
                    refGrid = doc.GetElement(new ElementId(int.Parse(this.axisArcData.refGrid))) as Grid;
                }
                #endregion
                #region 如果选择的是共享图元

                // Reached when no id was stored or it was cleared above.
                if (axisArcData.refGrid == null)
                {
                    Element selEle;
                    SetEntity(out selEle);//无论有无都得重新获取，因为可能编辑。
                    this.axisArcData.orientPoint = null;//作为重新绘制时候的定义“新绘制”。画新圆心要用到     

                    // All three shared grids must report YAxes. Otherwise NotSupportedException is
                    // thrown and the uncommitted transaction is discarded by the using block.
                    if (!((selEle as Grid).YieldBackRevitGridsData()[0].OrientationType == OrientationType.YAxes
                        && (selEle as Grid).YieldBackRevitGridsData()[1].OrientationType == OrientationType.YAxes
                        && (selEle as Grid).YieldBackRevitGridsData()[2].OrientationType == OrientationType.YAxes))
                    {
                        throw new NotSupportedException("不能绘制直角坐标系下的圆弧轴网");
                    }
                    // Committed before DrawGridInRevit because that method starts its own
                    // transaction, and Revit allows only one open transaction per document.
                    t.Commit();
                    DrawGridInRevit(new Transaction(doc), selEle as Grid);
                    // Overwritten at once by the out parameter of RemoveGridsToEdit.
                    refGrid = selEle as Grid;
                    //记录画圆弧轴网的共享参数的六个值
                    #region 2015-6-29删除轴网的复杂性
                    RemoveGridsToEdit(out refGrid);//首先绘制的这个轴网将会是画圆弧轴网时候的定义轴网的共享图元
                    #endregion
                    return this.axisArcData;
                }
                #endregion

                else
                {
                    // Parameterless overload, used when the reference grid came from the stored
                    // id.
                    SetEntity();
                    Grid gridSel = refGrid;
                    // The first grid in the shared set must be linear, or NotSupportedException is
                    // thrown.
                    IList<Element> selgrids = SharedParameter.YieldSharedParementerGrids(gridSel);
                    //都是运用复杂性下共享图元直线轴网前三个图元
                    if (!(selgrids[0] as Grid).IsLinear)
                    {
                        throw new NotSupportedException("不能绘制直角坐标系下的圆弧轴网");
                    }
                    this.axisArcData.orientPoint = null;//记录当前编辑状态是新绘制的

                    // Committed for the same reason as in the other branch: DrawGridInRevit needs
                    // to start its own transaction.
                    t.Commit();
                    DrawGridInRevit(new Transaction(doc), gridSel);
                    //记录画圆弧轴网的共享参数的六个值
                    refGrid = gridSel;
                    RemoveGridsToEdit(out refGrid);//第一个轴网将会是画好圆弧轴网的定义的共享

                    return this.axisArcData;
                }
            }
        }


        /// <summary>
        /// Ignores its parameter and works on the element named by axisArcData.refGrid. It takes a
        /// pick point from that element's location and draws a line from there along X. It also
        /// stores RadiusOut and the arc flag on the element, then creates a grid from the line
        /// together with the end reference it collected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetEntity(Element ele)
        {
            // Receives the curve's start reference when the location is a curve, and is passed to
            // MarkCurveCreat.
            ReferenceArray sele = new ReferenceArray();
            XYZ pickPnt1 = null;
            Element selEle = this.doc.GetElement(this.axisArcData.refGrid);
            Location loc = selEle.Location;
            // When the location is null, or neither a point nor a curve, pickPnt1 stays null and
            // the Add call below throws NullReferenceException.
            if (loc != null)
            {
                LocationPoint locpt = loc as LocationPoint;
                LocationCurve locat = loc as LocationCurve;
                if (locpt != null)
                {
                    pickPnt1 = locpt.Point;
                }
                else if (locat != null)
                {
                    Curve curve = locat.Curve;
                    sele.Append(curve.GetEndPointReference(0));

                    int innum = Options.options.gridDefOpts.GetGridsPlace();
                    // Evaluate with false treats the value as a raw curve parameter. Change
                    // mirrors the configured index when centerInfo.Z is not positive.
                    pickPnt1 = curve.Evaluate(Change(innum), false);
                }
            }
            // For radiusOut = 2400: 4800 * (-0.333) / 0.667 is about -2396, so the new point lies
            // about 2396 units toward negative X. A radius of 0 gives len 0.
            double len = 2 * axisArcData.radiusOut * (INSIDERATE - 1) / INSIDERATE;

            XYZ newPoint1 = pickPnt1.Add(new XYZ(len, 0, 0));

            // The same DoEditData object is reused: changing DataName and DataValue and calling Do
            // again writes the second parameter onto the same parameter set.
            DoEditData editData = new DoEditData(selEle.Parameters)
            {
                DataName = Enum.GetName(typeof(ArcParameters), ArcParameters.RadiusOut),
                DataValue = axisArcData.radiusOut
            };
            editData.Do();
            editData.DataName = Enum.GetName(typeof(ArcParameters), ArcParameters.IsArc);
            editData.DataValue = EnumHelper.ArcParametersArry[1];
            editData.Do();
            // If len is 0 the two points coincide, and Line.CreateBound throws for a curve that is
            // too short.
            Curve c1 = Line.CreateBound(pickPnt1, newPoint1);

            Grid grid;

            AxisCreattion.MarkCurveCreat(this.doc, sele, c1, out grid);

        }
        #endregion
        #region 2015-6-27 获得圆弧圆心(key)
        /// <summary>
        /// 最后确定圆弧算法，主要依据四、五号数据和共享图元【核心算法】
        /// 
        /// </summary>
        /// <param name="grid">此方法只有在共享图元下调用</param>
        /// <param name="angleToX"></param>
        /// <param name="insideRadius"></param>
        /// <param name="listXYZ"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReturnResult GetArcDataByOrientPoint(Grid grid, XYZ orientPoint, double angleToX, double insideRadius, List<XYZ> listXYZ, ref Quadrant? quadrant)
        {
            XYZ center;
            // The shared set must hold at least three grids, because indices 0, 1 and 2 are read
            // below.
            IList<Element> primitves = SharedParameter.YieldSharedParementerGrids(grid);

            //The kindOfCurve , is relative to the orientPoint or the tangent in the startpoint
            XYZ tangentPoint2 = orientPoint;
            // Stays 口 when the first grid is linear, so GetCenter then offsets by (+r, +r).
            Quadrant q1 = Quadrant.口;
            #region 关于计算cur1
            XYZ startPoint = primitves[0].YieldCurvePoints()[0];

            // For a curved first grid, JudgeOrientation classifies it. The start tangent becomes
            // -X when that result is 二, and +X in every other case.
            if ((primitves[0] as Grid).IsLinear == false)
            {
                Quadrant q;
                q = this.JudgeOrientation(startPoint, (primitves[0] as Grid).YieldCurvePoints()[1], orientPoint, Line.CreateBound(startPoint, (primitves[0] as Grid).YieldCurvePoints()[1]));

                //此时半圆在上方，与圆3-4一样
                //半圆在下方=》圆2-3一样；
                tangentPoint2 = q == Quadrant.二 ? new XYZ(-1, 0, 0) : new XYZ(1, 0, 0);
                q1 = q;
            }
            Curve cur1 = CreatArcFromTanPoints(primitves[0], tangentPoint2, 1);//如果分母为零则弹出警告对话框
            #endregion

            Quadrant q2;
            // The comparison point on the second grid depends on whether grids 0 and 1 share a
            // start point, so that the classification uses the end that does not touch grid 0.
            if (primitves[0].YieldCurvePoints()[0].IsAlmostEqualTo(primitves[1].YieldCurvePoints()[0]))
            {
                q2 = this.JudgeOrientation(primitves[0].YieldCurvePoints()[1], primitves[1].YieldCurvePoints()[0], orientPoint, grid.Curve as Line);
            }
            else
            {
                q2 = this.JudgeOrientation(primitves[0].YieldCurvePoints()[1], primitves[1].YieldCurvePoints()[1], orientPoint, grid.Curve as Line);
            }
            #region 关于计算cur2，已经优化
            // The second arc is built in direction -1 when grid 0's end does not meet grid 1's
            // start, and in direction +1 when they meet.
            bool reverse = !(primitves[0].YieldCurvePoints()[1].IsAlmostEqualTo(primitves[1].YieldCurvePoints()[0]));
            Curve cur2 = CreatArcFromTanPoints(primitves[1], null, reverse ? -1 : 1);

            #endregion

            #region 关于计算cur3           
            Quadrant q3;

            // Grids 1 and 2 get the same start-point test as grids 0 and 1.
            if (primitves[1].YieldCurvePoints()[0].IsAlmostEqualTo(primitves[2].YieldCurvePoints()[0]))
            {
                q3 = this.JudgeOrientation(primitves[1].YieldCurvePoints()[1], primitves[2].YieldCurvePoints()[0], orientPoint, (primitves[2] as Grid).Curve as Line);
            }
            else
            {
                q3 = this.JudgeOrientation(primitves[1].YieldCurvePoints()[1], primitves[2].YieldCurvePoints()[1], orientPoint, (primitves[2] as Grid).Curve as Line);
            }
            // Unlike the check for cur2, reverse is true here when grid 1's end does meet grid 2's
            // start.
            reverse = primitves[1].YieldCurvePoints()[1].IsAlmostEqualTo(primitves[2].YieldCurvePoints()[0]);
            Curve cur3 = CreatArcFromTanPoints(primitves[2], null, reverse ? -1 : 1);
            #endregion
            // The caller's quadrant receives q1, the same value that selects the diagonal offset
            // in GetCenter.
            quadrant = q1;
            int[] arry = { (int)q1, (int)q2, (int)q3 };
            //获得圆心
            center = this.GetCenter(insideRadius, listXYZ, q1,
                primitves[0].YieldCurvePoints()[0],
                primitves[2].YieldCurvePoints()[1]);
            // center is null when q1 is none of the four cases handled in GetCenter.
            return new ReturnResult(center);
        }
        #endregion
        #region 2015-7-12 获得圆弧数据

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReturnResult GetAxisArcDataInDoc(double angleToX, double insideRadius,
            Quadrant? quadrant, List<XYZ> listXYZ, XYZ center)
        {
            // Inverse of the constructor's mapping: isHorizonal true gives Horizontal.
            m_gridType = this.isHorizonal ? GridType.Horizontal : GridType.Vertical;//new 定义的轴网是水平或是垂直
            // Resetting to +Z makes Change return indices unchanged, and makes AppendLoop test
            // against 二.
            centerInfo = new XYZ(0, 0, 1);

            //获得六个四分象限的延长线上的轴网的数据
            GetRvtAxisData(center);
            return ReturnResult.Fininshed;
        }
        #endregion
        #region 获得圆弧边线上的延长线的数据

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReturnResult GetArcDataExtend()
        {
            return ReturnResult.Fininshed;
        }
        #endregion
        #region 2015-6-27 获得圆心

        [MethodImpl(MethodImplOptions.NoInlining)]
        private XYZ GetCenter(double insideRadius, List<XYZ> listXYZ, Quadrant? quadrant, XYZ startPoint, XYZ endPoint)
        {
            // Stays null for a null quadrant or any value outside the four cases.
            XYZ center = null;
            //文档原点始终以绘制原点为根据
            XYZ origin =
                 this.axisArcData.orientPoint == null ? new XYZ(0, 0, 0) :
                 new XYZ(this.axisArcData.orientPoint.X, this.axisArcData.orientPoint.Y, 0);
            //背着中心看，象限名词
            switch (quadrant)
            {
                // Each case shifts the origin diagonally by insideRadius. With origin (0, 0) and
                // insideRadius 1000, 匸 gives (-1000, 1000, 0) and 冂 gives (1000, -1000, 0).
                case Quadrant.口:
                    center = origin + new XYZ(insideRadius, insideRadius, 0);
                    break;
                case Quadrant.匸:
                    center = origin + new XYZ(-insideRadius, insideRadius, 0);
                    break;
                case Quadrant.凵:
                    center = origin + new XYZ(-insideRadius, -insideRadius, 0);
                    break;
                case Quadrant.冂:
                    center = origin + new XYZ(insideRadius, -insideRadius, 0);
                    break;
                case null:
                    break;
                default:
                    break;
            }
            return center;
        }

        /// <summary>
        /// 根据图元信息和编辑信息确定端点切线
        /// </summary>
        /// <param name="startPoint">圆弧起点</param>
        /// <param name="endPoint">圆弧终点</param>
        /// <param name="orientPoint">绘制原点</param>
        /// <param name="line">轴网的直线</param>
        /// <returns>返回key所在的（复杂性下）区域,左上区域返回是1</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Quadrant JudgeOrientation(XYZ startPoint, XYZ endPoint, XYZ orientPoint, Line line)
        {
            //在这里象限的划分按照右上、右下、左下和左上四个象限为1、2、3、4
            Quadrant quadrant;
            // Vector components smaller than this are treated as lying on an axis.
            double ERROR = 1e-6;
            //首先计算圆弧的圆心
            XYZ center = 2 * GetDistanceLength() * (INSIDERATE - 1) / INSIDERATE * new XYZ(1, 1, 0) + new XYZ(orientPoint.X, orientPoint.Y, 0);
            //然后判断圆弧的包含的象限的数量
            if (Math.Abs(center.DistanceTo(startPoint) - center.DistanceTo(endPoint)) <= 5.0)
            {
                //说明这段圆弧时绕圆心的线1-2
                XYZ diffVextor = startPoint - center;
                // Both branches pick 口 for a positive X and 凵 for a negative X. They differ only
                // at X exactly 0, which falls into this branch and yields 口.
                if (Math.Abs(diffVextor.X) < ERROR || Math.Abs(diffVextor.Y) < ERROR)
                {
                    if (diffVextor.X >= 0)
                        quadrant = Quadrant.口;
                    else
                        quadrant = Quadrant.凵;
                }
                else
                {
                    if (diffVextor.X > 0)
                        quadrant = Quadrant.口;
                    else
                        quadrant = Quadrant.凵;
                }

            }
            else
            {
                //说明这段圆弧的两个端点在不同的象限
                XYZ midPoint = CreatPlatLaw.MidPoint(line);
                //已经确定它是一个线性图元,然后计算与右象限进行判断；
                XYZ dircVector = GetDirciVect2(true);//利用两根轴网的方向向量进行计算
                // dist measures from the center to the point that PointOnLine derives from the
                // direction vector, the start point and the line's midpoint. If that is larger
                // than the center-to-start distance, the midpoint rather than the start point
                // decides the side.
                double dist = center.DistanceTo(CreatPlatLaw.PointOnLine(dircVector, startPoint, midPoint));
                if (dist > center.DistanceTo(startPoint))
                {
                    //说明这段弧形的起点在右侧
                    XYZ diffVect = midPoint - center;
                    if (Math.Abs(diffVect.X) < ERROR || Math.Abs(diffVect.Y) < ERROR)//诸如垂直或是水平等判断角
                    {
                        if (diffVect.X >= 0)
                            quadrant = Quadrant.口;
                        else
                            quadrant = Quadrant.凵;
                    }
                    else
                    {
                        if (diffVect.X > 0)
                            quadrant = Quadrant.口;
                        else
                            quadrant = Quadrant.凵;
                    }
                }
                else
                {
                    //说明这段弧形的起点在左侧
                    XYZ diffVect = startPoint - center;
                    // On the left side, a non-positive X gives 匸 and a positive X gives 冂, with
                    // the same zero-tolerance split as above.
                    if (Math.Abs(diffVect.X) < ERROR || Math.Abs(diffVect.Y) < ERROR)
                    {
                        if (diffVect.X <= 0)
                            quadrant = Quadrant.匸;
                        else
                            quadrant = Quadrant.冂;
                    }
                    else
                    {
                        if (diffVect.X < 0)
                            quadrant = Quadrant.匸;
                        else
                            quadrant = Quadrant.冂;
                    }
                }
            }
            // Any result whose enum value exceeds 2 is replaced by 凵 when axisArcData.angleToX is
            // positive and by 冂 otherwise. In that case the stored angle, not the geometry,
            // decides the result.
            if ((int)quadrant > 2)
            {
                //判断外圆弧在上方还是下方，（是3还是4）
                if (axisArcData.angleToX > 0)
                {
                    //第一根在上方，说明是第3象限的圆
                    //即1、3、2
                    return Quadrant.凵;
                }
                else
                {
                    return Quadrant.冂;
                }
            }
            else
            {
                return quadrant;
            }
        }//End JudgeOrientation
        #endregion
        #region 2015-6-29 处理内外圆轴网数据
        /// <summary>
        /// 计算【内外圆间】出的轴网，所有轴网都定义曲线来画；
        /// </summary>
        /// <param name="center">center是用于曲线式创建辅助轴网的一个点，主要用于定义共享图元</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<RvtAxisLine> GetRvtAxisData(XYZ center)
        {
            //新增数据
            List<RvtAxisLine> listAxisData = new List<RvtAxisLine>();
            //定义内轴网、外轴网；   瞻前顾后型
            int[] location = { 1, 1 };//最后定义轴网在直角轴网的内外侧
            Options.options.gridDefOpts.GetNumsOfLines(axisArcData.radiusIn, axisArcData.radiusOut,
                location);
            // The list is built in the order up, down, left, right.
            listAxisData = listAxisData.Concat(GetUpAxisLineData(location[1])).ToList();
            listAxisData = listAxisData.Concat(GetDownAxisLineData(location[0])).ToList();
            listAxisData = listAxisData.Concat(GetLeftAxisLineData(location[0])).ToList();
            listAxisData = listAxisData.Concat(GetRightAxisLineData(location[1])).ToList();

            return listAxisData;
        }
        #endregion
        // end 绘制revit圆弧轴网

        #region 2015-6-29 绘制直线轴网

        /// <summary>
        /// 绘制revit直线轴网
        /// </summary>
        /// <returns>绘制成功与否</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReturnResult DrawLineGridInRevit(List<RvtAxisLine> listAxisData)
        {

            // Creates one grid per entry, from start to end, under the entry's gridName.
            foreach (RvtAxisLine axis in listAxisData)
            {
                GridCreation.AddSimpleGlobalGridPoints(doc, axis.gridName, axis.start, axis.end);
            }
            return ReturnResult.Fininshed;
        }
        #endregion
        #region 2015-6-29 绘制圆弧轴网
        /// <summary>
        /// 绘制圆弧轴网
        /// </summary>
        /// <param name="center"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReturnResult DrawArcGridInRevit(XYZ center)
        {
            // Without a reference grid, null is passed as the shared set to every ArcGridStyle
            // call below.
            IList<Element> primitves = null;
            if (this.axisArcData.refGrid != null)
            {
                primitves = SharedParameter.YieldSharedParementerGrids(
                    this.doc.GetElement(this.axisArcData.refGrid) as Grid);
            }

            // Each direction gets its own curve, a label taken from aidedLable[1] to
            // aidedLable[4], and a fresh copy of the center. Each call returns a map from points
            // to the grids placed there.
            Dictionary<XYZ, Grid> upPointsAxies =
                GridCreation.ArcGridStyle(doc, primitves, UpCurve(primitves, center)
                    , isHorizonal, aidedLable[1], center.Copy());
            Dictionary<XYZ, Grid> downPointsAxies =
                GridCreation.ArcGridStyle(doc, primitves, DownCurve(primitves, center)
                    , isHorizonal, aidedLable[2], center.Copy());
            Dictionary<XYZ, Grid> leftPointsAxies =
                GridCreation.ArcGridStyle(doc, primitves, LeftCurve(primitves, center)
                    , isHorizonal, aidedLable[3], center.Copy());
            Dictionary<XYZ, Grid> rightPointsAxies =
                GridCreation.ArcGridStyle(doc, primitves, RightCurve(primitves, center)
                    , isHorizonal, aidedLable[4], center.Copy());

            // C# evaluates every operand of *, so all four groups are drawn in the order up,
            // right, down, left. Their results are combined with the ReturnResult * operator.
            return DrawMultiSegmentGrids(center, upPointsAxies, isHorizonal, upQuadrant) *
                DrawMultiSegmentGrids(center, rightPointsAxies, isHorizonal, rightQuadrant) *
                DrawMultiSegmentGrids(center, downPointsAxies, isHorizonal, downQuadrant) *
                DrawMultiSegmentGrids(center, leftPointsAxies, isHorizonal, leftQuadrant);
        }
        #endregion
        #region 将轴网分组成为（同心圆上的）圆弧轴网

        /// <summary>
        /// 构建多段轴网
        /// </summary>
        /// <param name="pointGridMap"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReturnResult DrawMultiSegmentGrids(XYZ center, Dictionary<XYZ, Grid> pointGridMap, bool isHorizontal, Quadrant? quadrant)
        {
            // Collects every MultiSegmentGrid in the document that is still a valid object.
            // AppendLoop uses these to decide how grid curves join the loop.
            List<MultiSegmentGrid> allMMuliSegmentGrid = doc.YieldAllSatisifyItems<MultiSegmentGrid>(IsValidMultiSegmentGrid);
            List<LZAxisArc> aidedGrids = new List<LZAxisArc>();
            //对nest进行初始化
            MultiSegmentGrid nest = null;
            ElementId nestId = null;
            uint i = 0;
            //添加所属的同一组辅助轴网

            Dictionary<XYZ, Grid> doWithPointGridMap = new Dictionary<XYZ, Grid>();//for循环内部使用的参数

            List<ElementId> elementIds = new List<ElementId>();
            //for循环外部，用于收集Elementid
            List<List<ElementId>> curveElements = new List<List<ElementId>>();

            // Runs once per point and grid pair. Passes after the first do nothing when the
            // document held no valid multi-segment grids.
            for (i = 0; i < pointGridMap.Count; i++)
            {
                LZAxisArc tempAxisArc = new LZAxisArc();
                // The first pass always runs. Later passes run only while allMMuliSegmentGrid is
                // non-null and non-empty.
                if (i == 0 || (allMMuliSegmentGrid != null && allMMuliSegmentGrid.Count != 0))
                {
                    doWithPointGridMap = pointGridMap;
                    if (curveElements.Count != 0)
                    {
                        elementIds = new List<ElementId>();
                        curveElements = new List<List<ElementId>>();
                    }
                    if (i != 0)
                    {
                        // When nest is set, the working map is cut to the first i entries and the
                        // multi-segment list is emptied. Because the list is now empty, the
                        // condition above fails on the following passes.
                        if (nest != null)
                        {
                            doWithPointGridMap = pointGridMap.Take((int)i).ToDictionary(p => p.Key, o => o.Value);
                            aidedGrids.Add(tempAxisArc);
                            nest = null;//用完后对其初始化
                            allMMuliSegmentGrid.Clear();
                        }
                        tempAxisArc = new LZAxisArc();
                    }
                    else//若满足大家都说没有就是没有
                    {
                        // On the first pass an empty list becomes null. AppendLoop then appends
                        // grid curves directly, and every later pass is skipped.
                        if (allMMuliSegmentGrid != null && allMMuliSegmentGrid.Count == 0) allMMuliSegmentGrid = null;
                        // append the original gridId
                        var originalGrid = pointGridMap.Last().Value;
                        elementIds.Add(originalGrid.Id);
                        curveElements.Add(elementIds);
                    }
                    tempAxisArc.startAngle = (float)(this.startAngel);
                    // The span is 20 degrees (PI / 9) plus the chord between the first and last
                    // points divided by GetDistanceLength(). For a chord of 3000 and a length of
                    // 1500 that is 0.349 + 2 = 2.349 radians. A zero length gives an infinite or
                    // NaN span.
                    tempAxisArc.angleSpan = (float)(Math.PI / 9 + pointGridMap.Last().Key.DistanceTo(pointGridMap.First().Key) / GetDistanceLength());
                    tempAxisArc.isHorizontal = (int)(isHorizontal ? GridType.Horizontal : GridType.Vertical);
                    // get_Parameter returns null when the parameter is absent, so the first grid
                    // must carry GridDefinationParameters[2].
                    tempAxisArc.Lable = doWithPointGridMap.First().Value.get_Parameter(EnumHelper.GridDefinationParameters[2]).AsString();

                    // nestId comes from the AppendLoop calls of the previous pass. It is null
                    // unless AppendLoop linked through a multi-segment grid.
                    if (axisArcData.refGrid != null && nestId != null && (int)nestId.IntegerValue != 0)
                        tempAxisArc.ControlID = nestId.IntegerValue.ToString();
                    // The record is stored on the reference grid under a key that includes the
                    // pass index, so each pass writes its own entry.
                    SharedParameter.AddGridNumAndData((Grid)this.doc.GetElement(this.axisArcData.refGrid), "LZAxisArc" + i.ToString(), tempAxisArc);//未安装
                    //一定会形成新的图元
                    #region 传入两条线loopCirvel&&curveloopOut
                    CurveLoop loopCirvel = new CurveLoop();
                    CurveLoop loopCirvelOut = new CurveLoop();//LINES处

                    // insAng is the angle between centerInfo and +Z in degrees: 0 for (0, 0, 1)
                    // and 180 for (0, 0, -1). outAng adds 180 only above 90, which gives 0 or 360
                    // in those two cases.
                    float insAng = (float)(this.centerInfo.AngleTo(new XYZ(0, 0, 1)) * 180.0 / Math.PI);
                    float angV = this.axisArcData.angleToX;
                    float outAng = (float)insAng + (insAng > 90 ? 180 : 0);

                    // The outer curve is lengthened by one eighth (length / 16 * 2). A chord of
                    // 1600 gives a curve length of 1800.
                    double length = doWithPointGridMap.First().Key.DistanceTo(doWithPointGridMap.Last().Key);
                    Curve curveOut = GeometryAlgorithm.CreatCurveSheetAngle(doWithPointGridMap.First().Key,
                        length + length / 16 * 2, angV, outAng);
                    double lengthin = center.DistanceTo(pointGridMap.Last().Key);

                    Curve curveIn = GeometryAlgorithm.CreatCurveSheetAngle(pointGridMap.Last().Key,
                        lengthin + lengthin / 16 * 2, angV, insAng);
                    // On the last pass the connection uses end 1 of the inner curve, and on every
                    // other pass it uses end 0.
                    Line linkTheTowend = Line.CreateBound(doWithPointGridMap.First().Key,
                        curveIn.GetEndPoint((int)i == pointGridMap.Count - 1 ? 1 : 0));

                    Line linkTheTowend2 = Line.CreateBound(curveOut.GetEndPoint((int)i == pointGridMap.Count - 1 ? 1 : 0), doWithPointGridMap.Last().Key);
                    // The segments are appended so that each one starts where the previous one
                    // ended, because CurveLoop requires contiguous curves: working-map grid, line
                    // to the first point, its grid, line to the last point, its grid, then the
                    // inner curve and the lines to the center.
                    AppendLoop(ref loopCirvel, allMMuliSegmentGrid, doWithPointGridMap.First().Value, doWithPointGridMap.First().Key, out nestId);
                    loopCirvel.Append(Line.CreateBound(doWithPointGridMap.First().Key, pointGridMap.First().Key));

                    AppendLoop(ref loopCirvel, allMMuliSegmentGrid, pointGridMap.First().Value, pointGridMap.First().Key, out nestId);
                    loopCirvel.Append(Line.CreateBound(pointGridMap.First().Key, pointGridMap.Last().Key));

                    AppendLoop(ref loopCirvel, allMMuliSegmentGrid, pointGridMap.Last().Value, pointGridMap.Last().Key, out nestId);
                    loopCirvel.Append(Line.CreateBound(pointGridMap.Last().Key, curveIn.GetEndPoint((int)i == pointGridMap.Count - 1 ? 1 : 0)));
                    loopCirvel.Append(linkTheTowend);

                    loopCirvel.Append(curveIn);//中心线处
                    loopCirvel.Append(Line.CreateBound(curveIn.GetEndPoint(1), center));
                    // 1 or 0 
                    loopCirvel.Append(Line.CreateBound(center.Copy(), curveIn.GetEndPoint((int)i == pointGridMap.Count - 1 ? 1 : 0)));

                    // The outer loop is built on one pass only. When centerInfo.Z > 0 that is i =
                    // 1. Otherwise Change mirrors the index, so it is i = myPointGidCount - 2 (i =
                    // 3 when the count is 5).
                    if (Change((int)i) == 1)
                    {
                        AppendLoop(ref loopCirvelOut, null, doWithPointGridMap.First().Value, doWithPointGridMap.First().Key, out nestId);
                        loopCirvelOut.Append(Line.CreateBound(doWithPointGridMap.First().Key, curveOut.GetEndPoint(0)));

                        loopCirvelOut.Append(curveOut);//中心线处
                        loopCirvelOut.Append(Line.CreateBound(doWithPointGridMap.Last().Key, curveOut.GetEndPoint(1)));

                        loopCirvelOut.Append(linkTheTowend2);
                        AppendLoop(ref loopCirvelOut, allMMuliSegmentGrid, doWithPointGridMap.Last().Value, doWithPointGridMap.Last().Key, out nestId);
                    }
                    #endregion
                    //创建轴网，传入的是网格的元素IG
                    GridAlgorithm.CreatArcGridsByGridSeg(this.doc.Application, new EdgeArrayArray()
                        , this.doc, loopCirvel, nest);
                    // Repeats the test above so that the outer loop is only turned into grids on
                    // the pass where it was built.
                    if( Change((int)i) == 1)GridAlgorithm.CreatArcGridsByGridSeg(this.doc.Application, new EdgeArrayArray()
                        , this.doc, loopCirvelOut, nest);
                    //绑定直线轴网
                    var refer = new ReferenceArray();

                    #region 传入两条线loopCirvel&&curveloopOut
                    // From the second pass on, each grid in the working map gets a radial line
                    // from the center to its point. Every grid sharing parameters with it has its
                    // location curve replaced by that line.
                    if (i >= 1)
                    {
                        foreach (var doWithPointGrid1 in doWithPointGridMap)
                        {
                            var line1 = Line.CreateBound(center, doWithPointGrid1.Key);
                            refer.Append(new Reference(doWithPointGrid1.Value));
                            GridAlgorithm.CreatArcGridsByGridSeg(this.doc.Application, new EdgeArrayArray(), this.doc, line1, nest);
                            #region Coder-2015-Dec-13让直线轴网自达到自适应
                            var line2 = SharedParameter.YieldSharedParementerGrids(
                                doWithPointGrid1.Value as Grid);

                            foreach (Grid grid1 in line2)
                            {
                                (grid1.Location as LocationCurve).Curve = line1;
                            }
                            #endregion
                        }
                    }
                    #endregion
                    // From the second pass on, the record is stored on nest. If nest is null, it
                    // goes to the element named by ControlID, which is then exported.
                    if (i != 0)
                    {

                        var eleid = nest != null ? nest.Id : null;
                        SharedParameter.AddGridNumAndData(nest == null ? this.doc.GetElement(tempAxisArc.ControlID) as MultiSegmentGrid : nest
                            , "LZAxisArc" + i.ToString(), tempAxisArc);//未安装
                        SharedParameter.ExportSharedParameter(eleid == null ? new ElementId(Int32.Parse(tempAxisArc.ControlID)) : eleid);
                    }
                }
            }
            // Returns Fininshed on every path that does not throw.
            return ReturnResult.Fininshed;
        }
        /// <summary>
        /// 用于填充Loop
        /// </summary>
        /// <param name="loop"></param>
        /// <param name="allMGrids"></param>
        /// <param name="grid"></param>
        /// <param name="point"></param>
        /// <param name="mgridid"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AppendLoop(ref CurveLoop loop, List<MultiSegmentGrid> allMGrids, Grid grid, XYZ point, out ElementId mgridid)
        {
            // The grid's transform origin is the reference for the quadrant test, and its inverse
            // maps the multi-segment geometry into the grid's frame.
            Transform transform = grid.GetTransform();//为了适用不规则矩形
            // Stays null unless the curve is linked through a multi-segment grid.
            mgridid = null;
            Curve curve = grid.Curve;

            // Without multi-segment grids the grid curve is appended as is.
            if (allMGrids == null)
            {
                loop.Append(curve);
            }
            else
            {
                // Only the first multi-segment grid is examined, since every branch either returns
                // or breaks.
                foreach (var mulSegmentGridItem in allMGrids)
                {
                    // If either normalized end of the curve lies on that grid, the curve is
                    // appended unchanged.
                    if (mulSegmentGridItem.IsPointOnGrid(curve.Evaluate(0, true)) ||
                        mulSegmentGridItem.IsPointOnGrid(curve.Evaluate(1, true)))
                    {
                        loop.Append(curve);
                        return;
                    }
                    else if (IsInRightQuadrant(centerInfo.Z > 0 ? Quadrant.二 : Quadrant.四, (mulSegmentGridItem.Location as LocationPoint).Point, transform))
                    {
                        loop.Append(curve);
                        return;
                    }
                    else
                    {
                        mgridid = mulSegmentGridItem.Id;//用于建立附加共享图元
                        Line linkTheTow = Line.CreateBound(curve.GetEndPoint(0), doc.GetElement(mulSegmentGridItem.Id).GetYieldSharedLinear(transform.Inverse).Evaluate(0.5, true));//Use the curve owns the transform for different direction

                        loop.Append(linkTheTow);//直线连接处

                        Curve curve1 = doc.GetElement(mulSegmentGridItem.Id).YieldCurvePoints(transform, (int)GridType.Horizontal)[0];
                        loop.Append(curve1);

                        // The closing line goes to the endpoint of curve1 that is farther from
                        // point. If end 0 is 10 away and end 1 is 2 away, end 0 is chosen.
                        loop.Append(Line.CreateBound(curve.GetEndPoint(1), curve1.GetEndPoint(
                            curve1.GetEndPoint(0).DistanceTo(point) > curve1.GetEndPoint(1).DistanceTo(point) ? 0 : 1)));
                        break;
                    }
                }
            }
        }
        #endregion
        #region 组合内外圆弧
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int Change(int startOrEnd)
        {
            // With centerInfo.Z > 0 the index is returned unchanged. Otherwise it is mirrored
            // against myPointGidCount: for a count of 5, index 1 becomes 3.
            return (this.centerInfo.Z > 0 ? startOrEnd : this.myPointGidCount - startOrEnd - 1);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsInRightQuadrant(Quadrant? quadrant, XYZ testPoint, Transform transform)
        {
            switch (quadrant)
            {
                // The 口 case counts points on the origin's axes as inside. The other three cases
                // use strict comparisons.
                case Quadrant.口:
                    return testPoint.X >= transform.Origin.X &&
                        testPoint.Y >= transform.Origin.Y;
                case Quadrant.匸:
                    return testPoint.X < transform.Origin.X &&
                        testPoint.Y > transform.Origin.Y;
                case Quadrant.凵:
                    return testPoint.X < transform.Origin.X &&
                        testPoint.Y < transform.Origin.Y;
                case Quadrant.冂:
                    return testPoint.X > transform.Origin.X &&
                        testPoint.Y < transform.Origin.Y;
                default:
                    break;
            }
            return false;
        }
        #endregion
        #region 2015-7-29 创建轴网并删除重复轴网，绘制辅助轴线并删除与轴网共享

        /// <summary>
        /// 创建轴网并删除
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreatMulitGridsAndDel(NoneEditArcAxisData noneEditArcData)
        {
            // A dialog is shown and nothing is changed when no reference grid is stored.
            if (this.axisArcData.refGrid == null)
            {
                Autodesk.Revit.UI.TaskDialog.Show("提示", "这件事你自己要是做不到就c了算了");
                return;
            }
            Grid gridSel = doc.GetElement(this.axisArcData.refGrid) as Grid;
            IList<Element> selgrids = SharedParameter.YieldSharedParementerGrids(gridSel);

            // Curve of the first shared grid. Repeated grids whose curves differ from it are
            // treated as mismatches.
            Curve linear = (selgrids[0] as Grid).Curve;

            IList<ElementId> eleIds = SharedParameter.YieldRepetition(selgrids[0] as Grid);
            foreach (ElementId eleId in eleIds)
            {
                Grid geg = this.doc.GetElement(eleId) as Grid;

                if (geg.Location is MultiSegmentGrid) continue;

                // A mismatched grid is first recreated from its location curve through CreatGrid
                // and then deleted.
                if (!(geg.Location as LocationCurve).Curve.IsAlmostEqualTo(linear))
                {
                    SharedParameter.CreatGrid(geg.Location as LocationCurve, this.doc);
                    //说明这个图元不符合，需要删除
                    this.doc.Delete(eleId);
                }
            }

            // Stops here when isDrawAdiedGid is false (the constructor sets it to false) or when
            // returnFlag is true.
            if (!this.isDrawAdiedGid || this.returnFlag) return;//除非返回成功否则必须往下增加辅助参数

            // notzero1 means both radii are nonzero and of the same sign. inrang means that, for a
            // positive outer radius, the inner radius is the larger one; otherwise the inner
            // radius is the smaller one. With out = 2400 and in = 1600, notzero1 is true and
            // inrang is false.
            bool notzero1 = (((double)noneEditArcData.radiusOut > 0 && (double)noneEditArcData.radiusIn > 0)
                || ((double)noneEditArcData.radiusOut < 0 && (double)noneEditArcData.radiusIn < 0));
            bool inrang = noneEditArcData.radiusOut > 0 ? noneEditArcData.radiusIn > noneEditArcData.radiusOut : noneEditArcData.radiusIn < noneEditArcData.radiusOut;
            #region 少写了去掉轴线的辅助线
            foreach (ElementId eleId in eleIds)
            {
                Grid geg = this.doc.GetElement(eleId) as Grid;

                // A grid is processed if it fails the Location test, or if both radii are zero, or
                // if the radii pass both tests above.
                if (!(geg.Location is MultiSegmentGrid)
                    //判断是否是绘制的辅助推算的轴网
                    || ((double)noneEditArcData.radiusOut == 0
                    && (double)noneEditArcData.radiusIn == 0) || (notzero1 && inrang))//第四组情条件
                {
                    // Sets the grid's plane-type parameter to GridPlaneTypeArry[1] before its view
                    // copies are removed.
                    geg.get_Parameter(EnumHelper.GridDefinationParameters[1]).
                        Set(EnumHelper.GridPlaneTypeArry[1]);
                    #region 去除轴网线
                    Element viewGrid = null;
                    Transaction trans = new Transaction(doc, "删除轴线");
                    trans.Start("开始进行删除轴网的轴线");
                    // Deletion happens only when GetViewGrides finds a view grid for this element.
                    if ((viewGrid = AxisRelatedParts.GetViewGrides(this.doc.GetElement(geg.Id), doc, GetViewsFromGridId(geg.Id))) != null)
                    {
                        ICollection<ElementId> removeShareGrids = new List<ElementId>();
                        removeShareGrids.Add(geg.Id);
                        this.doc.Delete(AxisRelatedParts.RemoveGridsFormViews(viewGrid, removeShareGrids));

                    }
                    trans.Commit();
                    #endregion
                }
            }
            #endregion
            //绘制辅助创建

            AxisArcData axisArcDataTemp = noneEditArcData.Last == null ? this.axisArcData : this.noneEditArcData.Last;
            // The center offset is half the outer radius times (1 - INSIDERATE). For 2400 that is
            // 1200 * 0.333 = 399.6. The saved Last data is used when present, and the current data
            // otherwise.
            this.noneEditArcData.center = CenterInfo(
                axisArcDataTemp.radiusOut / 2 * (1 - INSIDERATE),
                selgrids[0] as Grid,
                selgrids[1] as Grid,
                selgrids[2] as Grid, isHorizonal);

            // Re-enters DrawGridInRevit, which calls this method again. The repetition ends only
            // through the early returns above: no refGrid, isDrawAdiedGid false, or returnFlag
            // true.
            DrawGridInRevit(this.transInside, (this.doc.GetElement(this.axisArcData.refGrid) as Grid));
        }
        #endregion
        #region 通过Curve创建Gridelement
        /// <summary>其他公共函数，用于创建轴网，赋予参数

        /// </summary>
        /// <param name="uiDocument">当前的UI文档</param>
        /// <param name="curve">线</param>
        /// <returns>返回绘制的轴网图元</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Element CreatGrids(UIDocument uiDocument, Curve curve, Autodesk.Revit.DB.Document doc)
        {

            // Only grids oriented along YAxes are considered in the overlap test.
            IList<GridData> datas = doc.FindeAllParameters(typeof(Grid)).YieldBackRevitGridsData();
            datas = datas.Where(d => d.OrientationType == OrientationType.YAxes).ToList();
            bool sameDirection = false;

            foreach (var da in datas)
            {
                // sameDirection is set when the curve's start X lies strictly between a Y-axis
                // grid's endpoint X values, in either order. For endpoints at 0 and 5000 and a
                // start X of 2000, no grid is created and null is returned.
                if (curve.GetEndPoint(0).X < da.CurvePoints[1].X && curve.GetEndPoint(0).X > da.CurvePoints[0].X ||
                    curve.GetEndPoint(0).X < da.CurvePoints[0].X && curve.GetEndPoint(0).X > da.CurvePoints[1].X)
                    sameDirection = true;
            }
            if (!sameDirection)
            {
                Grid grid = Grid.Create(doc, curve);
                return grid;
            }
            else
                return null;
        }
        #endregion
        #region 获取劣弧轴线长度

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetDistanceLength()
        {
            //0.667=1600/2400,差不多是
            double length = axisArcData.radiusIn / (1 - INSIDERATE);
            double radius = (axisArcData.radiusOut - length / 2.0) / INSIDERATE;
            double length1 = INSIDERATE * radius * getRadian(Options.options.gridOptConvOfStep.Angle);
            return length1;
        }
        #endregion

        #region 收集常用的字段
        /// <summary>
        /// Each instance copies the ControlField values once, when it is constructed. Later writes
        /// through the properties below change only this instance's copy.
        /// </summary>
        bool returnFlag_Property_New_FiledInit = ControlField.returnFlag_Property_New_FiledInit;
        XYZ centerInfo_Property_New_FiledInit = ControlField.centerInfo_Property_New_FiledInit;
        int myPointGidCount_Property_New_FiledInit = ControlField.myPointGidCount_Property_New_FiledInit;
        #endregion

        #region 常用的属性，方便语法操作
        private bool returnFlag
        {
            get { return returnFlag_Property_New_FiledInit; }
            set { returnFlag_Property_New_FiledInit = value; }
        }
        /// <summary>
        /// Its Z sign controls Change and the quadrant picked in AppendLoop. GetAxisArcDataInDoc
        /// resets it to +Z.
        /// </summary>
        private XYZ centerInfo
        {
            get { return centerInfo_Property_New_FiledInit; }
            set { centerInfo_Property_New_FiledInit = value; }
        }

        /// <summary>
        /// Count that Change mirrors indices against when centerInfo.Z is not positive.
        /// </summary>
        private int myPointGidCount
        {
            get { return myPointGidCount_Property_New_FiledInit; }
            set { myPointGidCount_Property_New_FiledInit = value; }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool HasArcRadius(Element ele)
        {
            // A missing parameter counts as 0 through the ?. and ?? operators.
            double radiusOut = ele.LookupParameter(Enum.GetName(typeof(ArcParameters), ArcParameters.RadiusOut))?.AsDouble() ?? 0;
            double radiusIn = ele.LookupParameter(Enum.GetName(typeof(ArcParameters), ArcParameters.RadiusIn))?.AsDouble() ?? 0;
            // 2400 and 1600 give true, -2400 and -1600 give true, and 2400 and 0 give false.
            return (radiusOut > 0 && radiusIn > 0) || (radiusOut < 0 && radiusIn < 0);//圆弧轴网存在的判断条件
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        List<Autodesk.Revit.DB.Line> GetLines(Dictionary<XYZ, Grid> ptsGrids, bool isHorizontal, out List<string> lables)
        {
            List<Autodesk.Revit.DB.Line> lines = new List<Autodesk.Revit.DB.Line>();

            // Replaces the shared label field, not just a local list. After this, aidedLable[1] to
            // aidedLable[3] read A, D and B, and aidedLable[4] reads the first grid's label.
            aidedLable = new List<string>() { "F", "A", "D", "B" };

            foreach (var kvp in ptsGrids)
            {
                // get_Parameter returns null when the grid lacks the parameter with this GUID, so
                // AsString would then throw.
                aidedLable.Add(kvp.Value.get_Parameter(new Guid("cf8a36bb-2160-44c3-abff-c1436f9ea431")).AsString());
            }
            lables = aidedLable;
            return lines;
        }

        /// <summary>
        /// Filter for YieldAllSatisifyItems that keeps only elements still valid in the document.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsValidMultiSegmentGrid(MultiSegmentGrid m) => m.IsValidObject;
    }

}
