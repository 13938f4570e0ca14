using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    public class ElementGrouper : Grouper
    {
        #region Members Functions
        /// <summary>
        /// Keys each element by its category name, using "Unknown" for elements that have no
        /// category.
        /// </summary>
        protected override IEnumerable<IGrouping<string, Element>> GetElementsToLookup()
        {
            return this.GetGroupElements(
              ele => ele.Category == null ? "Unknown" : ele.Category.Name,
              g => g.Key);
        }
        #endregion
    }
}
