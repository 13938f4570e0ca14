/*
 * Wraps one Line or Arc as a node of a forward-linked chain, exposing Next for linking. Reverse
 * only flips a flag, and while it is set Start, End and GetVector read the curve's endpoints in
 * swapped order, so the chain can be walked in one direction without rebuilding curves.
 */
using System;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 由本类实现的双向链表，储存绘制坡道部分的DetailCurve：Arc和Line
    /// </summary>
    public class CurveBlock
    {
        Curve curve;
        bool isReverse=false;
        CurveBlock next;
        CurveBlock previous;
        public Curve Curve
        {
            get
            {
                return curve;
            }
            set
            {
                curve = value;
            }
        }

        /// <summary>
        /// Gets the start.
        /// </summary>
        /// <value> The start.</value>
        public XYZ Start
        {
            get
            {
                // Example: for a curve from (0,0,0) to (5,0,0), Start is (0,0,0); after one
                // Reverse it is (5,0,0) and End is (0,0,0).
                if (isReverse)
                {
                    return curve.GetEndPoint(1);
                }
                else
                {
                    return curve.GetEndPoint(0);
                }
            }
        }

        /// <summary>
        /// Gets the End.
        /// </summary>
        /// <value>The End.</value>
        public XYZ End
        {
            get
            {
                if (isReverse)
                {
                    return curve.GetEndPoint(0);
                }
                else
                {
                    return curve.GetEndPoint(1);
                }
            }
        }

        /// <summary>
        /// Gets or sets the next.
        /// </summary>
        /// <value>The next.</value>
        public CurveBlock Next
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
        
        public CurveBlock(Curve curve)
        {
            this.curve = curve;
        }

        public XYZ GetVector()
        {
            if (isReverse)
            {
                // Gives the unit chord direction from Start to End; for an arc this is the
                // straight direction between its ends, not a tangent.
                return (curve.GetEndPoint(0) - curve.GetEndPoint(1)).Normalize();
            }
            else
            {
                return (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
            }
        }

        public void Reverse()
        {
            this.isReverse = !this.isReverse;
        }
    }
   
}
