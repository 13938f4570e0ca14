using System;
using System.Windows.Forms;
using SourceGrid.Cells.Controllers;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Recolours only the row being edited, and only when its install status is not "正常".
    /// </summary>
    public class ComboBoxController : ControllerBase
    {
        public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
        {
            if (null == sender || null == sender.Grid) return;

            // Install status is the second-to-last column. This matches PunchForm's Columns.Count
            // + 2 in a grid that is Columns.Count + 4 wide.
            var intInstalIndex = sender.Grid.ColumnsCount - 2;
            var filterColor = System.Drawing.Color.FromArgb(255, 230, 230, 230);

            var rowIndex = sender.Position.Row;
           
            bool isHit = sender.Grid[rowIndex, intInstalIndex].Value.ToString() == "正常";
            if (!isHit)
            {
                var isCheckAble = false;
                // Only rows above the edited one are scanned. Any checked box in column 2 turns
                // the edited row grey.
                for (var i = 2; i<rowIndex; i++)
                {
                    //找到选择框为选中的
                    if ((bool)sender.Grid[i, 2].Value==true)
                    {
                        isCheckAble = true;
                        break;
                    }
              }
                var value =1;
                if (isCheckAble)
                    value = 2;
                for (var i=2; i<sender.Grid.ColumnsCount; i++)
                {
                    if (value == 2)
                        sender.Grid[rowIndex, i].View.BackColor = filterColor;
                    else
                    {
                            sender.Grid[rowIndex, i].View.BackColor =System.Drawing.Color.White;
                    }
                }
               
            }
        }
    }
}
