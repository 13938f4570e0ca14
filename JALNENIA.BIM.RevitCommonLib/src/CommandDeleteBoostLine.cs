#region Namespaces
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LBase;
using LEE.Util;

#endregion // Namespaces

namespace JALNENIA.BIM.RevitCommonLib
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandDeleteBoostLine : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;

            var lzDetailCurve = new FilteredElementCollector(doc)
                .WherePasses(CommonFilters.DetailCurve.Filter);

            // Returns quietly when any detail curve's Name parameter contains this text; otherwise
            // it only shows a message. Nothing is deleted here.
            if (lzDetailCurve.ToElements().Any(v => v.LookupParameter("Name")?.AsString()?.ContainsInvariantCultureIgnoreCase("用户详图线") == true))
            {
                return Result.Succeeded;
            }
            MessageBox.Show("该命令不适合本版本！");
            return Result.Succeeded;

        }

        #region my methods

        /// <summary>
        /// Deletes every element passed in, in one transaction. Call it with no other transaction
        /// open.
        /// </summary>
        public void DeleteBoostLine(Document doc, string lzBoostLineInfo, List<Element> lzBoosLines)
        {
            using (Transaction subTransaction = new Transaction(doc, "delete boost lines."))
            {
                subTransaction.Start();
                lzBoosLines.ForEach(v =>
                {
                    doc.Delete(v.Id);
                });
                subTransaction.Commit();
            }
        }

        /// <summary>
        /// Uses a case-insensitive substring match, so a key that prefixes another also matches:
        /// "12-3" matches "12-30". Matches are appended to both lists.
        /// </summary>
        public List<DetailCurve> GetDetailCurves(Document document, string lzBoostLineInfo, List<Element> lzBoosLines)
        {
            var lzDetailCurve = new FilteredElementCollector(document).WherePasses(CommonFilters.DetailCurve.Filter);

            List<DetailCurve> detailCurves = new List<DetailCurve>();

            lzDetailCurve.ToElements()
                .Where(v => v.LookupParameter(LCLinePupPropertys.LineInfo)?.AsString()?.ContainsInvariantCultureIgnoreCase(lzBoostLineInfo) == true)
                   .ToList().ForEach(p =>
                       {
                           detailCurves.Add(p as DetailCurve);
                           lzBoosLines.Add(p);
                       }
                   );
            return detailCurves;
        }
        #endregion
    }
}
