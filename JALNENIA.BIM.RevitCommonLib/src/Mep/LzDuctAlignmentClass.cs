using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 风管对齐类
    /// </summary>
    public class LzDuctAlignmentClass
    {
        private Document m_doc;

        /// <summary>
        /// The given document is kept for the object's whole lifetime and never replaced.
        /// </summary>
        public LzDuctAlignmentClass(Document doc)
        {
            this.m_doc = doc;
        }
    }
}
