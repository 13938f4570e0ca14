// Part of the stand-in for Revit's API: the failures-processing event argument (Autodesk.Revit.DB.Events). The stand-in raises no failures.
using System;

namespace Autodesk.Revit.DB.Events
{
    public partial class FailuresProcessingEventArgs : EventArgs
    {
    }
}
