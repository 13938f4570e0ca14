using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 绘制标高：在标高表（DrawLevel）中编辑层数、层高和名称，确定后生成标高
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class CommandDrawLevel : RevitCommandBase
    {
        private DrawLevel m_DrawLevel;

        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            using (DrawLevel form = new DrawLevel(this))
            {
                // The form is held only while the dialog is open, so CloseAndClear can reach it
                // only during that time.
                this.m_DrawLevel = form;
                DialogResult result = form.ShowDialog();
                this.m_DrawLevel = null;
                if (result != DialogResult.OK)
                    return Result.Cancelled;
                // Levels are created only after OK, once the dialog has closed.
                form.CreateLevels(this.Document);
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 关闭标高窗口，命令不再持有它
        /// </summary>
        public void CloseAndClear()
        {
            if (this.m_DrawLevel == null)
                return;
            DrawLevel form = this.m_DrawLevel;
            // The field is cleared before Close, so a call made during closing finds null and
            // returns.
            this.m_DrawLevel = null;
            form.Close();
        }
    }
}
