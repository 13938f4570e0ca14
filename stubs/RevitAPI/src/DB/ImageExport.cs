// Part of the stand-in for Revit's API: image export and printing. Rendering and printing are Revit's; here an image
// export draws a plain picture of the outlines of the view's elements (location curves as lines, location points as
// crosses, seen from above), and a print is recorded and written to the console.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ExportRange { CurrentView, VisibleRegionOfCurrentView, SetOfViews }
    public enum FitDirectionType { Horizontal, Vertical }
    public enum ZoomFitType { FitToPage, Zoom }
    public enum ImageResolution { DPI_72, DPI_150, DPI_300, DPI_600 }
    public enum ImageFileType { BMP, JPEGLossless, JPEGMedium, JPEGSmallest, PNG, TARGA, TIFF, JPEG = JPEGMedium }

    public class ImageExportOptions
    {
        IList<ElementId> views = new List<ElementId>();

        public ExportRange ExportRange { get; set; } = ExportRange.CurrentView;
        public string FilePath { get; set; } = "";
        public FitDirectionType FitDirection { get; set; }
        public ZoomFitType ZoomType { get; set; }
        public int ZoomPercentage { get; set; } = 50;
        public int PixelSize { get; set; } = 512;
        public ImageResolution ImageResolution { get; set; } = ImageResolution.DPI_72;
        public ImageFileType HLRandWFViewsFileType { get; set; } = ImageFileType.PNG;
        public ImageFileType ShadowViewsFileType { get; set; } = ImageFileType.PNG;

        public void SetViewsAndSheets(IList<ElementId> viewsAndSheets) => views = viewsAndSheets.ToList();
        public IList<ElementId> GetViewsAndSheets() => views.ToList();

        /// <summary>A set of views gets "FilePath - view name" each; the extension follows the file type.</summary>
        public static string GetFileName(Document doc, ElementId viewId)
        {
            var v = (View)doc.GetElement(viewId);
            return v.ViewType + " - " + v.Name;
        }
    }

    public partial class Document
    {
        /// <summary>Stand-in: the views sent to the printer, in order.</summary>
        public List<View> PrintedViews { get; } = new List<View>();

        public void Print(ViewSet views) => Print(views, false);

        /// <summary>
        /// Here the useCurrentPrintSettings flag is ignored and nothing reaches a printer; in Revit
        /// the flag chooses between the document's current print settings and each view's own.
        /// </summary>
        public void Print(ViewSet views, bool useCurrentPrintSettings)
        {
            foreach (View v in views)
            {
                PrintedViews.Add(v);
                Console.WriteLine("Print: " + v.Name);
            }
        }

        public void ExportImage(ImageExportOptions options)
        {
            if (string.IsNullOrEmpty(options.FilePath)) throw new Exceptions.ArgumentException("The file path is empty.");
            // Here every view is written with HLRandWFViewsFileType, and the zoom, fit direction
            // and resolution settings are ignored; Revit uses ShadowViewsFileType for shaded views
            // and applies those settings.
            string ext = Extension(options.HLRandWFViewsFileType);
            if (options.ExportRange == ExportRange.SetOfViews)
            {
                string stem = Path.ChangeExtension(options.FilePath, null);
                foreach (ElementId id in options.GetViewsAndSheets())
                    Draw((View)GetElement(id), stem + " - " + ImageExportOptions.GetFileName(this, id) + ext, options);
            }
            else
                Draw(ActiveView, Path.HasExtension(options.FilePath) ? options.FilePath : options.FilePath + ext, options);
        }

        static string Extension(ImageFileType t) =>
            t == ImageFileType.BMP ? ".bmp" : t == ImageFileType.PNG ? ".png" : t == ImageFileType.TIFF ? ".tif" : t == ImageFileType.TARGA ? ".tga" : ".jpg";

        internal void Draw(View view, string path, ImageExportOptions options)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) throw new Exceptions.InvalidOperationException("The folder " + dir + " does not exist.");
            var elements = new FilteredElementCollector(this, view.Id).WhereElementIsNotElementType().ToList();
            var lines = elements.Select(e => (e.Location as LocationCurve)?.Curve).Where(c => c != null).Select(c => c.Tessellate()).ToList();
            var points = elements.Select(e => (e.Location as LocationPoint)?.Point).Where(p => p != null).ToList();
            var all = lines.SelectMany(l => l).Concat(points).ToList();
            int size = Math.Max(16, options.PixelSize);
            using (var bmp = new Bitmap(size, size))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(System.Drawing.Color.White);
                if (all.Count > 0)
                {
                    double minX = all.Min(p => p.X), minY = all.Min(p => p.Y);
                    double span = Math.Max(Math.Max(all.Max(p => p.X) - minX, all.Max(p => p.Y) - minY), 1e-9);
                    double k = (size - 20) / span;
                    Func<XYZ, PointF> at = p => new PointF((float)(10 + (p.X - minX) * k), (float)(size - 10 - (p.Y - minY) * k));
                    foreach (var l in lines)
                        for (int i = 1; i < l.Count; i++) g.DrawLine(Pens.Black, at(l[i - 1]), at(l[i]));
                    foreach (var p in points)
                    {
                        PointF q = at(p);
                        g.DrawLine(Pens.Black, q.X - 3, q.Y, q.X + 3, q.Y);
                        g.DrawLine(Pens.Black, q.X, q.Y - 3, q.X, q.Y + 3);
                    }
                }
                // Only .png, .bmp and .tif paths get their own format here, so a .tga or .jpg path
                // is written as JPEG; Revit writes TARGA files in the TARGA format.
                var format = path.EndsWith(".png") ? ImageFormat.Png : path.EndsWith(".bmp") ? ImageFormat.Bmp : path.EndsWith(".tif") ? ImageFormat.Tiff : ImageFormat.Jpeg;
                using (var stream = File.Create(path)) bmp.Save(stream, format);
            }
        }
    }
}
