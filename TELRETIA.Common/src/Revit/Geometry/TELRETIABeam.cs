/*
 * Turns a structural framing instance into an analysed element whose axis lies on local X.
 * RunModel chooses one of two RunMain paths: the analytical swept profile when one can be read and
 * is not skipped, and the solid geometry otherwise. Both paths read faces, curves and a global
 * frame from the geometry, take a bounding box and derive one base cross-section. They then set
 * m_StartPoint and m_EndPoint, build m_transform from the start point, and move the box and both
 * ends into that frame. These steps share fields and must keep this order, because CreateTransform
 * reads m_StartPoint and the conversions read m_transform.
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
        /// Structural framing analysis. The axis is placed on the local X axis of the geometry
        /// frame.
        /// </summary>
        private class TELRETIABeam : TELRETIAElement
        {
            #region Constructor

            /// <summary>
            /// Only the element kind is set here; no geometry is read until RunModel runs.
            /// </summary>
            public TELRETIABeam(Element familyInst, Document doc)
                : base(familyInst, doc)
            {
                m_typeElement = TELRETIAElementType.BEAM;
            }

            #endregion

            public TELRETIAElement RunModel(Options geoOptions, FamilyInstance fInstance, TELRETIAAnalizeType analizeType, bool originalGeometry)
            {
                // Defaults skipAnalyticalProfile to false, so the analytical profile is used
                // whenever one can be read.
                return RunModel(geoOptions, fInstance, analizeType, false, originalGeometry);
            }


            /// <summary>
            /// With originalGeometry true the analytical model is never fetched, so aprofile stays
            /// null and the solid path runs. An exception from GetSweptProfile is swallowed and
            /// leads to the same fallback. skipAnalyticalProfile forces the solid path even when a
            /// profile exists.
            /// </summary>
            public TELRETIAElement RunModel(Options geoOptions, FamilyInstance fInstance, TELRETIAAnalizeType analizeType, bool skipAnalyticalProfile, bool originalGeometry)
            {
                m_anlizeType = analizeType;
                AnalyticalModelSweptProfile aprofile = null;
                AnalyticalModel amodel = null;
                if (!originalGeometry)
                {
                    amodel = fInstance.GetAnalyticalModel();
                }
                try
                {
                    if (amodel != null)
                    {
                        aprofile = amodel.GetSweptProfile();
                    }
                }
                catch
                {
                }
                if (aprofile == null || skipAnalyticalProfile)
                {
                    return RunMain(geoOptions, originalGeometry);
                }
                else if (aprofile != null)
                {
                    return RunMain(geoOptions, aprofile, originalGeometry);
                }
                return null;
            }

            /// <summary>
            /// Solid path. Returns null when the geometry is missing or empty, or when no frame,
            /// faces or curves come back. It also returns null when the derived section has fewer
            /// than three points or cannot be created. Otherwise it returns a TELRETIAElementArc, a
            /// TELRETIAElementLine or this element itself, as m_typeCurveObj decides.
            /// </summary>
            private TELRETIAElement RunMain(Options geoOptions, bool originalGeometry)
            {
                // Here gElem is tessellated and gElemNonTess is the solid geometry actually
                // analysed.
                GeometryElement gElem = get_Geometry(geoOptions, true);
                GeometryElement gElemNonTess = get_Geometry(geoOptions, false);
                if ((GeometryObject)null != gElemNonTess)
                {
                    // The loop only counts the geometry objects; an element with none yields null.
                    int number = 0;
                    foreach (GeometryObject geomObj in gElemNonTess)
                    {
                        number++;
                    }
                    if (number != 0)
                    {
                        bool isNotSlanted = false;
                        TransformRvt transformGlobalGeom = null;
                        List<Face[]> lstFaces = new List<Face[]>();
                        List<Curve> lstCurves = new List<Curve>();
                        // With originalGeometry, the reader that also receives the tessellated
                        // gElem is used. Both readers fill lstCurves and lstFaces and set
                        // transformGlobalGeom and isNotSlanted through ref.
                        if (originalGeometry)
                        {
                            m_typeCurveObj = GetOriginalGeomElement(gElemNonTess, gElem, lstCurves, lstFaces, ref transformGlobalGeom, ref isNotSlanted, true);
                        }
                        else
                        {
                            m_typeCurveObj = GetGeomElement(gElemNonTess, lstCurves, lstFaces, ref transformGlobalGeom, ref isNotSlanted, true);
                        }
                        // The box is computed before the transform check, so GetBox can be called
                        // with a null transform and empty faces.
                        if (isNotSlanted)
                        {
                            m_Box = GetBox(lstFaces);
                        }
                        else
                        {
                            // A slanted member's box is measured in transformGlobalGeom. The later
                            // three-argument Transform2Local call reads m_Box as coordinates of
                            // that frame.
                            m_Box = GetBox(lstFaces, transformGlobalGeom);
                        }
                        if (transformGlobalGeom != null && lstFaces.Count != 0 && lstCurves.Count != 0)
                        {
                            if (m_typeCurveObj == TELRETIACurveType.IS_ARC)
                            {
                                // The arc taken from the element curves supplies the centre,
                                // radius and length for the arc element below.
                                Arc arc = GetArc(lstCurves);
                                XYZArray section = GetSectionListForSolid(lstFaces, arc, transformGlobalGeom, isNotSlanted);
                                // A section needs at least three points to enclose an area. If it
                                // is shorter, or CreateGeomSection fails, control falls through to
                                // the final return null.
                                if (section.Size > 2 && CreateGeomSection(section, TELRETIASectionTypeCut.BASE))
                                {
                                    // This must run before CreateTransform, which reads the
                                    // m_StartPoint set here.
                                    CreateRealPoint2Global(lstCurves, transformGlobalGeom);
                                    m_transform = CreateTransform(transformGlobalGeom);

                                    // The base face transform is reoriented, Z then X, so the
                                    // section lies across the beam axis; the order of the two
                                    // calls matters.
                                    m_sectionBase.transformFace = ReplaceTransformAixsZ(m_sectionBase.transformFace);
                                    m_sectionBase.transformFace = ReplaceTransformAixsX(m_sectionBase.transformFace);

                                    // m_Box goes from transformGlobalGeom coordinates through
                                    // global into m_transform. The ends are still global, so they
                                    // need only the single step.
                                    m_Box = Transform2Local(m_Box, transformGlobalGeom, m_transform);
                                    m_EndPoint = Transform2Local(m_EndPoint, m_transform);
                                    m_StartPoint = Transform2Local(m_StartPoint, m_transform);

                                    TELRETIAElementArc elem = new TELRETIAElementArc(this);
                                    // Unlike the foundation and wall arcs, the centre keeps its
                                    // local Z here.
                                    XYZ p = TELRETIAGeometryRvt.TransformSinglePt2Local(arc.Center, m_transform);
                                    elem.rvtCenterPoint = p;
                                    elem.radius = arc.Radius;
                                    elem.Length = arc.Length;
                                    elem.sideOrient = GetOrientSetionArc(arc);

                                    // This runs after the frame and the points are set; it gets
                                    // the tessellated geometry and the original geometry frame.
                                    SetGeometryStartEnd(gElem, transformGlobalGeom);

                                    return elem;
                                }

                            }
                            else
                            {
                                // The five-argument overload picks index 2 and reduces it to the
                                // middle profile.
                                XYZArray section = GetSectionListForSolid(lstFaces, m_Box, transformGlobalGeom, isNotSlanted, geoOptions);
                                // The same three-point and creation test as the arc branch
                                // applies. A failure reaches the final return null.
                                if (section.Size > 2 && CreateGeomSection(section, TELRETIASectionTypeCut.BASE))
                                {
                                    CreateRealPoint2Global(lstCurves, transformGlobalGeom);
                                    m_transform = CreateTransform(transformGlobalGeom);

                                    m_sectionBase.transformFace = ReplaceTransformAixsZ(m_sectionBase.transformFace);
                                    m_sectionBase.transformFace = ReplaceTransformAixsX(m_sectionBase.transformFace);

                                    m_Box = Transform2Local(m_Box, transformGlobalGeom, m_transform);
                                    m_EndPoint = Transform2Local(m_EndPoint, m_transform);
                                    m_StartPoint = Transform2Local(m_StartPoint, m_transform);

                                    SetGeometryStartEnd(gElem, transformGlobalGeom);

                                    // Curve types other than IS_LINE return the beam itself rather
                                    // than a wrapper.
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
                return null;
            }

            /// <summary>
            /// Analytical profile path. Unlike the solid path, the box is computed only after the
            /// frame, face and curve checks pass. The section comes from the swept profile instead
            /// of the solid faces. The arc test comes after the section is created, so an arc beam
            /// here still gets the profile section.
            /// </summary>
            private TELRETIAElement RunMain(Options geoOptions, Autodesk.Revit.DB.Structure.AnalyticalModelSweptProfile aprofile, bool originalGeometry)
            {
                GeometryElement gElem = get_Geometry(geoOptions, true);
                GeometryElement gElemNonTess = get_Geometry(geoOptions, false);
                
                // This checks the non-tessellated element for null, as the count below walks it.
                if ((GeometryObject)null != gElemNonTess)
                {
                    int number = 0;
                    foreach (GeometryObject geomObj in gElemNonTess)
                    {
                        number++;
                    }
                    if (number != 0)
                    {
                        bool isNotSlanted = false;
                        TransformRvt transformGlobalGeom = null;
                        List<Face[]> lstFaces = new List<Face[]>();
                        List<Curve> lstCurves = new List<Curve>();

                        if (originalGeometry)
                        {
                            m_typeCurveObj = GetOriginalGeomElement(gElemNonTess, gElem, lstCurves, lstFaces, ref transformGlobalGeom, ref isNotSlanted, true);
                        }
                        else
                        {
                            m_typeCurveObj = GetGeomElement(gElemNonTess, lstCurves, lstFaces, ref transformGlobalGeom, ref isNotSlanted, true);
                        }
                        if (transformGlobalGeom != null && lstFaces.Count != 0 && lstCurves.Count != 0)
                        {
                            if (isNotSlanted)
                            {
                                m_Box = GetBox(lstFaces);
                            }
                            else
                            {
                                m_Box = GetBox(lstFaces, transformGlobalGeom);
                            }
                            // An empty result, when no profile is read, fails the Size > 2 test,
                            // and the method returns null.
                            XYZArray section = GetSectionForProfile(aprofile, transformGlobalGeom, geoOptions);
                            if (section.Size > 2 && CreateGeomSection(section, TELRETIASectionTypeCut.BASE))
                            {
                                // The axis comes from the analytical driving curve rather than
                                // from the solid's curves.
                                CreateRealPoint2Global(aprofile, transformGlobalGeom);
                                // This must follow CreateRealPoint2Global, because the origin's Y
                                // is derived from m_StartPoint.
                                m_transform = CreateTransform(transformGlobalGeom, aprofile);

                                m_sectionBase.transformFace = ReplaceTransformAixsZ(m_sectionBase.transformFace);
                                m_sectionBase.transformFace = ReplaceTransformAixsX(m_sectionBase.transformFace);

                                m_Box = Transform2Local(m_Box, transformGlobalGeom, m_transform);
                                m_EndPoint = Transform2Local(m_EndPoint, m_transform);
                                m_StartPoint = Transform2Local(m_StartPoint, m_transform);

                                // Here SetGeometryStartEnd runs before the arc element is built,
                                // whereas the solid path calls it just before returning.
                                SetGeometryStartEnd(gElem, transformGlobalGeom);

                                // The curve type was read from the solid geometry, not from the
                                // analytical profile.
                                if (m_typeCurveObj == TELRETIACurveType.IS_ARC)
                                {
                                    Arc arc = GetArc(lstCurves);
                                    TELRETIAElementArc elem = new TELRETIAElementArc(this);
                                    // This does the same conversion as TransformSinglePt2Local,
                                    // and the centre keeps its local Z.
                                    XYZ p = Transform2Local(arc.Center, m_transform);
                                    elem.rvtCenterPoint = p;
                                    elem.radius = arc.Radius;
                                    elem.Length = arc.Length;
                                    elem.sideOrient = GetOrientSetionArc(arc);
                                    return elem;
                                }
                                else if (m_typeCurveObj == TELRETIACurveType.IS_LINE)
                                {
                                    return new TELRETIAElementLine(this);
                                }
                                return this;

                            }
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// The result depends only on the profile read from aprofile. A null profile gives an
            /// empty array.
            /// </summary>
            private XYZArray GetSectionForProfile(AnalyticalModelSweptProfile aprofile, TransformRvt transform, Options geoOptions)
            {
                Profile curveLoops = aprofile.GetSweptProfile();
                if ((GeometryObject)null != curveLoops)
                {
                    XYZArray section = GetSectionForProfile(curveLoops);
                    return section;
                }
                else
                {
                    return new XYZArray();
                }
            }

            /// <summary>
            /// Hides the inherited four-argument arc overload and calls it explicitly through base.
            /// Of the returned list only index 2 is kept. A list shorter than three gives an empty
            /// array, which RunMain rejects.
            /// </summary>
            private XYZArray GetSectionListForSolid(List<Face[]> faces, Arc arc, TransformRvt transform, bool localCoord)
            {
                List<XYZArray> lst = base.GetSectionListForSolid(faces, arc, transform, localCoord);
                if (lst.Count >= 3)
                {
                    // Arc beams also use section index 2, passed through GetMiddleProfile for
                    // ordering.
                    return GetMiddleProfile(lst[2]);
                }
                return new XYZArray();
            }

            /// <summary>
            /// The four-argument call below resolves to the inherited box overload, because this
            /// class declares only this five-argument one for a box, so it does not recurse.
            /// geoOptions plays no part in the result.
            /// </summary>
            private XYZArray GetSectionListForSolid(List<Face[]> faces, XYZArray boxLoc, 
                TransformRvt transform, bool localCoord, Options geoOptions)
            {
                List<XYZArray> lst = GetSectionListForSolid(faces, boxLoc, transform, localCoord);
                if (lst.Count >= 3)
                {
                    return GetMiddleProfile(lst[2]);
                }
                return new XYZArray();
            }

            /// <summary>
            /// Reads the input as coordinates in oldTransf, lifts them to global, then expresses
            /// them in newTransf. Example: with equal bases and the new origin 2 further along X, a
            /// point (5,1,0) in the old frame becomes (3,1,0).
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
            /// Projects both curve endpoints onto local X (Y = Z = 0), so the axis runs along the
            /// frame's X axis through its origin.
            /// </summary>
            private void CreateRealPoint2Global(List<Curve> drivingLine, TransformRvt transform)
            {
                // The start is the first curve's start and the end is the last curve's end, so
                // consecutive curves are treated as one run. An empty list would throw, which the
                // callers prevent with their Count checks.
                XYZ startP = drivingLine[0].get_EndPoint(0);
                XYZ endP = drivingLine[drivingLine.Count - 1].get_EndPoint(1);
                XYZ start = TELRETIAGeometryRvt.TransformSinglePt2Local(startP, transform);
                XYZ end = TELRETIAGeometryRvt.TransformSinglePt2Local(endP, transform);
                // Example: a local end at (6, 0.2, -0.1) becomes (6, 0, 0) before it goes back to
                // global.
                start = new XYZ(start.X, 0, 0);
                end = new XYZ(end.X, 0, 0);
                startP = start;
                endP = end;     
                m_StartPoint = TELRETIAGeometryRvt.TransformSinglePt2Global(startP, transform);
                m_EndPoint = TELRETIAGeometryRvt.TransformSinglePt2Global(endP, transform);
            }

            /// <summary>
            /// Like the curve overload, but it keeps local Z, so a beam set off vertically keeps
            /// its height.
            /// </summary>
            private void CreateRealPoint2Global(AnalyticalModelSweptProfile aprofile, TransformRvt transform)
            {
                // The analytical driving curve's own ends are used. For example, local (4, 0.3,
                // 0.5) becomes (4, 0, 0.5).
                Curve curve = aprofile.GetDrivingCurve();
                XYZ startP = curve.get_EndPoint(0);
                XYZ endP = curve.get_EndPoint(1);
                XYZ start = TELRETIAGeometryRvt.TransformSinglePt2Local(startP, transform);
                XYZ end = TELRETIAGeometryRvt.TransformSinglePt2Local(endP, transform);
                start = new XYZ(start.X, 0, start.Z);
                end = new XYZ(end.X, 0, end.Z); 
                startP = start;
                endP = end;
                m_StartPoint = TELRETIAGeometryRvt.TransformSinglePt2Global(startP, transform);
                m_EndPoint = TELRETIAGeometryRvt.TransformSinglePt2Global(endP, transform);
            }

            /// <summary>
            /// Origin is the start point dropped to local Z = 0 and taken back to global; the basis
            /// is copied unchanged.
            /// </summary>
            private TransformRvt CreateTransform(TransformRvt transform)
            {
                // Example: after the curve projection m_StartPoint is local (1, 0, 0), so the
                // origin is that same point. With the same basis, the start becomes (0,0,0) in the
                // new frame, and an end at local X 7 becomes (6,0,0).
                XYZ pt = TELRETIAGeometryRvt.TransformSinglePt2Local(m_StartPoint, transform);
                pt = new XYZ(pt.X, pt.Y, 0);
                XYZ p1 = TELRETIAGeometryRvt.TransformSinglePt2Global(pt, transform);
                TransformRvt transf = new TransformRvt();
                transf.BasisX = transform.BasisX;
                transf.BasisY = transform.BasisY;
                transf.BasisZ = transform.BasisZ;
                transf.Origin = p1;
                return transf;    
            }

            /// <summary>
            /// Origin takes X and Z from the driving curve start and Y from the projected start
            /// point.
            /// </summary>
            private TransformRvt CreateTransform(TransformRvt transform, AnalyticalModelSweptProfile aprofile)
            {
                // X and Z come straight from the global driving curve start, and Y from the global
                // projected start point, so the origin mixes the two sources by global axis.
                Curve curve = aprofile.GetDrivingCurve();
                XYZ startP = curve.get_EndPoint(0);
                XYZ pt = TELRETIAGeometryRvt.TransformSinglePt2Local(m_StartPoint, transform);
                pt = new XYZ(pt.X, pt.Y, 0);
                XYZ p1 = TELRETIAGeometryRvt.TransformSinglePt2Global(pt, transform);
                p1 = new XYZ(startP.X, p1.Y, startP.Z);
                TransformRvt transf = new TransformRvt();
                transf.BasisX = transform.BasisX;
                transf.BasisY = transform.BasisY;
                transf.BasisZ = transform.BasisZ;
                transf.Origin = p1;
                return transf;
            }

            /// <summary>
            /// Metoda vraci prurezy v polovine vysky sekce z corbeamu
            /// </summary>
            private XYZArray GetMiddleProfile(XYZArray MianFace)
            {
                // Copies the points through AddPt into a new loop, then orients it clockwise and
                // orders it by its bounding box; the input array is only read. Fewer than three
                // points give an empty loop, which the callers reject with their Size > 2 test.
                XYZArray ptLoop = new XYZArray();
                if (MianFace.Size >= 3)
                {
                    for (int i = 0; i < MianFace.Size; i++)
                    {
                        XYZ pt1 = MianFace[i];
                        AddPt(pt1, ptLoop);
                    }
                    OrientSectionClockWise(ptLoop);
                    OrderSectionDueToBoundingBox(ptLoop);
                }
                return ptLoop;
            }
        }
    }
}
