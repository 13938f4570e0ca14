/*
 * Wires the column insertion form to the command that opens it. The caller passes levels, grids
 * and a callback, and the Insert button runs that callback with no arguments. The callback then
 * reads the form's settings through the properties here, such as the zone mode and the angle in
 * radians. The constructor chains to another constructor first, then fills the column type list
 * from the first level's document and sets up the radio buttons.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 插入柱子命令所用的部分：命令给出标高、轴网和插入柱子的方法，“插入”按钮调用它
    /// </summary>
    public partial class InsertColumnsForm
    {
        private List<Grid> m_grids;
        private Action m_creatColumns;

        /// <summary>
        /// levels must hold at least one item, because levels[0] supplies the document used to load
        /// structural column types. An empty list throws before the form is usable.
        /// </summary>
        public InsertColumnsForm(List<Level> levels, List<Grid> grids, Action creatColumns)
            : this(0, 0, levels, null, false, false)
        {
            this.m_grids = grids;
            this.m_creatColumns = creatColumns;
            this.itlcColumnType.InitializeData(levels[0].Document, BuiltInCategory.OST_StructuralColumns);
            this.InitializeRadio();
        }

        /// <summary>
        /// 区域插入时在轴网交点上插入
        /// </summary>
        public bool IntersectGrid
        {
            get { return this.InsertColMode == InsertColumunMode.Zone; }
        }

        /// <summary>
        /// 转角（弧度）
        /// </summary>
        public double OffsetAngle
        {
            // Converts the angle from degrees to radians. For example, an Angle of 90 gives 90 × π
            // / 180 ≈ 1.5708.
            get { return this.Angle * Math.PI / 180; }
        }

        public void setBottomHeightCombox(int index)
        {
            this.cmbBottomLevel.SelectedIndex = index;
        }

        public void setTopHeightCombox(int index)
        {
            this.cmbTopLevel.SelectedIndex = index;
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            // Invokes the delegate passed in by the caller. All creation work, including reading
            // this form's values, happens inside that callback.
            this.m_creatColumns();
        }

        /// <summary>
        /// 插入方式的提示
        /// </summary>
        private static class Message
        {
            public const string InsertColByPointTip = "依次拾取柱子的插入点，按Esc结束";
            public const string InsertColByZonehTip = "选择定位轴线，在其交点上插入柱子";
        }

        /// <summary>
        /// 界面提示文字
        /// </summary>
        private static class Resource
        {
            public static class RESX
            {
                public static class Message
                {
                    public const string EmptyMessage = "请输入有效的数值";
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // SelfEsc is set before Close, so it is already true when the closing events that
            // Close raises synchronously run.
            this.SelfEsc = true;
            this.Close();
        }
    }
}
