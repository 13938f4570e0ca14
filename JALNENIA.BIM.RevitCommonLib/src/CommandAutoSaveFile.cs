using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using JALNENIA.BIM.LZAlSetup;
using JALNENIA.BIM.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandAutoSaveFile : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                // Both registrations below are required. If either is missing, the command ends as
                // Succeeded without showing the window.
                var clientService = I.Setup.Core.Service.Client();

                //如果没接触过工程审查授权证书,则不进行该操作】
                if (!clientService.RegisteredBusiness(RegisterEnum.工程审查证明))
                {
                    return Result.Succeeded;
                }

                //如果没接触过提示授权证书,则不进行该操作】
                if (!clientService.RegisteredBusiness(RegisterEnum.问题提示))
                {
                    return Result.Succeeded;
                }

                var frm = new GeneralRulesSetupWindow();
                frm.ShowForm(commandData.Application);
                // Only an IsCancel equal to true reports Cancelled.
                return frm.IsCancel == true ? Result.Cancelled : Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Errors are passed back through message while the command still returns
                // Succeeded.
                message = ex.Message;
                return Result.Succeeded;
            }

        }
    }
}
