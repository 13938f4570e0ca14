/*
 * Models one crease of a ramp segment: a centre point with left and right endpoints, side widths,
 * a height offset and a slope. Each crease is owned by a Segment and linked to neighbouring
 * creases into a doubly linked chain through Next and Previous. Reverse swaps the two sides and
 * flips a flag, and that flag decides which neighbour IsRemovable checks. GetLeftLine and
 * GetRightLine pass the side point, width, Offset and a direction perpendicular to the owner's
 * angle to GeometryHelper to build the edge lines. Both constructors read the creation factory
 * from the owner's document, so a Segment with a document must exist first.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.Creation;

namespace JALNENIA.BIM.RevitToolBox
{
    #region 折点类
    /// <summary>
    /// 折点,折线上用于调节标高的点。
    /// </summary>
    public partial class Crease
    {
        /// <summary>
        /// Both widths have setters only; they are read by Reverse, which swaps them, and by
        /// GetLeftLine and GetRightLine.
        /// </summary>
        double leftWidth;
        double rightWidth;
        double offset;
        double length;
        /// <summary>
        /// Creation factory taken from the owner's document in both constructors and fetched again
        /// at the start of GetLine.
        /// </summary>
        Autodesk.Revit.Creation.Application create;

        Segment owner;
        XYZ left;
        XYZ center;
        XYZ right;
        /// <summary>
        /// The Next and Previous setters do not update the other crease's back link, so code that
        /// links two creases must set both directions itself.
        /// </summary>
        Crease next, previous;
        /// <summary>
        /// Starts false and is flipped by each Reverse; it decides which neighbour IsRemovable
        /// checks.
        /// </summary>
        bool isReverse = false;

        /// <summary>
        /// 左侧宽度。
        /// </summary>
        public double LeftWidth
        {
            set
            {
                leftWidth = value;
            }
        }

        /// <summary>
        /// 右侧宽度。
        /// </summary>
        public double RightWidth
        {
            set
            {
                rightWidth = value;
            }
        }

        /// <summary>
        /// 该折点的标高偏移，在z轴上的细致偏移量。
        /// </summary>
        public double Offset
        {
            set
            {
                offset = value;
            }
            get
            {
                return offset;
            }
        }

        /// <summary>
        /// 折点所在折线全长。
        /// </summary>
        public double Length
        {
            set
            {
                length = value;
            }
            get
            {
                return length;
            }
        }

        /// <summary>
        /// 坡度。
        /// </summary>
        public double Slope
        {
            set;
            get;
        }

        /// <summary>
        /// 拥有本折点的折线。
        /// </summary>
        public Segment Owner
        {
            get
            {
                return owner;
            }
        }

        /// <summary>
        /// 是否可以被删除：当前折点不是该segment上的最后一个有效折点时才可以
        /// </summary>
        public bool IsRemovable
        {
            get
            {
                // A reversed crease is read from the other end of the chain, so the neighbour
                // checked moves from previous to next. Example: an unreversed crease with no
                // previous gives false; after Reverse the same crease gives true if it has a next.
                if (isReverse)
                {
                    return ((next == null) ? false : true);
                }
                else 
                {
                    return ((previous == null)?false:true);
                }
            }
        }
        /// <summary>
        /// 折点类构造器
        /// </summary>
        /// <param name="owner">拥有该折点的segment</param>
        public Crease(Segment owner)
        {
            this.owner = owner;
            // owner and its Doc must be non-null because the creation factory is read here; the
            // three points stay null until LeftPoint, CenterPoint and RightPoint are set.
            create = owner.Doc.Application.Create;
        }

        /// <summary>
        /// 折点类构造器
        /// </summary>
        /// <param name="owner">拥有该折点的segment</param>
        /// <param name="left">折点左端点</param>
        /// <param name="right">折点右端点</param>
        public Crease(Segment owner, XYZ left, XYZ center, XYZ right)
        {
            this.owner = owner;
            this.left = left;
            this.right = right;
            this.center = center;
            create = owner.Doc.Application.Create;
        }

        /// <summary>
        /// 该折点人物数据是否反转
        /// </summary>
        public bool IsReverse
        {
            get
            {
                return isReverse;
            }
        }

        /// <summary>
        /// 反转折点
        /// </summary>
        public void Reverse()
        {
            // Points and widths are swapped together so each side line still pairs its endpoint
            // with its own width; calling Reverse twice restores the original state, flag
            // included.
            XYZ temp = this.left;
            this.left = this.right;
            this.right = temp;
            double tempd = this.leftWidth;
            this.leftWidth = this.rightWidth;
            this.rightWidth = tempd;
            this.isReverse = !this.isReverse;
        }

        /// <summary>
        /// 下一个折点
        /// </summary>
        public Crease Next
        {
            get
            {
                return next;
            }
            set
            {
                next = value;
            }
        }

        /// <summary>
        /// 上一个折点
        /// </summary>
        public Crease Previous
        {
            get
            {
                return previous;
            }
            set
            {
                previous = value;
            }
        }

        /// <summary>
        /// 中间点坐标
        /// </summary>
        public XYZ CenterPoint
        {
            get
            {
                return center;
            }
            set
            {
                center = value;
            }
        }

        /// <summary>
        /// 左侧端点坐标
        /// </summary>
        public XYZ LeftPoint
        {
            get
            {
                return left;
            }
            set
            {
                left = value;
            }
        }

        /// <summary>
        /// 右侧端点坐标。
        /// </summary>
        public XYZ RightPoint
        {
            get
            {
                return right;
            }
            set
            {
                right = value;
            }
        }


        /// <summary>
        /// 折点所在的线。
        /// </summary>
        /// <returns></returns>
        public Curve GetLine()
        {
            create = owner.Doc.Application.Create;

            Curve temp_1 = null;
            Curve temp_2 = null;
            if (isReverse)
            {
                temp_1 = create.NewLineBound(center, left);
                temp_2 = create.NewLineBound(center, right);
            }
            else
            {
                temp_1 = create.NewLineBound(left, center);
                temp_2 = create.NewLineBound(center, right);
            }
            return null;
        }

        /// <summary>
        /// 左侧连线
        /// </summary>
        /// <returns></returns>
        public Curve GetLeftLine()
        {
            // The direction passed is a quarter turn from the owner's angle, so an owner angle of
            // 0 passes π/2; the height used is this crease's Offset.
            return GeometryHelper.GetMatchedLineWithZ(left, this.leftWidth, this.Offset, owner.Angle + Math.PI / 2);
        }

        public Curve GetRightLine()
        {
            // Mirrors GetLeftLine for the right side; after Reverse the swapped point and width
            // are used, so the two lines trade places.
            return GeometryHelper.GetMatchedLineWithZ(right, this.rightWidth, this.Offset, owner.Angle + Math.PI / 2);
        }
    }
    #endregion
}
