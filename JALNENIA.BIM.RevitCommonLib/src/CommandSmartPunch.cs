using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

using View = Autodesk.Revit.DB.View;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Revit 智能开洞功能根命令
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandSmartPunch : RevitCommandBase
    {
        /// <summary>
        /// Held in fields because the FormClosed and ViewActivated handlers use them after Execute
        /// has returned.
        /// </summary>
        private PunchForm _frm;
        private PunchBusinessLogic _pbl;

        /// <summary>
        /// 碰撞检查方式和是否合并洞口，在各次运行之间保留
        /// </summary>
        private static int selectedHit;
        private static bool isConsolidateOpening;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var uiDoc = commandData.Application.ActiveUIDocument;
            _pbl = new PunchBusinessLogic();
            _pbl.UiDocument = uiDoc;
            _frm = new PunchForm(commandData.Application);
            _frm.AddMEPViewContext();
            // The form starts from the values currently held in selectedHit and
            // isConsolidateOpening.
            _frm.HitBehaviorMode = selectedHit;
            _frm.isConsolidateOpening = isConsolidateOpening;
            // The form is modeless, so the locating work runs through an external event, in
            // Revit's API context, after the form has closed.
            _frm.RvtModLessEvent = new RevitModalLessEvent(uiDoc, uiApp =>
                {
                    uiApp.ViewActivated -= Application_ViewActivated;
                    LocateElements(uiApp);
                });
            _frm.FormClosed += (s, e) =>
                {
                    selectedHit = _frm.HitBehaviorMode;
                    isConsolidateOpening = _frm.isConsolidateOpening;
                    _frm.RvtModLessEvent.CallCommand(0);
                };
            // Subscribed on every run and removed when a view of another type becomes active or
            // when the work of the closed form runs.
            commandData.Application.ViewActivated += Application_ViewActivated;
            // Show is modeless, so Succeeded is returned while the form is still open, and the
            // locating work is raised on FormClosed.
            _frm.Show();

            return Result.Succeeded;
        }

        /// <summary>
        /// 切换视图去掉开洞功能命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_ViewActivated(object sender, ViewActivatedEventArgs e)
        {
            // Floor plans, elevations and sections keep the form enabled. Any other view type
            // disables the selected tab and unsubscribes this handler.
            if (e.CurrentActiveView.ViewType != ViewType.FloorPlan && e.CurrentActiveView.ViewType != ViewType.Elevation && e.CurrentActiveView.ViewType != ViewType.Section)
            {
                _frm.DisableModuleByCurrentView(_frm.tabControl1.SelectedIndex);
                var uiApp = sender as UIApplication;
                if (uiApp != null)
                {
                    uiApp.ViewActivated -= Application_ViewActivated;
                }
            }
        }

        /// <summary>
        /// 进行构建的重力碰撞检查
        /// </summary>
        /// <param name="uiApp"></param>
        private void HitCheck(UIApplication uiApp)
        {

            // Mode 0 skips checking and mode 1 starts realtime hit testing. Any other mode draws
            // arcs for a located pipe or duct.
            if (_frm.HitBehaviorMode == 0)
            {
                return;
            }

            var hitCheckCollection = _pbl.GetHitCheckCollection();
            if (_frm.HitBehaviorMode == 1)
            {
                HitTestRealtime rht = new HitTestRealtime(uiApp, hitCheckCollection);
                rht.StartHit();
                return;
            }

            var element = _pbl.LocateElements();
            var currnetView = _pbl.UiDocument.ActiveView;
            // Arcs are drawn only in section or elevation views, and only when the located element
            // is a pipe or duct with at least one hit.
            if (currnetView.ViewType == ViewType.Section || currnetView.ViewType == ViewType.Elevation)
            {
                if (element is Pipe || element is Duct)
                {
                    var arcIds = UIDocumentHelper.ElementsFromOneCategory(hitCheckCollection, currnetView, element, false);
                    uiApp.ActiveUIDocument.ShowElements(arcIds);
                    if (arcIds.Count != 0)
                    {
                        var zDirection = _pbl.GetZLineDirectionCollection(_pbl.UiDocument);
                        View activeView = _pbl.UiDocument.Document.ActiveView;
                        var circleArcCollection = _pbl.CircleArc(element.Location as LocationCurve, arcIds, zDirection, activeView);
                        _pbl.NewArc(circleArcCollection, element.Id);
                    }
                }
            }
        }

        /// <summary>
        /// 开关自动定位功能,自动定位构件,自动显示碰撞结果
        /// </summary>
        /// <param name="uiApp"></param>
        public void LocateElements(UIApplication uiApp)
        {
            // IsLocated 0 punches first. IsLocated 1 keeps earlier located arcs and returns before
            // structure elements are shown.
            if (_frm.IsLocated == 0)
            {
                _pbl.PunchMEP();
            }

            // A missing element stops here, before any arcs are deleted or checked.
            if (_pbl.ErrorCode == CommandErrorCode.MissElementError)
            {
                return;
            }

            this.DeleteLocateModelArc(uiApp);//delete all located results
            // Only mode 2 reaches HitCheck from here, so its realtime branch for mode 1 is not
            // taken on this path.
            if (_frm.HitBehaviorMode == 2)
            {
                HitCheck(uiApp);
            }

            if (_frm.IsLocated == 1)
            {
                return;
            }

            //show the structure elements.
            if (_pbl.StructureElements != null)
            {
                var collection = new List<ElementId>();
                foreach (var item in _pbl.StructureElements)
                {
                    collection.Add(item.Id);
                }
                _pbl.UiDocument.ShowElements(collection);
            }
        }

        /// <summary>
        /// 删除主体上的自动定位生成的族(结果为灰色)
        /// </summary>
        /// <param name="uiApp"></param>
        private void DeleteLocateModelArc(UIApplication uiApp)
        {
            if (_frm.IsLocated != 1)
            {
                _pbl.DeleteAllArc();
            }
        }

        /// <summary>
        /// 开关实体切割功能
        /// </summary>
        /// <param name="uiApp"></param>
        private void OpeningCut(UIApplication uiApp)
        {
            if (_frm.ModelCut == 0)
            {
                _pbl.RemoveElements();
            }
        }

    }
}
