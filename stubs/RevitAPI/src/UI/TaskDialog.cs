// Part of the stand-in for Revit's API: TaskDialog, shown as a message box and echoed to the console.
using System;
using System.Linq;
using System.Windows.Forms;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    public enum TaskDialogCommandLinkId { CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public string Id { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        /// <summary>
        /// TitleAutoPrefix, Id and DefaultButton are stored but never read here, so the title is
        /// shown exactly as set and no button is preselected; in Revit a true TitleAutoPrefix
        /// prefixes the title with the add-in's name.
        /// </summary>
        public bool TitleAutoPrefix { get; set; } = true;
        public TaskDialogCommonButtons CommonButtons { get; set; } = TaskDialogCommonButtons.Close;
        public TaskDialogResult DefaultButton { get; set; }

        readonly System.Collections.Generic.List<TaskDialogCommandLinkId> links = new System.Collections.Generic.List<TaskDialogCommandLinkId>();
        readonly System.Collections.Generic.List<string> linkTexts = new System.Collections.Generic.List<string>();

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent)
        {
            links.Add(id);
            linkTexts.Add(mainContent);
        }

        /// <summary>Shown as a message box when it has one common button (or none: Close) and no command links, answering that
        /// button; else a window of one button per command link and per common button answers the clicked one.</summary>
        public TaskDialogResult Show()
        {
            var buttons = new[] { TaskDialogCommonButtons.Ok, TaskDialogCommonButtons.Yes, TaskDialogCommonButtons.No,
                TaskDialogCommonButtons.Cancel, TaskDialogCommonButtons.Retry, TaskDialogCommonButtons.Close }.Where(b => (CommonButtons & b) != 0).ToList();
            if (links.Count > 0 || buttons.Count > 1) return ShowButtons(buttons);
            string text = string.IsNullOrEmpty(MainInstruction) ? MainContent : MainInstruction + "\n" + MainContent;
            Console.WriteLine("TaskDialog: " + Title + ": " + text);
            // The message box shows only an OK button, whichever single common button was asked
            // for, and answers that button regardless, where Revit would show the button itself.
            MessageBox.Show(text, Title);
            return buttons.Count == 1 ? Answer(buttons[0]) : TaskDialogResult.Close;
        }

        /// <summary>Closing the window answers Cancel when it has that button, else Close.</summary>
        TaskDialogResult ShowButtons(System.Collections.Generic.List<TaskDialogCommonButtons> buttons)
        {
            string text = string.IsNullOrEmpty(MainContent) ? MainInstruction : MainInstruction + "\n" + MainContent;
            Console.WriteLine("TaskDialog: " + Title + ": " + text + (links.Count > 0 ? " [" + string.Join(" | ", linkTexts) + "]" : ""));
            TaskDialogResult result = buttons.Contains(TaskDialogCommonButtons.Cancel) ? TaskDialogResult.Cancel : TaskDialogResult.Close;
            int rows = links.Count + buttons.Count;
            using (var form = new Form { Text = Title, Width = 320, Height = 90 + 30 * rows })
            {
                form.Controls.Add(new Label { Text = text, Left = 10, Top = 10, Width = 290 });
                for (int i = 0; i < rows; i++)
                {
                    TaskDialogResult answer = i < links.Count ? (TaskDialogResult)links[i] : Answer(buttons[i - links.Count]);
                    var button = new Button { Text = i < links.Count ? linkTexts[i] : buttons[i - links.Count].ToString(), Left = 10, Top = 40 + 30 * i, Width = 290 };
                    button.Click += (s, e) => { result = answer; form.Close(); };
                    form.Controls.Add(button);
                }
                form.ShowDialog();
            }
            return result;
        }

        static TaskDialogResult Answer(TaskDialogCommonButtons button) =>
            (TaskDialogResult)Enum.Parse(typeof(TaskDialogResult), button.ToString());

        /// <summary>Has only a Close button, so it answers Close.</summary>
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine("TaskDialog: " + title + ": " + mainInstruction);
            MessageBox.Show(mainInstruction, title);
            return TaskDialogResult.Close;
        }
    }
}
