// Part of the stand-in for Revit's API: TaskDialog, shown as a message box and echoed to the console.
using System;
using System.Windows.Forms;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8 }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public string Id { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public bool TitleAutoPrefix { get; set; } = true;
        public TaskDialogCommonButtons CommonButtons { get; set; } = TaskDialogCommonButtons.Close;
        public TaskDialogResult DefaultButton { get; set; }

        /// <summary>Shown as a message box; its OK or Close answer comes back as the dialog's button.</summary>
        public TaskDialogResult Show()
        {
            string text = string.IsNullOrEmpty(MainInstruction) ? MainContent : MainInstruction + "\n" + MainContent;
            Console.WriteLine("TaskDialog: " + Title + ": " + text);
            MessageBox.Show(text, Title);
            return (CommonButtons & TaskDialogCommonButtons.Ok) != 0 ? TaskDialogResult.Ok : TaskDialogResult.Close;
        }

        /// <summary>Has only a Close button, so it answers Close.</summary>
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine("TaskDialog: " + title + ": " + mainInstruction);
            MessageBox.Show(mainInstruction, title);
            return TaskDialogResult.Close;
        }
    }
}
