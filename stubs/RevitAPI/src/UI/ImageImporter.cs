// Part of the stand-in for Revit's API: a picture of a document's view, named by its name. Drawing a view is Revit's
// work: the picture is the stand-in's plain image export of that view (a 1x1 picture when the document has no such view).
using System.Drawing;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public static class ImageImporter
    {
        public static Image ImportImage(Document document, string viewName)
        {
            var view = new FilteredElementCollector(document).OfClass(typeof(View)).Cast<View>().FirstOrDefault(v => v.Name == viewName);
            if (view == null)
                return new Bitmap(1, 1);
            string file = Path.Combine(Path.GetTempPath(), "ImageImporter-" + System.Guid.NewGuid().ToString("N") + ".png");
            var options = new ImageExportOptions { FilePath = file, HLRandWFViewsFileType = ImageFileType.PNG };
            try
            {
                document.Draw(view, file, options);
                using (var stored = Image.FromFile(file))
                    return new Bitmap(stored);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
