using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using JALNENIA.BIM.RevitCommonLib;
using Document = Autodesk.Revit.DB.Document;
using Autodesk.Revit.DB.Structure;

namespace JALNENIA.BIM.RevitCommonLib
{
    public class LocateController : ControllerBase
    {
        /// <summary>
        /// _pf stays null with this overload, so the non-"是" branch falls back to the grid's parent
        /// form.
        /// </summary>
        public LocateController(Action<int, IList<int>> myAction, int punchAIndex = 1, int punchBIndex = 4)
        {
            _action = myAction;
            m_punchAindex = punchAIndex;
            m_punchBindex = punchBIndex;
        }

        /// <summary>
        /// _action stays null with this overload, so clicking a "是" row does nothing.
        /// </summary>
        public LocateController(PunchForm pf, int punchAIndex = 1, int punchBIndex = 4)
        {
            _pf = pf;
            //获取列索引
            m_punchAindex = punchAIndex;
            m_punchBindex = punchBIndex;
        }

        public override void OnClick(CellContext sender, EventArgs e)
        {
            // Column m_punchAindex holds "是" for rows that go to the callback.
            var isHost = sender.Grid[sender.Position.Row, m_punchAindex].Value;

            if (isHost != null)
            {
                //创建预留开洞
                if (("是").Equals(isHost))
                {
                    if (_action != null)
                    {
                        IList<int> lisId = new List<int>();
                        // Column m_punchBindex holds ids separated by line breaks, and empty
                        // entries are skipped. For example, "101\r\n102\r\n" gives [101, 102].
                        // Each entry must parse as an int.
                        var x = sender.Grid[sender.Position.Row, m_punchBindex].Value as string;
                        if (x != null)
                        {
                            var strs = x.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var str in strs)
                            {
                                lisId.Add(PunchForm.GetStrId(str));
                            }
                        }

                        // The row's own id is read from grid column 0.
                        _action(PunchForm.GetStrId(sender.Grid[sender.Position.Row, 0].Value.ToString()), lisId);
                    }
                }
                else
                {
                    // The explicitly passed form is preferred; otherwise the form hosting the grid
                    // is used.
                    var pf = _pf ?? sender.Grid.FindForm() as PunchForm;
                    if (pf == null || pf.ShrinkPunchForm == null) return;

                    var uIDoc = pf.ShrinkPunchForm.ActUiDocument;
                    // An unknown id gives null from GetElement. Null fails the FamilyInstance
                    // test, so nothing is selected.
                    var element = uIDoc.Document.GetElement
                        (new ElementId(PunchForm.GetStrId(sender.Grid[sender.Position.Row, 0].Value.ToString())));
                    if (element is FamilyInstance)
                    {
                        var selectedElementIds = new List<ElementId> { element.Id };

                        uIDoc.Selection.SetElementIds(selectedElementIds);

                        // The selection is set first, then the view zooms to the same ids.
                        uIDoc.ShowElements(selectedElementIds);
                    }
                }
            }
        }

        private readonly Action<int, IList<int>> _action;
        private readonly PunchForm _pf;
        private readonly int m_punchAindex;
        private readonly int m_punchBindex;
    }
}
