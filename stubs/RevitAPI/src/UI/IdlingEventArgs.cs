// Part of the stand-in for Revit's API: the Idling event argument (Autodesk.Revit.UI.Events).
using System;

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : EventArgs
    {
        public bool IsDefaultResultPresent => false;
        public void SetRaiseWithoutDelay() { }
    }
}
