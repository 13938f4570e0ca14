/*
 * Lets the user pick one of four colours. On OK it overrides the projection line colour of every
 * model curve in the active view within one transaction, then closes with OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using LBase;
using Color = Autodesk.Revit.DB.Color;
using View = Autodesk.Revit.DB.View;

namespace LCui
{
    /// <summary>
    /// 设置当前视图中模型线的投影线颜色。
    /// </summary>
    public class FrmSetModelLineByView : Form
    {
        public readonly ComboBox _cmbColor = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        public readonly Button _btnOK = new Button { Text = "确定", Dock = DockStyle.Bottom };

        /// <summary>
        /// These are kept in the same order as the combo box names, because the selected index
        /// picks the colour from this array.
        /// </summary>
        static readonly Color[] Colors = { new Color(0, 0, 0), new Color(255, 0, 0), new Color(0, 255, 0), new Color(0, 0, 255) };

        public FrmSetModelLineByView()
        {
            Text = "设置视图模型线";
            _cmbColor.Items.AddRange(new object[] { "黑", "红", "绿", "蓝" });
            // Preselecting the first entry means SelectedIndex is never -1 when OK is pressed.
            _cmbColor.SelectedIndex = 0;
            _btnOK.Click += btnOK_Click;
            Controls.Add(_cmbColor);
            Controls.Add(_btnOK);
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            var doc = LApp.UIApp.ActiveUIDocument.Document;
            View view = doc.ActiveView;
            var ogs = new OverrideGraphicSettings();
            ogs.SetProjectionLineColor(Colors[_cmbColor.SelectedIndex]);
            using (var trans = new Transaction(doc, "设置视图模型线"))
            {
                trans.Start();
                // The view-scoped collector limits this to curves in the active view. Each curve
                // gets the same override, which replaces any earlier override on it in that view.
                foreach (var line in new FilteredElementCollector(doc, view.Id).OfClass(typeof(ModelCurve)).ToElements())
                    view.SetElementOverrides(line.Id, ogs);
                trans.Commit();
            }
            DialogResult = DialogResult.OK;
        }
    }
}
