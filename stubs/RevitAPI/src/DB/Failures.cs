// Part of the stand-in for Revit's API: failure handling (FailureHandlingOptions, IFailuresPreprocessor, FailuresAccessor).
// The stand-in posts no failures: a transaction's options are kept, and an accessor holds no messages.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum FailureSeverity { None, Warning, Error, DocumentCorruption }

    public enum FailureProcessingResult { Continue, ProceedWithRollBack, ProceedWithCommit, WaitForUserInput }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    public class FailureHandlingOptions
    {
        internal FailureHandlingOptions() { }

        public bool ClearAfterRollback { get; private set; }
        public IFailuresPreprocessor FailuresPreprocessor { get; private set; }

        public FailureHandlingOptions SetClearAfterRollback(bool clearAfterRollback) { ClearAfterRollback = clearAfterRollback; return this; }
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor) { FailuresPreprocessor = preprocessor; return this; }
    }

    public class FailureMessageAccessor
    {
        internal FailureMessageAccessor() { }
        /// <summary>
        /// This stub always reports Warning, whereas Revit reports each failure's actual severity.
        /// Because nothing ever adds to the accessor's message list, GetFailureMessages is always
        /// empty and GetSeverity gives None.
        /// </summary>
        public FailureSeverity GetSeverity() => FailureSeverity.Warning;
    }

    public class FailuresAccessor
    {
        readonly List<FailureMessageAccessor> messages = new List<FailureMessageAccessor>();
        internal FailuresAccessor() { }

        public IList<FailureMessageAccessor> GetFailureMessages() => new List<FailureMessageAccessor>(messages);
        public FailureSeverity GetSeverity() => messages.Count == 0 ? FailureSeverity.None : FailureSeverity.Warning;
        public void DeleteAllWarnings() => messages.RemoveAll(m => m.GetSeverity() == FailureSeverity.Warning);
        public void DeleteWarning(FailureMessageAccessor failure) => messages.Remove(failure);
        public void ResolveFailure(FailureMessageAccessor failure) => messages.Remove(failure);
    }

    public partial class Transaction
    {
        FailureHandlingOptions failureHandlingOptions = new FailureHandlingOptions();
        public FailureHandlingOptions GetFailureHandlingOptions() => failureHandlingOptions;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => failureHandlingOptions = options;
    }
}

namespace Autodesk.Revit.DB.Events
{
    public partial class FailuresProcessingEventArgs
    {
        readonly FailuresAccessor accessor = new FailuresAccessor();
        public FailuresAccessor GetFailuresAccessor() => accessor;
        public FailureProcessingResult GetProcessingResult() { return result; }
        public void SetProcessingResult(FailureProcessingResult result) { this.result = result; }
        FailureProcessingResult result = FailureProcessingResult.Continue;
    }
}
