using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Places text notes and leaders using positions measured in a frame turned to match the active
    /// view's crop box. All coordinates are in the document's internal length unit.
    /// </summary>
    public static class DrawSymbolManagent
    {
        /// <summary>
        /// 将某个对象的绝对坐标按照视图整体旋转的角度来重置
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static double GetXValueofPointInCurView(View view, XYZ point)
        {
            // The angle a is the negated plan angle of RightDirection measured from model X.
            // The result is X·cos a − Y·sin a, and the point's Z is ignored. For a = 0
            // this returns point.X unchanged.
            double ax = Math.Cos(-Math.Atan2(view.RightDirection.Y, view.RightDirection.X));
            double ay = Math.Sin(-Math.Atan2(view.RightDirection.Y, view.RightDirection.X));
            return ax * point.X - ay * point.Y;
        }
        /// <summary>
        /// 将某个对象的绝对坐标按照视图整体旋转的角度来重置
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static double GetYValueofPointInCurView(View view, XYZ point)
        {
            // Uses the same angle a as GetXValueofPointInCurView and returns X·sin a + Y·cos a.
            // Both must share a so that IsOnTop and IsOnRight compare in one frame.
            double bx = Math.Sin(-Math.Atan2(view.RightDirection.Y, view.RightDirection.X));
            double by = Math.Cos(-Math.Atan2(view.RightDirection.Y, view.RightDirection.X));

            return bx * point.X + by * point.Y;
        }
        /// <summary>
        /// 判断某个点是否地处基准点的上方
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public static bool IsOnTop(View view, XYZ point, XYZ source)
        {

            double value1 = DrawSymbolManagent.GetYValueofPointInCurView(view, point);

            double value2 = DrawSymbolManagent.GetYValueofPointInCurView(view, source);




            // The comparison is strict, so a point level with source counts as not on top.
            return value1 > value2;
        }

        /// <summary>
        /// 判断某个点是否地处基准点的右方
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public static bool IsOnRight(View view, XYZ point, XYZ source)
        {

            double value1 = DrawSymbolManagent.GetXValueofPointInCurView(view, point);

            double value2 = DrawSymbolManagent.GetXValueofPointInCurView(view, source);




            // The comparison is strict, so a point directly in line with source counts as not on
            // the right.
            return value1 > value2;
        }

        /// <summary>
        /// 保证第三个点在第二个点的右上侧
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point2"></param>
        /// <param name="point3"></param>
        public static void CalculateNewPoint(View view, XYZ point2, ref XYZ point3)
        {
            // The right check runs first, and the top check then tests the already shifted point3.
            // Each shift is 10 units.
            if (!DrawSymbolManagent.IsOnRight(view, point3, point2))
            {
                var newPoint3 = GetNewPointByRightDireOffset(point3, view, 10);

                point3 = newPoint3;
            }
            if (!DrawSymbolManagent.IsOnTop(view, point3, point2))
            {
                var newPoint3 = GetNewPointByUpDireOffset(point3, view, 10);

                point3 = newPoint3;
            }
        }
        /// <summary>
        /// Thin wrapper so callers read uniformly. It maps the point through the given transform.
        /// </summary>
        public static XYZ TransformPoint(XYZ point, Transform transform)
        {
            return transform.OfPoint(point);
        }
        /// <summary>
        /// 以视图右方向进行offset值的偏移
        /// </summary>
        /// <param name="point"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        public static XYZ GetNewPointByRightDireOffset(XYZ point, View view, double offset)
        {
            // The input is taken into the crop-box frame and the offset is added to its X there.
            // The sum is then mapped back through the crop-box transform into model coordinates.
            XYZ local = view.CropBox.Transform.Inverse.OfPoint(point);
            XYZ direction = new XYZ(local.X + offset, local.Y, local.Z);

            var newDirection = TransformPoint(direction, view.CropBox.Transform);


            return newDirection;
        }
        /// <summary>
        /// 以视图上方向进行offset值的偏移
        /// </summary>
        /// <param name="point"></param>
        /// <param name="view"></param>
        /// <returns></returns>
        public static XYZ GetNewPointByUpDireOffset(XYZ point, View view, double offset)
        {
            // Same as the right offset, but adds to the Y in the crop-box frame before mapping
            // back through the crop-box transform.
            XYZ local = view.CropBox.Transform.Inverse.OfPoint(point);
            XYZ direction = new XYZ(local.X, local.Y + offset, local.Z);

            var newDirection = TransformPoint(direction, view.CropBox.Transform);


            return newDirection;
        }

        /// <summary>
        /// 箭头符号初始化
        /// </summary>
        /// <param name="ahsl"></param>
        /// <param name="cmb"></param>
        public static void IntialArrowheadStyle(List<ElementType> ahsl, AutoSizeComboBox cmb)
        {
            // Sorts the caller's list in place by culture-sensitive name order. Items are
            // appended, so existing combo entries stay and a second call adds them again.
            ahsl.Sort((ahs1, ahs2) => string.Compare(ahs1.Name, ahs2.Name));
            foreach (var item in ahsl)
            {
                cmb.Items.Add(item);
            }
        }

        /// <summary>
        /// text符号初始化
        /// </summary>
        /// <param name="tntl"></param>
        /// <param name="cmb"></param>
        public static void IntialTextNoteType(List<TextNoteType> tntl, AutoSizeComboBox cmb)
        {
            // Sorts the caller's list in place by name, and appends to whatever the combo already
            // holds.
            tntl.Sort((tnt1, tnt2) => string.Compare(tnt1.Name, tnt2.Name));
            foreach (var item in tntl)
            {
                cmb.Items.Add(item);
            }
        }

        /// <summary>
        /// 创建带标注的文字
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="tntName"></param>
        /// <param name="ahs"></param>
        /// <param name="leaderEndPoint"></param>
        /// <param name="leaderElbowPoint"></param>
        /// <param name="originPoint"></param>
        /// <returns></returns>
        public static TextNote CreateTextNoteWithLeader(Document doc, string tntName, object ahs, XYZ leaderEndPoint, XYZ leaderElbowPoint, XYZ originPoint)
        {
            TextNoteType tnt = CreateLeaderTxtNotType(ahs, doc, tntName);
            // Creates an empty note in the active view. Like every model change, this needs an
            // open transaction.
            TextNote newTextNote = TextNote.Create(doc, doc.ActiveView.Id, originPoint, "", tnt.Id);


            newTextNote.HorizontalAlignment = HorizontalTextAlignment.Center;

            // Two leaders, one left and one right, share the same end and elbow points.
            Leader leader1 = newTextNote.AddLeader(TextNoteLeaderTypes.TNLT_STRAIGHT_L);

            leader1.End = leaderEndPoint;

            leader1.Elbow = leaderElbowPoint;

            Leader leader2 = newTextNote.AddLeader(TextNoteLeaderTypes.TNLT_STRAIGHT_R);

            leader2.End = leaderEndPoint;

            leader2.Elbow = leaderElbowPoint;

            return newTextNote;
        }
        /// <summary>
        /// 创建带箭头的文字类型
        /// </summary>
        /// <param name="ahs"></param>
        /// <param name="doc"></param>
        /// <param name="ltntName"></param>
        /// <returns></returns>
        public static TextNoteType CreateLeaderTxtNotType(object ahs, Document doc, string ltntName)
        {
            // An existing type with this exact name is returned as is, with its size, arrowhead
            // and width left untouched.
            TextNoteType newTntLeader = null;



            var tntLeader = new FilteredElementCollector(doc)

                    .OfCategory(BuiltInCategory.OST_TextNotes)

                    .WhereElementIsElementType()

                    .OfType<TextNoteType>()

                    .Where(q => q.Name == ltntName)

                    .FirstOrDefault();
            if (tntLeader != null)
            {
                return tntLeader;
            }
            else
            {
                // First() throws InvalidOperationException when the document holds no text note
                // type. The copy starts from whichever type the collector yields first.
                var tntByCopy = new FilteredElementCollector(doc)

                        .OfCategory(BuiltInCategory.OST_TextNotes)

                        .WhereElementIsElementType()

                        .OfType<TextNoteType>()

                        .First();


                newTntLeader = tntByCopy.Duplicate(ltntName) as TextNoteType;

                // The stored size is 2.5 / 304.8 × 3.28084 ≈ 0.0269.
                newTntLeader.SetParameterValue(BuiltInParameter.TEXT_SIZE, 2.5 / 304.8 * 3.28084);

                // ahs must be an ElementType; any other object throws InvalidCastException here.
                newTntLeader.SetParameterValue(BuiltInParameter.LEADER_ARROWHEAD, ((ElementType)ahs).Id);

                newTntLeader.SetParameterValue(BuiltInParameter.TEXT_WIDTH_SCALE, 0.7);
            }
            return newTntLeader;
        }

        /// <summary>
        /// 根据坐标画出text对象
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="pickPoint2"></param>
        /// <param name="pickPoint3"></param>
        /// <param name="tas"></param>
        /// <param name="strText"></param>
        /// <param name="tnt"></param>
        /// <returns></returns>
        public static TextNote CreateTextNote(Document doc, XYZ pickPoint2, XYZ pickPoint3, TextAlignStyle tas, string strText, TextNoteType tnt, TextLocality txtLoc)
        {


            XYZ origin; TextAlignFlags textAlignFla;

            var curView = doc.ActiveView;

            // Origin and alignment come from the picked points as passed in.
            SetTxtAligFlasAndOrigin(curView, pickPoint2, pickPoint3, tas, txtLoc, out origin, out textAlignFla);


            DrawSymbolManagent.CalculateNewPoint(curView, pickPoint2, ref pickPoint3);

            TextNote newTextNote = TextNote.Create(doc, curView.Id, origin, ReplaceGJCharacter(strText), tnt.Id);

            // Only the RIGHT and TOP flags are tested, so every other flag combination ends up
            // Left and Middle.
            newTextNote.HorizontalAlignment = (textAlignFla & TextAlignFlags.TEF_ALIGN_RIGHT) == TextAlignFlags.TEF_ALIGN_RIGHT
                ? HorizontalTextAlignment.Right : HorizontalTextAlignment.Left;

            newTextNote.VerticalAlignment = (textAlignFla & TextAlignFlags.TEF_ALIGN_TOP) == TextAlignFlags.TEF_ALIGN_TOP
                ? VerticalTextAlignment.Top : VerticalTextAlignment.Middle;

            // isCenterAlign defaults to false here, so only text containing "/n" has its width
            // changed.
            SetTextNoteWidth(doc.ActiveView, newTextNote, ReplaceGJCharacter(strText));
            return newTextNote;
        }
        /// <summary>
        /// 设置文字均衡的位置和对齐方式
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="pickPoint2"></param>
        /// <param name="pickPoint3"></param>
        /// <param name="tas"></param>
        /// <param name="tnt"></param>
        /// <returns></returns>
        public static void SetTxtAligFlasAndOrigin(View view, XYZ pickPoint2, XYZ pickPoint3, TextAlignStyle tas, TextLocality txtLoc, out XYZ origin, out TextAlignFlags textAlignFla)
        {


            // These defaults are kept when tas matches no case.
            origin = new XYZ(pickPoint2.X, pickPoint2.Y, pickPoint2.Z);

            textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT | TextAlignFlags.TEF_ALIGN_MIDDLE;


            // The side and height of pickPoint3 relative to pickPoint2 are judged in the
            // view-turned frame. The offsets below, however, move along model Y and X.
            bool isRight = DrawSymbolManagent.IsOnRight(view, pickPoint3, pickPoint2);

            bool isTop = DrawSymbolManagent.IsOnTop(view, pickPoint3, pickPoint2);



            switch (tas)
            {
                // When pickPoint3 is above, Below gives Y − 1 and otherwise Y + 0.5. When
                // pickPoint3 is below, Below gives Y + 0 and otherwise Y + 1.5.
                case TextAlignStyle.VerticalAndLevel:
                    if (isRight && isTop)
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT | TextAlignFlags.TEF_ALIGN_MIDDLE;

                        if (txtLoc == TextLocality.Below)
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y - 1, pickPoint2.Z);
                        }
                        else
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y + 0.5, pickPoint2.Z);
                        }
                    }
                    else if (!isRight && isTop)
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT | TextAlignFlags.TEF_ALIGN_MIDDLE;
                        if (txtLoc == TextLocality.Below)
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y - 1, pickPoint2.Z);
                        }
                        else
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y + 0.5, pickPoint2.Z);
                        }
                    }
                    else if (isRight && !isTop)
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT | TextAlignFlags.TEF_ALIGN_MIDDLE;
                        if (txtLoc == TextLocality.Below)
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y, pickPoint2.Z);
                        }
                        else
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y + 1.5, pickPoint2.Z);
                        }
                    }
                    else if (!isRight && !isTop)
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT | TextAlignFlags.TEF_ALIGN_MIDDLE;
                        if (txtLoc == TextLocality.Below)
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y, pickPoint2.Z);
                        }
                        else
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y + 1.5, pickPoint2.Z);

                        }
                    }
                    break;
                // The text is always 0.5 below pickPoint2 and top-aligned. Only the horizontal
                // alignment follows the side, and txtLoc is ignored.
                case TextAlignStyle.OxbowType:
                    if (isRight)
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT | TextAlignFlags.TEF_ALIGN_TOP;

                        origin = new XYZ(pickPoint2.X, pickPoint2.Y - 0.5, pickPoint2.Z);

                    }
                    else
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT | TextAlignFlags.TEF_ALIGN_TOP;
                        origin = new XYZ(pickPoint2.X, pickPoint2.Y - 0.5, pickPoint2.Z);
                    }
                    break;
                case TextAlignStyle.LevelType:
                    // On the right side txtLoc is ignored and the text always sits 1.2 above.
                    if (isRight)
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT | TextAlignFlags.TEF_ALIGN_MIDDLE;
                        origin = new XYZ(pickPoint2.X, pickPoint2.Y + 1.2, pickPoint2.Z);
                    }
                    else
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT | TextAlignFlags.TEF_ALIGN_MIDDLE;
                        if (txtLoc == TextLocality.Below)
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y - 1.2, pickPoint2.Z);
                        }
                        else
                        {
                            origin = new XYZ(pickPoint2.X, pickPoint2.Y + 1.2, pickPoint2.Z);
                        }



                    }
                    break;
                // On the right the origin moves 1 to the left in model X; on the left it moves 1
                // to the right.
                case TextAlignStyle.VerticalType:
                    if (isRight)
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT | TextAlignFlags.TEF_ALIGN_MIDDLE;
                        origin = new XYZ(pickPoint2.X - 1, pickPoint2.Y, pickPoint2.Z);
                    }
                    else
                    {
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT | TextAlignFlags.TEF_ALIGN_MIDDLE;
                        origin = new XYZ(pickPoint2.X + 1, pickPoint2.Y, pickPoint2.Z);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 在通过两个点得到的亮线条上获取离第一个点距离为offset的新三维坐标点
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <param name="fixAngle"></param>
        /// <returns></returns>
        public static XYZ GetNewPointByFixedAngle(View view, XYZ point1, XYZ point2, double fixAngle)
        {


            double distance = point1.DistanceTo(point2);

            // fixAngle is in degrees. lengthAdded = 8·tan(fixAngle); for example 45° gives 8.
            double lengthAdded = 8 * Math.Tan(fixAngle / 180 * Math.PI);
            //在relativeView上的高度
            double heightOnRelaView = distance * lengthAdded;

            if (!(Enum.IsDefined(typeof(DirectionRelationToCenterLine), 1)))
            {
                Console.WriteLine("请选择一种特定的均衡标注方式");
            }
            //将实际点变成视图上的点

            XYZ changePoint1 = DrawSymbolManagent.TransformPoint(point1, view.CropBox.Transform);

            XYZ changePoint2 = DrawSymbolManagent.TransformPoint(point2, view.CropBox.Transform);




            // Sqrt of a negative lengthAdded is NaN, for example when fixAngle is 135°. At 45° the
            // X shift is √8 ≈ 2.83. Y starts from point1, and X and Z from point2.
            XYZ newPoint = new XYZ(changePoint2.X + Math.Sqrt(lengthAdded),

                changePoint1.Y + Math.Abs(heightOnRelaView), changePoint2.Z);


            //将新视图上的点变成绝对坐标的实际的点
            XYZ realPoint = DrawSymbolManagent.TransformPoint(newPoint, view.CropBox.Transform.Inverse);


            return realPoint;
        }

        /// <summary>
        /// 复制并创建一个text type
        /// </summary>
        /// <param name="tntList"></param>
        /// <param name="wordSize"></param>
        /// <param name="tntName"></param>
        /// <param name="leaderArrowId"></param>
        /// <returns></returns>
        public static TextNoteType CreateLZTextNoteType(List<TextNoteType> tntList, double wordSize, string tntName, ElementId leaderArrowId = null)
            {
            TextNoteType newTntLZ = null;



            // An existing type with this name is returned unchanged, and wordSize and
            // leaderArrowId are ignored.
            var tntLZ = tntList.Where(tnt => tnt.Name == tntName).FirstOrDefault();
            if (tntLZ != null)
            {
                return tntLZ;
            }
            else
            {
                // First() throws InvalidOperationException on an empty list. The new type copies
                // the list's first entry.
                var tntByCopy = tntList.First();


                newTntLZ = tntByCopy.Duplicate(tntName) as TextNoteType;

                newTntLZ.SetParameterValue(BuiltInParameter.TEXT_SIZE, wordSize);

                // With no leaderArrowId, the copied type keeps the source type's arrowhead.
                if (leaderArrowId != null)
                {
                    newTntLZ.SetParameterValue(BuiltInParameter.LEADER_ARROWHEAD, leaderArrowId);

                }
                newTntLZ.SetParameterValue(BuiltInParameter.TEXT_WIDTH_SCALE, 0.7);

                return newTntLZ;
            }
        }

        /// <summary>
        /// 替换文案中的特殊字
        /// </summary>
        /// <param name="inputText"></param>
        /// <returns></returns>
        public static string ReplaceGJCharacter(string inputText)
        {
            try
            {
                // Every ∅ in the text becomes Ø.
                return inputText.Replace("∅", "Ø");
            }
            catch (Exception ex)
            {
                // A null input throws inside Replace, and that is caught here, so null is
                // returned.
                return inputText;
            }
        }

        /// <summary>
        /// 设置文字的宽度
        /// </summary>
        /// <param name="newTextNote"></param>
        /// <param name="strText"></param>
        public static void SetTextNoteWidth(View view, TextNote newTextNote, string strText, bool isCenterAlign = false, bool isTuMingBiaoZHu = false)
        {
            try
            {
                // "/n" is the two literal characters, not a newline. The width becomes the prefix
                // length × current width + 0.02. For example, "AB/nCD" with width 0.01 gives 2 ×
                // 0.01 + 0.02 = 0.04.
                if (strText.Contains("/n"))
                {
                    newTextNote.Width = strText.Substring(0, strText.IndexOf("/n")).Length * newTextNote.Width+0.02;
                }
                else if (isCenterAlign)
                {
                    // The width is only widened when the current width exceeds 100 after ×304.8.
                    if (isTuMingBiaoZHu)
                    {
                        if (newTextNote.Width * 304.8 > 100)
                        {
                            newTextNote.Width = strText.Length * newTextNote.Width + 0.02;


                            XYZ transformedOrigin;

                            // The new width is applied first, then the note moves left by half of
                            // it in the crop-box frame and comes back through Inverse, so the text
                            // stays centred on its old coordinate.
                            transformedOrigin = view.CropBox.Transform.OfPoint(newTextNote.Coord);

                            transformedOrigin = new XYZ(transformedOrigin.X - newTextNote.Width / 2, transformedOrigin.Y, transformedOrigin.Z);


                            XYZ originWhileTextLong;

                            originWhileTextLong = view.CropBox.Transform.Inverse.OfPoint(transformedOrigin);

                            newTextNote.Coord = originWhileTextLong;
                        }
                    }
                    else
                    {
                        newTextNote.Width = strText.Length * newTextNote.Width + 0.02;



                        XYZ transformedOrigin;

                        transformedOrigin = view.CropBox.Transform.OfPoint(newTextNote.Coord);

                        transformedOrigin = new XYZ(transformedOrigin.X - newTextNote.Width / 2, transformedOrigin.Y, transformedOrigin.Z);


                        XYZ originWhileTextLong;

                        originWhileTextLong = view.CropBox.Transform.Inverse.OfPoint(transformedOrigin);

                        newTextNote.Coord = originWhileTextLong;
                    }

                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
