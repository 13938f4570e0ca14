/*
 * Wraps one Revit family file given by its path and lets callers read its preview image, the
 * parameter values of each family type, and the views whose titles name image files. Reading
 * Thumbnail opens and activates the file through the UIApplication and stores the opened document
 * in RfaDoc. GetParamInfo and GetPrintedViews then query that document, so UiApp must be set and
 * the document opened first, either by Thumbnail or by the RfaDoc setter. Parameter values that
 * are neither strings nor element ids are formatted by FamilyParamValueString.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace JALNENIA.BIM.RevitToolBox
{
    public class RfaFile
    {
        //族预览图象
        private static object noThumb = null; // ImageSource: typed object so that the class loads where WPF is missing (Mono)

        /// <summary>
        /// Frees the GDI bitmap handle that Bitmap.GetHbitmap creates in Thumbnail. The WPF
        /// conversion does not release it, so without this each read leaks one GDI object.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        #region property
        /// <summary>
        /// Must be assigned before Thumbnail is read, because the getter calls
        /// OpenAndActivateDocument on it.
        /// </summary>
        private Autodesk.Revit.UI.UIApplication uiApp = null;

        /// <summary>
        /// 是族库管理器的主方法UIApplication
        /// </summary>
        public Autodesk.Revit.UI.UIApplication UiApp
        {
            get { return uiApp; }
            set { uiApp = value; }
        }


        /// <summary>
        /// Null until Thumbnail runs or a caller assigns it. GetParamInfo and GetPrintedViews use
        /// it without a null check.
        /// </summary>
        private Autodesk.Revit.DB.Document rfaDoc = null;

        /// <summary>
        /// 用于存储打开的rfa族文件
        /// </summary>
        public Autodesk.Revit.DB.Document RfaDoc
        {
            get { return rfaDoc; }
            set { rfaDoc = value; }
        }


        /// <summary>
        /// Derived from the stored path: for example, lib\Door.rfa gives Door.rfa here and Door
        /// from NameWithoutExtension.
        /// </summary>
        public string Name { get { return System.IO.Path.GetFileName(this.fullName); } }


        public string NameWithoutExtension { get { return System.IO.Path.GetFileNameWithoutExtension(this.Name); } }

        private string fullName;

        /// <summary>
        /// 文件的完整路径
        /// </summary>
        public string FullName { get { return fullName; } set { this.fullName = value; } }

        /// <summary>
        /// 文件的预览图象
        /// </summary>
        public ImageSource Thumbnail
        {
            get
            {
                // Every read reopens and activates the file and overwrites RfaDoc, so reading this
                // property also changes Revit's active document.
                this.RfaDoc = this.uiApp.OpenAndActivateDocument(this.FullName).Document;

                ImageSource thumbnail = null;
                System.Drawing.Image img = ImageImporter.ImportImage(this.RfaDoc, "{3D View}");
                // A 1x1 image is treated as having no real preview and is replaced by the packaged
                // kakkei.jpg resource.
                if (img.Width == 1 && img.Height == 1)
                {
                    Uri uri = new Uri("/JALNENIA.BIM.RevitToolBox;component/Image/kakkei.jpg", UriKind.Relative);
                    var backgroundImg = new BitmapImage(uri);

                    thumbnail = backgroundImg;
                }
                else
                {

                    var MyBitmap = new System.Drawing.Bitmap(img);
                    IntPtr bmpPt = MyBitmap.GetHbitmap();
                    // Copies the GDI bitmap into a WPF BitmapSource, after which the handle and
                    // the intermediate Bitmap can be released.
                    ImageSource source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                          bmpPt,
                          IntPtr.Zero,
                          System.Windows.Int32Rect.Empty,
                          System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    DeleteObject(bmpPt);
                    MyBitmap.Dispose();
                    // Freezing makes the image read-only, so it can be used from threads other
                    // than the one that built it.
                    source.Freeze();

                    thumbnail = source;
                }
                // The imported image is disposed in both branches, once its pixels have been
                // copied or set aside.
                img.Dispose();
                return thumbnail;

            }
        }
        #endregion


        /// <summary>
        /// 初始化构造函数
        /// </summary>
        /// <param name="fullName">为族库的完整路径</param>
        public RfaFile(string fullName)
        {
            this.FullName = fullName;
        }

        /// <summary>
        /// 返回族文件中的参数信息
        /// </summary>
        /// <param name="typeNames">返回族文件的类型名称（类型参数名称）</param>
        /// <param name="typeParams">返回族文件的类型名称（类型参数名称）和参数集（包括：参数名，参数类型，参数值）</param>
        /// <example>这里一个示例用来调用该方法。
        /// <code>
        /// IList&lt;string&gt; typeNames;
        /// Dictionary&lt;string,ObservableCollection&lt;RfaParam&gt;&gt; typeParams;
        /// file.GetParamInfo(out typeNames, out typeParams);
        /// </code>
        /// </example>
        public bool GetParamInfo(out IList<string> typeNames, out Dictionary<string, ObservableCollection<RfaParam>> typeParams)
        {

            // Both outputs are created fresh on each call, and the method returns true on every
            // path that does not throw.
            typeNames = new List<string>();
            typeParams = new Dictionary<string, ObservableCollection<RfaParam>>();

            FamilyParameter parameter = rfaDoc.FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_NAME);

            // Each family type yields one dictionary entry, and a repeated type name would make
            // Dictionary.Add throw.
            foreach (var item in rfaDoc.FamilyManager.Types)
            {
                var type = item as FamilyType;
                string typeName = type.Name;
                typeNames.Add(typeName);
                ObservableCollection<RfaParam> pars = new ObservableCollection<RfaParam>();
                foreach (var para in rfaDoc.FamilyManager.Parameters)
                {
                    var param = para as FamilyParameter;
                    RfaParam rparam = new RfaParam();
                    rparam.Group = param.Definition.ParameterGroup.ToString();
                    rparam.Name = param.Definition.Name;
                    // Inaccessible parameters are skipped after Group and Name are filled, so they
                    // never reach the list.
                    if (!param.IsAccessible)
                    {
                        // 参数不可报
                        continue;
                    }
                    // Strings and element ids are read directly, and an element id becomes its
                    // integer text. Integer values fall through to FamilyParamValueString, which
                    // returns an empty string for them.
                    if (param.StorageType == StorageType.String)
                        rparam.Value = type.AsString(param);
                    else if (param.StorageType == StorageType.ElementId)
                        rparam.Value = type.AsElementId(param)?.IntegerValue.ToString();
                    else
                        rparam.Value = this.FamilyParamValueString(type, param, rfaDoc);
                    if (param.IsShared)
                        rparam.Type = "共享参数";
                    // Checked after IsShared, so a shared instance parameter ends up labelled 实例.
                    // A parameter that is neither keeps RfaParam's default Type.
                    if (param.IsInstance)
                        rparam.Type = "实例";
                    if (param.IsDeterminedByFormula)
                        rparam.Formulor = param.Formula;

                    pars.Add(rparam);
                }
                // Sorts each type's parameters by name, so the order does not depend on how
                // FamilyManager enumerates them.
                pars = new ObservableCollection<RfaParam>(from item2 in pars orderby item2.Name ascending select item2 into result select result);
                typeParams.Add(typeName, pars);
            }

            return true;
        }

        /// <summary>
        /// 查找所有以图片作为标题的视图（模板视图除外）
        /// </summary>
        /// <returns></returns>
        /// <example>这里一个示例用来调用该方法。
        /// <code>
        /// file.GetPrintedViews();
        /// </code>
        /// </example>
        public List<Autodesk.Revit.DB.View> GetPrintedViews()
        {
            FilteredElementCollector collector = new FilteredElementCollector(this.RfaDoc);
            var views = collector.OfClass(typeof(Autodesk.Revit.DB.View)).Cast<Autodesk.Revit.DB.View>().ToList<Autodesk.Revit.DB.View>();
            // The extension match is a case-sensitive substring search, so a title such as
            // Logo.png passes this step but Logo.PNG does not.
            var resultViews = from item in views
                              where item.Title.Contains(".jpg") || item.Title.Contains(".bmp") || item.Title.Contains(".png") || item.Title.Contains(".jpeg") || item.Title.Contains(".gif")
                              select item;

            //只装入“图例”、“详图构建”和“平面”视图
            resultViews = from item in resultViews where (item.ViewType == ViewType.DraftingView || item.ViewType == ViewType.FloorPlan || item.ViewType == ViewType.DrawingSheet) select item;

            //去除模板视图
            resultViews = from item in resultViews where LayoutViewManager.IsViewTemplate(item) == false select item;

            return resultViews.ToList<Autodesk.Revit.DB.View>();
        }

        /// <summary>
        /// Strings come back as stored, and doubles are handled below. An element id gives text
        /// only for instance parameters: first the id number, then the element's name if the
        /// document finds that element. Integer and other storage types return an empty string.
        /// </summary>
        private string FamilyParamValueString(FamilyType ft, FamilyParameter fp, Document doc)
        {
            string str = "";
            StorageType storageType = fp.StorageType;
            if (storageType != StorageType.Double)
            {
                switch (storageType)
                {
                    case StorageType.String:
                        str = ft.AsString(fp);
                        return str;

                    case StorageType.ElementId:
                        if (fp.IsInstance)
                        {
                            str = ft.AsElementId(fp).IntegerValue.ToString();
                            var el = doc.get_Element(ft.AsElementId(fp));
                            if (el != null)
                            {
                                str = el.Name;
                            }
                        }
                        return str;
                }
                return str;
            }
            // Doubles are formatted with the document units where Revit allows it (empty when the
            // type has no value). Otherwise the raw internal value is returned.
            if (UnitFormatUtils.CanFormatForUnits(fp.Definition.UnitType))
            {
                return ft.AsValueString(fp)?.Trim() ?? str;
            }
            // Reached when the unit type cannot be formatted; it returns the raw value in Revit
            // internal units, for example a length in feet.
            return ft.AsDouble(fp).ToString();
        }


    }
}
