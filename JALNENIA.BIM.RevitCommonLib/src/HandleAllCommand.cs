using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public abstract class HandleAllCommand : RevitCommandBase
    {
        protected static readonly string SELECTION_SETS = AppDomain.CurrentDomain.BaseDirectory + "JALNENIA BIM Popup Command Ecosystem.xml";

        // get all elements
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Any exception from collecting or handling elements becomes a Failed result with a
            // fixed message, so the exception's own text is not passed back to Revit.
            try
            {
                var uidoc = commandData.Application.ActiveUIDocument;

                var elementIds = uidoc.Document.OwnershipFilter().ToElementIds();

                HandleElements(uidoc, elementIds);

                return Result.Succeeded;
            }
            catch
            {
                message = Str.HandleElements_Failed;
                return Result.Failed;
            }
        }

        /// <summary>
        /// eleIds holds the ids OwnershipFilter returned before any handling began.
        /// </summary>
        protected abstract void HandleElements(UIDocument uidoc, ICollection<ElementId> eleIds);

    }
}
