/*
 * Describes a wall-hosted opening from the two corners of its BoundaryRect. The corners, flattened
 * to one height, define the element transform. The box is taken in a frame passed through
 * ReplaceTransformAixsX for walls, and a lengthwise section is built from that box. Openings
 * hosted by anything other than a wall, or whose corners coincide in plan, give null.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using TELRETIA.Common.Geometry;

namespace TELRETIA.Common.Revit.Geometry
{
    public partial class TELRETIAAnalyseElement
    {
        private class TELRETIAOpening : TELRETIAElement
        {
            public TELRETIAOpening(Element familyInst, Document doc)
                : base(familyInst, doc)
            {
                m_typeElement = TELRETIAElementType.OPENING;
            }

            public TELRETIAElement RunModel(Options geoOptions, Opening fInstance, TELRETIAAnalizeType analizeType)
            {
                m_anlizeType = analizeType;
                return RunMain(geoOptions, fInstance);
            }

            private TELRETIAElement RunMain(Options geoOptions, Opening fInstance)
            {
                if (fInstance.BoundaryRect != null && fInstance.BoundaryRect.Count != 0)
                {
                    TELRETIAElementType typElem = TELRETIAElementType.NULL;
                    Wall wall = fInstance.Host as Wall;
                    if (wall != null)
                    {
                        typElem = TELRETIAElementType.WALL;
                    }
                    Floor floor = fInstance.Host as Floor;
                    if (floor != null)
                    {
                        typElem = TELRETIAElementType.FLOOR;
                    }

                    XYZ pt1 = XYZExt.Clone(fInstance.BoundaryRect[0]);
                    XYZ pt2 = XYZExt.Clone(fInstance.BoundaryRect[1]);
                    // pt2 takes pt1's height, so the distance check below measures only the
                    // horizontal extent of the opening.
                    pt2 = new XYZ(pt2.X, pt2.Y, pt1.Z);

                    XYZArray array = new XYZArray();
                    // Stays default-constructed for hosts that are not walls.
                    TransformRvt changeTra = new TransformRvt();
                    AddPt(pt1, array);
                    AddPt(pt2, array);
                    
                    if (TELRETIAGeometryRvt.GetDistance(pt1, pt2) < TELRETIAGeometry.EpsilonDouble)
                    {
                        return null;
                    }
                    m_transform = CreateTransformFromArray(array);
                    if (typElem == TELRETIAElementType.WALL)
                    {
                        changeTra = ReplaceTransformAixsX(m_transform);
                    }

                    // The box is built in changeTra's frame and used for the section, then mapped
                    // back to global coordinates and into m_transform.
                    XYZArray array2 = TELRETIAGeometryRvt.TransformManyPt2Local(fInstance.BoundaryRect, changeTra);
                    m_Box = TELRETIAGeometryRvt.GetBoundaryBox(array2);
                    
                    XYZArray section = GetSectionForBox(m_Box);


                    m_Box = TELRETIAGeometryRvt.TransformManyPt2Global(m_Box, changeTra);
                    m_Box = TELRETIAGeometryRvt.TransformManyPt2Local(m_Box, m_transform);

                    // Only wall hosts pass this check. The long section's face transform is then
                    // passed through ReplaceTransformAixsX, like the element transform was.
                    if (section.Size > 2 && typElem == TELRETIAElementType.WALL && CreateGeomSection(section, TELRETIASectionTypeCut.ALONG))
                    {
                        if (typElem == TELRETIAElementType.WALL)
                        {
                            m_sectionLong.transformFace = ReplaceTransformAixsX(m_sectionLong.transformFace);
                        }

                        m_typeCurveObj = TELRETIACurveType.IS_OTHER;
                        return this;
                    }
                    
                }
                return null;
            }


        }
    }
}
