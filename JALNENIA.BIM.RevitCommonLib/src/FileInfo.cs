/*
 * Gives a saved model's path without its extension, for use as a base name beside the model.
 */
using System.IO;
using Autodesk.Revit.DB;

namespace LBase
{
    /// <summary>
    /// 模型文件信息。
    /// </summary>
    public static class FileInfo
    {
        /// <summary>
        /// 模型文件的完整路径去掉扩展名（模型所在文件夹下以模型命名）；未保存的模型为空字符串。
        /// </summary>
        public static string GetModelName(Document doc)
        {
            if (string.IsNullOrEmpty(doc.PathName))
                return "";
            // Example: "C:\Proj\A.rvt" becomes "C:\Proj\A".
            return Path.Combine(Path.GetDirectoryName(doc.PathName), Path.GetFileNameWithoutExtension(doc.PathName));
        }
    }
}
