/*
 * Reads text parameters from a project information element by name. It returns null when the
 * element or the parameter is missing.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 项目信息中保存的数据：按名称读取项目信息的（文本）参数
    /// </summary>
    public class LZDataSave
    {
        private readonly ProjectInfo projectInfo;

        public LZDataSave(ProjectInfo projectInfo)
        {
            this.projectInfo = projectInfo;
        }

        /// <summary>
        /// 名为key的项目信息参数的值；没有该参数时为null
        /// </summary>
        public string GetData(string key)
        {
            // A null projectInfo short-circuits to null instead of calling LookupParameter.
            Parameter param = projectInfo == null ? null : projectInfo.LookupParameter(key);
            return param == null ? null : param.AsString();
        }
    }
}
