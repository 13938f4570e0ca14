/*
 * Turns a model curve picked by the user into a beam. Execute calls InsertBeams, which resets the
 * pick state and runs UserPickPoint. That method loops on index until it reaches 2: case 0 passes
 * the picked curve to CreatBeams(Curve), and case 1 picks a point and then a curve for
 * CreatBeams(Curve, XYZ). The list-based CreatBeams places one beam for each level, bound curve
 * and beam type held in m_levels and m_beamSymbol.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitApplication.CommonFunction;
using JALNENIA.BIMPLAT.GeometryMath2D;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Architecture;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 线转梁
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class CommandLineToBeam : RevitCommandBase
    {
        /// <summary>
        /// Document
        /// </summary>
        private Document m_doc;
        /// <summary>
        /// UIDocument
        /// </summary>
        private UIDocument m_uiDoc;
        /// <summary>
        /// 用于显示（多个）
        /// </summary>
        private List<CurveElement> m_curveElementList;
        /// <summary>
        /// 所需的曲线
        /// </summary>
        private Curve m_curve;
        /// <summary>
        /// 存储选中的曲线，去重用的
        /// </summary>
        private List<Curve> m_curves;
        /// <summary>
        /// 标高（多个）
        /// </summary>
        private List<Level> m_levels;
        /// <summary>
        /// 梁类型（多个）
        /// </summary>
        private List<FamilySymbol> m_beamSymbol;
        private InsertBeamForm m_insertBeamForm;
        private List<XYZ> points;
        /// <summary>
        /// Pick-loop state read by UserPickPoint: 0 asks for a curve, 1 asks for a point and then a
        /// curve, and 2 ends the loop.
        /// </summary>
        int index;
        XYZ pickPoint;
        XYZ userPoint;
        LzBeam lzBeams;
        /// <summary>
        /// 函数执行函数
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Execute(ExternalCommandData commandData,
                                       ref string message, ElementSet elements)
        {
            //生成梁，根据生成多个
            InsertBeams(commandData.Application.Application);
            // Succeeded is returned even when the user cancels the pick.
            return Result.Succeeded;
        }

        /// <summary>
        /// 插桩
        /// </summary>
        /// <returns></returns>
        public Result InsertBeams(Autodesk.Revit.ApplicationServices.Application rvtApp)
        {
            // A UIApplication is built from the application to reach the active UI document.
            m_uiDoc = new UIApplication(rvtApp).ActiveUIDocument;
            m_doc = m_uiDoc.Document;
            // Resetting to 0 makes every run start with the curve pick of case 0.
            index = 0;
            UserPickPoint();
            return Result.Succeeded;
        }

        /// <summary>
        /// 判断过滤器包含数据
        /// </summary>
        /// <param name="eRefList"></param>
        private bool ElementIsAllowed(IList<Reference> eRefList)
        {
            // The result is true when at least one reference resolves to a CurveElement; an empty
            // list gives false.
            bool retVal = false;
            //只保存曲线文件对象
            retVal = eRefList.Select(rfc => new { rfc, curveElement = m_doc.GetElement(rfc) as CurveElement })
                .Where(a => a.curveElement != null)
                .Select(a => a.curveElement)
                .Any();
            return retVal;
        }
        /// <summary>
        /// 用户选择梁的插入位置
        /// </summary>
        private void UserPickPoint()
        {
            Curve selectionCurve;
            //判断用户选择的是线条，而不是其它元素
            points = new List<XYZ>();
            // Keeps asking until a beam has been made or the user cancels. A bad pick sets the
            // index back to 0, so the user is asked again.
            while (index != 2)
            {
                switch (index)
                {
                    case 0:
                        try
                        {
                            // Picking anything that is not a ModelCurve gives null here, so the
                            // next line throws and the general catch below sends the loop back to
                            // case 0.
                            ModelCurve mc =
                                m_doc.GetElement(m_uiDoc.Selection.PickObject(ObjectType.Element, "梁的梁插入点")) as ModelCurve;
                            selectionCurve = mc.GeometryCurve;
                            CreatBeams(selectionCurve);
                            index = 2;
                        }
                        catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                        {
                            // Cancelling the pick (for example with Esc) ends the loop without
                            // creating anything.
                            index = 2;
                        }
                        catch (Exception)
                        {
                            // Exceptions thrown by CreatBeams also land here, so a failed beam
                            // creation asks the user to pick again.
                            index = 0;
                            break;
                        }
                        break;
                    case 1:
                        try
                        {
                            Reference reference;
                            CurveElement curveElment;
                            pickPoint = m_uiDoc.Selection.PickPoint("请在曲线上拾取一个点");
                            try
                            {
                                // ModelCurveSelectionFilter limits what the user can pick in this
                                // step.
                                reference = m_uiDoc.Selection.PickObject(ObjectType.Element,
                                                                         new ModelCurveSelectionFilter(m_doc), "梁的梁插入线");
                                curveElment = m_doc.GetElement(reference.ElementId) as CurveElement;
                            }
                            catch (Exception)
                            {
                                curveElment = null;
                            }
                            // When the pick failed, curveElment is null and this access throws, so
                            // the outer catch sets index to 0 and the loop returns to case 0.
                            if (curveElment.GeometryCurve != null)
                            {
                                selectionCurve = curveElment.GeometryCurve;
                                userPoint = pickPoint;
                                CreatBeams(selectionCurve, userPoint);
                                index = 2;
                            }
                            else
                            {
                                index = 1;
                            }
                        }
                        catch (Exception)
                        {
                            index = 0;
                            break;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 创建梁，方法二
        /// </summary>
        /// <param name="curve"></param>
        private void CreatBeams(List<Curve> boundCurves, List<Curve> innerCurves)
        {
            // Creates one beam for every level, bound curve and beam type, e.g. 2 levels, 3 curves
            // and 2 types give 12 beams. The caller must have a transaction open and must have
            // filled m_levels and m_beamSymbol.
            foreach (ElementId levelId in m_levels.Select<Level, ElementId>(l => l.Id))
            {
                foreach (Curve item in boundCurves)
                {
                    foreach (FamilySymbol eLevel in m_beamSymbol)
                    {
                        FamilyInstance beam;
                        // The level is fetched again from its id and passed with
                        // StructuralType.Beam so the instance is placed as a beam along the curve.
                        beam = m_doc.Create.NewFamilyInstance(item, eLevel, m_doc.GetElement(levelId) as Level, StructuralType.Beam);
                    }
                }
            }
        }

        /// <summary>
        /// 创建梁，方法二
        /// </summary>
        /// <param name="curve"></param>
        private void CreatBeams(Curve selectionCurve, XYZ userPoint)
        {
            // A new LzBeam is created for every call, replacing the previous one held in the
            // field.
            lzBeams = new LzBeam(m_doc, m_uiDoc);
            List<Curve> boundCurves;
            List<Curve> innerCurves;

            //内侧边界线
            innerCurves = RevitTools.GetInnerBoundSegments(selectionCurve, RevitTools.defaultMaxLen);

            //默认为平截面
            boundCurves = RevitTools.GetBoundingPlanCurves(selectionCurve, userPoint, innerCurves,
                                                               RevitTools.defaultMaxLen);
        }

        /// <summary>
        /// 仅传入曲线，创建梁
        /// </summary>
        /// <param name="curve"></param>
        private void CreatBeams(Curve selectionCurve)
        {
            lzBeams = new LzBeam(m_doc, m_uiDoc);
            // LzBeam.GetLZBeam builds the beam from the picked curve; isNewForm is set to false
            // only after it returns.
            lzBeams.GetLZBeam(selectionCurve);
            lzBeams.isNewForm = false;
        }
    }
}
