/*
 * Re-expresses an already analysed TELRETIAElement in another coordinate system. ConvertModel
 * first copies the source element's fields into this converter and derives a reference transform
 * for the section faces. It then maps the end points and box from the element's own transform into
 * the new one through global coordinates, and rebases each section's face transform. The result is
 * wrapped as a line or arc element according to the source curve type, and the new transform is
 * installed last.
 */
using Autodesk.Revit.DB;
using TELRETIA.Common.Geometry;

namespace TELRETIA.Common.Revit.Geometry
{
    public partial class TELRETIAAnalyseElement
    {
        private class TELRETIAConvert : TELRETIAElement
        {
            #region Constructors

            /// <summary>
            /// Built with no element or document; all state arrives through SetMe.
            /// </summary>
            public TELRETIAConvert()
                : base(null, null)
            {
            }

            #endregion

            /// <summary>
            /// Konvertuje telretiaElement do daného tranformu.
            /// Pokud je daný převáděný element křivkový, tak také body na ose jsou převedeny
            /// </summary>
            public TELRETIAElement ConvertModel(TELRETIAElement telretiaElem, TransformRvt transform)
            {
                // Field values come from telretiaElem, so the section objects are shared and their face
                // transforms are changed on the caller's element too.
                SetMe = telretiaElem;
                // CreateTransform and the point conversions read m_transform, so they must run
                // while it still holds the source transform. m_transform is replaced only in the
                // branches below.
                TransformRvt tr = CreateTransform(telretiaElem, transform);
                this.m_EndPoint = TransformToNewCoordinate(m_EndPoint, transform);
                this.m_StartPoint = TransformToNewCoordinate(m_StartPoint, transform);
                this.m_Box = TransformToNewCoordinate(this.m_Box, transform);
                if (this.m_sectionTop != null)
                {
                    this.m_sectionTop.transformFace = TransformFaceSection(m_sectionTop.transformFace, tr, transform);
                }
                if (this.m_sectionBase != null)
                {
                    this.m_sectionBase.transformFace = TransformFaceSection(m_sectionBase.transformFace, tr, transform);
                }
                if (this.m_sectionLong != null)
                {
                    this.m_sectionLong.transformFace = TransformFaceSection(m_sectionLong.transformFace, tr, transform);
                }
                if (this.m_sectionWidth != null)
                {
                    this.m_sectionWidth.transformFace = TransformFaceSection(m_sectionWidth.transformFace, tr, transform);
                }
                if (telretiaElem.typeCurveObj == TELRETIACurveType.IS_LINE)
                {
                    this.m_transform = transform;
                    TELRETIAElementLine newLine = new TELRETIAElementLine(this);
                    return newLine;
                }
                else if (telretiaElem.typeCurveObj == TELRETIACurveType.IS_ARC)
                {
                    // The cast throws if an element marked IS_ARC is not a TELRETIAElementArc.
                    // Only length and centre are set explicitly on the new arc.
                    TELRETIAElementArc arc = (TELRETIAElementArc)telretiaElem;
                    XYZ pt = TransformToNewCoordinate(arc.rvtCenterPoint, transform);
                    this.m_transform = transform;
                    TELRETIAElementArc newArc = new TELRETIAElementArc(this);
                    newArc.Length = arc.Length;
                    newArc.rvtCenterPoint = pt;
                    return newArc;
                }
                else if (telretiaElem.typeCurveObj == TELRETIACurveType.IS_OTHER)
                {
                    this.m_transform = transform;
                    return this;
                }
                // Elements with any other curve type give null.
                return null;
            }

            /// <summary>
            /// Nastavuje hodnoty do TELRETIAConvert v případě pokud je daný element TELRETIAConvert a chceme ho benzoutoho
            /// konvertovat
            /// </summary>
            private TELRETIAElement SetMe
            {
                // References are copied, so the converter and the source element start out sharing
                // box, points, transform and sections.
                set
                {
                    this.m_Box = value.rvtBox;
                    this.m_EndPoint = value.rvtEndPoint;
                    this.m_StartPoint = value.rvtStartPoint;
                    this.m_transform = value.rvtTransform;
                    this.m_sectionBase = value.sectionBase;
                    this.m_sectionLong = value.sectionLong;
                    this.m_sectionTop = value.sectionTop;
                    this.m_sectionWidth = value.sectionWidth;
                    this.m_familyInst = value.familyInst;
                    this.m_typeCurveObj = value.typeCurveObj;
                    this.m_typeElement = value.typeElement;
                    this.m_typeElement = value.typeElement;
                }
            }

            /// <summary>
            /// Z daného transform vráti nový na základě jeho natočení k menu x
            /// </summary>
            private TransformRvt CreateTransform(TELRETIAElement telretiaElem, TransformRvt transform)
            {
                // If the new X axis already points along the current one, the new bases are
                // combined with the current origin. For arcs, the angles of the start and end
                // radii are measured from X, and negative angles get 360° added when sideOrient is
                // set. The current X axis is then rotated by angle − angle2 − 180°; for example,
                // 90° and 0° give −90°. If the rotated axis matches, the origin moves to the end
                // point in global coordinates; otherwise the current transform is returned.
                XYZ baseX = transform.BasisX;
                XYZ basis = m_transform.BasisX;
                if (GetTheSameDirectionVector(baseX, basis))
                {
                    return GetTheSameTransform(transform);
                }

                if (telretiaElem.typeCurveObj == TELRETIACurveType.IS_ARC)
                {
                    TELRETIAElementArc arc = telretiaElem as TELRETIAElementArc;
                    XYZ center = TELRETIAGeometryRvt.TransformSinglePt2Global(arc.rvtCenterPoint, m_transform);
                    XYZ pt1 = TELRETIAGeometryRvt.TransformSinglePt2Global(arc.rvtStartPoint, m_transform);
                    XYZ pt2 = TELRETIAGeometryRvt.TransformSinglePt2Global(arc.rvtEndPoint, m_transform);
                    double angle = TELRETIAGeometryRvt.AngleBetweenX(center, pt1);
                    double angle2 = TELRETIAGeometryRvt.AngleBetweenX(center, pt2);

                    if (arc.sideOrient)
                    {
                        if (angle < 0)
                        {
                            angle += TELRETIAGeometryRvt.DegreeToRad * 360;
                        }
                        if (angle2 < 0)
                        {
                            angle2 += TELRETIAGeometryRvt.DegreeToRad * 360;
                        }
                    }

                    angle = angle - angle2 - TELRETIAGeometryRvt.DegreeToRad * 180;
                    basis = TELRETIAGeometryRvt.RotateXYClockwise(m_transform.BasisX, angle);
                    if (GetTheSameDirectionVector(baseX, basis))
                    {
                        TransformRvt transf = GetTheSameTransform(transform);
                        transf.Origin = TELRETIAGeometryRvt.TransformSinglePt2Global(m_EndPoint, m_transform);
                        return transf;
                    }
                }

                return m_transform;
            }

            private TransformRvt GetTheSameTransform(TransformRvt transform)
            {
                TransformRvt new_transform = new TransformRvt();
                new_transform.BasisX = XYZExt.Clone(transform.BasisX);
                new_transform.BasisY = XYZExt.Clone(transform.BasisY);
                new_transform.BasisZ = XYZExt.Clone(transform.BasisZ);
                new_transform.Origin = XYZExt.Clone(m_transform.Origin);
                return new_transform;
            }

            /// <summary>
            /// Metoda vraci TRUE, pokud dva vektory maji stejny smer 
            /// </summary>
            private bool GetTheSameDirectionVector(XYZ Vect1, XYZ Vect2)
            {
                // For unit vectors this accepts angles up to about 0.81°, since the cosine must
                // exceed 0.9999. Opposite directions, with a dot product of −1, never match.
                double value = TELRETIAGeometryRvt.DotProduct(Vect1, Vect2);
                if ((1 - value) < 0.0001)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Tranformuje souradnice. Nejedna se o transform elementu, ale o transformaci souradnou nove vytvoreneho
            /// transforu vvuci puvodnimu(coz je m_transform v tomto elmenu)
            /// </summary>
            private XYZ TransformToNewCoordinate(XYZ pt, TransformRvt transformNew)
            {
                // The point goes from the element frame (m_transform) to global coordinates, then
                // into transformNew.
                pt = TELRETIAGeometryRvt.TransformSinglePt2Global(pt, m_transform);
                return TELRETIAGeometryRvt.TransformSinglePt2Local(pt, transformNew);
            }

            private XYZArray TransformToNewCoordinate(XYZArray ptArray, TransformRvt transformNew)
            {
                ptArray = TELRETIAGeometryRvt.TransformManyPt2Global(ptArray, m_transform);
                return TELRETIAGeometryRvt.TransformManyPt2Local(ptArray, transformNew);
            }

            /// <summary>
            /// Metoda prevadi v TransformFace - DELAT POZOR NA ARC
            /// </summary>
            private TransformRvt TransformFaceSection(TransformRvt transformFace, TransformRvt transformOld, TransformRvt transformNew)
            {
                // Basis vectors are mapped as directions and the origin as a point, each from
                // transformOld through global coordinates into transformNew.
                TransformRvt newFaceTranf = new TransformRvt();
                XYZ vecX = TELRETIAGeometryRvt.TransformVector2Global(transformFace.BasisX, transformOld);
                XYZ vecY = TELRETIAGeometryRvt.TransformVector2Global(transformFace.BasisY, transformOld);
                XYZ vecZ = TELRETIAGeometryRvt.TransformVector2Global(transformFace.BasisZ, transformOld);
                newFaceTranf.BasisX = TELRETIAGeometryRvt.TransformVector2Local(vecX, transformNew);
                newFaceTranf.BasisY = TELRETIAGeometryRvt.TransformVector2Local(vecY, transformNew);
                newFaceTranf.BasisZ = TELRETIAGeometryRvt.TransformVector2Local(vecZ, transformNew);
                newFaceTranf.Origin = TELRETIAGeometryRvt.TransformSinglePt2Global(transformFace.Origin, transformOld);
                newFaceTranf.Origin = TELRETIAGeometryRvt.TransformSinglePt2Local(newFaceTranf.Origin, transformNew);
                return newFaceTranf;
            }
        }
    }
}
