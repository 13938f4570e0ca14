/*
 * Static helpers for placing annotation text relative to the active view. They turn picked points
 * into view-relative coordinates, nudge points along the view's right or up direction, fill combo
 * boxes with sorted type names, and create text notes with or without a leader. CreateTextNote
 * calls SetTxtAligFlasAndOrigin, which picks the insertion point through GetNewPointByUpDireOffset
 * or GetNewPointByRightDireOffset. Those convert between world space and the crop box's local
 * space with TransformPoint. No state is kept between calls. Each method works only on its
 * arguments and on the view's CropBox transform and direction vectors.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox.DrawSysmbol
{
    public static partial class DrawSymbolManagent
    {
        /// <summary>
        /// 计算画线时三个点在屏幕上的坐标
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static double GetXValueofPointInCurView(View view, XYZ point)
        {
            // The horizontal coordinate is the difference of two Distance readings taken along
            // view.RightDirection, one for the view origin and one for the point. For example,
            // readings of 2.0 for the origin and 5.5 for the point give 3.5.
            IntersectionResult ir = GetIntersectionWithPlane(
                view.CropBox, view.RightDirection, view.Origin);
            double dist = ir.Distance;
            ir = GetIntersectionWithPlane(view.CropBox, view.RightDirection, point);
            double pointDist = ir.Distance;
            return pointDist - dist;
        }
        /// <summary>
        /// Same scheme as GetXValueofPointInCurView, measured along view.UpDirection, so the result
        /// is the point's vertical position relative to the view origin.
        /// </summary>
        public static double GetYValueofPointInCurView(View view, XYZ point)
        {
            IntersectionResult ir = GetIntersectionWithPlane(view.CropBox,
                view.UpDirection, view.Origin);
            double dist = ir.Distance;
            ir = GetIntersectionWithPlane(view.CropBox, view.UpDirection, point);
            double pointDist = ir.Distance;
            return pointDist - dist;
        }
        /// <summary>
        /// 判断两个点是否在On垂直方向上或者右边,依据point坐标系
        /// </summary>
        /// <param name="view"></param>
        ///  <param name="point"></param>
        /// <returns></returns>
        public static bool IsOnTop(View view, XYZ point, XYZ source)
        {
            // Equal heights count as "on top" because the test is >= 0.
            double curYVlaue = GetYValueofPointInCurView(view, point);
            double sourceYValue = GetYValueofPointInCurView(view, source);
            if (curYVlaue - sourceYValue >= 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Equal horizontal positions count as "on right", since the difference is compared with
        /// &gt;= 0.
        /// </summary>
        public static bool IsOnRight(View view, XYZ point, XYZ source)
        {
            double curXValue = GetXValueofPointInCurView(view, point);
            double sourceXValue = GetXValueofPointInCurView(view, source);
            if (curXValue - sourceXValue >= 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 假期间3点为直角三角形，求第三点坐标
        /// </summary>
        public static void CalculateNewPoint(View view, XYZ point2,
            ref XYZ point3)
        {
            // Whatever IsOnTop returns, point3 ends up shifted 0.001 along the view's right
            // direction.
            if (IsOnTop(view, point3, point2))
            {
                point3 = GetNewPointByRightDireOffset(point3, view, 0.001);
            }
            else
            {
                point3 = GetNewPointByRightDireOffset(point3, view, 0.001);
            }
        }

        /// <summary>
        /// 用变换矩阵变换点
        /// </summary>
        /// <param name="point"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        public static XYZ TransformPoint(XYZ point, Transform transform)
        {
            // Full affine mapping: each basis vector is scaled by the matching coordinate and the
            // origin is added. For example, an identity basis with origin (1,2,3) maps (0,0,0) to
            // (1,2,3).
            double x = transform.BasisX.X * point.X + transform.BasisY.X * point.Y +
                       transform.BasisZ.X * point.Z + transform.Origin.X;
            double y = transform.BasisX.Y * point.X + transform.BasisY.Y * point.Y +
                      transform.BasisZ.Y * point.Z + transform.Origin.Y;
            double z = transform.BasisX.Z * point.X + transform.BasisY.Z * point.Y +
                        transform.BasisZ.Z * point.Z + transform.Origin.Z;
            return new XYZ(x, y, z);
        }

        /// <summary>
        /// Moves a point by offset along the view's right direction, working in the crop box's
        /// local frame. The offset is in the document's internal length units.
        /// </summary>
        public static XYZ GetNewPointByRightDireOffset(XYZ point,
           View view, double offset)
        {
            Transform transform = view.CropBox.Transform;
            XYZ viewRightDirection = view.RightDirection;
            // OfVector on the inverse applies rotation only, with no translation. So offsetVector
            // is the right-direction step expressed in box axes, with length equal to offset.
            XYZ offsetVector = transform.Inverse.OfVector(viewRightDirection.Normalize() * offset);
            // The point itself needs the full inverse mapping, including the origin, to land in
            // box coordinates before the step is added.
            XYZ pointTransformWithBox = TransformPoint(point, transform.Inverse);
            // Only the X and Y parts of the box-space right vector are added in box space. The
            // local Z is kept, so the point never leaves the crop box's depth plane.
            double x = pointTransformWithBox.X + offsetVector.X;
            double y = pointTransformWithBox.Y + offsetVector.Y;
            XYZ pointOut = new XYZ(x, y, pointTransformWithBox.Z);
            // Mapping back with the forward transform returns a world-space point. For example,
            // with box axes aligned to the view and offset 0.001, only the box X grows by 0.001.
            var tmp = TransformPoint(pointOut, transform);
            return tmp;
        }

        /// <summary>
        /// Mirror of GetNewPointByRightDireOffset. The vector named viewRightDirection here holds
        /// view.UpDirection, so the step is vertical in the view. As there, the box-local Z is
        /// kept.
        /// </summary>
        public static XYZ GetNewPointByUpDireOffset(XYZ point,
          View view, double offset)
        {
            Transform transform = view.CropBox.Transform;
            XYZ viewRightDirection = view.UpDirection;
            XYZ offsetVector = transform.Inverse.OfVector(viewRightDirection.Normalize() * offset);
            XYZ pointTransformWithBox = TransformPoint(point, transform.Inverse);
            double x = pointTransformWithBox.X + offsetVector.X;
            double y = pointTransformWithBox.Y + offsetVector.Y;
            XYZ pointOut = new XYZ(x, y, pointTransformWithBox.Z);
            return TransformPoint(pointOut, transform);
        }

        /// <summary>
        /// 初始化箭头样式
        /// </summary>
        public static void IntialArrowheadStyle(List<ElementType> ahsl,
            AutoSizeComboBox cmb)
        {
            // Sorts the caller's list in place by Name, so the caller sees the new order
            // afterwards.
            ahsl.Sort((ahs1, ahs2) =>
            {
                return ahs1.Name.CompareTo(ahs2.Name);
            });
            // The combo box is cleared first, so repeated calls replace the items rather than
            // append to them.
            cmb.Items.Clear();
            foreach (ElementType eleType in ahsl)
            {
                cmb.Items.Add(eleType.Name);
            }
            // The list must not be empty: setting SelectedIndex to 0 on an empty ComboBox throws
            // ArgumentOutOfRangeException.
            cmb.SelectedIndex = 0;
        }

        /// <summary>
        /// 初始化文字类型
        /// </summary>
        /// <param name="tntl"></param>
        /// <param name="cmb"></param>
        public static void IntialTextNoteType(List<TextNoteType> tntl,
            AutoSizeComboBox cmb)
        {
            // Sorts in place by Name like IntialArrowheadStyle. This method does not clear the
            // combo box, so callers that reload it must clear it first.
            tntl.Sort((tnt1, tnt2) =>
            {
                return tnt1.Name.CompareTo(tnt2.Name);
            });
            foreach (TextNoteType eleType in tntl)
            {
                cmb.Items.Add(eleType.Name);
            }
            // Needs at least one type in tntl for the same reason as in IntialArrowheadStyle.
            cmb.SelectedIndex = 0;
        }

        public static TextNote CreateTextNoteWithLeader(Document doc,
            string tntName, object ahs, XYZ leaderEndPoint,
            XYZ leaderElbowPoint, XYZ originPoint)
        {

            // A null ahs creates nothing and returns null. Callers must handle a null TextNote.
            if (ahs != null)
            {
                TextNoteType ltnt = null;
                // tntName does two jobs: it is the substring used to find a text note type, and
                // below it is also the note's displayed text.
                ltnt = CreateLeaderTxtNotType(ahs, doc, tntName);

                // The note is always placed in the document's active view, at originPoint.
                TextNote tntNew = TextNote.Create(doc, doc.ActiveView.Id,
                    originPoint, tntName, ltnt.Id);
                // A straight L-shaped leader is added, and its elbow and end are set to the two
                // picked points.
                Leader leader1Temp1 = tntNew.AddLeader(TextNoteLeaderTypes.TNLT_STRAIGHT_L);
                leader1Temp1.Elbow = leaderElbowPoint;
                leader1Temp1.End = leaderEndPoint;
                return tntNew;
            }
            else
            {
                return null;
            }
        }


        public static TextNoteType CreateLeaderTxtNotType(object ahs,
            Document doc, string ltntName)
        {
            // The fallback type is the type of the element passed as ahs. If ahs is not an
            // Element, ltntC is null and GetTypeId throws.
            var ltntC = ahs as Element;
            var defaultFamTypId = ltntC.GetTypeId();

            ElementId id1;
            Autodesk.Revit.DB.FilteredElementCollector collector = new FilteredElementCollector(doc)
                .OfClass(typeof(TextNoteType));
            // Matching is a case-sensitive substring test on Name. If several types match, the
            // first one in collector order wins.
            var ltnts = from c in collector where c.Name.Contains(ltntName) select c;
            if (ltnts.Count() == 0)
            {
                id1 = defaultFamTypId;
            }
            else
            {
                id1 = ltnts.FirstOrDefault().Id;
            }

            // When the id comes from the fallback path and that element is not a TextNoteType, the
            // as-cast yields null.
            return doc.GetElement(id1) as TextNoteType;
        }
        /// <summary>
        ///创建文字对象
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="pickPoint2">文字插入点</param>
        /// <param name="pickPoint3">文字指向点</param>
        /// <param name="tas">文字方向</param>
        /// <param name="strText">文字信息</param>
        /// <param name="tnt">文字类型</param>
        /// <returns></returns>
        public static TextNote CreateTextNote(Document doc, XYZ pickPoint2,
            XYZ pickPoint3, TextAlignStyle tas, string strText, TextNoteType tnt,
            TextLocality txtLoc)
        {
            // Both variables are overwritten by the out parameters of the next call. The initial
            // values only satisfy definite assignment.
            XYZ origin = XYZ.Zero; TextAlignFlags taf = new TextAlignFlags();
            SetTxtAligFlasAndOrigin(doc.ActiveView, pickPoint2, pickPoint3, tas,
                txtLoc, out origin, out taf);
            TextNote tnNew = TextNote.Create(doc, doc.ActiveView.Id, origin,
                 strText, tnt.Id);
            // The note is rotated a quarter turn about an axis through its own Coord along the
            // view direction, so it turns within the view plane.
            tnNew.Location.Rotate(Line.CreateBound(tnNew.Coord,
                tnNew.Coord + doc.ActiveView.ViewDirection), Math.PI / 2);
            // Only the two lower styles may get an extra half turn, making three quarter turns in
            // total.
            if ((tas == TextAlignStyle.LeftLower || tas == TextAlignStyle.RightLower))
            {
                // The extra turn is skipped when ViewDirection.X or ViewDirection.Y is within
                // 0.0001 of 1. For example, a plan view (0,0,1) gets it, while a view looking
                // along (1,0,0) does not.
                if (Math.Abs(doc.ActiveView.ViewDirection.Y - 1) > 0.0001
                    && Math.Abs(doc.ActiveView.ViewDirection.X - 1) > 0.0001)
                {
                    tnNew.Location.Rotate(Line.CreateBound(tnNew.Coord,
                      tnNew.Coord + doc.ActiveView.ViewDirection), Math.PI);
                }
            }
            return tnNew;
        }

        /// <summary>
        /// 设置文字方向和插入点
        /// </summary>
        /// <param name="view"></param>
        /// <param name="pickPoint2"></param>
        /// <param name="pickPoint3"></param>
        /// <param name="tas"></param>
        /// <param name="txtLoc"></param>
        /// <param name="origin"></param>
        /// <param name="textAlignFla"></param>
        public static void SetTxtAligFlasAndOrigin(View view, XYZ pickPoint2,
            XYZ pickPoint3, TextAlignStyle tas, TextLocality txtLoc,
            out XYZ origin, out TextAlignFlags textAlignFla)
        {
            // offSet flips the sign of left and right moves. It is 1 when the view direction is
            // exactly ±X or ±Y, and -1 otherwise. For example, a top view (0,0,1) gets -1, so LEFT
            // moves +0.001 along the right direction.
            int offSet = (view.ViewDirection.X == 1 || view.ViewDirection.X == -1
                || view.ViewDirection.Y == 1 || view.ViewDirection.Y == -1) ? 1 : -1;
            // origin stays XYZ.Zero in the final else branch, and whenever txtLoc matches none of
            // the four cases.
            origin = XYZ.Zero;
            //当在top
            if (view.ViewDirection.Z == 1)
            {
                // In every branch the left-side styles map to right alignment and the right-side
                // styles to left alignment. Any other style gets left alignment.
                switch (tas)
                {
                    case TextAlignStyle.LeftUpper:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT;
                        break;
                    case TextAlignStyle.LeftLower:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT;
                        break;
                    case TextAlignStyle.RightUpper:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                    case TextAlignStyle.RightLower:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                    default:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                }
                // Every move is 0.001 units from pickPoint2. UP and DOWN use the up direction, and
                // LEFT and RIGHT use the right direction scaled by offSet.
                switch (txtLoc)
                {
                    case TextLocality.UP:
                        origin = GetNewPointByUpDireOffset(pickPoint2, view, 0.001);
                        break;
                    case TextLocality.DOWN:
                        origin = GetNewPointByUpDireOffset(pickPoint2, view, -0.001);
                        break;
                    case TextLocality.LEFT:
                        origin = GetNewPointByRightDireOffset(pickPoint2,
                            view, -0.001 * offSet);
                        break;
                    case TextLocality.RIGHT:
                        origin = GetNewPointByRightDireOffset(pickPoint2,
                             view, 0.001 * offSet);
                        break;
                }
            }
            else if (view.ViewDirection.Z == -1)//当在Bottom
            {
                switch (tas)
                {
                    case TextAlignStyle.LeftUpper:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT;
                        break;
                    case TextAlignStyle.LeftLower:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT;
                        break;
                    case TextAlignStyle.RightUpper:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                    case TextAlignStyle.RightLower:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                    default:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                }
                switch (txtLoc)
                {
                    case TextLocality.UP:
                        origin = GetNewPointByUpDireOffset(pickPoint2, view, 0.001);
                        break;
                    case TextLocality.DOWN:
                        origin = GetNewPointByUpDireOffset(pickPoint2, view, -0.001);
                        break;
                    case TextLocality.LEFT:
                        origin = GetNewPointByRightDireOffset(pickPoint2,
                              view, -0.001 * offSet);
                        break;
                    case TextLocality.RIGHT:
                        origin = GetNewPointByRightDireOffset(pickPoint2,
                             view, 0.001 * offSet);
                        break;
                }
            }
            else if (view.ViewDirection.X == 1 || view.ViewDirection.X == -1)
            {
                switch (tas)
                {
                    case TextAlignStyle.LeftUpper:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT;
                        break;
                    case TextAlignStyle.LeftLower:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT;
                        break;
                    case TextAlignStyle.RightUpper:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                    case TextAlignStyle.RightLower:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                    default:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                }
                switch (txtLoc)
                {
                    case TextLocality.UP:
                        origin = GetNewPointByUpDireOffset(pickPoint2, view, 0.001);
                        break;
                    case TextLocality.DOWN:
                        origin = GetNewPointByUpDireOffset(pickPoint2, view, -0.001);
                        break;
                    case TextLocality.LEFT:
                        origin = GetNewPointByRightDireOffset(pickPoint2,
                            view, -0.001 * offSet);
                        break;
                    case TextLocality.RIGHT:
                        origin = GetNewPointByRightDireOffset(pickPoint2,
                             view, 0.001 * offSet);
                        break;
                }

            }
            else if (view.ViewDirection.Y == 1 || view.ViewDirection.Y == -1)
            {
                switch (tas)
                {
                    case TextAlignStyle.LeftUpper:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT;
                        break;
                    case TextAlignStyle.LeftLower:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_RIGHT;
                        break;
                    case TextAlignStyle.RightUpper:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                    case TextAlignStyle.RightLower:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                    default:
                        textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
                        break;
                }
                switch (txtLoc)
                {
                    case TextLocality.UP:
                        origin = GetNewPointByUpDireOffset(pickPoint2, view, 0.001);
                        break;
                    case TextLocality.DOWN:
                        origin = GetNewPointByUpDireOffset(pickPoint2, view, -0.001);
                        break;
                    case TextLocality.LEFT:
                        origin = GetNewPointByRightDireOffset(pickPoint2,
                            view, -0.001 * offSet);
                        break;
                    case TextLocality.RIGHT:
                        origin = GetNewPointByRightDireOffset(pickPoint2,
                             view, 0.001 * offSet);
                        break;
                }
            }
            else
            {
                // Views whose direction matches none of the tested axes get left alignment and the
                // zero origin.
                textAlignFla = TextAlignFlags.TEF_ALIGN_LEFT;
            }
        }


        /// <summary>
        /// 根据角度创建新点
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <param name="fixAngle"></param>
        /// <returns></returns>
        public static XYZ GetNewPointByFixedAngle(View view, XYZ point1,
          XYZ point2, double fixAngle)
        {
            // Angles of 0 and 90 are matched within 0.001. The new point steps 0.001 up when
            // point1 is level with or above point2, and 0.001 down otherwise.
            if (Math.Abs(fixAngle - 90) < 0.001 || Math.Abs(fixAngle - 0) < 0.001)
            {
                if (IsOnTop(view, point1, point2))
                {
                    return GetNewPointByUpDireOffset(point1, view, 0.001);
                }
                else
                {
                    return GetNewPointByUpDireOffset(point1, view, -0.001);
                }
            }
            else if (fixAngle == 45)
            {
                if (IsOnTop(view, point1, point2))
                {
                    return GetNewPointByUpDireOffset(point1, view, 0.001);
                }
                else
                {
                    return GetNewPointByRightDireOffset(point1, view, 0.001);
                }
            }
            // Any other angle returns new XYZ(), whose coordinates are all zero.
            return new XYZ();
        }
    }
}
