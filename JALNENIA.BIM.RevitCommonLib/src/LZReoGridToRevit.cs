using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.DB;
using unvell.ReoGrid;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// ReoGrid表格数据出图
    /// </summary>
    public class LZReoGridToRevit
    {
        /// <summary>
        /// Builds grid lines and text notes in the active view from a ReoGrid sheet. Row heights
        /// and column widths are rescaled to fit the wrapped text before anything is drawn.
        /// </summary>
        private readonly Document _doc;                     //Revit当前模型文档
        private readonly IList<double> _newRowHeights;      //新的行高
        private readonly IList<double> _newColWidths;       //新的列宽
        private readonly string _strTempDir;                //临时目录
        private readonly View _view;                        //当前的视图
        private readonly XYZ _rightDir;                     //x+轴方向
        private readonly XYZ _upDir;                        //y+轴方向
        private readonly Dictionary<string, Tuple<string, TextAlignFlags>> _cellContentDic;    //单元格内容 key(行,列),value(显示文字,对齐方式)
        private double _textOffset;                     //文字偏移
        private double _textSize;                       //文字尺寸

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="doc">Revit当前文档</param>
        /// <param name="grid">表格数据</param>
        public LZReoGridToRevit(Document doc, ReoGridControl grid)
        {
            // Inset of the text from the cell border, in Revit internal length units (feet): 0.4 at
            // scale 100, in proportion to the view scale as the text size is.
            _textOffset = 0.004 * doc.ActiveView.Scale;
            _doc = doc;
            _strTempDir = doc.Application.CurrentUsersDataFolderPath + "tmp\\";
            _view = doc.ActiveView;
            _rightDir = _view.RightDirection;
            _upDir = _view.UpDirection;
            _newRowHeights = new List<double>();
            _newColWidths = new List<double>();
            _cellContentDic = new Dictionary<string, Tuple<string, TextAlignFlags>>();

            for (int i = 0; i < grid.RowCount; i++)
            {
                // Sizes start in grid units. CalculateWidthHeight compares them with pixel
                // measurements and then converts them to feet.
                _newRowHeights.Add(grid.GetRowHeight(i));
            }

            for (int j = 0; j < grid.ColCount; j++)
            {
                _newColWidths.Add(grid.GetColumnWidth(j));
            }

            //读取单元格文字及对齐方式
            for (int i = 0; i < grid.RowCount; i++)
            {
                for (int j = 0; j < grid.ColCount; j++)
                {
                    ReoGridCell cell = grid.GetCell(i, j);
                    // Cells that are null or have empty display text get no entry. They produce no
                    // note and do not affect sizing.
                    if (cell != null && !string.IsNullOrEmpty(cell.Display))
                    {
                        // Key format is "row,col", e.g. "3,0". Every lookup rebuilds it the same
                        // way.
                        _cellContentDic.Add(i + "," + j, Tuple.Create(cell.Display, GetTextAlignFlags(cell)));
                    }
                }
            }
        }

        /// <summary>
        /// Creates elements, so this must run inside an open Revit transaction.
        /// </summary>
        public void DrawToRevit(XYZ point, TextNoteType textType)
        {
            // Must run first: it rewraps the cell text and replaces the stored sizes. The point
            // lists and cell data below read those values.
            CalculateWidthHeight(textType);
            List<List<XYZ>> rowLinePoints = GetPointsOfRowLines(point, out IList<CellData> datas);
            List<List<XYZ>> columnLinePoints = GetPointsOfColumnLines(point);

            ICollection<ElementId> ids = DrawLines(rowLinePoints, columnLinePoints);
            Group group = Util.CreateGroupAndAttachToActiveView(_doc, ids, LZString.Common_GridTextGroupType);        //创建组

            ids = DrawData(datas, textType);
            Group groupData = Util.CreateGroupAndAttachToActiveView(_doc, ids, LZString.Common_GridDataGroupType);   //txt数据单元格组
        }

        /// <summary>
        /// 绘制表格线
        /// </summary>       
        private ICollection<ElementId> DrawLines(List<List<XYZ>> rowLinePoints, List<List<XYZ>> columnLinePoints)
        {
            ICollection<ElementId> ids = new List<ElementId>();
            //横向
            foreach (var item in rowLinePoints)
            {
                int count = item.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    XYZ curPoint = item[i];
                    XYZ nextPoint = item[i + 1];
                    ids.Add(Util.CreatLine(_doc, curPoint, nextPoint));
                }
            }

            //纵向
            foreach (var item in columnLinePoints)
            {
                int count = item.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    XYZ curPoint = item[i];
                    XYZ nextPoint = item[i + 1];
                    ids.Add(Util.CreatLine(_doc, curPoint, nextPoint));
                }
            }
            return ids;
        }

        /// <summary>
        /// 绘制表格数据
        /// </summary>
        private ICollection<ElementId> DrawData(IList<CellData> datas, TextNoteType textType)
        {
            ICollection<ElementId> ids = new List<ElementId>();
            if (textType != null && datas != null)
            {
                foreach (CellData data in datas)
                {
                    double textWidth;
                    // The anchor point and note width depend on the alignment. The
                    // HorizontalAlignment below uses the same mapping.
                    XYZ location = CalTextLocation(data.Point, data.Align, data.Width, data.Height, out textWidth);

                    TextNoteOptions options = new TextNoteOptions(textType.Id)
                    {
                        HorizontalAlignment = data.Align == TextAlignFlags.TEF_ALIGN_RIGHT ? HorizontalTextAlignment.Right
                            : (data.Align == TextAlignFlags.TEF_ALIGN_CENTER ? HorizontalTextAlignment.Center : HorizontalTextAlignment.Left),
                        Rotation = 0.00,
                        TypeId = textType.Id,
                    };
                    TextNote text = TextNote.Create(_doc, _doc.ActiveView.Id, location, textWidth, data.Text, options);
                    ids.Add(text.Id);
                }
            }
            return ids;
        }

        /// <summary>
        /// 获取横向直线的点集合
        /// </summary>
        private List<List<XYZ>> GetPointsOfRowLines(XYZ point, out IList<CellData> datas)
        {
            List<List<XYZ>> pointLines = new List<List<XYZ>>();
            // The row lines are built from the top edge down: one line at the top plus one at each
            // row's bottom, giving rowCount + 1 lines.
            double totalWidth = _newColWidths.Sum();
            XYZ startPoint = point;
            XYZ endPoint = point + _rightDir * totalWidth;

            List<XYZ> firstLinePoints = new List<XYZ>();
            firstLinePoints.Add(startPoint);
            firstLinePoints.Add(endPoint);
            pointLines.Add(firstLinePoints);
            int rowCount = _newRowHeights.Count; //行数
            int columnCount = _newColWidths.Count; //列数

            datas = new List<CellData>();

            //计算行线点集合
            //计算单元格数据
            double offset = 0;
            for (int i = 0; i < rowCount; i++)
            {
                double colOffset = 0;
                for (int j = 0; j < columnCount; j++)
                {
                    Tuple<string, TextAlignFlags> content;
                    if (_cellContentDic.TryGetValue(i + "," + j, out content))
                    {
                        datas.Add(new CellData
                        {
                            Text = content.Item1,
                            Point = point - _upDir * offset + _rightDir * colOffset,
                            Width = _newColWidths[j],
                            Height = _newRowHeights[i],
                            Align = content.Item2
                        });
                    }
                    colOffset += _newColWidths[j];
                }

                offset += _newRowHeights[i];
                XYZ curPoint = point - _upDir * offset; //向下偏移
                List<XYZ> curLiePoints = new List<XYZ>();
                curLiePoints.Add(curPoint);

                XYZ endLiePoint = curPoint + _rightDir * totalWidth;
                curLiePoints.Add(endLiePoint);
                pointLines.Add(curLiePoints);
            }
            return pointLines;
        }

        /// <summary>
        /// 获取纵向直线的点集合
        /// </summary>
        private List<List<XYZ>> GetPointsOfColumnLines(XYZ point)
        {
            List<List<XYZ>> pointLines = new List<List<XYZ>>();
            double totalHeight = _newRowHeights.Sum();
            XYZ startPoint = point;
            XYZ endPoint = point - _upDir * totalHeight;
            List<XYZ> firstLinePoints = new List<XYZ>();
            firstLinePoints.Add(startPoint);
            firstLinePoints.Add(endPoint);
            pointLines.Add(firstLinePoints);
            int colCount = _newColWidths.Count; //列数

            // The line at index i+1 sits at the running sum of widths 0..i. Together with the left
            // edge this gives colCount + 1 lines.
            for (int i = 0; i < colCount; i++)
            {
                double offset = 0;
                for (int j = 0; j <= i; j++)
                {
                    offset += _newColWidths[j];
                }
                XYZ curPoint = point + _rightDir * offset; //向右偏移
                List<XYZ> curLiePoints = new List<XYZ>();
                curLiePoints.Add(curPoint);

                XYZ endLiePoint = curPoint - _upDir * totalHeight;
                curLiePoints.Add(endLiePoint);
                pointLines.Add(curLiePoints);
            }
            return pointLines;
        }

        /// <summary>
        /// 计算新的行高列宽
        /// </summary>
        private void CalculateWidthHeight(TextNoteType textType)
        {
            // TEXT_SIZE is the printed text height, so multiplying by the view scale gives its
            // model size. For example, 0.0082 ft at scale 100 gives 0.82 ft.
            _textSize = textType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * _view.Scale; //文字高度
            double oneWidthOfRVT = _textSize * textType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble(); //一个文字宽 
            double oneHeightOfRVT = _textSize; //一行文字高

            CalculateWidthHeight(oneWidthOfRVT, oneHeightOfRVT);
        }

        /// <summary>
        /// 根据文字算新的行高列宽
        /// </summary>
        private void CalculateWidthHeight(double oneWidthOfRVT, double oneHeightOfRVT)
        {
            int rowCount = _newRowHeights.Count; //行数
            int columnCount = _newColWidths.Count; //列数
            Font font = SystemFonts.DefaultFont; //字体

            using (Bitmap bmp = new Bitmap(100, 100))
            using (Graphics g = Graphics.FromImage(bmp))                 //画图面
            {
                for (int i = 0; i < rowCount; i++)
                {
                    for (int j = 0; j < columnCount; j++)
                    {
                        string key = i + "," + j;
                        Tuple<string, TextAlignFlags> content;
                        if (!_cellContentDic.TryGetValue(key, out content))
                        {
                            continue;
                        }

                        // The column width is truncated to whole pixels for wrapping.
                        string newText = GetNewTextByColWidth(content.Item1, g, font, (ushort)_newColWidths[j]);         //获取适合列宽的文字
                        // The wrapped text replaces the stored text, so DrawData later writes the
                        // note with these line breaks.
                        _cellContentDic[key] = Tuple.Create(newText, content.Item2);                                    //设置新文字

                        //计算行高列宽
                        SizeF size = g.MeasureString(newText, font);
                        if (size.Width > _newColWidths[j])
                        {
                            // Sizes only grow: a column ends up as wide as its widest wrapped
                            // text.
                            _newColWidths[j] = size.Width;     //包络宽度
                        }

                        if (size.Height > _newRowHeights[i])
                        {
                            _newRowHeights[i] = size.Height;   //包络高度
                        }
                    }
                }
            }

            //转换成 Revit文字字体要求的比例
            for (int i = 0; i < rowCount; i++)
            {
                // Pixels are scaled by the Revit text height per font pixel, and rows get 1.5
                // times that for spacing. For example, 0.82 / 13 px * 26 px * 1.5 = 2.46 ft.
                _newRowHeights[i] = oneHeightOfRVT / font.Height * _newRowHeights[i] * 1.5;
            }

            for (int j = 0; j < columnCount; j++)
            {
                // Widths use the same pixel-to-feet ratio, with the character width in place of
                // the height. No spacing factor is applied.
                _newColWidths[j] = oneWidthOfRVT / font.Height * _newColWidths[j];
            }
        }


        /// <summary>
        /// 根据列宽重新分行文本
        /// </summary>
        private string GetNewTextByColWidth(string text, Graphics g, Font font, ushort columnWidth)
        {
            string strNewStr = text;
            int index = 0;
            double width = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                double charWidth = g.MeasureString(c.ToString(), font).Width; //单字宽
                width += charWidth;

                //当字符宽度大于列宽时换行
                if (width > columnWidth && index > 0)
                {
                    // The break goes before the character that overflowed. That character's width
                    // then starts the new line's count.
                    strNewStr = strNewStr.Insert(index, "\r\n");
                    // This skips the two inserted characters, because index points into the
                    // growing string, not into text.
                    index += 2;
                    width = charWidth;
                }
                index++;
            }
            return strNewStr;
        }

        /// <summary>
        /// 获取Revit文字注释方位
        /// </summary>
        private TextAlignFlags GetTextAlignFlags(ReoGridCell cell)
        {
            TextAlignFlags alignFlags = TextAlignFlags.TEF_ALIGN_LEFT;
            switch (cell.Style.HAlign)
            {
                case ReoGridHorAlign.Left:
                    alignFlags = TextAlignFlags.TEF_ALIGN_LEFT;
                    break;

                case ReoGridHorAlign.Right:
                    alignFlags = TextAlignFlags.TEF_ALIGN_RIGHT;
                    break;

                case ReoGridHorAlign.Center:
                    alignFlags = TextAlignFlags.TEF_ALIGN_CENTER;
                    break;

                // Any other alignment, such as general, is drawn left aligned.
                default:
                    break;
            }
            return alignFlags;
        }

        /// <summary>
        /// 计算文本位置
        /// </summary>
        private XYZ CalTextLocation(XYZ point, TextAlignFlags align, double width, double height, out double textWidth)
        {
            XYZ location = null;
            switch (align)
            {
                case TextAlignFlags.TEF_ALIGN_LEFT:         //左对齐
                    location = point.Add(_upDir * (-_textOffset) + _rightDir * _textOffset);
                    textWidth = width - 2 * _textOffset;
                    break;

                case TextAlignFlags.TEF_ALIGN_RIGHT:        //右对齐
                    location = point.Add(_upDir * (-_textOffset) + _rightDir * (width - _textOffset));
                    textWidth = width - 2 * _textOffset;
                    break;

                case TextAlignFlags.TEF_ALIGN_CENTER:       //中间对齐
                    // The anchor sits at the middle of the cell width, and (row height - text
                    // size) / 2 below the top edge.
                    location = point.Add(_upDir * (-(height - _textSize) / 2) + _rightDir * (width / 2));
                    textWidth = width - _textOffset;
                    break;

                default:
                    textWidth = width - _textOffset;
                    break;
            }
            return location;
        }

        /// <summary>
        /// 单元格数据信息
        /// </summary>
        private class CellData
        {
            public string Text { get; set; }

            public XYZ Point { get; set; }

            public string Image { get; set; }

            public double Width { get; set; }

            public double Height { get; set; }

            public TextAlignFlags Align { get; set; }
        }
    }
}
