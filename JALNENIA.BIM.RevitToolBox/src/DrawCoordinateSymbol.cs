/*
 * Runs a Revit external command that shows a dialog and, when it closes with OK and its locator
 * option is on, draws a coordinate mark in the active view from points the user picks. Execute
 * stores the application, document and form in fields. PickPointCreateCoordSymbol then opens one
 * transaction around CreateCoordSymbol, and the text notes and detail lines drawn here are made
 * while that transaction is open. The form's TypeOfChoice selects which mark is drawn, and several
 * branches place a label first and position their linework from its Coord and Width.
 * GetNorthAngleByAnntationSymbol derives a scaled angle from detail lines that the form lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using JALNENIA.BIM.RevitToolBox.DrawSysmbol;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class DrawCoordinateSymbol : RevitCommandBase
    {
        /// <summary>
        /// Set by Execute before any other method runs; the other methods read them without null
        /// checks.
        /// </summary>
        private UIApplication m_UiApp;
        private UIDocument m_UiDoc;
        private Document m_Doc;

        /// <summary>
        /// Started and committed in PickPointCreateCoordSymbol; the sub-transactions in
        /// CreateCoordSymbol and CreateCoordSymbolTextNote can only start while it is open.
        /// </summary>
        private Transaction m_Tra;
        
        private List<TextNoteType> m_ListTextNoteType;
        private List<ElementType> m_ListArrowHead;
        //原始点
        private XYZ m_OldPoint2;
        //选中的点
        private XYZ m_Point1;
        /// <summary>
        /// Overwritten by each PickPoint call in the switch; in the 1:150 branch it is later
        /// shifted 750 mm left, so m_OldPoint2 keeps the unshifted pick.
        /// </summary>
        private XYZ m_Point2;
        /// <summary>
        /// Created in Execute and read after the dialog closes for the mark type, text type, tip
        /// texts and element ids; its DialogResult decides what Execute returns.
        /// </summary>
        private DrawCoordinateSymbolForm m_DraCrdSymForm;
        
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            m_UiApp = commandData.Application;
            m_UiDoc = m_UiApp.ActiveUIDocument;
            m_Doc = m_UiDoc.Document;
            m_DraCrdSymForm = new DrawCoordinateSymbolForm(m_UiApp);
            // ShowDialog blocks until the form closes, so every choice read below is final.
            m_DraCrdSymForm.ShowDialog();
            // Only OK leads to drawing; Cancel maps to Result.Cancelled and any other dialog
            // result to Result.Failed.
            if (m_DraCrdSymForm.DialogResult == DialogResult.OK)
            {
                //根据窗体选择绘制坐标符号
                PickPointCreateCoordSymbol();
            }
            else
            {
                if (m_DraCrdSymForm.DialogResult == DialogResult.Cancel)
                {
                    return Result.Cancelled;
                }
                return Result.Failed;
            }
            // Returned after drawing even when PickPointCreateCoordSymbol exits early because the
            // locator option is off or an exception was caught.
            return Result.Succeeded;
        }

        /// <summary>
        /// 根据窗体选择创建不同坐标符号(指定点位置)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PickPointCreateCoordSymbol()
        {
            try
            {
                //窗体选择不显示坐标标记，即不绘制坐标标记符号
                if (m_DraCrdSymForm.IsLocator == false)
                {
                    return;
                }
                else
                {
                    // One transaction wraps the whole drawing, so all changes made through it are
                    // kept or lost together.
                    m_Tra = new Transaction(m_Doc);
                    m_Tra.Start("转绘坐标系开启事务");
                    //创建并且生成坐标标记
                    this.CreateCoordSymbol();
                    m_Tra.Commit();
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from a cancelled PickPoint prompt, leaves here before
                // Commit is reached, so the started transaction is not committed.
                return;
            }
        }

        /// <summary>
        /// 创建并且生成坐标符号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateCoordSymbol()
        {
            // Text types named 未命名 are left out; the as cast yields a TextNoteType for each
            // element because the collector is filtered by that class.
            IEnumerable<TextNoteType> TextNoteType = from element in new FilteredElementCollector(m_Doc).OfClass(typeof(TextNoteType))
                                                     let type = element as TextNoteType
                                                     where type.Name != "未命名"
                                                     select type;

            //ToList将指定的集合转换为List<T>类的集合
            m_ListTextNoteType = TextNoteType.ToList<TextNoteType>();
            
            //数据引出线头赋值（6号线头箭 5号线头箭 4号线头箭 3号线头箭）
            IEnumerable<ElementType> arrowHead = from element in new FilteredElementCollector(m_Doc).OfClass(typeof(ElementType))
                                                 let familySymbol = element as ElementType
                                                 where familySymbol.Name == "6号线头箭" || familySymbol.Name == "5号线头箭" || familySymbol.Name == "4号线头箭" || familySymbol.Name == "3号线头箭"
                                                 select familySymbol;

            m_ListArrowHead = arrowHead.ToList<ElementType>();

            //绘制盘的类型不为0
            if (m_DraCrdSymForm.TypeOfCir != 0)
            {
                //读取要绘制的图元
                RanXFamily rxf = new RanXFamily();
                // TypeOfCir is passed as the id to look up, so 0 is the value that means no dish
                // is placed.
                FamilyInstance fi = rxf.FindFamilyInstanceByUniId(m_Doc, m_DraCrdSymForm.TypeOfCir);
                XYZ pickDishPoint = m_UiDoc.Selection.PickPoint("拾取盘的位置点");
                //放置盘图元
                SubTransaction tran1 = new SubTransaction(m_Doc);
                // The sub-transaction groups the placement inside the outer transaction.
                tran1.Start();
                PlaceFamily pf = new PlaceFamily(m_Doc);
                pf.Go(fi, pickDishPoint, null);
                tran1.Commit();
            }
            //四种注释情况进行判断
            switch (m_DraCrdSymForm.TypeOfChoice)
            {
                //绘制定制坐标系统（坐标绘制)
                case DrawCoordinateSymbolType.CoorDination:
                    //选择拾取基点2下方的一点
                    m_Point2 = m_UiDoc.Selection.PickPoint("拾取基点2下方点");
                    m_OldPoint2 = m_Point2;
                    //选择拾取扩展基点位置
                    m_Point1 = m_UiDoc.Selection.PickPoint("拾取扩展基点位置点");

                    //x坐标绘制
                    XYZ drawCoordXXYZ = new XYZ(m_Point1.X, m_Point2.Y, m_Point2.Z);

                    //设置绘制坐标数值
                    m_DraCrdSymForm.X = m_Point1.X;

                    // The X label sits at the extension point's X and the base point's Y and Z, so
                    // it lines up with the far end of the dashed line drawn below; the form's X
                    // tip text is a format string whose placeholder is filled with XDesignation.
                    TextNote drawTxtCoordX = this.CreateCoordSymbolTextNote(drawCoordXXYZ, 
                        this.m_DraCrdSymForm.TextNoteTypeChoice, TextAlignFlags.TEF_ALIGN_CENTER, 
                        String.Format(m_DraCrdSymForm.XAxiosTipText, m_DraCrdSymForm.XDesignation));

                    //画线
                    FilteredElementCollector collector = new FilteredElementCollector(m_Doc);
                    // Only graphics styles are scanned, and one line is drawn for each style named
                    // 细虚线, so none is drawn when no such style exists.
                    collector.OfClass(typeof(GraphicsStyle));

                    foreach (Element element in collector)
                    {
                        if (element.Name == "细虚线")
                        {
                            GraphicsStyle stylelight = element as GraphicsStyle;
                            // The line runs from the base point to the extension point's X.
                            Autodesk.Revit.DB.Line cLine = Autodesk.Revit.DB.Line.CreateBound(this.m_OldPoint2, new XYZ(this.m_Point1.X, this.m_OldPoint2.Y, this.m_OldPoint2.Z));

                            //绘制坐标（X绘制）
                            DetailLine detailLine = this.m_Doc.Create.NewDetailCurve(this.m_UiDoc.ActiveView, cLine) as DetailLine;

                            detailLine.LineStyle = stylelight;
                        }
                    }
                    break;
                //绘制定制坐标系（切换通用）
                case DrawCoordinateSymbolType.SwitchCommon:
                    //选择拾取基点2下方的一点
                    m_Point2 = m_UiDoc.Selection.PickPoint("拾取基点2下方点");
                    m_OldPoint2 = m_Point2;
                    // 150 / 304.8 turns 150 mm into Revit's internal feet (about 0.492 ft), so the
                    // label goes 150 mm to the right of the pick.
                    XYZ point3 = new XYZ(m_Point2.X + 150 / 304.8, m_Point2.Y, m_Point2.Z);
                    TextNote note1 = this.CreateCoordSymbolTextNote(point3, m_DraCrdSymForm.TextNoteTypeChoice, TextAlignFlags.TEF_ALIGN_CENTER, "项目基点坐标(定位坐标)");
                    // point4 is 37.5 mm (about 0.123 ft) further left than the note's Coord X
                    // minus half its Width, so it depends on the note just created.
                    XYZ point4 = new XYZ(note1.Coord.X - note1.Width / 2 - 37.5 / 304.8,
                        point3.Y, point3.Z);
                    
                    //画线
                    XYZ stPoint = new XYZ(point4.X - 1.55 / 304.8, this.m_OldPoint2.Y, this.m_OldPoint2.Z);
                    // Both ends are shifted a further 1.55 mm left: the end uses the pick X minus
                    // 37.5 mm and the start uses point4, and both keep the pick's Y and Z so the
                    // line is horizontal.
                    XYZ edPoint = new XYZ(this.m_Point2.X - 37.5 / 304.8 - 1.55 / 304.8, this.m_OldPoint2.Y, this.m_OldPoint2.Z);
                    // CreateBound throws if the two ends are closer than Revit's short-curve
                    // tolerance, and the catch in PickPointCreateCoordSymbol receives it.
                    Autodesk.Revit.DB.Line line1 = Autodesk.Revit.DB.Line.CreateBound(edPoint, stPoint);
                    FilteredElementCollector collector1 = new FilteredElementCollector(m_Doc);
                    collector1.OfClass(typeof(GraphicsStyle));

                    foreach (Element element2 in collector1)
                    {
                        // As in the dashed case, one detail line is made for each graphics style
                        // named 细实线.
                        if (element2.Name == "细实线")
                        {
                            //设置线型
                            GraphicsStyle stylelight2 = element2 as GraphicsStyle;
                            //设置默认风格为创建初始线
                            DetailLine line2 = m_Doc.Create.NewDetailCurve(m_UiDoc.ActiveView, 
                                line1) as DetailLine;

                            //绘制细实线
                            line2.LineStyle = stylelight2;
                        }
                    }
                    break;
                //绘制定制坐标系（1:150比例绘制）
                case DrawCoordinateSymbolType.oneTo150:
                    m_Point2 = m_UiDoc.Selection.PickPoint("拾取基点2下方点");
                    m_OldPoint2 = m_Point2;
                    // The label is placed 150 mm to the right of the pick, as in the previous
                    // branch.
                    XYZ point1 = new XYZ(m_Point2.X + 150/304.8, m_Point2.Y, m_Point2.Z);
                    TextNote note3 = this.CreateCoordSymbolTextNote(point1, m_DraCrdSymForm.TextNoteTypeChoice, TextAlignFlags.TEF_ALIGN_CENTER, "项目基点坐标(定位坐标)");
                    XYZ point2 = new XYZ(note3.Coord.X - note3.Width/2 - 375/304.8 , point1.Y, point1.Z);
                    
                    //创建多段曲线对象
                    CurveArray curveArray1 = new CurveArray();
         
                    FilteredElementCollector collector11 = new FilteredElementCollector(m_Doc);
                    // Fill patterns are collected only to test for one named 实色填充; each match adds
                    // the same horizontal detail line from the pick to 375 mm (about 1.230 ft)
                    // left of it, with no style set.
                    collector11.OfClass(typeof(FillPatternElement));

                    foreach (Element element3 in collector11)
                    {
                        if (element3.Name == "实色填充")
                        {
                            //根据点得到曲线线段
                            Autodesk.Revit.DB.Line cline1 = Autodesk.Revit.DB.Line.CreateBound(m_OldPoint2, new XYZ(m_Point2.X - 375/304.8, m_OldPoint2.Y, m_OldPoint2.Z));
                           //取得当前视图，专门用来得到详细线
                            DetailLine detailLine1 = m_Doc.Create.NewDetailCurve(m_UiDoc.ActiveView, cline1) as DetailLine;
                        }
                    }
  
                    // isLineType is fixed at 0, so the outline below is always built.
                    int isLineType = 0;

                    if (isLineType == 0)
                    {
                        // m_Point2 is moved 750 mm left, so the outline starts beyond the end of
                        // the 375 mm line while m_OldPoint2 still holds the pick.
                        this.m_Point2 = new XYZ(m_Point2.X - 750/304.8, m_Point2.Y, m_Point2.Z);
                        
                        // In millimetres relative to the shifted point the vertices are (0,0),
                        // (-300,+300), (-150,+300), (0,-300) and (+150,-300), each divided by
                        // 304.8 to give feet; all share the pick's Z.
                        XYZ[] points = new XYZ[5] { new XYZ(m_Point2.X, m_Point2.Y, m_Point2.Z), 
                            new XYZ(m_Point2.X - 300/304.8, m_Point2.Y + 300/304.8, m_Point2.Z), 
                            new XYZ(m_Point2.X - 150/304.8, m_Point2.Y + 300/304.8, m_Point2.Z), 
                            new XYZ(m_Point2.X, m_Point2.Y - 300/304.8, m_Point2.Z), 
                            new XYZ(m_Point2.X + 150/304.8, m_Point2.Y - 300/304.8, m_Point2.Z) };
                        
                        // Each vertex is joined to the next, giving four segments; the i + 1 check
                        // stops at the last vertex so the array is never indexed past its end.
                        for (int i = 0; i < points.Count(); i++)
                        {
                            if ((i + 1) < points.Count())
                            {
                                curveArray1.Append(Autodesk.Revit.DB.Line.CreateBound(points[i], points[i + 1]));
                            }
                        }
                        // The segment from the last vertex back to the first closes the loop at
                        // five lines, as a filled region boundary needs.
                        curveArray1.Append(Autodesk.Revit.DB.Line.CreateBound(points[points.Count() - 1], points[0]));
                    }
                    //创建填充区域类型对象
                    FilleRegionPointFixing fillRegionPointFixing = new FilleRegionPointFixing(new RanXFamily(), this.m_Doc);
                    
                    //初始化创建填充区域
                    fillRegionPointFixing.InitCreate(curveArray1);

                    break;
                //定制坐标系统(1：750)
                case DrawCoordinateSymbolType.oneTo750:
                    // Unlike the other branches, this pick does not update m_OldPoint2.
                    m_Point2 = m_UiDoc.Selection.PickPoint("拾取基点2下方点");
                    XYZ point5 = new XYZ(this.m_Point2.X + (150 / 304.8), this.m_Point2.Y, this.m_Point2.Z);
                    TextNote note2 = this.CreateCoordSymbolTextNote(point5, this.m_DraCrdSymForm.TextNoteTypeChoice, 
                        TextAlignFlags.TEF_ALIGN_CENTER, "项目基点坐标(定位坐标)");
                    //根据点得到曲线线段
                    XYZ point6 = new XYZ(note2.Coord.X - note2.Width / 2 - 0.50 / 304.8,
                        point5.Y, point5.Z);
                 
                    // The unshifted pick is passed, while the label above sits 150 mm to its
                    // right.
                    socleRegionPoint cir = new socleRegionPoint(this.m_Doc);
                    cir.CreateSocleRegionTwo(this.m_Point2);
                    
                    break;
                //绘制楼轴号列表区（CADTOR表头）
                case DrawCoordinateSymbolType.Other:
                    CreateAxisNumSet cans = new CreateAxisNumSet(this.m_Doc);

                    // This branch picks no point; it passes nulls, a fixed style, a level value
                    // and zero to build the axis number table.
                    cans.CreateAxisNumByCanvasData(null, null,
                      CreateAxisNumStyle.AxisNumTableStyle, CreateAxisNumSet.RoofLevelNum, 0);


                    break;
            }
        }

        /// <summary>
        /// 创建坐标符号文字注释
        /// </summary>
        /// <param name="coord">原点坐标</param>
        /// <param name="tnt">文字类型</param>
        /// <param name="taf">对齐方式</param>
        /// <param name="strText">文字</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TextNote CreateCoordSymbolTextNote(XYZ coord, TextNoteType tnt, TextAlignFlags taf, string strText)
        {
            TextNote result;

            // The sub-transaction must start while m_Tra is open; callers in CreateCoordSymbol
            // read the returned note's Coord and Width to place their linework.
            using (SubTransaction subTransaction = new SubTransaction(this.m_Doc))
            {
                subTransaction.Start();
                TextNoteOptions textNoteOptions = new TextNoteOptions(tnt.Id);
                TextNote textNote = TextNote.Create(this.m_Doc, this.m_UiDoc.ActiveView.Id, coord, strText, textNoteOptions);
                // Middle vertical and right horizontal alignment are applied to every note made
                // here.
                textNote.VerticalAlignment = VerticalTextAlignment.Middle;
                textNote.HorizontalAlignment = HorizontalTextAlignment.Right;
                result = textNote;
                subTransaction.Commit();
            }
            return result;
        }
        
        /// <summary>
        /// 获取通过转注符号获取到的正北角度
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetNorthAngleByAnntationSymbol()
        {
            // When the form's id list is null or yields fewer than two detail lines, xyz1 stays
            // null and the method returns 0.
            List<ElementId> listEleId = m_DraCrdSymForm.listEleId;

            XYZ xyz1 = null;
            XYZ xyz2 = null;
    
            if (listEleId != null)
            {
                RailingTraversal railTra = new RailingTraversal(new RanXFamily());
                List<RanXDetailLine> detLineList = railTra.GetDetailLinesForId(this.m_Doc, listEleId);
                if (detLineList.Count() >= 2)
                {
                    // Only the first detail line's ends are used for the angle.
                    xyz1 = detLineList[0].StartPoint;
                    xyz2 = detLineList[0].EndPoint;

                }
            }

            double autoAngleCount = 0;
            if (xyz1 != null)
            {
                // The angle is π/2 minus the absolute atan of the slope, in radians; a vertical
                // line gives an infinite slope and so 0, and coincident ends give NaN.
                autoAngleCount = Math.PI / 2 - Math.Abs(Math.Atan((xyz2.Y - xyz1.Y) / (xyz2.X - xyz1.X)));
                // Converted to degrees and divided by 100: a line from (0,0) to (2,2) has slope 1
                // and atan π/4, so the result is π/4 rad, 45 degrees, and the method returns 0.45.
                autoAngleCount = (autoAngleCount * 180 / Math.PI / 100);
            }
            return autoAngleCount;
        }
    }
}
