namespace JALNENIA.BIM.RevitCommonLib
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// 族文件
    /// </summary>
    public class RfaFile
    {
        /// <summary>
        /// 无预览图时的预览（ImageSource）。Typed object so that the class loads where WPF is missing (Mono).
        /// </summary>
        private static object noThumb;
        /// <summary>
        /// 释放GDI对象
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// 当前操作UiApplication
        /// </summary>
        private Autodesk.Revit.UI.UIApplication uiApp;
        /// <summary>
        /// 当前打开族得文档
        /// </summary>
        private Autodesk.Revit.DB.Document rfaDoc;
        /// <summary>
        /// 文件名
        /// </summary>
        private string fullName;
        /// <summary>
        /// 获得或设置对当前RfaFile对象操作的UiApplication
        /// </summary>
        public Autodesk.Revit.UI.UIApplication UiApp
        {
            get
            {
                return uiApp;
            }

            set
            {
                uiApp = value;
            }
        }

        /// <summary>
        /// 获得或设置当前打开的族文档
        /// </summary>
        public Autodesk.Revit.DB.Document RfaDoc
        {
            get
            {
                return rfaDoc;
            }

            set
            {
                rfaDoc = value;
            }
        }

        /// <summary>
        /// 族文件的名称，包含扩展名
        /// </summary>
        public string Name
        {
            get
            {
                return System.IO.Path.GetFileName(this.fullName);
            }
        }

        /// <summary>
        /// 族文件的名称，不包含扩展名
        /// </summary>
        public string NameWithoutExtension
        {
            get
            {
                return System.IO.Path.GetFileNameWithoutExtension(this.fullName);
            }
        }

        /// <summary>
        /// 族文件的完整路径
        /// </summary>
        public string FullName
        {
            get
            {
                return this.fullName;
            }

            set
            {
                this.fullName = value;
            }
        }

        /// <summary>
        /// 族文件的预览图
        /// </summary>

        public ImageSource Thumbnail
        {
            get
            {
                // Any failure, including a null rfaDoc before the document is opened, returns
                // noThumb instead.
                try
                {
                    // 获得族文件的预览图
                    using (System.Drawing.Bitmap bitmap = this.rfaDoc.get_Thumbnail(6).GetBitmap())
                    {
                        IntPtr hBitmap = bitmap.GetHbitmap();
                        try
                        {
                            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                                hBitmap,
                                IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                        }
                        finally
                        {
                            // 释放GDI位图句柄
                            DeleteObject(hBitmap);
                        }
                    }
                }
                catch (Exception)
                {
                    // 返回所定义的不含预览图时的预览图
                    return (ImageSource)noThumb;
                }
            }
        }

        /// <summary>
        /// 初始化构造函数
        /// </summary>
        /// <param name="fullName">文件的完整路径</param>
        public RfaFile(string fullName)
        {
            this.fullName = fullName;
        }



        /// <summary>
        /// 获取族文件的参数相关信息
        /// </summary>
        /// <param name="typeNames">族类型的集合</param>
        /// <param name="typeParams">族参数</param>
        /// <returns>是否获取成功</returns>
        public bool GetParamInfo(out IList<string> typeNames, out Dictionary<string, ObservableCollection<RfaParam>> typeParams)
        {
            // Opens a new document on every call; the caller must close it, as ParameterWindow
            // does on close. UiApp must be set first.
            this.rfaDoc = this.uiApp.Application.OpenDocumentFile(this.fullName);
            typeNames = new List<string>();
            typeParams = new Dictionary<string, ObservableCollection<RfaParam>>();


            var types = rfaDoc.FamilyManager.Types.Cast<Autodesk.Revit.DB.FamilyType>().ToArray();
            foreach (var item in types)
            {
                // 获取族的当前类型
                typeNames.Add(item.Name);

                // Each type is made current in turn because FamilyParamValueString reads every
                // value from the current type.
                if (rfaDoc.FamilyManager.CurrentType == null || rfaDoc.FamilyManager.CurrentType.Name != item.Name)
                {
                    // 设置当前类型
                    rfaDoc.FamilyManager.CurrentType = item;
                }

                var paraInfos = new ObservableCollection<RfaParam>();
                // Dictionary.Add throws if two types share a name.
                typeParams.Add(item.Name, paraInfos);

                // Rows are ordered by parameter group name, then by parameter name.
                var pars = rfaDoc.FamilyManager.GetParameters().OrderBy(a => a.Definition.ParameterGroup.ToString()).ThenBy(a => a.Definition.Name.ToString());
                foreach (var para in pars)
                {
                    // A parameter without a formula gets an empty string, and Value may be null
                    // (see FamilyParamValueString).
                    var info = new RfaParam()
                    {
                        Group = para.Definition.ParameterGroup.ToString(),
                        Name = para.Definition.Name,
                        Value = FamilyParamValueString(item, para, rfaDoc),
                        Type = para.Definition.ParameterType.ToString(),
                        Formulor = para.Formula ?? string.Empty,
                    };
                    paraInfos.Add(info);
                }
            }

            // Always true; failures surface as exceptions.
            return true;
        }

        /// <summary>
        /// 获取已打印的视图
        /// </summary>
        /// <returns>已打印的视图</returns>
        public List<Autodesk.Revit.DB.View> GetPrintedViews()
        {
            // Needs rfaDoc opened by GetParamInfo first; the result holds only printable views and
            // may be empty.
            using (Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(rfaDoc))
            {
                var views = collector.OfClass(typeof(Autodesk.Revit.DB.View)).Cast<Autodesk.Revit.DB.View>().Where(view => view.CanBePrinted).ToList();

                if (views == null)
                    return new List<Autodesk.Revit.DB.View>();

                return views;
            }
        }

        /// <summary>
        /// 获取族参数的值
        /// </summary>
        /// <param name="ft">族类型</param>
        /// <param name="fp">族参数</param>
        /// <param name="doc">文档</param>
        /// <returns>族参数值</returns>
        private string FamilyParamValueString(Autodesk.Revit.DB.FamilyType ft, Autodesk.Revit.DB.FamilyParameter fp, Autodesk.Revit.DB.Document doc)
        {
            // 获取族文件的名称及值
            if (this.rfaDoc.FamilyManager.CurrentType == null)
                this.rfaDoc.FamilyManager.CurrentType = ft;
            // Doubles are printed as stored, in Revit internal units, with no unit formatting or
            // rounding.
            if (fp.StorageType == Autodesk.Revit.DB.StorageType.Double)
            {
                return this.rfaDoc.FamilyManager.CurrentType.AsDouble(fp).ToString();
            }
            else if (fp.StorageType == Autodesk.Revit.DB.StorageType.Integer)
            {
                return this.rfaDoc.FamilyManager.CurrentType.AsInteger(fp).ToString();
            }
            else if (fp.StorageType == Autodesk.Revit.DB.StorageType.String)
            {
                return this.rfaDoc.FamilyManager.CurrentType.AsString(fp);
            }
            else if (fp.StorageType == Autodesk.Revit.DB.StorageType.ElementId)
            {
                return new Func<Autodesk.Revit.DB.FamilyType, Autodesk.Revit.DB.FamilyParameter, Autodesk.Revit.DB.Document, string>(
                    (f1, f2, d) =>
                    {
                        Autodesk.Revit.DB.ElementId subId = f1.AsElementId(f2);
                        // An id of -1 means no element; the value is then null, as it is for any
                        // other storage type.
                        if (subId != null && subId.IntegerValue != -1)
                        {
                            Autodesk.Revit.DB.Element subElement = d.GetElement(subId);
                            if (subElement != null)
                            {
                                return subElement.Name;
                            }
                        }
                        return null;
                    })(ft, fp, doc);
            }
            else
            {
                return null;
            }
        }
    }
}
