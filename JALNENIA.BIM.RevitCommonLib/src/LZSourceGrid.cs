using System;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;
using ViewBase = SourceGrid.Cells.Views.ViewBase;
using ColumnHeader = SourceGrid.Cells.Views.ColumnHeader;
using Cell = SourceGrid.Cells.Views.Cell;
using Link = SourceGrid.Cells.Views.Link;
using Image = System.Drawing.Image;

namespace JALNENIA.BIM.RevitCommonLib
{
    public class LZSourceGrid : Grid
    {
        private ColumnHeader _headerView;
        private Cell _cellView;
        private Link _LinkView;
        private bool _isTemplateMode;

        public LZSourceGrid():base()
        {
        }

        public ColumnHeader HeaderView => _headerView;
        public Cell CellView => _cellView;
        /// <summary>
        /// Exposes the Link view through the Cell type.
        /// </summary>
        public Cell LinkView => _LinkView;

        public bool IsTemplateMode
        {
            get => _isTemplateMode;
            set => _isTemplateMode = value;
        }

        /// <summary>
        /// 按EXCEL列索引数确定列字母
        /// </summary>
        /// <param name="i">列索引数</param>
        /// <returns>列字母</returns>
        public static string GetAlphaColumnHeader(int i)
        {
            // The index is 1-based: 1 gives "A" and 26 gives "Z". Multiples of 26 end in Z with
            // one fewer prefix: 52 gives "AZ", 702 gives "ZZ". Otherwise the quotient and
            // remainder are used: 27 gives "AA", 703 gives "AAA".
            string k = "";
            if (i <= 26)
            {
                k = GetAlphaColumnHeader(i - 1, k);
                return k;
            }
            else
            {
                if (i % 26 == 0)
                {
                    k = GetAlphaColumnHeader(i / 26 - 1) + 'Z';
                }
                else
                {
                    k = GetAlphaColumnHeader(i / 26) + GetAlphaColumnHeader(i % 26);
                }
            }
            return k;
        }
        private static string GetAlphaColumnHeader(int i, string s)
        {
            string s1;
            // Adds the offset i to 'A' (65), so it expects 0..25.
            s1 = Convert.ToString(((char)(65 + i)));
            s = s1.Trim() + s;
            return s;

        }

        public void InitGridExcelStyle()
        {
            this.ColumnsCount = 26;
            this.AutoSizeCells();
            for (int i = 0; i < 26; i++)
            {
                // Set after AutoSizeCells, so the fixed width replaces the auto-sized one. The
                // stretch below may widen it further.
                this.Columns[i].Width = 100;
            }
            this.AutoStretchColumnsToFitWidth = true;
            // Row 0 holds the lettered headers, so 25 of these rows take data.
            this.RowsCount = 26;

            //define view for column headers
            _headerView = new ColumnHeader();
            _headerView.BackColor = Color.FromArgb(204, 204, 204);
            _headerView.ForeColor = Color.DimGray;
            _headerView.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Color.DimGray, 1), new DevAge.Drawing.BorderLine(Color.DimGray, 1));
            _headerView.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            _headerView.WordWrap = false;

            _cellView = new Cell();
            _cellView.BackColor = Color.White;
            _LinkView = new Link();

            for (int i = 0; i < 26; i++)
            {
                // The column index is 0-based but the header function is 1-based, hence i + 1.
                this[0, i] = new SourceGrid.Cells.ColumnHeader(LZSourceGrid.GetAlphaColumnHeader(i + 1));
                this[0, i].View = _headerView;
            }

            this.Controller.AddController(new KeyController());            //注册键盘事件
        }
    }

    public class KeyController : SourceGrid.Cells.Controllers.ControllerBase
    {
        public override void OnKeyDown(SourceGrid.CellContext sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SourceGrid.Position position = sender.Grid.Selection.ActivePosition;
                // On the last row, Enter moves to the first non-fixed row of the next column. In
                // the last column it stays put.
                if (position.Row == sender.Grid.Rows.Count - 1)  //最后一行
                {
                    if (position.Column < sender.Grid.Columns.Count - 1)
                    {
                        sender.Grid.Selection.Focus(new SourceGrid.Position(sender.Grid.FixedRows, position.Column + 1), true);
                    }
                }
                else
                {
                    //向下移动一个单元
                    sender.Grid.Selection.Focus(new SourceGrid.Position(position.Row + 1, position.Column), true);
                }
                // Marks the key as handled so the grid does no Enter handling of its own.
                e.Handled = true;
            }
        }
    }
}
