/*
 * A WinForms user control pairs an image combo box of Revit element types with a load button. An
 * InitializeData overload stores the document, category, family path, search key and search mode,
 * then FillImgGrpCmb fetches matching types through GetElementExists, adds each to the combo and
 * rebuilds one hidden child control per family through UpdateFamilyItems. Choosing an entry raises
 * SelectedTypeChanged. The load button loads a family with the stored settings, refills the list
 * and selects the first entry. A document must be set before any fill, because every fill reads
 * m_doc.
 */
using JALNENIA.BIM.Revit.Operations;
using JALNENIA.BIM.Revit.Operations.FamilyEditor;
using JALNENIA.BIM.Util.Utility;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 族类型选择及载入图形用户接口
    /// </summary>
    public class ImageTypeLoadControl : UserControl
    {
        /// <summary>
        /// Document queried by every fill; it stays null until an InitializeData overload or the
        /// mUiApp setter assigns it.
        /// </summary>
        Document m_doc;
        /// <summary>
        /// The BuiltInCategory held as an int; it is passed to the lookup and turned back into an
        /// ElementId when loading.
        /// </summary>
        int m_categoryValue;
        /// <summary>
        /// The lambdas assigned here read m_categoryValue each time they run, not when they are
        /// created, so a later category change applies to them.
        /// </summary>
        Func<ElementType, bool> m_rules;
        UIApplication m_uiapp;
        string m_searchKey;
        SearchMode m_searchMode;
        string m_famiyPath;
        /// <summary>
        /// Number of types added by the latest non-empty fill; after a load it becomes the button's
        /// tooltip.
        /// </summary>
        int m_itemCount;
        public event EventHandler<SelectedTypeChangedEventArgs> SelectedTypeChanged;
        LzExternalCommand m_cmd;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnLoad;
        private ImageGroupComboBox imageGroupComboBox1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageTypeLoadControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 所有选项
        /// </summary>
        public System.Collections.Generic.IEnumerable<ImageGroupComboBoxItem> Items
        {
            get
            {
                // Only entries of type ImageGroupComboBoxItem are returned; UpdateFamilyItems
                // groups these by ProductionName.
                return imageGroupComboBox1.Items.OfType<ImageGroupComboBoxItem>();
            }
        }

        /// <summary>
        /// 设置当前项，执行SelectedTypeChanged事件
        /// </summary>
        /// <param name="item"></param>
        public void SetCurrentItem(ImageGroupComboBoxItem item)
        {
            // Raises SelectedTypeChanged without changing the combo's selection.
            var args = new SelectedTypeChangedEventArgs(((ComboBoxObject)item.Value).Type);
            // item.Value must be a ComboBoxObject, or the cast above throws; with no handler
            // attached nothing happens.
            if (SelectedTypeChanged != null) SelectedTypeChanged(this, args);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="category"></param>
        public void InitializeData(Document doc, BuiltInCategory category)
        {
            // This overload neither fills the list nor sets m_uiapp, so the load button needs one
            // of the other overloads first.
            m_doc = doc;
            m_categoryValue = (int)category;
            m_rules = et => m_categoryValue == et.Category.Id.IntegerValue;
            m_famiyPath = "";
        }

        /// <summary>
        /// 根据Command的某些属性进行初始化
        /// </summary>
        /// <param name="uiapp"></param>
        /// <param name="category"></param>
        /// <param name="familyPath">假如searchMode是"Name"的话，把族名填入familyPath</param>
        /// <param name="searchKey"></param>
        /// <param name="searchMode"></param>
        public void InitializeData(UIApplication uiapp, BuiltInCategory category, string familyPath, string searchKey = "", SearchMode searchMode = SearchMode.File)
        {
            // The overload above resets m_famiyPath to "" before the caller's values are applied.
            InitializeData(uiapp.ActiveUIDocument.Document, category);
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            m_categoryValue = (int)category;
            m_rules = et => m_categoryValue == et.Category.Id.IntegerValue;

            // m_cmd receives the caller's searchMode and key before the "绝缘段" rewrite below.
            m_cmd = new LzExternalCommand(m_uiapp, category, searchMode, familyPath, searchKey);
            // For mechanical equipment, the key "绝缘段" is shortened to "绝缘" and the mode forced to
            // Name; for example, ("绝缘段", File) becomes ("绝缘", Name).
            if (category == BuiltInCategory.OST_MechanicalEquipment)
            {
                switch (searchKey)
                {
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
                // For lighting fixtures, the keys "防爆灯灯座" and "灯座" keep their text but force File
                // mode; any other key keeps the caller's mode.
                switch (searchKey)
                {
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
            // The fill runs last because it reads every field set above.
            FillImgGrpCmb();
        }

        /// <summary>
        /// 根据参数进行族类型初始化
        /// </summary>
        /// <param name="uiapp"></param>
        /// <param name="rules">规则：判断是否是需要的族类型</param>
        /// <param name="familyPath">族路径</param>
        /// <param name="searchKey">搜索关键字（文件名或族类型描述）</param>
        /// <param name="searchMode">搜索模式</param>
        public void InitializeData(UIApplication uiapp, Func<ElementType, bool> rules, string familyPath, string searchKey = "", SearchMode searchMode = SearchMode.File)
        {
            // This overload leaves m_categoryValue as it was, so the fill uses the category set
            // earlier, or 0 if none was ever set.
            m_rules = rules;
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            m_searchKey = searchKey;
            m_famiyPath = familyPath;
            m_searchMode = searchMode;
            FillImgGrpCmb();
        }

        /// <summary>
        /// 刷新族类型图片下拉框
        /// </summary>
        /// <param name="builtCategory"></param>
        /// <param name="searchKey"></param>
        public void ReFillImgGrpCmb(BuiltInCategory builtCategory, string searchKey)
        {
            // Falls back to the UI app of the document's application when none was set.
            m_uiapp = m_uiapp ?? m_doc.Application.GetUiApp();
            // When m_uiapp is null, m_doc must already be set, or m_doc.Application throws.
            m_categoryValue = (int)builtCategory;
            // Passes the default File mode, so any earlier mode is replaced unless the key itself
            // forces one.
            InitializeData(m_uiapp, builtCategory, m_famiyPath, searchKey);
            // Unlike the m_cmd built inside InitializeData, this one gets m_searchMode after any
            // key-based rewrite.
            m_cmd = new LzExternalCommand(m_uiapp, builtCategory, m_searchMode, m_famiyPath, searchKey);            
            // The list is filled a second time; Items.Clear in FillImgGrpCmb keeps entries from
            // doubling.
            FillImgGrpCmb();
        }

        /// <summary>
        /// 获取组合控件选择的ElementType类型值
        /// </summary>
        /// <returns></returns>
        public ElementType GetSelectedType()
        {
            // Returns null when nothing is selected.
            if (imageGroupComboBox1.ComboBox.SelectedIndex == -1) return null;
            // The selected entry must be an ImageGroupComboBoxItem whose Value is a
            // ComboBoxObject.
            return ((ComboBoxObject)((ImageGroupComboBoxItem)imageGroupComboBox1.ComboBox.SelectedItem).Value).Type;
        }

        /// <summary>
        /// 载入按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // The stored int category is turned back into an ElementId, so loading uses the
                // same category that the list shows.
                BimFamilyEditor.LoadFamilyFromElement(m_uiapp, new ElementId(m_categoryValue), m_famiyPath, m_searchKey, m_searchMode);  
                FillImgGrpCmb();
                // Reached only if the load and the refill did not throw, so the colour marks a
                // completed load.
                btnLoad.BackColor = System.Drawing.Color.Teal;
                toolTip1.SetToolTip(btnLoad, m_itemCount.ToString());
                imageGroupComboBox1.FirstSelectedIndex();
            }
            catch (Exception ex)
            {
            	// The bare throw rethrows the same exception with its original stack trace after
            	// it is recorded.
            	ex.Record();
            	throw;
            }
        }

        /// <summary>
        /// 填充族类型图形下拉框
        /// </summary>
        private void FillImgGrpCmb()
        {
            // Cleared first; when the lookup is empty, m_itemCount keeps its previous value.
            imageGroupComboBox1.Items.Clear();
            // Also called after clearing, so the hidden family controls are removed even when the
            // lookup below returns nothing.
            UpdateFamilyItems();
            // The result maps keys to collections of types; each key's types are added in
            // enumeration order.
            var dict = m_doc.GetElementExists(m_categoryValue, m_famiyPath, m_searchKey, m_searchMode);
            if (dict.Count < 1 || dict.Values.Count < 1)
            {
                return;
            }
            // Reset only after the empty check, which is why an empty lookup keeps the old count.
            m_itemCount = 0;
            foreach (var ekey in dict.Keys)
            {
                foreach (var eleType in dict[ekey])
                {
                    imageGroupComboBox1.AddItem(eleType);
                    m_itemCount++;
                }
            }
            // Rebuilds the hidden family controls from the list just filled.
            UpdateFamilyItems();
        }

        /// <summary>
        /// 根据父组件大小设定子组件大小
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // At the default 325 × 48 size: combo 240 × 44, button at (244, 2) sized 77 × 25.
            imageGroupComboBox1.Width = 240;
            // The combo fills the control's height less 4, so a 48 px control gives a 44 px combo.
            imageGroupComboBox1.Height = Height - 4;
            btnLoad.Location = new System.Drawing.Point(imageGroupComboBox1.Width + 4, 2);
            btnLoad.Size = new System.Drawing.Size(Width - imageGroupComboBox1.Width - 8, 25);

            // The base call comes after the layout, so SizeChanged handlers see the resized
            // children.
            base.OnSizeChanged(e);
        }

        private void imageGroupComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 (list cleared) raises no event.
            if (imageGroupComboBox1.ComboBox.SelectedIndex == -1) return;
            // The same casts as GetSelectedType, so every entry must hold a ComboBoxObject.
            var args = new SelectedTypeChangedEventArgs(((ComboBoxObject)((ImageGroupComboBoxItem)imageGroupComboBox1.ComboBox.SelectedItem).Value).Type);
            if (SelectedTypeChanged != null)
                SelectedTypeChanged(this, args);
        }

        /// <summary>
        /// 资源管理器并清除所有事件
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing it also disposes the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 自动初始化所有组件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnLoad = new System.Windows.Forms.Button();
            this.imageGroupComboBox1 = new JALNENIA.BIM.RevitCommonLib.ImageGroupComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(250, 2);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(72, 25);
            this.btnLoad.TabIndex = 1;
            this.btnLoad.Text = "载入";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // imageGroupComboBox1
            // 
            this.imageGroupComboBox1.AcceptsReturn = true;
            this.imageGroupComboBox1.AcceptsTab = true;
            this.imageGroupComboBox1.Location = new System.Drawing.Point(2, 3);
            this.imageGroupComboBox1.Name = "imageGroupComboBox1";
            this.imageGroupComboBox1.Size = new System.Drawing.Size(240, 44);
            this.imageGroupComboBox1.TabIndex = 2;
            this.imageGroupComboBox1.SelectedIndexChanged += new System.EventHandler(this.imageGroupComboBox1_SelectedIndexChanged);
            // 
            // ImageTypeLoadControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.imageGroupComboBox1);
            this.Name = "ImageTypeLoadControl";
            this.Size = new System.Drawing.Size(325, 48);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 按下拉框的项更新不显示的族项控件（每族一个ImageGroupComboBoxItem，其子控件为该族的类型项）。
        /// </summary>
        private void UpdateFamilyItems()
        {
            // The controls are copied to a list first so that removing them does not alter the
            // collection being looped over.
            foreach (var old in Controls.OfType<ImageGroupComboBoxItem>().ToList())
            {
                Controls.Remove(old);
                old.Dispose();
            }
            // One hidden control per ProductionName; for example, three types with names A, A and
            // B give two controls, A having two children.
            foreach (var group in Items.GroupBy(item => item.ProductionName))
            {
                var famItem = new ImageGroupComboBoxItem { ProductionName = group.Key };
                foreach (var item in group)
                    famItem.Controls.Add(new ImageModelListBoxItem { Text = ((ComboBoxObject)item.Value).Type.Name, Tag = item });
                Controls.Add(famItem);
            }
        }

        /// <summary>
        /// 选中的族项；设置时选中该族的第一个类型。
        /// </summary>
        public ImageGroupComboBoxItem ProductionSelectItem
        {
            get
            {
                var selected = imageGroupComboBox1.SelectedItem as ImageGroupComboBoxItem;
                // Looks up the hidden family control by name, so it returns null if
                // UpdateFamilyItems has not run since the list changed.
                return selected == null ? null : Controls.OfType<ImageGroupComboBoxItem>().FirstOrDefault(f => f.ProductionName == selected.ProductionName);
            }
            set
            {
                // A null family, or one with no type children, leaves the selection unchanged.
                var first = value == null ? null : value.Controls.OfType<ImageModelListBoxItem>().FirstOrDefault();
                if (first != null) ModelSelectItem = first;
            }
        }

        /// <summary>
        /// 选中的类型项；设置时选中该类型。
        /// </summary>
        public ImageModelListBoxItem ModelSelectItem
        {
            get
            {
                var family = ProductionSelectItem;
                // Tag is an object, so == compares references, and only the very entry stored by
                // UpdateFamilyItems matches.
                return family == null ? null : family.Controls.OfType<ImageModelListBoxItem>().FirstOrDefault(m => m.Tag == imageGroupComboBox1.SelectedItem);
            }
            set
            {
                if (value != null && value.Tag != null) imageGroupComboBox1.SelectedItem = value.Tag;
            }
        }

        /// <summary>
        /// 选中的族类型（没有选中时为null）。
        /// </summary>
        public ElementType SelectedType
        {
            get { return GetSelectedType(); }
        }

        /// <summary>
        /// 选中的族类型Id（没有选中时为InvalidElementId）。
        /// </summary>
        public ElementId SelectedTypeId
        {
            // With nothing selected this returns InvalidElementId rather than null.
            get { var type = GetSelectedType(); return type == null ? ElementId.InvalidElementId : type.Id; }
        }

        /// <summary>
        /// 选中的族类型（FamilySymbol）。
        /// </summary>
        public FamilySymbol MObjSymbol
        {
            // The as cast gives null when the selected type is not a FamilySymbol.
            get { return GetSelectedType() as FamilySymbol; }
        }

        /// <summary>
        /// 运行中的UIApplication。
        /// </summary>
        public UIApplication mUiApp
        {
            get { return m_uiapp; }
            // m_doc changes only when the application has an active UI document; otherwise the
            // previous document is kept.
            set { m_uiapp = value; if (value != null && value.ActiveUIDocument != null) m_doc = value.ActiveUIDocument.Document; }
        }

        /// <summary>
        /// 族库中的标签（检索关键字）。
        /// </summary>
        public string buildtag
        {
            get { return m_searchKey; }
            set { m_searchKey = value; }
        }

        /// <summary>
        /// 族的类别。
        /// </summary>
        public BuiltInCategory familyCategory
        {
            get { return (BuiltInCategory)m_categoryValue; }
            // Only the category and rule change here; the list is not refilled.
            set { m_categoryValue = (int)value; m_rules = et => m_categoryValue == et.Category.Id.IntegerValue; }
        }

        private IImageTypeParameterFilter m_typeFilter;

        /// <summary>
        /// 类型过滤：设置后列出其类别的族类型（已有文档时立即刷新并选中第一项）。
        /// </summary>
        public IImageTypeParameterFilter ImageTypeParameterFilter
        {
            get { return m_typeFilter; }
            set
            {
                m_typeFilter = value;
                // value must not be null, because its Category is read before any check.
                familyCategory = value.Category;
                // Without a document the filter and category are only stored; the list is filled
                // later.
                if (m_doc == null) return;
                FillImgGrpCmb();
                imageGroupComboBox1.FirstSelectedIndex();
            }
        }

        /// <summary>
        /// 族是否来自项目资源文件。
        /// </summary>
        public bool bIsProjResFile { get; set; }

        /// <summary>
        /// 载入标志：与上次刷新时不同时，UpdateBySymbol重新填充列表。
        /// </summary>
        public int familyLoadFlag { get; set; }

        /// <summary>
        /// int.MinValue makes the first UpdateBySymbol call fill the list unless familyLoadFlag is
        /// also int.MinValue.
        /// </summary>
        private int m_loadedFlag = int.MinValue;

        /// <summary>
        /// 按类别刷新族类型列表（载入标志变化或类别变化时），并选中给定的类型（为null时选中第一项）。
        /// </summary>
        public void UpdateBySymbol(FamilySymbol symbol, BuiltInCategory category)
        {
            // The list is refilled only when the flag or the category differs from the last fill;
            // when both match, the current entries are reused.
            if (familyLoadFlag != m_loadedFlag || (int)category != m_categoryValue)
            {
                familyCategory = category;
                m_loadedFlag = familyLoadFlag;
                FillImgGrpCmb();
            }
            // Types are matched by element id, not by reference, so a symbol fetched separately
            // still finds its entry.
            var item = symbol == null ? null : Items.FirstOrDefault(i => ((ComboBoxObject)i.Value).Type.Id == symbol.Id);
            if (item != null) imageGroupComboBox1.SelectedItem = item;
            else imageGroupComboBox1.FirstSelectedIndex();
        }

        /// <summary>
        /// 设置载入按钮的提示文字。
        /// </summary>
        public void ChangeContextMenuText(string text)
        {
            // The text lasts until the next successful load replaces it with the item count.
            toolTip1.SetToolTip(btnLoad, text);
        }

        /// <summary>
        /// item高度
        /// </summary>
        [DefaultValue(48)]
        public int ItemHeight
        {
            // DefaultValue only informs the designer; the real value comes from the inner combo.
            get
            {
                return imageGroupComboBox1.ItemHeight;
            }
            set
            {
                // The value is passed to the inner combo, which is where the height is kept.
                imageGroupComboBox1.ItemHeight = value;
            }
        }
    }

    /// <summary>
    /// Carries the type selected when SelectedTypeChanged is raised; handlers may replace it
    /// through the setter.
    /// </summary>
    public class SelectedTypeChangedEventArgs : EventArgs
    {
        private ElementType elementType;
        public ElementType ElementType
        {
            get
            {
                return elementType;
            }
            set
            {
                elementType = value;
            }
        }

        public SelectedTypeChangedEventArgs(ElementType eleType)
        {
            elementType = eleType;
        }
    }
}
