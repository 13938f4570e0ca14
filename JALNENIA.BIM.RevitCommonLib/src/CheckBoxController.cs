using SourceGrid.Cells.Controllers;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Recolours every data row: grey when the cell in column m_chkIndex is true, white otherwise.
    /// Only columns from index 2 are painted.
    /// </summary>
    public class CheckBoxController : ControllerBase
    {
        public CheckBoxController(Control[] controls, int chkIndex = 10)
        {
            m_controls = controls;
            m_chkIndex = chkIndex;
        }

        public override void OnValueChanged(SourceGrid.CellContext sender, System.EventArgs e)
        {
            var sourceGrid = sender.Grid;
            for (int i = 2; i < sender.Grid.RowsCount; i++)
            {
                // A null cell value in the checkbox column throws here.
                if (sourceGrid[i, m_chkIndex].Value.Equals(true))
                {
                    for (int j = 2; j < sender.Grid.ColumnsCount; j++)
                    {
                        //设置单元格颜色为灰色
                        sourceGrid[i, j].View.BackColor = System.Drawing.Color.FromArgb(255, 230, 230, 230);

                    }
                }
                else
                {
                    for (int j = 2; j < sender.Grid.ColumnsCount; j++)
                    {   
                        //设置单元格颜色为白色
                        sourceGrid[i, j].View.BackColor = System.Drawing.Color.White;
                    }

                }
            }
            
        }

        private readonly Control[] m_controls;
        private int m_chkIndex;
    }
}
