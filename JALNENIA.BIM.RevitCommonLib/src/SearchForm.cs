using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using JALNENIA.BIM.RevitCommonLib.Commons;
using Color = System.Drawing.Color;

namespace JALNENIA.BIM.RevitCommonLib
{
    public partial class SearchForm : RevitToolFormBase
    {
        private UIDocument uiDoc;
        private Toggle shrinkAreaOption;
        private Toggle shrinkAreaSearch;
        /// <summary>
        /// While true, the keyword set is a single empty string. string.Contains("") is always
        /// true, so any element with at least one non-null value string passes TrySearch.
        /// </summary>
        private bool firstAccess = true;
        private HashSet<ElementId> allids;
        private Element ele;

        public SearchForm(UIDocument uiDoc)
        {
            InitializeComponent();
            this.uiDoc = uiDoc;
        }




        #region 窗体事件相应

        private void SearchForm_Load(object sender, EventArgs e)
        {

            lvResult.DoubleBuffered(true);

            Size = new System.Drawing.Size(310, 247);

            InitialzeShrinkArea();

            UpdateCmbCategory();

            //动态增减级数
            cmbCategory.SelectedIndexChanged += cmbCategory_SelectedIndexChanged;
            //选择单个属性值统计
            lvResult.SelectedIndexChanged += lvResult_SelectedIndexChanged;


            lvResult.Columns[0].Width = 60;
            lvResult.Columns[1].Width = 60;
            lvResult.Columns[2].Width = 60;
            lvResult.Columns[3].Width = 120;

            imageList1.ColorDepth = ColorDepth.Depth32Bit;
            imageList1.TransparentColor = Color.White;
            imageList1.Images.Add(Resources.Hide);
            imageList1.Images.Add(Resources.Visible);

            // Zoom starts checked only when exactly one element is selected.
            chkZoom.Checked = uiDoc.Selection.GetElementIds().Count == 1;
        }

        /// <summary>
        /// The combos are refreshed once for every tracked id that was modified, and newly added
        /// ids are then tracked. Any exception, including an unset allids, is swallowed so the
        /// document event never fails.
        /// </summary>
        private void Application_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            try
            {
                ICollection<ElementId> modifiedIds = e.GetModifiedElementIds();
                foreach (var id in allids)
                {
                    if (modifiedIds.Contains(id))
                    {
                        UpdateCmbFamilyType();
                        UpdateCmbMaterial();
                    }
                }

                allids.UnionWith(e.GetAddedElementIds());
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A height of exactly 100 marks the collapsed state. The heights 100 and 261 must stay in
        /// step with the sizes set elsewhere in this form.
        /// </summary>
        private void btnToggle_Click(object sender, EventArgs e)
        {
            if (Height == 100)
            {
                btnToggle.Text = "显示结果 ↓";
                Height = 261;
                lvResult.Enabled = true;
            }
            else
            {
                btnToggle.Text = "显示结果 ↑";
                Height = 100;
                lvResult.Enabled = false;
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Size = new System.Drawing.Size(310, 261);
            DoSearch();
        }

        /// <summary>
        /// Changing the category collapses the result area to the 125-pixel layout.
        /// </summary>
        private void cmbCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCmbFamilyType();
            Size = new System.Drawing.Size(310, 125);
        }

        /// <summary>
        /// Counts distinct first-column texts among the selected rows. For example, five selected
        /// rows covering two categories show "2种".
        /// </summary>
        private void lvResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvResult.SelectedItems.Count != 0)
            {
                lbResult.Text =
                    (from item in (from item in lvResult.SelectedItems.OfType<ListViewItem>()
                                   select item.Index).Select((i) => lvResult.Items[i])
                     select item.Text).Distinct().Count() + "种";
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SearchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Both toggles share btnSearch as their indicator. BeginInvoke defers the image change to
        /// the message loop, so the form handle must exist.
        /// </summary>
        private void InitialzeShrinkArea()
        {
            shrinkAreaSearch = new Toggle(groupBox1, btnSearch);
            shrinkAreaSearch.Toggled += () =>
            {
                BeginInvoke((Action)delegate ()
                {
                    btnSearch.BackgroundImage = Resources.Visible;
                });
            };
            shrinkAreaSearch.UnToggled += () =>
            {
                BeginInvoke((Action)delegate ()
                {
                    btnSearch.BackgroundImage = Resources.Hide;
                });
            };
            shrinkAreaSearch.Checked = false;
            shrinkAreaOption = new Toggle(groupBox2, btnSearch);
            shrinkAreaOption.Toggled += () =>
            {
                BeginInvoke((Action)delegate ()
                {
                    btnSearch.BackgroundImage = Resources.Visible;
                });
            };
            shrinkAreaOption.UnToggled += () =>
            {
                BeginInvoke((Action)delegate ()
                {
                    btnSearch.BackgroundImage = Resources.Hide;
                });
            };
            shrinkAreaOption.Checked = false;
        }

        #endregion

        #region 界面方法

        //过滤类别列表
        private void UpdateCmbCategory()
        {
            cmbCategory.Items.Clear();
            // Only model categories are offered.
            IEnumerable<Category> cates = from Category cate in uiDoc.Document.Settings.Categories
                                          where cate.CategoryType == CategoryType.Model
                                          select cate;
            foreach (var cat in cates)
            {
                cmbCategory.Items.Add(cat);
            }
        }

        //过滤族名（单列）
        private void UpdateCmbFamilyType()
        {
            cmbFamilyType.Items.Clear();
        }

        //过滤材质名称（单行）
        private void UpdateCmbMaterial()
        {
            cmbMaterial.Items.Clear();
            if (cmbFamilyType.SelectedItem != null)
            {
                FilteredElementCollector fec = new FilteredElementCollector(uiDoc.Document);
                IEnumerable<Element> instances = from ele in fec.OfClass(typeof(FamilyInstance)).WhereElementIsNotElementType()
                                                 select ele;
                foreach (var instance in instances)
                {
                    var family_names = from family_type in uiDoc.Document.GetElement(instance.GetTypeId()).ParametersMap.OfType<Autodesk.Revit.DB.Parameter>()
                                       where family_type.Definition.Name == "族名与类型"
                                       select family_type.AsString();
                    if (family_names.Contains(cmbFamilyType.SelectedItem.ToString()))
                    {
                        var materialones = from material in instance.ParametersMap.OfType<Autodesk.Revit.DB.Parameter>()
                                           where material.Definition.ParameterType == ParameterType.Material
                                           select material.AsValueString();
                        foreach (string matName in materialones)
                        {
                            if (matName.Length != 0)
                                cmbMaterial.Items.Add(matName);
                        }
                    }
                }
            }
        }

        //执行搜索功能
        private bool DoSearch()
        {
            bool ret = false;

            if (uiDoc.ActiveView == null || uiDoc == null)
            {
                MessageBox.Show("Need to be active a View");
                return ret;
            }
            try
            {
                Category category = cmbCategory.SelectedItem as Category;
                ElementType type = cmbFamilyType.SelectedItem as ElementType;
                Material material = cmbMaterial.SelectedItem == null ? null : new FilteredElementCollector(uiDoc.Document).OfClass(typeof(Material)).Cast<Material>().FirstOrDefault(m => m.Name == cmbMaterial.SelectedItem.ToString());
                Document doc = uiDoc.Document;
                HashSet<string> keys = new HashSet<string>();
                if (!firstAccess)
                {

                    // Keywords are split on '|', spaces are removed and empty parts are dropped.
                    // For example, "wall | door 1" becomes {"wall", "door1"}.
                    foreach (string item in txtContent.Text.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string newItem = item.Replace(" ", "");
                        if (newItem.Length > 0)
                        {
                            keys.Add(newItem);
                        }
                    }
                }
                else
                {
                    keys.Add("");
                }
                IEnumerable<Element> results2 = null;
                // With zero or one selected element, the search covers the active view's elements
                // of the chosen category. With more, it covers only the selection.
                if (uiDoc.Selection.GetElementIds().Count <= 1)
                {
                    IEnumerable<Element> instances = from ele in new FilteredElementCollector(doc, doc.ActiveView.Id).WhereElementIsNotElementType()
                                                     select ele;
                    if (category != null)
                    {
                        instances = from ele in instances where ele.Category != null && category.Id.IntegerValue == ele.Category.Id.IntegerValue select ele as Element;
                    }
                    if (type != null)
                    {
                        instances = from element in instances where element.GetTypeId().IntegerValue == type.Id.IntegerValue select element;
                    }
                    if (material != null)
                    {
                        instances = from ele in instances where material.Id.IntegerValue == ele.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsElementId().IntegerValue select ele;
                    }
                    // Parts are mapped to the element of their first material, and other
                    // non-family-instances become null ids.
                    Func<ElementId, Element> selectMapper = 
                        id => id == null ? null : doc.GetElement(id);
                    // Only family instances can pass the keyword filter; anything else is dropped.
                    Func<Element, bool> whereMapper =
                        ele =>  ele is FamilyInstance ? TrySearch(ele as FamilyInstance, keys) : false;
                   
                    results2 = (from id in instances.Cast<Element>().Select((ele)=>(ele as FamilyInstance != null) ? ele.Id : (ele as Part == null) ? null : (ele as Part).GetMaterialIds(false).FirstOrDefault())
                                   select selectMapper(id))
                               .Where(whereMapper).OrderBy((ele) => ele, Comparer<Element>.Create(SearchForm.Compare));

                    BindResult(results2.ToList());
                }
                else
                {
                    IEnumerable<Element> selEles = from id in uiDoc.Selection.GetElementIds() select doc.GetElement(id);
                    if (category != null)
                    {
                        selEles = from ele in selEles where ele.Category != null && category.Id.IntegerValue == ele.Category.Id.IntegerValue select ele as Element;
                    }
                    else
                    {
                        selEles = from ele in selEles where ele.Category != null select ele as Element;
                    }
                    if (type != null)
                    {
                        selEles = from ele in selEles where type.Id.IntegerValue == ele.GetTypeId().IntegerValue select ele;
                    }
                    if (material != null)
                    {
                        selEles = from ele in selEles where material.Id.IntegerValue == ele.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsElementId().IntegerValue select ele;
                    }
                    BindResult((from ele in selEles where TrySearch(ele, keys) select ele).ToList().OrderBy((ele) => ele, Comparer<Element>.Create(SearchForm.Compare)).ToList());
                }
                ret = true;
                return ret;
            }
            catch (System.ArgumentNullException)
            {

                lbResult.Text = "搜索失败";
                MessageBox.Show("没有搜索结果");
                return ret;

            }
            catch (Exception ex)
            {

                lbResult.Text = ex.StackTrace;
                return ret;
            }

        }

        /// <summary>
        /// An empty result shades the text box cyan and asks for new criteria. The count label is
        /// still updated.
        /// </summary>
        private void BindResult(List<Element> results)
        {

            if (results.Count != 0)
            {
                Size = new System.Drawing.Size(310, 261);
                txtContent.BackColor = System.Drawing.Color.Empty;
            }
            else
            {
                MessageBox.Show("请重新输入搜索条件");
                txtContent.BackColor = System.Drawing.Color.Cyan;
            }
            lbResult.Text = results.Count + "个";
            // The handler is detached so that clearing the list does not run it. Each row's Tag
            // holds the integer element id.
            lvResult.SelectedIndexChanged -= lvResult_SelectedIndexChanged;
            lvResult.Items.Clear();
            lvResult.SelectedIndexChanged += lvResult_SelectedIndexChanged;

            foreach (Element element in results)
            {
                ListViewItem item = new ListViewItem(this.GetResultStrs(element.Id)) { Tag = element.Id.IntegerValue };

                lvResult.Items.Add(item);
            }
        }

        /// <summary>
        /// The four columns are the category name, the type's FamilyName read by reflection, the
        /// element name, and the name of a material found in a parameter value. The type element
        /// must expose a public FamilyName property.
        /// </summary>
        private string[] GetResultStrs(ElementId id)
        {
            string family_content = "";
            Element ele = uiDoc.Document.GetElement(id);
            if ((ele as FamilyInstance) != null)
            {
                FamilyInstance fami = ele as FamilyInstance;
                FilteredElementCollector fec = new FilteredElementCollector(uiDoc.Document);
                IEnumerable<Material> matId = fec.OfClass(typeof(Material)).Cast<Material>();
                var family_names = from family_type in uiDoc.Document.GetElement(fami.GetTypeId()).ParametersMap.OfType<Autodesk.Revit.DB.Parameter>()
                                   where family_type.Definition.Name == "族名与类型"
                                   select family_type.AsString();
                foreach (var para in fami.ParametersMap.OfType<Autodesk.Revit.DB.Parameter>())
                {
                    // The material column is filled only when the type's "族名与类型" equals the
                    // selected family type text. If several parameters match, the last one wins.
                    if (family_names.FirstOrDefault() == Convert.ToString(cmbFamilyType.SelectedItem) && para.AsValueString() != null)
                    {
                        if (matId.Any(ma => ma.Name == para.AsValueString()))
                            family_content = para.AsValueString();
                    }
                }
            }
            return new[] { GetValue(ele.Category) as string, uiDoc.Document.GetElement(ele.GetTypeId()).GetType().GetProperty("FamilyName").GetValue(uiDoc.Document.GetElement(ele.GetTypeId()), null) as string, ele.Name, family_content };
        }

        /// <summary>
        /// Returns true if any key occurs in any parameter's display string. The match is ordinal
        /// and case-sensitive, and an empty key set returns false.
        /// </summary>
        private bool TrySearch(Element ele, HashSet<string> keys)
        {
            foreach (string key in keys)
            {
                if ((from p in ele.Parameters.OfType<Autodesk.Revit.DB.Parameter>()
                     where p.AsValueString() != null ? p.AsValueString().Contains(key) : false
                     select p.AsValueString()).DefaultIfEmpty().FirstOrDefault() != null)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Each family instance adds its type's "族名与类型" value, so repeated types add repeated
        /// lines. Every material name follows.
        /// </summary>
        private void InitCmbFirstLine()
        {
            IEnumerable<FamilyInstance> fams = from familyinstance in new FilteredElementCollector(uiDoc.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>() select familyinstance;
            foreach (var fam in fams)
            {
                txtContent.AddFirstLine((from type in uiDoc.Document.GetElement(fam.GetTypeId()).ParametersMap.OfType<Autodesk.Revit.DB.Parameter>()
                                         where type.Definition.Name == "族名与类型"
                                         select type.AsValueString()).FirstOrDefault());
            }
            IEnumerable<Material> mats = from mat in new FilteredElementCollector(uiDoc.Document).OfClass(typeof(Material)).Cast<Material>() select mat;
            foreach (var mat in mats)
            {
                txtContent.AddFirstLine(mat.Name);
            }
        }



        /// <summary>
        /// Reads a public Name property by reflection. obj must not be null and must have that
        /// property.
        /// </summary>
        public static object GetValue(object obj)
        {
            return obj.GetType().GetProperty("Name").GetValue(obj, null);
        }

        #endregion

        /// <summary>
        /// 输入关键字后，搜索按关键字进行。
        /// </summary>
        private void txtContent_TextChanged(object sender, EventArgs e)
        {
            firstAccess = false;
        }

        /// <summary>
        /// 结果排序：按类别名、名称，再按Id。
        /// </summary>
        public static int Compare(Element x, Element y)
        {
            int ret = string.Compare(x.Category == null ? "" : x.Category.Name, y.Category == null ? "" : y.Category.Name, StringComparison.Ordinal);
            if (ret == 0)
            {
                ret = string.Compare(x.Name, y.Name, StringComparison.Ordinal);
            }
            return ret != 0 ? ret : x.Id.IntegerValue.CompareTo(y.Id.IntegerValue);
        }

        private void SearchForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private IContainer components;
        private Button btnSearch;
        private Button btnClose;
        private Label label4;
        private Label label3;
        private Button btnToggle;
        private Label label2;
        private Label label1;
        private ImageList imageList1;
        private Label lbResult;
        private WaterMarkTextBox txtContent;
        private CheckBox chkZoom;
        private AutoSizeComboBox cmbFamilyType;
        private AutoSizeComboBox cmbMaterial;
        private AutoSizeComboBox cmbCategory;
        private ListView lvResult;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
    }
}
