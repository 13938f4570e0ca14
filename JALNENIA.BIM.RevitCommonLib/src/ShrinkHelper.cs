/*
 * Minimizes a form while the user picks in the model and restores it afterwards, then gives focus
 * back to the control registered through Attach; it also holds the UIDocument the form works on.
 * Shrink minimizes, ExpandForm restores, and Dispose forgets the focus control.
 */
using System.Windows.Forms;

using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 非模式窗口的收缩与展开：在模型中拾取时窗口收起，之后展开。并记住窗口所操作的文档。
    /// </summary>
    public class ShrinkHelper : System.IDisposable
    {
        private readonly Form m_form;

        /// <summary>
        /// Stays zero until Attach is called; Control.FromHandle then finds no control, so
        /// ExpandForm skips focusing.
        /// </summary>
        private System.IntPtr m_focusHandle = System.IntPtr.Zero;

        public ShrinkHelper(Form form, UIDocument actUiDocument)
        {
            m_form = form;
            ActUiDocument = actUiDocument;
        }

        /// <summary>
        /// 窗口所操作的文档
        /// </summary>
        public UIDocument ActUiDocument { get; private set; }

        /// <summary>
        /// 展开(还原)收起的窗口
        /// </summary>
        public void ExpandForm()
        {
            // Only a minimized form is restored, so a normal or maximized window is left as it is.
            if (m_form.WindowState == FormWindowState.Minimized)
            {
                m_form.WindowState = FormWindowState.Normal;
                Control.FromHandle(m_focusHandle)?.Focus();
            }
        }

        /// <summary>
        /// 展开后取得焦点的控件
        /// </summary>
        public void Attach(System.IntPtr handle)
        {
            m_focusHandle = handle;
        }

        /// <summary>
        /// 收起窗口
        /// </summary>
        public void Shrink()
        {
            m_form.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// 不再跟踪控件
        /// </summary>
        public void Dispose()
        {
            m_focusHandle = System.IntPtr.Zero;
        }
    }
}
