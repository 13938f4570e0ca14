/*
 * Binds a button to a group box. Each click flips Checked, which resizes the box between its full
 * and title-only heights, switches the button image, and raises Toggled or UnToggled.
 */
using System;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib.Commons
{
    /// <summary>
    /// 开关：点击按钮在打开与收起之间切换，收起时分组框只留标题栏。
    /// 按钮带图片列表时，关闭显示第0张（隐藏），打开显示第1张（显示）。
    /// </summary>
    public class Toggle
    {
        private readonly GroupBox area;
        private readonly ButtonBase btn;
        private readonly int areaHeight;
        private bool isChecked;

        /// <summary>
        /// 打开时触发。
        /// </summary>
        public event Action Toggled;

        /// <summary>
        /// 收起时触发。
        /// </summary>
        public event Action UnToggled;

        public Toggle(GroupBox area, ButtonBase btn)
        {
            this.area = area;
            this.btn = btn;
            // The height at construction is taken as the open height; later resizes of the box are
            // not remembered.
            areaHeight = area.Height;
            // The click handler goes through the Checked setter, so clicks and code share the same
            // effects.
            btn.Click += (sender, e) => Checked = !Checked;
        }

        /// <summary>
        /// 是否打开。
        /// </summary>
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                // Collapsed height is the font height plus 6 px. For example, a 12 px font leaves
                // 18 px.
                area.Height = value ? areaHeight : area.Font.Height + 6;
                // The image is switched only when the list holds at least two images.
                if (btn.ImageList != null && btn.ImageList.Images.Count > 1)
                {
                    btn.ImageIndex = value ? 1 : 0;
                }
                // The event is raised on every set, even when the value does not change.
                Action handler = value ? Toggled : UnToggled;
                if (handler != null)
                {
                    handler();
                }
            }
        }
    }
}
