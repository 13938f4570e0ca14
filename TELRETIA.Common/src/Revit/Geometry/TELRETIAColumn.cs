/*
 * Builds a TELRETIAElement for a structural column from either the section cut from its solid
 * faces or the swept profile of its analytical model. RunModel reads the analytical profile,
 * unless original geometry is requested, and hands control to one of two RunMain variants. Both
 * variants collect curves and faces through base-class helpers and build the section. They then
 * fix start and end points, create the local transform, and move box and points into it, in that
 * order. Slanted columns keep their real end points, while upright ones get a vertical axis
 * rebuilt from the box height.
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
        /// The slanted flag is set in RunModel and decides how the end points and the transform
        /// origin are derived.
        /// </summary>
        private class TELRETIAColumn : TELRETIAElement
        {
            private bool slanted;

            #region Constructor

            public TELRETIAColumn(Element familyInst, Document doc)
                : base(familyInst, doc)
            {
                m_typeElement = TELRETIAElementType.COLUMN;
                slanted = false;
            }

            #endregion

            public TELRETIAElement RunModel(Options geoOptions, FamilyInstance fInstance, TELRETIAAnalizeType analizeType, bool originalGeometry)
            {
                return RunModel(geoOptions, fInstance, analizeType, false, originalGeometry);
            }

            /// <summary>
            /// Exceptions from GetSweptProfile are swallowed, which leaves aprofile null so the
            /// solid-based path runs. skipAnalyticalProfile forces that path too.
            /// </summary>
            public TELRETIAElement RunModel(Options geoOptions, FamilyInstance fInstance, TELRETIAAnalizeType analizeType, bool skipAnalyticalProfile, bool originalGeometry)
            {
                m_anlizeType = analizeType;
                slanted = fInstance.IsSlantedColumn;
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
            /// Solid-based path. The non-tessellated geometry feeds curve and face extraction, and
            /// the tessellated geometry goes to SetGeometryStartEnd and, with original geometry, to
            /// the extraction as well. It returns null when there is no geometry, no transform, no
            /// curves or no faces. It also returns null when the section has at most two points or
            /// CreateGeomSection rejects it.
            /// </summary>
            private TELRETIAElement RunMain(Options geoOptions, bool originalGeometry)
            {
                GeometryElement gElem = get_Geometry(geoOptions, false);
                GeometryElement gElemTess = get_Geometry(geoOptions, true);
                if ((GeometryObject)null != gElem)
                {
                    // Objects are counted only to reject an empty geometry element.
                    int number = 0;
                    foreach (GeometryObject geomObj in gElem)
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
                            m_typeCurveObj = GetOriginalGeomElement(gElem, gElemTess, lstCurves, lstFaces, ref transformGlobalGeom, ref isNotSlanted, true);
                        }
                        else
                        {
                            m_typeCurveObj = GetGeomElement(gElem, lstCurves, lstFaces, ref transformGlobalGeom, ref isNotSlanted, true);
                        }
                        if (transformGlobalGeom != null && lstCurves.Count != 0 && lstFaces.Count != 0)
                        {
                            // isNotSlanted comes from the extraction helpers. When it is set, the
                            // box is taken from the faces as they are; otherwise it is taken
                            // relative to transformGlobalGeom.
                            if (isNotSlanted)
                            {
                                m_Box = GetBox(lstFaces);
                            }
                            else
                            {
                                m_Box = GetBox(lstFaces, transformGlobalGeom);
                            }
                            if (m_typeCurveObj == TELRETIACurveType.IS_ARC)
                            {
                                // Arc columns use the third section array and carry centre,
                                // radius, length and side orientation on a TELRETIAElementArc.
                                Arc arc = GetArc(lstCurves);
                                XYZArray section = GetSectionListForSolid(lstFaces, arc, transformGlobalGeom, isNotSlanted);                          
                                
                                if (section.Size > 2 &&  CreateGeomSection(section, TELRETIASectionTypeCut.BASE))
                                {
                                    // CreateRealPoint2Global must run before CreateTransform,
                                    // which reads m_StartPoint.Z for the origin. The box is then
                                    // moved from the geometry frame into the new frame, and the
                                    // end points from global coordinates into it.
                                    CreateRealPoint2Global(lstCurves, m_Box, section, transformGlobalGeom);
                                    m_transform = CreateTransform(transformGlobalGeom);
                                    m_Box = Transform2Local(m_Box, transformGlobalGeom, m_transform);
                                    m_EndPoint = Transform2Local(m_EndPoint, m_transform);
                                    m_StartPoint = Transform2Local(m_StartPoint, m_transform);

                                    TELRETIAElementArc elem = new TELRETIAElementArc(this);
                                    elem.rvtCenterPoint = Transform2Local(arc.Center, m_transform);
                                    elem.radius = arc.Radius;
                                    elem.Length = arc.Length;
                                    elem.sideOrient = GetOrientSetionArc(arc);

                                    SetGeometryStartEnd(gElemTess, transformGlobalGeom);
                                    return elem;
                                }                               
                            }
                            else
                            { 
                                XYZArray section = GetSectionListForSolid(lstFaces, m_Box, transformGlobalGeom, isNotSlanted);
                                if (section.Size > 2 && CreateGeomSection(section, TELRETIASectionTypeCut.BASE))
                                {
                                    CreateRealPoint2Global(lstCurves, m_Box, section, transformGlobalGeom);
                                    m_transform = CreateTransform(transformGlobalGeom);
                                    m_Box = Transform2Local(m_Box, transformGlobalGeom, m_transform);
                                    m_EndPoint = Transform2Local(m_EndPoint, m_transform);
                                    m_StartPoint = Transform2Local(m_StartPoint, m_transform);

                                    SetGeometryStartEnd(gElemTess, transformGlobalGeom);

                                    // Line columns are wrapped in TELRETIAElementLine; any other
                                    // curve type returns this analyser itself.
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
            /// Analytical-profile path. It uses the same extraction, but the section comes from the
            /// swept profile curves and must have more than two points before the box is built. Arc
            /// handling comes after the section is accepted, and it reuses the profile-based
            /// section.
            /// </summary>
            private TELRETIAElement RunMain(Options geoOptions, AnalyticalModelSweptProfile aprofile, bool originalGeometry)
            {
                GeometryElement gElem = get_Geometry(geoOptions, true);
                GeometryElement gElemNonTess = get_Geometry(geoOptions, false);
                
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
                        if (transformGlobalGeom != null && lstCurves.Count != 0 && lstFaces.Count != 0)
                        {
                            XYZArray section = GetSectionForProfile(aprofile);
                            if (section.Size > 2)
                            {
                                if (isNotSlanted)
                                {
                                    m_Box = GetBox(lstFaces);
                                }
                                else
                                {
                                    m_Box = GetBox(lstFaces, transformGlobalGeom);
                                }
                                if (CreateGeomSection(section, TELRETIASectionTypeCut.BASE))
                                {
                                    CreateRealPoint2Global(lstCurves, m_Box, section, transformGlobalGeom);
                                    m_transform = CreateTransform(transformGlobalGeom);
                                    m_Box = Transform2Local(m_Box, transformGlobalGeom, m_transform);
                                    m_EndPoint = Transform2Local(m_EndPoint, m_transform);
                                    m_StartPoint = Transform2Local(m_StartPoint, m_transform);
                                    // In this variant gElem holds the tessellated geometry, so
                                    // SetGeometryStartEnd again receives tessellated data.
                                    SetGeometryStartEnd(gElem, transformGlobalGeom);
                                    if (m_typeCurveObj == TELRETIACurveType.IS_ARC)
                                    {
                                        Arc arc = GetArc(lstCurves);
                                        TELRETIAElementArc elem = new TELRETIAElementArc(this);
                                        elem.rvtCenterPoint = Transform2Local(arc.Center, m_transform);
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
                }
                return null;
            }

            /// <summary>
            /// A null profile yields an empty array, which callers reject through their Size &gt; 2
            /// check.
            /// </summary>
            private XYZArray GetSectionForProfile(AnalyticalModelSweptProfile aprofile)
            {
                Autodesk.Revit.DB.Profile curveLoops = aprofile.GetSweptProfile();
                if ((GeometryObject)null != curveLoops)
                {
                    return base.GetSectionForProfile(curveLoops);
                }
                else
                {
                    return new XYZArray();
                }
            }

            /// <summary>
            /// The base helper must return at least three section arrays. The arc overload uses the
            /// third (index 2), and fewer arrays give an empty section.
            /// </summary>
            private XYZArray GetSectionListForSolid(List<Face[]> faces, Arc arc, TransformRvt transform, bool localCoord)
            {
                List<XYZArray> lst = base.GetSectionListForSolid(faces, arc, transform, localCoord);
                if (lst.Count >= 3)
                {
                    return lst[2];
                }
                return new XYZArray();
            }

            /// <summary>
            /// The box overload takes the first of at least three arrays and otherwise returns an
            /// empty section.
            /// </summary>
            private XYZArray GetSectionListForSolid(List<Face[]> faces, XYZArray boxLoc, TransformRvt transform, bool localCoord)
            {
                List<XYZArray> lst = base.GetSectionListForSolid(faces, boxLoc, transform, localCoord);
                if (lst.Count >= 3)
                {
                    return lst[0];
                }
                return new XYZArray();
            }

            /// <summary>
            /// Maps points out of oldTransf into global coordinates, then into the local frame of
            /// newTransf.
            /// </summary>
            private XYZArray Transform2Local(XYZArray array, TransformRvt oldTransf, TransformRvt newTransf)
            {
                XYZArray section = TELRETIAGeometryRvt.TransformManyPt2Global(array, oldTransf);
                section = TELRETIAGeometryRvt.TransformManyPt2Local(section, newTransf);
                return section;
            }           

            private XYZ Transform2Local(XYZ pt, TransformRvt newTransf)
            {
                return TELRETIAGeometryRvt.TransformSinglePt2Local(pt, newTransf);
            }

            /// <summary>
            /// Start comes from the first curve's start and end from the last curve's end. For
            /// upright columns p points from the lower end to the upper one. Slanted columns swap
            /// the ends when the last end is not higher, so m_StartPoint is the lower one. With a
            /// two-point box, upright columns are rebuilt with start at the box bottom Z and end at
            /// start plus the box height along p. Example: box Z 0 to 3 with vertical p gives start
            /// (x, y, 0) and end (x, y, 3).
            /// </summary>
            private void CreateRealPoint2Global(List<Curve> drivingLine, XYZArray boxLoc, XYZArray section, TransformRvt transform)
            {
                XYZ p;
                XYZ startP = XYZExt.Clone(drivingLine[0].get_EndPoint(0));
                XYZ endP = XYZExt.Clone(drivingLine[drivingLine.Count - 1].get_EndPoint(1));
                
                if (endP.Z > startP.Z)
                {
                    p = TELRETIAGeometryRvt.Subtract(endP, startP);
                }
                else
                {
                    if (slanted)
                    {
                        XYZ temp = startP;
                        startP = endP;
                        endP = temp;
                    }
                    p = TELRETIAGeometryRvt.Subtract(startP, endP);
                }
                if (!slanted && boxLoc.Size == 2)
                {
                    double delta = boxLoc[1].Z - boxLoc[0].Z;
                    startP = new XYZ(startP.X, startP.Y, boxLoc[0].Z);
                    endP = TELRETIAGeometryRvt.Multiply(TELRETIAGeometryRvt.GetUnitVector(p), delta);
                    endP = TELRETIAGeometryRvt.Add(startP, endP);
                }

                m_StartPoint = startP;
                m_EndPoint = endP;
            }

            /// <summary>
            /// Keeps the geometry bases. Upright columns get the origin moved to m_StartPoint.Z at
            /// the same XY, and slanted columns keep the original origin.
            /// </summary>
            private TransformRvt CreateTransform(TransformRvt transform)
            {
                XYZ pt = m_StartPoint;
                TransformRvt transf = new TransformRvt(transform);
                transf.BasisX = transform.BasisX;
                transf.BasisY = transform.BasisY;
                transf.BasisZ = transform.BasisZ;
                if (!slanted)
                {
                    transf.Origin = new XYZ(transform.Origin.X, transform.Origin.Y, pt.Z);
                }
                return transf;    
            }

            /// <summary>
            /// For point-located columns a vertical line is built at the location XY. startPoint
            /// uses topOffset, which holds base level elevation plus base offset, and endPoint uses
            /// baseOffset, which holds top level elevation plus top offset. The line is added only
            /// when it is longer than EpsilonLength, but IS_LINE is returned either way. Other
            /// location kinds fall back to the base implementation.
            /// </summary>
            protected override TELRETIACurveType GetDrivingCurveLocationBased(Element element, List<Curve> curves)
            {
                Location location = element.Location;
                LocationPoint locPoint = location as LocationPoint;

                if (locPoint != null)
                {
                    Parameter baseOffsetParam = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                    Parameter topOffsetParam = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);

                    Parameter baseLevelParam = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                    Parameter topLevelParam = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);

                    ElementId levelBaseIdentity = baseLevelParam.AsElementId();
                    ElementId levelTopIdentity = topLevelParam.AsElementId();

                    Element levelBaseElement = m_Document.GetElement(levelBaseIdentity);
                    Level levelBase = levelBaseElement as Level;

                    Element levelTopElement = m_Document.GetElement(levelTopIdentity);
                    Level levelTop = levelTopElement as Level;

                    double baseOffset = levelTop.ProjectElevation + topOffsetParam.AsDouble();
                    double topOffset = levelBase.ProjectElevation + baseOffsetParam.AsDouble();
                    
                    XYZ startPoint = new XYZ(locPoint.Point.X, locPoint.Point.Y, topOffset);
                    XYZ endPoint = new XYZ(locPoint.Point.X, locPoint.Point.Y, baseOffset);
                    REXxyz delta = TELRETIAGeometry.Subtract(new REXxyz(endPoint.X, endPoint.Y, endPoint.Z), new REXxyz(startPoint.X, startPoint.Y, startPoint.Z));
                    if (TELRETIAGeometry.GetLength(delta) > TELRETIAGeometry.EpsilonLength)
                    {
                        Line lineBound = m_Document.Application.Create.NewLine(startPoint, endPoint, true);
                        curves.Add(lineBound);
                    }

                    return TELRETIACurveType.IS_LINE;
                }
                return base.GetDrivingCurveLocationBased(element, curves);
            }
        }
    }
}
