/*
 * Writes one text note per grid, showing the grid's name, in the active view of the document given
 * to the constructor. The notes are stacked downward from an origin in rows 600 mm apart. Each
 * call needs an open transaction, because TextNote.Create modifies the document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 轴号列表的样式
    /// </summary>
    public enum CreateAxisNumStyle
    {
        AxisNumTableStyle
    }

    /// <summary>
    /// 在当前视图中创建轴号列表
    /// </summary>
    public class CreateAxisNumSet
    {
        //屋面层号
        public const int RoofLevelNum = 0;

        private Document m_Doc;

        public CreateAxisNumSet(Document doc)
        {
            m_Doc = doc;
        }

        /// <summary>
        /// 每个轴网一行文字，自origin向下排列；grids为null时取文档中全部轴网，origin为null时取原点
        /// </summary>
        public List<TextNote> CreateAxisNumByCanvasData(List<Grid> grids, XYZ origin, CreateAxisNumStyle style, int levelNum, int startRow)
        {
            if (grids == null)
            {
                // Grids come in collector order, which is not sorted by name.
                grids = new FilteredElementCollector(m_Doc).OfClass(typeof(Grid)).Cast<Grid>().ToList();
            }
            if (origin == null)
            {
                origin = XYZ.Zero;
            }
            // The first text note type the collector finds is used for every note.
            ElementId typeId = new FilteredElementCollector(m_Doc).OfClass(typeof(TextNoteType)).FirstElementId();
            List<TextNote> notes = new List<TextNote>();
            for (int i = 0; i < grids.Count; i++)
            {
                // 600 mm is divided by 304.8 mm per foot to get internal units. Example: startRow
                // 2 and i 0 place the note 1200 / 304.8 ≈ 3.94 ft below the origin.
                XYZ point = new XYZ(origin.X, origin.Y - (startRow + i) * 600 / 304.8, origin.Z);
                notes.Add(TextNote.Create(m_Doc, m_Doc.ActiveView.Id, point, grids[i].Name, typeId));
            }
            return notes;
        }
    }
}
