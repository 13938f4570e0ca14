// Part of the stand-in for Revit's API: TaskDialog, shown as a message box and echoed to the console.
using System;
using System.Windows.Forms;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8 }

    public class TaskDialog
    {
        /// <summary>Has only a Close button, so it answers Close.</summary>
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine("TaskDialog: " + title + ": " + mainInstruction);
            MessageBox.Show(mainInstruction, title);
            return TaskDialogResult.Close;
        }
    }
}
