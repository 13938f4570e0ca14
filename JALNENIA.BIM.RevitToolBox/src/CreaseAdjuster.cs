/*
 * Connects a crease to the slab shape editors of the ramp floors and to the ramp form, in one of
 * two set-ups: a left and a right editor for a two-floor ramp, or a single editor for a one-floor
 * ramp. Ramp.AdjustFloor creates these objects. Adjust reads the crease's owning segment and works
 * out rise and base heights for that segment and for the last segment, picking top or bottom
 * values by comparing two heights. AloneFloorAdjust hands over to the ramp.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Crease微调类——用于按键与Crease事件的绑定，也属于UI与数据连接的中间类
    /// </summary>
    public class CreaseAdjuster
    {
        /// <summary>
        /// The pair constructor fills leftEditor and rightEditor, and the single-floor constructor
        /// fills floorEditor; the other editor fields stay null in each case.
        /// </summary>
        SlabShapeEditor leftEditor;
        SlabShapeEditor rightEditor;
        SlabShapeEditor floorEditor;
        RampForm rampForm;

        /// <summary>
        /// Crease微调类构造器
        /// </summary>
        /// <param name="leftEditor">左侧板的轮廓编辑器</param>
        /// <param name="rightEditor">右侧板的轮廓编辑器</param>
        /// <param name="rampForm"></param>
        public CreaseAdjuster(SlabShapeEditor leftEditor, SlabShapeEditor rightEditor, RampForm rampForm)
        {
            this.leftEditor = leftEditor;
            this.rightEditor = rightEditor;
            this.rampForm = rampForm;
        }

        /// <summary>
        /// Crease微调类构造器，表示本类用于微调平层构造出的坡道
        /// </summary>
        /// <param name="floorEditor">平层使用的轮廓编辑器</param>
        public CreaseAdjuster(SlabShapeEditor floorEditor,  RampForm rampForm)
        {
            this.floorEditor = floorEditor;
            this.rampForm = rampForm;
        }
        /// <summary>
        /// 使用Crease来微调本类持有的坡道的（左右）坡道板的标高
        /// </summary>
        /// <param name="crease">折点</param>
        public void Adjust(Crease crease)
        {
            Segment owner = crease.Owner;
            double aOfAllpartTop;
            double dOfAllpartTop ;
            double dOfLastSeg;
            double aOfLastSeg ;
            // Both heights are truncated toward zero to thousandths before comparing, so values
            // differing below that count as equal: 1.2341 and 1.2349 both give 1234 and select the
            // bottom-height branch.
            if (((int)(owner.CreasePara.AllparTopHeight * 1000)) != ((int)(owner.SurfaceElevation * 1000)))
            {
                // When the top height differs from the segment's surface elevation, rise is
                // measured from that elevation up to the top height and the base from the ramp's
                // TopOffset; the else branch does the same with the bottom height and
                // BottomOffset.
                aOfAllpartTop = owner.CreasePara.AllparTopHeight - owner.SurfaceElevation;
                dOfAllpartTop = owner.SurfaceElevation - rampForm.Ramp.TopOffset;
                dOfLastSeg = owner.CreasePara.SurfaceElevation - rampForm.Ramp.TopOffset;
                aOfLastSeg = owner.CreasePara.AllparTopHeight - owner.CreasePara.SurfaceElevation;
            }
            else
            {
                aOfAllpartTop = owner.CreasePara.AllparBottomHeight - owner.SurfaceElevation;
                dOfAllpartTop = owner.SurfaceElevation - rampForm.Ramp.BottomOffset;
                dOfLastSeg = owner.CreasePara.SurfaceElevation - rampForm.Ramp.BottomOffset;
                aOfLastSeg = owner.CreasePara.AllparBottomHeight - owner.CreasePara.SurfaceElevation;

            }
        }

        /// <summary>
        /// 使用Crease来微调本类持有的坡道的（左右）坡道板的标高
        /// </summary>
        /// <param name="crease">折点</param>
        /// <param name="ramp">Ramp的坡道</param>
        public void AloneFloorAdjust(Crease crease, Ramp ramp)
        {
            // The crease argument is not read; the work is handed to the ramp's parameterless
            // SetBottomAndTop.
            ramp.SetBottomAndTop();
        }
    }
}
