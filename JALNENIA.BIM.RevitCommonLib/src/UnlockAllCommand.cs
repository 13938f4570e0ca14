using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class UnlockAllCommand : HandleAllCommand
    {
        //unlock all elements 
        protected override void HandleElements(UIDocument uidoc, ICollection<ElementId> eleIds)
        {
            var doc = uidoc.Document;

            doc.UnlockAllDocument();

            // The filter runs again after UnlockAllDocument instead of reusing eleIds, and each id
            // is unlocked and taken over one at a time.
            doc.OwnershipFilter()
               .ForEach(id => doc.UnlockTakeOwner(id));
        }
    }
}
