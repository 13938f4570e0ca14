/*
 * Tests for the tool-form base, remembered controls, the control validator, list-view column
 * sorting and the grouped combo box. The session tests start the add-in host through StartSession,
 * which runs the help command so that the singleton session holds the host's UIApplication. They
 * then build the nested ToolForm, which adds one remembered text box and several custom controls.
 * The validator, list and combo tests build their controls directly and need no session.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using JALNENIA.BIM.Revit.Operations;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.Tool;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    public class ToolFormControlTests
    {
        class ToolForm : RevitToolFormBase
        {
            public readonly TextBox Box = new TextBox { Name = "txtWidth" };
            public ToolForm() : base("tool")
            {
                Controls.Add(Box);
                Controls.Add(new WaterMarkTextBox { WaterMark = "mm", Top = 30 });
                Controls.Add(new ImageTypeLoadControl { Top = 60 });
                Controls.Add(new TypeLoadControl { Top = 110 });
                Controls.Add(new AutoSizeComboBox { Top = 150 });
                RememberControl(Box);
            }
        }

        /// <summary>
        /// The help command must succeed because the session tests depend on what it sets up. The
        /// help forms it leaves open are found by type name and closed, and ToList copies them
        /// first because closing a form changes Application.OpenForms during the loop.
        /// </summary>
        static UIApplication StartSession()
        {
            var host = AddIns.Start();
            Assert.Equal(Result.Succeeded, host.Run("CommandHelp"));
            foreach (var help in Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "frmDocHelper").ToList()) help.Close();
            return host.UIApplication;
        }

        [Fact]
        public void ToolFormOpensAsChildOfTheSessionThatRanTheCommand()
        {
            var uiapp = StartSession();
            Assert.Same(uiapp, SingletonToolForAddIn.ModExFunc.SgtUiapp);
            bool shown = false;
            using (var form = new ToolForm())
            {
                // ShowDialogAsRevitChild blocks until the dialog closes. A 50 ms timer on the same
                // UI thread therefore checks that the form is really shown modally, records this
                // and sets DialogResult to Cancel to end the dialog; without it the test would
                // never return.
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) => { if (form.Modal && form.Visible) { timer.Stop(); shown = true; form.DialogResult = DialogResult.Cancel; } };
                timer.Start();
                form.ShowDialogAsRevitChild();
                Assert.True(shown);
                Assert.Equal(uiapp.ActiveUIDocument.Document.Title, form.Text);
            }
        }

        [Fact]
        public void ControlMemoryRestoresAValueInTheNextFormInstance()
        {
            StartSession();
            string value = Guid.NewGuid().ToString("N");
            using (var first = new ToolForm())
            {
                first.Box.Text = value;
                // The text is validated before the first form is disposed. The second instance is
                // a separate object yet starts with the same text, so the value is kept outside
                // the form.
                first.ValidateChildren(ValidationConstraints.None);
            }
            using (var second = new ToolForm())
                Assert.Equal(value, second.Box.Text);
        }

        [Fact]
        public void ValidatorShowsRequiredNumericAndLimitErrorsOnTheControl()
        {
            var box = new TextBox();
            var errors = new ErrorProvider();
            var cv = new ControlValidator(errors);
            // The warning string holds three messages separated by semicolons. The asserts below
            // show their order: out of range is first, not numeric second and required third, so
            // the empty box gets the third.
            cv.SetLimit(box, new[] { "empty", "min:0", "max:100" });
            cv.SetLimitWarningString(box, "超出范围;非数字;必填");

            Assert.False(cv.IsValid(box));
            Assert.Equal("必填", errors.GetError(box));
            box.Text = "abc";
            Assert.False(cv.ValidateAll());
            Assert.Equal("非数字", errors.GetError(box));
            box.Text = "150";
            // Before the next validation runs, HasError still reports the earlier non-numeric
            // failure even though the text has changed.
            Assert.True(cv.HasError);
            Assert.False(cv.ValidateAll());
            Assert.Equal("超出范围", errors.GetError(box));
            box.Text = "50";
            Assert.True(cv.ValidateAll());
            Assert.Equal("", errors.GetError(box));
        }

        [Fact]
        public void CustomRulesReportTheLowestFailingLevelAndErrorsClearOnReset()
        {
            var box = new TextBox { Text = "x" };
            var errors = new ErrorProvider();
            var cv = new ControlValidator(errors);
            // Rule conditions are plain booleans, worked out at the moment each rule is added, so
            // they reflect box.Text as it was then; with "x" the level 0 rule holds and the level
            // 1 rule fails.
            ValidatedControlData data = ((IRevitInputValidatableSource)cv).AddValidatedControl(box);
            data.AddCustomRule(box.Text != "", 0, "不能为空");
            data.AddCustomRule(LZValidatePublicClass.IsText(box.Text), 1, "只能为数字");
            Assert.False(cv.RevitPerformValidation());
            Assert.Equal("只能为数字", errors.GetError(box));

            box.Text = "12";
            data = ((IRevitInputValidatableSource)cv).AddValidatedControl(box);
            data.AddCustomRule(LZValidatePublicClass.IsText(box.Text), 1, "只能为数字");
            // This error is added by hand, so HasError is set even though the rebuilt rule for
            // "12" holds. Reset clears it, and the next validation passes with no error left.
            cv.AddControlError("轴线编号不能为空", typeof(RequiredError));
            Assert.True(cv.HasError);
            cv.Reset();
            Assert.True(cv.RevitPerformValidation());
            Assert.False(cv.HasError);
        }

        [Fact]
        public void ColumnClickSortsNumbersAscendingThenDescending()
        {
            var list = new ListView { View = View.Details };
            list.Columns.Add("n");
            foreach (var n in new[] { "10", "9", "100" }) list.Items.Add(n);
            list.CreateControl();
            // The sort is numeric, since a text sort would give 10, 100, 9. A second click on the
            // same column reverses the order to descending.
            ListViewHelper.ListView_ColumnClick(list, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "9", "10", "100" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            ListViewHelper.ListView_ColumnClick(list, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "100", "10", "9" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void GroupComboSkipsGroupHeadersWhenSelecting()
        {
            var combo = new GroupComboBox();
            // The duplicate "Doors" group adds no second header, and AddItem to "Windows" creates
            // that group's header. This gives four entries: two headers and two items.
            combo.AddGroup("Doors");
            combo.AddItem("Doors", new ComboBoxObject("D1", "door type"));
            combo.AddGroup("Doors");
            combo.AddItem("Windows", new ComboBoxObject("W1", "window type"));
            Assert.Equal(4, combo.Items.Count);
            combo.SelectedIndex = 0;
            Assert.Equal("door type", ((ComboBoxObject)combo.Value).Value);
            combo.SelectedIndex = 2;
            Assert.Equal("W1", combo.Text);
        }
    }
}
