// Part of the stand-in for Revit's API: failure processing. The stand-in's document posts no failures, so the accessor's list is empty.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum FailureSeverity { None, Warning, Error, DocumentCorruption }

    public enum FailureProcessingResult { Continue, ProceedWithRollBack, ProceedWithCommit, WaitForUserInput }

    public class FailureMessageAccessor
    {
        readonly FailureSeverity severity;
        internal FailureMessageAccessor(FailureSeverity severity) { this.severity = severity; }
        public FailureSeverity GetSeverity() => severity;
    }

    public class FailuresAccessor
    {
        internal readonly List<FailureMessageAccessor> messages = new List<FailureMessageAccessor>();
        public IList<FailureMessageAccessor> GetFailureMessages() => messages.ToArray();
        public void DeleteWarning(FailureMessageAccessor message)
        {
            if (message.GetSeverity() != FailureSeverity.Warning) throw new Exceptions.ArgumentException("The failure is not a warning.");
            messages.Remove(message);
        }
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class FailuresProcessingEventArgs : System.EventArgs
    {
        readonly FailuresAccessor accessor;
        internal FailuresProcessingEventArgs(FailuresAccessor accessor) { this.accessor = accessor; }
        public FailureProcessingResult ProcessingResult { get; private set; }
        public FailuresAccessor GetFailuresAccessor() => accessor;
        public void SetProcessingResult(FailureProcessingResult result) => ProcessingResult = result;
    }
}
