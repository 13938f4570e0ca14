// Part of the stand-in for Revit's API: a curtain wall's grid (U lines across at heights, V lines up at distances along
// the wall), its cells, the panels that fill them and the mullions on its lines. Panels follow the cells when the grid
// changes, when the transaction commits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>Stand-in for the regeneration of curtain walls at a commit: each grid's panels follow its cells.</summary>
        internal void RegenerateCurtainGrids()
        {
            foreach (var wall in AllElements.OfType<Wall>().ToList())
                wall.CurtainGrid?.Sync();
        }
    }

    public class CurveArrArray : IEnumerable
    {
        readonly List<CurveArray> items = new List<CurveArray>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(CurveArray curveArray) => items.Add(curveArray);
        public CurveArray get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class CurtainCell
    {
        internal CurtainCell(CurveArray loop)
        {
            CurveLoops = new CurveArrArray();
            CurveLoops.Append(loop);
        }

        public CurveArrArray CurveLoops { get; }
        public CurveArrArray PlanarizedCurveLoops => CurveLoops;
    }

    public class CurtainGridLine : Element
    {
        internal ElementId hostId = ElementId.InvalidElementId;
        internal CurtainGridLine() { category = BuiltInCategory.OST_CurtainGrids; }

        public bool IsUGridLine { get; internal set; }
        /// <summary>Stand-in: across the whole wall (U: at its height; V: at its distance along the wall).</summary>
        public Curve FullCurve { get; internal set; }
        public bool Lock { get; set; }

        /// <summary>Stand-in: one mullion of the type along the whole line.</summary>
        public ElementSet AddMullions(Curve curveSegment, MullionType mullionType, bool oneSegmentOnly)
        {
            document.CheckModifiable();
            var mullion = (Mullion)document.Add(new Mullion { hostId = hostId, gridLineId = Id, LevelId = document.GetElement(hostId).LevelId });
            mullion.SetTypeId(mullionType.Id);
            mullion.location = new LocationCurve(mullion, curveSegment ?? FullCurve);
            var set = new ElementSet();
            set.Insert(mullion);
            return set;
        }
    }

    public class Mullion : FamilyInstance
    {
        internal ElementId gridLineId = ElementId.InvalidElementId;
        internal Mullion() { category = BuiltInCategory.OST_CurtainWallMullions; }
        public Curve LocationCurve => (Location as LocationCurve)?.Curve;
    }

    public class Panel : FamilyInstance
    {
        internal Panel() { category = BuiltInCategory.OST_CurtainWallPanels; }
    }

    public class CurtainGrid
    {
        readonly Wall wall;
        internal CurtainGrid(Wall wall) { this.wall = wall; }

        Document Doc => wall.Document;
        Curve Base => ((LocationCurve)wall.Location).Curve;
        double Bottom => Base.GetEndPoint(0).Z + (wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET)?.AsDouble() ?? 0);
        double Height => wall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM)?.AsDouble() ?? 10;

        IEnumerable<CurtainGridLine> Lines(bool u) => Doc.AllElements.OfType<CurtainGridLine>().Where(l => l.hostId == wall.Id && l.IsUGridLine == u);

        public ICollection<ElementId> GetUGridLineIds() => Lines(true).Select(l => l.Id).ToList();
        public ICollection<ElementId> GetVGridLineIds() => Lines(false).Select(l => l.Id).ToList();
        public int NumULines => Lines(true).Count();
        public int NumVLines => Lines(false).Count();

        public ICollection<ElementId> GetMullionIds()
        {
            Sync();
            return Doc.AllElements.OfType<Mullion>().Where(m => m.hostId == wall.Id).Select(m => m.Id).ToList();
        }

        public ICollection<ElementId> GetPanelIds()
        {
            Sync();
            return Doc.AllElements.OfType<Panel>().Where(p => p.hostId == wall.Id).Select(p => p.Id).ToList();
        }

        /// <summary>Stand-in: the rectangles between the grid lines, row by row from the bottom, each from the wall's start.</summary>
        public ICollection<CurtainCell> GetCurtainCells()
        {
            var heights = new[] { 0.0 }.Concat(Lines(true).Select(l => l.FullCurve.GetEndPoint(0).Z - Bottom).OrderBy(h => h)).Concat(new[] { Height }).ToList();
            var distances = new[] { 0.0 }.Concat(Lines(false).Select(l => Distance(l.FullCurve.GetEndPoint(0))).OrderBy(d => d)).Concat(new[] { Base.Length }).ToList();
            var cells = new List<CurtainCell>();
            for (int i = 0; i + 1 < heights.Count; i++)
                for (int j = 0; j + 1 < distances.Count; j++)
                {
                    XYZ a = At(distances[j], heights[i]), b = At(distances[j + 1], heights[i]), c = At(distances[j + 1], heights[i + 1]), d = At(distances[j], heights[i + 1]);
                    var loop = new CurveArray();
                    loop.Append(Line.CreateBound(a, b));
                    loop.Append(Line.CreateBound(b, c));
                    loop.Append(Line.CreateBound(c, d));
                    loop.Append(Line.CreateBound(d, a));
                    cells.Add(new CurtainCell(loop));
                }
            return cells;
        }

        /// <summary>Stand-in: a U line at the point's height or a V line at its distance along the wall, across the whole wall.</summary>
        public CurtainGridLine AddGridLine(bool isUGridLine, XYZ position, bool oneSegmentOnly)
        {
            Doc.CheckModifiable();
            double h = position.Z - Bottom, d = Distance(position);
            if (isUGridLine ? h <= 0 || h >= Height : d <= 0 || d >= Base.Length)
                throw new Exceptions.ArgumentException("The position is outside the curtain grid.");
            var line = (CurtainGridLine)Doc.Add(new CurtainGridLine { hostId = wall.Id, IsUGridLine = isUGridLine, LevelId = wall.LevelId });
            line.FullCurve = isUGridLine ? Line.CreateBound(At(0, h), At(Base.Length, h)) : Line.CreateBound(At(d, 0), At(d, Height));
            Sync();
            return line;
        }

        double Distance(XYZ p)
        {
            XYZ s = Base.GetEndPoint(0), e = Base.GetEndPoint(1);
            XYZ dir = new XYZ(e.X - s.X, e.Y - s.Y, 0).Normalize();
            return (p.X - s.X) * dir.X + (p.Y - s.Y) * dir.Y;
        }

        XYZ At(double distance, double height)
        {
            XYZ s = Base.GetEndPoint(0), e = Base.GetEndPoint(1);
            XYZ dir = new XYZ(e.X - s.X, e.Y - s.Y, 0).Normalize();
            return new XYZ(s.X + dir.X * distance, s.Y + dir.Y * distance, Bottom + height);
        }

        /// <summary>Inside a transaction: drops the mullions of deleted lines and gives each cell one panel, of the first
        /// panel's type (else the first panel type).</summary>
        internal void Sync()
        {
            if (!Doc.IsModifiable) return;
            var lineIds = new HashSet<int>(Lines(true).Concat(Lines(false)).Select(l => l.Id.IntegerValue));
            var stale = Doc.AllElements.OfType<Mullion>().Where(m => m.hostId == wall.Id && m.gridLineId != ElementId.InvalidElementId && !lineIds.Contains(m.gridLineId.IntegerValue)).Select(m => m.Id).ToList();
            if (stale.Count > 0) Doc.Delete(stale);
            var panels = Doc.AllElements.OfType<Panel>().Where(p => p.hostId == wall.Id).ToList();
            int cells = (NumULines + 1) * (NumVLines + 1);
            if (panels.Count == cells) return;
            ElementId typeId = panels.Count > 0 ? panels[0].GetTypeId() : Doc.AllElements.OfType<PanelType>().Select(t => t.Id).FirstOrDefault() ?? ElementId.InvalidElementId;
            if (panels.Count > 0) Doc.Delete(panels.Select(p => p.Id).ToList());
            foreach (var cell in GetCurtainCells())
            {
                var panel = (Panel)Doc.Add(new Panel { hostId = wall.Id, LevelId = wall.LevelId });
                if (typeId != ElementId.InvalidElementId) panel.SetTypeId(typeId);
                panel.location = new LocationPoint(panel, cell.CurveLoops.get_Item(0).get_Item(0).GetEndPoint(0));
            }
        }
    }
}
