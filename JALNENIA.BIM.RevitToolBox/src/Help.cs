using JALNENIA.BIM.RevitToolBox.HelpForm;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.IO;
using System.Windows.Forms;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class Help : RevitCommandBase
    {
        /// <summary>
        /// 插件方法
        /// </summary>
        /// <param name="cmdData">输入的数据，包括UIApplication 等参数</param>
        /// <param name="msg"> 输出的结果，包括成功或失败</param>
        /// <param name="elems">命名集</param>
        /// <returns></returns>
        public override Result Execute(ExternalCommandData cmdData, ref string msg, Autodesk.Revit.DB.ElementSet elems)
        {
            Autodesk.Revit.ApplicationServices.Application app = cmdData.Application.Application;
            UIApplication uiApp = new UIApplication(app);
            try
            {

                // The help file is looked for in a Help folder beside the shared parameters file.
                // For example, P\sp.txt gives P\Help\ToolboxHelp.html.
                string strPath = uiApp.Application.SharedParametersFilename;
                strPath = Path.GetDirectoryName(strPath);
                strPath = Path.Combine(strPath, "Help\\ToolboxHelp.html");
                // The viewer opens only when the file exists. Otherwise the path that was checked
                // is shown to the user.
                if (File.Exists(strPath))
                {
                    ToolHelpWin f2 = new ToolHelpWin();
                    f2.ShowDialog();
                }
                else
                {
                    MessageBox.Show("帮助文件：" + strPath + " 不存在");
                }
            }
            catch (System.Exception ex)
            {
                // Any exception here becomes a Failed result carrying its message.
                msg = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        public override bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return base.IsCommandAvailable(applicationData, selectedCategories);
        }
    }
}
