/*
 * Turns a foundation element into an analysed element with base, top, width and long sections. A
 * FamilyInstance with an analytical or location point takes the point-based path, and one without
 * takes the sketch path. A ContFooting with an analytical model takes the curve-based path. Each
 * path counts the geometry, reads faces in a frame, takes a bounding box and builds a four-entry
 * section list in which base and top must be created. It then places both ends in the local frame,
 * turns the width and long face transforms, and moves the base and top faces to the box's lower
 * and upper Z.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using TELRETIA.Common.Geometry;

namespace TELRETIA.Common.Revit.Geometry
{
    public partial class TELRETIAAnalyseElement
    {
        /// <summary>
        /// Foundation analysis: isolated footings are point based, continuous footings curve based,
        /// and the rest sketch based.
        /// </summary>
        private class TELRETIAFoundation : TELRETIAElement
        {
            #region Constructor

            /// <summary>
            /// Only the element kind is set; geometry is read when RunModel runs.
            /// </summary>
            public TELRETIAFoundation(Element familyInst, Document doc)
                : base(familyInst, doc)
            {
                m_typeElement = TELRETIAElementType.FOUNDATION;
            }

            #endregion

            public TELRETIAElement RunModel(Options geoOptions, FamilyInstance fInstance, TELRETIAAnalizeType analizeType)
            {
                m_anlizeType = analizeType;
                // The analytical point takes precedence over the location point; with neither, the
                // generic path is used.
                AnalyticalModel aModel = fInstance.GetAnalyticalModel();
                XYZ point = null;
                // An analytical model whose GetPoint gives null leaves point null without the
                // location point being tried. Such an instance goes to the sketch path.
                if (aModel != null)
                {
                    point = aModel.GetPoint();
                }
                else
                {
                    // The location is read from m_familyInst, the element given to the
                    // constructor, not from fInstance.
                    LocationPoint locPoint = m_familyInst.Location as LocationPoint;
                    if (locPoint != null)
                    {
                        point = locPoint.Point;
                    }
                }
                if (point != null)
                {       
                    return RunMainPointBased(geoOptions, point);
                }
                return RunMain(geoOptions);
            }

            /// <summary>
            /// Continuous footings without an analytical model give null.
            /// </summary>
            public TELRETIAElement RunModel(Options geoOptions, ContFooting fInstance, TELRETIAAnalizeType analizeType)
            {
                m_anlizeType = analizeType;
                AnalyticalModel aModel = fInstance.GetAnalyticalModel();
                if(aModel != null)
                {
                    // The analytical model supplies the axis, and no location curve is consulted.
                    return RunMainCurveBased(geoOptions, aModel);
                }
                return null;
            }

            #region Main point based

            /// <summary>
            /// Point-based footing. Both ends sit at the same XY point, from the bottom to the top
            /// of the box.
            /// </summary>
            private TELRETIAElement RunMainPointBased(Options geoOptions, XYZ pt)
            {
                // Returns null when the geometry is empty, no frame or faces come back, fewer than
                // four sections are produced, or base or top cannot be created.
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
                        // transformGlobalGeom starts null and is filled by GetGeomElement through
                        // ref; if it is still null after the call, this path ends.
                        TransformRvt transformGlobalGeom = null;
                        List<Face[]> lstFaces = new List<Face[]>();
                        List<Curve> lstCurves = new List<Curve>();
                        // The curve type returned here is replaced with IS_LINE before returning.
                        // On this path only the faces, the frame and the slant flag are used.
                        m_typeCurveObj = GetGeomElement(gElem, lstCurves, lstFaces, ref transformGlobalGeom, ref isNotSlanted, true);
                        if (transformGlobalGeom != null && lstFaces.Count != 0)
                        {
                            // The geometry frame becomes the element frame directly, before any
                            // rotation.
                            m_transform = transformGlobalGeom;
                            if (isNotSlanted)
                            {
                                m_Box = GetBox(lstFaces);
                            }
                            else
                            {
                                m_Box = GetBox(lstFaces, m_transform);
                            }
                            // The list order is base, top, width and along, as the
                            // CreateGeomSection calls below read it.
                            List<XYZArray> lst = GetSectionListForSolid(lstFaces, m_Box, m_transform, isNotSlanted);
                            if (lst.Count >= 4)
                            {
                                // Only base and top are required; width and long sections are
                                // optional.
                                if (CreateGeomSection(lst[0], TELRETIASectionTypeCut.BASE) && CreateGeomSection(lst[1], TELRETIASectionTypeCut.TOP))
                                {
                                    // The results of these two calls are ignored. The null checks
                                    // on m_sectionLong and m_sectionWidth below cover sections
                                    // that were not made.
                                    CreateGeomSection(lst[2], TELRETIASectionTypeCut.WIDTH);
                                    CreateGeomSection(lst[3], TELRETIASectionTypeCut.ALONG);
                                    // A rectangular pad wider than it is long is rotated 90
                                    // degrees so that h is at least b, and the frame is turned to
                                    // match.
                                    if (ConvertSectFoundation(lst))
                                    {
                                        // m_Box is not recomputed after the turn; only its Z
                                        // values are read from here on.
                                        m_transform = RotateTransformAixsZ(m_transform);
                                    }
                                    // The endpoints are taken only after the rotation, so they are
                                    // in the final frame.
                                    m_StartPoint = Transform2Local(pt, m_transform);
                                    m_EndPoint = Transform2Local(pt, m_transform);
                                    // Both ends come from the same point pt and differ only in Z.
                                    // Example: pt local (2,3,0.4) with box Z from 0 to 1.2 gives
                                    // start (2,3,0) and end (2,3,1.2).
                                    m_StartPoint = new XYZ(m_StartPoint.X, m_StartPoint.Y, m_Box[0].Z);
                                    m_EndPoint = new XYZ(m_EndPoint.X, m_EndPoint.Y, m_Box[1].Z);
                                    if (m_sectionLong != null)
                                    {
                                        // The long section's face transform is turned on X only,
                                        // and the width section's on Z and then X.
                                        m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                                    }
                                    if (m_sectionWidth != null)
                                    {
                                        m_sectionWidth.transformFace = ReplaceTransformAixsZ(m_sectionWidth.transformFace);
                                    }
                                    if (m_sectionWidth != null)
                                    {
                                        m_sectionWidth.transformFace = ReplaceTransformAixsX(m_sectionWidth.transformFace);
                                    }
                                    // Only the Z of each face origin changes; X and Y keep the
                                    // section's own placement.
                                    CorectedFace(m_sectionBase, m_Box[0]);
                                    CorectedFace(m_sectionTop, m_Box[1]);

                                    // Every successful point-based result is a line element,
                                    // whatever curve type the geometry reported.
                                    m_typeCurveObj = TELRETIACurveType.IS_LINE;
                                    return new TELRETIAElementLine(this);
                                }

                            }
                        }
                    }
                }
                return null;
            }
            #endregion

            #region AnalyticalModel Curve based

            /// <summary>
            /// Curve-based footing; the solid curves are thrown away and the analytical curves
            /// define the axis and frame.
            /// </summary>
            private TELRETIAElement RunMainCurveBased(Options geoOptions, AnalyticalModel aModel)
            {
                // Returns null on empty geometry, no faces, no curves, fewer than four sections,
                // or a failed base or top section. Otherwise it returns an arc element, a line
                // element or this element.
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
                        // isSloped is never set, so the box is always taken in the curve frame.
                        bool isSloped = false;
                        List<Face[]> lstFaces = new List<Face[]>();
                        List<Curve> lstCurves = new List<Curve>();
                        // This overload returns no frame; only lstFaces is used from it, and the
                        // frame is built from the analytical curves below.
                        GetGeomElement(gElem, lstCurves, lstFaces, true, true);
                        lstCurves.Clear();
                        // The curve type comes from the analytical driving curve, which this call
                        // puts into the emptied list.
                        m_typeCurveObj = GetDrivingCurveAnalyticalModelBased(aModel, lstCurves);
                        if (lstFaces.Count != 0)
                        {
                            // Active curves are added after the driving curve; lstCurves[0] is
                            // therefore the driving one.
                            lstCurves.AddRange(aModel.GetCurves(AnalyticalCurveType.ActiveCurves));
                            // The frame is built from the driving curve followed by all active
                            // curves. CreateTransformFromCurves runs before the emptiness check
                            // below.
                            m_transform = CreateTransformFromCurves(lstCurves);
                            if (lstCurves.Count != 0)
                            {
                                // In the arc branch, the box and sections use the frame from the
                                // curves directly, without the refinement from the solid faces
                                // that the straight branch applies.
                                if (m_typeCurveObj == TELRETIACurveType.IS_ARC)
                                {
                                    Arc arc = GetArc(lstCurves);
                                    if (isSloped)
                                    {
                                        m_Box = GetBox(lstFaces);
                                    }
                                    else
                                    {
                                        m_Box = GetBox(lstFaces, m_transform);
                                    }
                                    List<XYZArray> lst = GetSectionListForSolid(lstFaces, arc, m_transform, isSloped);
                                    // Index 3 is read below, so at least four entries are
                                    // required.
                                    if (lst.Count >= 4)
                                    {
                                        // As on the point path, the width and long sections are
                                        // attempted but not required.
                                        if (CreateGeomSection(lst[0], TELRETIASectionTypeCut.BASE) && CreateGeomSection(lst[1], TELRETIASectionTypeCut.TOP))
                                        {
                                            CreateGeomSection(lst[2], TELRETIASectionTypeCut.WIDTH);
                                            CreateGeomSection(lst[3], TELRETIASectionTypeCut.ALONG);
                                            
                                            // The endpoints come from the arc's own ends, not from
                                            // the curve list. Unlike the point path, their Z is
                                            // not set to the box heights.
                                            m_StartPoint = Transform2Local(arc.get_EndPoint(0), m_transform);
                                            m_EndPoint = Transform2Local(arc.get_EndPoint(1), m_transform);
                                            if (m_sectionLong != null)
                                            {
                                                m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                                            }
                                            if (m_sectionWidth != null)
                                            {
                                                m_sectionWidth.transformFace = ReplaceTransformAixsZ(m_sectionWidth.transformFace);
                                            }
                                            if (m_sectionWidth != null)
                                            {
                                                m_sectionWidth.transformFace = ReplaceTransformAixsX(m_sectionWidth.transformFace);
                                            }
                                            CorectedFace(m_sectionBase, m_Box[0]);
                                            CorectedFace(m_sectionTop, m_Box[1]);

                                            TELRETIAElementArc elem = new TELRETIAElementArc(this);
                                            XYZ p = TELRETIAGeometryRvt.TransformSinglePt2Local(arc.Center, m_transform);
                                            // The centre is flattened to the frame's Z = 0 plane,
                                            // and radius and length are copied unchanged.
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
                                    // For non-arc curves the frame is refined from the solid
                                    // faces, and the box and sections are then taken in that
                                    // refined frame.
                                    m_transform = CreateTransformFromSolid(lstFaces, m_transform);
                                    
                                    if (isSloped)
                                    {
                                        m_Box = GetBox(lstFaces);
                                    }
                                    else
                                    {
                                        m_Box = GetBox(lstFaces, m_transform);
                                    }
                                    List<XYZArray> lst = GetSectionListForSolid(lstFaces, m_Box, m_transform, isSloped, true);
                                    if (lst.Count >= 4)
                                    {
                                        if (CreateGeomSection(lst[0], TELRETIASectionTypeCut.BASE) && CreateGeomSection(lst[1], TELRETIASectionTypeCut.TOP))
                                        {
                                            CreateGeomSection(lst[2], TELRETIASectionTypeCut.WIDTH);
                                            CreateGeomSection(lst[3], TELRETIASectionTypeCut.ALONG);
                                            // The start is the first curve's start, which is the
                                            // driving curve. The end is the last curve's end,
                                            // which is the last active curve when any were added.
                                            // Example: a driving curve (0,0,0)-(10,0,0) and one
                                            // active curve (10,0,0)-(12,0,0) give the global ends
                                            // (0,0,0) and (12,0,0) before the local conversion.
                                            m_StartPoint = Transform2Local(lstCurves[0].get_EndPoint(0), m_transform);
                                            m_EndPoint = Transform2Local(lstCurves[lstCurves.Count - 1].get_EndPoint(1), m_transform);
                                            if (m_sectionLong != null)
                                            {
                                                m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                                            }
                                            if (m_sectionWidth != null)
                                            {
                                                m_sectionWidth.transformFace = ReplaceTransformAixsZ(m_sectionWidth.transformFace);
                                            }
                                            if (m_sectionWidth != null)
                                            {
                                                m_sectionWidth.transformFace = ReplaceTransformAixsX(m_sectionWidth.transformFace);
                                            }
                                            CorectedFace(m_sectionBase, m_Box[0]);
                                            CorectedFace(m_sectionTop, m_Box[1]);

                                            // Curve types other than IS_LINE return the foundation
                                            // element itself.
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
                }
                return null;
            }

            #endregion

            /// <summary>
            /// Sketch-based path. sketch, targetPlane and drivingCurve stay null here, so the
            /// condition below is false and this returns null.
            /// </summary>
            private TELRETIAElement RunMain(Options geoOptions)
            {
                GeometryElement gElem = get_Geometry(geoOptions, false);
                if ((GeometryObject)null != gElem)
                {
                    #region definice proměnných
                    int number = 0;
                    foreach (GeometryObject geomObj in gElem)
                    {
                        number++;
                    }
                    if (number != 0)
                    {
                        bool isNotSlanted = false;
                        List<Face[]> lstFaces = new List<Face[]>();
                        List<Curve> lstCurves = new List<Curve>();
                        TransformRvt transformGlobalGeom = null;
                        Plane targetPlane = null;
                        Curve drivingCurve = null;
                        Sketch sketch = null;
                        m_typeCurveObj = GetGeomElement(gElem, lstCurves, lstFaces, ref transformGlobalGeom,
                            ref isNotSlanted, true);

                        // Every one of sketch, drivingCurve, targetPlane and the frame must be
                        // non-null, and the geometry must report IS_OTHER, before either branch
                        // below runs.
                        if (transformGlobalGeom != null && sketch != null && (GeometryObject)null != drivingCurve
                            && targetPlane != null && m_typeCurveObj == TELRETIACurveType.IS_OTHER)
                        {
                            // At most one of arc and line is non-null. A driving curve that is
                            // neither takes the straight branch and returns this element.
                            Arc arc = drivingCurve as Arc;
                            Line line = drivingCurve as Line;
                            m_transform = CreateTransformFromCurve(drivingCurve);

                            #endregion
                            if ((GeometryObject)null != arc)
                            {
                                m_typeCurveObj = TELRETIACurveType.IS_ARC;
                                m_Box = GetBox(lstFaces, m_transform);
                                // The sections come from the sketch profile in targetPlane, laid
                                // out along the arc, instead of from the solid faces.
                                List<XYZArray> lst =
                                    GetSectionListForArc(arc, GetSectionForSketch(sketch, targetPlane));
                                if (lst.Count >= 4)
                                {
                                    if (CreateGeomSection(lst[0], TELRETIASectionTypeCut.BASE) && CreateGeomSection(lst[1], TELRETIASectionTypeCut.TOP))
                                    {
                                        CreateGeomSection(lst[2], TELRETIASectionTypeCut.WIDTH);
                                        CreateGeomSection(lst[3], TELRETIASectionTypeCut.ALONG);
                                        m_StartPoint = Transform2Local(drivingCurve.get_EndPoint(0), m_transform);
                                        m_EndPoint = Transform2Local(drivingCurve.get_EndPoint(1), m_transform);
                                        if (m_sectionLong != null)
                                        {
                                            m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                                        }
                                        if (m_sectionWidth != null)
                                        {
                                            m_sectionWidth.transformFace = ReplaceTransformAixsZ(m_sectionWidth.transformFace);
                                        }
                                        if (m_sectionWidth != null)
                                        {
                                            m_sectionWidth.transformFace = ReplaceTransformAixsX(m_sectionWidth.transformFace);
                                        }
                                        CorectedFace(m_sectionBase, m_Box[0]);
                                        CorectedFace(m_sectionTop, m_Box[1]);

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
                                // The frame from the driving curve is refined from the solid faces
                                // before the box and sections are taken.
                                m_transform = CreateTransformFromSolid(lstFaces, m_transform);
                                m_Box = GetBox(lstFaces, m_transform);
                                List<XYZArray> lst = GetSectionListForSolid(lstFaces, m_Box, m_transform, false);

                                if (lst.Count >= 4)
                                {
                                    if (CreateGeomSection(lst[0], TELRETIASectionTypeCut.BASE) && CreateGeomSection(lst[1], TELRETIASectionTypeCut.TOP))
                                    {
                                        CreateGeomSection(lst[2], TELRETIASectionTypeCut.WIDTH);
                                        CreateGeomSection(lst[3], TELRETIASectionTypeCut.ALONG);
                                        // Both ends come from the driving curve, converted into
                                        // the refined frame.
                                        m_StartPoint = Transform2Local(drivingCurve.get_EndPoint(0), m_transform);
                                        m_EndPoint = Transform2Local(drivingCurve.get_EndPoint(1), m_transform);
                                        if (m_sectionLong != null)
                                        {
                                            m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                                        }
                                        if (m_sectionWidth != null)
                                        {
                                            m_sectionWidth.transformFace = ReplaceTransformAixsZ(m_sectionWidth.transformFace);
                                        }
                                        if (m_sectionWidth != null)
                                        {
                                            m_sectionWidth.transformFace = ReplaceTransformAixsX(m_sectionWidth.transformFace);
                                        }
                                        CorectedFace(m_sectionBase, m_Box[0]);
                                        CorectedFace(m_sectionTop, m_Box[1]);
                                        // Only a Line driving curve gives a line element; other
                                        // kinds return this element with IS_OTHER kept.
                                        if ((GeometryObject)null != line)
                                        {
                                            m_typeCurveObj = TELRETIACurveType.IS_LINE;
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
            /// Rotates base and top 90 degrees clockwise and swaps the width and long sections, so
            /// h becomes the larger side. Example: b 3, h 2 gives b 2, h 3.
            /// </summary>
            private bool ConvertSectFoundation(List<XYZArray> section)
            {
                // sectionBase is read after the BASE section was created from the unrotated
                // lst[0], so the test uses the pad as first read. The list is changed in place, so
                // the caller's lst holds the rotated sections afterwards. The four sections are
                // recreated, and their results are ignored.
                if (this.sectionBase.Dimens.h < this.sectionBase.Dimens.b && this.sectionBase.type == TELRETIASectionType.PAD_RECT)
                {
                    section[0] = TELRETIAGeometryRvt.RotateXYClockwiseManyPoints(section[0], TELRETIAGeometryRvt.DegreeToRad * 90);
                    section[1] = TELRETIAGeometryRvt.RotateXYClockwiseManyPoints(section[1], TELRETIAGeometryRvt.DegreeToRad * 90);
                    // After a quarter turn the pad's two plan directions trade places, so the
                    // width and long cuts swap with them.
                    XYZArray zSectionProp = section[2];
                    section[2] = section[3];
                    section[3] = zSectionProp;
                    CreateGeomSection(section[0], TELRETIASectionTypeCut.BASE);
                    CreateGeomSection(section[1], TELRETIASectionTypeCut.TOP);
                    CreateGeomSection(section[2], TELRETIASectionTypeCut.WIDTH);
                    CreateGeomSection(section[3], TELRETIASectionTypeCut.ALONG);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Unlike the wall version this has no null check; a null section throws.
            /// </summary>
            private void CorectedFace(ParamSection parmSect, XYZ pt)
            {
                // Only the origin Z is replaced. For example, origin (2,1,0.4) with box Z 1.2
                // becomes (2,1,1.2).
                parmSect.transformFace.Origin = new XYZ(
                    parmSect.transformFace.Origin.X,
                    parmSect.transformFace.Origin.Y,
                    pt.Z);
            }

            /// <summary>
            /// Reads the input as coordinates in oldTransf, goes through global, and returns
            /// coordinates in newTransf.
            /// </summary>
            private XYZArray Transform2Local(XYZArray array, TransformRvt oldTransf, TransformRvt newTransf)
            {
                XYZArray section = TELRETIAGeometryRvt.TransformManyPt2Global(array, oldTransf);
                section = TELRETIAGeometryRvt.TransformManyPt2Local(section, newTransf);
                return section;
            }

            /// <summary>
            /// For points already in global coordinates, one step into newTransf is enough.
            /// </summary>
            private XYZ Transform2Local(XYZ pt, TransformRvt newTransf)
            {
                return TELRETIAGeometryRvt.TransformSinglePt2Local(pt, newTransf);
            }

            /// <summary>
            /// Pro krivky, ktere byli vytvorene pomoci Sketch
            /// Vrati Krive, ktere tvori vytvoreno Sketch, pokud je jich vice nez jedna, tj. misto gap mezi krivkami
            /// </summary>
            private Curve GetCurveFromCurveArray(CurveArray cArray)
            {
                // Each curve is judged only by the first and last points of its tessellation, so
                // its inner shape is ignored. The first curve whose GetLineDirection result
                // differs from 2 is returned. An empty array or no match gives null.
                foreach (Curve cur in cArray)
                {
                    XYZArray cTes = new XYZArray(cur.Tessellate());
                    XYZ pt1 = cTes[0];
                    XYZ pt2 = cTes[cTes.Size - 1];
                    if (TELRETIAGeometryRvt.GetLineDirection(pt1, pt2) != 2)
                    {
                        return cur;
                    }
                }
                return null;
            }
        }

    }
}
