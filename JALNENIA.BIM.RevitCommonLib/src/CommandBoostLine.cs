#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using LBase;
using LBim.Core;

#endregion // Namespaces

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandBoostLine : RevitCommandBase
    {
        /// <summary>
        /// Draws a rectangle around the picked model line, then deletes repeated detail curves in
        /// the active view tagged with its midpoint.
        /// </summary>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;

            Selection selection = uiDoc.Selection;

            // Cancelling throws inside PickObjects. Only the first picked element is used, and it
            // must be a ModelLine.
            var pickedObjs = selection.PickObjects(ObjectType.Element, "请选择一个模型线");

            if (pickedObjs.Count <= 0)
            {

                return Result.Cancelled;
            }

            using (Transaction trans = new Transaction(doc, "lz加粗底图线"))
            {
                TransactionStatus status = trans.Start();

                List<DetailCurve> detailCurves = new List<DetailCurve>();

                if (status != TransactionStatus.Started)
                {
                    throw new Exception("starts failed.");
                }

                var curView = doc.ActiveView;

                ModelLine modelLine = doc.GetElement(pickedObjs[0].ElementId) as ModelLine;
                if (modelLine == null)
                {
                    return Result.Cancelled;
                }
                Curve pickedCurve = (modelLine.Location as LocationCurve).Curve;
                XYZ startPoint = pickedCurve.GetEndPoint(0);
                XYZ endPoint = pickedCurve.GetEndPoint(1);
                // This is the half-width, perpendicular to the line in plan: at scale 100 it is
                // 100*1.5/304.8, about 0.49.
                XYZ offset = (endPoint - startPoint).Normalize().CrossProduct(XYZ.BasisZ) * (curView.Scale * 1.5 / 304.8);

                XYZ point1 = startPoint + offset;
                XYZ point2 = endPoint + offset;
                XYZ point3 = endPoint - offset;
                XYZ point4 = startPoint - offset;

                LModel.DrawLine(uiDoc, point1, point2);

                LModel.DrawLine(uiDoc, point2, point3);

                LModel.DrawLine(uiDoc, point3, point4);

                LModel.DrawLine(uiDoc, point4, point1);

                // The average of the four corners is the picked line's midpoint. The key is
                // matched as a substring of each curve's LineInfo text.
                string lineName = curView.Id.IntegerValue + "-" +
                                  (point1.X + point2.X + point3.X + point4.X) / 4 + "," +
                                        (point1.Y + point2.Y + point3.Y + point4.Y) / 4;

                new FilteredElementCollector(doc, curView.Id).OfClass(typeof(CurveElement)).ToElements().OfType<DetailCurve>()
                    .Where(v => v.LookupParameter(LCLinePupPropertys.LineInfo)?.AsString()?.ContainsInvariantCultureIgnoreCase(lineName) == true).ToList()
                    .ForEach(v =>
                    {
                        detailCurves.Add(v);
                    });


                // Returning without Commit disposes the transaction, so the four lines just drawn
                // are rolled back.
                if (detailCurves.Count == 0)
                {

                    return Result.Cancelled;
                }



                // At scale 100, rad is about 98.4. A curve whose box centre lies within rad of one
                // already kept is deleted, so the first in collector order survives.
                double rad = curView.Scale * 300 / 304.8;

                List<XYZ> posList = new List<XYZ>();

                foreach (DetailCurve dc in detailCurves)
                {

                    BoundingBoxXYZ dcBoundingBoxXYZ = dc.get_BoundingBox(curView);

                    if (null == dcBoundingBoxXYZ)
                    {
                        continue;
                    }

                    XYZ midPoint = (dcBoundingBoxXYZ.Max + dcBoundingBoxXYZ.Min) / 2;



                    if (posList.Exists(p => p.DistanceTo(midPoint) < rad))
                    {
                        doc.Delete(dc.Id);

                        continue;
                    }

                    posList.Add(midPoint);
                }

                trans.Commit();
                return Result.Succeeded;
            }
        }
        #region my methods

        /// <summary>
        /// Works on coordinates rounded to two decimals and keeps sPnt's Z. When both X values
        /// round equal, the slope divides by zero.
        /// </summary>
        public XYZ GetCenterCircle(XYZ sPnt, XYZ ePnt, double radius)
        {
            var sPntInt = new XYZ(Math.Round(sPnt.X, 2), Math.Round(sPnt.Y, 2), Math.Round(sPnt.Z, 2));
            var ePntInt = new XYZ(Math.Round(ePnt.X, 2), Math.Round(ePnt.Y, 2), Math.Round(ePnt.Z, 2));

            var a = (sPntInt.Y - ePntInt.Y) / (double)(sPntInt.X - ePntInt.X);
            var b = sPntInt.Y - a * sPntInt.X;
            var c = -sPntInt.Y - (1 / (a * a)) * sPntInt.X;
            var d = (1 / (a * a)) - 1;
            var aa = 1 + d * d;
            var bb = 2 * d * c + (2 * (b - sPntInt.Y)) + 2 * sPntInt.X;
            var cc = c * c + sPntInt.X * sPntInt.X + (b - sPntInt.Y) * (b - sPntInt.Y) - radius * radius;
            var vertex1 = ((-bb) + Math.Sqrt(bb * bb - 4 * aa * cc)) / (2 * aa);
            var vertex2 = ((-bb) - Math.Sqrt(bb * bb - 4 * aa * cc)) / (2 * aa);
            var vertex3 = d * vertex1 + c;
            var vertex4 = d * vertex2 + c;

            return new XYZ(vertex1 + vertex2, vertex3 + vertex4, sPnt.Z);
        }
        #endregion
    }
}
