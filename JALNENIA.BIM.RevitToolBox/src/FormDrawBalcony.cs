/*
 * Code-behind for the balcony dialog: it turns the two type combos, the balcony-kind radio buttons
 * and three millimetre text boxes into Revit-ready values that LzBalcony reads while building
 * geometry. Callers fill listWallTypesStr and listFloorTypesStr before the form loads, because
 * Load binds them into the combos. Pressing a balcony-kind button checks it and raises
 * ModalLessEvent. The form clears that event when it closes.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
	public partial class FormDrawBalcony : RevitToolFormBase
	{
		#region Fields

		private List<WallType> m_ListWallTypes;
		private List<FloorType> m_ListFloorTypes;
		private ControlValidator m_ValidatorTb;
		private RevitModalLessEvent m_ModalLessEvent;

		#endregion Fields

		#region Constructors

		public FormDrawBalcony()
		{
			InitializeComponent();
			// This must follow InitializeComponent, which is what creates errorProviderTB. The
			// validator reaches the balcony builders through ValidatorTb.
			ValidatorTb = new ControlValidator(errorProviderTB);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Set this before the form loads: Load binds the list once, and a later assignment does
		/// not rebind the combo.
		/// </summary>
		public List<WallType> listWallTypesStr
		{
			get { return m_ListWallTypes; }
			set { m_ListWallTypes = value; }
		}

		public List<FloorType> listFloorTypesStr
		{
			get { return m_ListFloorTypes; }
			set { m_ListFloorTypes = value; }
		}

		public ControlValidator ValidatorTb
		{
			get { return m_ValidatorTb; }
			private set { m_ValidatorTb = value; }
		}

		/// <summary>
		/// 当前选中的栏杆墙类型
		/// </summary>
		public WallType CurrentSelWallType
		{
			get { return cmbWall.SelectedItem as WallType; }
		}

		/// <summary>
		/// 当前选中的楼板类型
		/// </summary>
		public FloorType CurrentSelFloorType
		{
			get { return cmbFloor.SelectedItem as FloorType; }
		}

		/// <summary>
		/// The buttons are tested in a fixed order and the fallback is 凸边框. That value is returned
		/// both for rdbPath and when no button is checked.
		/// </summary>
		public BalconyType TypeBalcony
		{
			get
			{
				if (rdboffSet.Checked)
				{
					return BalconyType.偏移墙;
				}
				if (rdbbulgy.Checked)
				{
					return BalconyType.凸阳台;
				}
				if (rdbShade.Checked)
				{
					return BalconyType.檐廊式;
				}
				if (rdbConcave.Checked)
				{
					return BalconyType.凹阳台;
				}
				return BalconyType.凸边框;
			}
		}

		/// <summary>
		/// 阳台与墙向外延伸的距离（内部单位）
		/// </summary>
		public double ExtendDis
		{
			get
			{
				double value;
				// A failed parse leaves value at 0, so bad text yields 0 instead of an error. For
				// example, "500" mm converts to about 1.6404 feet, Revit's internal length unit.
				double.TryParse(tbExtendDis.Text, out value);
				return UnitUtils.ConvertToInternalUnits(value, DisplayUnitType.DUT_MILLIMETERS);
			}
		}

		/// <summary>
		/// 阳台栏杆高度（内部单位）
		/// </summary>
		public double HandRailingHeight
		{
			get
			{
				double value;
				double.TryParse(tbHandRailingHeight.Text, out value);
				return UnitUtils.ConvertToInternalUnits(value, DisplayUnitType.DUT_MILLIMETERS);
			}
		}

		/// <summary>
		/// 阳台标高差（内部单位）
		/// </summary>
		public double FloorOffset
		{
			get
			{
				double value;
				// This uses the same parse as ExtendDis, so negative values pass through: the
				// default "-1" becomes about -0.00328 feet and lowers both the floor and the
				// railing walls below the level.
				double.TryParse(tbFloorLevel.Text, out value);
				return UnitUtils.ConvertToInternalUnits(value, DisplayUnitType.DUT_MILLIMETERS);
			}
		}

		public RevitModalLessEvent ModalLessEvent
		{
			get { return m_ModalLessEvent; }
			set { m_ModalLessEvent = value; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// If either list is null or empty, its combo stays unbound and the matching CurrentSel
		/// property returns null. CreatBalcony handles that by using the default floor type or by
		/// skipping the railings.
		/// </summary>
		private void FormDrawBalcony_Load(object sender, EventArgs e)
		{
			BindDataToCmb(cmbWall, listWallTypesStr);
			BindDataToCmb(cmbFloor, listFloorTypesStr);
		}

		private void BindDataToCmb(System.Windows.Forms.ComboBox cmb, List<FloorType> listStr)
		{
			if (listStr == null || listStr.Count == 0)
			{
				return;
			}
			// DisplayMember is set before DataSource so the items show Name from the first
			// binding. Index 0 makes the first type the initial selection.
			cmb.DisplayMember = "Name";
			cmb.DataSource = listStr;
			cmb.SelectedIndex = 0;
		}

		private void BindDataToCmb(System.Windows.Forms.ComboBox cmb, List<WallType> listStr)
		{
			if (listStr == null || listStr.Count == 0)
			{
				return;
			}
			cmb.DisplayMember = "Name";
			cmb.DataSource = listStr;
			cmb.SelectedIndex = 0;
		}

		private void rdbConcave_CheckedChanged(object sender, EventArgs e)
		{
			// Each handler is wired to both MouseHover and MouseDown. Hover passes a plain
			// EventArgs and is ignored here, so only a mouse press checks the button and raises
			// the event.
			if (!(e is System.Windows.Forms.MouseEventArgs))
			{
				return;
			}
			rdbConcave.Checked = true;
			if (ModalLessEvent != null)
			{
				ModalLessEvent.Raise();
			}
		}

		private void rdbbulgy_CheckedChanged(object sender, EventArgs e)
		{
			if (!(e is System.Windows.Forms.MouseEventArgs))
			{
				return;
			}
			rdbbulgy.Checked = true;
			if (ModalLessEvent != null)
			{
				ModalLessEvent.Raise();
			}
		}

		private void rdbShade_CheckedChanged(object sender, EventArgs e)
		{
			if (!(e is System.Windows.Forms.MouseEventArgs))
			{
				return;
			}
			rdbShade.Checked = true;
			if (ModalLessEvent != null)
			{
				ModalLessEvent.Raise();
			}
		}

		private void rdboffSet_CheckedChanged(object sender, EventArgs e)
		{
			if (!(e is System.Windows.Forms.MouseEventArgs))
			{
				return;
			}
			rdboffSet.Checked = true;
			if (ModalLessEvent != null)
			{
				ModalLessEvent.Raise();
			}
		}

		private void rdbPath_CheckedChanged(object sender, EventArgs e)
		{
			if (!(e is System.Windows.Forms.MouseEventArgs))
			{
				return;
			}
			rdbPath.Checked = true;
			if (ModalLessEvent != null)
			{
				ModalLessEvent.Raise();
			}
		}

		private void FormDrawBalcony_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Clearing the reference means none of the form's handlers can raise the event after
			// the form has closed.
			ModalLessEvent = null;
		}

		#endregion Methods
	}
}
