using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Windows;
namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual), Transaction(TransactionMode.Manual)]
    public class CommonApp : IExternalApplication
    {
        const String APP_CONFIG_FILE = "LzBimMep.config";

        /// <summary>
        /// 添加插件启动
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public Result OnStartup(UIControlledApplication application)
        {
            // No ribbon items or events are registered here; returning Succeeded only keeps the
            // application loaded.
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
