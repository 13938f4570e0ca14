/*
 * Checks static helpers of RevitCommonLib against in-memory Revit documents: point and curve
 * tests, curve intersections, loop reversal, ordering a curve by the labels of the grids it meets,
 * angle and distance math, and unit conversion. The selection tests build a wall and a model curve
 * through Model and chain passes, each pass taking a rule, the next pass and the logic that joins
 * them. The picker test feeds the static PickQueue before each pick. The logger test reads the log
 * file while the logger can still hold it.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.Getter;
using JALNENIA.BIM.RevitCommonLib.Tool;
using JALNENIA.BIMPLAT.Log;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>RevitCommonLib's geometry, math, unit, selection and logging rules.</summary>
    public class GeometryUnitSelectionTests
    {
        /// <summary>
        /// Builds a bound line in the z = 0 plane, so every test works in plan.
        /// </summary>
        static Line L(double x0, double y0, double x1, double y1) => Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0));

        [Fact]
        public void PointOnLineCountsEndsAndInteriorAndTheExtensionIsOnlyBeyondTheEnds()
        {
            Line line = L(0, 0, 10, 0);
            Assert.True(LzGeometryTool.PointOnLine(new XYZ(10, 0, 0), line));
            Assert.True(LzGeometryTool.PointOnLine(new XYZ(4, 0, 0), line));
            // A point 0.001 off the line already counts as off it.
            Assert.False(LzGeometryTool.PointOnLine(new XYZ(4, 0.001, 0), line));
            // The variant leaves out the two end points, so (0,0,0) fails.
            Assert.False(LzGeometryTool.PointOnLineButStartEndPoint(new XYZ(0, 0, 0), line));
            // The extension holds only beyond the ends: 4 lies inside the segment and is refused,
            // while 12 is 2 past the end at 10 and is accepted.
            Assert.False(LzGeometryTool.PointOnLineExtension(new XYZ(4, 0, 0), line));
            Assert.True(LzGeometryTool.PointOnLineExtension(new XYZ(12, 0, 0), line));
        }

        [Fact]
        public void CurvesIntersectWhereTheyCrossAndParallelsAreEitherWay()
        {
            var crossing = LzGeometryTool.GetCurveIntersections(L(0, 0, 10, 0), L(5, -5, 5, 5));
            Assert.True(crossing.Single().IsAlmostEqualTo(new XYZ(5, 0, 0), 1e-9));
            Assert.Empty(LzGeometryTool.GetCurveIntersections(L(0, 0, 10, 0), L(0, 1, 10, 1)));
            Arc circle = Arc.Create(XYZ.Zero, 5, 0, Math.PI, XYZ.BasisX, XYZ.BasisY);
            // The upper half circle of radius 5 meets y = 3 at x = ±4 (from √(25 − 9)), and both
            // points have y > 0, so there are two hits.
            Assert.Equal(2, LzGeometryTool.GetCurveIntersections(L(-10, 3, 10, 3), circle).Count);

            // Lines that run opposite ways still count as parallel; a slope of 1 in 10 does not.
            Assert.True(LzGeometryTool.LinesIsParallel(L(0, 0, 10, 0), L(5, 1, -5, 1)));
            Assert.False(LzGeometryTool.LinesIsParallel(L(0, 0, 10, 0), L(0, 0, 10, 1)));
            Assert.True(new XYZ(0, 2, 0).IsOnParallel(new XYZ(0, -1, 0)));
        }

        [Fact]
        public void ReversingALoopWithAnArcRunsItBackwardsThroughTheSamePoints()
        {
            // The arc runs from (5,0) through (0,5) to (-5,0) and closes the loop with the line
            // from (-5,0) to (5,0).
            Arc arc = Arc.Create(new XYZ(5, 0, 0), new XYZ(-5, 0, 0), new XYZ(0, 5, 0));
            var loop = CurveLoop.Create(new Curve[] { L(-5, 0, 5, 0), arc });
            var reversed = LzGeometryTool.ReverseCurveLoop(new Document(), loop).ToList();
            // The reversed loop starts with the flipped arc, from (-5,0) through (0,5) to (5,0),
            // so the curve order is reversed and each curve is flipped.
            Assert.True(reversed[0].GetEndPoint(0).IsAlmostEqualTo(new XYZ(-5, 0, 0)));
            Assert.True(reversed[0].Evaluate(0.5, true).IsAlmostEqualTo(new XYZ(0, 5, 0)));
            Assert.True(reversed[0].GetEndPoint(1).IsAlmostEqualTo(new XYZ(5, 0, 0)));
            // The flipped line comes second and ends at (-5,0), where the reversed arc starts, so
            // the loop stays closed.
            Assert.True(reversed[1].GetEndPoint(1).IsAlmostEqualTo(new XYZ(-5, 0, 0)));
        }

        [Fact]
        public void GridCurvesRunFromTheLowerCrossingGridLabelToTheHigher()
        {
            string path = Path.GetTempFileName();
            // Each grid's id is 10 plus the character code of the first label character, so "3"
            // gives 61 and "A" gives 75, and the ids stay distinct.
            Func<string, double, double, double, double, string> grid = (label, x0, y0, x1, y1) => "<element id=\"" + (10 + label[0]) +
                "\" class=\"Grid\"><curve kind=\"line\" x0=\"" + x0 + "\" y0=\"" + y0 + "\" z0=\"0\" x1=\"" + x1 + "\" y1=\"" + y1 +
                "\" z1=\"0\"/><param name=\"Name\" bip=\"DATUM_TEXT\" type=\"String\" value=\"" + label + "\"/></element>";
            // Grids 3 and 5 are vertical at x = 0 and x = 10; grids D and A are horizontal at y =
            // 0 and y = 10.
            File.WriteAllText(path, "<model>" + grid("3", 0, -1, 0, 11) + grid("5", 10, -1, 10, 11) + grid("D", -1, 0, 11, 0) + grid("A", -1, 10, 11, 10) + "</model>");
            var doc = Document.Load(path);
            // From grid 5 to grid 3 along D, and from D to A along 3: both run the other way.
            Assert.True(LzGeometryTool.GetGridCurveOrderByJh(doc, L(10, 0, 0, 0)).GetEndPoint(0).IsAlmostEqualTo(XYZ.Zero));
            Assert.True(LzGeometryTool.GetGridCurveOrderByJh(doc, L(0, 0, 0, 10)).GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 10, 0)));
            // A curve that already starts on grid A comes back with the same start.
            Assert.True(LzGeometryTool.GetGridCurveOrderByJh(doc, L(0, 10, 0, 0)).GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 10, 0)));
        }

        [Fact]
        public void MathToolsMeasureAnglesAndCompareWithinTheirPrecision()
        {
            // The vector 135° anticlockwise from X gives 225°, and the opposite vector gives π.
            Assert.Equal(225, LzMathTool.r2d(XYZ.BasisX.LzAngelTo(new XYZ(-1, 1, 0))), 9);
            Assert.Equal(Math.PI, XYZ.BasisX.LzAngelTo(new XYZ(-3, 0, 0)), 12);
            // From (0,0) to (-1,-1) the angle is -135°, a negative value for a point below the x
            // axis.
            Assert.Equal(-135, LzMathTool.r2d(LzMathTool.line_angle(0, 0, -1, -1)), 9);
            // With dx = 3 and dy = 4, the distance is 5.
            Assert.Equal(5, MathTool.dist(1, 1, 4, 5), 12);
            double x = 0, y = 0;
            // Rotating (1,0) by 90° writes (0,1) into x and y through the ref parameters.
            MathTool.Rotate(1, 0, MathTool.d2r(90), ref x, ref y);
            Assert.Equal(0, x, 9);
            Assert.Equal(1, y, 9);
            // GreaterlThan has a tolerance: 5e-8 above 1 does not count as greater, while 1e-6
            // above does.
            Assert.False(1.00000005.GreaterlThan(1));
            Assert.True(1.000001.GreaterlThan(1));
            Assert.True(1.0.SmallerThan(1.000001));
        }

        [Fact]
        public void LengthAngleAndAreaConvertBothWaysInTheDocumentsUnits()
        {
            var doc = new Document();
            // The new document shows lengths in millimetres: 1 ft is 304.8 mm, and 609.6 mm goes
            // back to 2 ft.
            Assert.Equal(304.8, LZUnitConvert.LengthConverFromAPI(doc, 1), 9);
            Assert.Equal(2, LZUnitConvert.LengthConverToAPI(doc, 609.6), 9);
            Assert.Equal(180, LZUnitConvert.AngleConverFromAPI(doc, Math.PI), 9);
            Assert.Equal(7.5, LZUnitConvert.AreaConverToAPI(doc, LZUnitConvert.AreaConverFromAPI(doc, 7.5)), 9);
            // A metric document shows areas in square metres and volumes in cubic metres.
            Assert.Equal(0.09290304, LZUnitConvert.AreaConverFromAPI(doc, 1), 9);
            Assert.Equal(1, LZUnitConvert.AreaConverToAPI(doc, 0.09290304), 9);
            Assert.Equal(0.028316846592, LZUnitConvert.VolumeConverFromAPI(doc, 1), 9);
            // The document's units can change only inside a started transaction.
            using (var t = new Transaction(doc, "units"))
            {
                t.Start();
                var units = new Units(UnitSystem.Metric);
                units.SetFormatOptions(UnitType.UT_Length, new FormatOptions(DisplayUnitType.DUT_METERS));
                doc.SetUnits(units);
                t.Commit();
            }
            // After the switch to metres, 2 ft reads as 0.6096 m.
            Assert.Equal(0.6096, LZUnitConvert.LengthConverFromAPI(doc, 2), 9);
            Assert.Equal(12, LZUnitConvert.CovertFromAPI(DisplayUnitType.DUT_DECIMAL_INCHES, 1), 9);
            Assert.Equal(2.5, RevitCommonLib.UnitConvert.Convert.InchesToFeet(30), 9);
            Assert.Equal(3657.6, RevitCommonLib.UnitConvert.Convert.GetLengthRatio(RevitCommonLib.UnitConvert.LengthUnitType.mm), 9);
        }

        /// <summary>
        /// Takes the document's first level, then creates a wall named "A" from (0,0) to (10,0) and
        /// a model curve along y = 5 on the XY plane, inside one transaction, and hands all three
        /// out.
        /// </summary>
        static Document Model(out Wall wall, out ModelCurve curve, out Level level)
        {
            var doc = new Document();
            level = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().First();
            using (var t = new Transaction(doc, "model"))
            {
                t.Start();
                wall = Wall.Create(doc, L(0, 0, 10, 0), level.Id, false);
                wall.Name = "A";
                curve = doc.Create.NewModelCurve(L(0, 5, 10, 5), SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero)));
                t.Commit();
            }
            return doc;
        }

        [Fact]
        public void SelectionPassesJoinTheirRulesByAndOrAndNot()
        {
            Wall wall; ModelCurve curve; Level level;
            Model(out wall, out curve, out level);
            var walls = new LzCategoryPass(BuiltInCategory.OST_Walls, null, PassLogic.And);
            Assert.True(walls.AllowElement(wall));
            Assert.False(walls.AllowElement(curve));
            // The same category pass refuses a level, whose category is not walls.
            Assert.False(new LzCategoryPass(BuiltInCategory.OST_Levels, null, PassLogic.And).AllowElement(level)); // no bounding box

            // With Or, an element passes if either the category rule or the chained class rule
            // accepts it.
            var wallOrCurve = new LzCategoryPass(BuiltInCategory.OST_Walls, new LzClassPass(typeof(ModelCurve)), PassLogic.Or);
            Assert.True(wallOrCurve.AllowElement(wall));
            Assert.True(wallOrCurve.AllowElement(curve));
            // The class pass matches the exact class, so a ModelCurve fails a CurveElement pass.
            Assert.False(new LzClassPass(typeof(CurveElement), null, PassLogic.And).AllowElement(curve)); // exact class only

            // With And, the wall must be a Wall and also satisfy the name delegate; it is named
            // "A", so "B" fails.
            var wallNamedB = new LzClassPass(typeof(Wall), new LzDelegatePass(e => e.Name == "B", null, PassLogic.And), PassLogic.And);
            Assert.False(wallNamedB.AllowElement(wall));
            Assert.True(new LzClassPass(typeof(Wall), new LzDelegatePass(e => e.Name == "A", null, PassLogic.And), PassLogic.And).AllowElement(wall));

            // With Not, the curve passes and the wall is refused.
            var curveNotWall = new LzCategoryPass(BuiltInCategory.OST_Walls, new LzClassPass(typeof(ModelCurve)), PassLogic.Not);
            Assert.True(curveNotWall.AllowElement(curve));
            Assert.False(curveNotWall.AllowElement(wall));
        }

        [Fact]
        public void PickerTakesThePicksFromTheQueueThroughItsPass()
        {
            Wall wall; ModelCurve curve; Level level;
            var walls = new LzCategoryPass(BuiltInCategory.OST_Walls, null, PassLogic.And);
            // The picker wraps a UIDocument of a new model, and its picks are checked against the
            // walls pass.
            var picker = new LzValidatorPicker(new UIDocument(Model(out wall, out curve, out level)), walls);
            PickQueue.Clear();
            // The curve is queued first and the done marker last; the rectangle pick ends at the
            // marker and keeps only the wall that passes.
            PickQueue.Enqueue(curve.Id); PickQueue.Enqueue(wall.Id); PickQueue.EnqueueDone();
            Assert.Equal(new Element[] { wall }, picker.RectElements(walls, "walls").ToArray());
            // A pick queued with a point gives PickElement both the element and that point.
            PickQueue.Enqueue(wall.Id, new XYZ(2, 0, 0));
            XYZ at;
            Assert.Same(wall, picker.PickElement(walls, "wall", out at));
            Assert.True(at.IsAlmostEqualTo(new XYZ(2, 0, 0)));
        }

        [Fact]
        public void FileLoggerWritesLevelledLinesAndClears()
        {
            string file = Path.GetTempFileName();
            var logger = new LZFileLogger(file);
            logger.InfoLog("started");
            logger.WarnLog("careful");
            logger.ErrorLog("failed");
            // ReadShared lets the file be read even while the logger holds it open for writing.
            string[] lines = ReadShared(file).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, lines.Length);
            Assert.EndsWith("INFO - started", lines[0]);
            Assert.EndsWith("WARN - careful", lines[1]);
            Assert.EndsWith("ERROR - failed", lines[2]);
            // ClearLog empties the file, and logging carries on into the same file afterwards.
            logger.ClearLog();
            Assert.Equal("", ReadShared(file));
            logger.InfoLog("again");
            Assert.EndsWith("INFO - again" + Environment.NewLine, ReadShared(file));
        }

        static string ReadShared(string file)
        {
            // FileShare.ReadWrite lets this read open a file that another stream still has open
            // for writing.
            using (var s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var r = new StreamReader(s))
                return r.ReadToEnd();
        }
    }
}
