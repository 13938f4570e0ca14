using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 在墙上绘制门窗：窗体中选门或窗、族类型、定位方式、距离和底高度，再依次点击墙，Esc结束。
    /// 顺序点墙：放在点击处，距离大于0时放在离较近墙端该距离处；墙中/墙等分：按数量等分墙（数量为0时放在墙中）。
    /// 轴线定位的方式需点选轴线。
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandDrawDoorWindows : RevitCommandBase
    {
        /// <summary>
        /// Revit lengths are in feet: 900 mm × 1/304.8 ≈ 2.953 ft.
        /// </summary>
        private const double MmToFeet = 1 / 304.8;

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            var form = new DrawDoorWindowForm(commandData.Application) { Cmdobject = this };
            form.Show();
            try
            {
                // Walls are picked one after another until Esc. The cancel exception ends the
                // command as Succeeded. Each wall has its own transaction, so walls already done
                // stay when a later pick fails.
                while (true)
                {
                    Reference reference = uiDoc.Selection.PickObject(ObjectType.Element, new SelectionFilterElement(BuiltInCategory.OST_Walls), form.lblTip.Text);
                    // Only Dingwei 4 and -1 are handled here. Any other value ends the command as
                    // Failed after a wall was picked.
                    if (form.Dingwei != 4 && form.Dingwei != -1)
                    {
                        message = "该定位方式需点选轴线";
                        return Result.Failed;
                    }
                    FamilySymbol symbol = form.UserSelSymbol;
                    if (symbol == null)
                    {
                        message = "请选择门窗类型";
                        return Result.Failed;
                    }
                    Wall wall = (Wall)doc.GetElement(reference);
                    Curve curve = ((LocationCurve)wall.Location).Curve;
                    using (Transaction trans = new Transaction(doc, form.IsDoor ? "绘制门" : "绘制窗"))
                    {
                        trans.Start();
                        if (form.Dingwei == 4)
                        {
                            Place(doc, wall, symbol, PointOnWall(curve, reference.GlobalPoint, form.UserInputDist * MmToFeet), form.UserInputHeight * MmToFeet);
                        }
                        else
                        {
                            // The count is at least 1, and points sit at parameters i/(count+1).
                            // For example, a count of 3 gives 0.25, 0.5 and 0.75, and a count of 0
                            // gives the midpoint 0.5.
                            int count = Math.Max(1, form.Number);
                            for (int i = 1; i <= count; i++)
                            {
                                Place(doc, wall, symbol, curve.Evaluate((double)i / (count + 1), true), form.UserInputHeight * MmToFeet);
                            }
                        }
                        trans.Commit();
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            finally
            {
                // Closes the modeless form on every exit, including the Failed returns.
                form.Close();
            }
        }

        /// <summary>
        /// 点击处在墙线上的投影；距离大于0时取离较近墙端该距离的点
        /// </summary>
        private static XYZ PointOnWall(Curve curve, XYZ picked, double distance)
        {
            XYZ onWall = curve.Project(picked).XYZPoint;
            if (distance <= 0)
            {
                return onWall;
            }
            XYZ start = curve.GetEndPoint(0), end = curve.GetEndPoint(1);
            bool nearStart = onWall.DistanceTo(start) <= onWall.DistanceTo(end);
            // The offset runs along the straight line between the wall ends, from the nearer end.
            // It is not limited to the wall length.
            return nearStart ? start + (end - start).Normalize() * distance : end + (start - end).Normalize() * distance;
        }

        private static void Place(Document doc, Wall wall, FamilySymbol symbol, XYZ point, double bottomHeight)
        {
            // The bottom height is added to the Z of the point on the wall line.
            doc.Create.NewFamilyInstance(new XYZ(point.X, point.Y, point.Z + bottomHeight), symbol, wall, StructuralType.NonStructural);
        }
    }
}
