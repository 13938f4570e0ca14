using System.Drawing;
using Autodesk.Revit.DB;
using JALNENIA.BIM.RevitToolBox;
using Xunit;
using Color = System.Drawing.Color;

namespace JALNENIA.BIM.Tests
{
    /// <summary>Cluster T10: the curtain-wall preview's plane geometry (segments, cells, transform, polygon and distance rules).</summary>
    public class T10Tests
    {
        static SegmentLine2D Seg(float x1, float y1, float x2, float y2) => new SegmentLine2D(new PointF(x1, y1), new PointF(x2, y2));

        [Fact]
        public void SegmentsMeetWhereTheyCrossOrTouchAndNotElsewhere()
        {
            var bottom = Seg(0, 0, 100, 0);
            Assert.Equal(new PointF(40, 0), Seg(40, -10, 40, 10).GetIntersectPoint(bottom));
            Assert.Equal(new PointF(100, 0), bottom.GetIntersectPoint(Seg(100, 0, 100, 50)));
            Assert.Null(bottom.GetIntersectPoint(Seg(0, 50, 100, 50)));
            Assert.Null(bottom.GetIntersectPoint(Seg(150, -10, 150, 10)));
            Assert.True(bottom.UDirection);
            Assert.True(Seg(0, 0, 0, 50).VDirection);
        }

        [Fact]
        public void CellOfTwoUAndTwoVSegmentsCoversItsCornerByTheLeftEdge()
        {
            var u = new GridLine2D();
            u.Segments.Add(Seg(0, 0, 100, 0));
            u.Segments.Add(Seg(0, 50, 100, 50));
            var v = new GridLine2D();
            v.Segments.Add(Seg(0, 0, 0, 50));
            v.Segments.Add(Seg(100, 0, 100, 50));
            var panel = new Panel2D(1, 2, u, v, null);
            Assert.Equal(6, panel.Segments.Count);
            Assert.Equal(new PointF(0, 0), panel.LeftDownPoint);
            using (var image = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(image))
            {
                Assert.True(panel.DisplayRegion.IsVisible(new PointF(10, 10), graphics));
                Assert.False(panel.DisplayRegion.IsVisible(new PointF(150, 10), graphics));
            }
        }

        [Fact]
        public void PreviewPointsMapOntoTheWallAlongItsDirection()
        {
            var matrix = new Matrix4();
            Assert.True(matrix.XYZConvert(new XYZ(1, 2, 3)).IsAlmostEqualTo(new XYZ(1, 2, 3)));
            // a wall along +Y: 304.8 mm along it and 609.6 mm up
            matrix.Transfer(new VectorGrid(3000, 200, 0, 1), 1);
            Assert.True(matrix.XYZConvert(new XYZ(304.8, 609.6, 0)).IsAlmostEqualTo(new XYZ(0, 1, 2)));
            matrix.Transfer(new VectorGrid(3000, 200, 0, 1), -1);
            Assert.True(matrix.XYZConvert(new XYZ(304.8, 0, 0)).IsAlmostEqualTo(new XYZ(0, -1, 0)));
        }

        [Fact]
        public void PolygonDistanceAndColourRules()
        {
            var quad = new[] { new PointF(0, 0), new PointF(100, 0), new PointF(100, 50), new PointF(0, 50) };
            Assert.True(PublicUtility.CheckPointInPolygon(quad, new PointF(50, 25)));
            Assert.False(PublicUtility.CheckPointInPolygon(quad, new PointF(150, 25)));
            Assert.False(PublicUtility.CheckPointInPolygon(quad, new PointF(50, -1)));

            var line = new GridLine2D { FirstPoint3D = new XYZ(0, 10, 0), SecondPoint3D = new XYZ(100, 10, 0) };
            Assert.Equal(5, PublicUtility.GetDistanceFromPointToLine2D(new XYZ(300, 15, 7), line), 9);
            Assert.Equal(0, PublicUtility.GetDistanceFromPointToLine2D(new XYZ(-40, 10, 0), line), 9);

            var palette = PublicUtility.GetColors(4);
            Assert.Equal(4, new System.Collections.Generic.HashSet<Color>(palette).Count);
            Assert.Equal(palette[0], PublicUtility.GetOtherColors(palette, -1));
            Assert.DoesNotContain(PublicUtility.GetOtherColors(palette, 3), palette);
        }
    }
}
