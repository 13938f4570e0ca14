/*
 * User control that pairs a grouped combo of element types with a load button. InitCmdData stores
 * the command data, document, category and search settings, then fills the combo. A click loads a
 * family through LoadFamily behind a progress bar, tries a folder search when the first attempt
 * throws ApplicationException, and refills the combo. The combo lists every element type in the
 * stored category, grouped by GetGroupName. symbolCount carries state from a load to the next
 * fill: -1, set when the folder search is cancelled, makes FillGcmbSymbol return without
 * refilling.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.AutoProgress;
using Element = Autodesk.Revit.DB.Element;
using ExternalCommandData = Autodesk.Revit.UI.ExternalCommandData;
using Point = System.Drawing.Point;

namespace JALNENIA.BIM.RevitToolBox
{
    public class LoadTypeCmbBtn : UserControl
    {
        /// <summary>
        /// These are set by InitCmdData, which must run before a fill or a load click uses doc and
        /// categoryid.
        /// </summary>
        private ExternalCommandData extCmdData;
        private Document doc;
        private string message;
        private ElementSet elements;
        private ElementId categoryid;
        private string searchkey;
        private SearchMode? searchmode;
        /// <summary>
        /// 0 at start, the count of distinct placed types after a load, or -1 after a cancelled
        /// folder search.
        /// </summary>
        private int symbolCount;

        private IContainer components;
        /// <summary>
        /// btnLoad1 is the button added to the control and wired to btnLoad_Click; btnLoad is only
        /// positioned in LoaderCmbBtn_SizeChanged.
        /// </summary>
        private Button btnLoad1;
        private GroupCombo gcmbSymbol;
        private ToolTip toolTip1;
        private Button btnLoad;

        public LoadTypeCmbBtn()
        {
            InitializeComponent();
            // 138 is the 116-pixel combo plus the 22-pixel docked button.
            Width = 138;
            Height = 22;
        }

        #region publish methods

        /// <summary>
        /// 获取选定的类型
        /// </summary>
        /// <returns></returns>
        public ElementType GetSelectedType()
        {
            // The as cast yields null when nothing is selected or the selected value is not an
            // ElementType.
            return gcmbSymbol.SelectedValue as ElementType;
        }

        /// <summary>
        /// Fills the combo right away, so the type list is ready once this returns.
        /// </summary>
        public void InitCmdData(Autodesk.Revit.UI.ExternalCommandData cmdData, string message, ElementSet elements, BuiltInCategory category, string searchkey, SearchMode? searchmode = SearchMode.File)
        {
            this.extCmdData = cmdData;
            this.doc = cmdData.Application.ActiveUIDocument.Document;
            this.message = message;
            this.elements = elements;
            this.categoryid = category.ToElementId();
            this.searchkey = searchkey;
            this.searchmode = searchmode;

            this.FillGcmbSymbol();
        }

        #endregion

        #region private methods

        private void btnLoad_Click(object sender, EventArgs e)
        {
            // 查找 -> 当前....
            try
            {
                // The first pass searches the current project with the stored key and mode; an
                // ApplicationException sends control to the folder search below.
                AutoProgessManager.DoWorkWithProgessBar(
                    data =>
                        extCmdData.Application.ActiveUIDocument.LoadFamily(message, elements, searchkey,
                            searchmode, frmCaption: "查找 -> 当前项目"),
                    "可取消 当前项目，请稍候...", null,
                    pc => pc.Close(),
                    true);
                // The symbol count is taken over distinct type ids of the placed instances.
                symbolCount = doc.GetInstances(categoryid).DistinctBy(t => t.GetTypeId()).Count();
            }
            catch (ApplicationException exception)
            {
                //not found in file,mainwindow manually.
                exception.Message.Show();

                AutoProgessManager.DoWorkWithProgessBar(
                    data =>
                        extCmdData.Application.ActiveUIDocument.LoadFamily(message, elements, searchkey,
                            searchmode, true, data, "查找 -> 指定文件夹"),
                    "可取消 指定文件夹，请稍候...", null,
                    pc => { if (pc.Cancelled) symbolCount = -1; else symbolCount = doc.GetInstances(categoryid).DistinctBy(t => t.GetTypeId()).Count(); pc.Close(); },
                    true);
            }
            // Reached after either path; other exception types leave the method before the refill.
            FillGcmbSymbol();
        }

        private void FillGcmbSymbol()
        {
            // -1 stays until a later load recomputes symbolCount, so an InitCmdData call after a
            // cancellation also skips the fill.
            if (symbolCount == -1)
            {
                return;
            }

            // Loading can finish on a worker thread, so the fill is sent back to the UI thread
            // through Invoke.
            if (!this.InvokeRequired)
            {
                //without filter
                gcmbSymbol.ValueMember = "Id";
                gcmbSymbol.DisplayMember = "FamilyName";
                gcmbSymbol.GroupMemberFunc = GetGroupName;

                // Every element type of the stored category is listed, whatever the search key.
                var group = new FilteredElementCollector(doc).WhereElementIsElementType().OfCategoryId(categoryid).ToList();
                gcmbSymbol.DropDownStyle = ComboBoxStyle.DropDownList;
                gcmbSymbol.SetByGroupList<Element, string>(group, "ALL");

                // Selecting index 0 assumes the grouped list is not empty.
                gcmbSymbol.SelectedIndex = 0;
                gcmbSymbol.Width = 138;
                Height = 22;
            }
            else
            {
                // Invoke runs this method again on the UI thread, where InvokeRequired is false,
                // and waits for it to finish.
                this.Invoke(new MethodInvoker(FillGcmbSymbol));
            }
        }

        /// <summary>
        /// load button pos change when resie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoaderCmbBtn_SizeChanged(object sender, EventArgs e)
        {
            if (btnLoad != null && gcmbSymbol != null)
            {
                // The button is square, one pixel taller than the combo, and the combo takes the
                // remaining width.
                var btnWidth = gcmbSymbol.Height + 1;
                // For example a combo height of 21 gives a 22 by 22 button; at Width 138 the combo
                // gets 116 and the button sits at x = 116.
                btnLoad.Size = new Size(btnWidth, btnWidth);
                gcmbSymbol.Width = Width - btnWidth;
                btnLoad.Location = new Point(Width - btnWidth, 0);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only gcmbSymbol, filling the space, and btnLoad1, docked right, are added to Controls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            btnLoad1 = new Button();
            gcmbSymbol = new GroupCombo();
            toolTip1 = new ToolTip(components);
            btnLoad = new Button();
            SuspendLayout();
            // 
            // btnLoad1
            // 
            btnLoad1.Dock = DockStyle.Right;
            btnLoad1.FlatStyle = FlatStyle.Flat;
            btnLoad1.Location = new Point(116, 0);
            btnLoad1.Margin = new Padding(0);
            btnLoad1.Name = "btnLoad1";
            btnLoad1.RightToLeft = RightToLeft.No;
            btnLoad1.Size = new Size(22, 22);
            btnLoad1.TabIndex = 4;
            btnLoad1.UseVisualStyleBackColor = true;
            btnLoad1.Click += btnLoad_Click;
            // 
            // gcmbSymbol
            // 
            gcmbSymbol.Dock = DockStyle.Fill;
            gcmbSymbol.DropDownStyle = ComboBoxStyle.DropDownList;
            gcmbSymbol.FormattingEnabled = true;
            gcmbSymbol.GroupMemberFunc = null;
            gcmbSymbol.Location = new Point(0, 0);
            gcmbSymbol.Margin = new Padding(0);
            gcmbSymbol.Name = "gcmbSymbol";
            gcmbSymbol.Size = new Size(116, 21);
            gcmbSymbol.TabIndex = 3;
            toolTip1.SetToolTip(gcmbSymbol, "如果已有类型，请使用族类型按钮");
            // 
            // btnLoad
            // 
            btnLoad.Image = global::JALNENIA.BIM.RevitToolBox.Resources.加载2;
            btnLoad.Location = new Point(116, 0);
            btnLoad.Name = "btnLoad";
            btnLoad.Size = new Size(21, 20);
            btnLoad.TabIndex = 4;
            btnLoad.UseVisualStyleBackColor = true;
            // 
            // LoadTypeCmbBtn
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gcmbSymbol);
            Controls.Add(btnLoad1);
            Name = "LoadTypeCmbBtn";
            ResumeLayout(false);
        }

        #region static methods

        /// <summary>
        /// Family symbols are grouped by family and type name; other element types by their own
        /// name.
        /// </summary>
        private static string GetGroupName(ElementType t)
        {
            FamilySymbol s = t as FamilySymbol;
            if (s != null)
            {
                // For example family "Tag" and type "Standard" give "Tag:Standard".
                return s.Family.Name + ":" + s.Name;
            }

            return t.Name;
        }

        #endregion
    }
}
