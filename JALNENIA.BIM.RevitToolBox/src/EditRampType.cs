/*
 * Names the two directions a ramp edit can run in, down to up or up to down.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 互斥NO
    /// </summary>
    internal enum EditRampType
    {
        /// <summary>
        /// Value 0, so an unset EditRampType field reads as this one.
        /// </summary>
        DOWNTOUP,
        UPTODOWN,
    }
}
