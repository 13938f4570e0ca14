/*
 * A combo box item that wraps a DimensionType and shows the type's name as its text.
 */
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 尺寸标注类型列表项
    /// </summary>
    public class LZDimensionType : AutoSizeComboBoxItem
    {
        public DimensionType MDimensionType { get; private set; }

        public LZDimensionType(DimensionType dimensionType)
        {
            MDimensionType = dimensionType;
        }

        public override string Text
        {
            // The name is read on every access, so a renamed type shows its current name.
            get { return MDimensionType.Name; }
        }
    }
}
