/*
 * Each test writes an XML model (three levels, plans 3 and 4, the 直径检查 binding and its own
 * elements), starts the add-in host on it and calls the MEP classes of RevitCommonLib against that
 * host's document. Interactive picks are queued in PickQueue before a prompt method runs; once the
 * queue is empty the prompt behaves as Esc. Edits made by the test itself go through
 * InTransaction, while some LZ calls are made with no transaction open, as their tests note.
 * Several asserts rely on FilteredElementCollector returning elements in id order, with created
 * elements numbered after those in the XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib.Mep;
using JALNENIA.BIMPlat.Common;
using RevitHost;
using Xunit;
using Color = Autodesk.Revit.DB.Color;

namespace JALNENIA.BIM.Tests
{
    /// <summary>The MEP library of RevitCommonLib (tags, laying, mechanical equipment, system types, sprinkler ranges).</summary>
    public class MepTests
    {
        /// <summary>
        /// GUID attributes that MarkedRegion writes onto its 风险 and 中心 parameters.
        /// </summary>
        const string RiskLevel = "3A127515-FF34-4B25-8A4E-60B8D4AAA60C", Centre = "33b6ac2a-23bf-4e91-a9dd-f57b9dd3eb2b";

        /// <summary>A model with levels 100 (0 ft), 101 (10 ft) and 102 (-10 ft), plans 3 (active, on 100) and 4 (on 101), the
        /// project parameter 直径检查 on ducts and pipes, and the given elements.</summary>
        static string Model(string elements, int activeView = 3)
        {
            // A fresh folder per call keeps each test's model file apart from every other.
            string dir = Path.Combine(Path.GetTempPath(), "c9-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "Mep.xml");
            // activeView names the view that becomes active; 3 is the plan on level 100, and test
            // 437 passes the level-less 3D view 5.
            File.WriteAllText(path, "<model title=\"Mep\" activeView=\"" + activeView + "\">" +
                "<binding name=\"直径检查\" type=\"Integer\" value=\"0\" categories=\"OST_DuctCurves OST_PipeCurves\"/>" +
                Level(100, 0) + Level(101, 10) + Level(102, -10) +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\"/><element id=\"4\" class=\"ViewPlan\" name=\"Level 2\" level=\"101\"/>" +
                elements + "</model>");
            return path;
        }

        /// <summary>
        /// The elevation goes in as the LEVEL_ELEV parameter, in feet; tests rely on 0, 10 and -10.
        /// </summary>
        static string Level(int id, double elevation) =>
            "<element id=\"" + id + "\" class=\"Level\" name=\"L" + id + "\"><param name=\"Elevation\" bip=\"LEVEL_ELEV\" type=\"Double\" value=\"" + elevation + "\"/></element>";

        /// <summary>
        /// attrs and inner are inserted as raw XML, so callers write whole attributes and child
        /// elements.
        /// </summary>
        static string El(int id, string cls, string name, string attrs = "", string inner = "") =>
            "<element id=\"" + id + "\" class=\"" + cls + "\" name=\"" + name + "\" " + attrs + ">" + inner + "</element>";

        /// <summary>
        /// A point child gives an instance its location point.
        /// </summary>
        static string At(double x, double y, double z) => "<point x=\"" + x + "\" y=\"" + y + "\" z=\"" + z + "\"/>";

        /// <summary>
        /// more carries extra attributes such as bip or guid, which tie the parameter to a built-in
        /// or shared definition.
        /// </summary>
        static string P(string name, string type, object value, string more = "") =>
            "<param name=\"" + name + "\" type=\"" + type + "\" value=\"" + value + "\" " + more + "/>";

        /// <summary>A family (id) with one type (id + 1) in the category.</summary>
        static string Family(int id, string name, string type, string category, string typeParams = "") =>
            El(id, "Family", name, "category=\"" + category + "\"") +
            El(id + 1, "FamilySymbol", type, "category=\"" + category + "\" familyId=\"" + id + "\"", typeParams);

        /// <summary>
        /// Every call writes a new model and starts a new host, so tests share no document.
        /// </summary>
        static Host Start(string elements, int activeView = 3) => AddIns.Start(Model(elements, activeView));

        static UIDocument UiDoc(Host host) => host.UIApplication.ActiveUIDocument;

        /// <summary>
        /// Order follows the collector, which several asserts compare directly.
        /// </summary>
        static List<T> All<T>(Document doc) => new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();

        /// <summary>
        /// The cast throws if the id belongs to another element class.
        /// </summary>
        static T Get<T>(Document doc, int id) where T : Element => (T)doc.GetElement(new ElementId(id));

        static void InTransaction(Document doc, Action action)
        {
            // If action throws, Commit is skipped and disposing the transaction ends it without
            // committing.
            using (var t = new Transaction(doc, "test"))
            {
                t.Start();
                action();
                t.Commit();
            }
        }

        [Fact]
        public void SystemTypesAreCopiedWithTheirClassificationColourPatternAndWeightAndExistingNamesAreSkipped()
        {
            var host = Start(El(12, "MechanicalSystemType", "送风") + El(13, "PipingSystemType", "给水") + El(40, "LinePatternElement", "虚线"));
            var manage = new LzSystemTypeManage(UiDoc(host));
            string error;
            // The lists run in parallel, one entry per requested type: classification name,
            // abbreviation, colour, pattern name and line weight. 送风 already exists (12), so only
            // 排风 is made.
            var made = manage.CreateMechanicalSystemTypeBatch(new List<Tuple<string, int>> { Tuple.Create("排风", 1), Tuple.Create("送风", 0) },
                new List<string> { "ExhaustAir", "SupplyAir" }, new List<string> { "PF", "SF" },
                new List<System.Drawing.Color> { System.Drawing.Color.FromArgb(0x12, 0xAB, 0xEF), System.Drawing.Color.Red },
                new List<string> { "实线", "虚线" }, new List<int> { 3, 1 }, out error);
            var exhaust = Assert.Single(made);
            Assert.Equal("排风", exhaust.Name);
            Assert.Equal(MEPSystemClassification.ExhaustAir, exhaust.SystemClassification);
            Assert.Equal("PF", exhaust.Abbreviation);
            // Each channel of the System.Drawing colour 0x12,0xAB,0xEF reaches the Revit LineColor
            // unchanged.
            Assert.Equal(new byte[] { 0x12, 0xAB, 0xEF }, new[] { exhaust.LineColor.Red, exhaust.LineColor.Green, exhaust.LineColor.Blue });
            // 实线 is not a pattern in this model, so the pattern is the kept one, 40.
            Assert.Equal(40, exhaust.LinePatternId.IntegerValue);
            Assert.Equal(3, exhaust.LineWeight);
            // The model's 送风 plus the new 排风.
            Assert.Equal(2, manage.GetMechanicalSystemTypes().Count);

            // An unknown classification name gives the enum's zero value; an unknown pattern keeps the copied one.
            var pipes = manage.CreatePipingSystemTypeBatch(new List<Tuple<string, int>> { Tuple.Create("中水", 0) }, new List<string> { "中水" },
                new List<string> { "ZS" }, new List<System.Drawing.Color> { System.Drawing.Color.Blue }, new List<string> { "点划线" }, null, out error);
            Assert.Equal(MEPSystemClassification.UndefinedSystemClassification, pipes[0].SystemClassification);
            // 点划线 is unknown as well, and the kept pattern here is no pattern at all.
            Assert.Equal(ElementId.InvalidElementId, pipes[0].LinePatternId);
            Assert.True(manage.PipingSystemTypeIsExist("中水"));

            // Id 40 is a line pattern, not a system type, so nothing is deleted and false comes
            // back.
            Assert.False(manage.DeleteMepSystemType(new ElementId(40)));
            Assert.True(manage.DeleteMepSystemType(pipes[0].Id));
            Assert.False(manage.PipingSystemTypeIsExist("中水"));
        }

        [Fact]
        public void LayingPlacesAtThePickRaisedByTheOffsetAndCopiesToTheOtherLevelsWithTags()
        {
            // 墙挂 is WorkPlaneBased and is used below for the refusal case.
            var host = Start(Family(20, "立管", "DN100", "OST_MechanicalEquipment") + El(22, "Family", "墙挂", "placement=\"WorkPlaneBased\"") +
                             El(23, "FamilySymbol", "W1", "category=\"OST_MechanicalEquipment\" familyId=\"22\""));
            var doc = host.Document();
            var lay = new LzLayClass(UiDoc(host));
            // Clearing first keeps picks left over from another test out of this one; a single
            // pick is then queued.
            PickQueue.Clear();
            PickQueue.Enqueue(new XYZ(5, 5, 0));
            // One pick at (5,5,0) with offset 1 and all three levels gives the placed instance
            // plus a copy on each other level.
            Assert.True(lay.CreateFamilyInstanceByPrompt("立管", Get<FamilySymbol>(doc, 21), All<Level>(doc), 1, true));

            var placed = lay.FamilyInstances.Single();
            Assert.True(((LocationPoint)placed.Location).Point.IsAlmostEqualTo(new XYZ(5, 5, 1)));
            var copies = All<FamilyInstance>(doc).Where(f => f.Id != placed.Id).ToList();
            // The offset stays relative to each level: -10+1 = -9 on 102 and 10+1 = 11 on 101.
            Assert.Equal(new[] { -9.0, 11.0 }, copies.Select(c => ((LocationPoint)c.Location).Point.Z).OrderBy(z => z));
            var tags = All<IndependentTag>(doc);
            // Only the copies are tagged, one tag each; the picked instance has none.
            Assert.Equal(copies.Select(c => c.Id).OrderBy(i => i.IntegerValue), tags.Select(t => t.TaggedLocalElementId).OrderBy(i => i.IntegerValue));
            // The copy on level 101 is tagged in that level's plan; level 102 has none, so the active plan takes it.
            Assert.Equal(new[] { 3, 4 }, tags.Select(t => t.OwnerViewId.IntegerValue).OrderBy(i => i));

            // Esc at the pick, and a family that is not placed on a level, both fail without placing anything.
            Assert.False(lay.CreateFamilyInstanceByPrompt("立管", Get<FamilySymbol>(doc, 21), null, 0, false));
            Assert.Equal(3, lay.ErrorType);
            PickQueue.Enqueue(new XYZ(1, 1, 0));
            Assert.False(lay.CreateFamilyInstanceByPrompt("墙挂", Get<FamilySymbol>(doc, 23), null, 0, false));
            // Still the placed instance and its two copies only.
            Assert.Equal(3, All<FamilyInstance>(doc).Count);
        }

        [Fact]
        public void VerticalDuctsAreSquareOfTheTypeWidthAndPipesTakeTheTypeDiameterOnTheViewLevel()
        {
            // The duct type's width comes from RBS_CURVE_WIDTH_PARAM (0.5) and the pipe type's
            // size from 管径 (0.25).
            string types = El(10, "DuctType", "矩形风管", "", P("Width", "Double", 0.5, "bip=\"RBS_CURVE_WIDTH_PARAM\"")) +
                           El(11, "PipeType", "钢管", "", P("管径", "Double", 0.25)) + El(12, "MechanicalSystemType", "送风") +
                           El(13, "PipingSystemType", "给水") + El(5, "View3D", "3D");
            var host = Start(types);
            var doc = host.Document();
            var lay = new LzLayClass(UiDoc(host));
            // A duct from z 0 to 10 is square at the type width and takes level 100, the level of
            // active plan 3.
            var duct = (Duct)lay.CreateVerticalDuct("风管", new XYZ(1, 1, 0), new XYZ(1, 1, 10), Get<DuctType>(doc, 10), Get<MEPSystemType>(doc, 12), null);
            Assert.Equal(0.5, duct.Width);
            Assert.Equal(0.5, duct.Height);
            // 直径检查 keeps the binding's value 0.
            Assert.Equal(0, duct.LookupParameter("直径检查").AsInteger());
            Assert.Equal(100, duct.LevelId.IntegerValue);
            // The same method makes a Pipe when given a PipeType and a piping system.
            var pipe = (Pipe)lay.CreateVerticalDuct("水管", new XYZ(2, 2, 0), new XYZ(2, 2, 10), Get<PipeType>(doc, 11), Get<MEPSystemType>(doc, 13), null);
            Assert.Equal(0.25, pipe.Diameter);
            Assert.Equal(11, pipe.GetTypeId().IntegerValue);

            // A view without a level leaves nothing behind and says why.
            host = Start(types, 5);
            doc = host.Document();
            lay = new LzLayClass(UiDoc(host));
            Assert.Null(lay.CreateVerticalDuct("风管", XYZ.Zero, XYZ.BasisZ, Get<DuctType>(doc, 10), Get<MEPSystemType>(doc, 12), null));
            Assert.Equal("LzLayClass;The current view level is not found.", lay.ErrorMessage);
            Assert.Empty(All<Duct>(doc));
        }

        /// <summary>A wall along X from 0 to 20 at level 100, a window (31) on it with sill 3 ft, its type (30, model "C1515",
        /// custom type "CH"), a generic box type (33) and the radiator type (35).</summary>
        const string WallAndWindow =
            "<element id=\"25\" class=\"Wall\" name=\"外墙\" category=\"OST_Walls\" level=\"100\"><curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"0\" x1=\"20\" y1=\"0\" z1=\"0\"/></element>" +
            "<element id=\"29\" class=\"Family\" name=\"窗\" category=\"OST_Windows\"/>" +
            "<element id=\"30\" class=\"FamilySymbol\" name=\"C1515\" category=\"OST_Windows\" familyId=\"29\"><param name=\"Model\" bip=\"ALL_MODEL_MODEL\" type=\"String\" value=\"C1515\"/><param name=\"Type Comments\" bip=\"ALL_MODEL_TYPE_COMMENTS\" type=\"String\" value=\"CH\"/></element>" +
            "<element id=\"31\" class=\"FamilyInstance\" name=\"C1515\" category=\"OST_Windows\" type=\"30\" host=\"25\" level=\"100\"><point x=\"5\" y=\"0\" z=\"0\"/><param name=\"Sill Height\" bip=\"INSTANCE_SILL_HEIGHT_PARAM\" type=\"Double\" value=\"3\"/><param name=\"宽度\" type=\"Double\" value=\"5\"/></element>" +
            "<element id=\"32\" class=\"Family\" name=\"箱\" category=\"OST_GenericModel\"/><element id=\"33\" class=\"FamilySymbol\" name=\"Box\" category=\"OST_GenericModel\" familyId=\"32\"/>" +
            "<element id=\"34\" class=\"Family\" name=\"散热器\" category=\"OST_MechanicalEquipment\"/><element id=\"35\" class=\"FamilySymbol\" name=\"R600\" category=\"OST_MechanicalEquipment\" familyId=\"34\"/>";

        /// <summary>
        /// Two picks then an empty queue: one radiator per pick, raised by the 0.5 offset, with no
        /// level list or copies.
        /// </summary>
        [Fact]
        public void EquipmentIsPlacedAtEachPickUntilEsc()
        {
            var host = Start(WallAndWindow);
            var equipment = new LzMechanicalEquipment(UiDoc(host));
            PickQueue.Clear();
            PickQueue.Enqueue(new XYZ(1, 2, 0));
            PickQueue.Enqueue(new XYZ(3, 4, 0));
            var placed = equipment.CreateEquipmentByPrompt(Get<FamilySymbol>(host.Document(), 35), null, 0.5, false);
            Assert.Equal(new[] { new XYZ(1, 2, 0.5), new XYZ(3, 4, 0.5) }.Select(p => p.ToString()), placed.Select(f => ((LocationPoint)f.Location).Point.ToString()));
            // The instance query returns exactly the placed ones in placement order, and the
            // symbol query returns only the mechanical-equipment type 35.
            Assert.Equal(placed.Select(f => f.Id), equipment.GetMechanicalEquipmentInstances().Select(f => f.Id));
            Assert.Equal(new[] { 35 }, equipment.GetMechanicalEquipmentSymbols().Select(s => s.Id.IntegerValue));
        }

        [Fact]
        public void RadiatorGoesOnTheWallOfAWindowWhenThePointIsAboveItsSill()
        {
            var host = Start(WallAndWindow);
            var doc = host.Document();
            var equipment = new LzMechanicalEquipment(UiDoc(host));
            var windows = All<FamilyInstance>(doc);
            // At z 4 the point is above the window's sill line (wall base 0 + sill 3 = 3), so the
            // radiator goes onto the window's host wall 25.
            var radiator = Assert.Single(equipment.CreateRadiatorByWindows(windows, new XYZ(8, 0, 4), Get<FamilySymbol>(doc, 35), 0.3, 0.2));
            Assert.Equal(25, radiator.Host.Id.IntegerValue);
            Assert.Equal(35, radiator.Symbol.Id.IntegerValue);
            // The window copy that was placed to read the type's parameters is gone again.
            Assert.Equal(new[] { 31, radiator.Id.IntegerValue }, All<FamilyInstance>(doc).Select(f => f.Id.IntegerValue));

            // Below the sill (wall base 0 + sill 3) no window fits, and nothing is left behind.
            Assert.Null(equipment.CreateRadiatorByWindows(windows, new XYZ(8, 0, 2), Get<FamilySymbol>(doc, 35), 0.3, 0.2));
            // Window 31 and the first radiator only.
            Assert.Equal(2, All<FamilyInstance>(doc).Count);

            // The offset takes the level and the wall distance the distance; the radiator's length stays.
            host = Start(WallAndWindow + El(37, "FamilyInstance", "R600", "category=\"OST_MechanicalEquipment\" type=\"35\" host=\"25\"",
                At(1, 0, 2) + P("长度", "Double", 4) + P("偏移", "Double", 0) + P("距墙距离", "Double", 0)));
            doc = host.Document();
            // 0.3 and 0.2 are the offset and wall distance passed in, which the asserts read back
            // from 偏移 and 距墙距离.
            radiator = new LzMechanicalEquipment(UiDoc(host)).CreateRadiatorByWindows(new List<FamilyInstance> { Get<FamilyInstance>(doc, 31) }, new XYZ(8, 0, 4), Get<FamilySymbol>(doc, 35), 0.3, 0.2).Single();
            Assert.Equal(new[] { 4, 0.3, 0.2 }, new[] { "长度", "偏移", "距墙距离" }.Select(n => radiator.LookupParameter(n).AsDouble()));
        }

        [Fact]
        public void RadiatorUpdaterReplacesNewWallInstancesWithTheRadiatorTypeOnTheSameWall()
        {
            // Radiator 36 on wall 25 seeds the updater's list of radiators.
            var host = Start(WallAndWindow + "<element id=\"36\" class=\"FamilyInstance\" name=\"R600\" category=\"OST_MechanicalEquipment\" type=\"35\" host=\"25\"><point x=\"1\" y=\"0\" z=\"2\"/></element>");
            var doc = host.Document();
            var updater = new LzMechanicalEquipment.RadiatorUpdater(doc.Application.ActiveAddInId, 0.3, 0.2);
            updater.Radiators.Add(Get<FamilyInstance>(doc, 36));
            UpdaterRegistry.RegisterUpdater(updater, true);
            try
            {
                // The trigger fires on every FamilyInstance addition in this document.
                UpdaterRegistry.AddTrigger(updater.GetUpdaterId(), doc, new ElementClassFilter(typeof(FamilyInstance)), Element.GetChangeTypeElementAddition());
                var wall = Get<Wall>(doc, 25);
                InTransaction(doc, () =>
                {
                    // Two generic boxes in one transaction, hosted on wall 25, are what the
                    // updater swaps for type 35.
                    doc.Create.NewFamilyInstance(new XYZ(12, 0, 2), Get<FamilySymbol>(doc, 33), wall, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                    doc.Create.NewFamilyInstance(new XYZ(15, 0, 2), Get<FamilySymbol>(doc, 33), wall, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                });
                var radiators = All<FamilyInstance>(doc).Where(f => f.Id.IntegerValue > 36).ToList();
                Assert.Equal(new[] { 35, 35 }, radiators.Select(f => f.Symbol.Id.IntegerValue));
                Assert.All(radiators, r => Assert.Equal(25, r.Host.Id.IntegerValue));
                // The replacements keep each box's X on the wall.
                Assert.Equal(new[] { 12.0, 15.0 }, radiators.Select(r => ((LocationPoint)r.Location).Point.X));
                // 36 plus the two replacements.
                Assert.Equal(3, updater.Radiators.Count);

                // One instance at a time is left as it is, and windows (custom type "CH") are never replaced.
                InTransaction(doc, () => doc.Create.NewFamilyInstance(new XYZ(18, 0, 2), Get<FamilySymbol>(doc, 33), wall, Autodesk.Revit.DB.Structure.StructuralType.NonStructural));
                InTransaction(doc, () =>
                {
                    // Windows of type 30 carry the custom type "CH" and stay windows even when two
                    // are added together.
                    doc.Create.NewFamilyInstance(new XYZ(9, 0, 4), Get<FamilySymbol>(doc, 30), wall, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                    doc.Create.NewFamilyInstance(new XYZ(11, 0, 4), Get<FamilySymbol>(doc, 30), wall, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                });
                // Skip(4) passes window 31, radiator 36 and the two replacements, leaving the box
                // and the two windows in creation order.
                Assert.Equal(new[] { 33, 30, 30 }, All<FamilyInstance>(doc).Skip(4).Select(f => f.Symbol.Id.IntegerValue));
            }
            finally
            {
                // Unregistering in finally keeps the updater from firing in later tests, even when
                // an assert fails.
                UpdaterRegistry.UnregisterUpdater(updater.GetUpdaterId());
            }
        }

        /// <summary>Sprinklers 51 at (5,5,0) and 52 at (20,5,0), in the category the code filters them by (id -2008114), a
        /// solid filled region type (53).</summary>
        const string Sprinklers =
            "<element id=\"50\" class=\"FamilySymbol\" name=\"K80\" category=\"-2008114\"/>" +
            "<element id=\"51\" class=\"FamilyInstance\" name=\"K80\" category=\"-2008114\" type=\"50\"><point x=\"5\" y=\"5\" z=\"0\"/></element>" +
            "<element id=\"52\" class=\"FamilyInstance\" name=\"K80\" category=\"-2008114\" type=\"50\"><point x=\"20\" y=\"5\" z=\"0\"/></element>" +
            "<element id=\"53\" class=\"FilledRegionType\" name=\"Solid\"/>";

        [Fact]
        public void SprinklerRangesAreCirclesOfTheRadiusKeepingTheRiskLevel()
        {
            var host = Start(Sprinklers);
            var doc = host.Document();
            var check = new LzSprinkleRangeCheckClass(doc);
            // Radius 7.5 and risk level "3" for both sprinklers.
            check.DrawCheckArea(new[] { Get<FamilyInstance>(doc, 51), Get<FamilyInstance>(doc, 52) }, 7.5, "3");

            // The code creates its own filled region type named 保护范围 with colour (200,30,255)
            // rather than using Solid (53).
            var type = All<FilledRegionType>(doc).Single(t => t.Name == "保护范围");
            Assert.Equal(new byte[] { 200, 30, 255 }, new[] { type.Color.Red, type.Color.Green, type.Color.Blue });
            var regions = All<FilledRegion>(doc);
            Assert.Equal(2, regions.Count);
            Assert.All(regions, r => Assert.Equal(type.Id, r.GetTypeId()));
            // Both regions go into the active plan, view 3.
            Assert.All(regions, r => Assert.Equal(3, r.OwnerViewId.IntegerValue));
            var arcs = regions[0].GetBoundaries().Single().Cast<Arc>().ToList();
            Assert.Equal(2, arcs.Count);
            Assert.All(arcs, a => Assert.Equal(7.5, a.Radius, 9));
            Assert.All(arcs, a => Assert.True(a.Center.IsAlmostEqualTo(new XYZ(5, 5, 0))));
            // Each boundary is one loop of two arcs around the sprinkler, each ending where the
            // other begins, so together they close a full circle.
            Assert.True(arcs[0].GetEndPoint(1).IsAlmostEqualTo(arcs[1].GetEndPoint(0)) && arcs[1].GetEndPoint(1).IsAlmostEqualTo(arcs[0].GetEndPoint(0)));
            Assert.Equal("3", LzSprinkleRangeCheckClass.RetrieveRiskLevel(regions[1]));
            // A sprinkler with no stored level reads as the empty string.
            Assert.Equal("", LzSprinkleRangeCheckClass.RetrieveRiskLevel(Get<Element>(doc, 51)));

            // A second drawing reuses the type.
            check.DrawCheckArea(new[] { Get<FamilyInstance>(doc, 51) }, 2, "4");
            // Solid plus 保护范围: the second drawing, with its own radius and level, makes no new
            // type.
            Assert.Equal(2, All<FilledRegionType>(doc).Count);
        }

        /// <summary>
        /// Marks a region in plan 3 with 风险 set to "MarkObject" and 中心 set to the centre as "x,y,z"
        /// text.
        /// </summary>
        static string MarkedRegion(int id, string centre) =>
            "<element id=\"" + id + "\" class=\"FilledRegion\" category=\"OST_DetailComponents\" view=\"3\" type=\"53\">" +
            P("风险", "String", "MarkObject", "guid=\"" + RiskLevel + "\"") + P("中心", "String", centre, "guid=\"" + Centre + "\"") + "</element>";

        [Fact]
        public void MarkedRangesAreClearedByTheirSprinklersCentreOrByRiskLevel()
        {
            // 60's centre matches sprinkler 51 at (5,5,0), 61's centre matches no sprinkler, and
            // 62 carries no marks.
            var host = Start(Sprinklers + MarkedRegion(60, "5,5,0") + MarkedRegion(61, "7,7,0") +
                             "<element id=\"62\" class=\"FilledRegion\" category=\"OST_DetailComponents\" view=\"3\" type=\"53\"/>");
            var doc = host.Document();
            var check = new LzSprinkleRangeCheckClass(doc);
            check.ClearCheckCircle();
            // With no level given, only 60, whose sprinkler still stands, is cleared; the other
            // marked region and the unmarked one stay.
            Assert.Equal(new[] { 61, 62 }, All<FilledRegion>(doc).Select(r => r.Id.IntegerValue));

            // By risk level: the marked region stored with that level goes; others stay.
            host = Start(Sprinklers + MarkedRegion(60, "5,5,0") + MarkedRegion(61, "7,7,0") + MarkedRegion(63, "8,8,0"));
            doc = host.Document();
            InTransaction(doc, () =>
            {
                // Levels are stored on regions 61 and 63 and on sprinkler 51 itself.
                LzSprinkleRangeCheckClass.StoreRiskLevel(Get<Element>(doc, 61), "3");
                LzSprinkleRangeCheckClass.StoreRiskLevel(Get<Element>(doc, 63), "4");
                LzSprinkleRangeCheckClass.StoreRiskLevel(Get<Element>(doc, 51), "3");
            });
            new LzSprinkleRangeCheckClass(doc).ClearCheckCircle("3");
            // 60 goes as well as 61, although no level was stored on it; 63, stored as "4", is the
            // only one left.
            Assert.Equal(new[] { 63 }, All<FilledRegion>(doc).Select(r => r.Id.IntegerValue));
        }

        /// <summary>A duct (70) along X in the plan, a tag family "LZ风管标记-1" (72) with the type "尺寸" (73), its
        /// hosting family "风管标记" (74), and the text note type "常规标注" (75).</summary>
        const string DuctAndTags =
            "<element id=\"10\" class=\"DuctType\" name=\"矩形风管\"/>" +
            "<element id=\"70\" class=\"Duct\" name=\"风管\" category=\"OST_DuctCurves\" level=\"100\" type=\"10\"><curve kind=\"line\" x0=\"0\" y0=\"0\" z0=\"3\" x1=\"10\" y1=\"0\" z1=\"3\"/>" +
            "<param name=\"System Abbreviation\" bip=\"RBS_DUCT_SYSTEM_ABBREVIATION_PARAM\" type=\"String\" value=\"ABC\"/></element>" +
            "<element id=\"72\" class=\"Family\" name=\"LZ风管标记-1\" category=\"OST_MechanicalEquipmentTags\"/>" +
            "<element id=\"73\" class=\"FamilySymbol\" name=\"尺寸\" category=\"OST_MechanicalEquipmentTags\" familyId=\"72\"/>" +
            "<element id=\"74\" class=\"Family\" name=\"风管标记\" category=\"OST_MechanicalEquipmentTags\"/>" +
            "<element id=\"75\" class=\"TextNoteType\" name=\"常规标注\"/>";

        [Fact]
        public void TagLineIdIsKeptOnTheTaggedDuctAndTagsAreClearedPerHost()
        {
            var host = Start(DuctAndTags);
            var doc = host.Document();
            IndependentTag tag = null, other = null;
            InTransaction(doc, () =>
            {
                // tag is on duct 70; other is on element 73, so it is not the duct's tag.
                tag = IndependentTag.Create(doc, new ElementId(73), new ElementId(3), new Reference(Get<Element>(doc, 70)), false, TagOrientation.Horizontal, new XYZ(5, 1, 3));
                other = IndependentTag.Create(doc, new ElementId(73), new ElementId(3), new Reference(Get<Element>(doc, 73)), false, TagOrientation.Horizontal, XYZ.Zero);
            });
            // A tag whose host holds no stored line id reads -1.
            Assert.Equal(-1, LzTagClass.RetrieveTagLineId(tag));
            // Storing by the duct's id is read back through the tag, so the id is kept on the
            // tagged element.
            InTransaction(doc, () => LzTagClass.StoreTagLineId(doc, new ElementId(70), new ElementId(123)));
            Assert.Equal(123, LzTagClass.RetrieveTagLineId(tag));
            // Storing through the tag overwrites the same value.
            InTransaction(doc, () => LzTagClass.StoreTagLineId(tag, 456));
            Assert.Equal(456, LzTagClass.RetrieveTagLineId(tag));

            // Clearing by the duct removes only the tags on it; other stays.
            InTransaction(doc, () => LzTagClass.ClearTag(Get<Element>(doc, 70)));
            Assert.Equal(new[] { other.Id }, All<IndependentTag>(doc).Select(t => t.Id));
        }

        [Fact]
        public void TagFamiliesAreFoundByStyleNameAndContent()
        {
            var host = Start(DuctAndTags);
            var doc = host.Document();
            var style = new TagStyleWrap { FamilyName = "风管标记", Transforms = "-1", IsDirectional = true, DirectionStyle = 2 };
            // Size is the only content given a type name here; Flux below has none and yields
            // null.
            style.StyleDynalinks[(int)DuctTagContent.Size] = "尺寸";
            // The prefix "LZ", the style's family name and "-1" lead to family 72, whose type 尺寸
            // is 73.
            Assert.Equal(73, LzTagClass.NewTagSymbol(doc, style, (int)DuctTagContent.Size, "LZ", @"C:\族库\风管标记").Id.IntegerValue);
            Assert.Equal("LZ风管标记-1", style.CurrentFamilyName);
            Assert.Null(LzTagClass.NewTagSymbol(doc, style, (int)DuctTagContent.Flux, "LZ", @"C:\族库\风管标记"));

            // A family that is neither copied yet nor present to copy from gives none.
            style.FamilyName = "管道标记";
            // 管道标记 is not in the model under either name, and the given path is not read into it.
            Assert.Null(LzTagClass.InsureFamilyExisting(doc, "LZ", style, @"C:\族库\管道标记"));

            FamilySymbol symbol;
            // Looks up type 尺寸 in family LZ风管标记-1 of the tag category and returns it through
            // symbol.
            Assert.True(LzTagClass.PrepareTagFamily(doc, "尺寸", "默认", "", "LZ风管标记-1", BuiltInCategory.OST_MechanicalEquipmentTags, out symbol));
            Assert.Equal(73, symbol.Id.IntegerValue);
        }

        [Fact]
        public void TagsAreMeasuredFromTheirTextByStyle()
        {
            var host = Start(DuctAndTags);
            var doc = host.Document();
            IndependentTag tag = null;
            InTransaction(doc, () =>
            {
                tag = IndependentTag.Create(doc, new ElementId(73), new ElementId(3), new Reference(Get<Element>(doc, 70)), false, TagOrientation.Horizontal, new XYZ(5, 1, 3));
                tag.TagText = "ABCD";
            });
            // Four characters 2.5 mm high at 1:100: 1000 mm wide and 250 mm high.
            Assert.Equal(1000 * LzConst.FootPerMillimeter, LzTagClass.MeasureWidth(tag), 9);
            // The picture style measures the tag's height, 250 mm.
            Assert.Equal(250 * LzConst.FootPerMillimeter, LzTagClass.Measure(tag, new TagStyleWrap { TagStyleType = TagStyleWrap.TS_PICTURE }), 9);
            Assert.True(LzTagClass.IsDownOnFloorView(XYZ.BasisZ));
            // The text style gives a fixed result, independent of the tag's text.
            Assert.Equal(0.78 * 304.8, LzTagClass.Measure(tag, new TagStyleWrap { TagStyleType = TagStyleWrap.TS_TEXT }), 6);
        }

        [Fact]
        public void OutsideLinesFollowTheViewAndAbbreviationsGetTheirLeadingWord()
        {
            var host = Start(DuctAndTags);
            var doc = host.Document();
            // The centre line runs along X at height 3; shift moves one foot along Y.
            var centre = Line.CreateBound(new XYZ(0, 0, 3), new XYZ(10, 0, 3));
            var shift = Transform.CreateTranslation(new XYZ(0, 1, 0));
            ElementId floor = null, other = null;
            InTransaction(doc, () =>
            {
                Assert.True(LzTagClass.IsDownOnFloorView(XYZ.BasisZ));
                // In a floor view the outside line joins the two given points, moved by the shift:
                // (1,1,3) to (4,1,3).
                floor = LzTagClass.DrawTagOutsideLine(doc, centre, new XYZ(1, 0, 3), new XYZ(4, 0, 3), shift);
                Assert.False(LzTagClass.IsDownOnFloorView(XYZ.BasisX));
                // In any other view the line starts at the centre line's start, moved by the
                // shift, and runs along X.
                other = LzTagClass.DrawTagOutsideLine(doc, centre, new XYZ(1, 0, 3), new XYZ(4, 0, 3), shift);
                // The abbreviation "ABC" gets the leading word 供.
                LzTagClass.AbbreviateSystem(Get<MEPCurve>(doc, 70));
            });
            var a = (Line)Get<DetailLine>(doc, floor.IntegerValue).GeometryCurve;
            Assert.True(a.GetEndPoint(0).IsAlmostEqualTo(new XYZ(1, 1, 3)) && a.GetEndPoint(1).IsAlmostEqualTo(new XYZ(4, 1, 3)));
            var b = (Line)Get<DetailLine>(doc, other.IntegerValue).GeometryCurve;
            Assert.True(b.GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 1, 3)) && b.Direction.IsAlmostEqualTo(XYZ.BasisX));
            Assert.Equal("供ABC", Get<MEPCurve>(doc, 70).get_Parameter(BuiltInParameter.RBS_DUCT_SYSTEM_ABBREVIATION_PARAM).AsString());

            var plan = Get<View>(doc, 3);
            // A line at constant height counts for the plan, a diagonal in the XY plane does not.
            Assert.True(LzTagClass.IsVertialToView(centre, plan));
            Assert.False(LzTagClass.IsVertialToView(Line.CreateBound(XYZ.Zero, new XYZ(1, 1, 0)), plan));
            // Lines in opposite directions still count as parallel.
            Assert.True(LzTagClass.IsParallel(centre, Line.CreateBound(new XYZ(5, 5, 0), new XYZ(0, 5, 0))));
        }

        [Fact]
        public void AccessoryTagsTakeTheirTextAndTypeFromContentAndStyle()
        {
            var host = Start(DuctAndTags + Family(80, "蝶阀", "DN50", "OST_DuctAccessory") +
                             "<element id=\"82\" class=\"FamilyInstance\" name=\"DN50\" category=\"OST_DuctAccessory\" type=\"81\"><point x=\"2\" y=\"0\" z=\"3\"/></element>");
            var doc = host.Document();
            var accessory = Get<FamilyInstance>(doc, 82);
            var tagger = new LzAccessoryTagClass(doc, BuiltInCategory.OST_DuctAccessory);
            ElementId picture = null, text = null;
            InTransaction(doc, () =>
            {
                // FamilyNameOnly makes the tag text the accessory's family name, 蝶阀.
                picture = tagger.NewAccessoryTagNoLine(accessory, new XYZ(2, 0, 3), new TagStyleWrap { TagStyleType = TagStyleWrap.TS_PICTURE }, PointTagContent.FamilyNameOnly, "");
                // GivenContent puts the passed text on the tag as it is.
                text = tagger.NewAccessoryTagNoLine(accessory, new XYZ(2, 0, 3), new TagStyleWrap { TagStyleType = TagStyleWrap.TS_TEXT }, PointTagContent.GivenContent, "DN50 阀");
            });
            var p = Get<IndependentTag>(doc, picture.IntegerValue);
            Assert.Equal("蝶阀", p.TagText);
            // The tag is made by the accessory's category, not typed as the accessory itself.
            Assert.NotEqual(81, p.GetTypeId().IntegerValue);
            Assert.True(p.HasLeader && p.LeaderEnd.IsAlmostEqualTo(new XYZ(2, 0, 3)));
            // The picture tag's head sits 500 mm (500/304.8 ft) right of and above the leader end
            // at the pick.
            Assert.True(p.TagHeadPosition.IsAlmostEqualTo(new XYZ(2 + 500 / 304.8, 0, 3 + 500 / 304.8)));
            var t = Get<IndependentTag>(doc, text.IntegerValue);
            Assert.Equal("DN50 阀", t.TagText);
            // The text style makes a text tag and keeps the tag's type (a text note type is no tag type).
            Assert.True(t.IsTextTag && !p.IsTextTag);
            Assert.Equal(p.GetTypeId(), t.GetTypeId());
        }

        [Fact]
        public void LeaderTagIsMadeInItsOwnTransactionBeforeTheTagFamilyIsEdited()
        {
            var host = Start(DuctAndTags + Family(80, "蝶阀", "DN50", "OST_DuctAccessory") +
                             "<element id=\"82\" class=\"FamilyInstance\" name=\"DN50\" category=\"OST_DuctAccessory\" type=\"81\"><point x=\"2\" y=\"0\" z=\"3\"/></element>" +
                             Family(90, "自动标记", "标记-向上引线", "OST_MechanicalEquipmentTags") + El(92, "FamilySymbol", "标记-向下引线", "category=\"OST_MechanicalEquipmentTags\" familyId=\"90\""));
            var doc = host.Document();
            var tagger = new LzAccessoryTagClass(doc, BuiltInCategory.OST_DuctAccessory);
            // Called with no transaction open, as its own transactions need; the stand-in then refuses the tag family's editing.
            var error = Assert.Throws<InvalidOperationException>(() => tagger.NewAccessoryTagLeadLine(Get<FamilyInstance>(doc, 82), new XYZ(2, 0, 3),
                new TagStyleWrap { TagStyleType = TagStyleWrap.TS_TEXT }, PointTagContent.FamilyNameOnly, Math.PI / 4, ""));
            Assert.Contains("EditFamily", error.Message);
            // 45° lies in the sector round 30°: the down-leader tag sits one foot off the pick that way.
            var tag = Assert.Single(All<IndependentTag>(doc));
            // Type 92 is the down-leader type of family 自动标记.
            Assert.Equal(92, tag.GetTypeId().IntegerValue);
            Assert.Equal(82, tag.TaggedLocalElementId.IntegerValue);
            // A head one foot from the pick at 30° gives (cos π/6, sin π/6) added to the pick's X
            // and Y, with Z unchanged.
            Assert.True(tag.TagHeadPosition.IsAlmostEqualTo(new XYZ(2 + Math.Cos(Math.PI / 6), Math.Sin(Math.PI / 6), 3)));
            // Straight up, 0° on a sectors' edge, takes the sector round -30°.
            Assert.Throws<InvalidOperationException>(() => tagger.NewAccessoryTagLeadLine(Get<FamilyInstance>(doc, 82), new XYZ(2, 0, 3),
                new TagStyleWrap { TagStyleType = TagStyleWrap.TS_TEXT }, PointTagContent.FamilyNameOnly, Math.PI / 2, ""));
            // The second tag is index 1 by creation order, and its head lies one foot away at
            // -30°.
            Assert.True(All<IndependentTag>(doc)[1].TagHeadPosition.IsAlmostEqualTo(new XYZ(2 + Math.Cos(Math.PI / 6), -Math.Sin(Math.PI / 6), 3)));
        }

        [Fact]
        public void TheLeaderTagFamilyLoadsOnlyTheNamedTypes()
        {
            string file = Path.Combine(Path.GetTempPath(), "c9-" + Guid.NewGuid(), "自动标记.rfa");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The family file declares three types, and only two are ever asked for.
            File.WriteAllText(file, "<model title=\"自动标记\" family=\"true\" category=\"OST_GenericAnnotation\">" +
                "<familyType name=\"标记-向上引线\"/><familyType name=\"标记-向下引线\"/><familyType name=\"其他\"/></model>");
            var doc = Start("").Document();
            var loaded = new List<bool>();
            InTransaction(doc, () =>
            {
                // The up-leader type is asked for twice and a type the file lacks once, each load
                // reporting its own result.
                foreach (string type in new[] { "标记-向上引线", "标记-向下引线", "标记-向上引线", "无此类型" })
                    loaded.Add(JALNENIA.BIM.RevitCommonLib.LzCommon.LzCommon.LoadFamilyFromInterfaceDirectory(doc, file, type));
            });
            // Each type once, into the one family; a type the file lacks loads nothing.
            Assert.Equal(new[] { true, true, false, false }, loaded);
            // Only the two loaded types exist afterwards, in load order.
            Assert.Equal(new[] { "标记-向上引线", "标记-向下引线" }, new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Select(s => s.Name));
        }
    }
}
