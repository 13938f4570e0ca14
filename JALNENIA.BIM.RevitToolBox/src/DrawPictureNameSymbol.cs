/*
 * Draws a frame-name symbol, made of detail lines and text notes, at a picked point. Execute
 * collects the document's text types and shows the dialog. On OK it opens one transaction, and
 * PickPointCreatePicNameSymbol takes the point. CreatePicNameSysmbol then draws the lines and
 * notes chosen by the dialog's layout, relative to that point, and gathers them into an
 * ElementSet. MovePicNameSymbolToCenter shifts that set by the offset between the picked point and
 * a title block's location. Line styles come from Lines subcategories looked up by name, and lines
 * and leaders are created in sub-transactions. All helpers depend on the fields Execute sets
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using RevitToolBox;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 绘制图框名称符号
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class DrawPictureNameSymbol : RevitCommandBase
    {
        /// <summary>
        /// Assigned at the start of Execute. Every helper reads these, so the helpers must run only
        /// after Execute has set them.
        /// </summary>
        private UIApplication m_UiApp;
        private UIDocument m_UiDoc;
        private Document m_Doc;
        /// <summary>
        /// The single outer transaction that every sub-transaction in the drawing helpers nests
        /// inside.
        /// </summary>
        private Transaction m_Tra;
        //文字类型类
        private List<TextNoteType> m_TxtNotTypeList;
        //拾取点
        private XYZ m_Point;
        /// <summary>
        /// The dialog. Its layout text, height text, scale text, text type name and CBEnabled flag
        /// decide what CreatePicNameSysmbol draws.
        /// </summary>
        private DrawPictureNameSymbolForm m_DraPicNameSymForm;

        /// <summary>
        /// 直线类型的枚举
        /// </summary>
        enum MyLineType
        {
            /// <summary>
            /// Default member. CreatePicNameLine draws nothing for it and returns null.
            /// </summary>
            None,
            /// <summary>
            /// 宽实线
            /// </summary>
            WideLine,
            /// <summary>
            /// 细实线
            /// </summary>
            ThinLine
        }

        /// <summary>
        /// Returns Succeeded only when the dialog closes with OK, even if the pick was later
        /// cancelled. Exceptions thrown outside the drawing helpers become Failed with the
        /// exception text.
        /// </summary>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Covers the collector, the dialog and the final Commit. Exceptions inside the drawing
            // step are handled lower down and do not reach here.
            try
            {
                //获取UIAPP
                m_UiApp = commandData.Application;
                //获取UIDOCUMENT
                m_UiDoc = m_UiApp.ActiveUIDocument;
                //获取DOCUMENT
                m_Doc = m_UiDoc.Document;

                //初始化画图框名称符号
                m_DraPicNameSymForm = new DrawPictureNameSymbolForm(m_UiApp);

                // Text types are collected before the dialog is shown, so the lists used by the
                // drawing methods come from the document at launch time.
                FilteredElementCollector textNoteTypeCollector = new FilteredElementCollector(m_Doc);
                // Limits the collector to TextNoteType elements, so the cast below yields a text
                // type for each element.
                textNoteTypeCollector.OfClass(typeof(TextNoteType));

                //遍历所有文字主类型，然后比较获取自己需要的文字类型
                List<TextNoteType> TextNoteTypeList = new List<TextNoteType>();
                // Keeps every text type except those named "未命名". Its order is the collector
                // order, which later First() lookups by name rely on.
                foreach (Element element in textNoteTypeCollector)
                {
                    if (element.Name != "未命名")
                    {
                        TextNoteType ftype = element as TextNoteType;
                        ///将选择类型一致的文字主类型赋值
                        TextNoteTypeList.Add(ftype);
                    }
                }

                // Stores a separate list in the field. CreatePicNameSysmbol reads this list and
                // never queries the document again.
                m_TxtNotTypeList = TextNoteTypeList.ToList<TextNoteType>();

                //窗体结果为ok时
                if (m_DraPicNameSymForm.ShowDialog() == DialogResult.OK)
                {
                    //初始化事务
                    m_Tra = new Transaction(m_Doc);
                    // The whole symbol is drawn inside this one transaction; the line and leader
                    // steps below run as sub-transactions inside it.
                    m_Tra.Start("画图框名称符号");
                  
                    //创建和适配图纸名称符号
                    this.PickPointCreatePicNameSymbol();
                    // Reached even when the pick was cancelled. In that case the transaction holds
                    // nothing or only the elements created before the failure.
                    m_Tra.Commit();

                    return Result.Succeeded;
                }
                else
                {
                    // Any dialog result other than OK, Cancel included, gives Failed, and no
                    // transaction is started.
                    return Result.Failed;
                }
            }
            catch (Exception ex)
            {
                // Passes the exception text back to Revit through the message out-parameter.
                message = ex.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// 通过选点绘制图框名称符号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PickPointCreatePicNameSymbol()
        {
            // A cancelled pick or any other failure is swallowed here, and the outer transaction
            // is still committed with whatever was already created.
            try
            {
                // 拾取一点
                m_Point = m_UiDoc.Selection.PickPoint("请拾取图框名称的绘制位置：");

                ///拾取图纸名称符号的坐标和伸缩距离
                XYZ endPoint;

                ///创建画的符号对象

                ElementSet eleSetPicNameSymbol = this.CreatePicNameSysmbol(out endPoint);

                ///拾取的绘制点碰撞中心点

               
                this.MovePicNameSymbolToCenter(eleSetPicNameSymbol,
                                               new XYZ(m_Point.X , m_Point.Y, 0));
            }
            catch (Exception ex)
            {
                // Leaves whatever was already created in the open transaction, and Execute commits
                // it.
                return;
            }
        }

        /// <summary>
        /// 将拾取的绘制点移动到中心点
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MovePicNameSymbolToCenter(ElementSet eleset, XYZ transform)
        {
            //创建一个框的图纸对象记录
            ElementId sheetId = "".FindSheetIdByName(this.m_Doc);
            // The id comes from the FindSheetIdByName extension. A missing element or a non-sheet
            // element gives null here.
            ViewSheet viewSheet = this.m_Doc.GetElement(sheetId) as ViewSheet;

            // Without a sheet there is no title block to align with, so the symbol stays where it
            // was drawn.
            if (viewSheet == null)
            {
                return;
            }

            //获得图框类型
            ElementId forTyeId = viewSheet.GetTypeId();
            // Filled by the lookup below. It holds InvalidElementId when no title block shares the
            // sheet's type id.
            ElementId tblId;
            // Looks up the title block placed with this sheet type; when no instance is found the
            // elements are not moved.
            FindTitleBlockFamilyInstanceByForTyeId(forTyeId, out tblId);

            // Expected to be null when the lookup found nothing, and the null check then skips the
            // move.
            FamilyInstance titleBlockFamilyInstance = this.m_Doc.GetElement(tblId) as FamilyInstance;
            // The move needs the title block's insertion point. Elements are shifted only when an
            // instance was found.
            if (titleBlockFamilyInstance != null)
            {
                //定义一个图框类型的变换对象
                LocationPoint lp = titleBlockFamilyInstance.Location as LocationPoint;

                //拾取的绘制点碰撞中心点
                ElementTransformUtils.MoveElements(this.m_Doc, eleset.Cast<Element>().Select(e => e.Id).ToList(), new XYZ(transform.X - lp.Point.X,
                                                   transform.Y - lp.Point.Y, lp.Point.Z));
                // Example: picked point (10, 5) and title block at (2, 1, 0) give a move of (8, 4,
                // 0). The Z part is the title block's Z, not a difference.
                return;
            }
            return;
        }

        /// <summary>
        /// 查找图纸类型对应的图框族实例，找不到时tblId为InvalidElementId
        /// </summary>
        private bool FindTitleBlockFamilyInstanceByForTyeId(ElementId forTyeId, out ElementId tblId)
        {
            // Takes the first title-block instance, in collector order, whose type id equals the
            // given id. Further matches are ignored.
            FamilyInstance titleBlock = new FilteredElementCollector(this.m_Doc).OfCategory(BuiltInCategory.OST_TitleBlocks).OfClass(typeof(FamilyInstance))
                .Cast<FamilyInstance>().FirstOrDefault(fi => fi.GetTypeId() == forTyeId);
            // InvalidElementId marks the not-found case for the caller.
            tblId = titleBlock == null ? ElementId.InvalidElementId : titleBlock.Id;
            return titleBlock != null;
        }

        /// <summary>
        /// 创建图纸中的名称符号
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ElementSet CreatePicNameSysmbol(out XYZ endPoint)
        {
            // Gathers every element the layout methods create. The move step shifts exactly these
            // elements.
            ElementSet elements = new ElementSet();

            // Starts as the Width of the text type chosen in the dialog, and is then reworked by
            // the branch below.
            double findHeight;

            // When there are no named text types the method returns null, so the caller must
            // handle a null set.
            bool isNotNullHeight = this.m_TxtNotTypeList.Count() > 0 ? true : false;

            //如果视图中存在指定的文字类型
            if (isNotNullHeight)
            {
                // First() throws when the type chosen in the dialog is not in the list.
                findHeight = (from TextNoteType typeStr in m_TxtNotTypeList
                              where typeStr.Name == m_DraPicNameSymForm.TextNoteTypeChoice
                              select typeStr).First<TextNoteType>().Width;
            }
            else
            {
                // endPoint must be assigned on every path because it is an out parameter, so it
                // gets null here.
                endPoint = null;
                // A null set reaching the move step throws inside PickPointCreatePicNameSymbol,
                // which swallows the exception.
                return null;
            }

            ///绘制平面名称符号
            if (m_DraPicNameSymForm.CBEnabled == true)
            {
                ///获取平面的布局形式
                string layoutType = this.m_DraPicNameSymForm.TextBoxLayoutTypeText;

                ///获取图纸名称符号的字高
                string heigth = this.m_DraPicNameSymForm.ComBoxHeightText;

                ///获取图纸名称符号的文字类型
                TextNoteType noteType = (from type in this.m_TxtNotTypeList
                                         where type.Name == m_DraPicNameSymForm.TextNoteTypeChoice
                                         select type).First<TextNoteType>();

                ///用字体的高度比比例的得到字所在的宽度
                ///根据用户选择的字高-用在比例来确定的字高 - 平面名称符号按确定的字高的长度
                ///强制转化（double）比例是m_DraPicNameSymForm.TextBoxProTB
                double tbWith = ((double)Convert.ToInt32(heigth) - Convert.ToInt32(m_DraPicNameSymForm.TextBoxProTB) * 1.5 * findHeight/304.8 - findHeight/304.8);

                ///文本比例和tbWith相等
                if (m_DraPicNameSymForm.TextBoxProTB == tbWith.ToString())
                {
                    // Both creation methods always return 0.0, so the resulting findHeight depends
                    // only on the text width and the scale.
                    double width = CreateHaveBiLiPicNameSymbol(layoutType, noteType, tbWith, elements);

                    // With a return of 0, this gives −TB·1.5·findHeight/304.8. For example, TB
                    // "100" and Width 0.1 give −100·1.5·0.1/304.8 ≈ −0.0492.
                    findHeight = width - (double)Convert.ToInt32(m_DraPicNameSymForm.TextBoxProTB) * 1.5 * findHeight/304.8;
                }
                else
                {
                    // Taken whenever the scale text differs from tbWith's string form. tbWith is
                    // height − TB·1.5·w/304.8 − w/304.8; for example, height "5", TB "100" and w
                    // 0.1 give ≈ 4.9505. Non-numeric height or scale text makes Convert.ToInt32
                    // throw, and that ends the drawing step.
                    double width2 = CreateNoHaveBiLiPicNameSymbol(layoutType, noteType, tbWith, elements);

                    // With a return of 0, Width 0.1 and TB 10 give 0.1/304.8 + (37.5 − 15)·0.1 ≈
                    // 2.2503.
                    findHeight = (width2 + findHeight/304.8) + (37.5 - (double)Convert.ToInt32(m_DraPicNameSymForm.TextBoxProTB) *  1.5) 
                        * findHeight;
                }
            }
            else
            {
                // With the plane-name option off, nothing is drawn and findHeight stays the text
                // type's Width.
                elements = new ElementSet();
            }
            // endPoint is findHeight converted to millimetres and scaled by 1.25 on X; Y is always
            // 0.
            endPoint = new XYZ(findHeight * 304.8 * 1.25, 0 * 304.8 * 1.25, 0);
            // The caller moves the returned set as a whole; it uses the set but not endPoint.
            return elements;
        }

        /// <summary>
        /// 创建比例类型的图纸名称符号符号
        /// </summary>
        /// <param name="strTM"></param>
        /// <param name="tntTM"></param>
        /// <param name="tmWidth"></param>
        /// <param name="eleSet"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double CreateHaveBiLiPicNameSymbol(string strTM, TextNoteType tntTM, double tmWidth, ElementSet eleSet)
        {
            // An exception inside a case stops drawing at that point. The items already inserted
            // stay in the set and are still moved by the caller.
            try
            {
                // Only the layouts "单列式" and "满幅式" draw anything; any other layout adds nothing
                // and returns 0.
                switch (strTM)
                {
                    // Offsets mix two scalings of tmWidth. The two thin lines use tmWidth·304.8/4
                    // per unit, while the wide line, the notes and the leader use tmWidth per
                    // unit. With tmWidth 1, the thin lines sit at X 762 and 914.4, and the wide
                    // line at about X 14.7.
                    case "单列式":
                        //生成窄实线
                        DetailLine narrowRealLine = this.CreatePicNameLine(this.m_Point + new XYZ(tmWidth * 304.8 / 4.0 * 10.0, tmWidth * 304.8 - tmWidth * 304.8 / 4.0 * 22.5, 0), 
                            this.m_Point + new XYZ(tmWidth * 304.8/ 4.0 * 10.0, -tmWidth * 304.8 / 4.0 * 22.5, 0), MyLineType.ThinLine);
                        
                        //添加到ElementSet中
                        eleSet.Insert(narrowRealLine);
                       
                        //绘制中实线
                        DetailLine middleRealLine = this.CreatePicNameLine(this.m_Point + new XYZ(tmWidth * 304.8 / 4.0 * 12.0, tmWidth * 304.8 - tmWidth * 304.8 / 4.0 * 22.5, 0), 
                            this.m_Point + new XYZ(tmWidth * 304.8 / 4.0 * 12.0, -tmWidth * 304.8 / 4.0 * 22.5, 0), MyLineType.ThinLine);
                      
                        //添加到ElementSet中
                        eleSet.Insert(middleRealLine);

                        //生成宽实线
                        DetailLine wideRealLine = this.CreatePicNameLine(
                            this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 14.7 + 0.00001, tmWidth * 4.0 - 3.0, 0), 
                            this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 14.7 + 0.00001, 15.0 * tmWidth * 4.0 / 4.0 - 3.0 - tmWidth * 4 /4.0 * 22.5, 0),
                            MyLineType.WideLine);
                      
                        //添加到ElementSet中
                        eleSet.Insert(wideRealLine);

                        //生成文字对象
                        TextNote singleName = this.CreateTextNote(
                            this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 10.5 + 0.00001, tmWidth * 4.0 / 4.0 * 12.1, 0), 
                            "单列式", tntTM);
                       
                        //添加到ElementSet中
                        eleSet.Insert(singleName);

                        ///画文字To

                        TextNote WordTo = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 24.0,
                                                              tmWidth * 4.0 / 4.0 * 12.0, 0), 
                                                              "T", tntTM);
                       
                        // "T" and the two notes after it share the row Y = 12·tmWidth, at X = 24,
                        // 22.6 and 1 times tmWidth.
                        eleSet.Insert(WordTo);
                        ////画文字So
                        TextNote WordSo = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 22.6,
                                                              tmWidth * 4.0 / 4.0 * 12.0, 0), 
                                                              "S", tntTM);
                       
                        // Sits 1.4 widths left of "T".
                        eleSet.Insert(WordSo);

                        ///画文字Wo
                        TextNote WordWo = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0,
                                                              tmWidth * 4.0 / 4.0 * 12.0, 0), 
                                                              "W", tntTM);
                       
                        // The leftmost single letter, at X = 1·tmWidth.
                        eleSet.Insert(WordWo);
                        // The leader is added in its own sub-transaction, after the note it hangs
                        // on has been created.
                        SubTransaction subTransaction = new SubTransaction(this.m_Doc);
                        // Started only after singleName exists, because the leader is attached to
                        // that note.
                        subTransaction.Start();
                        //绘制文字单列式
                        Leader singleLeader = singleName.AddLeader(TextNoteLeaderTypes.TNLT_STRAIGHT_L);
                        // The leader's End is the top of the wide line, and its Elbow sits at X =
                        // 10 text widths at the same height.
                        singleLeader.End = this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 14.7 + 0.00001, tmWidth * 4.0 - 3.0, 0);
                        // The elbow is at the same height as the leader end, so the last leg of
                        // the leader is horizontal.
                        singleLeader.Elbow = this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 10.0, tmWidth * 4.0 - 3.0, 0);

                        // Commits the leader before the caption note below is created.
                        subTransaction.Commit();

                        ///绘制文字 图框单列式效果图
                        TextNote  picNameSingle = this.CreateTextNote(
                            this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 36.5, tmWidth * 4.0 / 4.0 * 25.9, 0), 
                            "图框名称(单列式).T.S.W.Wo", tntTM);
                        
                        // The caption sits above the rest, at (36.5, 25.9) text widths from the
                        // picked point.
                        eleSet.Insert(picNameSingle);
                        break;
                    // Draws one thin line and one wide line, three single notes and a caption.
                    case "满幅式":
                        //绘制窄实线
                        DetailLine FullAmplitudeNarrowRealLine = this.CreatePicNameLine(this.m_Point + 
                            new XYZ((double)(tmWidth * 304.8 / 4.0 * 10.0), 
                            (double)(tmWidth * 304.8 - tmWidth * 304.8 / 4.0 * 3.5), 0), 
                            this.m_Point + new XYZ((double)(tmWidth * 304.8 / 4.0 * 10.0),
                            (double)(-tmWidth * 304.8 / 4.0 * 3.5), 0), MyLineType.ThinLine);

                        // Thin line at X = tmWidth·304.8/4·10. It runs from tmWidth·304.8 − 3.5
                        // units down to −3.5 units.
                        eleSet.Insert(FullAmplitudeNarrowRealLine);

                        // The wide line's top is at 4·tmWidth − 3.5·tmWidth = 0.5·tmWidth. For
                        // example, tmWidth 2 gives Y = 1.
                        DetailLine FullAmplitudeWideRealLine = this.CreatePicNameLine(this.m_Point + 
                            new XYZ(tmWidth * 4.0 / 4.0 * 5.0 + 0.00001, 
                            tmWidth * 4.0 - tmWidth * 4.0 / 4.0 * 3.5, 0), 
                            this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 5.0 + 0.00001,
                            (double)-tmWidth * 4.0 / 4.0 * 3.5, 0), MyLineType.WideLine);

                        eleSet.Insert(FullAmplitudeWideRealLine);

                        // Placed at the wide line's X, 12 widths up. The leader created below
                        // hangs from this note.
                        TextNote fullWord = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 5.0 + 0.00001, 
                            tmWidth * 4.0 / 4.0 * 12.0, 0), "满幅式", tntTM);
                        eleSet.Insert(fullWord);

                        // "C" shares the row Y = 12·tmWidth with the "W" note, at X = 24·tmWidth.
                        TextNote composiWord = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 24.0, 
                            tmWidth * 4.0 / 4.0 * 12.0, 0), "C", tntTM);
                        eleSet.Insert(composiWord);

                        // "W" sits at X = 1·tmWidth on the same row.
                        TextNote fullWidWord = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0, 
                            tmWidth * 4.0 / 4.0 * 12.0, 0), "W", tntTM);
                        eleSet.Insert(fullWidWord);

                        // Same caption position as the single-column layout.
                        TextNote singImgWord = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 36.5, 
                            tmWidth * 4.0 / 4.0 * 25.9, 0), "图框名称(满幅式).C.W", tntTM);
                        eleSet.Insert(singImgWord);

                        // The leader needs its own sub-transaction, because fullWord already
                        // exists inside the outer transaction.
                        SubTransaction subTransaction2 = new SubTransaction(this.m_Doc);
                        subTransaction2.Start();

                        // A straight leader with an L shape. Its end and elbow are set right after
                        // creation.
                        Leader leader = fullWord.AddLeader(TextNoteLeaderTypes.TNLT_STRAIGHT_L);
                        // The end matches the wide line's top point, 0.5·tmWidth above the picked
                        // point.
                        leader.End = this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 5.0 + 0.00001, tmWidth * 4.0 - tmWidth * 4.0 / 4.0 * 3.5, 0);
                        // The elbow is 10 widths right at the same height, so the final leg is
                        // horizontal.
                        leader.Elbow = this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 10.0, 
                            tmWidth * 4.0 - tmWidth * 4.0 / 4.0 * 3.5, 0);
                        subTransaction2.Commit();
                        break;
                }
                // Reached for every layout text, including ones that match no case.
                return 0.0;
            }

            catch (Exception ex)
            {
                // Shows the full exception text to the user, then returns 0 just as on success.
                TipMessageBox.Show(ex.ToString(), false);
                // The message box shows the full exception, and the elements inserted before the
                // failure stay in eleSet.
                return 0.0;
            }
        }

        /// <summary>
        /// 创建非比例类型的图纸符号符号
        /// </summary>
        /// <param name="strTM"></param>
        /// <param name="tntTM"></param>
        /// <param name="tmWidth"></param>
        /// <param name="eleSet"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double CreateNoHaveBiLiPicNameSymbol(string strTM, TextNoteType tntTM, double tmWidth, ElementSet eleSet)
        {
            // The same layout as the scaled variant, except where the constant 3.375 replaces 3.0
            // or 3.5.
            try
            {
                // Layout texts other than the two cases below draw nothing.
                switch (strTM)
                {
                    // Same thin and middle lines as the scaled single-column layout.
                    case "单列式":

                        //绘制窄实线
                        DetailLine narrowRealLine = this.CreatePicNameLine(this.m_Point + new XYZ(tmWidth * 304.8 / 4.0 * 10.0, tmWidth * 304.8 - tmWidth * 304.8 / 4.0 * 22.5, 0), this.m_Point + new XYZ(tmWidth * 304.8 / 4.0 * 10.0, -tmWidth * 304.8 / 4.0 * 22.5, 0), MyLineType.ThinLine);

                        eleSet.Insert(narrowRealLine);

                        //绘制中实线
                        DetailLine middleRealLine = this.CreatePicNameLine(this.m_Point + new XYZ(tmWidth * 304.8 / 4.0 * 12.0, tmWidth * 304.8 - tmWidth * 304.8 / 4.0 * 22.5, 0), this.m_Point + new XYZ(tmWidth * 304.8 / 4.0 * 12.0, -tmWidth * 304.8 / 4.0 * 22.5, 0), MyLineType.ThinLine);

                        eleSet.Insert(middleRealLine);

                        //绘制宽实线
                        DetailLine wideRealLine = this.CreatePicNameLine(this.m_Point + new XYZ((tmWidth * 4.0 / 4.0) * 14.7 + 0.00001, tmWidth * 4.0 - tmWidth * 4.0 / 4.0 * 3.375, 0), this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 14.7 + 0.00001, 15.0 * tmWidth * 4.0 / 4.0 - tmWidth * 4.0 / 4.0 * 3.375 - tmWidth * 4 /4.0 * 22.5, 0), MyLineType.WideLine);

                        // The wide line's top is 4·tmWidth − 3.375·tmWidth = 0.625·tmWidth, not
                        // 4·tmWidth − 3.0. With tmWidth 1 its top is at Y 0.625.
                        eleSet.Insert(wideRealLine);

                        //绘制文字
                        TextNote singleName = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 10.5 + 0.00001, tmWidth * 4.0 / 4.0 * 12.1, 0), "单列式", tntTM);
                        eleSet.Insert(singleName);

                        ///画文字To
                        TextNote WordTo = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 24.0, tmWidth * 4.0 / 4.0 * 12.0, 0), "T", tntTM);
                        eleSet.Insert(WordTo);
                        ////画文字So
                        TextNote WordSo = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 22.6, tmWidth * 4.0 / 4.0 * 12.0, 0), "S", tntTM);
                        eleSet.Insert(WordSo);
                        ///画文字Wo
                        TextNote WordWo = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0, tmWidth * 4.0 / 4.0 * 12.0, 0), "W", tntTM);
                        eleSet.Insert(WordWo);

                        SubTransaction subTransaction = new SubTransaction(this.m_Doc);
                        subTransaction.Start();

                        Leader singleLeader = singleName.AddLeader(TextNoteLeaderTypes.TNLT_STRAIGHT_L);
                        // The end matches the wide line's top in this variant, 0.625·tmWidth.
                        singleLeader.End = this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 14.7 + 0.00001, tmWidth * 4.0 - tmWidth * 4.0 / 4.0 * 3.375, 0);
                        singleLeader.Elbow = this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 10.0, tmWidth * 4.0 - tmWidth * 4.0 / 4.0 * 3.375, 0);

                        subTransaction.Commit();

                        ///绘制文字 图框单列式效果图
                        TextNote picNameSingle = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 36.5, tmWidth * 4.0 / 4.0 * 25.9, 0), "图框名称(单列式).T.S.W.Wo", tntTM);
                        eleSet.Insert(picNameSingle);
                        break;
                    // Lines and notes match the scaled full-width layout. Only the leader's height
                    // differs.
                    case "满幅式":
                        //绘制窄实线
                        DetailLine FullAmplitudeNarrowRealLine = this.CreatePicNameLine(this.m_Point + new XYZ(tmWidth * 304.8 / 4.0 * 10.0, tmWidth * 304.8 - tmWidth * 304.8 / 4.0 * 3.5, 0), this.m_Point + new XYZ(tmWidth * 304.8 / 4.0 * 10.0, -tmWidth * 304.8 / 4.0 * 3.5, 0), MyLineType.ThinLine);

                        eleSet.Insert(FullAmplitudeNarrowRealLine);

                        // The wide line's top is at 0.5·tmWidth, the same as in the scaled
                        // full-width layout.
                        DetailLine FullAmplitudeWideRealLine = this.CreatePicNameLine(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 5.0 + 0.00001, tmWidth * 4.0 - tmWidth * 4.0 / 4.0 * 3.5, 0), this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 5.0 + 0.00001, -tmWidth * 4.0 / 4.0 * 3.5, 0), MyLineType.WideLine);

                        eleSet.Insert(FullAmplitudeWideRealLine);

                        TextNote fullWord = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 5.0 + 0.00001, tmWidth * 4.0 / 4.0 * 12.0, 0), "满幅式", tntTM);
                        eleSet.Insert(fullWord);

                        TextNote composiWord = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 24.0, tmWidth * 4.0 / 4.0 * 12.0, 0), "C", tntTM);
                        eleSet.Insert(composiWord);

                        TextNote fullWidWord = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0, tmWidth * 4.0 / 4.0 * 12.0, 0), "W", tntTM);
                        eleSet.Insert(fullWidWord);

                        TextNote singImgWord = this.CreateTextNote(this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 36.5, tmWidth * 4.0 / 4.0 * 25.9, 0), "图框名称(满幅式).C.W", tntTM);
                        eleSet.Insert(singImgWord);

                        SubTransaction subTransaction2 = new SubTransaction(this.m_Doc);
                        subTransaction2.Start();

                        Leader leader = fullWord.AddLeader(TextNoteLeaderTypes.TNLT_STRAIGHT_L);
                        // Uses 3.375, so the leader ends at 0.625·tmWidth, 0.125·tmWidth above the
                        // wide line's top. With tmWidth 1 that is 0.625 against 0.5.
                        leader.End = this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 5.0 + 0.00001, tmWidth * 4.0 - tmWidth * 4.0 / 4.0 * 3.375, 0);
                        leader.Elbow = this.m_Point + new XYZ(tmWidth * 4.0 / 4.0 * 10.0, tmWidth * 4.0 - tmWidth * 4.0 / 4.0 * 3.375, 0);
                        subTransaction2.Commit();
                        break;
                }
                // Always returns 0, so the caller's findHeight arithmetic depends only on the text
                // width and the scale.
                return 0.0;
            }
            catch (Exception ex)
            {
                TipMessageBox.Show(ex.ToString(),false);
                // Elements created before the failure stay in eleSet and are still moved.
                return 0.0;
            }
        }
       
        /// <summary>
        /// 创建文字
        /// </summary>
        /// <param name="originPoint"></param>
        /// <param name="strText"></param>
        /// <param name="tnt"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TextNote CreateTextNote(XYZ originPoint, string strText, TextNoteType tnt)
        {
            TextNote textNote;
            // Creates the note in the active view with no sub-transaction, so an outer transaction
            // must already be open.
            textNote = TextNote.Create(this.m_Doc, this.m_UiDoc.ActiveView.Id, originPoint, strText, tnt.Id);
            // Returns the created note. The callers both insert it into the set and may attach a
            // leader to it.
            return textNote;
        }

        /// <summary>
        /// 获取宽实线样式
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphicsStyle GetWideLineStyle()
        {
            try
            {
                // Line styles live as subcategories of the built-in Lines category.
                Category category = Category.GetCategory(this.m_Doc, BuiltInCategory.OST_Lines);

                CategoryNameMap categoryNameMap = category.SubCategories;

                // Stays null when no subcategory has the name.
                GraphicsStyle graphicsStyle = null;

                // If several subcategories have this name, the last one wins; when none match, the
                // method returns null.
                foreach (Category category2 in categoryNameMap)
                {
                    // The match is exact and case-sensitive.
                    if (category2.Name == "宽实线")
                    {
                        // Only the projection style is taken; detail lines use it as their
                        // LineStyle.
                        graphicsStyle = category2.GetGraphicsStyle(GraphicsStyleType.Projection);
                    }
                }

                return graphicsStyle;
            }
            catch (Exception ex)
            {
                // Null makes CreatePicNameLine keep the new line's default style.
                return null;
            }            
        }

        /// <summary>
        /// 获取窄实线样式
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphicsStyle GetThinLineStyle()
        {
            // Works like GetWideLineStyle, but for the subcategory named "细实线". The last match
            // wins and null means not found.
            try
            {
                Category category = Category.GetCategory(this.m_Doc,BuiltInCategory.OST_Lines);

                CategoryNameMap categoryNameMap = category.SubCategories;

                GraphicsStyle graphStyl = null;

                foreach (Category category2 in categoryNameMap)
                {
                    if (category2.Name == "细实线")
                    {
                        graphStyl = category2.GetGraphicsStyle(GraphicsStyleType.Projection);
                    }
                }
                return graphStyl;
            }
            catch (Exception ex)
            {
                return null;
            }
            
        }

        /// <summary>
        /// 创建图框名称符号线
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="lineType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DetailLine CreatePicNameLine(XYZ startPoint, XYZ endPoint, MyLineType lineType)
        {
            // Any exception, such as two points too close for Line.CreateBound, makes this method
            // return null.
            try
            {
                DetailLine detailLine;
                ///MyLineType.WideLine宽实线 
                if (lineType == MyLineType.WideLine)
                {
                    // The using block ends the sub-transaction even when the creation throws.
                    using (SubTransaction subTransaction = new SubTransaction(this.m_Doc))
                    {
                        subTransaction.Start();

                        //详细线曲线为m_Doc转换为详细线曲线
                        detailLine = this.m_Doc.Create.NewDetailCurve(this.m_UiDoc.ActiveView, 
                            Autodesk.Revit.DB.Line.CreateBound(startPoint, endPoint)) as DetailLine;
                        // 项目中没有宽实线样式时保留默认线样式
                        GraphicsStyle wideStyle = GetWideLineStyle();
                        if (wideStyle != null)
                        {
                            detailLine.LineStyle = wideStyle;
                        }

                        subTransaction.Commit();
                    }
                }
                //MyLineType.ThinLine细实线
                else
                {
                    // MyLineType.None returns null without drawing anything.
                    if (lineType != MyLineType.ThinLine)
                    {
                        return null;
                    }
                    using (SubTransaction subTransaction2 = new SubTransaction(this.m_Doc))
                    {
                        // The thin-line path follows the same steps as the wide path, with only
                        // the style lookup changed.
                        subTransaction2.Start();
                        detailLine = this.m_Doc.Create.NewDetailCurve(this.m_UiDoc.ActiveView, 
                            Autodesk.Revit.DB.Line.CreateBound(startPoint, endPoint)) as DetailLine;
                        GraphicsStyle thinStyle = GetThinLineStyle();
                        if (thinStyle != null)
                        {
                            detailLine.LineStyle = thinStyle;
                        }
                        subTransaction2.Commit();
                    }
                }
                // The line is returned after its sub-transaction has committed, so the caller can
                // add it to the set.
                return detailLine;
            }
            catch (Exception ex)
            {
                // Callers then insert this null into the ElementSet without checking it.
                return null;
            } 
        }       
    } 
}
