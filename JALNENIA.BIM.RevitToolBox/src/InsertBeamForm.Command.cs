/*
 * Beam insertion form: on load both type pickers list the project's structural framing types, and
 * CheckedLevels returns the ticked levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 插入梁所用的部分：族类型列表和勾选的标高
    /// </summary>
    public partial class InsertBeamForm
    {
        /// <summary>
        /// 勾选的标高
        /// </summary>
        public List<Level> CheckedLevels
        {
            // Every checked item must be a Level, or Cast throws when this is read.
            get { return this.lstLevel.CheckedItems.Cast<Level>().ToList(); }
        }

        /// <summary>
        /// 载入时先列出项目中的梁类型（结构框架），并选中第一项
        /// </summary>
        private void InitializeBeamTypes(object sender, EventArgs e)
        {
            Document doc = this.m_uiApp.ActiveUIDocument.Document;
            // The beam and inverted-beam pickers get identical setup from one loop.
            foreach (var itlc in new[] { this.itlcBeamType, this.itlcIneBeamType })
            {
                itlc.InitializeData(doc, BuiltInCategory.OST_StructuralFraming);
                itlc.UpdateBySymbol(null, BuiltInCategory.OST_StructuralFraming);
            }
        }
    }
}
