/*
 * Names the modes a search can use (folder, file, name, category or model) and the kinds of target
 * a selection can pick.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    public enum SearchMode
    {
        Folder,
        File,
        /// <summary>
        /// 按名称、类别、型号检索（族库管理）
        /// </summary>
        Name,
        Category,
        Model,
    }
    public enum SelectionType
    {
        Element,
        Face,
        Edge,
        Point
    }

}
