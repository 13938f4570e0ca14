using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    #region Tree View
    public class TreeViewEx : System.Windows.Forms.TreeView
    {

        /// <summary>
        /// Win32 message ids for a left-button double-click and a right-button press.
        /// </summary>
        const int WM_LBUTTONDBLCLK = 0x0203;
        const int WM_RBUTTONDOWN = 0x0204;

        protected override void WndProc(ref Message m)
        {
            // Both messages become a left double-click on the node under the cursor, which is
            // selected first. Over empty space or an untagged node the message is consumed, and
            // the default handling does not run.
            if (m.Msg == WM_LBUTTONDBLCLK||m.Msg == WM_RBUTTONDOWN)
            {
                // LParam carries X in the low word and Y in the high word, in client coordinates;
                // for example, 0x00C80064 gives (100, 200).
                System.Drawing.Point point = new System.Drawing.Point((int)m.LParam & 0xFFFF, (int)m.LParam >> 16 & 0xFFFF);
                var node = base.GetNodeAt(point);
                if (node != null && node.Tag != null)
                {
                    this.SelectedNode = node;
                    base.OnNodeMouseDoubleClick(new TreeNodeMouseClickEventArgs(node, System.Windows.Forms.MouseButtons.Left, 2, point.X, point.Y));
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
    #endregion    

    /// <summary>
    /// 全局等待提示类（重新定义）
    /// </summary>
    public partial class WaitCursor : IDisposable
    {
        private System.Windows.Forms.Cursor m_cursorOld;

        public WaitCursor()
        {
            m_cursorOld = LzCommonApp.uiView.Cursor;
            LzCommonApp.uiView.Cursor = Cursors.WaitCursor;
            IxreZoApp.UIDoc.Application.Idling += Waiting;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region IDisposable Support

        private bool _disposedValue = false; // 要检测冗余调用

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    LzCommonApp.uiView.Cursor = m_cursorOld;
                    IxreZoApp.UIDoc.Application.Idling -= Waiting;
                }
                LzCommonApp.uiView.Cursor = m_cursorOld;

                _disposedValue = true;
            }
        }

        #endregion
    }
}
