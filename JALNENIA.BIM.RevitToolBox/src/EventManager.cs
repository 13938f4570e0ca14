/*
 * Shares one subscription to a Revit Idling event among any number of tool handlers, and releases
 * mouse capture held by open forms. The custom add and remove accessors attach the Idling handler
 * with the first subscriber and detach it when the last one leaves.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.UI.Events;
using JALNENIA.BIM.RevitCommonLib.Tool;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 应用级事件：工具窗体订阅Revit的空闲事件，关闭时释放鼠标
    /// </summary>
    public static class EventManager
    {
        /// <summary>
        /// Combined delegate of all subscribers; null means the Revit event is not hooked.
        /// </summary>
        private static EventHandler<IdlingEventArgs> s_idling;

        /// <summary>
        /// Revit空闲时触发；第一个订阅者挂上Revit的Idling事件，最后一个退订时取下
        /// </summary>
        public static event EventHandler<IdlingEventArgs> AppLevel_IdlingEvent
        {
            add
            {
                if (s_idling == null)
                    SingletonToolForAddIn.ModExFunc.SgtUiapp.Idling += OnIdling;
                s_idling += value;
            }
            remove
            {
                s_idling -= value;
                if (s_idling == null)
                    SingletonToolForAddIn.ModExFunc.SgtUiapp.Idling -= OnIdling;
            }
        }

        private static void OnIdling(object sender, IdlingEventArgs e)
        {
            // Passes Revit's sender and arguments unchanged to every subscriber.
            s_idling?.Invoke(sender, e);
        }

        /// <summary>
        /// 释放工具窗体捕获的鼠标，交还给Revit
        /// </summary>
        public static void ClearMouseEvent()
        {
            foreach (Form form in Application.OpenForms)
            {
                // This covers every open form of the process, not just one tool.
                form.Capture = false;
            }
        }
    }
}
