/*
 * Lists a folder's files in a stable order, and reads the active model's project name and number
 * from its project information.
 */
using System;
using System.IO;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 配置文件夹与当前项目的取值。
    /// </summary>
    public partial class CommonFunc
    {
        /// <summary>
        /// 文件夹中的文件，按文件名排序；文件夹不存在时为空数组。
        /// </summary>
        public static string[] GetFilesFromDirectory(string dirname)
        {
            if (!Directory.Exists(dirname)) return new string[0];
            // Ordinal ordering on full paths is case-sensitive and does not depend on culture.
            return Directory.GetFiles(dirname).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// 当前项目的名称（活动模型的项目信息）；没有打开的模型时为null。
        /// </summary>
        public static string GetProjectName()
        {
            var doc = IxreZoApp.UIDoc?.Document;
            // Null whenever the UI document or its document is null.
            return doc?.ProjectInformation.Name;
        }

        /// <summary>
        /// 当前项目的编号（活动模型的项目信息），配置表以它为PROJECT_ID；没有打开的模型时为null。
        /// </summary>
        public static object GetCurProjectId()
        {
            var doc = IxreZoApp.UIDoc?.Document;
            return doc?.ProjectInformation.Number;
        }
    }
}
