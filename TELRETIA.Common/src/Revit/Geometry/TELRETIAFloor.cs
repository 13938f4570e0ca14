/*
 * Builds a TELRETIAElement for a floor from its analytical curves and physical solid. RunMain
 * gathers the faces of non-empty solids and derives a transform from the analytical curves. It
 * turns those curves into a closed outline in that frame and snaps each outline edge onto the
 * nearest parallel planar face. The bounding box then fixes a mid-thickness plane for the start
 * and end points, box and points move to the local frame, and the box height is stored as section
 * thickness. Floors without an analytical model, geometry, two curves or a usable outline give
 * null.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using TELRETIA.Common.Geometry;

namespace TELRETIA.Common.Revit.Geometry
{
    public partial class TELRETIAAnalyseElement
    {
        private class TELRETIAFloor : TELRETIAElement
        {
            #region Constructor

            public TELRETIAFloor(Element familyInst, Document doc)
                : base(familyInst, doc)
            {
                m_typeElement = TELRETIAElementType.FLOOR;
            }

            #endregion

            public TELRETIAElement RunModel(Options geoOptions, Floor fInstance, TELRETIAAnalizeType analizeType)
            {
                m_anlizeType = analizeType;
                return RunMain(geoOptions, fInstance);
            }

            /// <summary>
            /// Spousti vytvoreni Floor, vykresli pudorys(bez vsech ukotvenych elementu tj. windows, doors), spocita 
            /// box a  vrati TELRETIAElement
            /// </summary>
            private TELRETIAElement RunMain(Options geoOptions, Floor fInstance)
            {
                AnalyticalModel aModel = fInstance.GetAnalyticalModel();
                GeometryElement gElem = get_Geometry(geoOptions, false);
                // Both the analytical model and the geometry are required.
                if ((object)aModel != null && (GeometryObject)null != gElem)
                {
                    int number = 0;
                    foreach (GeometryObject geomObj in gElem)
                    {
                        number++;
                    }
                    if (number != 0)
                    {
                        List<Face[]> lstFaces = new List<Face[]>();
                        foreach (GeometryObject geomObj in gElem)
                        {
                            Solid solid = geomObj as Solid;
                            // Only solids with volume, faces and edges contribute, and each
                            // solid's faces become one array in lstFaces.
                            if ((GeometryObject)null != solid && solid.Volume != 0d && solid.Faces.Size != 0
                                && solid.Edges.Size != 0)
                            {
                                FaceArray fArray = solid.Faces;
                                Face[] faces = new Face[fArray.Size];
                                for (int i = 0; i < fArray.Size; i++)
                                {
                                    faces[i] = fArray.get_Item(i);
                                }
                                if (faces.Length != 0)
                                {
                                    lstFaces.Add(faces);
                                }
                            }
                        }
                        IList<Curve> lstCurves = aModel.GetCurves(AnalyticalCurveType.ActiveCurves);
                        if (lstCurves.Count >= 2 && lstFaces.Count != 0)
                        {
                            // m_transform is set here and reused for both building the section and
                            // the final local conversion.
                            m_transform = GetTransformFromCurve(lstCurves);
                            XYZArray section = GetSectionFromCurve(lstCurves, lstFaces, m_transform);
                            if (section.Size > 0 && CreateGeomSection(section, TELRETIASectionTypeCut.BASE))
                            {
                                m_Box = GetBox(lstFaces);
                                // Start and end are the box corners with Z moved to mid-height.
                                // For example, box Z 0 to 0.6 gives both points Z 0.3, and the
                                // transform origin is moved to that height before the local
                                // conversion.
                                m_StartPoint = XYZExt.Clone(m_Box[0]);
                                m_EndPoint = XYZExt.Clone(m_Box[1]);
                                m_StartPoint =
                                    new XYZ(m_StartPoint.X, m_StartPoint.Y, m_StartPoint.Z + (m_EndPoint.Z - m_StartPoint.Z) / 2);
                                m_EndPoint = new XYZ(m_EndPoint.X, m_EndPoint.Y, m_StartPoint.Z);
                                m_transform.Origin = new XYZ(m_transform.Origin.X, m_transform.Origin.Y, m_StartPoint.Z);
                                m_Box = TELRETIAGeometryRvt.TransformManyPt2Local(m_Box, m_transform);
                                m_StartPoint = TELRETIAGeometryRvt.TransformSinglePt2Local(m_StartPoint, m_transform);
                                m_EndPoint = TELRETIAGeometryRvt.TransformSinglePt2Local(m_EndPoint, m_transform);
                                // Thickness is the box height in local coordinates, written onto
                                // the base section that CreateGeomSection produced.
                                m_sectionBase.Dimens.tw = m_Box[1].Z - m_Box[0].Z;

                                m_typeCurveObj = TELRETIACurveType.IS_OTHER;
                                return this;
                            }
                        }
                    }
                }
                return null;

            }

            /// <summary>
            /// For each outline edge pt2→pt3, dRef is its in-plane normal: the edge direction
            /// rotated 90° clockwise in XY. Planar faces whose normal is parallel or opposite to
            /// dRef are intersected with the line from pt3 along that normal, and the nearest face
            /// sets the move distance and direction. The edge is shifted by that distance and
            /// re-intersected with its neighbours pt1→pt2 and pt3→pt4 to give new corner points.
            /// </summary>
            private XYZArray GetSectionFromCurve(IList<Curve> curves, List<Face[]> faces, TransformRvt transform)
            {
                XYZArray section = GetSectionFromCurve(curves, transform);
                for (int i = 0; i < section.Size; i++)
                {
                    int n1 = TELRETIAGeometry.GetIndex(section.Size, i - 1);
                    int n2 = TELRETIAGeometry.GetIndex(section.Size, i + 1);
                    int n3 = TELRETIAGeometry.GetIndex(section.Size, i + 2);
                    XYZ pt1 = section[n1];
                    XYZ pt2 = section[i];
                    XYZ pt3 = section[n2];
                    XYZ pt4 = section[n3];
                    XYZ dRef = TELRETIAGeometryRvt.GetUnitVector(TELRETIAGeometryRvt.Subtract(pt3, pt2));
                    dRef = TELRETIAGeometryRvt.RotateXYClockwise(dRef, 90 * TELRETIAGeometryRvt.DegreeToRad);
                    // The large start value ensures the first matching face always wins; dirMove
                    // stays null when no face is parallel.
                    double maxLength = 100000000;
                    XYZ dirMove = null;
                    foreach (Face[] farray in faces)
                    {
                        foreach (Face f in farray)
                        {
                            PlanarFace pf = f as PlanarFace;
                            if ((GeometryObject)null != pf)
                            {
                                XYZ pfNormal = TELRETIAGeometryRvt.TransformVector2Local(pf.Normal, transform);
                                double coef = Math.Abs(TELRETIAGeometryRvt.DotProduct(pfNormal, dRef));
                                if (Math.Abs(coef - 1) < TELRETIAGeometry.EpsilonDouble)
                                {
                                    XYZ pt5 = TELRETIAGeometryRvt.Add(pt3, pfNormal);
                                    // The face plane comes from the first, middle and last
                                    // triangulation vertices, and only faces with more than three
                                    // vertices are used.
                                    XYZArray vertices = new XYZArray(pf.Triangulate().Vertices);
                                    if (vertices.Size > 3)
                                    {
                                        vertices = TELRETIAGeometryRvt.TransformManyPt2Local(vertices, transform);
                                        XYZ pt6 = TELRETIAGeometryRvt.IntersectionFaceAndLine(vertices[0], vertices[vertices.Size / 2], vertices[vertices.Size - 1], pt3, pt5);
                                        double length = TELRETIAGeometryRvt.GetDistance(pt6, pt3);
                                        if (maxLength > length)
                                        {
                                            maxLength = length;
                                            dirMove = pfNormal;
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                    if (dirMove != null && maxLength > TELRETIAGeometry.EpsilonDouble)
                    {
                        XYZ v1 = TELRETIAGeometryRvt.Add(pt2, TELRETIAGeometryRvt.Multiply(dirMove, maxLength));
                        XYZ v2 = TELRETIAGeometryRvt.Add(pt3, TELRETIAGeometryRvt.Multiply(dirMove, maxLength));
                        XYZ movePoint1 = null;
                        XYZ movePoint2 = null;
                        if (TELRETIAGeometryRvt.IsIntersectionLine3D(v1, v2, pt1, pt2, false, out movePoint1))
                        {
                            // Points are replaced in place, so later edges start from corners that
                            // have already moved.
                            section[i] = movePoint1;
                        }
                        if (TELRETIAGeometryRvt.IsIntersectionLine3D(v1, v2, pt3, pt4, false, out movePoint2))
                        {
                            section[n2] = movePoint2;
                        }
                    }

                }
                return section;
            }

            /// <summary>
            /// Tessellates each curve into the local frame and chains the points into loops. A loop
            /// starts at the first point of a curve once the previous loop has closed (a2 == 1).
            /// Otherwise the first point of each following curve is skipped as a repeat of the
            /// previous end, and a point equal to the loop's first point closes the loop. Example:
            /// four lines A-B, B-C, C-D, D-A give the loop A, B, C, D.
            /// </summary>
            private XYZArray GetSectionFromCurve(IList<Curve> curves, TransformRvt transform)
            {
                int a1 = 1;
                int a2 = 1;
                XYZ pt1 = new XYZ();
                XYZArray section = new XYZArray();
                List<XYZArray> section2 = new List<XYZArray>();
                if (curves.Count > 0)
                {
                    foreach (Curve curve in curves)
                    {
                        a1 = 1;
                        XYZArray array = TELRETIAGeometryRvt.TransformManyPt2Local(curve.Tessellate(), transform);
                        for (int i = 0; i < array.Size; i++)
                        {
                            XYZ pt = array[i];

                            if (a1 == 1 && a2 == 1)
                            {
                                XYZArray sectNew = new XYZArray();
                                section2.Add(sectNew);
                                section = sectNew;
                                pt1 = array[i];
                                AddPt(pt, section);
                                a1++;
                            }
                            else if (a1 == 1)
                            {
                                a1++;
                                a2++;
                            }
                            else if (TELRETIAGeometryRvt.PointsAreAlmostEqual(array[i], pt1))
                            {
                                a2 = 1;
                            }
                            else
                            {
                                XYZ ptAdd = new XYZ(pt.X, pt.Y, pt.Z);
                                AddPt(ptAdd, section);
                                a1++;
                                a2++;
                            }
                        }
                    }
                    // Picks the first loop that contains, in XY, every point of all other loops. A
                    // single loop is returned as it is, and no containing loop gives an empty
                    // array.
                    bool IsInside;
                    XYZArray sectionBase = new XYZArray();
                    for (int i = 0; i < section2.Count; i++)
                    {
                        IsInside = true;
                        sectionBase = section2[i];
                        for (a1 = 0; a1 < section2.Count; a1++)
                        {
                            if (a1 != i)
                            {
                                foreach (XYZ pt in section2[a1])
                                {
                                    if (!TELRETIAGeometryRvt.InsideObjectXY(sectionBase, pt))
                                    {
                                        IsInside = false;
                                        break;
                                    }

                                }
                                if (!IsInside)
                                {
                                    break;
                                }

                            }

                        }
                        if (IsInside)
                        {
                            break;
                        }
                        sectionBase = new XYZArray();
                    }
                    return sectionBase;

                }
                return new XYZArray();
            }

            /// <summary>
            /// Vraci transformaci pro beton-Floor. Kdyz je 1 kolmy prurez krivke, pak ten je Vecx 
            /// jestlize krivky srikape, tak tam je nejmensi povolena odchylka na ose x
            /// </summary>
            /// <param name="curves">Zpravidla spodni nebo vrchni kridka posloupnost sreitkovych bodu(polygon)</param>
            private TransformRvt GetTransformFromCurve(IList<Curve> curves)
            {
                // Prefers the first curve whose ends differ in height by more than EpsilonDouble,
                // otherwise the first curve. The caller passes at least two curves.
                for (int i = 0; i < curves.Count; i++)
                {
                    Curve c = curves[i];
                    XYZ pt1 = c.get_EndPoint(0);
                    XYZ pt2 = c.get_EndPoint(1);
                    if (Math.Abs(pt1.Z - pt2.Z) > TELRETIAGeometry.EpsilonDouble)
                    {
                        return CreateTransformFromCurve(c);
                    }
                }
                return CreateTransformFromCurve(curves[0]);
            }
        }
    }
}
