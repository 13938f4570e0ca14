using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JALNENIA.BIM.Revit.Operations.FamilyEditor;
using JALNENIA.BIM.Revit.Operations;
using JALNENIA.BIM.Util.Utility;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 显示族类型combox控件，可通过Revit API加载所有该族类型
    /// </summary>
    public class TypeLoadControl : UserControl
    {
        Document m_doc;
        ElementId m_categoryid;
        UIApplication m_uiapp;
        string m_searchKey;
        SearchMode m_searchMode;
        string m_famiyPath;
        int symbolCount;
        private System.ComponentModel.IContainer components;
        private GroupComboBox gcmbSymbol;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnLoad;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TypeLoadControl()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="uiapp"></param>
        /// <param name="category"></param>
        /// <param name="familyPath">假如searchMode是"Name"的话，把族名填入familyPath</param>
        /// <param name="searchKey"></param>
        /// <param name="searchMode"></param>
        public void InitializeData(UIApplication uiapp, BuiltInCategory category, string familyPath, string searchKey = "", SearchMode searchMode = SearchMode.File)
        {
            // The category's enum value is used as its ElementId.
            m_categoryid = new ElementId((int)category);
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            if (category == BuiltInCategory.OST_MechanicalEquipment)
            {
                switch (searchKey)
                {
                    // "绝缘段" is searched as "绝缘" by model name, whatever searchMode the caller
                    // passed.
                    case "绝缘段":
                        m_searchKey = "绝缘";
                        m_famiyPath = familyPath;
                        m_searchMode = SearchMode.Name;
                        break;
                    default:
                        m_searchKey = searchKey;
                        m_famiyPath = familyPath;
                        m_searchMode = searchMode;
                        break;
                }
            }

            else if (category == BuiltInCategory.OST_LightingFixtures)
            {
                switch (searchKey)
                {
                    // Lamp-base keys always use File mode.
                    case "防爆灯灯座":
                        {
                            m_searchKey = searchKey;
                            m_famiyPath = familyPath;
                            m_searchMode = SearchMode.File;
                            break;
                        }
                    case "灯座":
                        {
                            m_searchKey = searchKey;
                            m_famiyPath = familyPath;
                            m_searchMode = SearchMode.File;
                            break;
                        }
                    default:
                        m_searchKey = searchKey;
                        m_famiyPath = familyPath;
                        m_searchMode = searchMode;
                        break;
                }
            }
            else
            {
                m_searchKey = searchKey;
                m_famiyPath = familyPath;
                m_searchMode = searchMode;
            }
            // Requires an active UI document; the list is filled immediately.
            FillGrpCmb();
        }


        /// <summary>
        /// 载入族类型按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // After loading, the list is refilled and the first item selected; the button
                // turns teal and its tooltip shows the item count.
                BimFamilyEditor.LoadFamilyFromElement(m_uiapp, m_categoryid, m_famiyPath, m_searchKey,
               m_searchMode);
                FillGrpCmb();

                btnLoad.BackColor = System.Drawing.Color.Teal;
                toolTip1.SetToolTip(btnLoad, symbolCount.ToString());
                if (gcmbSymbol.Items.Count > 0)
                {
                    gcmbSymbol.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
            	// The error is recorded, then rethrown to the caller.
            	ex.Record();
            	throw;
            }            
        }

        /// <summary>
        /// 加载族类型到GroupComboBox控件
        /// </summary>
        private void FillGrpCmb()
        {
            List<ElementType> symbols = GetFamilySymbols(m_doc, m_categoryid);
            // Cleared before the empty check, so a search with no result leaves the list empty and
            // symbolCount unchanged.
            gcmbSymbol.ClearGroup();

            if (symbols == null || symbols.Count == 0) return;
            foreach (ElementType t in symbols)
            {
                // Called once per type, so a category name is passed as many times as it has
                // types.
                gcmbSymbol.AddGroup(t.Category.Name);
            }

            foreach (var key in symbols)
            {
                // Item text is "Family : Type". The tooltip appears only in Name mode for
                // mechanical equipment: it shows the description, or the family name when the
                // description is empty, followed by "：只读".
                gcmbSymbol.AddItem(key.Category.Name,
                    new ComboBoxObject(string.Format("{0} : {1}", key.FamilyName, key.Name), key)
                    {
                        ToolTipText =
                                    (m_searchMode == SearchMode.Name && m_categoryid.IntegerValue == (int)BuiltInCategory.OST_MechanicalEquipment) ?
                                    (key.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString() == "" ? key.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString() + "：只读" : key.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString() + "：只读") : ""
                    });
            }
            
            if (gcmbSymbol.Items.Count > 0)
            {
                gcmbSymbol.SelectedIndex = 0;
            }
            symbolCount = gcmbSymbol.Items.Count;
        }

        /// <summary>
        /// 获取所有的Familysymbol
        /// </summary>
        /// <param name="m_doc"></param>
        /// <param name="m_categoryid"></param>
        /// <returns></returns>
        private List<ElementType> GetFamilySymbols(Document m_doc, ElementId m_categoryid)
        {
            // In File mode, pipe-curve categories list all types of the class of the first
            // MEPCurveType found; other categories list FamilySymbols.
            if (m_searchMode == SearchMode.File)
            {
                var cats = BuiltInCategorySets.PipeCurves.ToList();

                var thecat = cats.Any(build => m_categoryid == new ElementId(build));
                return !thecat
                    ? new FilteredElementCollector(m_doc)
                    .OfCategoryId(m_categoryid)
                    .OfClass(typeof(FamilySymbol))
                    .Cast<ElementType>().ToList()
                    : new FilteredElementCollector(m_doc)
                    .OfClass(new FilteredElementCollector(m_doc)
                    .OfCategoryId(m_categoryid)
                    .OfClass(typeof(MEPCurveType))
                    .FirstElement()
                    .GetType()).Cast<ElementType>().ToList();
            }
            else
            {

                // Name mode lowercases the model value (null counts as ""), but not m_searchKey,
                // so Latin keys must already be lowercase to match.
                return
                    new FilteredElementCollector(m_doc)
                    .OfCategoryId(m_categoryid)
                    .OfClass(typeof(FamilySymbol))
                    .Cast<ElementType>()
                    .Where(
                        e =>
                        (e.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL).AsString() ?? "")
                            .ToLower()
                            .Contains(m_searchKey)).ToList();
            }
        }

        /// <summary>
        /// 获取组合控件选择的ElementType类型值
        /// </summary>
        /// <returns></returns>
        public ElementType GetSelectedType()
        {
            // Throws when nothing is selected.
            return ((ComboBoxObject)gcmbSymbol.SelectedItem).Type;
        }

        /// <summary>
        /// resize the control to keep the expected combo drop down size
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // The combo stays 240 px wide and the button fills the rest. For example, a 325 px
            // control gives a 77 px button at x 244.
            if (gcmbSymbol.Width != 240)
                gcmbSymbol.Width = 240;
            btnLoad.Location = new System.Drawing.Point(gcmbSymbol.Width + 4, 2);
            btnLoad.Size = new System.Drawing.Size(Width - gcmbSymbol.Width - 8, 25);

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// 清除所有事件处理
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnLoad = new System.Windows.Forms.Button();
            this.gcmbSymbol = new JALNENIA.BIM.RevitCommonLib.GroupComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(250, 2);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(72, 25);
            this.btnLoad.TabIndex = 1;
            this.btnLoad.Text = "Load...";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // gcmbSymbol
            // 
            this.gcmbSymbol.AcceptsReturn = true;
            this.gcmbSymbol.AcceptsTab = true;
            this.gcmbSymbol.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcmbSymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gcmbSymbol.FormattingEnabled = true;
            this.gcmbSymbol.Location = new System.Drawing.Point(3, 3);
            this.gcmbSymbol.Name = "gcmbSymbol";
            this.gcmbSymbol.Size = new System.Drawing.Size(240, 23);
            this.gcmbSymbol.TabIndex = 0;
            this.gcmbSymbol.Value = null;
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // TypeLoadControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.gcmbSymbol);
            this.Name = "TypeLoadControl";
            this.Size = new System.Drawing.Size(325, 30);
            this.ResumeLayout(false);

        }
    }
}
