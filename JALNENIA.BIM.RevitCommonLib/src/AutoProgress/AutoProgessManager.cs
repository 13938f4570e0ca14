/*
 * Shows a small tool window with a caption while work runs synchronously on the calling thread,
 * then runs completed and disposes the window. A ProgressContext wraps the window: work and
 * completed can set its Cancelled flag or close it. The manager itself never reads Cancelled.
 */
using System;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib.AutoProgress
{
    /// <summary>
    /// 进度上下文：工作可标记取消，完成回调关闭它
    /// </summary>
    public class ProgressContext
    {
        private readonly Form m_form;

        /// <summary>
        /// Internal, so contexts come only from DoWorkWithProgessBar, which pairs each one with its
        /// window.
        /// </summary>
        internal ProgressContext(Form form)
        {
            m_form = form;
        }

        /// <summary>
        /// 工作已被取消
        /// </summary>
        public bool Cancelled { get; set; }

        /// <summary>
        /// 关闭进度窗口
        /// </summary>
        public void Close()
        {
            // Closing the window here does not stop the work; the caller still runs to completion.
            m_form.Close();
        }
    }

    /// <summary>
    /// 带进度提示的工作：Revit的接口只能在主线程调用，所以工作在主线程上执行，执行时显示提示窗口
    /// </summary>
    public static class AutoProgessManager
    {
        /// <summary>
        /// 显示caption提示并执行work，结束后调用completed；work抛出的异常关闭提示后继续抛出
        /// </summary>
        public static void DoWorkWithProgessBar(Action<ProgressContext> work, string caption, IWin32Window owner,
            Action<ProgressContext> completed, bool cancellable)
        {
            // ControlBox follows cancellable, so the close box appears only for cancellable work.
            // Closing it does not set Cancelled.
            Form form = new Form
            {
                Text = caption,
                Width = 300,
                Height = 80,
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ControlBox = cancellable,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false
            };
            ProgressContext context = new ProgressContext(form);
            // Non-modal Show returns at once, letting the work below run on this same thread while
            // the window is up.
            form.Show(owner);
            try
            {
                work(context);
            }
            catch
            {
                // On failure the window is closed and the exception rethrown, so completed is not
                // called.
                form.Close();
                throw;
            }
            // completed receives the same context and may close the window; Dispose then releases
            // it either way.
            completed(context);
            form.Dispose();
        }
    }
}
