/*
 * Lets the user pick mullion types for a curtain wall's horizontal and vertical grid lines and for
 * its four boundary edges. On Load, the families given to the constructor fill all six combos, one
 * group per family with that family's types as items. The X and Y combos are preset to the types
 * the wall's grid lines already use, and the boundary combos default to those. Apply stores the
 * four boundary choices in fields and asks OperateCurtainData to set the wall's mullions from the
 * X and Y choices. It raises SetMullionTypeEvent when that call succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Dialog that chooses mullion types for the inner grid lines (X and Y) and for the four
    /// boundary edges.
    /// </summary>
    public class DesignMullionForm : RevitToolFormBase
    {
        /// <summary>
        /// No arguments are passed, so subscribers read the chosen types from the properties below.
        /// </summary>
        public delegate void SetMullionTypeHandler();

        /// <summary>
        /// Load adds one combo group per family in this list's order, so SetGrpcmbIndex can use a
        /// family's list index as the combo group index.
        /// </summary>
        private List<Family> m_mullionFamilies;
        /// <summary>
        /// Provides the current grid mullion types and line counts, and receives SetRevitMullions
        /// on Apply.
        /// </summary>
        private OperateCurtainData m_operateCurtainData;
        /// <summary>
        /// The four boundary types live in fields, so their getters return the last stored value,
        /// not the live combo selection.
        /// </summary>
        private MullionType m_leftMullionType;
        private MullionType m_rightMullionType;
        private MullionType m_upMullionType;
        private MullionType m_downMullionType;

        /// <summary>
        /// Raised only after SetRevitMullions reports Succeeded; nothing is raised on failure.
        /// </summary>
        public event SetMullionTypeHandler SetMullionTypeEvent;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnExit;
        private GroupCombo grpcmbXMullionType;
        private GroupCombo grpcmbYMullionType;
        private GroupCombo grpcmbLeftMullionType;
        private System.Windows.Forms.Label lbHorizo;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Label lbVerticalMullion;
        private System.Windows.Forms.Label lbLeftMullion;
        private System.Windows.Forms.Label lbRightMulllion;
        private GroupCombo grpcmbRightMullionType;
        private System.Windows.Forms.Label lbUpMullion;
        private GroupCombo grpcmbUpMullionType;
        private System.Windows.Forms.Label lbDownMullion;
        private GroupCombo grpcmbDownMullionType;
        private System.Windows.Forms.GroupBox grpBoundMullion;

        /// <summary>
        /// These return null before Load has run, or when the stored selection is not a
        /// MullionType.
        /// </summary>
        public MullionType LeftMullionType { get { return m_leftMullionType; } }
        public MullionType RightMullionType { get { return m_rightMullionType; } }
        public MullionType UpMullionType { get { return m_upMullionType; } }
        public MullionType DownMullionType { get { return m_downMullionType; } }

        /// <summary>
        /// Unlike the boundary types, these read the combo on every access. The as cast yields null
        /// when the selection is not a MullionType, so callers must handle null.
        /// </summary>
        public MullionType XMullionType { get { return GroupCmb.GetSelectedObject(this.grpcmbXMullionType) as MullionType; } }
        public MullionType YMullionType { get { return GroupCmb.GetSelectedObject(this.grpcmbYMullionType) as MullionType; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DesignMullionForm()
        {
            // Keeps the family list non-null so Load can iterate it.
            m_mullionFamilies = new List<Family>();
            InitializeUI();
        }

        /// <summary>
        /// 构造函数;
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DesignMullionForm(List<Family> mullionFamilies, OperateCurtainData operateCurtainData, List<GridLine2D> boundLine2d)
        {
            // A null family list becomes empty, which leaves every combo without groups.
            m_mullionFamilies = mullionFamilies ?? new List<Family>();
            m_operateCurtainData = operateCurtainData;
            InitializeUI();
        }

        /// <summary>
        /// 初始化界面;
        /// </summary>
        private void InitializeUI()
        {
            // Dispose releases this container.
            this.components = new System.ComponentModel.Container();
            this.helpProvider1 = new HelpProvider();
            this.Text = "竖梃设计";
            this.ClientSize = new System.Drawing.Size(360, 420);
            this.lbHorizo = new Label { Name = "lbHorizo", Text = "横向竖梃", Location = new System.Drawing.Point(12, 16), AutoSize = true };
            this.grpcmbXMullionType = new GroupCombo { Name = "grpcmbXMullionType", Location = new System.Drawing.Point(110, 12), Width = 230 };
            this.lbVerticalMullion = new Label { Name = "lbVerticalMullion", Text = "竖向竖梃", Location = new System.Drawing.Point(12, 76), AutoSize = true };
            this.grpcmbYMullionType = new GroupCombo { Name = "grpcmbYMullionType", Location = new System.Drawing.Point(110, 72), Width = 230 };
            // The boundary combos sit inside this group box, so their locations are relative to
            // it.
            this.grpBoundMullion = new GroupBox { Text = "边界竖梃", Location = new System.Drawing.Point(6, 130), Size = new System.Drawing.Size(346, 245) };
            this.lbLeftMullion = new Label { Text = "左边界", Location = new System.Drawing.Point(8, 24), AutoSize = true };
            this.grpcmbLeftMullionType = new GroupCombo { Name = "grpcmbLeftMullionType", Location = new System.Drawing.Point(104, 20), Width = 230 };
            this.lbRightMulllion = new Label { Text = "右边界", Location = new System.Drawing.Point(8, 80), AutoSize = true };
            this.grpcmbRightMullionType = new GroupCombo { Name = "grpcmbRightMullionType", Location = new System.Drawing.Point(104, 76), Width = 230 };
            this.lbUpMullion = new Label { Text = "上边界", Location = new System.Drawing.Point(8, 136), AutoSize = true };
            this.grpcmbUpMullionType = new GroupCombo { Name = "grpcmbUpMullionType", Location = new System.Drawing.Point(104, 132), Width = 230 };
            this.lbDownMullion = new Label { Text = "下边界", Location = new System.Drawing.Point(8, 192), AutoSize = true };
            this.grpcmbDownMullionType = new GroupCombo { Name = "grpcmbDownMullionType", Location = new System.Drawing.Point(104, 188), Width = 230 };
            this.grpBoundMullion.Controls.AddRange(new Control[] { lbLeftMullion, grpcmbLeftMullionType, lbRightMulllion, grpcmbRightMullionType,
                lbUpMullion, grpcmbUpMullionType, lbDownMullion, grpcmbDownMullionType });
            this.btnApply = new Button { Name = "btnApply", Text = "应用", Location = new System.Drawing.Point(190, 385), Width = 75 };
            this.btnExit = new Button { Name = "btnExit", Text = "关闭", Location = new System.Drawing.Point(271, 385), Width = 75 };
            this.Controls.AddRange(new Control[] { lbHorizo, grpcmbXMullionType, lbVerticalMullion, grpcmbYMullionType, grpBoundMullion, btnApply, btnExit });
            this.btnApply.Click += btnApply_Click;
            this.btnExit.Click += btnExit_Click;
            // The combos are filled in Load, so the document data is read when the form is about
            // to show.
            this.Load += DesignMullionForm_Load;
            this.FormClosed += DesignMullionForm_FormClosed;
        }

        private void DesignMullionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Boundary choices are captured only here, so the four boundary properties change only
            // on Apply.
            m_leftMullionType = GroupCmb.GetSelectedObject(this.grpcmbLeftMullionType) as MullionType;
            m_rightMullionType = GroupCmb.GetSelectedObject(this.grpcmbRightMullionType) as MullionType;
            m_upMullionType = GroupCmb.GetSelectedObject(this.grpcmbUpMullionType) as MullionType;
            m_downMullionType = GroupCmb.GetSelectedObject(this.grpcmbDownMullionType) as MullionType;
            // 墙上的网格线按所选类型换竖梃, 设计窗口随后按墙重画
            if (m_operateCurtainData.SetRevitMullions(XMullionType, YMullionType) == EnumRvtResult.Succeeded)
            {
                SetMullionTypeEvent?.Invoke();
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DesignMullionForm_Load(object sender, EventArgs e)
        {
            // 族为分组, 其类型为子项
            var infos = new List<GroupComboInfo>();
            // Each family becomes one group. Each of its symbol ids is looked up in the family's
            // own document and stored as an item Tag, which SelectMullionType later compares by
            // Id.
            foreach (var family in m_mullionFamilies)
            {
                var info = new GroupComboInfo();
                info.Group.Id = family.Id;
                info.Group.Name = family.Name;
                foreach (ElementId typeId in family.GetFamilySymbolIds())
                {
                    Element mullionType = family.Document.GetElement(typeId);
                    info.List.Add(new ExGroupComboItem { Name = mullionType.Name, Tag = mullionType });
                }
                infos.Add(info);
            }
            // All six combos get adapters over the same infos list, so every combo offers the same
            // groups in the same order.
            foreach (var combo in new[] { grpcmbXMullionType, grpcmbYMullionType, grpcmbLeftMullionType, grpcmbRightMullionType, grpcmbUpMullionType, grpcmbDownMullionType })
            {
                combo.SetDataAdapter(new GroupComboDataAdapter(infos));
            }
            // 列出幕墙的网格线数与其现有竖梃类型
            int uCount, vCount;
            // The out counts go into the labels; with uCount 3 the horizontal label reads
            // 横向竖梃(3条).
            MullionType xType = m_operateCurtainData.GetGridMullionType(true, out uCount);
            MullionType yType = m_operateCurtainData.GetGridMullionType(false, out vCount);
            lbHorizo.Text = "横向竖梃(" + uCount + "条)";
            lbVerticalMullion.Text = "竖向竖梃(" + vCount + "条)";
            SelectMullionType(grpcmbXMullionType, xType);
            SelectMullionType(grpcmbYMullionType, yType);
            // Must run after the X and Y combos are set, because it copies their selections as the
            // boundary defaults.
            InitializeBoundMullionType();
        }

        private void InitializeBoundMullionType()
        {
            // 边界默认随内部竖梃: 左右同竖向, 上下同横向
            m_leftMullionType = m_rightMullionType = YMullionType;
            m_upMullionType = m_downMullionType = XMullionType;
            // If a type is null or belongs to none of the families, its combo keeps its current
            // selection, while the field still holds that type or null.
            SelectMullionType(grpcmbLeftMullionType, m_leftMullionType);
            SelectMullionType(grpcmbRightMullionType, m_rightMullionType);
            SelectMullionType(grpcmbUpMullionType, m_upMullionType);
            SelectMullionType(grpcmbDownMullionType, m_downMullionType);
        }

        /// <summary>
        /// 根据幕墙竖梃类型,获得对应的下拉框选项;
        /// </summary>
        /// <param name="mullionType">幕墙竖梃类型;</param>
        private int SetGrpcmbIndex(MullionType mullionType)
        {
            // Returns the index of the first family whose symbols include the type, or -1 for null
            // or no match; a type from the second family in the list gives 1.
            return mullionType == null ? -1 : m_mullionFamilies.FindIndex(f => f.GetFamilySymbolIds().Contains(mullionType.Id));
        }

        /// <summary>
        /// 下拉框选中该竖梃类型(类型为空或不在族中则不变)
        /// </summary>
        private void SelectMullionType(GroupCombo groupCombo, MullionType mullionType)
        {
            int index = SetGrpcmbIndex(mullionType);
            // A negative index means no family matched, so the combo is left unchanged.
            if (index < 0)
            {
                return;
            }
            // The group index is set first; then the CmbSubItem item whose Tag element has the
            // same Id is chosen, and First throws if none matches.
            groupCombo.SelectedIndex = index;
            groupCombo.CmbSubItem.SelectedItem = groupCombo.CmbSubItem.Items.Cast<ExGroupComboItem>().First(i => ((Element)i.Tag).Id == mullionType.Id);
        }

        /// <summary>
        /// Components are freed only on explicit disposal and before the base class releases the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
