/*
 * Lets the user pick curve elements in Revit and turns the boundary curves among them into balcony
 * floors. SelectWay drives the whole flow. It takes the picks and passes them to PickCurvesIsNull,
 * which recolours line categories and fills the private lists. It then sorts each pick by
 * line-style name into a boundary list or one of the two public curve lists, and checks the public
 * lists with SelectCurvesIsNull and CheckSecCSListInFirCSList. Finally it creates one floor per
 * boundary curve in a single transaction. Callers read the public lists after SelectWay returns;
 * nothing clears them, so a second call on the same instance adds to what the first left.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitToolBox
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using Autodesk.Revit.DB.Structure;
    using JALNENIA.BIM.RevitCommonLib;
    using System.Collections;

    /// <summary>
    /// 结构类
    /// </summary>
    public class AlongPathBalcony
    {
        /// <summary>
        /// 操作的UI文档
        /// </summary>
        private UIDocument m_UiDoc;
        /// <summary>
        /// 操作的文档
        /// </summary>
        private Document m_Doc;
        /// <summary>
        /// 控制验证类
        /// </summary>
        private ControlValidator m_Validator;
        /// <summary>
        /// 获取设置楼板曲线列表
        /// </summary>
        public List<CurveStruct> FloorCurveStructList { get; set; }
        /// <summary>
        /// 获取设置手扶曲线列表
        /// </summary>
        public List<CurveStruct> HandRaiCurveStructList { get; set; }
        /// <summary>
        /// 获取实体曲线列表
        /// </summary>
        private List<CurveStruct> m_FloorCSList;
        /// <summary>
        /// 获取手扶曲线列表
        /// </summary>
        private List<CurveStruct> m_HandRaiCSList;

        /// <summary>
        /// 初始化类<see cref="AlongPathBalcony"/> class.
        /// 初始化UIDocument、documnet、ControlValidator
        /// </summary>
        /// <param name="uiDoc">操作的UI文档</param>
        /// <param name="cv">控制验证类</param>
        public AlongPathBalcony(UIDocument uiDoc, ControlValidator cv)
        {
            // 初始化UIDocument
            this.m_UiDoc = uiDoc;
            // 初始化文档
            this.m_Doc = uiDoc.Document;
            // 初始化控制验证类
            this.m_Validator = cv;
            // 初始化曲线列表
            this.FloorCurveStructList = new List<CurveStruct>();
            // All four lists start empty here, and no method of the class resets them.
            this.HandRaiCurveStructList = new List<CurveStruct>();
            this.m_FloorCSList = new List<CurveStruct>();
            this.m_HandRaiCSList = new List<CurveStruct>();
        }

        /// <summary>
        /// 沿路径翻样 楼板选择曲线
        /// </summary>
        public void SelectWay()
        {
            #region 选择图元

            // Stays null only when the pick is cancelled, and in that case the method returns
            // before using it.
            IList<Reference> refenceList = null;
            try
            {
                // The user may pick any number of elements of any kind; their type is checked
                // afterwards. Pressing Esc throws OperationCanceledException, which ends the
                // method quietly.
                refenceList = this.m_UiDoc.Selection.PickObjects(ObjectType.Element, "选择栏杆扶手转为的曲线");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return;
            }
            
            // Returns early only when nothing was picked. Otherwise PickCurvesIsNull has already
            // recoloured categories and filled m_FloorCSList and m_HandRaiCSList, and it yields
            // false.
            if (this.PickCurvesIsNull(refenceList))
            {
                return;
            }

            #endregion
            #region 查询并设置主体楼板和手扶曲线列表

            // Holds the picked elements whose line style is <Floor System Boundary>; each one
            // becomes one floor in the transaction below.
            List<CurveElement> selCurveElementList = new List<CurveElement>();

            // Each picked element is cast to CurveElement with "as"; a picked element that is not
            // a curve element is reported and skipped.
            refenceList.ToList().ForEach(
                r =>
                {
                    if (!(this.m_Doc.GetElement(r) is CurveElement))
                    {
                        Autodesk.Revit.UI.TaskDialog.Show("revit", "选择相关线条类型不正确");
                        return;
                    }

                    // Line-style names are compared exactly, brackets included, so each pick lands
                    // in at most one list: <Floor System Boundary> goes to selCurveElementList,
                    // <Sketch> to FloorCurveStructList and <Window In Wall [Open]> to
                    // HandRaiCurveStructList.
                    if ((this.m_Doc.GetElement(r) as CurveElement).LineStyle.Name.Equals("<Floor System Boundary>"))
                    {
                        //遍历选择曲线：方向线 楼板边界线
                        //创建楼板边界floorCurveArray
                        (this.m_Doc.GetElement(r) as CurveElement).GeometryCurve.CreateOffset(+1.3, XYZ.BasisX);
                        selCurveElementList.Add(this.m_Doc.GetElement(r) as CurveElement);
                    }
                    else if ((this.m_Doc.GetElement(r) as CurveElement).LineStyle.Name.Equals("<Sketch>"))
                    {
                        FloorCurveStructList.Add(new CurveStruct((this.m_Doc.GetElement(r) as CurveElement).GeometryCurve));
                    }
                    else if ((this.m_Doc.GetElement(r) as CurveElement).LineStyle.Name.Equals("<Window In Wall [Open]>"))
                    {
                        HandRaiCurveStructList.Add(new CurveStruct((this.m_Doc.GetElement(r) as CurveElement).GeometryCurve));
                    }
                    else
                    {
                        // Any other line style gets the same message as a non-curve pick, and
                        // returning from the lambda skips only this element, so a mixed pick can
                        // show several dialogs.
                        Autodesk.Revit.UI.TaskDialog.Show("revit", "选择相关线条类型不正确");
                        
                        return;
                    }
                });

            // 判断楼板sketch边界线是否为空
            if (this.SelectCurvesIsNull(refenceList))
            {
                // Stops before any model change unless there is exactly one <Sketch> curve and one
                // <Window In Wall [Open]> curve, and the latter's ends lie on the former; the
                // reason has already been shown.
                return;
            }

            #endregion

            #region 沿题/墙扶手工具

            // One transaction wraps all the floors, so a failure on any boundary curve also rolls
            // back the floors made before it.
            Transaction ts1 = new Transaction(this.m_Doc);
            try
            {
                // 开启事务
                ts1.Start("沿路径统配阳台");

                foreach (CurveElement curveElement in selCurveElementList)
                {
                    CurveArray floorCurveArray = new CurveArray();
                    // The element is re-read by its id, and its geometry curve alone forms the
                    // floor profile; the second argument makes the floor structural.
                    floorCurveArray.Append((this.m_Doc.GetElement(curveElement.Id) as CurveElement).GeometryCurve);
                    this.m_Doc.Create.NewFloor(floorCurveArray, true);
                }

                // Commit is reached only after every NewFloor call has succeeded, and Dispose only
                // on this path.
                ts1.Commit();
                ts1.Dispose();
            }
            catch (Exception ex)
            {
                // HasStarted guards the rollback in case the exception came from Start itself.
                if (ts1.HasStarted())
                {
                    // 失败回滚
                    ts1.RollBack();
                }

                // The user is told that no floor was made, and why.
                TaskDialog.Show("revit", "沿路径统配阳台楼板生成失败：" + ex.Message);
            }
            
            #endregion
        }

        /// <summary>
        /// 选择楼板翻样 楼板选择曲线判断为空的方法  不为空的查询曲线线宽颜色判断是否为boundcurve和sketchcurve
        /// </summary>
        /// <param name="refenceList">曲线线宽集合</param>
        /// <returns>返回bool型</returns>
        private bool SelectCurvesIsNull(IList<Reference> refenceList)
        {

            // True means stop. The message names the boundary curves whenever FloorCurveStructList
            // is empty, even if the direction list is empty too; otherwise it names the direction
            // curves.
            if (this.FloorCurveStructList.Count == 0 || this.HandRaiCurveStructList.Count == 0)
            {
                TaskDialog.Show("revit", "沿路径统配阳台楼板选择曲线" + (this.FloorCurveStructList.Count == 0 ? "边界曲线" : "方向路径曲线") + "不全");
                return true;
            }

            // Exactly one of each is required. For example, 1 boundary curve and 2 direction
            // curves fall to the else branch and report that the direction curve is not unique.
            if (this.FloorCurveStructList.Count == 1 && this.HandRaiCurveStructList.Count == 1)
            {
                // 判断方向线是否在楼板线中
                return !this.CheckSecCSListInFirCSList(this.FloorCurveStructList, this.HandRaiCurveStructList);
            }
            else
            {
                TaskDialog.Show("revit", "沿路径统配阳台楼板选择方向路径曲线不唯一");
            }

            // Reached only after the 'not unique' message, so any count pair other than 1 and 1
            // stops the flow.
            return true;
        }

        /// <summary>
        /// 判断方向线是否在楼板线中
        /// </summary>
        /// <param name="firstCSList">实体曲线列表</param>
        /// <param name="secondCSList">方向路径曲线列表</param>
        /// <returns>方向线是否在楼板中</returns>
        private bool CheckSecCSListInFirCSList(List<CurveStruct> firstCSList, List<CurveStruct> secondCSList)
        {
            // Only the first element of each list is tested. Both end points of the direction
            // curve must satisfy ContainedIn on the boundary curve. If either fails, the message
            // is shown and false is returned, which SelectCurvesIsNull turns into true.
            if (firstCSList[0].ContainedIn(secondCSList[0].StarPoint) == false || firstCSList[0].ContainedIn(secondCSList[0].EndPoint) == false)
            {
                TaskDialog.Show("revit", "方向路径曲线不在边界曲线上");
                return false; 
            }

            return true;
        }

        /// <summary>
        /// 楼板翻样选择曲线判断为空的方法  不为空的查询曲线线宽颜色判断是否为boundcurve和sketchcurve
        /// </summary>
        /// <param name="refenceList">曲线线宽集合</param>
        /// <returns>返回bool型</returns>
        private bool PickCurvesIsNull(IList<Reference> refenceList)
        {
            // An empty pick is the only case that returns true; every other path, including a
            // caught exception, ends with false.
            if (refenceList.Count == 0)
            {
                TaskDialog.Show("revit", "沿路径统配阳台楼板选择曲线不全");
                return true;
            }

            // 查询图层
            Categories cgs = this.m_Doc.Settings.Categories;
            Autodesk.Revit.DB.Color c1 = new Autodesk.Revit.DB.Color(0xc0, 0x2b, 0x00);  // 浅橙色
            Autodesk.Revit.DB.Color c2 = new Autodesk.Revit.DB.Color(0x8d, 0x99, 0x91);  // 浅灰
            Autodesk.Revit.DB.Color c3 = new Autodesk.Revit.DB.Color(0x77, 0x92, 0xff);  // 浅蓝
            Autodesk.Revit.DB.Color c4 = new Autodesk.Revit.DB.Color(0x27, 0x2b, 0xf2);  // 深蓝
            Autodesk.Revit.DB.Color c5 = new Autodesk.Revit.DB.Color(0xff, 0x5a, 0x5a);  // 橙色
            // style1 and style2 take the style of the last picked <Floor System Boundary> and
            // <Sketch> curve respectively; each stays null if no such curve was picked.
            GraphicsStyle style1 = null;
            GraphicsStyle style2 = null;

            try
            {
                foreach (Category c in cgs)
                {
                    // A category matches only if all three tests hold: this name, the annotation
                    // type, and the OST_SketchLines id. Its subcategories whose projection style
                    // category is named <Sketch> get colour c2.
                    if (c.Name == "好梯段草图"
                        && c.CategoryType == CategoryType.Annotation
                        && c.Id.Equals(new ElementId(BuiltInCategory.OST_SketchLines)))
                    {
                        foreach (Category c1Sub in c.SubCategories)
                        {
                            if (c1Sub.GetGraphicsStyle(GraphicsStyleType.Projection).GraphicsStyleCategory.Name.Equals("<Sketch>"))
                            {
                                c1Sub.LineColor = c2;
                            }
                        }
                    }
                    else
                    {
                        continue;
                    }
                }

                // 遍历图层
                for (int i = 0; i < this.m_Doc.Settings.Categories.Size; i++)
                {
                    // 获取草图图层
                    if (this.m_Doc.Settings.Categories.get_Item("好梯段草图") != null)
                    {
                        // 草图线颜色赋值浅灰色
                        this.m_Doc.Settings.Categories.get_Item("好梯段草图").LineColor = c2;
                    }

                    // 寻找唯一楼板线类型进行颜色赋值
                    // 使用Lambda表达式和扩展方法 FirstOrDefault、Linq
                    Category category0 = cgs.Cast<Category>().FirstOrDefault(cat => cat.Name == "楼板边界");
                    // category0 only shows that a category with this name exists; the colour is
                    // then set by looking the name up again through get_Item.
                    if (category0 != null)
                    {
                        // 楼板线颜色赋值浅橙色
                        this.m_Doc.Settings.Categories.get_Item("楼板边界").LineColor = c1;
                    }
                }

                // A second pass over the picks. <Floor System Boundary> curves go to m_FloorCSList
                // and <Sketch> curves to m_HandRaiCSList; other styles are ignored.
                foreach (Reference q in refenceList)
                {
                    // This is a direct cast, so a non-curve pick throws here and lands in the
                    // catch below, and the picks after it are not read.
                    CurveElement curveElement = (CurveElement)this.m_Doc.GetElement(q);
                    switch (curveElement.LineStyle.Name)
                    {
                        case "<Floor System Boundary>":
                            this.m_FloorCSList.Add(new CurveStruct(curveElement.GeometryCurve));
                            style1 = curveElement.LineStyle as GraphicsStyle;
                            break;

                        case "<Sketch>":
                            this.m_HandRaiCSList.Add(new CurveStruct(curveElement.GeometryCurve));
                            style2 = curveElement.LineStyle as GraphicsStyle;
                            break; // 一步步break

                        default:
                            break;
                    }
                }

                // 设置颜色
                style1.GraphicsStyleCategory.LineColor = c1; // 给橙色赋值
                // With no <Floor System Boundary> pick, style1 is null and the line above throws;
                // with no <Sketch> pick the same happens here. Either way the catch leads to
                // false.
                style2.GraphicsStyleCategory.LineColor = c5; // 给橙色赋值

                return false;
            }
            catch (Exception)
            {
            }

            // Reached after any exception in the block, so the caller gets the same false as on
            // success and carries on.
            return false;
        }
    }
}
