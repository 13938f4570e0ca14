/*
 * Holds the Revit document and UI wrapper, reflection handles for the untyped form's option
 * properties and close method, a dimension type and a clicked point.
 */
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    public class AxisMark
    {
        private const float PRECSION = 0.001f;

        /// <summary>
        /// Both extension lengths are negative and in Revit's internal length unit, feet.
        /// </summary>
        private const double inExtendLen = -4.921259842519685;

        private const double outExtendLen = -2.2965879265091864;

        private readonly Document doc;

        private readonly UIDocument uiDoc;

        private System.Reflection.PropertyInfo isDoubleMarkPro;

        private System.Reflection.PropertyInfo isReSortLablePro;

        private System.Reflection.PropertyInfo startLablePro;

        private System.Reflection.MethodInfo closeForm;

        private object axisMarkForm;

        private DimensionType m_dimType;

        private XYZ m_clickPoint;
    }
}
