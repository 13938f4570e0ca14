using System.Text;
using System.Windows.Forms;
using SourceGrid.Cells.Controllers;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// On leaving a cell, checks the size fields required by the shape in column 2. 圆形 needs
    /// columns 3 and 6, 矩形 needs columns 4 and 5, and other shapes are not checked. e.Cancel is
    /// never set, so focus still moves after the message.
    /// </summary>
    public class CellValidateController : ControllerBase
    {
        public override void OnFocusLeaving(SourceGrid.CellContext sender, System.ComponentModel.CancelEventArgs e)
        {
            var stringBuilder = new StringBuilder();
            var punchShape = sender.Grid[sender.Position.Row, 2].Value.ToString();
            switch (punchShape)
            {
                case "圆形" :
                    if (string.IsNullOrWhiteSpace(sender.Grid[sender.Position.Row, 3].Value?.ToString()))
                        stringBuilder.AppendLine("直径不能为空");
                    if (string.IsNullOrWhiteSpace(sender.Grid[sender.Position.Row, 6].Value?.ToString()))
                        stringBuilder.AppendLine("偏移量字段不能为空");
                    break;
                case "矩形":
                    if (string.IsNullOrWhiteSpace(sender.Grid[sender.Position.Row, 4].Value?.ToString()))
                        stringBuilder.AppendLine("宽不能为空");
                    if (string.IsNullOrWhiteSpace(sender.Grid[sender.Position.Row, 5].Value?.ToString()))
                        stringBuilder.AppendLine("高字段不能为空");
                    break;
            }
            if (!string.IsNullOrWhiteSpace(stringBuilder.ToString()))
                MessageBox.Show(stringBuilder.ToString());
            base.OnFocusLeaving(sender, e);
        }
        
    }
}
