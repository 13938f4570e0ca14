namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 幕墙的操作状态
    /// </summary>
    public enum EnumOperateState
    {
        Edit,
        Preview
    }

    /// <summary>
    /// 模态窗口的结果
    /// </summary>
    public enum ModalResult
    {
        None,
        OK,
        Cancel
    }

    /// <summary>
    /// 幕墙事务的种类
    /// </summary>
    public enum TransactionType
    {
        preIniLegend,
        creatGridLine
    }

    /// <summary>
    /// Revit 操作的结果
    /// </summary>
    public enum EnumRvtResult
    {
        Succeeded,
        Failed
    }
}
