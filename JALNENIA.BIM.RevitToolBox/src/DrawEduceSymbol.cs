/*
 * Runs a Revit command that, after an OK in its dialog, asks for two points, draws a pair of text
 * notes, can add a leader to one of them and groups them, all inside one transaction.
 * ExceptionOperation must run first because it fills the text type and arrowhead lists that
 * CreatetSymbol and CreateMulPointOnLine look up by name and index. PickPointsCreatEduceSymbol
 * stores the picks in m_Point1 to m_Point3. CreatetSymbol returns a five-slot array holding the
 * first note in slots 0, 2 and 4 and the second in slots 1 and 3, and CreatGroup chooses slots
 * from it by the form's lead and attribute options. GetFuHao returns +1 or -1 from the points,
 * which decides on which side offset text is placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Windows;
using RevitToolBox;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 特性编排符号类
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class DrawEduceSymbol : RevitCommandBase
    {
        private UIApplication m_UiApp;
        private UIDocument m_UiDoc;
        private Document m_Doc;
        private Transaction m_Tra;
        /// <summary>
        /// m_Point1 is the first pick; m_Point2 and m_Point3 start as the second pick, and
        /// CreateMulPointOnLine moves m_Point3 sideways, so after a leader is drawn it no longer
        /// equals the pick.
        /// </summary>
        private XYZ m_Point1;
        private XYZ m_Point2;
        private XYZ m_Point3;
        private List<TextNoteType> m_ListTextNoteType;
        /// <summary>
        /// Filled by ExceptionOperation in the enumeration order from ArrowTypes; CreatetSymbol
        /// picks entries by index.
        /// </summary>
        private List<ElementType> m_ListArrowHead;
        private DrawEduceSymbolForm m_DraEduSymForm;

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                m_UiApp = commandData.Application;
                m_UiDoc = m_UiApp.ActiveUIDocument;
                m_Doc = m_UiDoc.Document;
              
                m_DraEduSymForm = new DrawEduceSymbolForm(m_UiApp);
                //绘制符号的菜单

                //通过窗体设置类型
                m_DraEduSymForm.ShowDialog();

                // Any result other than OK returns Succeeded without opening a transaction.
                if (m_DraEduSymForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    //执行操作
                    m_Tra = new Transaction(m_Doc);
                    m_Tra.Start("绘制特性编排符号");
                    // ExceptionOperation must fill the lists before the picks and note creation
                    // read them.
                    ExceptionOperation();
                    PickPointsCreatEduceSymbol();
                    m_Tra.Commit();
                }

                return Result.Succeeded;
            }
            catch (Exception ex) 
            {
                // The exception text goes back through message, which Revit shows to the user when
                // Failed is returned.
                message = ex.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// 异常情况判断操作
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExceptionOperation()
        {
            //过滤当前文档下的所有文字类型
            IEnumerable<TextNoteType> TextNoteType = from element in new FilteredElementCollector(m_Doc).OfClass(typeof(TextNoteType))
                                                     let type = element as TextNoteType
                                                     where type.Name != "未命名"
                                                     select type;

            //将过滤出来的结果转换成指定类型的集合
            m_ListTextNoteType = TextNoteType.ToList<TextNoteType>();
            ElementType arrowHead = null;

            //引出线头的名字只有这3种
            string[] typeArrStr = new string[3] { "实心箭头30度", "开口30度", "非闭合斜记号 3/32" };
            ArrowTypes arrTyp = new ArrowTypes(this.m_Doc);

            //枚举引出线头的类型，并且进行初始化
            this.m_ListArrowHead = new List<ElementType>();
            // Only arrowheads named one of the three strings are kept; a missing name shrinks the
            // list and shifts the indexes CreatetSymbol uses.
            foreach (ElementType type in arrTyp.EnuArrowTypes())
            {
                if (typeArrStr.Contains<string>(type.Name))
                {
                    arrowHead = type;

                    this.m_ListArrowHead.Add(arrowHead);
                }
            }   
        }

        /// <summary>
        /// 选点创造特性编排符号
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PickPointsCreatEduceSymbol()
        {
            try
            {
                // A cancelled pick throws, which lands in the catch below and rolls back the
                // transaction started in Execute.
                m_Point1 = m_UiDoc.Selection.PickPoint("请拾取第一点：");
                // Both fields receive the same second pick.
                m_Point2 = m_Point3 = m_UiDoc.Selection.PickPoint("请拾取第二点：");
                
                TextNote[] textNotes = CreatetSymbol();
                
                CreatGroup(textNotes);
            }
            catch (Exception ex)
            {
                // Any failure in picking, note creation or grouping rolls back everything made so
                // far in the transaction.
                m_Tra.RollBack();
                return;
            }
        }

        /// <summary>
        /// 创建并且添加组
        /// </summary>
        /// <param name="textNotes"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreatGroup(TextNote[] textNotes)
        {
            //用来创建组的集合
            List<ElementId> listEleId = new List<ElementId>();

            // Slot 2 holds the first note, so it is always grouped; a null array from
            // CreatetSymbol makes this index throw, and the caller's catch handles it.
            listEleId.Add(textNotes[2].Id);
            switch (m_DraEduSymForm.LeadType)
            {
                //如果选择标记与符号
                case DrawEduceSymbolLeadType.ShowLeadLineAndSymbol:
                    // Only the two lead-line choices add a leader, attached to slot 4, the first
                    // note.
                    this.CreateMulPointOnLine(textNotes[4], this.m_Point3);

                    listEleId.Add(textNotes[4].Id);
                    listEleId.Add(textNotes[3].Id);
                    listEleId.Add(textNotes[1].Id);
                    break;
                //如果只选择符号
                case DrawEduceSymbolLeadType.ShowSymbolOnly:
                    listEleId.Add(textNotes[3].Id);
                    listEleId.Add(textNotes[1].Id);
                    break;
                //如果选择选择标记
                case DrawEduceSymbolLeadType.ShowLeadLineOnly:
                    this.CreateMulPointOnLine(textNotes[4], this.m_Point3);

                    listEleId.Add(textNotes[3].Id);
                    listEleId.Add(textNotes[1].Id);
                    break;
            }
            // Slot 0 is added only for the attribute-only option.
            if (m_DraEduSymForm.AttributeType == DrawEduceSymbolAttrType.ShowAttributeOnly)
            {
                listEleId.Add(textNotes[0].Id);
            }
           
            //生成组
            Group group = m_Doc.Create.NewGroup(listEleId);
        }

        /// <summary>
        /// 画多段引线
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Leader CreateMulPointOnLine(TextNote leaderTxtNote, XYZ pickOtherPoint)
        {
            // The sign compares the first pick's X and Y with m_Point3's X, before m_Point3 is
            // moved below.
            int fuHao = GetFuHao(this.m_Point1.X, this.m_Point1.Y, this.m_Point3.X);

            // First() throws when the note's type name is not in m_ListTextNoteType.
            TextNoteType textNoteType = (from TextNoteType type in m_ListTextNoteType
                                         where type.Name == leaderTxtNote.Symbol.Name
                                         select type).First<TextNoteType>();

            // The text after the prefix's length is kept and the current prefix put back in front;
            // Substring throws if the note text is shorter than the prefix.
            string prefixAndSuffix = leaderTxtNote.Text.Substring(m_DraEduSymForm.PreFix.Length);

            string txtText = m_DraEduSymForm.PreFix + prefixAndSuffix;

            // m_Point3 moves along X by fuHao × (8 × type Width × 25.4 / 304.8 + 30 / 304.8); with
            // Width 1 that is 203.2 mm plus 30 mm, 233.2 mm or about 0.765 ft.
            this.m_Point3 = new XYZ(fuHao * (8 * textNoteType.Width * 25.4 / 304.8 + 30 / 304.8), 0, 0) + this.m_Point3;

            TextNote note = TextNote.Create(this.m_Doc, this.m_UiDoc.ActiveView.Id, this.m_Point3, 
                txtText, textNoteType.Id);

            XYZ[] pts = new XYZ[3];
            pts[0] = this.m_Point1;
            pts[1] = this.m_Point3;
        
            // The vector pts[1] - pts[0] keeps its X and Y and gets Z = 0; applying the conversion
            // twice when fuHao is negative yields the same vector.
            XYZ point = (fuHao < 0) ? this.ConvertPointOnPlane(ConvertPointOnPlane(pts[1] - pts[0], pickOtherPoint), pickOtherPoint) : ConvertPointOnPlane(pts[1] - pts[0], pickOtherPoint);

            // The vector is reversed when the slope from the first pick to the moved m_Point3 has
            // the opposite sign to fuHao; a zero slope leaves it unchanged.
            if (((fuHao > 0) && (GetSlop(pts[0], this.m_Point3) < 0)) || ((fuHao < 0) && (GetSlop(pts[0], this.m_Point3) > 0)))
            {
                point = point * -1.0;
            }
            // pts[1], the elbow position, is the first pick plus the flattened vector.
            pts[1] = point + pts[0];
            pts[2] = new XYZ(pts[1].X + (Math.Abs((double)(point.Y * (Math.Tan(0.5235987755982988) / Math.Tan(1.308996938995747))))) + GetLengthNum(txtText) * textNoteType.Width * 25.4/304.8 * fuHao, pts[1].Y, pts[1].Z);
            try
            {
                // The leader goes on the newly created note, with its end at the first pick and
                // its elbow at pts[1]; if Revit rejects the leader or either point, null is
                // returned.
                Leader leader = note.AddLeader(TextNoteLeaderTypes.TNLT_STRAIGHT_L);
                leader.End = pts[0];
                leader.Elbow = pts[1];

                return leader;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取符号
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <param name="d3"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetFuHao(double d1, double d2, double d3)
        {
            int num = 0;
            // Worked case: d1 = 5, d2 = 2, d3 = 3 fails this test and matches the mixed test
            // below, giving -1; d1 = 4, d2 = 6, d3 = 3 gives 1.
            if ((d1 >= d3) && (d2 >= d3))
            {
                return 1;
            }
            if (((d1 >= d3) && (d2 <= d3)) || ((d1 <= d3) && (d2 >= d3)))
            {
                return -1;
            }
            // For real numbers the three tests cover every case, so 0 is returned only when a
            // comparison involves NaN.
            if ((d1 <= d3) && (d2 <= d3))
            {
                num = 1;
            }
            return num;
        }

        /// <summary>
        /// 创建特性编排符号
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TextNote[] CreatetSymbol()
        {
            try
            {
                // The text type named 1.2mm HZ must be in m_ListTextNoteType, or First() throws
                // and the method returns null.
                string preFix = this.m_DraEduSymForm.PreFix;
                //定义文字类型
                string strTextType = "1.2mm HZ";

                ///在m_listText中查找符合strTextType的文字类型
                TextNoteType textNoteType = (from TextNoteType type in m_ListTextNoteType
                                             where type.Name == strTextType
                                             select type).First<TextNoteType>();


                ///默认选择的文字类型为1.2mm标记类型
                TextNoteOptions opts = new TextNoteOptions(textNoteType.Id);

                ///生成文字
                TextNote note1 = TextNote.Create(m_Doc, this.m_UiDoc.ActiveView.Id, this.m_Point1, 
                    preFix + this.m_DraEduSymForm.Symbols, opts);

                ///设置文字类型
                string sourceTextTypeStr = "1.2mm HZ";

                ///findHeight为文字的高度
                double findHeight = (from TextNoteType property in m_ListTextNoteType
                                     where  property.Name == sourceTextTypeStr
                                     select property).First<TextNoteType>().Width;

                // The text is saved before the type change and written back after it, so the note
                // keeps the same text.
                string changeSourceText = note1.Text;

                ///改变文本的文字类型
                note1.Symbol = this.m_DraEduSymForm.TextNoteTypeChoice;
                note1.Text = changeSourceText;

                ///创建箭头
                IList<ElementId> arrowType = new List<ElementId>();
                // Index 0 is read here, so an empty m_ListArrowHead throws before the switch.
                ElementId id = this.m_ListArrowHead[0].Id;
                IEnumerable<ElementType> enumerator = this.m_ListArrowHead;
                
                // The second picked point sets the side of the second note.
                int fuHao = GetFuHao(note1.Coord.X, note1.Coord.Y, m_Point2.X);

                ///windows层中的箭头类型
                string combAllowTypeStr = this.m_DraEduSymForm.CombArrowHeadChoice;
                // The chosen name selects list entries by position: index 0 for 实心箭头30度, index 2
                // for 开口30度, and index 1 for 非闭合斜记号 3/32 and any other string; Skip(2).First()
                // throws when the list has fewer than three entries.
                switch (combAllowTypeStr)
                {
                    case "实心箭头30度":
                        arrowType.Add(id);
                        arrowType.Add(id);
                        break;
                    case "开口30度":
                        arrowType.Add(enumerator.Skip<ElementType>(2).First<ElementType>().Id);
                        arrowType.Add(enumerator.Skip<ElementType>(2).First<ElementType>().Id);
                        break;
                    case "非闭合斜记号 3/32":
                        arrowType.Add(enumerator.Skip<ElementType>(1).First<ElementType>().Id);
                        arrowType.Add(enumerator.Skip<ElementType>(1).First<ElementType>().Id);
                        break;
                    default:
                        arrowType.Add(enumerator.Skip<ElementType>(1).First<ElementType>().Id);
                        arrowType.Add(enumerator.Skip<ElementType>(1).First<ElementType>().Id);
                        break;
                }
                // The second note is offset along X by fuHao × (10.5 × Width − 6) × 25.4 / 304.8
                // feet; with Width 1 that is 4.5 × 25.4 = 114.3 mm, about 0.375 ft.
                XYZ point3 = new XYZ(note1.Coord.X + fuHao * ((10.5 * findHeight - 6) * 25.4 / 304.8),
                    note1.Coord.Y, note1.Coord.Z);

                ///特性编排文字对象
                TextNote drawPerson = TextNote.Create(m_Doc, this.m_UiDoc.ActiveView.Id, point3,
                    "绘制为：" + " ", opts);

                drawPerson.Symbol = this.m_DraEduSymForm.TextNoteTypeChoice;
                // Five slots let CreatGroup index 0 to 4; slots 0, 2 and 4 hold the first note and
                // 1 and 3 the second.
                return new TextNote[5] { note1, drawPerson, note1, drawPerson, note1 };
            }
            catch (Exception ex)
            {
                // A null return makes CreatGroup throw at its first index.
                return null;
            }
        }

        /// <summary>
        /// 将向量投影到过拾取点的水平面上
        /// </summary>
        private XYZ ConvertPointOnPlane(XYZ vector, XYZ pickPoint)
        {
            return new XYZ(vector.X, vector.Y, 0);
        }

        /// <summary>
        /// 两点连线的斜率
        /// </summary>
        private double GetSlop(XYZ start, XYZ end)
        {
            // Equal X values divide by zero, giving ±infinity, or NaN when Y is equal too.
            return (end.Y - start.Y) / (end.X - start.X);
        }

        /// <summary>
        /// 文字的长度（汉字按两个字符计）
        /// </summary>
        private int GetLengthNum(string text)
        {
            // Characters above code 255 count as 2 and others as 1, so "A中" gives 3.
            return text.Sum(c => c > 255 ? 2 : 1);
        }
    }
}
