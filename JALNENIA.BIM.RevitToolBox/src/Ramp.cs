/*
 * Builds a ramp model from a list of centreline curves. Each curve gets a Segment, chained through
 * next and previous and closed into a ring, and each is linked through a SegmentLink to a partner
 * built on the reversed curve; total length and key points are recorded on the way. From the
 * chains headed by top and bottom it then creates two floors or one floor from the segments'
 * SSCurves and tags them. AdjustFloor sets crease heights, binds the creases to each floor's slab
 * shape editor and leaves a CreaseAdjuster on the RampForm. The expected order is constructor,
 * floor creation, then AdjustFloor with those floors; SetBottomAndTop, Reset and Reverse change
 * offsets, crease heights and direction afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Security.AccessControl;

namespace JALNENIA.BIM.RevitToolBox
{
    public partial class Ramp
    {
        /// <summary>
        /// 标识字段
        /// </summary>
        public static Guid RampFileldGuid = new Guid("c66f9693-2283-4bbc-9845-552919c1cfbc"), NewRampFileldGuid = new Guid("EE0CBB17-585C-BAFD-28B0-4A863E7C7181"), SingleRampFileldGuid = new Guid("345271A2-6204-158E-BED6-835C936C8FF4");

        /// <summary>
        /// Set by Reverse; it is separate from the IsReverse property, which Reverse does not
        /// touch.
        /// </summary>
        bool isReverse = false;
        double leftWidth, rightWidth;
        Curve primaryCurve;
        Document doc;
        List<Curve> curves;
        List<XYZ> points;
        Level level;
        /// <summary>
        /// Heads of the two segment chains walked by IterateSegment; CreateSegment and
        /// CreateNextSegment set them during construction, and UpDateCurrentSeg may reassign them.
        /// </summary>
        Segment top;
        Segment bottom;
        /// <summary>
        /// The indexer walks creases starting from topest through Next.
        /// </summary>
        Crease topest;
        Crease bottomest;
        double totalLength;
        double offsetTop;
        double offsetBottom;
        /// <summary>
        /// 顶层segment
        /// </summary>
        public Segment TopSegment
        {
            // TopSegment and BottomSegment are separate from the top and bottom fields; Reverse
            // swaps these properties and leaves the fields as they are.
            private set;
            get;
        }

        /// <summary>
        /// 底层segment
        /// </summary>
        public Segment BottomSegment
        {
            private set;
            get;
        }

        /// <summary>
        /// 本坡道的人物方向是否反转，当反转后上下segment将会重新调换到合理的位置
        /// </summary>
        public bool IsReverse
        {
            set;
            get;
        }

        /// <summary>
        /// 拥有当前坡道的文档
        /// </summary>
        public Document Doc
        {
            get
            {
                return doc;
            }
        }

        /// <summary>
        /// 顶点折线
        /// </summary>
        public Crease TopCrease
        {
            private set;
            get;
        }

        /// <summary>
        /// 底线
        /// </summary>
        public Crease BottomCrease
        {
            private set;
            get;
        }

        /// <summary>
        /// 有构造函数传参，上下板的标高偏移，先计算出来
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public double TopOffset
        {
            set
            {
                offsetTop = value;
            }
            get
            {
                return offsetTop;
            }
        }

        /// <summary>
        /// 下侧板的标高偏移量
        /// </summary>
        public double BottomOffset
        {
            get
            {
                return offsetBottom;
            }
            set
            {
                offsetBottom = value;
            }
        }

        /// <summary>
        /// 左侧宽度
        /// </summary>
        public double LeftWidth
        {
            get
            {
                return leftWidth;
            }
            set
            {
                leftWidth = value;
            }
        }

        /// <summary>
        /// 右侧宽度
        /// </summary>
        public double RightWidth
        {
            get
            {
                return rightWidth;
            }
            set
            {
                rightWidth = value;
            }
        }

        /// <summary>
        /// 坡道长度
        /// </summary>
        public double TotalLength
        {
            get
            {
                return totalLength;
            }
        }

        /// <summary>
        /// 折点
        /// </summary>
        public Crease this[int index]
        {
            get
            {
                // Accepted indexes run from 0 to points.Count inclusive; each step follows Next,
                // so stepping through a null crease throws NullReferenceException.
                if (index < 0 || index > points.Count)
                {
                    throw new Exception("error");
                }
                Crease temp = topest;
                for (int i = 0; i < index; i++)
                {
                    temp = temp.Next;
                }
                return temp;
            }
        }

        /// <summary>
        /// Ramp构造类
        /// </summary>
        /// <param name="curves">中线,不含有左右宽度偏移的中线</param>
        /// <param name="leftWidth">左侧宽度</param>
        /// <param name="rightWidth">右侧宽度</param>
        /// <param name="level">被放置的标高</param>
        /// <param name="doc">项目文档</param>
        public Ramp(IList<Autodesk.Revit.DB.Curve> curves, double leftWidth, double rightWidth, Level level, Document doc)
        {
            // curves must hold at least one curve because curves[0] becomes primaryCurve; the list
            // is copied, so later changes to the caller's list do not reach this ramp.
            points = new List<XYZ>();
            this.curves = new List<Curve>(curves);
            this.doc = doc;
            this.level = level;
            primaryCurve = curves[0];
            this.leftWidth = leftWidth;
            this.rightWidth = rightWidth;
            double tempLength = 0;
            // Each curve adds its start, an arc that is not last also adds its midpoint, and the
            // last curve adds its end. Example: line, arc, line gives five points: line start, arc
            // start, arc midpoint, last line start, last line end.
            for (int i = 0; i < curves.Count; i++)
            {
                Curve curve = curves[i];

                // Curve.Length is the full curve length including any rise, so TotalLength is a
                // sum of 3D lengths.
                tempLength += curve.Length;

                if (curve is Arc)
                {
                    Arc arc = (Arc)curve;
                    points.Add(arc.GetEndPoint(0));
                    if (i == (curves.Count - 1))
                    {
                        points.Add(arc.GetEndPoint(1));
                        break;
                    }
                    points.Add(arc.Evaluate(0.5, true));
                    continue;
                }
                else
                {
                    Line line = (Line)curve;
                    points.Add(line.GetEndPoint(0));
                    if (i == (curves.Count - 1))
                    {
                        points.Add(line.GetEndPoint(1));
                    }
                    continue;
                }
            }

            totalLength = tempLength;

            Curve[] first = null;
            Curve[] last = null;
            Curve[] curvesArr = new Curve[curves.Count];
            curves.CopyTo(curvesArr, 0);
            Segment tempSeg = null;
            Segment seg = null;
            // The first curve's segment starts the chain and its DoubleSSCurves are kept as first;
            // each later segment is linked both ways to the one before it, and CreateSegment also
            // builds its reversed partner.
            for (int i = 0; i < curves.Count; i++)
            {
                if (i == 0)
                {
                    tempSeg = CreateSegment(curvesArr[i]);
                    first = tempSeg.DoubleSSCurves;
                }
                else
                {
                    seg = CreateSegment(curvesArr[i]);
                    tempSeg.next = seg;
                    seg.previous = tempSeg;
                    tempSeg = seg;
                }
            }

            // The closing curves are taken from the last segment.
            last = tempSeg.CreateFinalCurve();

            // Closing the ring makes the first segment, still top at this point, follow the last
            // one; this must happen before UpDateAllSegment, which may move top and bottom.
            tempSeg.next = top;
            top.previous = tempSeg;
            UpDateAllSegment();

            // The closing curves are offset by half of each side width, the left with a negative
            // sign and the right with a positive one; a left width of 2 passes −1.
            last[0] = GeometryHelper.GetCurveWithWidth(last[0], -(tempSeg.LeftWidth / 2));
            last[1] = GeometryHelper.GetCurveWithWidth(last[1], tempSeg.RightWidth / 2);

            // Each head's start outline pairs a closing curve with the first segment's curve at
            // the same index: top gets the index 0 curves and bottom the index 1 curves, on
            // whichever segments UpDateAllSegment left as heads.
            top.startSSCurves = new Curve[2] { last[0], first[0] };
            bottom.startSSCurves = new Curve[2] { last[1], first[1] };

        }

        #region FloorBuilder
        /// <summary>
        /// 使用平层构造成的坡道
        /// </summary>
        /// <param name="floorType">用于构造的平层类型，即坡道的厚度</param>
        /// <param name="crossDegree">斜度设置：用于构造坡道的斜度</param>
        /// <param name="crossDegreeDirection">斜度设置：用于评论坡道的上下</param>
        /// <returns></returns>
        public Floor[] CreateFlatPairFloor(FloorType floorType, double crossDegree, string crossDegreeDirection)
        {
            Autodesk.Revit.Creation.Application create = doc.Application.Create;
            CurveArray arrTop = new CurveArray();
            CurveArray arrBottom = new CurveArray();
            // Each floor's boundary is every SSCurve of the segments iterated from its head, in
            // iteration order, so each array must form a closed loop for NewFloor to succeed.
            foreach (Segment seg in GeometryHelper.IterateSegment(top))
            {
                foreach (Curve c in seg.SSCurves)
                {
                    arrTop.Append(c);
                }
            }

            foreach (Segment seg in GeometryHelper.IterateSegment(bottom))
            {
                foreach (Curve c in seg.SSCurves)
                {
                    arrBottom.Append(c);
                }
            }

            Floor lefts = doc.Create.NewFloor(arrTop, floorType, level, false);
            Floor rights = doc.Create.NewFloor(arrBottom, floorType, level, false);

            // Each floor is tagged with a text record under a GUID chosen by its side; the pair is
            // returned top first, the order AdjustFloor reads it in.
            EstoreFloor(lefts, leftWidth, "Top", crossDegree, crossDegreeDirection);
            EstoreFloor(rights, rightWidth, "Bottom", crossDegree, crossDegreeDirection);

            // LookupParameter returns null when no parameter has that name, which makes the Set
            // call throw.
            lefts.LookupParameter("标记").Set("URampTopFloor");
            rights.LookupParameter("标记").Set("URampBottomFloor");

            return new Floor[] { lefts, rights };
        }

        /// <summary>
        /// 生成单侧板的坡道
        /// </summary>
        /// <param name="floorType">平面类型（构造坡道的厚度）</param>
        /// <param name="crossDegree">斜度设置：用于构造坡道的斜度</param>
        /// <param name="crossDegreeDirection">斜度设置：用于评论坡道的上下</param>
        /// <returns></returns>
        public Floor CreateFlatAloneFloor(FloorType floorType, double crossDegree, string crossDegreeDirection)
        {
            Autodesk.Revit.Creation.Application create = doc.Application.Create;
            CurveArray arr = new CurveArray();

            // Curves from both chains go into one boundary, so the single floor spans both sides
            // and is tagged with the summed width.
            foreach (Segment seg in GeometryHelper.IterateSegment(top))
            {
                foreach (Curve c in seg.SSCurves)
                {
                    arr.Append(c);
                }
            }

            foreach (Segment seg in GeometryHelper.IterateSegment(bottom))
            {
                foreach (Curve c in seg.SSCurves)
                {
                    arr.Append(c);
                }
            }

            Floor aloneFloorRamp = doc.Create.NewFloor(arr, floorType, level, false);

            EstoreAloneFloor(aloneFloorRamp, (leftWidth + rightWidth), crossDegree, crossDegreeDirection);
            aloneFloorRamp.LookupParameter("标记").Set("URampSingleFloor");
            return aloneFloorRamp;
        }

        /// <summary>
        /// 与EstoreFloor的区别是一个处理有两块坡道板的组合，一个处理单坡道板
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="width"></param>
        public void EstoreAloneFloor(Element ele, double width, double crossDegree, string crossDegreeDirection)
        {
            // Only crossDegree and a fixed suffix are recorded, so 0.5 gives "0.5,Single"; width
            // and crossDegreeDirection are not part of the text.
            ele.GetID(Ramp.SingleRampFileldGuid, crossDegree.ToString() + ",Single", -1);
        }

        private void EstoreFloor(Element ele, double width, string dir, double crossDegree, string crossDegreeDirection)
        {
            Guid guid;
            // "Top" maps to RampFileldGuid; any other dir, including "Bottom", maps to
            // NewRampFileldGuid.
            if (dir == "Top")
            {
                guid = Ramp.RampFileldGuid;
            }
            else
            {
                guid = Ramp.NewRampFileldGuid;
            }
            // The record has twelve comma-separated fields: top's start X, Y and Z, the curve
            // count, top's end X, Y and Z, the count again, width, dir, crossDegree and
            // crossDegreeDirection. Both floors record top's start and end, not their own.
            ele.GetID(guid, top.Start.X.ToString() + ","
                + top.Start.Y.ToString() + ","
                + top.Start.Z.ToString() + ","
                + curves.Count.ToString() + ","
                + top.End.X.ToString() + ","
                + top.End.Y.ToString() + ","
                + top.End.Z.ToString() + ","
                + curves.Count.ToString() + ","
                + width.ToString() + "," + dir + "," +
                crossDegree + "," + crossDegreeDirection
                , -1);
        }

        /// <summary>
        /// 根据一条曲线来创建segment
        /// </summary>
        /// <param name="curve">平面坡道中线</param>
        /// <returns></returns>
        private Segment CreateSegment(Curve curve)
        {
            Segment segme1 = new Segment(this, curve, leftWidth, rightWidth);
            // Only the first call, while top is still null, makes this segment the top head.
            if (top == null || bottom == null)
            {
                top = segme1;
                // This bottom is replaced straight away by the partner made in CreateNextSegment.
                bottom = new Segment(this, curve, leftWidth, rightWidth);
            }

            CreateNextSegment(segme1, 1);
            return segme1;
        }

        /// <summary>
        /// 持久化下一个段落
        /// </summary>
        /// <param name="currentSegment">当前段落</param>
        /// <param name="startOrEnd">表示段落连接，1->连接的是Next，0->连接的是Preview</param>
        private void CreateNextSegment(Segment currentSegment, int startOrEnd)
        {
            // The partner runs along the reversed curve with the widths swapped, so its left width
            // is the original's right width.
            Segment next = new Segment(this, currentSegment.BasicCurve.ReverseCurve(doc), rightWidth, leftWidth);
            SegmentLink segmentLink = new SegmentLink(currentSegment, next);
            // The link goes into slot startOrEnd of the current segment and the other slot of the
            // partner; with startOrEnd 1 these are slot 1 and slot 0.
            currentSegment.LinkSegment[startOrEnd] = segmentLink;

            next.LinkSegment[Change(startOrEnd)] = segmentLink;
            // With startOrEnd 1, as used in CreateSegment, the partner becomes the bottom segment, so
            // after the last curve bottom starts the reversed side at the ramp's end.
            bottom = startOrEnd == 0 ? null : next;

            /// Seg2->上(BasicCurve) | Seg1->下(BasicCurve)   Seg2->下 | Seg1->上
            /// -----------------S1--------------------     ----------------S1--------------
            /// |        Up(down)                Up(top)|     |      Down(up)                |
            /// |                                       |     |                              |
            /// |                                       |     |                              |
            /// |Left                             Right |     |Right                     Left|
            /// ------Seg2-------------------------------     -----------Seg2----------------
            /// |       Down(Down)              Down(UP)|     |       Up(Up)                 |                   
            /// |                                       |     |                              |
            /// | S1, Left--->S2, Left                  |     |  S1, Left--->S2, Right       |
            /// |        Up--->Down                     |     |               Down--->Up     |
            /// |                                       |     |                              |
            /// Right                               Left|     |Left                     Right|
            /// -----------------S1--------------------     ----------------S1--------------
            ///        +--------SL-------+                         +---------SL--------+
        }

        /// <summary>
        /// 获得拥有动态ModelineLineCurve和SSCurve的Floor对象列表
        /// </summary>
        /// <param name="flatPairFloor"></param>
        /// <param name="rampForm"></param>
        /// <returns></returns>
        public Floor[] AdjustFloor(Floor[] flatPairFloor, RampForm rampForm)
        {
            Floor floorTop = flatPairFloor[0];
            Floor floorBottom = flatPairFloor[1];

            SlabShapeEditor eleTopSSEditor = floorTop.GetSlabShapeEditor();
            SlabShapeEditor eleBottomSSEditor = floorBottom.GetSlabShapeEditor();

            // Crease heights come from top's CreasePara and the two offsets: a is the height above
            // the offset and d is the offset itself. Example: AllparTopHeight 3 with TopOffset 1
            // gives aOfTop 2 and dOfTop 1.
            double aOfTop = top.CreasePara.AllparTopHeight - TopOffset;
            double aOfBottom = top.CreasePara.AllparBottomHeight - BottomOffset;

            double dOfTop = TopOffset;
            double dOfBottom = BottomOffset;

            double dOfLastSegTop = top.CreasePara.SurfaceElevation - TopOffset;
            double dOfLastSegBottom = top.CreasePara.SurfaceElevation - BottomOffset;

            double aOfLastSegTop = top.CreasePara.AllparTopHeight - top.CreasePara.SurfaceElevation;
            double aOfLastSegBottom = top.CreasePara.AllparBottomHeight - top.CreasePara.SurfaceElevation;

            int i = 0;

            Segment currentSeg, perSeg;
            currentSeg = top;

            foreach (Curve curve in curves)
            {
                // For three curves, pass 0 sets only the next crease, pass 1 sets both, and pass 2
                // sets only the previous one. The previous crease receives the (d, a) pairs
                // swapped relative to the next crease, and only next creases are bound to the
                // editors.
                if (i < (curves.Count - 1))
                {
                    currentSeg.nextCrease.SetHeight(aOfTop, dOfTop, aOfBottom, dOfBottom);
                    currentSeg.nextCrease.BindWithEditor(eleTopSSEditor, eleBottomSSEditor);
                }

                if (i > 0)
                {
                    currentSeg.previousCrease.SetHeight(dOfTop, aOfTop, dOfBottom, aOfBottom);
                }

                currentSeg = currentSeg.next;
                i++;

                // A new adjuster is made on each pass, so the one left on rampForm is the last; at
                // least one curve is needed for it to be set at all.
                CreaseAdjuster adjuster = new CreaseAdjuster(eleTopSSEditor, eleBottomSSEditor, rampForm);
                rampForm.Adjuster = adjuster;
            }
            return new Floor[2] { floorTop, floorBottom };
        }

        /// <summary>
        /// 获得拥有动态ModelineLineCurve和SSCurve的Floor对象
        /// </summary>
        /// <param name="flatAloneFloor"></param>
        /// <param name="rampForm"></param>
        /// <returns></returns>
        public Floor AdjustFloor(Floor flatAloneFloor, RampForm rampForm)
        {
            Floor floorTop = flatAloneFloor;
            SlabShapeEditor eleTopSSEditor = floorTop.GetSlabShapeEditor();
            int i = 0;
            Segment currentSeg, perSeg;
            currentSeg = top;
            foreach (Curve curve in curves)
            {
                if (i < (curves.Count - 1))
                {
                    // The single floor passes the two offsets as the first pair, zeros as the
                    // second pair, and the current centreline curve; previous creases are not
                    // touched here.
                    currentSeg.nextCrease.SetHeight(TopOffset, BottomOffset, 0, 0,curve);
                    currentSeg.nextCrease.BindWithEditor(eleTopSSEditor);
                }
                currentSeg = currentSeg.next;
                i++;

                CreaseAdjuster adjuster = new CreaseAdjuster(eleTopSSEditor, rampForm);
                rampForm.AloneFloorCreaseAdjuster = adjuster;
            }
            return floorTop;
        }

        /// <summary>
        /// 为底部和顶部的折线设定标高
        /// </summary>
        public void SetBottomAndTop()
        {
        }

        /// <summary>
        /// 为底部和顶部的折线设定标高
        /// </summary>
        /// <param name="offset1">上侧板的偏移</param>
        /// <param name="offset2">下侧板的偏移</param>
        public void SetBottomAndTop(double offset1, double offset2)
        {
            // TopCrease and BottomCrease must be set, or the first assignment throws before the
            // ramp's own offsets change; offsetBottom is written directly, which is what
            // BottomOffset's setter does.
            this.TopCrease.Offset = offset1;
            this.BottomCrease.Offset = offset2;
            this.TopOffset = offset1;
            this.offsetBottom = offset2;
        }

        /// <summary>
        /// 坡道重置
        /// </summary>
        public void Reset()
        {
            // Segments are refreshed first, then every segment iterated from top has its crease
            // height set to 0 and its left and right heights reset.
            UpDateAllSegment();
            foreach (Segment sag in GeometryHelper.IterateSegment(top))
            {
                sag.CreasePara.Height = 0;
                sag.ResetLeftRightHeight();
            }
        }

        /// <summary>
        /// 调换上下segment中的起点/终点的相对位置关系
        /// </summary>
        public void Reverse()
        {
            // Both segments reverse their own direction before the properties swap, so each keeps
            // its reversed state under its new role; isReverse is set to true rather than toggled,
            // so a second call leaves it true.
            TopSegment.ReverseDirection();
            BottomSegment.ReverseDirection();
            isReverse = true;
            Segment segTemp = TopSegment;
            TopSegment = BottomSegment;
            BottomSegment = segTemp;
        }

        /// <summary>
        /// 偏转切换，切换上下之间的关系，判断上下的逻辑被反转
        /// </summary>
        /// <param name="startOrEnd">指定switch存在与头部还是尾部，0->头部，1->尾部</param>
        /// <returns>属于startOrEnd的switch，1->头部，0->尾部</returns>
        private int Change(int startOrEnd)
        {
            // Maps 0 to 1 and every other value to 0, so both 1 and 2 give 0.
            return startOrEnd == 0 ? 1 : 0;
        }

        /// <summary>
        /// 根据本类所拥有的折点和segment全部更新
        /// </summary>
        private void UpDateAllSegment()
        {
            foreach (Segment seg in GeometryHelper.IterateSegment(top))
            {
                UpDateCurrentSeg(seg);
            }
        }

        /// <summary>
        /// 根据参数指定的segment，对该段中的折线进行保持布局的重绘制和标高调整
        /// </summary>
        /// <param name="currentSeg"></param>
        private void UpDateCurrentSeg(Segment currentSeg)
        {
            Segment perSeg;

            if (currentSeg.nextCrease != null && currentSeg.previousCrease != null)
            {
                //avergae total surface x y compare with ele
                if (currentSeg.nextCrease.LeftPoint.X != currentSeg.nextCrease.LeftPoint.X)
                {
                    currentSeg.nextCrease.LeftPoint = new XYZ(currentSeg.nextCrease.LeftPoint.X,
                        currentSeg.nextCrease.RightPoint.Y, currentSeg.nextCrease.LeftPoint.Z);
                }

                if (currentSeg.nextCrease.LeftPoint.Y != currentSeg.nextCrease.LeftPoint.Y)
                {
                    currentSeg.nextCrease.LeftPoint = new XYZ(currentSeg.nextCrease.LeftPoint.X,
                        currentSeg.nextCrease.RightPoint.Y, currentSeg.nextCrease.LeftPoint.Z);
                }

                if (currentSeg.nextCrease.LeftPoint.Z != currentSeg.nextCrease.LeftPoint.Z)
                {
                    currentSeg.nextCrease.LeftPoint = new XYZ(currentSeg.nextCrease.LeftPoint.X,
                        currentSeg.nextCrease.RightPoint.Y, currentSeg.nextCrease.RightPoint.Z);
                }

                if (currentSeg.nextCrease.CenterPoint.X != currentSeg.nextCrease.CenterPoint.X)
                {
                    currentSeg.nextCrease.LeftPoint = new XYZ(currentSeg.nextCrease.CenterPoint.X,
                        currentSeg.nextCrease.RightPoint.Y, currentSeg.nextCrease.LeftPoint.Z);
                }

                if (currentSeg.nextCrease.CenterPoint.Y != currentSeg.nextCrease.CenterPoint.Y)
                {
                    currentSeg.nextCrease.CenterPoint = new XYZ(currentSeg.nextCrease.CenterPoint.X,
                        currentSeg.nextCrease.CenterPoint.Y, currentSeg.nextCrease.LeftPoint.Z);
                }

                if (currentSeg.nextCrease.CenterPoint.Z != currentSeg.nextCrease.CenterPoint.Z)
                {
                    currentSeg.nextCrease.CenterPoint = new XYZ(currentSeg.nextCrease.CenterPoint.X,
                        currentSeg.nextCrease.CenterPoint.Y, currentSeg.nextCrease.RightPoint.Z);
                }

                // Slope is rise over plan run between the crease's left and right points: (0,0,0)
                // and (3,4,1) give 1/5 = 0.2. Equal plan positions make the run 0, which gives
                // Infinity, or NaN when the heights also match.
                currentSeg.nextCrease.Slope = (Math.Abs(currentSeg.nextCrease.LeftPoint.Z - currentSeg.nextCrease.RightPoint.Z))
                    / CurveHelper.GetLength(currentSeg.nextCrease.LeftPoint.X,
                    currentSeg.nextCrease.LeftPoint.Y, currentSeg.nextCrease.RightPoint.X, currentSeg.nextCrease.RightPoint.Y);
            }

            // A segment without next decides the heads. The first of its left and right lines at
            // AllparBottomHeight that passes DoInthorizon against primaryCurve is tested again
            // against a vertical line rising 100 units from primaryCurve's start. That result
            // picks whether this segment becomes bottom or top, and its previous segment takes the
            // other role.
            if (currentSeg.next == null)
            {
                foreach (Line l in currentSeg.BasicCurve.GetLeftRightLine(LeftWidth, RightWidth, currentSeg.CreasePara.AllparBottomHeight))
                {
                    if (primaryCurve.DoInthorizon(l))
                    {
                        if (doc.Application.Create.NewLineBound(primaryCurve.GetEndPoint(0),
                            primaryCurve.GetEndPoint(0) + 100 * XYZ.BasisZ).DoInthorizon(l))
                        {
                            bottom = currentSeg;
                            top = bottom.previous;
                        }
                        else
                        {
                            top = currentSeg;
                            bottom = top.previous;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 过滤出level类型的元素
        /// </summary>
        /// <param name="ele"></param>
        /// <returns></returns>
        static Level ToLevel(Element ele)
        {
            // Same result as ele as Level: the Level itself, or null for any other element.
            if (ele is Level)
            {
                return ele as Level;
            }

            return null;
        }

        /// <summary>
        /// Gives ascending order by elevation for a Comparison delegate; equality is exact, so
        /// elevations that differ by any amount are ordered strictly.
        /// </summary>
        static int CompareByElevation(Level lv1, Level lv2)
        {
            if (lv1.Elevation == lv2.Elevation)
            {
                return 0;
            }
            else if (lv1.Elevation > lv2.Elevation)
            {
                return 1;
            }
            else
            {
                return
            -1;
            }
        }

        bool IsCustomLevel(Level l)
        {
            // Names containing the fixed text count as not custom; string.Contains is ordinal and
            // case-sensitive.
            return !(l.Name.Contains("标高"));
        }
        #endregion
    }
}
