/*
 * Each test builds a fresh model. Open writes an XML description of levels, views, elements and
 * parameters to a temp file, starts the add-in host on it and points the singleton session at the
 * resulting application. P and Curve build the parameter and line fragments of that XML. One Ids
 * helper turns ids into sorted integers so results compare without regard to order, and the other
 * makes ElementIds for input. The tests then read results back through Utility, ElementsAnalyser
 * and the extension methods on elements, levels, grids and the UI document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using JALNENIA.BIM.RevitCommonLib.Tool;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>Utility's and ElementsAnalyser's grouping, filtering and element information on a small model.</summary>
    public class UtilityTests
    {
        /// <summary>
        /// The bip attribute is left out when bip is null. For example, P("Mark", "ALL_MODEL_MARK",
        /// "String", "W-1") gives &lt;param name="Mark" bip="ALL_MODEL_MARK" type="String"
        /// value="W-1"/&gt;.
        /// </summary>
        static string P(string name, string bip, string type, object value) =>
            "<param name=\"" + name + "\"" + (bip == null ? "" : " bip=\"" + bip + "\"") + " type=\"" + type + "\" value=\"" + value + "\"/>";

        static string Curve(double x0, double y0, double z0, double x1, double y1, double z1) =>
            "<curve kind=\"line\" x0=\"" + x0 + "\" y0=\"" + y0 + "\" z0=\"" + z0 + "\" x1=\"" + x1 + "\" y1=\"" + y1 + "\" z1=\"" + z1 + "\"/>";

        /// <summary>Two levels, views of each printable kind and one internal view, two walls, model lines above level 2 and
        /// below level 1, a door, door families and types, materials, a solid fill, a grid, annotations and spatial elements.
        /// Element type 70 ("Architecture") is the discipline that wall 10 and the plan name; wall 10's subtype names its
        /// Description parameter.</summary>
        static UIDocument Open()
        {
            // Unlike the P parameters, this one is identified by the subtype schema's guid rather
            // than a built-in parameter name, and its value is the built-in parameter's integer.
            string subtype = "<param name=\"LZ Subtype\" guid=\"" + ElementIDIO.LZSubtypeSchema + "\" type=\"ElementId\" value=\"" +
                             (int)BuiltInParameter.ALL_MODEL_DESCRIPTION + "\"/>";
            string xml = "<model title=\"House\" activeView=\"3\">" +
                "<element id=\"100\" class=\"Level\" name=\"L1\">" + P("Elevation", "LEVEL_ELEV", "Double", 0) + "</element>" +
                "<element id=\"101\" class=\"Level\" name=\"L2\">" + P("Elevation", "LEVEL_ELEV", "Double", 10) + "</element>" +
                "<element id=\"3\" class=\"ViewPlan\" name=\"Level 1\" level=\"100\">" + P("Discipline", "VIEW_DISCIPLINE", "ElementId", 70) + "</element>" +
                "<element id=\"20\" class=\"View3D\" name=\"3D View\"/><element id=\"21\" class=\"ViewSheet\" name=\"A101\"/>" +
                "<element id=\"22\" class=\"ViewSchedule\" name=\"Doors Schedule\"/><element id=\"23\" class=\"View\" name=\"Browser\"/>" +
                "<element id=\"70\" class=\"ElementType\" name=\"Architecture\">" + P("Description", "ALL_MODEL_DESCRIPTION", "String", "Arch subtype") + "</element>" +
                "<element id=\"10\" class=\"Wall\" category=\"OST_Walls\" level=\"100\">" + Curve(0, 0, 0, 10, 0, 0) +
                    P("Mark", "ALL_MODEL_MARK", "String", "W-1") + P("Comments", "ALL_MODEL_INSTANCE_COMMENTS", "String", "outer") +
                    P("Assembly Name", "ELEM_ASSEMBLY_NAME", "String", "A1") + P("Category", "ELEM_CATEGORY_PARAM", "ElementId", 70) + subtype + "</element>" +
                "<element id=\"11\" class=\"Wall\" category=\"OST_Walls\" level=\"101\">" + Curve(0, 0, 10, 10, 0, 10) + "</element>" +
                "<element id=\"12\" class=\"ModelLine\" category=\"OST_Lines\">" + Curve(0, 5, 12, 10, 5, 0) + "</element>" +
                "<element id=\"14\" class=\"ModelLine\" category=\"OST_Lines\">" + Curve(0, 5, -5, 10, 5, -5) + "</element>" +
                "<element id=\"30\" class=\"Family\" name=\"Door A\" category=\"OST_Doors\"/><element id=\"32\" class=\"Family\" name=\"Casement\" category=\"OST_Doors\"/>" +
                "<element id=\"31\" class=\"FamilySymbol\" name=\"900\" category=\"OST_Doors\" familyId=\"30\"/>" +
                "<element id=\"33\" class=\"FamilySymbol\" name=\"600\" category=\"OST_Doors\" familyId=\"32\"/>" +
                "<element id=\"34\" class=\"ElementType\" name=\"Door frame\" category=\"OST_Doors\"/>" +
                "<element id=\"13\" class=\"FamilyInstance\" category=\"OST_Doors\" level=\"100\" type=\"31\"><point x=\"5\" y=\"0\" z=\"0\"/></element>" +
                "<element id=\"40\" class=\"Material\" name=\"Concrete\"/><element id=\"41\" class=\"Material\" name=\"Brick\"/>" +
                "<element id=\"50\" class=\"FillPatternElement\" name=\"&lt;Solid fill&gt;\"/>" +
                "<element id=\"60\" class=\"Grid\" name=\"A\">" + Curve(20, -5, 0, 80, 50, 0) + "</element>" +
                "<element id=\"61\" class=\"TextNote\" category=\"OST_TextNotes\" view=\"3\"/>" +
                "<element id=\"62\" class=\"DetailLine\" category=\"OST_Lines\" view=\"3\">" + Curve(0, 0, 0, 1, 0, 0) + "</element>" +
                "<element id=\"63\" class=\"Zone\"/><element id=\"64\" class=\"Space\"/><element id=\"65\" class=\"TopographySurface\"/>" +
                "</model>";
            // A new guid per call gives each test its own model file.
            string path = Path.Combine(Path.GetTempPath(), "c2u-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(path, xml);
            var uiapp = AddIns.Start(path).UIApplication;
            // The Utility and ElementsAnalyser calls read the session from this singleton, so it
            // is set to the host just started.
            SingletonToolForAddIn.ModExFunc.SgtUiapp = uiapp;
            return uiapp.ActiveUIDocument;
        }

        /// <summary>
        /// Sorting lets the asserts compare id sets whatever order the library returns them in.
        /// </summary>
        static int[] Ids(IEnumerable<ElementId> ids) => ids.Select(i => i.IntegerValue).OrderBy(i => i).ToArray();
        static ElementId[] Ids(params int[] ids) => ids.Select(i => new ElementId(i)).ToArray();

        [Fact]
        public void DrawableElementsAreTheModelElementsWithoutViewsTypesDatumsSpacesAndAnnotations()
        {
            Document doc = Open().Document;
            // Only the walls, model lines and door count; the grid, text note, detail line, zone,
            // space and topography are left out. On view 3 all five appear, even wall 11 on L2.
            Assert.Equal(new[] { 10, 11, 12, 13, 14 }, Ids(ElementsAnalyser.GetAllDrawableEleIds(doc)));
            Assert.Equal(new[] { 10, 11, 12, 13, 14 }, Ids(ElementsAnalyser.GetDrawableEleIdsOnView(doc, new ElementId(3))));
            Assert.Equal(new[] { 10, 11, 12, 13, 14 }, Ids(Utility.GetDrawableEleIdsOnView(doc, new ElementId(3))));
            // Given ids are narrowed to the drawable ones; an empty set asks for nothing.
            Assert.Equal(new[] { 10, 13 }, Ids(Utility.GetDrawableEleIdsOnView(doc, new ElementId(3), Ids(10, 13, 60, 61, 31))));
            Assert.Empty(Utility.GetDrawableEleIdsOnView(doc, new ElementId(3), new List<ElementId>()));
            // The older variant narrows the same way, keeping wall 10 and dropping grid 60.
            Assert.Equal(new[] { 10 }, Ids(Utility.GetDrawableEleIdsOnViewOld(doc, new ElementId(3), Ids(10, 60))));
        }

        [Fact]
        public void CategoriesViewsTypesAndMaterialsAreListedAndSorted()
        {
            Document doc = Open().Document;
            // Each category name appears once; the material and text-note categories are not
            // listed even though the model has such elements.
            var names = ElementsAnalyser.GetCategories(doc).Select(c => c.Name).ToList();
            Assert.Equal(names.Distinct().Count(), names.Count);
            Assert.Contains("Walls", names);
            Assert.Contains("Doors", names);
            Assert.DoesNotContain("Materials", names);
            Assert.DoesNotContain("Text Notes", names);
            // Printable views by name; the browser (an undefined view type) is left out.
            Assert.Equal(new[] { "3D View", "A101", "Doors Schedule", "Level 1" }, Utility.GetPrintableViews(doc).Select(v => v.Name));
            // Only family symbols, by family name; the plain door type is left out.
            Assert.Equal(new[] { 33, 31 }, ElementsAnalyser.GetFamilySymbols(doc, Category.GetCategory(doc, BuiltInCategory.OST_Doors)).Select(t => t.Id.IntegerValue));
            // The materials are sorted by name, so Brick comes before Concrete although Concrete
            // has the lower id.
            Assert.Equal(new[] { "Brick", "Concrete" }, Utility.GetMaterials(doc).Select(m => m.Name));
        }

        [Fact]
        public void ElementsGroupByCategoryAndFilterByTheirBaseLevel()
        {
            Document doc = Open().Document;
            var eles = Ids(10, 11, 12, 13, 14).Select(doc.GetElement).ToList();
            // The lookup is keyed by category name, so the two walls and the two model lines each
            // share one key.
            ILookup<string, Element> lookup = new ElementsAnalyser(eles).GetCategoryLookup();
            Assert.Equal(2, lookup["Walls"].Count());
            Assert.Equal(2, lookup["Lines"].Count());
            Assert.Single(lookup["Doors"]);
            // A line without a level takes the level under its start point; below every level it has none and is kept.
            Assert.Equal("L2", doc.GetElement(new ElementId(12)).GetBaseLevel().Name);
            Assert.Null(doc.GetElement(new ElementId(14)).GetBaseLevel());
            var l1 = (Level)doc.GetElement(new ElementId(100));
            Assert.Equal(new[] { 10, 13, 14 }, Ids(Utility.FilterByLevel(eles, new List<Level> { l1 }).Select(e => e.Id)));
            Assert.Equal(new[] { 10, 13, 14 }, Ids(ElementsAnalyser.FilterByLevel(eles, new List<Level> { l1 }).Select(e => e.Id)));
        }

        [Fact]
        public void LevelsCompareByElevationAndNeedBothLevels()
        {
            Document doc = Open().Document;
            var l1 = (Level)doc.GetElement(new ElementId(100));
            var l2 = (Level)doc.GetElement(new ElementId(101));
            // The comparison is strict, so a level is neither lower nor higher than itself.
            Assert.True(l1.LowerThan(l2));
            Assert.True(l2.HeighterThan(l1));
            Assert.False(l1.LowerThan(l1));
            Assert.False(l1.HeighterThan(l1));
            Assert.Throws<ArgumentNullException>(() => l1.LowerThan(null));
            // HeighterThan is an extension method, so a null receiver reaches the method and
            // throws rather than failing at the call site.
            Assert.Throws<ArgumentNullException>(() => ((Level)null).HeighterThan(l1));
        }

        [Fact]
        public void AGridOutlineShrinksTheOutlineOnlyWhereTheGridLiesInside()
        {
            var grid = (Grid)Open().Document.GetElement(new ElementId(60));
            // The grid spans x 20 to 80, inside the outline's 0 to 100, so x shrinks to 20 to 80.
            // In y it spans -5 to 50, beyond 0 to 40, so y stays 0 to 40. z keeps 0 to 30.
            Outline o = grid.GetOutline(new Outline(new XYZ(0, 0, 0), new XYZ(100, 40, 30)));
            Assert.True(o.MinimumPoint.IsAlmostEqualTo(new XYZ(20, 0, 0)));
            Assert.True(o.MaximumPoint.IsAlmostEqualTo(new XYZ(80, 40, 30)));
        }

        [Fact]
        public void LightingOverridesTheActiveViewInOrangeWithTheSolidFillWhenThereIsOne()
        {
            UIDocument uidoc = Open();
            Document doc = uidoc.Document;
            // Overrides change the document, so they are made inside a transaction. The solid fill
            // 50 is deleted between the two lightings, so the walls get the fill and the door does
            // not.
            using (var t = new Transaction(doc, "light"))
            {
                t.Start();
                uidoc.LightElements(new ElementId(10), new ElementId(11));
                doc.Delete(new ElementId(50));
                uidoc.LightElement(doc.GetElement(new ElementId(13)));
                t.Commit();
            }
            OverrideGraphicSettings lit = doc.ActiveView.GetElementOverrides(new ElementId(11));
            // The orange is red 255, green 117, blue 0 on the projection lines. The surface
            // pattern colour has the same green, and the weight is 7.
            Assert.Equal(new byte[] { 255, 117, 0 }, new[] { lit.ProjectionLineColor.Red, lit.ProjectionLineColor.Green, lit.ProjectionLineColor.Blue });
            Assert.Equal(117, lit.SurfaceForegroundPatternColor.Green);
            Assert.Equal(7, lit.ProjectionLineWeight);
            Assert.Equal(50, lit.SurfaceForegroundPatternId.IntegerValue);
            Assert.Equal(50, lit.CutForegroundPatternId.IntegerValue);
            OverrideGraphicSettings noFill = doc.ActiveView.GetElementOverrides(new ElementId(13));
            Assert.Equal(7, noFill.ProjectionLineWeight);
            // Without a solid fill the line weight is still set, but no surface pattern is
            // assigned.
            Assert.Equal(ElementId.InvalidElementId, noFill.SurfaceForegroundPatternId);
        }

        [Fact]
        public void StringInfoReadsEachKindOfInformation()
        {
            Document doc = Open().Document;
            Element wall = doc.GetElement(new ElementId(10)), bare = doc.GetElement(new ElementId(11));
            Assert.Equal("W-1", wall.GetStringInfo(ElementInfo.Mark));
            Assert.Equal("outer", wall.GetStringInfo(ElementInfo.Remark));
            Assert.Equal("Walls", wall.GetStringInfo(ElementInfo.Category));
            Assert.Equal("OST_Walls", wall.GetStringInfo(ElementInfo.CategoryType));
            Assert.Equal("A1", wall.GetStringInfo(ElementInfo.Assembly));
            // For this wall, CategoryName with a failed string gives the same "A1" as Assembly.
            Assert.Equal("A1", wall.GetStringInfo(ElementInfo.CategoryName, "-"));
            // Family: a type's own family, an instance's symbol's family.
            Assert.Equal("Door A", doc.GetElement(new ElementId(13)).GetStringInfo(ElementInfo.Family));
            // For a type such as symbol 33 the family is its own, Casement. Door 13 instead
            // reaches Door A through its symbol 31.
            Assert.Equal("Casement", doc.GetElement(new ElementId(33)).GetStringInfo(ElementInfo.Family));
            // Discipline: the element named by a view's discipline or a model element's category parameter.
            Assert.Equal("Architecture", wall.GetStringInfo(ElementInfo.Discipline));
            Assert.Equal("Architecture", doc.GetElement(new ElementId(3)).GetStringInfo(ElementInfo.Discipline, "-"));
            // Subtype: the discipline's parameter that the subtype names; without one a placeholder or failedStr.
            Assert.Equal("Arch subtype", wall.GetStringInfo(ElementInfo.Subtype));
            Assert.Equal("Arch subtype", wall.GetStringInfo(ElementInfo.Subtype, "-"));
            // Wall 11 has no subtype, so it gets the "(无)" placeholder, or failedStr when one is
            // given. The 3D view gives "Empty" by default instead.
            Assert.Equal("(无)", bare.GetStringInfo(ElementInfo.Subtype));
            Assert.Equal("-", bare.GetStringInfo(ElementInfo.Subtype, "-"));
            Assert.Equal("Empty", doc.GetElement(new ElementId(20)).GetStringInfo(ElementInfo.Subtype));
            Assert.Equal("-", doc.GetElement(new ElementId(20)).GetStringInfo(ElementInfo.Subtype, "-"));
        }
    }
}
