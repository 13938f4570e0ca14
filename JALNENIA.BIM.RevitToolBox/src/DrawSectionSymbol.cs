using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Creates a detail view named after the active view, places it on the active sheet and then
    /// tries to bring a window with that name to the front.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class DrawSectionSymbol : RevitCommandBase
    {
        private UIDocument uiDoc;
        private UIApplication uiApp;

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                uiApp = commandData.Application;
                uiDoc = uiApp.ActiveUIDocument;

                Document doc = uiDoc.Document;

                // Stops before any transaction starts when a detail view already has the active view's
                // name, so no model change is made in that case.
                if (!CheckIsRepetitive(doc.ActiveView.Name)) return Result.Failed;

                // CreateViewSection returns null when there is no active view, and reading
                // .Document on that null throws, which the catch below turns into Result.Failed.
                Document viewDoc = CreateViewSection(doc.ActiveView.Name).Document;
                string name = viewDoc.ActiveView.Name;

                Window findWindow = new Window();
                findWindow.Title = name;
                int mwid1;
                OpenIt.BringToShow(findWindow, out mwid1);

                return Result.Succeeded;
            }
            catch (Exception ex) 
            { 
                message = ex.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// 检查视图是否重复
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckIsRepetitive(string name)
        {
            // Any exception during the view scan is treated as "duplicate" and returns false, so
            // the command fails without a message box.
            try
            {
                FilteredElementCollector Collector = new FilteredElementCollector(this.uiDoc.Document);
                Collector.OfClass(typeof(ViewSection));

                IList<Element> viewElements = Collector.ToElements();
                ViewSection viewSheet = null;
                foreach (Element element in viewElements)
                {
                    // The collector is filtered to ViewSection, so this cast is expected to succeed
                    // for every element.
                    viewSheet = element as ViewSection;
                    if (viewSheet.Name == name)
                    {
                        TipMessageBox.Show("引用视图已经存在不能重复创建", false);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 创建视图
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewSection CreateViewSection(string name)
        {
            // Uses the document held by OperateView rather than uiDoc.Document, so both must refer
            // to the same document for the sheet cast below to hold.
            Document doc = OperateView.doc;
            View view = doc.ActiveView;

            if (view == null)
            {
                TipMessageBox.Show("当前不是立面视图！", false);
                return null;
            }

            ViewFamilyType View_Section = null;
            Transaction transaction = new Transaction(doc, "新建立面");
            transaction.Start();

            // Collects the view family types of the detail view family.
            var viewSections = from element in new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType))
                               let type = element as ViewFamilyType
                               where type.ViewFamily == ViewFamily.Detail
                               select type;
            // First() throws when no detail view type exists, which ends the command with that
            // exception while the transaction is still open.
            View_Section = viewSections.First();
       

            ViewSheet widthHeightView;

            // The cast throws when the active view is not a sheet, so this command only works when
            // a sheet is active.
            widthHeightView = (ViewSheet)uiDoc.ActiveView;


            ViewSection viewSection = ViewSection.CreateDetail(doc, View_Section.Id, new BoundingBoxXYZ());

            if (view != null)
            {
                // Copies the active view's scale so the new detail view is drawn at the same
                // scale.
                viewSection.Scale = view.Scale;
            }

            // Places the new view on the active sheet with its centre at the sheet origin.
            Viewport.Create(doc, widthHeightView.Id, viewSection.Id, XYZ.Zero);


            // Renaming is done after placement and before commit, so a name clash fails the whole
            // transaction.
            viewSection.Name = name;
            transaction.Commit();

            return viewSection;
        }
    }
}
