using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// SourceGrid表格数据出图
    /// </summary>
    public class LzSourceGridToRevit
    {
        private readonly Document _doc;                     //Revit文档
        private readonly SourceGrid.Grid _grid;             //表格对象

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="doc">Revit文档</param>
        /// <param name="grid">SourceGrid表格对象</param>
        public LzSourceGridToRevit(Document doc, SourceGrid.Grid grid)
        {
            _doc = doc;
            _grid = grid;
        }

        /// <summary>
        /// 绘制所有图形
        /// </summary>
        public void DrawToRevit(XYZ point, TextNoteType textType)
        {
            var rowPointsArr = GetPointsOfRowLines(point, out IList<CellData> datas);
            var columnPointsArr = GetPointsOfColumnLines(point);

            var ids = DrawLines(rowPointsArr, columnPointsArr);
            CreatNewGroup(ids, LZString.Common_GridTextGroupType); //创建组

            ids = DrawData(datas, textType);
            CreatNewGroup(ids, LZString.Common_GridDataGroupType); //创建组
        }


        /// <summary>
        /// 创建Revit组
        /// </summary>
        private Group CreatNewGroup(ICollection<ElementId> ids, string groupName)
        {
            Group group = _doc.Create.NewGroup(ids);
            _doc.Regenerate();
            // Puts the given name in front of the type name Revit assigned.
            group.GroupType.Name = groupName + group.GroupType.Name;
            return group;
        }

        /// <summary>
        /// 绘制表格线
        /// </summary>                              
        private ICollection<ElementId> DrawLines(IList<XYZ>[] rowPointsArr, IList<XYZ>[] columnPointsArr)
        {
            ICollection<ElementId> ids = new List<ElementId>();
            XYZComparer comparer = new XYZComparer();

            //横向
            foreach (var item in rowPointsArr)
            {
                int count = item.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    XYZ curPoint = item[i];
                    XYZ nextPoint = item[i + 1];

                    // Points within the tolerance are treated as one, so zero-length segments from
                    // collapsed rows or columns are not created.
                    if (!comparer.Equals(curPoint, nextPoint))
                    {
                        ids.Add(Util.CreatLine(_doc, curPoint, nextPoint));
                    }
                }
            }

            //纵向
            foreach (var item in columnPointsArr)
            {
                int count = item.Count;
                for (int i = 0; i < count - 1; i++)
                {
                    XYZ curPoint = item[i];
                    XYZ nextPoint = item[i + 1];

                    if (!comparer.Equals(curPoint, nextPoint))
                    {
                        ids.Add(Util.CreatLine(_doc, curPoint, nextPoint));
                    }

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
                // Half the width of a test string is used as the inset from the cell's top-left
                // corner, both down and right.
                double offset = Util.GetTextNoteWidth(_doc, textType.Id, LZString.TestString1);

                foreach (CellData data in datas)
                {
                    //计算文字坐标点
                    XYZ location = data.Point.Add(_doc.ActiveView.UpDirection*(-offset/2) + _doc.ActiveView.RightDirection*offset/2);
                    TextNoteOptions options = new TextNoteOptions(textType.Id);
                    TextNote text = TextNote.Create(_doc, _doc.ActiveView.Id, location, data.Width, data.Text, options);
                    ids.Add(text.Id);
                }
            }
            return ids;
        }

        /// <summary>
        /// 点比较器
        /// </summary>
        private class XYZComparer : IEqualityComparer<XYZ>
        {
            public bool Equals(XYZ x, XYZ y)
            {
                // The tolerance is 0.01 ft in Revit internal units.
                if (x.DistanceTo(y) < 0.01)
                    return true;
                else
                    return false;
            }

            public int GetHashCode(XYZ obj)
            {
                // A constant hash keeps any two points this tolerance calls equal hashing alike.
                // Tolerant equality is not transitive, so a finer hash could split them.
                return 1;
            }
        }

        /// <summary>
        /// 获取横向直线的点集合
        /// </summary>
        private IList<XYZ>[] GetPointsOfRowLines(XYZ point, out IList<CellData> datas)
        {
            // One entry per row top plus one for the bottom edge. Each holds the start point
            // followed by every column boundary, so a line is split at each column.
            IList<XYZ>[] points = new IList<XYZ>[_grid.Rows.Count + 1];    //表格横向线点集合
            datas = new List<CellData>();
            XYZ upDir = _doc.ActiveView.UpDirection;

            //计算行线点集合
            //计算单元格数据
            for (int i = 0; i < _grid.Rows.Count; i++)
            {
                double offset = 0;
                for (int j = 0; j < i; j++)
                {
                    offset += _grid.Rows[j].Height;
                }
                XYZ curPoint = point - upDir * offset;
                IList<XYZ> curLiePoints = new List<XYZ>();
                curLiePoints.Add(curPoint);
                points[i] = GetColumnPoints(curPoint, curLiePoints, datas, i);
            }
            XYZ lastPoint = point - upDir * _grid.Rows.Sum(a => a.Height);
            // Passing null adds no cell data for the bottom edge. Index -1 only makes
            // GetColumnPoints read row 0.
            points[_grid.Rows.Count] = GetColumnPoints(lastPoint, new List<XYZ> { lastPoint }, null, -1);
            return points;
        }

        /// <summary>
        /// 获取纵向直线的点集合
        /// </summary>
        private IList<XYZ>[] GetPointsOfColumnLines(XYZ point)
        {
            IList<XYZ>[] points = new IList<XYZ>[_grid.Columns.Count + 1];   //表格列点集合
            XYZ upDir = _doc.ActiveView.UpDirection;
            XYZ rightDir = _doc.ActiveView.RightDirection;

            //先绘制边界点和覆盖的点
            XYZ curFirstPoint = point - upDir * _grid.Rows.Sum(a => a.Height);
            double totalWidth = _grid.Columns.Sum(a => a.Width);
            // The outer edges are only two points each. The loop below fills the interior lines,
            // indices 1..Count-1.
            points[0] = new[] { point, curFirstPoint };
            points[_grid.Columns.Count] = new[] { point + rightDir * totalWidth, curFirstPoint + rightDir * totalWidth };

            //计算列线点集合
            for (int i = 0; i < _grid.Columns.Count - 1; i++)
            {
                double offset = 0;
                for (int j = 0; j <= i; j++)
                {
                    offset += _grid.Columns[j].Width;
                }
                XYZ curPoint = point + rightDir * offset;
                IList<XYZ> curLiePoints = new List<XYZ> { curPoint };
                curLiePoints = GetRowPoints(curPoint, curLiePoints, i);
                points[i + 1] = curLiePoints;
            }

            return points;
        }

        /// <summary>
        /// 计算新的行高列宽
        /// </summary>
        private void CalculateWidthHeight(TextNoteType textType)
        {
            double oneWidthOfRVT = textType.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * textType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).AsDouble();   //一个文字宽 
            double totalWidth, totalHeight;
            // 5 / 304.8 is 5 mm in feet, used as one text row's height.
            CalculateTextTotalWidthHeight(oneWidthOfRVT, 5/304.8, out totalWidth, out totalHeight);
            CalculateNewWidthHeightForCell(totalWidth, totalHeight);
        }

        #region 辅助类方法

        /// <summary>
        /// 计算文本总宽高
        /// </summary>
        private void CalculateTextTotalWidthHeight(double oneWordWidth, double oneRowTextHeight, out double totalWidth, out double totalHeight)
        {
            totalWidth = 0;
            totalHeight = 0;
            for (int row = 0; row < _grid.Rows.Count; row++) //计算高
            {
                int i = 0;
                for (int col = 0; col < _grid.Columns.Count; col++)
                {
                    if (_grid[row, col] != null)
                    {
                        i++;
                    }
                }
                totalHeight += oneRowTextHeight * i;
            }

            for (int col = 0; col < _grid.Columns.Count; col++) //计算长
            {
                double maxRowWordCount = 0;
                for (int row = 0; row < _grid.Rows.Count; row++)
                {
                    var item = _grid[row, col];
                    if (item == null)
                    {
                        continue;
                    }
                    double wordCount = LZString.CaculateLength(item.Value?.ToString());
                    if (maxRowWordCount < wordCount)
                    {
                        maxRowWordCount = wordCount;
                    }
                }
                totalWidth += oneWordWidth * maxRowWordCount;
            }
        }
        /// <summary>
        /// 根据文字调整行高列宽
        /// </summary>
        private void CalculateNewWidthHeightForCell(double totalWidth, double totalHeight)
        {
            // All rows get one height and all columns one width: the totals are averaged and
            // truncated. For example, a total of 90 over 4 rows gives 22 each.
            double rowHeight = totalHeight / _grid.Rows.Count;
            double colWidth = totalWidth / _grid.Columns.Count;
            foreach (var row in _grid.Rows)
            {
                row.Height = (int)rowHeight;
            }

            foreach (var column in _grid.Columns)
            {
                column.Width = (int)colWidth;
            }
        }
        /// <summary>
        /// 获取列点信息
        /// </summary>
        private IList<XYZ> GetColumnPoints(XYZ curPoint, IList<XYZ> curLiePoints, ICollection<CellData> datas, int index)
        {
            XYZ rightDir = _doc.ActiveView.RightDirection;
            for (int i = 0; i < _grid.Columns.Count; i++)
            {
                double offset = 0;
                SourceGrid.Cells.ICell cell;
                string text;
                if (index == -1)
                {
                    cell = _grid[0, i];
                }
                else
                {
                    cell = _grid[index, i];
                }

                for (int j = 0; j <= i; j++)              //计算列宽偏移
                {
                    offset += _grid.Columns[j].Width;
                }

                XYZ point = curPoint + rightDir * offset;

                if (datas != null && cell != null && !String.IsNullOrWhiteSpace(cell.Value?.ToString()))
                {
                    text = cell.Value.ToString();
                    datas.Add(new CellData
                    {
                        Text = text,
                        Point = point - rightDir * _grid.Columns[i].Width,
                        Width = _grid.Columns[i].Width
                    });
                }

                curLiePoints.Add(point);
            }
            return curLiePoints;
        }

        /// <summary>
        /// 获取行点信息
        /// </summary>
        private IList<XYZ> GetRowPoints(XYZ curPoint, IList<XYZ> curLiePoints, int index)
        {
            XYZ upDir = _doc.ActiveView.UpDirection;
            for (int i = 0; i < _grid.Rows.Count; i++)
            {
                double offset = 0;

                // The point goes to the bottom of row i when its first-column cell has text, and
                // to the top otherwise. Equal consecutive points become zero-length segments,
                // which DrawLines drops.
                if (_grid[i, 0] is SourceGrid.Cells.ICell cell && !String.IsNullOrWhiteSpace(cell.Value?.ToString()))
                {
                    for (int j = 0; j <= i; j++)              //计算行高偏移
                    {
                        offset += _grid.Rows[j].Height;
                    }
                }
                else
                {
                    for (int j = 0; j < i; j++)              //计算行高偏移
                    {
                        offset += _grid.Rows[j].Height;
                    }
                }

                XYZ point = curPoint - upDir * offset;
                curLiePoints.Add(point);
            }
            return curLiePoints;
        }
        #endregion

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
        }
    }
}
