/*
 * Wraps a curve-based element, such as a grid, in order to copy its line sideways in plan.
 * OffSetCoppy builds the shifted curve with M_OffSet and passes it to a GridEvent, together with
 * the original curve, the distance and this wrapper, and then shows that GridEvent. IsGenGrid
 * tests one type-name parameter.
 */
using System;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using WinForms = System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
	public class GenGrid
	{
		#region Fields

		private Element m_ele;
		private Document m_doc;
		private Autodesk.Revit.ApplicationServices.Application m_appsv;
		private Curve m_curve;
		private bool m_IsSimple = true;

		#endregion Fields

		#region Constructors

		public GenGrid(Element ele)
		{
			m_ele = ele;
			m_doc = ele.Document;
			m_appsv = m_doc.Application;
			// Throws for an element without a LocationCurve, because the cast then gives null.
			m_curve = (ele.Location as LocationCurve).Curve;
		}

		#endregion Constructors

		#region Properties

		public string Head { get; set; }
		public Curve Curve
		{
			get { return m_curve; }
		}

		public bool IsSimple { get { return m_IsSimple; } }

		#endregion Properties

		#region Methods

		public void OffSetCoppy(double value, bool isright)
		{
			var offsetCurve = M_OffSet(Curve, value, isright);
			m_IsSimple = true;
			GridEvent event2 = new GridEvent();
			event2.Curve = offsetCurve;
			event2.Value = value;
			event2.OriL = Curve;
			event2.Grid = this;
			event2.IsSimple = IsSimple;
			event2.Show();
		}

		/// <summary>
		/// 创建偏移轴网
		/// </summary>
		/// <param name="value"></param>
		/// <param name="isright"></param>
		private Curve M_OffSet(Curve curve, double value, bool isright)
		{
			
			// Requires a Line: any other curve type makes the cast null, and this line throws.
			XYZ vector = (curve as Line).Direction;
			// Direction × Z points to the right of travel. A line along +X gives (0,-1,0), so
			// isright true moves the copy toward -Y.
			XYZ normal = vector.CrossProduct(XYZ.BasisZ);
			normal = isright ? normal.Normalize() : normal.Normalize().Negate();
			// Scales the unit normal to the offset length; isright picks the side, and a
			// negative value flips it.
			normal = new XYZ(normal.X * value, normal.Y * value, normal.Z * value);
			Transform tt = Transform.CreateTranslation(normal);
			Curve c = curve.CreateTransformed(tt);
			return c;
		}

		public static bool IsGenGrid(Document doc, Element ele)
		{
			// Matches the parameter's display name and its string value exactly as written.
			var param = ele.ParametersMap.get_Item("类型名称");
			if (param == null)
			{
				return false;
			}
			var sa = param.AsString();
			if (sa == "一般轴网")
			{
				return true;
			}
			return false;
		}

		#endregion Methods
	}
}
