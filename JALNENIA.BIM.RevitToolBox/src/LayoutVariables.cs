using System.IO;

namespace JALNENIA.BIM.Common
{
    /// <summary>
    /// 族库管理的全局变量
    /// </summary>
    public static class LayoutVariables
    {
        /// <summary>
        /// 族类别表：程序目录下的 FamilyCategories.txt
        /// </summary>
        public static FamilyCategories familyCategories = new FamilyCategories(
            Path.Combine(Path.GetDirectoryName(typeof(LayoutVariables).Assembly.Location), "FamilyCategories.txt"));
    }
}
