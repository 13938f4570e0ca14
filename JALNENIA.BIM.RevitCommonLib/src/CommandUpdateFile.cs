using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.IO;
using File = System.IO.File;

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandUpdateFile : RevitCommandBase
    {
        /// <summary>
        /// Overwritten on every run.
        /// </summary>
        Document m_doc;
        UIDocument m_uiDoc;

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //获取Revit当前*.rvt文件路径
            m_uiDoc = commandData.Application.ActiveUIDocument;
            m_doc = m_uiDoc.Document;
            var strFileName = m_doc.PathName;
            // Keeps only the last path segment and drops its last extension; for example,
            // C:\p\a.b.rvt gives a.b.
            var strNameObj = Path.GetFileNameWithoutExtension(strFileName);

            return Result.Succeeded;
        }
    }
}
