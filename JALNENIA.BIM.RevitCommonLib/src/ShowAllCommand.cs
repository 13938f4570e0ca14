using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class ShowAllCommand : HandleAllCommand
    {
        // unhide all elements
        protected override void HandleElements(UIDocument uidoc, ICollection<ElementId> eleIds)
        {
            var doc = uidoc.Document;

            // Runs before the unhide and delete steps below.
            doc.UnlockAllDocument();

            // Template views are skipped. Each other view gets its own view-scoped collector, and
            // the hide elements from all views are deleted in one call.
            doc.OwnershipFilter()
                .UnHideInView()

                .OfType<View>().Where(v => !v.IsTemplate)
                .SelectMany(v => new FilteredElementCollector(doc, v.Id).OwnershipFilter().DeleteHideElements())
                .DeleteElements(doc);
        }
    }
}
