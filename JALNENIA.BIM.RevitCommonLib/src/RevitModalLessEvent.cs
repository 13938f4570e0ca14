/*
 * Lets a modeless window run code inside Revit's API context. Handlers are registered under
 * integer ids. CallCommand records one id and raises a Revit ExternalEvent, and Revit later calls
 * Execute, which runs the handler for the recorded id. The ExternalEvent is created on the first
 * AddCommandHandler, so commands raised before any registration are ignored. Only one pending id
 * is stored: if CallCommand is called twice before Revit runs Execute, only the last id's handler
 * runs. The remaining properties are flags the window sets for its caller.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;

namespace JALNENIA.BIM.RevitCommonLib
{
    public class RevitModalLessEvent : IExternalEventHandler, IDisposable
    {
        string m_eventguid;
        /// <summary>
        /// Null until the first handler is added; CallCommand and Execute treat null as nothing to
        /// run.
        /// </summary>
        Dictionary<int, RevitModalLessEvent.ExecuteOperation> m_mapCmdIDToFunction;
        public delegate void ExecuteOperation(UIApplication uiapp);

        private ExternalEvent m_exEvent;
        /// <summary>
        /// Read by Execute when Revit services the event, not when it is raised; defaults to 0.
        /// </summary>
        private int m_CurCmdID;
        private bool m_bdisposed;

        /// <summary>
        /// 拆分墙标记: true when the split-wall window closed with at least one level chosen.
        /// </summary>
        public bool SplitWallTag { get; set; }

        public RevitModalLessEvent()
        {
            m_bdisposed = false;
        }

        public RevitModalLessEvent(UIDocument uidoc) : this(uidoc, null)
        {
        }

        /// <summary>
        /// A given executefunc is registered as command 0, to run when CallCommand(0) is raised.
        /// </summary>
        public RevitModalLessEvent(UIDocument uidoc, RevitModalLessEvent.ExecuteOperation executefunc) : this()
        {
            if (executefunc != null)
                AddCommandHandler(0, executefunc);
        }

        /// <summary>
        /// 非模态窗体与Revit的联系，窗体关闭时将其关闭。
        /// </summary>
        public RevitModalLessEvent modelMreCross
        {
            get { return this; }
        }

        /// <summary>
        /// 关闭联系：释放外部事件。
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!m_bdisposed)
            {
                if (disposing && m_exEvent != null)
                {
                    // The ExternalEvent is released at most once; later calls do nothing because
                    // m_bdisposed is already set.
                    m_exEvent.Dispose();
                }
                m_bdisposed = true;
            }
        }

        public void AddCommandHandler(int CmdId, RevitModalLessEvent.ExecuteOperation executefunc)
        {
            // A new braced GUID string is made on every registration, and GetName returns the
            // latest one.
            m_eventguid = Guid.NewGuid().ToString("B");
            if (m_mapCmdIDToFunction == null)
            {
                m_mapCmdIDToFunction = new Dictionary<int, RevitModalLessEvent.ExecuteOperation>();
                // Revit only allows ExternalEvent.Create inside an API context, so the first
                // registration has to happen there, for example during a command's Execute.
                m_exEvent = ExternalEvent.Create(this);  //创建外部事件
            }

            // Registering an id that already exists replaces its handler.
            if (m_mapCmdIDToFunction.ContainsKey(CmdId))
            {
                m_mapCmdIDToFunction[CmdId] = executefunc;
            }
            else
            {
                m_mapCmdIDToFunction.Add(CmdId, executefunc);
            }
        }

        // 执行命令 设置当前需要调用的functionID
        public void CallCommand(int CmdId)
        {
            // An unknown id returns without raising and leaves the previous current id in place.
            if (m_mapCmdIDToFunction == null || m_mapCmdIDToFunction.ContainsKey(CmdId) == false)
                return;

            m_CurCmdID = CmdId;
            m_exEvent.Raise();
        }

        /// <summary>
        /// 再次执行当前命令（未调用过 CallCommand 时为命令 0）
        /// </summary>
        public void Raise()
        {
            CallCommand(m_CurCmdID);
        }

        public void Execute(UIApplication uiapp)
        {
            if (m_mapCmdIDToFunction == null)
                return;
            if (m_mapCmdIDToFunction.ContainsKey(m_CurCmdID))
            {
                m_mapCmdIDToFunction[m_CurCmdID](uiapp);  //执行命令
            }
        }

        public string GetName()
        {
            return m_eventguid;
        }

        /// <summary>
        /// 视图中是否有窗体临时隔离显示的构件
        /// </summary>
        public bool show { get; set; }

        /// <summary>
        /// 重置视图：取消窗体所做的临时隔离
        /// </summary>
        public void SetRe(View view)
        {
            view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
            show = false;
        }

        /// <summary>
        /// 非模态窗体的操作结果：窗体关闭时置为true
        /// </summary>
        public bool OperationResult { get; set; }
    }
}
