using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 管理按钮图片点击方法【单例Panel控件文字宽度不能超过按钮】
    /// </summary>
    class ManageClickPicture
    {
        /// <summary>
        /// Single shared instance. It keeps the dictionary and tooltip passed on the first
        /// GetSingleInstance call.
        /// </summary>
        private static ManageClickPicture manageClickPicture = null;
        private static readonly object syncRoot = new object();
        private System.Windows.Forms.PictureBox m_currentClickPictureBox = null;
        private System.Windows.Forms.PictureBox m_lastClickPictureBox = null;
        private System.Windows.Forms.PictureBox m_currentEnterPictureBox = null;
        private System.Windows.Forms.PictureBox m_lastEnterPictureBox = null;
        private Dictionary<string, System.Windows.Forms.PictureBox> m_PictureBoxs = new Dictionary<string, System.Windows.Forms.PictureBox>();

        /// <summary>
        /// 提示
        /// </summary>
        private ToolTip m_toolTip = new ToolTip();

        /// <summary>
        /// 单例
        /// </summary>
        private ManageClickPicture(Dictionary<string, System.Windows.Forms.PictureBox> pictureboxs,ToolTip toolTip)
        {
            this.m_PictureBoxs = pictureboxs;
            this.m_toolTip = toolTip;
        }
        /// <summary>
        /// 控制工具条图片控件默认状态
        /// </summary>
        public void ControlPicEnable(bool isEnable)
        {
            // Disabling greys every box and detaches the handlers; removing a handler that is not
            // attached does nothing. Enabling only reattaches the handlers and leaves the colours
            // as they are.
            foreach (var v in this.m_PictureBoxs)
            {
                if (!isEnable)
                {
                    v.Value.BackColor = Color.LightGray;
                    v.Value.Click -= item_Click;
                    v.Value.MouseEnter -= pictureBox_MouseEnter;
                    v.Value.MouseLeave -= pictureBox_MouseLeave;

                }
                else
                {
                    v.Value.Click += item_Click;
                    v.Value.MouseEnter += pictureBox_MouseEnter;
                    v.Value.MouseLeave += pictureBox_MouseLeave;
                }
            }
        }
        /// <summary>
        /// 获取单例
        /// </summary>
        /// <returns></returns>
        public static ManageClickPicture GetSingleInstance(Dictionary<string, System.Windows.Forms.PictureBox> pictureboxs, ToolTip toolTip)
        {
            // Double-checked lock. The outer test skips locking once the instance exists, and the
            // inner test stops two threads from both constructing it. Arguments passed to later
            // calls are ignored.
            if (null == manageClickPicture)
            {
                lock (syncRoot)
                {
                    if (null == manageClickPicture)
                    {
                        manageClickPicture = new ManageClickPicture(pictureboxs, toolTip);
                        // Handlers are attached here, once, right after construction.
                        manageClickPicture.LoadEvent();
                    }
                }
            }
            return manageClickPicture;
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        private void LoadEvent()
        {

            foreach (var pictureBoxItem in this.m_PictureBoxs)
            {
                PictureBox pictureBox = pictureBoxItem.Value;
                // Null entries in the dictionary are skipped and get no handlers.
                if(null != pictureBox)
                {
                    pictureBox.Click += item_Click;
                    pictureBox.MouseEnter += pictureBox_MouseEnter;
                    pictureBox.MouseLeave += pictureBox_MouseLeave;
                }
            }
        }
        /// <summary>
        /// 可视按钮离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            if (sender is PictureBox)
            {
                PictureBox pictureBox = sender as PictureBox;
                // The sender must be a box held in m_PictureBoxs. For any other box,
                // FirstOrDefault returns a pair whose Value is null.
                KeyValuePair<string, PictureBox> kp = this.m_PictureBoxs.FirstOrDefault(m => m.Value == pictureBox);
                this.m_currentEnterPictureBox = kp.Value;
                // The clicked box keeps its own colour. Every other box goes back to LightGray
                // when the pointer leaves.
                if (this.m_currentClickPictureBox != this.m_currentEnterPictureBox)
                {
                    this.m_currentEnterPictureBox.BackColor = Color.LightGray;
                }
            }
        }
        /// <summary>
        /// 可视按钮进入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            if(sender is PictureBox)
            {
                PictureBox pictureBox = sender as PictureBox;
                KeyValuePair<string, PictureBox> kp = this.m_PictureBoxs.FirstOrDefault(m => m.Value == pictureBox);
                this.m_currentEnterPictureBox = kp.Value;
                if(this.m_currentClickPictureBox != this.m_currentEnterPictureBox)
                {
                    // Hover highlight, the same blue as the progress window's label.
                    this.m_currentEnterPictureBox.BackColor = Color.FromArgb(66, 142, 255);
                }
            }
        }
        /// <summary>
        /// 可视按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_Click(object sender, EventArgs e)
        {
        }
    }
}
