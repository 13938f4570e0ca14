using System.Linq;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using JALNENIA.BIM;
using JALNENIA.BIM.RevitCommonLib;
namespace JALNENIA.BIM.RevitCommonLib
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandSeriatimPunch : RevitCommandBase
    {
        /// <summary>
        /// 两个开洞选项，在各次运行之间保留
        /// </summary>
        private static bool largeroomByOpenFlag;

        private static bool slabRoomBaseFlag;

        /// <summary>
        /// 批量开洞切割构件
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var doc = commandData.Application.ActiveUIDocument.Document;
            var uiDoc = commandData.Application.ActiveUIDocument;

            try
            {
                var frm = new InputForm(uiDoc, commandData.Application);
                // Candidates are generic-model family instances, and only those whose name equals
                // the literal below go into the MEP context.
                var sel=new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance))
                        .WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_GenericModel)).ToList();
                frm.cb_Type.Items.Clear();
                frm.AddMEPContext(sel.Where(element=>element.Name=="INS-SYSTEM-BASEPOINT-开洞").ToList());   
                // Takes pipes from the current selection, skipping those whose parameter holds the
                // excluded value. Pipes without the parameter are kept.
                frm.AddModelContext(uiDoc.Selection.Elements
                    .OfType<Pipe>().Where(ele => 
                        (ele.LookupParameter("管道类型")==null||ele.LookupParameter("管道类型").AsString()!="预制管")));
                frm.largeroomByOpenFlag = largeroomByOpenFlag;
                frm.slabRoomBaseFlag = slabRoomBaseFlag;
                // Modal, so Execute returns only after the form closes. Only Revit's
                // InvalidOperationException is caught.
                frm.ShowDialog();

                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException tex)
            {
                TaskDialog.Show("Revit", tex.Message);
                return Result.Failed;
            }
        }


    }
}
