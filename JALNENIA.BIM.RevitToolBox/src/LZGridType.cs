/*
 * A combo box item wrapping a GridType. Its display text is always the current type name.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 轴网类型列表项
    /// </summary>
    public class LZGridType : AutoSizeComboBoxItem
    {
        public GridType MGridType { get; private set; }

        public LZGridType(GridType gridType)
        {
            MGridType = gridType;
        }

        public override string Text
        {
            get { return MGridType.Name; }
        }
    }
}
