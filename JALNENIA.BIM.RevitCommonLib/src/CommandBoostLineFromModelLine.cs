#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using LBase;
using Autodesk.Revit.DB.ExtensibleStorage;


#endregion // Namespaces

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public partial class CommandBoostLineFromModelLine : RevitCommandBase
    {
        /// <summary>
        /// Identifies the extensible storage schema; changing it leaves entities saved under the
        /// old GUID unreadable here.
        /// </summary>
        public static Guid GUID = new Guid("{85A20A03-BCAA-4619-B796-17B6BCD944CA}");

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            View view = uiDoc.Document.ActiveView;           
            List<DetailCurve> detailCurves = new List<DetailCurve>();
            Selection selection = uiDoc.Selection;
            List<XYZ> posList = new List<XYZ>();

            try
            {
                // Runs inside the try block, so a cancelled pick or a non-ModelLine element
                // returns Failed.
                var pickedObjs = selection.PickObjects(ObjectType.Element,"请选择一个模型线");
                ModelLine modelLine = (ModelLine)uiDoc.Document.GetElement(pickedObjs[0].ElementId);
                XYZ startPoint = (modelLine.Location as LocationCurve).Curve.GetEndPoint(0);
                XYZ endPoint = (modelLine.Location as LocationCurve).Curve.GetEndPoint(1);
                using (Transaction trans = new Transaction(view.Document, "加粗底图线"))
                {
                    trans.Start();
                    // CreateBoostLines fills detailCurves with the short original curves it
                    // doubled. The loop then deletes any curve whose box centre lies within 0.01
                    // of one already kept.
                    CreateBoostLines(uiDoc, detailCurves, startPoint, endPoint);
                    foreach (DetailCurve dc in detailCurves)
                    {

                        BoundingBoxXYZ dcBoundingBoxXYZ = dc.get_BoundingBox(view);
                        if (null == dcBoundingBoxXYZ)
                        {
                            continue;
                        }

                        XYZ midPoint = (dcBoundingBoxXYZ.Max + dcBoundingBoxXYZ.Min) / 2;

                        if (posList.Exists(p => p.DistanceTo(midPoint) < 0.01))
                        {
                            view.Document.Delete(dc.Id);
                            continue;
                        }
                        posList.Add(midPoint);
                    }
                    trans.Commit();
                }
                // Keeps the line information of the curves that stayed in their extensible storage.
                var kept = detailCurves.Where(dc => dc.IsValidObject).ToList();
                if (kept.Count > 0)
                    SaveExternalData(kept);
            }
            catch
            {
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        #region my methods

        /// <summary>
        /// Registers the schema once per session, then copies each curve's Comments text into it.
        /// Needs a non-empty list, and opens its own transaction, so no other transaction may be
        /// open.
        /// </summary>
        public static void SaveExternalData(List<DetailCurve> detailCurves)
        {
            if (!Schema.ListSchemas().Any(v => v.GUID == GUID))
            {
                // Build a new schema for this simple storage class
                SchemaBuilder builder = new SchemaBuilder(GUID);
                builder.SetSchemaName("LzBoostLineInfoSchema");

                // Allow write access to everyone.   
                builder.SetReadAccessLevel(AccessLevel.Public).SetWriteAccessLevel(AccessLevel.Public).AddSimpleField("LzBoostLineInfo", typeof(string));

                // Create the schema
                Schema schema = builder.Finish();
            }

            Schema result = Schema.Lookup(GUID);
            using (Transaction t = new Transaction(detailCurves[0].Document))
            {
                t.Start("Save boost line data");
                detailCurves.ForEach(delegate (DetailCurve detailCurve)
                {
                    Entity ext = new Entity(result);
                    Field lzBoostLineInfo = result.GetField("LzBoostLineInfo");
                    ext.Set(lzBoostLineInfo,detailCurve.LookupParameter("Comments").AsString());
                    detailCurve.SetEntity(ext);
                });
                t.Commit();
            }
        }

        private static double CreateBoostLines(UIDocument uiDoc, List<DetailCurve> detailCurves, XYZ startPoint, XYZ endPoint)
        {
            View curView = uiDoc.ActiveView;
            XYZ[] lineArr;
            XYZ vecToRight;

            rectBoardByTwoPoints(startPoint, endPoint, out lineArr, out vecToRight);

            // With four points, edge 3 wraps back to point 0. lineArr must hold at least four
            // points.
            Line[] lines = Enumerable.Range(0, 4).Select(i =>
            {
                var j = i + 1;
                return Line.CreateBound(lineArr[i], lineArr[j == lineArr.Length ? 0 : j]);
            }).ToArray();

            // process detail curves in current view
            var curViewDetailCurveCollector = new FilteredElementCollector(uiDoc.Document)
                .OfClass(typeof(CurveElement));

            // The distance tolerance below is width/50: 4 at scale 200, 6 at 300 and 8 at any
            // other scale.
            double width = 400;
            switch (uiDoc.ActiveView.Scale)
            {
                case 200: width = 200; break;
                case 300: width = 300; break;
                default: width = 400; break;
            }


            // Only detail curves owned by the active view and shorter than 0.1 are candidates.
            foreach (DetailCurve dCurve in from e in curViewDetailCurveCollector.ToElements().OfType<DetailCurve>()
                                           where (e.OwnerViewId == curView.Id) && (Math.Abs((e.GeometryCurve.GetEndPoint(0) - e.GeometryCurve.GetEndPoint(1)).GetLength()) < 0.1)
                                           select e)
            {
                double minDistance = Open.IntersectionOfLines.CalGeoDistance(lines, dCurve.GeometryCurve);

                if (minDistance > width / 50)
                    continue;
                // Each candidate gets two new copies shifted by plus and minus vecToRight. The
                // original is only collected.
                Line rCurve = Line.CreateBound(dCurve.GeometryCurve.GetEndPoint(0).Add(vecToRight)
                    , dCurve.GeometryCurve.GetEndPoint(1).Add(vecToRight));

                Line lCurve = Line.CreateBound(dCurve.GeometryCurve.GetEndPoint(0).Subtract(vecToRight)
                    , dCurve.GeometryCurve.GetEndPoint(1).Subtract(vecToRight));

                uiDoc.Document.Create.NewDetailCurve(curView, rCurve);
                uiDoc.Document.Create.NewDetailCurve(curView, lCurve);
                detailCurves.Add(dCurve);
            }
            // The caller ignores this value.
            double scale = uiDoc.ActiveView.Scale * 1.5 / 304.8;
            return scale;

        }
        #endregion
    }
}
