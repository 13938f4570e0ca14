using System;

namespace JALNENIA.BIMPLAT.RAC
{
    public class CDocumentManager : IDisposable
    {
        ///<summary>
        ///窗口的句柄
        ///</summary>
        private IntPtr m_hwndMain;
        private object m_activeModel;

        /// <summary>
        /// 最后的错误信息
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// The host hands the model on each time one of its views is activated.
        /// </summary>
        public void SetActiveModel(object model)
        {
            m_activeModel = model;
        }

        /// <summary>
        /// 宿主当前激活的模型; null, with LastError set, before any model is active.
        /// </summary>
        public object GetActiveModel()
        {
            if (m_activeModel == null)
            {
                LastError = "没有激活的模型";
            }
            return m_activeModel;
        }
        private void DisposeManaged()
        {}
        /// <summary>
        /// Virtual so derived classes can release their own resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Managed cleanup runs only when called through Dispose(), which passes disposing as
            // true.
            if (disposing)
            {
                DisposeManaged();
            }
        }
        public void Dispose()
        {
            // 此代码添加的目的是正确实现可处置模式。
            this.Dispose(true);
            // 如果是析构函数，则不会执行。
            GC.SuppressFinalize(this);
        }
    }
}
