/*
 * Holds state for adding grids to a Revit document: the document and its UI wrapper, a validator,
 * the last created Grid, and reflection handles that call methods and read properties on the
 * untyped form object.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    public class AddAxis
    {
        private readonly Document doc;

        private readonly UIDocument uiDoc;

        private readonly ControlValidator validator;

        private Grid newGrid;

        private static readonly string SPECIALLABLE;

        private double lenRation;

        private System.Reflection.MethodInfo closedFormMethod;

        private System.Reflection.MethodInfo setRdbInfoMethod;

        private System.Reflection.PropertyInfo offValuePro;

        private System.Reflection.PropertyInfo isOffDisPro;

        private System.Reflection.PropertyInfo isAppendPro;

        private object formAdd;

        /// <summary>
        /// Exactly two slots, each an empty list of AxisEquation groups, so index 0 or 1 is never
        /// null.
        /// </summary>
        private List<List<AxisEquation>>[] listGrids = 
        new List<List<AxisEquation>>[2]
        {
            new List<List<AxisEquation>>(),
            new List<List<AxisEquation>>()
        };
    }
}
