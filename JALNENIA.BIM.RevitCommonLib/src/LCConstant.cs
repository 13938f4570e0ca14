namespace LBase
{
    /// <summary>
    /// 常量。
    /// </summary>
    public static class LCConstant
    {
        /// <summary>
        /// 单视图导出图片的默认文件夹（相对路径，相对于当前工作目录）。
        /// </summary>
        public const string Folder_Name_ExportImage_SingleView = "ExportImage_SingleView";
    }
}
