using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using JALNENIA.RevitLib_LZ.RevitLib_LZ;

namespace JALNENIA.BIM.RevitCommonLib
{
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public abstract class RevitCommandBase : IExternalCommand, IExternalCommandAvailability
    {
        //如果不能与在项目区域选择图元后进行交互，则isAvailable=false
        public static bool isAvailable = false;
        public abstract Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);

        protected RevitCommandBase()
        {
        }

        // 命令所针对的Revit版本
        protected RevitCommandBase(VersionNo versionNo)
        {
            RevitVersion = versionNo;
        }

        protected VersionNo RevitVersion { get; }

        // 命令运行时的活动文档；没有打开的文档时为null
        protected Document Document { get; private set; }

        // 为false时命令不显示界面，以上次界面的值运行
        protected bool _ShowUI = true;

        // Revit调用命令时先记下运行中的UIApplication，工具窗体由此取得Revit主窗口
        Result IExternalCommand.Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp = commandData.Application;
            Document = commandData.Application.ActiveUIDocument?.Document;
            return Execute(commandData, ref message, elements);
        }

        // 显示命令的工具窗体；有工具窗体的命令重写它
        protected virtual void PROCESS_ShowToolForm()
        {
        }

        // 以命令的Revit会话（UIApplication与活动文档）运行body
        protected void Obtain(CouplingExecution.RevitModelService service, Action<UIApplication, Document> body)
        {
            body(service.UIApplication, service.Document);
        }

        public virtual bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // The open check must come first, since IsNotFamilyDocument reads
            // ActiveUIDocument.Document with no null checks.
            if (false == this.IsDocumentOpened(applicationData))
            {
                return false;
            }
            if (this.IsNotFamilyDocument(applicationData))
            {
                //非族文档返回真
                return true;
            }
            return false;
        }
        //判断文档是否已经打开
        protected bool IsDocumentOpened(UIApplication applicationData)
        {

            if (null != applicationData.ActiveUIDocument)
            {
                if (null != applicationData.ActiveUIDocument.Document)
                {
                    return true;
                }
            }
            return false;
        }
        //判断文档是不是族文档
        protected bool IsNotFamilyDocument(UIApplication applicationData)
        {
            // Precondition: ActiveUIDocument and its Document are non-null.
            if (!applicationData.ActiveUIDocument.Document.IsFamilyDocument)
            {
                return true;
            }
            return false;
        }
    }

    //弹出帮助说明的快键方式
    [Transaction(TransactionMode.Manual)]
    public class CommandHelp : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData commandData, ref string message,
            ElementSet elements)
        {
            //弹出帮助信息
            new frmDocHelper().Show();

            // return successfull result to Revit
            return Result.Succeeded;
        }

        /// <summary>
        /// Help stays available with no document open and in the family editor.
        /// </summary>
        public override bool IsCommandAvailable(UIApplication applicationData,
            CategorySet selectedCategories)
        {
            return true;
        }
    }

    // 获取快捷命令
    public class RevitShortCutManage
    {
        static string m_strShortcutsXmlFile = string.Empty;    // The Revit Shortcut file.
        /// <summary>
        /// 获取快捷指令
        /// </summary>
        /// <param name="strCommandID"></param>
        /// <returns></returns>
        public static string GetShortCutCmd(string strCommandID)
        {

            string strRtn = string.Empty;

            // Never throws: a null or empty ID, a missing product or shortcuts file, and any
            // lookup failure all yield an empty string.
            try
            {
                string strCmdId = strCommandID == null ? string.Empty : strCommandID;
                if (string.IsNullOrEmpty(strCmdId))
                {
                    throw new InvalidOperationException("传入的命令ID为空.");
                }
                XmlOperator ximn = new XmlOperator();

                // Every CustomCtrl_ occurrence is removed before matching, e.g.
                // CustomCtrl_CallLevel becomes CallLevel.
                strCmdId = strCommandID.Replace("CustomCtrl_", string.Empty);

                if (string.IsNullOrEmpty(m_strShortcutsXmlFile))
                {
                    ximn.LoadXml(GetRevitShortCutDirectory());
                }

                List<string[]> lisList = ximn.SelectNodes2(strCmdId); // 得到属性

                if (lisList.Count > 0)
                {
                    // Only the first value of the first matching row is used; later matches are
                    // ignored.
                    if (lisList[0][0] != null && lisList[0][0].ToString() != "")
                    {
                        strRtn = lisList[0][0].ToString();
                    }

                }
            }
            catch (Exception excep)
            {
                strRtn = string.Empty;
            }

            return strRtn;
        }
        /// <summary>
        /// 获取Revit快捷指令文件位置
        /// </summary>
        /// <returns></returns>
        private static string GetRevitShortCutDirectory()
        {            
            string strRtn = string.Empty;

            // Uses the first installed product whose name contains 2017. With none, FirstOrDefault
            // yields null and the property access throws, which GetShortCutCmd turns into an empty
            // result.
            strRtn = Autodesk.RevitAddIns.RevitProductUtility.GetAllInstalledRevitProducts().Where(v => v.Name.Contains("2017")).FirstOrDefault().InstallLocation + @"\UI\RevitKeyboardShortcuts.xml"; 
              
            return strRtn;
        }
        /// <summary>
        /// 执行Revit命令
        /// </summary>
        /// <param name="uiapp"></param>
        /// <param name="strCmd"></param>
        public static void ExecuteRevitCmd(UIApplication uiapp, string strCmd)
        {
            // 主Frame 窗体名称, 硬编码, Hard Code
            string strModuleMainFrame = "REVIT_DIALOG_187863484/#32770/#32769";
            // 开放的命令框,硬编码, Hard Code
            string strCmdOpenName = "REVIT_DIALOG_187863484/#32770/编辑这个文本框以定义应执行的命令 (R)";
            // 按钮名称,硬编码,Hard Code
            string strCmdOpenButton = "REVIT_DIALOG_187863484/#32770/命令";
            // strCmd must not be null, because Contains is called on it. An empty string is passed
            // through and written to the text box as it is.
            if (strCmd.Contains("\"")) // contain Double Word
            {
                strCmd = strCmd.Replace("\"", string.Empty);
            }
            // Posts Revit's command-editing command, then drives its dialog through Win32 calls:
            // the command goes into the text box by WM_SETTEXT, Esc and the A key are simulated,
            // and the 命令 button is clicked. Each window is found only by these exact caption
            // paths, and any window not found throws InvalidOperationException.
            uiapp.PostCommand(RevitCommandId.LookupCommandId("ID_EDIT_COMMAND"));
            IntPtr mPtr = RevitAPIInternal.Instance.GetMainFrame().Handle;
            IntPtr dlgPtr = RevitAPIInternal.Instance.FindWindow(null, strModuleMainFrame);
            if (dlgPtr == IntPtr.Zero)
            {
                throw new InvalidOperationException();
            }
            // DoEvents processes pending Windows Forms messages between the steps of the dialog
            // sequence.
            System.Windows.Forms.Application.DoEvents();
            IntPtr txtValPtr = RevitAPIInternal.Instance.FindWindow(null, strCmdOpenName);
            if (txtValPtr == IntPtr.Zero)
            {
                throw new InvalidOperationException();
            }
            RevitAPIInternal.HandleRef cobxRef = new RevitAPIInternal.HandleRef(null, txtValPtr);
            RevitAPIInternal.Instance.SendMessage(cobxRef, (int)RevitAPIInternal.EnumWindowsMessage.WM_SETTEXT,
                0, strCmd);
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(10);
            RevitAPIInternal.Instance.SimulateKeyEsc();            
            System.Threading.Thread.Sleep(10);
            RevitAPIInternal.Instance.SimulateKeyClick("A");
            System.Windows.Forms.Application.DoEvents();
            IntPtr btnPtr = RevitAPIInternal.Instance.FindWindow(null, strCmdOpenButton);
            if (btnPtr == IntPtr.Zero)
            {
                throw new InvalidOperationException();
            }
            else
            {
                RevitAPIInternal.HandleRef btnRef = new RevitAPIInternal.HandleRef(null, btnPtr);
                RevitAPIInternal.Instance.SendMessage(btnRef,
                    (int)RevitAPIInternal.EnumWindowsMessage.BM_CLICK, 0, 0);
            }
        }

        /// <summary>
        /// Excute Shortcut.
        /// </summary>
        /// <param name="strCmd"></param>
        public static void ExcuteShoutCut(string strCmd)
        {
            // SendWait waits until the keys are processed. SendKeys gives +, ^, %, ~, braces and
            // parentheses special meaning, so such characters in strCmd are not typed literally.
            SendKeys.SendWait(strCmd);
            RevitAPIInternal.Instance.SimulateKeyClick("A");
        }
    }

}
