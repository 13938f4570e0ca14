/*
 * Registers a Revit external command whose Execute builds a UIApplication from the command data
 * and returns Succeeded without changing the model. Whether the command is available is left to
 * RevitCommandBase.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Manual transaction mode: model changes in Execute need their own Transaction.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class GridYSet : RevitCommandBase
    {
        /// <summary>
        /// Returns Succeeded without changing the model.
        /// </summary>
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            Autodesk.Revit.ApplicationServices.Application app = cmdData.Application.Application;
            // The new wrapper is built on the same Application that cmdData.Application already
            // wraps.
            UIApplication uiApp = new UIApplication(app);

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Passes the application and the selected categories straight to the base rule, so this
        /// command is enabled exactly when the base class enables it.
        /// </summary>
        public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return base.IsCommandAvailable(applicationData, selectedCategories);
        }
    }
}
