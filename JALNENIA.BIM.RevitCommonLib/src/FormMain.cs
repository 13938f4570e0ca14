/*
 * Reports whether any open calculated-column window already lists a column with this exact name.
 * Windows with no list, and null entries, are skipped.
 */
using System.Linq;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static class FormMain
    {
        /// <summary>
        /// 打开的计算列窗口的表格中是否已有这个列名。
        /// </summary>
        public static bool IsFieldNameExist(string name)
        {
            return Application.OpenForms.OfType<FormCalc>()
                .Any(f => f.SelColumnList != null && f.SelColumnList.Any(c => c != null && c.ColumnName == name));
        }
    }
}
