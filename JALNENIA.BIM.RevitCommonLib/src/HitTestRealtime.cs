/*
 * Keeps the Revit selection synchronised with a caller-supplied collection of elements. StartHit
 * attaches OnIdling to the application's Idling event. On each idle pass, the handler selects and
 * zooms to those collection members that still exist in the active document. The collection is
 * held by reference, so later changes made by the caller show up on the next idle pass.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 实时碰撞检查：Revit空闲时把碰撞集合中仍在模型里的构件设为选中并显示出来
    /// </summary>
    public class HitTestRealtime
    {
        private readonly UIApplication m_uiApp;

        private readonly ICollection<Element> m_hitCollection;

        public HitTestRealtime(UIApplication uiApp, ICollection<Element> hitCollection)
        {
            m_uiApp = uiApp;
            m_hitCollection = hitCollection;
        }

        public void StartHit()
        {
            // Each call adds another handler, so the refresh starts with the first Idling event
            // after this call.
            m_uiApp.Idling += OnIdling;
        }

        private void OnIdling(object sender, IdlingEventArgs e)
        {
            var uiDoc = m_uiApp.ActiveUIDocument;
            // Elements whose Id no longer resolves in the active document, such as deleted ones,
            // are dropped before selecting and showing.
            var ids = m_hitCollection.Where(h => uiDoc.Document.GetElement(h.Id) != null).Select(h => h.Id).ToList();
            uiDoc.Selection.SetElementIds(ids);
            uiDoc.ShowElements(ids);
        }
    }
}
