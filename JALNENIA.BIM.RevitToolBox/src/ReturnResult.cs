/*
 * Collects grid axes an operation could not handle and renders them as a status message.
 */
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 轴网操作的结果：未能处理的轴网记在ExceptionAxis中
    /// </summary>
    public class ReturnResult
    {
        public List<AxisEquation> ExceptionAxis { get; } = new List<AxisEquation>();

        public override string ToString()
        {
            // With axes named A and B this yields 以下轴网未重排：A，B; an empty list yields 全部完成.
            return ExceptionAxis.Count == 0 ? "全部完成" : "以下轴网未重排：" + string.Join("，", ExceptionAxis.Select(ax => ax.grid.Name));
        }
    }
}
