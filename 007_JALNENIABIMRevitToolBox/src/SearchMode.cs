namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Folder is the default (0) for an unset value.
    /// </summary>
    public enum SearchMode
    {
        Folder,
        File,
    }
    /// <summary>
    /// Element is the default (0); the names match the Revit ObjectType picking kinds but the
    /// numbers are not checked against them here.
    /// </summary>
    public enum SelectionType
    {
        Element,
        Face,
        Edge,
        Point
    }

}
