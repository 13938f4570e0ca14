#region Namespaces

using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LBase;

#endregion // Namespaces

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CommandExportImage : RevitCommandBase
    {
        /// <summary>
        /// Exports the visible region of the active view as a 600 DPI JPEG named after the view,
        /// then records the path on the view.
        /// </summary>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            Document doc = Util.GetCurrentDocument(commandData);
            string version = doc.Application.VersionNumber;
            string fileName = GenerateFileName(doc);

            try
            {
                // Only a version string of exactly "2014" gets lossless JPEG. Every other version
                // gets plain JPEG with the same other options.
                if (version == "2014")
                {
                    ImageExportOptions imgExportOptions = new ImageExportOptions
                    {
                        ExportRange = ExportRange.VisibleRegionOfCurrentView,
                        FilePath = fileName,
                        FitDirection = FitDirectionType.Horizontal,
                        HLRandWFViewsFileType = ImageFileType.JPEGLossless,
                        ImageResolution = ImageResolution.DPI_600,
                        ShadowViewsFileType = ImageFileType.JPEGLossless,
                        ZoomType = ZoomFitType.FitToPage
                    };
                    doc.ExportImage(imgExportOptions);
                }
                else
                {
                    ImageExportOptions imgExportOptions = new ImageExportOptions
                    {
                        ExportRange = ExportRange.VisibleRegionOfCurrentView,
                        FilePath = fileName,
                        FitDirection = FitDirectionType.Horizontal,
                        HLRandWFViewsFileType = ImageFileType.JPEG,
                        ImageResolution = ImageResolution.DPI_600,
                        ShadowViewsFileType = ImageFileType.JPEG,
                        ZoomType = ZoomFitType.FitToPage
                    };
                    doc.ExportImage(imgExportOptions);
                }
                // Runs in a separate transaction after the export, so a missing image-name
                // parameter returns Failed with its message while the file is already written.
                using (var trans = new Transaction(doc, "view report."))
                {
                    trans.Start();
                    doc.ActiveView.get_Parameter(LCProjectParameters.Image_Name()).Set(fileName);
                    trans.Commit();
                }
                MessageBox.Show("已成功导出图片至：" + fileName);
                return Result.Succeeded;
            }
            catch (Exception e)
            {
                message = e.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// Generate the file name.
        /// </summary>
        private string GenerateFileName(Document doc)
        {
            // Uses the model name as the folder when it has one, else the constant folder; a
            // relative path resolves against the working directory. Exporting the same view again
            // overwrites its file.
            string dir = LCConstant.Folder_Name_ExportImage_SingleView;
            if (FileInfo.GetModelName(doc) != null && FileInfo.GetModelName(doc).Length != 0)
                dir = FileInfo.GetModelName(doc);
            System.IO.Directory.CreateDirectory(dir);
            return dir+"\\" + doc.ActiveView.Name + ".jpg";
        }
    }
}
