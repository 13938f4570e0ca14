namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 矩阵表格：作为一列放在明细表格中，按 NestTypeItemName 的取值展开。
    /// </summary>
    public class LZMarixTableDefine : LZColumnDefine
    {
        /// <summary>
        /// 不是表格的列所用的空表。
        /// </summary>
        internal static readonly LZMarixTableDefine TableNothing = new LZMarixTableDefine();

        public string NestTypeItemName { get; set; }    //嵌套的类型项名称
    }
}
