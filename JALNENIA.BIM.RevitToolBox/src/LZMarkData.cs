/*
 * Holds one anchor for a 3D dimension. Each constructor sets exactly one of a grid, level, planar
 * face, edge or cylindrical face, and may also set a transform and an offset point. Point works
 * out a location for that anchor by testing the sources in a fixed order: grid, level, planar
 * face, edge, cylindrical face, then the transform origin. MarkHelper wraps grids, levels and
 * edges in these objects, sorts them by Point, and turns them into references in that order.
 */
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 3d画标高
    /// </summary>
    public class LZMarkData
    {
        /// <summary>
        /// No constructor sets more than one of m_grid, m_leve, m_face, m_edge and
        /// m_cylindricalFace. The rest stay null, and Point uses those nulls to choose its source.
        /// </summary>
        Grid m_grid;
        Level m_leve;
        PlanarFace m_face;
        Edge m_edge;
        CylindricalFace m_cylindricalFace;
        /// <summary>
        /// Can be replaced after construction through MTransform. Point returns its Origin only as
        /// the last fallback, which includes a cylindrical face that has a transform.
        /// </summary>
        Transform m_transform;
        /// <summary>
        /// Set only by the three-argument edge constructor or the OffSetPt setter. Point does not
        /// read it.
        /// </summary>
        XYZ m_offSetPt;
        public XYZ OffSetPt
        {
            get { return m_offSetPt; }
            set { this.m_offSetPt = value; }
        }
        public Transform MTransform
        {
            get { return m_transform; }
            set { m_transform = value; }
        }

        public Grid MGrid
        {
            get { return m_grid; }
        }
        public Level MLevel
        {
            get { return m_leve; }
        }
        public CylindricalFace McylindcalFace
        {
            get { return m_cylindricalFace; }
        }
        public PlanarFace MPlanarFace
        {
            get { return m_face; }
        }
        public Edge MEdge
        {
            get { return m_edge; }
        }
        public XYZ Point
        {
            get
            {
                if (MGrid != null)
                {
                    // A grid whose endpoint chord passes IsVertical() gives the midpoint of its
                    // endpoints; any other grid gives its start point. Example: for endpoints
                    // (0,0,0) and (0,10,0), if that direction counts as vertical the result is
                    // (0,5,0).
                    return Line.CreateBound(MGrid.Curve.GetEndPoint(0), MGrid.Curve.GetEndPoint(1)).Direction.IsVertical() ? new XYZ((MGrid.Curve.GetEndPoint(0).X + MGrid.Curve.GetEndPoint(1).X) / 2, (MGrid.Curve.GetEndPoint(0).Y + MGrid.Curve.GetEndPoint(1).Y) / 2, (MGrid.Curve.GetEndPoint(0).Z + MGrid.Curve.GetEndPoint(1).Z) / 2) : MGrid.Curve.GetEndPoint(0);
                }
                if (MLevel != null)
                {
                    return MLevel.XYZPoint();
                }
                if (MPlanarFace != null)
                {
                    // For a planar face, the result is the start point of the first curve in the
                    // face's first edge loop.
                    return MPlanarFace.GetEdgesAsCurveLoops().First().ElementAt(0).GetEndPoint(0);
                }
                if (MEdge != null)
                {
                    return MEdge.GetEndPoint(0);
                }
                if (McylindcalFace != null && MTransform == null)
                {
                    return McylindcalFace.Origin;
                }
                // Reached only when no grid, level, face or edge is set. A cylindrical face with
                // no transform is handled above.
                return MTransform.Origin;
            }
        }
        public double X
        {
            // X, Y and Z each evaluate Point again, so every read runs the whole source chain.
            get { return Point.X; }
        }
        public double Y
        {
            get { return Point.Y; }
        }
        public double Z
        {
            get { return Point.Z; }
        }

        #region //构造函数
        public LZMarkData(PlanarFace face)
        {
            this.m_face = face;
        }
        public LZMarkData(CylindricalFace cylindricalFace)
        {
            this.m_cylindricalFace = cylindricalFace;
        }
        public LZMarkData(Edge edge, Transform transform)
        {
            this.m_edge = edge;
            this.m_transform = transform;
        }
        public LZMarkData(Edge edge, Transform transform,XYZ offsetPt)
        {
            this.m_edge = edge;
            this.m_transform = transform;
            this.m_offSetPt = offsetPt;
        }
        public LZMarkData(Edge edge)
        {
            this.m_edge = edge;
        }
        public LZMarkData(Grid grid)
        {
            this.m_grid = grid;
        }
        /// <summary>
        /// Only the level and the transform are set here. The level still wins in Point, so the
        /// transform matters only when the level is null.
        /// </summary>
        public LZMarkData(Level level,Transform transform)
        {
            this.m_leve = level;
            this.m_transform = transform;
        }
        #endregion
    }
}
