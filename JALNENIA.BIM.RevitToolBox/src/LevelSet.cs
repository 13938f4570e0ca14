/*
 * Subclasses the level renaming form so that it edits the names held by a DrawLevel. When the
 * dialog closes with OK, the names are written back to that DrawLevel.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 楼层命名：以重命名楼层窗口为标高表（DrawLevel）中的标高命名，确定后把新名称写回表中
    /// </summary>
    public class LevelSet : ReNameLevelsForm
    {
        private readonly DrawLevel m_drawLevel;

        /// <summary>
        /// 打开前已由文本框生成了新的标高
        /// </summary>
        public bool NewCreateName { get; set; }

        public LevelSet(DrawLevel drawLevel)
            : base(drawLevel.GetLzLevels())
        {
            this.m_drawLevel = drawLevel;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Names are written back only on OK. Cancel or any other result leaves the DrawLevel
            // unchanged.
            if (this.DialogResult == DialogResult.OK)
                this.m_drawLevel.SetLevelNames(this);
            // The write-back happens before base.OnFormClosed raises FormClosed, so its handlers
            // already see the new names.
            base.OnFormClosed(e);
        }
    }
}
