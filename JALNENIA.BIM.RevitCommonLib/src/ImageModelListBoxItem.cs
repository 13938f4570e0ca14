/*
 * A hidden WinForms control that carries a type name and type.
 */
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 族类型（型号）项：Text为类型名，Tag为类型。
    /// </summary>
    public class ImageModelListBoxItem : Control
    {
        public ImageModelListBoxItem()
        {
            // The item only holds data, so it is never drawn.
            Visible = false;
        }
    }
}
