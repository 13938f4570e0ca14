using System.Windows;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Outcome of an operation, with cancellation kept apart from failure.
    /// </summary>
    public enum ReturnResult { Succeed, Failed, Canceled }
}
