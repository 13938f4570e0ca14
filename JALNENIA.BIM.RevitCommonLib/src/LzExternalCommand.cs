using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Runs a stored action through a host external event.
    /// </summary>
    public class LzExternalCommand : IExternalEventHandler
    {
        /// <summary>
        /// ExternalEvent.Create needs a valid Revit API context, so construct this handler inside a
        /// command or another API callback.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LzExternalCommand(Action<UIApplication> action)
        {
            this._action = action;
            this._event = ExternalEvent.Create((IExternalEventHandler)this);
        }

        /// <summary>
        /// 载入族的外部事件：执行时按类别、族路径、检索关键字和检索模式把族载入当前项目。
        /// </summary>
        public LzExternalCommand(UIApplication uiapp, Autodesk.Revit.DB.BuiltInCategory category, SearchMode searchMode, string familyPath, string searchKey)
            : this(app => JALNENIA.BIM.Revit.Operations.FamilyEditor.BimFamilyEditor.LoadFamilyFromElement(app ?? uiapp, new Autodesk.Revit.DB.ElementId((int)category), familyPath, searchKey, searchMode))
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Execute(UIApplication app)
        {
            // The host calls this after Raise. For the family-loading constructor, the captured
            // uiapp is used only when app is null.
            this._action(app);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Execute()
        {
            // Raise only queues the request; the action runs later, when the host calls
            // Execute(UIApplication).
            this._event.Raise();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string GetName()
        {
            return "LzExternalCommand";
        }

        private Action<UIApplication> _action;

        private ExternalEvent _event;
    }
}
