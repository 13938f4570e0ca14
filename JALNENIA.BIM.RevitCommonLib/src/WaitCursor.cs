using Autodesk.Revit.UI.Events;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 全局等待提示类：Revit空闲时保持等待光标。
    /// </summary>
    public partial class WaitCursor
    {
        private void Waiting(object sender, IdlingEventArgs e)
        {
            LzCommonApp.uiView.Cursor = Cursors.WaitCursor;
        }
    }
}
