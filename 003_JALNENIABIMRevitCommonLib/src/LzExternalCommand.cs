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
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LzExternalCommand(Action<UIApplication> action)
        {
            this._action = action;
            this._event = ExternalEvent.Create((IExternalEventHandler)this);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Execute(UIApplication app)
        {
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
