/*
 * Centres a form over its owner's bounds, or over the working area of the form's screen when the
 * owner is null or no control matches its handle.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 窗体扩展方法
    /// </summary>
    public static class FormExtension
    {
        /// <summary>
        /// 窗体居中：有owner时居于owner之上，否则居于屏幕中央
        /// </summary>
        public static void Center(this Form form, IWin32Window owner)
        {
            // Manual is needed, or the Location set below is ignored when the form is shown.
            form.StartPosition = FormStartPosition.Manual;
            Control ownerControl = owner == null ? null : Control.FromHandle(owner.Handle);
            System.Drawing.Rectangle area = ownerControl != null ? ownerControl.Bounds : Screen.FromControl(form).WorkingArea;
            // E.g. an area 1000 wide at Left 0 and a form 400 wide give X = 300.
            form.Location = new System.Drawing.Point(area.Left + (area.Width - form.Width) / 2, area.Top + (area.Height - form.Height) / 2);
        }
    }
}
