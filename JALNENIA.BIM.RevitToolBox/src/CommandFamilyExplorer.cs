namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using JALNENIA.BIMPlat.Forms.Ctrl;
    using JALNENIA.BIM.RevitCommonLib;

    /// <summary>
    /// 族浏览器
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandFamilyExplorer : RevitCommandBase
    {

        #region   公有属性

        /// <summary>
        /// Can only be set from outside, and must be set before Execute to affect the search. When
        /// it is never set, null is passed to the search.
        /// </summary>
        public string SearchKey
        {
            private get { return searchKey; }
            set { searchKey = value; }
        }
        /// <summary>
        /// Follows the same rule as SearchKey. Null means no mode was chosen.
        /// </summary>
        public SearchMode? SearchMode
        {
            private get { return searchMode; }
            set { searchMode = value; }
        }

        #endregion


        /// <summary>
        /// 搜索Key值
        /// </summary>
        private string searchKey;
        /// <summary>
        /// 搜索类型
        /// </summary>
        private SearchMode? searchMode;

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var uiApp = commandData.Application;
            var doc = uiApp.ActiveUIDocument.Document;

            var familyForm = new FamilyExplorerForm();
            familyForm.Show();
            familyForm.ProcessSearch(SearchKey, SearchMode);
            familyForm.Focus();

            return Result.Succeeded;
        }

        /// <summary>
        /// The command is enabled only when an active document holds at least one element in the
        /// rooms category.
        /// </summary>
        public override bool IsCommandAvailable(UIApplication applicationData,
            CategorySet selectedCategories)
        {
            if (applicationData.ActiveUIDocument == null)
                return false;
            Document document = applicationData.ActiveUIDocument.Document;
            if (document == null)
                return false;
            FilteredElementCollector filteredElementCollector =
                new FilteredElementCollector(document);
            return filteredElementCollector.OfCategory(BuiltInCategory.OST_Rooms).Count<Element>() > 0;
        }
    }
}
