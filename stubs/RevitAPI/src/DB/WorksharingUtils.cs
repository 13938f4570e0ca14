// Part of the stand-in for Revit's API: worksharing (element ownership), which needs Revit's central model.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static class WorksharingUtils
    {
        /// <summary>Stand-in: no document here is workshared, so there is nothing to check out.</summary>
        public static ICollection<ElementId> CheckoutElements(Document document, ICollection<ElementId> elementsToCheckout)
        {
            throw new Exceptions.InvalidOperationException("WorksharingUtils.CheckoutElements: the document is not workshared.");
        }
    }
}
