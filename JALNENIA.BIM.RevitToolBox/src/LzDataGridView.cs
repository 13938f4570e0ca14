using System;
using System.Collections.Generic;
using System.Windows.Forms;



namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Grid with an add, copy, paste and delete context menu. The virtual hooks are empty here, so
    /// the menu items do nothing until a subclass overrides them.
    /// </summary>
    public class LzDataGridView : DataGridView
    {
        ContextMenuStrip strip;
        public ContextMenuStrip Strip
        {
            get { return strip; }
        }
        public LzDataGridView()
        {
            IntialLzDataGridView();
        }
        private void IntialLzDataGridView()
        {
            this.MouseUp += new MouseEventHandler(LzDataGridView_MouseUp);
            System.Windows.Forms.ToolStripMenuItem strip2;
            System.Windows.Forms.ToolStripSeparator strip3;
            System.Windows.Forms.ToolStripMenuItem strip4;
            System.Windows.Forms.ToolStripSeparator strip5;
            System.Windows.Forms.ToolStripMenuItem strip6;
            System.Windows.Forms.ToolStripSeparator strip7;
            System.Windows.Forms.ToolStripMenuItem strip8;
            //
            // strip
            //
            strip = new ContextMenuStrip();
            // The menu hides as soon as the pointer leaves it.
            strip.MouseLeave += new EventHandler(
                delegate(object sender, EventArgs e)
                {
                    strip.Visible = false;
                }
            );
            strip.Items.AddRange(
                new System.Windows.Forms.ToolStripItem[] {
            strip2=new ToolStripMenuItem("增加"),
            strip3=new ToolStripSeparator(),
            strip4=new ToolStripMenuItem("复制"),
            strip5=new ToolStripSeparator(),
          
            strip6=new ToolStripMenuItem("粘贴"),
            strip7=new ToolStripSeparator(),
            
            strip8=new ToolStripMenuItem("删除")});
            // Because the menu is assigned as the grid's ContextMenuStrip, the grid also opens it
            // on right click by itself.
            this.ContextMenuStrip = strip;

            //绑定添加点击事件
            strip2.Click += new EventHandler(LzDataGridView_AddClick);
            //绑定复制点击事件
            strip4.Click += new EventHandler(LzDataGridView_CopyClick);
            //绑定粘贴点击事件
            strip6.Click += new EventHandler(LzDataGridView_StickClick);
            //绑定删除点击事件
            strip8.Click += new EventHandler(LzDataGridView_DeleteClick);
            //绑定剪切点击事件
            strip6.Click += new EventHandler(LzDataGridView_CutClick);
        }

        /// <summary>
        /// Releasing the right button shows the menu; any other button hides it.
        /// </summary>
        private void LzDataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                strip.Visible = true;
            }
            else
            {
                strip.Visible = false;
            }
        }

        protected virtual void AddClick()
        { }

        protected virtual void CutClick()
        { }

        protected virtual void CopyClick()
        { }
        /// <summary>
        /// The paste item is bound to both StickClick and CutClick. They run in that order, the
        /// order of subscription.
        /// </summary>
        protected virtual void StickClick()
        { }

        protected virtual void DeleteClick()
        { }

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
