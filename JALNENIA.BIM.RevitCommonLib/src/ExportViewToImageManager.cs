/*
 * Lists non-template 3D views for pickers, lets the user pick an output folder, and exports two 3D
 * views found by fixed names as lossless JPEG images at the chosen path. The path is shared state:
 * GetDir changes LblFile, and the export writes to whatever LblFile holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using LBase;
using View = Autodesk.Revit.DB.View;

namespace LBox
{
    /// <summary>
    /// 把彩色三维视图（"彩图三维"）和无色三维视图（"noColor3D"）导出为图片。
    /// </summary>
    public class ExportViewToImageManager
    {
        public const string ColorViewName = "彩图三维";
        public const string NoColorViewName = "noColor3D";

        /// <summary>
        /// 导出文件的路径（不含视图名和扩展名），默认在"我的文档"下。
        /// </summary>
        public string LblFile { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "ExportImage");

        /// <summary>
        /// Both pickers list the same 3D views, queried again from the active document on each
        /// call.
        /// </summary>
        public List<ComboBoxNValue> GetColorModel()
        {
            return Get3DViews();
        }

        public List<ComboBoxNValue> GetNoColorModel()
        {
            return Get3DViews();
        }

        static List<ComboBoxNValue> Get3DViews()
        {
            var doc = LApp.UIApp.ActiveUIDocument.Document;
            return new FilteredElementCollector(doc).OfClass(typeof(View3D)).Cast<View3D>().Where(v => !v.IsTemplate)
                .Select(v => new ComboBoxNValue(v.Name, v.Id)).ToList();
        }

        /// <summary>
        /// 选择输出文件夹；取消时保持原路径。返回导出文件的路径。
        /// </summary>
        public string GetDir()
        {
            using (var dlg = new FolderBrowserDialog())
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    LblFile = Path.Combine(dlg.SelectedPath, "ExportImage");
            }
            return LblFile;
        }

        /// <summary>
        /// 导出两个三维视图；任一视图不存在时不导出，返回 null。
        /// </summary>
        public ICollection<View> AddViewsToExportImage(Document doc)
        {
            // Each name takes the first View3D whose name matches exactly; the list keeps the
            // colored view first, then the uncolored one.
            var views = new[] { ColorViewName, NoColorViewName }
                .Select(name => new FilteredElementCollector(doc).OfClass(typeof(View3D)).Cast<View>().FirstOrDefault(v => v.Name == name))
                .ToList();
            if (views.Any(v => v == null))
                return null;

            // Creates the parent folder of LblFile first, e.g. "D:\Out\ExportImage" creates
            // "D:\Out"; a relative path resolves against the current directory.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(LblFile)));
            // Exports the listed views as lossless JPEG at 600 DPI, fitted in the horizontal page
            // direction.
            var options = new ImageExportOptions
            {
                ExportRange = ExportRange.SetOfViews,
                FilePath = LblFile,
                ZoomType = ZoomFitType.FitToPage,
                FitDirection = FitDirectionType.Horizontal,
                HLRandWFViewsFileType = ImageFileType.JPEGLossless,
                ShadowViewsFileType = ImageFileType.JPEGLossless,
                ImageResolution = ImageResolution.DPI_600
            };
            options.SetViewsAndSheets(views.Select(v => v.Id).ToList());
            doc.ExportImage(options);
            // Returns the two views found, colored first.
            return views;
        }
    }
}
