/*
 * Runs a caller-supplied action inside one named Revit transaction. On success the transaction is
 * committed and Succeeded is returned. If the action throws, the transaction is rolled back, the
 * error is traced, and Failed is returned.
 */
using System;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 在一个事务中执行操作: 成功则提交, 出错则回滚
    /// </summary>
    public static class LZTransactionUtil
    {
        /// <summary>
        /// 开启名为 name 的事务执行 action (为空时只开启并提交), 返回结果
        /// </summary>
        public static EnumRvtResult SetTransaction(string name, Document doc, int transactionType, Action action = null)
        {
            using (var transaction = new Transaction(doc, name))
            {
                transaction.Start();
                try
                {
                    // With a null action an empty transaction is started and committed, and
                    // Succeeded is returned.
                    action?.Invoke();
                    transaction.Commit();
                    return EnumRvtResult.Succeeded;
                }
                catch (Exception ex)
                {
                    // Rolling back discards every change the action made before it threw.
                    transaction.RollBack();
                    LzDebug.Print(name + ": " + ex.Message);
                    return EnumRvtResult.Failed;
                }
            }
        }
    }
}
