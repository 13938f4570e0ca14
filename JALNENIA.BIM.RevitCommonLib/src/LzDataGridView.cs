using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Grid with a right-click menu whose items call the virtual hooks below. The base hooks do
    /// nothing, so subclasses supply the behaviour.
    /// </summary>
    public class LzDataGridView : DataGridView
    {
        private ContextMenuStrip strip;

        public ContextMenuStrip  Strip
        {
            get
            {
                return strip;
            }
        }

        public LzDataGridView()
        {
            IntialLzDataGridView();
        }
        private void IntialLzDataGridView()
        {
            // EditOnEnter puts a cell into edit mode as soon as it becomes current.
            EditMode = DataGridViewEditMode.EditOnEnter;
            MouseUp += new MouseEventHandler(LzDataGridView_MouseUp);
        }

        private void LzDataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            // A new menu is built on every mouse-up, left clicks included, so Strip always refers
            // to the latest one.
            strip = new ContextMenuStrip();

            if (e.Button == MouseButtons.Right)
            {
                // With false, the cell text is not selected when editing starts.
                BeginEdit(false);
                int iCurSelCount = this.SelectedCells.Count;

                ToolStripMenuItem miAdd = new ToolStripMenuItem();
                miAdd.Text = "添加";
                miAdd.Click += new EventHandler(LzDataGridView_AddClick);

                ToolStripMenuItem miCopy = new ToolStripMenuItem();
                miCopy.Text = "复制";
                miCopy.Click += new EventHandler(LzDataGridView_CopyClick);
                // Copy, Cut and Delete need at least one selected cell.
                if (iCurSelCount == 0)
                    miCopy.Enabled = false;
                else
                    miCopy.Enabled = true;

                ToolStripMenuItem miStick = new ToolStripMenuItem();
                miStick.Text = "粘贴";
                miStick.Click += new EventHandler(LzDataGridView_StickClick);
                // Paste is enabled only while the clipboard holds text.
                bool isCanStick = Clipboard.ContainsText();
                if (!isCanStick)
                    miStick.Enabled = false;
                else
                    miStick.Enabled = true;

                ToolStripMenuItem miCut = new ToolStripMenuItem();
                miCut.Text = "剪切";
                miCut.Click += new EventHandler(LzDataGridView_CutClick);
                if (iCurSelCount == 0)
                    miCut.Enabled = false;
                else
                    miCut.Enabled = true;

                ToolStripMenuItem miDelete = new ToolStripMenuItem();
                miDelete.Text = "删除";
                miDelete.Click += new EventHandler(LzDataGridView_DeleteClick);
                if (iCurSelCount == 0)
                    miDelete.Enabled = false;
                else
                    miDelete.Enabled = true;

                strip.Items.AddRange(new ToolStripItem[]{miAdd,miCopy,miStick,miCut,miDelete});

                Strip.Show(this,e.X,e.Y);
            }
        }

       /// <summary>
       /// Called from the menu's Add item; override to act.
       /// </summary>
       protected virtual void  AddClick()
       {

       }

        protected virtual void  CutClick()
       {
       
       }
        protected virtual void  CopyClick()
       {
       }

      protected virtual void  StickClick()
       {
       
       
       }

      protected virtual void DeleteClick()
       {
       
       
       }

        private void LzDataGridView_AddClick(object sender, EventArgs e)
        {
            AddClick();

        }

        private void LzDataGridView_CopyClick(object sender, EventArgs e)
        {
            CopyClick();
        }

        private void LzDataGridView_StickClick(object sender, EventArgs e)
        {
            StickClick();
        }

        private void LzDataGridView_CutClick(object sender, EventArgs e)
        {
            CutClick();
        }

        private void LzDataGridView_DeleteClick(object sender, EventArgs e)
        {
            DeleteClick();
        }
    }
}
