/*
 * Finds the openings that a chosen MEP curve ends inside and then moves, and in some cases
 * resizes, them. The openings come from the whole document or from the current selection.
 * CheckOpeningThroughPipe must run first: it keeps each opening whose geometry box holds an end of
 * the curve, plus the ids of the other MEP curves in that opening. Callers then set MoveStartPoint
 * and MoveEndPoint and call FinishOperatorByUserSelect. That method shifts each recorded opening
 * by their difference and, depending on m_nUserSel, adds a vertical offset from a pipe parameter
 * and rebuilds the opening's size from a temporary box. Both methods catch exceptions and report
 * failure as false plus an error string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Electrical;
namespace JALNENIA.BIM.RevitToolBox
{

    /// <summary>
    /// Finds openings that a given MEP curve passes through, then moves or resizes them according
    /// to the user's choice (m_nUserSel).
    /// </summary>
    public class OpeingAssocPipe
    {
        /// <summary>
        /// Only CheckOpeningThroughPipe adds to this list, and this class never clears it, so a
        /// second call appends to the earlier entries. FinishOperatorByUserSelect only reads it,
        /// and it changes nothing while the list is empty.
        /// </summary>
        private List<OpeingData> m_ListOpeningData;
        private UIApplication m_uiApp;
        private MEPCurve m_selectpipe;
        /// <summary>
        /// This one value sets both the search scope in CheckOpeningThroughPipe and the kind of
        /// edit in FinishOperatorByUserSelect, so a new choice must be handled in both methods.
        /// </summary>
        private int m_nUserSel;
        private Document m_doc;

        public OpeingAssocPipe(UIApplication uiapp, MEPCurve selectpipe, int nUserSel)
        {
            m_uiApp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            m_selectpipe = selectpipe;
            m_nUserSel = nUserSel;
            m_ListOpeningData = new List<OpeingData>();
        }

        /// <summary>
        /// The shift is MoveStartPoint minus MoveEndPoint, so it points from the end point to the
        /// start point: a start of (10,0,0) and an end of (4,0,0) move each opening 6 along +X. Set
        /// both before calling FinishOperatorByUserSelect.
        /// </summary>
        public XYZ MoveStartPoint { get; set; }

        public XYZ MoveEndPoint { get; set; }

        public bool CheckOpeningThroughPipe(out string strError)
        {
            strError = "";
            try
            {
                // This filter matches every generic-model element, not only openings, so the
                // whole-document search also picks up other generic models. They are kept only if
                // their geometry box holds an end of the selected curve.
                var categoryArchitecturalOpenings = new ElementCategoryFilter(BuiltInCategory.OST_GenericModel);
                var categoryStructuralOpenings = new ElementCategoryFilter(BuiltInCategory.OST_StructuralOpening);
                var logicalOrFilter = new LogicalOrFilter(categoryArchitecturalOpenings, categoryStructuralOpenings);
                IList<Element> listOpenings = new List<Element>();
                // Choices 0, 1, 3, 4 and 5 search every generic-model and structural-opening
                // element in the document. Any other choice uses the current selection.
                if (m_nUserSel == 0 || m_nUserSel == 1 || m_nUserSel == 3 || m_nUserSel == 4 || m_nUserSel == 5 )
                {
                    FilteredElementCollector collector2 = new FilteredElementCollector(m_doc);
                    // WhereElementIsNotElementType drops family and type definitions, so only
                    // placed instances are tested.
                    listOpenings = collector2.WherePasses(logicalOrFilter).WhereElementIsNotElementType().ToElements();
                }
                else
                {
                    try
                    {
                        // Selected elements of any category are collected here, and the type check
                        // in the loop below sorts them out.
                        foreach (ElementId id in m_uiApp.ActiveUIDocument.Selection.GetElementIds())
                        {
                            Element openele = m_doc.GetElement(id);

                            listOpenings.Add(openele);

                        }
                    }
                    catch
                    {
                        // If reading the selection fails, the list is cleared and the method
                        // reports that there are no openings.
                        listOpenings.Clear();
                    }
                }
                if(listOpenings.Count == 0)
                {
                    // This message is returned for an empty model search, an empty selection or a
                    // failed selection read alike.
                    strError = "当前模型中没有洞口";
                    return false;
                }
                foreach (var element in listOpenings)
                {
                    // Only openings and family instances (generic-model openings) are used; any
                    // other selected element is skipped here.
                    if (!(element is Opening) && !(element is FamilyInstance)) continue;
                    // Each candidate is tested against the endpoints of m_selectpipe only. Other
                    // curves are looked up only after an opening has matched.
                    if (OpeningContainPipe(element, m_selectpipe))
                    {
                        OpeingData openingData = new OpeingData();
                        openingData.m_opening = element;
                        // GetOpeningOtherPipes scans every MEP curve in the document once for each
                        // matching opening. The selected curve always passes that same test again,
                        // which is why it is stripped out next.
                        openingData.m_pipelist = GetOpeningOtherPipes(openingData.m_opening);
                       
                        // The selected pipe is removed from each opening's pipe list, so
                        // m_pipelist holds only the other pipes.
                        openingData.m_pipelist.RemoveAll(p => p.IntegerValue == m_selectpipe.Id.IntegerValue);

                        m_ListOpeningData.Add(openingData);
                    }
                }

                // True only means the search ran without an exception. It can still return true
                // with no opening matched, which leaves m_ListOpeningData empty.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from collection, geometry or the parameter lookups ends the search
                // here. Openings added before the exception stay in the list.
                strError = "通过管线延伸方向查找洞口报错：" + ex.Message;

                return false;
            }
        }

        /// <summary>
        /// An opening contains a pipe when either endpoint of the pipe lies inside the opening's
        /// geometry bounding box. A pipe that passes straight through with both ends outside is not
        /// counted.
        /// </summary>
        private bool OpeningContainPipe(Element opening, MEPCurve pipe)
        {
            // Only the two endpoints of the curve's location line are tested, and no point between
            // them.
            var elementEndPoint0 = ((LocationCurve)pipe.Location).Curve.GetEndPoint(0);
            var elementEndPoint1 = ((LocationCurve)pipe.Location).Curve.GetEndPoint(1);

            // If the opening has no geometry, the null-conditional chain gives a null outline,
            // both comparisons below are false and the method returns false.
            var elementOutline = opening.get_Geometry(new Options())?.GetBoundingBox().ToOutline();

            if (elementOutline?.Contains(elementEndPoint0) == true || elementOutline?.Contains(elementEndPoint1) == true)
            {
                return true;
            }


            return false;
        }

        private List<ElementId> GetOpeningOtherPipes(Element opening)
        {
            // Returns ids, not elements, and uses the same endpoint test as the selected curve, so
            // only a curve that ends inside the opening's box is listed.
            return new FilteredElementCollector(m_doc).OfClass(typeof(MEPCurve)).Cast<MEPCurve>()
                .Where(pipe => OpeningContainPipe(opening, pipe))
                .Select(pipe => pipe.Id).ToList();
        }


        public bool FinishOperatorByUserSelect(out string strError)
        {
            strError = "";


            try
            {
                // Choice -1 gives -1, choice 2 gives 2, and every other choice gives 1. This value
                // scales the 立管直管段扣减高度 Z offset.
                int nPipeType = m_nUserSel == -1 ? -1 : (m_nUserSel == 2 ? m_nUserSel : 1);

                // Choice 4 only shifts every opening by MoveStartPoint - MoveEndPoint. The other
                // choices also resize openings.
                if (m_nUserSel != 4)
                {
                    // Choice 5 differs from the branch below: it skips the 给水洞口2 comparison and
                    // the 立管/EL name check, so the first listed pipe of any matching opening
                    // drives the move.
                    if (m_nUserSel == 5)
                    {
                        foreach (OpeingData element in this.m_ListOpeningData)
                        {
                            StructuralType structuralType = StructuralType.NonStructural;
                            // Only openings whose name contains OBLERO-DL are moved or
                            // resized. All others are left untouched.
                            if (element.m_opening.Name.Contains("OBLERO-DL"))
                            {
                                // In this branch each matching opening starts as Column, so it is
                                // resized only if a step below sets it back to NonStructural.
                                structuralType = StructuralType.Column;
                                // target is null when the opening's location is not a point, and
                                // then the rounded position check below is skipped.
                                var target = (element.m_opening.Location as LocationPoint)?.Point;

                                try
                                {
                                    // The loop body always ends in break, so only the first id in
                                    // m_pipelist is used. An empty list moves nothing here, which
                                    // leaves the position unchanged for the check below.
                                    foreach (var pipe in element.m_pipelist)
                                    {
                                        Element element1 = this.m_doc.GetElement(pipe);

                                        var pipeio = this.m_uiApp.ActiveUIDocument.Document.GetElement(pipe);
                                        // Fittings are recognised only by the text of their
                                        // category name.
                                        if (pipeio.Category.Name.Contains("管件"))
                                        {
                                            XYZ xyz = LzPunchLocation.GetXYZ1(pipeio);
                                            // For fittings, the fitting's Z from GetXYZ1 is
                                            // subtracted from the scaled deduction height before
                                            // the planar shift is added.
                                            element.m_opening.Location.Move(new XYZ(0, 0, element1.LookupParameter("立管直管段扣减高度").AsDouble() * nPipeType - xyz.Z) + this.MoveStartPoint - this.MoveEndPoint);
                                        }
                                        else
                                            element.m_opening.Location.Move(new XYZ(0, 0, element1.LookupParameter("立管直管段扣减高度").AsDouble() * nPipeType) + this.MoveStartPoint - this.MoveEndPoint);
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // If a pipe lookup or move fails, the opening gets one plain
                                    // planar shift and is marked NonStructural.
                                    structuralType = StructuralType.NonStructural;
                                    element.m_opening.Location.Move(this.MoveStartPoint - this.MoveEndPoint);
                                }
                                // target is the point read before the moves. If the
                                // rounded X and Y still match afterwards, the opening gets another
                                // planar shift and is marked NonStructural.
                                if (target != null && Math.Round(target.X) == Math.Round(((LocationPoint)element.m_opening.Location).Point.X))
                                {
                                    // Math.Round rounds to whole internal units, with midpoints
                                    // going to the even number. A planar shift smaller than about
                                    // half a unit, or a move made only in Z, leaves both rounded
                                    // values equal and triggers the second shift.
                                    if (Math.Round(target.Y) == Math.Round(((LocationPoint)element.m_opening.Location).Point.Y))
                                    {
                                        structuralType = StructuralType.NonStructural;
                                        element.m_opening.Location.Move(this.MoveStartPoint - this.MoveEndPoint);
                                    }
                                }
                                // If the conversion gives null, the opening is moved but never
                                // resized.
                                FamilyInstance familyInstance = element.m_opening.ToFamilyInstance();
                                // Only NonStructural instances are resized. A temporary box is
                                // built at the opening's centre, its 长度, 宽度 and 高度 are copied to
                                // the opening, and the box is then deleted.
                                if (familyInstance != null && familyInstance.StructuralType == StructuralType.NonStructural)
                                {
                                    // A missing 高度, 宽度 or 洞口底标高 parameter falls back to 0. 标高 has
                                    // no such fallback and must exist on the opening.
                                    var punch = new PunchInfo()
                                    {
                                        Location = element.m_opening.Location.ToXYZ()
                                    };
                                    punch.PunchDirection = Parser.GetPunchDirection(element.m_opening);
                                    punch.Height = element.m_opening.LookupParameter("高度")?.AsDouble() ?? 0;
                                    punch.Width = element.m_opening.LookupParameter("宽度")?.AsDouble() ?? 0;
                                    punch.Elevation = element.m_opening.LookupParameter("洞口底标高")?.AsDouble() ?? 0;
                                    punch.LevelId = element.m_opening.LookupParameter(@"标高").AsElementId();
                                    // The box is created with structuralType, which is always
                                    // NonStructural at this point because of the guard above.
                                    var tt = CreatePuchBox.CreatePunchBoxByCentrePoint(punch, m_doc, punch.LevelId,
                                        structuralType);
                                    // Only 长度, 宽度 and 高度 are copied back. Deleting the box
                                    // afterwards means no new element remains, only the resized
                                    // opening.
                                    familyInstance.LookupParameter("长度").Set(tt.LookupParameter("长度").AsDouble());
                                    familyInstance.LookupParameter("宽度").Set(tt.LookupParameter("宽度").AsDouble());
                                    familyInstance.LookupParameter("高度").Set(tt.LookupParameter("高度").AsDouble());
                                    m_doc.Delete(tt.Id);
                                };

                            }
                        }
                    }
                    else
                    {
                        foreach (OpeingData element in this.m_ListOpeningData)
                        {
                            StructuralType structuralType = StructuralType.NonStructural;
                            if (element.m_opening.Name.Contains("OBLERO-DL"))
                            {
                                // The first generic model named 给水洞口2 is looked up again for every
                                // opening, and its result is used only for the comparison below.
                                Element r =
                                    CommonFilter.GetElement(m_doc, BuiltInCategory.OST_GenericModel).FirstOrDefault(
                                        e => e.Name == "给水洞口2");
                                // If no element of that name exists, structuralType stays
                                // NonStructural, so the opening can be resized at the end.
                                if (r != null)
                                {
                                    var t = r as FamilyInstance;
                                    // The calculation points are compared with exact equality, and
                                    // Z must be exactly 1 higher. Any other position makes the
                                    // opening Column.
                                    if (t.GetSpatialElementCalculationPoint().X == element.m_opening.ToFamilyInstance()
                                            .GetSpatialElementCalculationPoint().X
                                        && t.GetSpatialElementCalculationPoint().Y == element.m_opening.ToFamilyInstance()
                                            .GetSpatialElementCalculationPoint().Y
                                        && t.GetSpatialElementCalculationPoint().Z == element.m_opening.ToFamilyInstance()
                                            .GetSpatialElementCalculationPoint().Z + 1)
                                        structuralType = StructuralType.NonStructural;
                                    else structuralType = StructuralType.Column;
                                }
                                // As in the choice-5 branch, this position is read before any move
                                // so it can be compared with the position afterwards.
                                var target = (element.m_opening.Location as LocationPoint)?.Point;

                                try
                                {
                                    // Only the first listed pipe is used, because both paths
                                    // through the loop end in break. An empty m_pipelist skips all
                                    // moves here.
                                    foreach (var pipe in element.m_pipelist)
                                    {
                                        Element element1 = this.m_doc.GetElement(pipe);
                                        // If a pipe's type or name is neither 立管 nor EL, the
                                        // opening gets only the planar shift and the rest of its
                                        // pipes are skipped.
                                        if (m_doc.GetElement(element1.GetTypeId())?.Name != "立管" &&
                                            m_doc.GetElement(element1.GetTypeId())?.Name != "EL" && element1.Name != "立管" &&
                                            element1.Name != "EL")
                                        {
                                            structuralType = StructuralType.NonStructural;
                                            element.m_opening.Location.Move(this.MoveStartPoint - this.MoveEndPoint);
                                            break;
                                        }

                                        var pipeio = this.m_uiApp.ActiveUIDocument.Document.GetElement(pipe);
                                        // For a fitting, the Z from GetXYZ1 is taken off the
                                        // scaled deduction height before the planar shift is
                                        // added, the same as in the choice-5 branch.
                                        if (pipeio.Category.Name.Contains("管件"))
                                        {
                                            XYZ xyz = LzPunchLocation.GetXYZ1(pipeio);
                                            element.m_opening.Location.Move(new XYZ(0, 0, element1.LookupParameter("立管直管段扣减高度").AsDouble() * nPipeType - xyz.Z) + this.MoveStartPoint - this.MoveEndPoint);
                                        }
                                        else
                                            element.m_opening.Location.Move(new XYZ(0, 0, element1.LookupParameter("立管直管段扣减高度").AsDouble() * nPipeType) + this.MoveStartPoint - this.MoveEndPoint);
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    structuralType = StructuralType.NonStructural;
                                    element.m_opening.Location.Move(this.MoveStartPoint - this.MoveEndPoint);
                                }
                                // The same rounded X and Y check as in the choice-5 branch: if the
                                // opening's planar position is unchanged, it gets one more planar
                                // shift and becomes eligible for resizing.
                                if (target != null && Math.Round(target.X) == Math.Round(((LocationPoint)element.m_opening.Location).Point.X))
                                {
                                    if (Math.Round(target.Y) == Math.Round(((LocationPoint)element.m_opening.Location).Point.Y))
                                    {
                                        structuralType = StructuralType.NonStructural;
                                        element.m_opening.Location.Move(this.MoveStartPoint - this.MoveEndPoint);
                                    }
                                }
                                FamilyInstance familyInstance = element.m_opening.ToFamilyInstance();
                                // Openings still marked Column, either from the 给水洞口2 comparison
                                // or because no later step reset them, keep their size and are
                                // only moved.
                                if (familyInstance != null && familyInstance.StructuralType == StructuralType.NonStructural)
                                {
                                    var punch = new PunchInfo()
                                    {
                                        Location = element.m_opening.Location.ToXYZ()
                                    };
                                    punch.PunchDirection = Parser.GetPunchDirection(element.m_opening);
                                    punch.Height = element.m_opening.LookupParameter("高度")?.AsDouble() ?? 0;
                                    punch.Width = element.m_opening.LookupParameter("宽度")?.AsDouble() ?? 0;
                                    punch.Elevation = element.m_opening.LookupParameter("洞口底标高")?.AsDouble() ?? 0;
                                    // The level id is read without a null guard, so 标高 must exist
                                    // on every opening that reaches this point.
                                    punch.LevelId = element.m_opening.LookupParameter(@"标高").AsElementId();
                                    var tt = CreatePuchBox.CreatePunchBoxByCentrePoint(punch, m_doc, punch.LevelId,
                                        structuralType);
                                    // The box's dimensions replace the opening's own, and then the
                                    // box is removed, just as in the choice-5 branch.
                                    familyInstance.LookupParameter("长度").Set(tt.LookupParameter("长度").AsDouble());
                                    familyInstance.LookupParameter("宽度").Set(tt.LookupParameter("宽度").AsDouble());
                                    familyInstance.LookupParameter("高度").Set(tt.LookupParameter("高度").AsDouble());
                                    m_doc.Delete(tt.Id);
                                };

                            }
                        }
                    }
                }
                else
                {
                    // Choice 4 applies no name filter, vertical offset or resize, so every
                    // recorded opening moves by the same planar vector.
                    foreach (OpeingData element in this.m_ListOpeningData)
                        element.m_opening.Location.Move(this.MoveStartPoint - this.MoveEndPoint);
                }
                return true;
            }
            catch (Exception ex)
            {
                // One failing opening stops the loop. This method does not undo changes already
                // made to the openings processed before it.
                strError = "更改失败失败：" + ex.Message;

                return false;
            }
        }
    }
}
