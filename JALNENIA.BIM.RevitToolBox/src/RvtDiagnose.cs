/*
 * Debug helpers. One draws a cross of two detail lines at a point in the active view; the other
 * sends an object's text through LzMsgManager.ConvertFilePath to LzDebug.Print.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using JALNENIA.BIM.RevitCommonLib;

using WinForms = System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
	public class RvtDiagnose
	{
		#region Methods

		public static void PrintXAtPoint(Document doc, XYZ point, double length = 500)
		{
			DetailCurve curCurve = null;
			XYZ p1 = new XYZ(point.X - length, point.Y, point.Z);
			XYZ p2 = new XYZ(point.X + length, point.Y, point.Z);
			Line line = Line.CreateBound(p1, p2);
			XYZ p3 = new XYZ(point.X, point.Y - length, point.Z);
			XYZ p4 = new XYZ(point.X, point.Y + length, point.Z);
			Line line2 = Line.CreateBound(p3, p4);
			using (Transaction ts = new Transaction(doc))
			{
				ts.Start("create error");
				curCurve = doc.Create.NewDetailCurve(doc.ActiveView, line);
				curCurve = doc.Create.NewDetailCurve(doc.ActiveView, line2);
				ts.Commit();
			}
		}
		public static void Print(object obj)
		{
			// obj must not be null, because ToString is called on it directly.
			LzDebug.Print(LzMsgManager.ConvertFilePath(obj.ToString()));
		}
		#endregion Methods
	}
}
