// Part of the stand-in for Revit's API: external events (IExternalEventHandler, ExternalEvent), which a modeless window raises to run work in the host's API context.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public enum ExternalEventRequest { Accepted, Pending, Denied, TimedOut }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public class ExternalEvent
    {
        readonly IExternalEventHandler handler;
        bool pending;

        ExternalEvent(IExternalEventHandler handler) { this.handler = handler; }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler);

        public bool IsPending => pending;

        /// <summary>Like Revit, Raise only queues the request; the host runs it when it is idle (UIApplication.RunPendingExternalEvents).</summary>
        public ExternalEventRequest Raise()
        {
            if (pending) return ExternalEventRequest.Pending;
            pending = true;
            Pending.Add(this);
            return ExternalEventRequest.Accepted;
        }

        internal static readonly List<ExternalEvent> Pending = new List<ExternalEvent>();

        internal void Run(UIApplication app)
        {
            pending = false;
            handler.Execute(app);
        }

        public void Dispose() { Pending.Remove(this); }
    }
}
