/*
 * Lists the non-template sheets and plan views of the active document as check boxes. It prints
 * the checked ones together in one Print call and then closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;

namespace LBase
{
    /// <summary>
    /// 批量打印：勾选当前文档的图纸和平面视图，送往打印机。
    /// </summary>
    public class Frm_BatchPrint : Form
    {
        readonly Document _doc;
        public readonly CheckedListBox _lstViews = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        public readonly Button _btnPrint = new Button { Text = "打印", Dock = DockStyle.Bottom };

        public Frm_BatchPrint()
        {
            Text = "批量打印";
            // The document is captured once, so printing targets the document that was active when
            // the form opened.
            _doc = LApp.UIApp.ActiveUIDocument.Document;
            _lstViews.DisplayMember = "Name";
            foreach (var view in new FilteredElementCollector(_doc).OfClass(typeof(View)).Cast<View>()
                         .Where(v => !v.IsTemplate && (v is ViewSheet || v is ViewPlan)))
                _lstViews.Items.Add(view);
            _btnPrint.Click += btnPrint_Click;
            Controls.Add(_lstViews);
            Controls.Add(_btnPrint);
        }

        void btnPrint_Click(object sender, EventArgs e)
        {
            var views = new ViewSet();
            foreach (View v in _lstViews.CheckedItems)
                views.Insert(v);
            // With nothing checked, the form stays open so the user can choose again.
            if (views.IsEmpty)
            {
                MessageBox.Show("请选择要打印的视图。");
                return;
            }
            _doc.Print(views);
            Close();
        }
    }
}
