/*
 * Dialog that creates a project document from a chosen template and saves it to a chosen path. The
 * browse buttons only fill the two text boxes, and OK does the work. On success the document is
 * left in NewDocument and the dialog closes with OK. On failure it shows the error and stays open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitCommonLib;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace JALNENIA.BIM.RevitToolBox.HelpForm
{
    /// <summary>
    /// 新建项目：由样板文件建立项目文档并保存
    /// </summary>
    public class NewProject : RevitToolFormBase
    {
        private Application m_app;
        private TextBox txtTemplate;
        private TextBox txtProjectFile;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 新建的项目文档；未新建时为null
        /// </summary>
        public Document NewDocument { get; private set; }

        public NewProject(Application app, Document doc)
        {
            m_app = app;
            InitializeComponent();
            // 新项目默认保存在当前项目的文件夹中
            string folder = string.IsNullOrEmpty(doc.PathName)
                ? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)
                : Path.GetDirectoryName(doc.PathName);
            // A saved project in folder F suggests F\项目1.rvt. An unsaved one, whose PathName is
            // empty, uses My Documents.
            txtProjectFile.Text = Path.Combine(folder, "项目1.rvt");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                Document newDoc = m_app.NewProjectDocument(txtTemplate.Text);
                // The save happens before NewDocument is set, so a failed save leaves NewDocument
                // null. The created document is not closed here.
                newDoc.SaveAs(txtProjectFile.Text);
                NewDocument = newDoc;
                // Set before Close so the caller sees OK rather than the default result.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("新建项目失败：" + ex.Message);
            }
        }

        private void btnTemplate_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "样板文件|*.rte|所有文件|*.*" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txtTemplate.Text = dialog.FileName;
                }
            }
        }

        private void btnProjectFile_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "项目文件|*.rvt", FileName = txtProjectFile.Text })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txtProjectFile.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Builds the controls by hand. Enter triggers OK, and Esc or Cancel closes with
        /// DialogResult.Cancel without creating anything.
        /// </summary>
        private void InitializeComponent()
        {
            Label labTemplate = new Label { Text = "样板文件：", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            txtTemplate = new TextBox { Name = "txtTemplate", Location = new System.Drawing.Point(90, 12), Width = 300 };
            Button btnTemplate = new Button { Text = "浏览...", Location = new System.Drawing.Point(396, 10), Width = 70 };
            btnTemplate.Click += btnTemplate_Click;
            Label labProjectFile = new Label { Text = "项目文件：", Location = new System.Drawing.Point(12, 47), AutoSize = true };
            txtProjectFile = new TextBox { Name = "txtProjectFile", Location = new System.Drawing.Point(90, 44), Width = 300 };
            Button btnProjectFile = new Button { Text = "浏览...", Location = new System.Drawing.Point(396, 42), Width = 70 };
            btnProjectFile.Click += btnProjectFile_Click;
            btnOK = new Button { Name = "btnOK", Text = "确定", Location = new System.Drawing.Point(310, 80), Width = 75 };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Name = "btnCancel", Text = "取消", Location = new System.Drawing.Point(391, 80), Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { labTemplate, txtTemplate, btnTemplate, labProjectFile, txtProjectFile, btnProjectFile, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(480, 115);
            Text = "新建项目";
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
