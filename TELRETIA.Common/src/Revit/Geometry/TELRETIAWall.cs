/*
 * Turns a wall, or a wall-category family instance, into an analysed element with base, top, width
 * and long sections. RunMain counts the geometry, reads faces and curves, builds the frame from
 * the location curve or from the curves, takes a bounding box and places the axis ends at
 * mid-height. The section list is then normalised by CorrectedSect, CorrectedSectWidth and
 * CorrectedSectLong, in that order, because each step reads the previous one's output. All four
 * sections must be created before the face transforms are turned and the base and top faces are
 * moved to the box's Z range.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using TELRETIA.Common.Geometry;
using TELRETIA.Common.Errors;
using Autodesk.Revit.UI;

namespace TELRETIA.Common.Revit.Geometry
{
    public partial class TELRETIAAnalyseElement
    {
        /// <summary>
        /// Wall analysis. Sections are reduced to rectangles, and missing width and long sections
        /// are made from the base and top.
        /// </summary>
        private class TELRETIAWall : TELRETIAElement
        {
            #region Constructor

            /// <summary>
            /// Only the element kind is set; geometry is read when RunModel runs.
            /// </summary>
            public TELRETIAWall(Element familyInst, Document doc)
                : base(familyInst, doc)
            {
                m_typeElement = TELRETIAElementType.WALL;
            }

            #endregion

            /// <summary>
            /// Walls without an analytical model return null.
            /// </summary>
            public TELRETIAElement RunModel(Options geoOptions, Wall fInstance, TELRETIAAnalizeType analizeType, bool analyzeInstance)
            {
                // analyzeInstance is passed on to GetGeomElement. On the straight path it also
                // chooses between solid-based and box-based sections.
                m_anlizeType = analizeType;
                AnalyticalModel aModel = fInstance.GetAnalyticalModel();
                if (aModel != null)
                {
                    return RunMain(geoOptions, fInstance, aModel, analyzeInstance);
                }
                return null;

            }

            /// <summary>
            /// Sends wall-category family instances to the RunMain that works without an analytical
            /// model.
            /// </summary>
            public TELRETIAElement RunModel(Options geoOptions, FamilyInstance fInstance, TELRETIAAnalizeType analizeType)
            {
                m_anlizeType = analizeType;
                return RunMain(geoOptions);
            }

            /// <summary>
            /// Returns null for empty geometry, missing curves or faces, fewer than four sections,
            /// or any of the four sections failing. Otherwise it returns an arc element, a line
            /// element or this element.
            /// </summary>
            private TELRETIAElement RunMain(Options geoOptions, Wall fInstance, AnalyticalModel aModel, bool analyzeInstance)
            {
                GeometryElement gElem = get_Geometry(geoOptions, false);
                if ((GeometryObject)null != gElem)
                {
                    int number = 0;
                    foreach (GeometryObject geomObj in gElem)
                    {
                        number++;
                    }
                    if (number != 0)
                    {
                        bool isNotSlanted = false;
                        List<Curve> lstCurves = new List<Curve>();
                        List<Face[]> lstFaces = new List<Face[]>();
                        // This overload of GetGeomElement returns no geometry transform; the frame
                        // comes from the location curve or the curves instead.
                        m_typeCurveObj = GetGeomElement(gElem, lstCurves, lstFaces, analyzeInstance, true);
                        // Both lists are needed: the curves give the frame and the arc, and the
                        // faces give the box and the sections.
                        if (lstCurves.Count != 0 && lstFaces.Count != 0)
                        {
                            LocationCurve curthis = fInstance.Location as LocationCurve;
                            if (curthis != null)
                            {
                                // A location curve gives the frame directly; otherwise the frame
                                // is built from all the geometry curves.
                                m_transform = CreateTransformFromCurve(curthis.Curve);
                            }
                            else
                            {
                                m_transform = CreateTransformFromCurves(lstCurves);
                            }
                            // Without a location curve, the curve type read from the geometry is
                            // kept.
                            Line line = curthis != null ? curthis.Curve as Line : null;
                            if ((GeometryObject)null != line)
                            {
                                // A straight location line overrides the curve type read from the
                                // geometry.
                                m_typeCurveObj = TELRETIACurveType.IS_LINE;
                            }
                            if (m_typeCurveObj == TELRETIACurveType.IS_ARC)
                            {
                                // As in the straight branch, a wall that is not slanted gets its
                                // box without the frame.
                                if (isNotSlanted)
                                {
                                    m_Box = GetBox(lstFaces);
                                }
                                else
                                {
                                    m_Box = GetBox(lstFaces, m_transform);
                                }
                                Arc arc = GetArc(lstCurves);
                                // m_Box must already be set, because the heights of the ends come
                                // from its Z values.
                                CreateRealPoint(m_Box, arc, m_transform);
                                List<XYZArray> lst = GetSectionListForSolid(lstFaces, arc, m_transform, isNotSlanted);
                                // Index 3 is written below, so at least four sections are
                                // needed.
                                if (lst.Count >= 4)
                                {
                                    // Base and top become their bounding rectangles.
                                    lst[0] = CorrectedSect(lst[0]);
                                    // CorrectedSect also rewrites the array it is given, so the
                                    // list entries change in place.
                                    lst[1] = CorrectedSect(lst[1]);

                                    // WIDTH
                                    if (lst[2].Size == 0)
                                    {
                                        // The width section is rebuilt only when the solid gave
                                        // none; a non-empty one is kept as read.
                                        lst[2] = CorrectedSectWidth(lst[0], lst[1]);
                                    }
                                    // The long section is always rebuilt from the base and width
                                    // sections.
                                    lst[3] = CorrectedSectLong(lst[0], lst[2]);
                                    // Unlike foundations, the width and long sections are required
                                    // here. A failure of any of the four returns null.
                                    if (CreateGeomSection(lst[0], TELRETIASectionTypeCut.BASE)
                                        && CreateGeomSection(lst[1], TELRETIASectionTypeCut.TOP)
                                        && CreateGeomSection(lst[2], TELRETIASectionTypeCut.WIDTH)
                                        && CreateGeomSection(lst[3], TELRETIASectionTypeCut.ALONG))
                                    {
                                        // Face transforms are turned so each section lies in its
                                        // cutting plane; width is turned on Z before X.
                                        m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                                        m_sectionWidth.transformFace = ReplaceTransformAixsZ(m_sectionWidth.transformFace);
                                        m_sectionWidth.transformFace = ReplaceTransformAixsX(m_sectionWidth.transformFace);

                                        // Base and top faces are moved to the bottom and top
                                        // heights of the box.
                                        CorrectedFace(m_sectionBase, m_Box[0]);
                                        CorrectedFace(m_sectionTop, m_Box[1]);
                                        TELRETIAElementArc elem = new TELRETIAElementArc(this);
                                        XYZ p = TELRETIAGeometryRvt.TransformSinglePt2Local(arc.Center, m_transform);
                                        // The arc centre is flattened to Z = 0 in local
                                        // coordinates.
                                        p = new XYZ(p.X, p.Y, 0);
                                        elem.rvtCenterPoint = p;
                                        elem.radius = arc.Radius;
                                        elem.Length = arc.Length;
                                        elem.sideOrient = GetOrientSetionArc(arc);
                                        return elem;
                                    }
                                }
                            }
                            else
                            {
                                // The frame is refined from the solid's faces before the box is
                                // taken in it.
                                m_transform = CreateTransformFromSolid(lstFaces, m_transform);
                                // The box must follow the refined frame, and CreateRealPoint must
                                // follow the box.
                                if (isNotSlanted)
                                {
                                    m_Box = GetBox(lstFaces);
                                }
                                else
                                {
                                    m_Box = GetBox(lstFaces, m_transform);
                                }
                                // Both ends are derived from the box alone, so the curve list
                                // plays no part in the straight axis.
                                CreateRealPoint(m_Box);
                                List<XYZArray> lst;
                                if (analyzeInstance)
                                {
                                    lst = GetSectionListForSolid(lstFaces, m_Box, m_transform, isNotSlanted);
                                }
                                else
                                {
                                    // Without instance analysis the sections come from the box
                                    // alone, which yields rectangles.
                                    lst = GetSectionListForBox(m_Box);
                                }
                                // Index 3 is overwritten below, so four entries are needed even
                                // though the long section read here is discarded.
                                if (lst.Count >= 4)
                                {
                                    lst[0] = CorrectedSect(lst[0]);
                                    lst[1] = CorrectedSect(lst[1]);

                                    // WIDTH
                                    if (lst[2].Size == 0)
                                    {
                                        lst[2] = CorrectedSectWidth(lst[0], lst[1]);
                                    }
                                    // CorrectedSectLong reads the base rectangle's corners by
                                    // position, so it must run after CorrectedSect has rebuilt
                                    // lst[0].
                                    lst[3] = CorrectedSectLong(lst[0], lst[2]);
                                    if (CreateGeomSection(lst[0], TELRETIASectionTypeCut.BASE)
                                        && CreateGeomSection(lst[1], TELRETIASectionTypeCut.TOP)
                                        && CreateGeomSection(lst[2], TELRETIASectionTypeCut.WIDTH)
                                        && CreateGeomSection(lst[3], TELRETIASectionTypeCut.ALONG))
                                    {
                                        m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                                        m_sectionWidth.transformFace = ReplaceTransformAixsZ(m_sectionWidth.transformFace);
                                        m_sectionWidth.transformFace = ReplaceTransformAixsX(m_sectionWidth.transformFace);

                                        CorrectedFace(m_sectionBase, m_Box[0]);
                                        CorrectedFace(m_sectionTop, m_Box[1]);
                                        // Only IS_LINE gives a line element; other types return
                                        // the wall itself.
                                        if (m_typeCurveObj == TELRETIACurveType.IS_LINE)
                                        {
                                            return new TELRETIAElementLine(this);
                                        }
                                        return this;

                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Handles wall-category family instances; it continues only for IS_OTHER, so the arc
            /// branch below never runs.
            /// </summary>
            private TELRETIAElement RunMain(Options geoOptions)
            {
                GeometryElement gElem = get_Geometry(geoOptions, false);
                if ((GeometryObject)null != gElem)
                {
                    int number = 0;
                    foreach (GeometryObject geomObj in gElem)
                    {
                        number++;
                    }
                    if (number != 0)
                    {
                        bool isNotSlanted = false;
                        List<Curve> lstCurves = new List<Curve>();
                        List<Face[]> lstFaces = new List<Face[]>();
                        // The fourth argument is fixed to true here, where the Wall path passes
                        // analyzeInstance.
                        m_typeCurveObj = GetGeomElement(gElem, lstCurves, lstFaces, true, true);
                        if (lstCurves.Count != 0 && lstFaces.Count != 0 && m_typeCurveObj == TELRETIACurveType.IS_OTHER)
                        {
                            // The frame comes from the geometry curves; no location curve is
                            // consulted on this path.
                            m_transform = CreateTransformFromCurves(lstCurves);
                            if (m_typeCurveObj == TELRETIACurveType.IS_ARC)
                            {
                                m_Box = GetBox(lstFaces, m_transform);
                                Arc arc = GetArc(lstCurves);
                                CreateRealPoint(m_Box, arc, m_transform);
                                List<XYZArray> lst = GetSectionListForSolid(lstFaces, arc, m_transform, isNotSlanted);
                                if (lst.Count >= 4)
                                {
                                    lst[0] = CorrectedSect(lst[0]);
                                    lst[1] = CorrectedSect(lst[1]);

                                    // WIDTH
                                    if (lst[2].Size == 0)
                                    {
                                        lst[2] = CorrectedSectWidth(lst[0], lst[1]);
                                    }
                                    lst[3] = CorrectedSectLong(lst[0], lst[2]);
                                    if (CreateGeomSection(lst[0], TELRETIASectionTypeCut.BASE)
                                        && CreateGeomSection(lst[1], TELRETIASectionTypeCut.TOP)
                                        && CreateGeomSection(lst[2], TELRETIASectionTypeCut.WIDTH)
                                        && CreateGeomSection(lst[3], TELRETIASectionTypeCut.ALONG))
                                    {
                                        m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                                        m_sectionWidth.transformFace = ReplaceTransformAixsZ(m_sectionWidth.transformFace);
                                        m_sectionWidth.transformFace = ReplaceTransformAixsX(m_sectionWidth.transformFace);

                                        CorrectedFace(m_sectionBase, m_Box[0]);
                                        CorrectedFace(m_sectionTop, m_Box[1]);
                                        TELRETIAElementArc elem = new TELRETIAElementArc(this);
                                        XYZ p = TELRETIAGeometryRvt.TransformSinglePt2Local(arc.Center, m_transform);
                                        p = new XYZ(p.X, p.Y, 0);
                                        elem.rvtCenterPoint = p;
                                        elem.radius = arc.Radius;
                                        elem.Length = arc.Length;
                                        elem.sideOrient = GetOrientSetionArc(arc);
                                        return elem;
                                    }
                                }
                            }
                            else
                            {
                                m_transform = CreateTransformFromSolid(lstFaces, m_transform);
                                // Unlike the Wall path, no slant test is made. The box is taken in
                                // the refined frame, and the sections come from the box alone.
                                m_Box = GetBox(lstFaces, m_transform);
                                CreateRealPoint(m_Box);
                                List<XYZArray> lst = GetSectionListForBox(m_Box);
                                if (lst.Count >= 4)
                                {
                                    lst[0] = CorrectedSect(lst[0]);
                                    lst[1] = CorrectedSect(lst[1]);

                                    // WIDTH
                                    if (lst[2].Size == 0)
                                    {
                                        lst[2] = CorrectedSectWidth(lst[0], lst[1]);
                                    }
                                    lst[3] = CorrectedSectLong(lst[0], lst[2]);
                                    if (CreateGeomSection(lst[0], TELRETIASectionTypeCut.BASE)
                                        && CreateGeomSection(lst[1], TELRETIASectionTypeCut.TOP)
                                        && CreateGeomSection(lst[2], TELRETIASectionTypeCut.WIDTH)
                                        && CreateGeomSection(lst[3], TELRETIASectionTypeCut.ALONG))
                                    {
                                        m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                                        m_sectionWidth.transformFace = ReplaceTransformAixsZ(m_sectionWidth.transformFace);
                                        m_sectionWidth.transformFace = ReplaceTransformAixsX(m_sectionWidth.transformFace);

                                        CorrectedFace(m_sectionBase, m_Box[0]);
                                        CorrectedFace(m_sectionTop, m_Box[1]);
                                        if (m_typeCurveObj == TELRETIACurveType.IS_LINE)
                                        {
                                            return new TELRETIAElementLine(this);
                                        }
                                        return this;
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// The axis runs along local X at mid-height and mid-thickness. Example: box
            /// (0,0,0)-(10,2,3) gives start (0,1,1.5) and end (10,1,1.5).
            /// </summary>
            private void CreateRealPoint(XYZArray PtBox)
            {
                XYZ startP = XYZExt.Clone(PtBox[0]);
                XYZ endP = XYZExt.Clone(PtBox[1]);
                startP = new XYZ(startP.X, startP.Y + (endP.Y - startP.Y) / 2, startP.Z + (endP.Z - startP.Z) / 2);
                // endP reuses the already centred startP for Y and Z, so both ends share them and
                // only X differs.
                endP = new XYZ(endP.X, startP.Y, startP.Z);
                m_StartPoint = startP;
                m_EndPoint = endP;
            }

            /// <summary>
            /// The arc ends are placed at half of the box height, both at the same Z.
            /// </summary>
            private void CreateRealPoint(XYZArray PtBox, Arc arc, TransformRvt transform)
            {
                // Example: box Z values 0 and 3 give both ends Z 1.5. X and Y stay the local X and
                // Y of the arc ends.
                XYZ pt1 = TELRETIAGeometryRvt.TransformSinglePt2Local(arc.get_EndPoint(0), transform);
                XYZ pt2 = TELRETIAGeometryRvt.TransformSinglePt2Local(arc.get_EndPoint(1), transform);
                pt1 = new XYZ(pt1.X, pt1.Y, PtBox[0].Z);
                pt2 = new XYZ(pt2.X, pt2.Y, PtBox[1].Z);
                pt1 = new XYZ(pt1.X, pt1.Y, pt1.Z + (pt2.Z - pt1.Z) / 2);
                // pt2 copies the already halved pt1.Z, so these two lines must stay in this order.
                pt2 = new XYZ(pt2.X, pt2.Y, pt1.Z);
                m_StartPoint = pt1;
                m_EndPoint = pt2;
            }

            /// <summary>
            /// Null sections are skipped; only the face origin Z is replaced.
            /// </summary>
            private void CorrectedFace(ParamSection parmSect, XYZ pt)
            {
                if (parmSect != null)
                {
                    parmSect.transformFace.Origin = new XYZ(
                        parmSect.transformFace.Origin.X,
                        parmSect.transformFace.Origin.Y,
                        pt.Z);
                }
            }

            /// <summary>
            /// Replaces a section with its closed bounding rectangle of five points, the first
            /// repeated last, in the XY plane. Empty input is returned unchanged.
            /// </summary>
            private XYZArray CorrectedSect(XYZArray sect)
            {
                if (sect.Size > 0)
                {
                    // The two corners from GetBoundaryBox are read as the minimum at index 0 and
                    // the maximum at index 1. Example: points (1,2), (4,0) and (2,5) give the box
                    // (1,0)-(4,5) and the loop (1,0), (1,5), (4,5), (4,0), (1,0).
                    XYZArray outline = TELRETIAGeometryRvt.GetBoundaryBox(sect);
                    // The input array is cleared and refilled, so the caller's own array ends up
                    // holding the rectangle.
                    sect.Clear();
                    
                    // The corners are taken in the order min, (minX, maxY), max, (maxX, minY).
                    XYZ pt1 = new XYZ(outline[0].X, outline[1].Y, 0);
                    // These two built corners get Z 0, while the corners appended straight from
                    // outline keep their own Z.
                    XYZ pt2 = new XYZ(outline[1].X, outline[0].Y, 0);
                    sect.Append(outline[0]);
                    sect.Append(pt1);
                    sect.Append(outline[1]);
                    sect.Append(pt2);
                    sect.Append(outline[0]);
                }
                return sect;
            }

            /// <summary>
            /// The long section spans base X from corner 0 to corner 2 and the Y range of the width
            /// section. It depends on CorrectedSect's corner order.
            /// </summary>
            private XYZArray CorrectedSectLong(XYZArray sectBot, XYZArray sectWidth)
            {
                // Example: a base rectangle (1,0), (1,5), (4,5), (4,0), (1,0) gives X 1 and X 4
                // from corners 0 and 2. A width section whose Y runs from 0 to 3 then gives (1,0),
                // (1,3), (4,3), (4,0), (1,0). When the width comes from CorrectedSectWidth, that Y
                // range is the box Z range, so the long section spans length by height. If either
                // input is empty, the result is an empty array.
                XYZArray sectLong = new XYZArray();
                if (sectBot.Size > 0 && sectWidth.Size > 0)
                {
                    XYZArray boundWidth = TELRETIAGeometryRvt.GetBoundaryBox(sectWidth);
                    XYZ pt1 = new XYZ(sectBot[0].X, boundWidth[0].Y, 0);
                    sectLong.Append(pt1);
                    pt1 = new XYZ(sectBot[0].X, boundWidth[1].Y, 0);
                    sectLong.Append(pt1);
                    pt1 = new XYZ(sectBot[2].X, boundWidth[1].Y, 0);
                    sectLong.Append(pt1);
                    pt1 = new XYZ(sectBot[2].X, boundWidth[0].Y, 0);
                    sectLong.Append(pt1);
                    pt1 = new XYZ(sectBot[0].X, boundWidth[0].Y, 0);
                    sectLong.Append(pt1);
                }
                return sectLong;
            }

            /// <summary>
            /// The width section uses wall thickness (base and top Y) on X and box heights on Y,
            /// which allows a tapered wall.
            /// </summary>
            private XYZArray CorrectedSectWidth(XYZArray sectBot, XYZArray sectTop)
            {
                // Reads m_Box, so the box must be set before this runs. Example: base Y from 0 to
                // 0.3, top Y from 0.05 to 0.25 and box Z from 0 to 3 give (0,0), (0.3,0),
                // (0.25,3), (0.05,3), (0,0). If either input is empty, the result is an empty
                // array, and CreateGeomSection then decides whether the wall fails.
                XYZArray sectWidth = new XYZArray();
                if (sectBot.Size > 0 && sectTop.Size > 0)
                {
                    XYZArray boundBot = TELRETIAGeometryRvt.GetBoundaryBox(sectBot);
                    XYZArray boundTop = TELRETIAGeometryRvt.GetBoundaryBox(sectTop);
                    XYZ pt1 = new XYZ(boundBot[0].Y, m_Box[0].Z, 0);
                    sectWidth.Append(pt1);
                    pt1 = new XYZ(boundBot[1].Y, m_Box[0].Z, 0);
                    sectWidth.Append(pt1);
                    pt1 = new XYZ(boundTop[1].Y, m_Box[1].Z, 0);
                    sectWidth.Append(pt1);
                    pt1 = new XYZ(boundTop[0].Y, m_Box[1].Z, 0);
                    sectWidth.Append(pt1);
                    pt1 = new XYZ(boundBot[0].Y, m_Box[0].Z, 0);
                    sectWidth.Append(pt1);
                }
                return sectWidth;
            }
        }
    }
}
