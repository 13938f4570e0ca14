/*
 * Wraps one Revit element as a triangle mesh in model coordinates. It also keeps two boxes: one
 * aligned with the model axes and one in a local frame chosen from the element's kind (family
 * placement, wall location line, or largest face). The constructor builds the mesh first, then the
 * global box, the frame and the local box, and sets IsOK only when at least one triangle came out.
 * Neighbor queries start from the shared boxes that other code places in BoundBoxes, each listing
 * the elements it holds, and then narrow those candidates by triangle tests or by an enlarged
 * local box. Line queries cut the mesh with a segment and a plane to return the pieces of a line
 * lying inside the element, or build box edge lines in the local frame before moving them to model
 * coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using TELRETIA.Common.Geometry;

/// <summary>
///This class is the BoundBox extension for Revit
/// </summary>
namespace TELRETIA.Common.Revit.Geometry
{
    /// <summary>
    /// Instances read each other's Triangles and Id during neighbor tests. The Triangles of every
    /// instance must therefore stay in model coordinates, and transforming them in place after
    /// construction would break those comparisons.
    /// </summary>
    public class TELRETIABoundBoxRevitElement
    {
        //Is this bound box OK
        public bool IsOK { get; set; }

        //It contains the geometry of the object even the sub components
        internal List<TELRETIATriangle> Triangles { get; set; }

        //The id of the Revit element which creats the bound box object
        public ElementId Id { get; set; }

        //Retrive the Revit element from its saved id under the specific document
        public Element GetElement(Document doc)
        {
            // Looks the saved Id up in the given document on each call; nothing is cached, so the
            // caller must pass the document the element was built from.
            return doc.GetElement(Id);
        }

        //Name of the element
        public string Name { get; private set; }

        //The bound box in Gloabl coordinate system
        public BoundingBoxREXxyz GlobalBoundBox { get; set; }

        //The bound box in Local coordinate system
        public BoundingBoxREXxyz LocalBoundBox { get; set; }

        //The local coordinate system
        public TransformREXxyz TransformationObject { get; set; }

        //For fast trraverse, we save our bounding box
        public List<BoundingBoxREXxyz> BoundBoxes { get; set; }

        public TELRETIABoundBoxRevitElement(Element el, ViewDetailLevel detLevel)
        {
            IsOK = false;
            // BoundBoxes starts empty, so GetPotentialNeighbors and everything built on it find
            // nothing until other code adds the shared boxes this element falls in.
            BoundBoxes = new List<BoundingBoxREXxyz>();

            Id = el.Id;
            // Both boxes are derived from Triangles, so it must be filled before them. The global
            // box is built with no transform and is therefore aligned with the model axes.
            Triangles = BuildGeometry(el, detLevel);
            GlobalBoundBox = GetBoundingBox(Triangles);
            TransformationObject = GetTransformation(el, detLevel);
            // LocalBoundBox needs TransformationObject, so the frame is computed first; each
            // triangle is measured in that frame, so this box is aligned with the element's frame
            // rather than the model axes.
            LocalBoundBox = GetBoundingBox(Triangles, TransformationObject);
            Name = el.Name;

            // An element whose geometry is null, or has no solid faces at the chosen detail level,
            // yields zero triangles and stays not OK; its boxes then hold whatever an empty
            // BoundingBoxREXxyz holds.
            IsOK = Triangles.Count > 0;
        }

        /// <summary>
        /// Find the objects which share a bounding box with this object
        /// </summary>
        public List<TELRETIABoundBoxRevitElement> GetPotentialNeighbors()
        {
            // Candidates are gathered in first-seen order across all shared boxes, and an element
            // listed in several boxes is added once.
            List<TELRETIABoundBoxRevitElement> potentialNeighbors = new List<TELRETIABoundBoxRevitElement>();

            // Each entry is cast to TELRETIABoundBoxExtended, so every box placed in BoundBoxes must be
            // of that type or the cast throws.
            foreach (TELRETIABoundBoxExtended boundBox in this.BoundBoxes)
            {
                foreach (TELRETIABoundBoxRevitElement el in boundBox.Elements)
                {
                    // Self is skipped by integer id, so any other wrapper of the same element is
                    // skipped too; Contains uses reference equality because this class does not
                    // override Equals.
                    if (el.Id.IntegerValue != this.Id.IntegerValue && !potentialNeighbors.Contains(el))
                        potentialNeighbors.Add(el);
                }
            }

            return potentialNeighbors;
        }

        public List<ElementId> GetPotentialNeighborsIds()
        {
            // Same candidates as GetPotentialNeighbors, mapped to ids in the same order.
            List<TELRETIABoundBoxRevitElement> potentialNeighbors = GetPotentialNeighbors();
            return GetElementIds(potentialNeighbors);
        }

        public List<TELRETIABoundBoxRevitElement> GetDetailedNeighbors()
        {
            // Starts from the cheap shared-box candidates and keeps only those whose meshes
            // actually meet this element's mesh.
            List<TELRETIABoundBoxRevitElement> detailedNeighbors = GetPotentialNeighbors();

            //remove elements which their detailed geometries are not intersected
            for (int i = detailedNeighbors.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards so RemoveAt never shifts an item that is still to be
                // visited; a forward loop would skip the item after each removal. An element lying
                // wholly inside another without any faces crossing has no meeting triangles and is
                // dropped.
                bool retVal = this.IntersectDetailed(detailedNeighbors[i]);
                if (!retVal)
                    detailedNeighbors.RemoveAt(i);
            }

            return detailedNeighbors;
        }

        public List<ElementId> GetDetailedNeighborsIds()
        {
            // Ids of GetDetailedNeighbors, in its order.
            List<TELRETIABoundBoxRevitElement> detailedNeighbors = GetDetailedNeighbors();
            return GetElementIds(detailedNeighbors);
        }

        /// <summary>
        /// find if the user is getting the correct result. 
        /// For example, by enlargin the bounding box, do we touch another objects or not
        /// </summary>
        public List<TELRETIABoundBoxRevitElement> GetBoundingBoxNeighbors(BoundBoxAnalysisSetting settings)
        {
            // Candidates still come from the shared boxes, so a neighbor outside every box this
            // element is registered in is never found, however large the margins.
            List<TELRETIABoundBoxRevitElement> potentialNeighbors = GetPotentialNeighbors();
            // Margins act in the local frame; for example, a LeftEpsilon of 0.5 moves local Min.x
            // from 2 to 1.5.
            BoundingBoxREXxyz boundBox = EnlargeBoundingBox(this.LocalBoundBox, settings);

            // The enlarged box becomes twelve triangles, moved to model coordinates so they can be
            // tested against the neighbors' meshes.
            List<TELRETIATriangle> geometry = TriangulateBoundBox(boundBox);
            TransformGeometry2Global(geometry, this.TransformationObject);

            //Test if their bounding boxes are intersected or the point is inside the bound box or the geometry of the object touches this enlarged bounding box
            for (int i = potentialNeighbors.Count - 1; i >= 0; i--)
            {
                // A neighbor stays if any of its vertices lies in the enlarged box (tested in the
                // local frame with a 1e-07 tolerance) or if its mesh crosses the box surface. The
                // vertex test catches neighbors wholly inside the box, which cross no box face.
                // The surface test catches large neighbors that pass through the box with no
                // vertex inside it.
                if (IsGeometryInsideBoundBox(potentialNeighbors[i].Triangles, boundBox, this.TransformationObject, 1e-07)
                    || IntersectDetailed(potentialNeighbors[i], geometry))
                    continue;
                else
                    potentialNeighbors.RemoveAt(i);
            }

            return potentialNeighbors;
        }

        public List<ElementId> GetBoundingBoxNeighborsIds(BoundBoxAnalysisSetting settings)
        {
            List<TELRETIABoundBoxRevitElement> boundingBoxNeighbors = GetBoundingBoxNeighbors(settings);
            return GetElementIds(boundingBoxNeighbors);
        }

        /// <summary>
        /// Is the geometry inside enlarged bound box or it just touched this box
        /// </summary>
        private bool IsGeometryInsideBoundBox(List<TELRETIATriangle> geometry, BoundingBoxREXxyz boundBox, 
            TransformREXxyz trans, double epsilon)
        {
            // Only triangle corners are tested; the method returns at the first corner inside, and
            // walks the whole mesh when none is.
            foreach (TELRETIATriangle tri in geometry)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (IsPointInsideBoundBox(tri.Points[i], boundBox, trans, epsilon))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Is the point inside the bounding box
        /// </summary>
        private bool IsPointInsideBoundBox(REXxyz pt, BoundingBoxREXxyz boundBox, TransformREXxyz trans, double epsilon)
        {
            // The model point is first taken into the frame trans, because boundBox is expressed
            // in that frame.
            REXxyz point = TELRETIAGeometry.TransformSinglePt2Local(pt, trans);

            return IsPointInsideBoundBox(point, boundBox, epsilon);
        }

        /// <summary>
        /// Is the point inside the bounding box
        /// </summary>
        private bool IsPointInsideBoundBox(REXxyz pt, BoundingBoxREXxyz boundBox, double epsilon)
        {
            // Inclusive test with tolerance: a point is outside only when it lies more than
            // epsilon beyond a face. For example, with Min.x 0 and epsilon 1e-07, x = -5e-08
            // counts as inside and x = -2e-07 does not.
            if (boundBox.Min.x - epsilon > pt.x ||
                boundBox.Min.y - epsilon > pt.y ||
                boundBox.Min.z - epsilon > pt.z)
                return false;

            if (boundBox.Max.x + epsilon < pt.x ||
                boundBox.Max.y + epsilon < pt.y ||
                boundBox.Max.z + epsilon < pt.z)
                return false;

            return true;
        }

        /// <summary>
        /// Get the bounding box of the object
        /// </summary>
        private static BoundingBoxREXxyz GetBoundingBox(List<TELRETIATriangle> triangles)
        {
            // A null transform makes the overload use the triangles' own coordinates, giving the
            // box aligned with the model axes.
            return GetBoundingBox(triangles, null);
        }

        /// <summary>
        /// Get the bounding box of the object with respect to the specific coordinate system
        /// </summary>
        private static BoundingBoxREXxyz GetBoundingBox(List<TELRETIATriangle> triangles, TransformREXxyz trans)
        {
            // An empty triangle list returns the box exactly as constructed.
            BoundingBoxREXxyz boundBox = new BoundingBoxREXxyz();
            foreach (TELRETIATriangle tri in triangles)
            {
                // With a frame, each triangle is added through AddToLocalBoundingBox in trans, so
                // the result is expressed in that frame.
                if (trans == null)
                    tri.Add2BoundingBox(boundBox);
                else
                    tri.AddToLocalBoundingBox(boundBox, trans);
            }

            return boundBox;
        }

        /// <summary>
        /// Enlarge the bounding box due to user input
        /// </summary>
        private static BoundingBoxREXxyz EnlargeBoundingBox(BoundingBoxREXxyz boundBox, BoundBoxAnalysisSetting settings)
        {
            // A fresh box is filled from the input so the element's LocalBoundBox itself is left
            // unchanged.
            BoundingBoxREXxyz enlargedBoundBox = new BoundingBoxREXxyz();

            enlargedBoundBox.AddBoundingBox(boundBox);
            // Left, back and bottom lower Min along local x, y and z; right, front and top raise
            // Max along the same axes. A negative margin shrinks that side instead.
            enlargedBoundBox.Min.x -= settings.LeftEpsilon;
            enlargedBoundBox.Min.y -= settings.BackEpsilon;
            enlargedBoundBox.Min.z -= settings.BottomEpsilon;

            enlargedBoundBox.Max.x += settings.RightEpsilon;
            enlargedBoundBox.Max.y += settings.FrontEpsilon;
            enlargedBoundBox.Max.z += settings.TopEpsilon;

            return enlargedBoundBox;
        }

        /// <summary>
        /// Compute the triangulation of the bounding box
        /// </summary>
        private static List<TELRETIATriangle> TriangulateBoundBox(BoundingBoxREXxyz boundBox)
        {
            // Builds two triangles for each of the six faces, twelve in all. The digits in the
            // corner names give z, y and x in that order, with 0 for min and 1 for max; for
            // example, p001 is (maxX, minY, minZ).
            List<TELRETIATriangle> trianglesBoundBox = new List<TELRETIATriangle>();

            double minX = boundBox.Min.x;
            double minY = boundBox.Min.y;
            double minZ = boundBox.Min.z;
            double maxX = boundBox.Max.x;
            double maxY = boundBox.Max.y;
            double maxZ = boundBox.Max.z;

            REXxyz p000 = new REXxyz(minX, minY, minZ);
            REXxyz p001 = new REXxyz(maxX, minY, minZ);
            REXxyz p011 = new REXxyz(maxX, maxY, minZ);
            REXxyz p010 = new REXxyz(minX, maxY, minZ);

            REXxyz p100 = new REXxyz(minX, minY, maxZ);
            REXxyz p101 = new REXxyz(maxX, minY, maxZ);
            REXxyz p111 = new REXxyz(maxX, maxY, maxZ);
            REXxyz p110 = new REXxyz(minX, maxY, maxZ);

            // Face at y = min.
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p000), new REXxyz(p001), new REXxyz(p100)));
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p001), new REXxyz(p101), new REXxyz(p100)));

            // Face at x = max.
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p001), new REXxyz(p011), new REXxyz(p101)));
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p011), new REXxyz(p111), new REXxyz(p101)));

            // Face at y = max.
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p011), new REXxyz(p010), new REXxyz(p110)));
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p011), new REXxyz(p111), new REXxyz(p110)));

            // Face at x = min.
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p000), new REXxyz(p010), new REXxyz(p100)));
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p010), new REXxyz(p110), new REXxyz(p100)));

            // Face at z = min.
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p000), new REXxyz(p001), new REXxyz(p010)));
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p001), new REXxyz(p011), new REXxyz(p010)));

            // Face at z = max.
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p100), new REXxyz(p101), new REXxyz(p110)));
            trianglesBoundBox.Add(new TELRETIATriangle(new REXxyz(p101), new REXxyz(p111), new REXxyz(p110)));

            return trianglesBoundBox;
        }

        /// <summary>
        /// Find the coordinate system based on the type of the object
        /// </summary>
        private static TransformREXxyz GetTransformation(Element element, ViewDetailLevel detLevel)
        {
            // Family instances use their placement transform, walls their location line, and any
            // other element a frame built from its largest face. Each specialised path falls back
            // to the face-based frame when its own data is missing.
            if (element is FamilyInstance)
                return GetFamilyInstanceTransformation((FamilyInstance)element, detLevel);
            else if (element is Wall)
                return GetWallTransformation((Wall)element, detLevel);

            //Standard approach
            return GetGeometryTransformation(element, detLevel);
        }

        /// <summary>
        /// Compute the transformation based on the representative face
        /// </summary>
        private static TransformREXxyz GetGeometryTransformation(Element element, ViewDetailLevel detLevel)
        {
            // Starts from a default frame, which is returned unchanged when no face with positive
            // area is found.
            TransformREXxyz trans = new TransformREXxyz();

            /// Generically, this approach is the most efficient way to find the principle plan of the object
            Options options = new Options();
            options.DetailLevel = detLevel;
            TransformREXxyz transformGeometry;
            // The largest face comes back together with the transform of the geometry instance it
            // came from, if any, so the face data can be brought into model coordinates.
            Face face = GetLargestFace(element.get_Geometry(options), out transformGeometry);
            if (face != null)
            {
                // The normal is sampled at UV (0,0), so for a curved face it is only the normal at
                // that parameter.
                REXxyz normal = GetXYZ(face.ComputeNormal(new UV())).GetUnitVector();
                // basisY stays null when the face has no edges. A direction is carried through the
                // instance transform by transforming both it and the origin as points and
                // subtracting, which cancels the translation.
                REXxyz basisY = null;
                //Geometries of the face usually don't have the same direction as their transformation has
                if (transformGeometry != null)
                    normal = TELRETIAGeometry.TransformSinglePt2Global(normal, transformGeometry)
                        .Subtract(TELRETIAGeometry.TransformSinglePt2Global(new REXxyz(), transformGeometry)).GetUnitVector();
                // The break leaves only the inner loop, so every edge loop sets basisY and Origin
                // from its first edge, and the values from the last loop remain.
                foreach (EdgeArray eA in face.EdgeLoops)
                {
                    foreach (Edge e in eA)
                    {
                        Curve curve = e.AsCurve();
                        REXxyz pt1 = GetXYZ(curve.get_EndPoint(0));
                        REXxyz pt2 = GetXYZ(curve.get_EndPoint(1));
                        // End points go through the same instance transform as the normal, so the
                        // origin and the axis are in model coordinates.
                        if (transformGeometry != null)
                        {
                            pt1 = TELRETIAGeometry.TransformSinglePt2Global(pt1, transformGeometry);
                            pt2 = TELRETIAGeometry.TransformSinglePt2Global(pt2, transformGeometry);
                        }
                        basisY = pt2.Subtract(pt1).GetUnitVector();
                        trans.Origin = new REXxyz(pt1);
                        //Get the first point of first edge and then exit, i need just one point
                        break;
                    }
                }

                //Find an accurate plane
                if (TELRETIAGeometry.IsEqual(Math.Abs(trans.BasisZ.DotProduct(normal)), 1))
                {
                    // This branch runs when the normal is parallel to the frame's current BasisZ,
                    // meaning |dot| equals 1 within the shared epsilon. Z is kept, the edge
                    // direction becomes X, and Y = Z × X completes the frame.
                    if (basisY != null)
                    {
                        trans.BasisX = basisY;
                        trans.BasisY = trans.BasisZ.CrossProduct(trans.BasisX);
                    }
                    else
                    {
                        // Without an edge, the model X and Y axes are used.
                        trans.BasisX = new REXxyz(1, 0, 0);
                        trans.BasisY = new REXxyz(0, 1, 0);
                    }
                }
                else
                {
                    if (basisY != null)
                    {
                        // Otherwise the edge direction becomes local X, the face normal local Y,
                        // and Z = X × Y; for a planar face the edge lies in the face, so X and Y
                        // are perpendicular.
                        trans.BasisX = basisY;
                        trans.BasisY = normal;
                        trans.BasisZ = trans.BasisX.CrossProduct(trans.BasisY);
                    }
                    else
                    {
                        // With no edge, any frame of the plane through the model origin with this
                        // normal is taken; only its axes are copied, and the origin stays at the
                        // default.
                        TransformREXxyz t = TELRETIAGeometry.GetAnyTransformOfPlane(new REXxyz(), normal);
                        trans.BasisX = t.BasisX;
                        trans.BasisY = t.BasisY;
                        trans.BasisZ = t.BasisZ;
                    }
                }
            }

            return trans;
        }

        /// <summary>
        /// Compute the coordinate system of a family instance
        /// </summary>
        private static TransformREXxyz GetFamilyInstanceTransformation(FamilyInstance element, ViewDetailLevel detLevel)
        {
            //Family instances use their local coordinate systems
            //We need the local coordinate system in the same way that we use to find transformation of
            //geometry inside the family instance
            Transform transform = element.GetTransform();
            // A null placement transform sends the instance to the face-based frame.
            if (transform == null)
                return GetGeometryTransformation(element, detLevel);

            // This is the same placement transform that BuildGeometry applies to the instance's
            // original geometry, so the local box and the mesh share one frame.
            return ConvertTransformTelretia(transform);
        }

        /// <summary>
        /// Compute the coordinate system of a wall
        /// </summary>
        private static TransformREXxyz GetWallTransformation(Wall element, ViewDetailLevel detLevel)
        {
            // Walls always go through their location line, which itself falls back to the
            // face-based frame.
            return GetLocationLineTransformation(element, detLevel);
        }

        /// <summary>
        /// Compute the coordinate system of a element with line location
        /// </summary>
        private static TransformREXxyz GetLocationLineTransformation(Element element, ViewDetailLevel detLevel)
        {
            // Example: a location line from (0,0,0) to (10,0,0) gives X = (1,0,0) and a helper Y =
            // (0,0,1). Then Z = Y × X = (0,1,0), and Y is recomputed as X × Z = (0,0,1). The frame
            // stored is BasisX (1,0,0), BasisY (0,1,0) and BasisZ (0,0,1), with its origin at the
            // line's start.
            LocationCurve locationCurve = element.Location as LocationCurve;
            TransformREXxyz trans = null;
            if (locationCurve != null)
            {
                REXxyz pt1 = TELRETIAGeometryRvt.REXxyzConvert(locationCurve.Curve.get_EndPoint(0));
                REXxyz pt2 = TELRETIAGeometryRvt.REXxyzConvert(locationCurve.Curve.get_EndPoint(1));
                REXxyz xDirection = pt2.Subtract(pt1).GetUnitVector();
                REXxyz yDirection = new REXxyz(0, 0, 1);
                // A vertical location line would be parallel to the up helper and give a zero
                // cross product, so model Y is used as the helper instead.
                if (TELRETIAGeometry.IsEqual(Math.Abs(xDirection.DotProduct(yDirection)), 1))
                    yDirection = new REXxyz(0, 1, 0);
                // Only the curve's end points are used, so for an arc the X axis follows the
                // chord.
                REXxyz zDirection = yDirection.CrossProduct(xDirection);
                yDirection = xDirection.CrossProduct(zDirection);

                // The first cross product is stored as BasisY and the recomputed helper as BasisZ.
                trans = new TransformREXxyz();
                trans.BasisX = xDirection;
                trans.BasisY = zDirection;
                trans.BasisZ = yDirection;
                trans.Origin = pt1;
            }

            // Elements without a location curve fall back to the face-based frame.
            if (trans == null)
                return GetGeometryTransformation(element, detLevel);

            return trans;
        }

        /// <summary>
        /// Compute the coordinate system of a element with point location
        /// </summary>
        private static TransformREXxyz GetLocationPoinTransformation(Element element, ViewDetailLevel detLevel)
        {
            // A point-located element gets a frame on the plane through its location point with
            // normal (0,0,1); the location's rotation is not read, so a turn about that point does
            // not change the frame.
            LocationPoint locationPoint = element.Location as LocationPoint;
            TransformREXxyz trans = null;
            if (locationPoint != null)
            {
                REXxyz pt = TELRETIAGeometryRvt.REXxyzConvert(locationPoint.Point);
                trans = TELRETIAGeometry.GetAnyTransformOfPlane(pt, new REXxyz(0,0,1));
            }

            if (trans == null)
                return GetGeometryTransformation(element, detLevel);

            return trans;
        }

        /// <summary>
        /// build geometry of the object and its sub-components
        /// the geometry has the global coordinates
        /// </summary>
        private static List<TELRETIATriangle> BuildGeometry(Element element, ViewDetailLevel detLevel)
        {
            // Family instances take their untransformed family geometry plus GetTransform, so the
            // mesh and the local frame come from the same transform; other elements take their
            // geometry as placed.
            Options options = new Options();
            options.DetailLevel = detLevel;
            FamilyInstance fi = element as FamilyInstance;
            GeometryElement geometryElement = null;
            TransformREXxyz trans = null;
            if (fi == null)
                geometryElement = element.get_Geometry(options);
            else
            {
                geometryElement = fi.GetOriginalGeometry(options);
                trans = ConvertTransformTelretia(fi.GetTransform());
            }
            // Null geometry yields an empty list. For a top-level element this leaves IsOK false;
            // for a subcomponent it adds nothing.
            if (geometryElement == null)
                return new List<TELRETIATriangle>();

            List<TELRETIATriangle> triangles = BuildGeometry(geometryElement);
            // Applied in place, turning family coordinates into model coordinates.
            if (trans != null)
                TransformGeometry2Global(triangles, trans);

            if (fi != null)
            {
                // Subcomponents are built recursively at the same detail level, and their own
                // subcomponents recurse the same way. Each result is already in model coordinates,
                // so it is appended without further transform.
                ICollection<ElementId> subComponents = fi.GetSubComponentIds();
                foreach (ElementId id in subComponents)
                {
                    Element subElement = element.Document.GetElement(id);
                    List<TELRETIATriangle> subTriangles = BuildGeometry(subElement, detLevel);
                    triangles.AddRange(subTriangles);
                }
            }

            return triangles;
        }

        /// <summary>
        /// Compute the triangles of the object's geometry
        /// </summary>
        private static List<TELRETIATriangle> BuildGeometry(GeometryElement geometryElement)
        {
            // Only solids lying directly in the element, or directly in a geometry instance's
            // symbol geometry, are meshed; curves, points and other objects are skipped.
            List<TELRETIATriangle> triangles = new List<TELRETIATriangle>();
            if (geometryElement != null)
            {
                foreach (GeometryObject o in geometryElement)
                {
                    Solid solid = o as Solid;
                    if (null != solid)
                    {
                        foreach (Face f in solid.Faces)
                        {
                            // Revit triangulates each face, and each triangle's three vertices are
                            // copied into REXxyz points.
                            Mesh mesh = f.Triangulate();
                            for (int i = 0; i < mesh.NumTriangles; i++)
                            {
                                MeshTriangle triangle = mesh.get_Triangle(i);
                                REXxyz p0 = GetXYZ(triangle.get_Vertex(0));
                                REXxyz p1 = GetXYZ(triangle.get_Vertex(1));
                                REXxyz p2 = GetXYZ(triangle.get_Vertex(2));
                                triangles.Add(new TELRETIATriangle(p0, p1, p2));
                            }
                        }
                    }
                    else
                    {
                        GeometryInstance gI = o as GeometryInstance;
                        if (null != gI)
                        {
                            // Symbol geometry is in the symbol's own coordinates, so each face
                            // mesh is moved by the instance transform before its vertices are
                            // read.
                            foreach (GeometryObject oG in gI.SymbolGeometry)
                            {
                                solid = oG as Solid;
                                if (solid != null)
                                {
                                    foreach (Face f in solid.Faces)
                                    {
                                        Mesh mesh = f.Triangulate();
                                        mesh = mesh.get_Transformed(gI.Transform);
                                        for (int i = 0; i < mesh.NumTriangles; i++)
                                        {
                                            MeshTriangle triangle = mesh.get_Triangle(i);
                                            REXxyz p0 = GetXYZ(triangle.get_Vertex(0));
                                            REXxyz p1 = GetXYZ(triangle.get_Vertex(1));
                                            REXxyz p2 = GetXYZ(triangle.get_Vertex(2));
                                            triangles.Add(new TELRETIATriangle(p0, p1, p2));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return triangles;
        }

        private static void TransformGeometry2Global(List<TELRETIATriangle> triangles, TransformREXxyz trans)
        {
            // A null transform leaves the triangles as they are. Otherwise each vertex is replaced
            // inside the existing triangle objects, so anyone holding those triangles sees the
            // change.
            if (trans != null)
            {
                foreach (TELRETIATriangle tri in triangles)
                {
                    for (int i = 0; i < tri.Points.Length; i++)
                    {
                        tri.Points[i] = TELRETIAGeometry.TransformSinglePt2Global(tri.Points[i], trans);
                    }
                }
            }
        }

        private List<ElementId> GetElementIds(List<TELRETIABoundBoxRevitElement> elements)
        {
            // Keeps input order, one id per element, with duplicates kept.
            List<ElementId> potentialNeighborsIds = new List<ElementId>();
            foreach (TELRETIABoundBoxRevitElement el in elements)
            {
                potentialNeighborsIds.Add(el.Id);
            }

            return potentialNeighborsIds;
        }

        private static REXxyz GetXYZ(XYZ pt)
        {
            return new REXxyz(pt.X, pt.Y, pt.Z);
        }

        private static TransformRvt ConvertTransformRvt(Transform transform)
        {
            // A null transform gives a TransformRvt with default members.
            TransformRvt trans = new TransformRvt();
            if (transform != null)
            {
                trans.BasisX = transform.BasisX;
                trans.BasisY = transform.BasisY;
                trans.BasisZ = transform.BasisZ;
                trans.Origin = transform.Origin;
            }

            return trans;
        }

        private static TransformREXxyz ConvertTransformTelretia(Transform transform)
        {
            // A null transform gives a default TransformREXxyz rather than null, so BuildGeometry
            // always applies some transform to a family instance.
            TransformREXxyz trans = new TransformREXxyz();
            if (transform != null)
            {
                trans.BasisX = new REXxyz(transform.BasisX.X, transform.BasisX.Y, transform.BasisX.Z);
                trans.BasisY = new REXxyz(transform.BasisY.X, transform.BasisY.Y, transform.BasisY.Z);
                trans.BasisZ = new REXxyz(transform.BasisZ.X, transform.BasisZ.Y, transform.BasisZ.Z);
                trans.Origin = new REXxyz(transform.Origin.X, transform.Origin.Y, transform.Origin.Z);
            }

            return trans;
        }

        /// <summary>
        /// Find the largest face of the geometry element
        /// </summary>
        private static Face GetLargestFace(GeometryElement geometryElement, out TransformREXxyz transform)
        {
            // maxArea starts at 0, so faces with zero area are never chosen. Geometry with no
            // solid faces returns a null face and a null transform.
            Face largestFace = null;
            Transform tr = null;
            transform = null;
            double maxArea = 0;
            if (geometryElement != null)
            {
                foreach (GeometryObject o in geometryElement)
                {
                    Solid solid = o as Solid;
                    if (null != solid)
                    {
                        foreach (Face f in solid.Faces)
                        {
                            // Only a strictly larger area wins, so among equal largest faces the
                            // first one met is kept.
                            if (maxArea < f.Area)
                            {
                                maxArea = f.Area;
                                largestFace = f;
                                // Resetting tr ties the transform to the chosen face: a top-level
                                // solid face needs none, and an instance face needs its own
                                // instance's transform.
                                tr = null;
                            }
                        }
                    }
                    else
                    {
                        GeometryInstance gI = o as GeometryInstance;
                        if (null != gI)
                        {
                            foreach (GeometryObject oG in gI.SymbolGeometry)
                            {
                                solid = oG as Solid;
                                if (solid != null)
                                {
                                    foreach (Face f in solid.Faces)
                                    {
                                        if (maxArea < f.Area)
                                        {
                                            maxArea = f.Area;
                                            largestFace = f;
                                            tr = gI.Transform;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The winning face's Revit transform is converted only once, at the end.
            if (tr != null)
                transform = TELRETIABoundBoxRevitElement.ConvertTransformTelretia(tr);
            return largestFace;
        }

        /// <summary>
        /// Even bounding boxes are intersected, maybe their real geometries have no intersection
        /// </summary>
        private bool IntersectDetailed(TELRETIABoundBoxRevitElement elem)
        {
            // Tests this element's own mesh against the other element's mesh.
            return IntersectDetailed(elem, this.Triangles);
        }

        /// <summary>
        /// Check if two geometries are intersected or not
        /// </summary>
        private static bool IntersectDetailed(TELRETIABoundBoxRevitElement elem, List<TELRETIATriangle> triangles)
        {
            // Compares every pair of triangles, n × m tests when nothing meets, and stops at the
            // first pair that intersects.
            foreach (TELRETIATriangle tri in triangles)
            {
                foreach (TELRETIATriangle tri2 in elem.Triangles)
                {
                    if (tri.TriangleIntersect(tri2))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get intersection points of a line with geometry
        /// </summary>
        public List<REXxyz> GetIntersectionsWithLine(REXxyz pt1, REXxyz pt2)
        {
            // One point is added per triangle that the segment from pt1 to pt2 hits, in triangle
            // order. A line through a shared edge or vertex can report the same point from several
            // triangles.
            List<REXxyz> intersectionPoints = new List<REXxyz>();
            foreach (TELRETIATriangle t in this.Triangles)
            {
                REXxyz intersectionPt;
                if (t.LineIntersect(pt1, pt2, out intersectionPt))
                    intersectionPoints.Add(intersectionPt);
            }
            return intersectionPoints;
        }

        /// <summary>
        /// Find intersections of a line with the object, and then extend the line if the line is
        /// inside the object 
        /// </summary>
        public List<REXxyz[]> GetCommonEdgesWithIntersectionLine(REXxyz pt1, REXxyz pt2,
            bool extendIfInsideSolid)
        {
            // A line that misses the mesh returns null.
            List<REXxyz> intersectionPts = this.GetIntersectionsWithLine(pt1, pt2);

            if (intersectionPts == null || intersectionPts.Count == 0)
                return null;

            // The line's own ends are added so the pieces can cover the whole span from pt1 to
            // pt2.
            intersectionPts.Add(pt1);
            intersectionPts.Add(pt2);

            // All points lie on one line, so sorting by x, then y, then z orders them along it.
            // The backward pass then merges neighbors that are equal within 0.01 on every axis.
            intersectionPts.Sort(ComparePoints);
            for (int i = intersectionPts.Count - 2; i >= 0; i--)
            {
                if (ComparePoints(intersectionPts[i], intersectionPts[i + 1]) == 0)
                    intersectionPts.RemoveAt(i);
            }

            // The section frame is built in two steps: the first frame from the line direction,
            // the second from that frame's BasisX. The mesh is then cut with the second frame's
            // BasisZ, and the polygons come back in its local coordinates so points can be tested
            // in local XY.
            TransformREXxyz planeTrans =
                TELRETIAGeometry.GetAnyTransformOfPlane(pt1, pt2.Subtract(pt1).GetUnitVector());
            planeTrans = TELRETIAGeometry.GetAnyTransformOfPlane(pt1, planeTrans.BasisX);
            List<List<REXxyz>> polygons = this.GetIntersectionWithPlane(pt1, planeTrans.BasisZ, planeTrans);
            // A section with too few cut segments to form a polygon gives null.
            if (polygons == null)
                return null;

            // If an end of the sorted points lies inside a section polygon, that end is pushed
            // outward along the line to the nearest mesh face, so a line starting inside the solid
            // reaches the solid's boundary.
            if (extendIfInsideSolid)
            {
                REXxyz start = TELRETIAGeometry.TransformSinglePt2Local(intersectionPts.First(), planeTrans);
                if (InsideObjectXY(polygons, start))
                {
                    REXxyz direction = intersectionPts.First().Subtract(intersectionPts.Last()).GetUnitVector();
                    intersectionPts[0] = ExtendToNearestFace(intersectionPts[0], direction);
                }

                REXxyz end = TELRETIAGeometry.TransformSinglePt2Local(intersectionPts.Last(), planeTrans);
                if (InsideObjectXY(polygons, end))
                {
                    REXxyz direction = intersectionPts.Last().Subtract(intersectionPts.First()).GetUnitVector();
                    intersectionPts[intersectionPts.Count - 1] = 
                        ExtendToNearestFace(intersectionPts.Last(), direction);
                }
            }

            List<REXxyz[]> edges = new List<REXxyz[]>();
            // Example: pt1 (0,0,0), pt2 (10,0,0) and hits at x 3 and 7 give sorted x values 0, 3,
            // 7, 10. The midpoints 1.5, 5 and 8.5 are tested, and if only 5 is inside a section
            // polygon, the single edge from x 3 to x 7 is returned.
            if (intersectionPts.Count > 1)
            {
                for (int i = 0; i < intersectionPts.Count - 1; i++)
                {
                    REXxyz avg = intersectionPts[i].Add(intersectionPts[i + 1]);
                    avg = new REXxyz(avg.x / 2, avg.y / 2, avg.z / 2);

                    //Get the middle point of the edge
                    avg = TELRETIAGeometry.TransformSinglePt2Local(avg, planeTrans);
                    //Just keep edges inside objects
                    if (InsideObjectXY(polygons, avg))
                        edges.Add(new REXxyz[] { intersectionPts[i], intersectionPts[i + 1] });
                }
            }

            return edges;
        }

        private bool InsideObjectXY(List<List<REXxyz>> polygons, REXxyz pt)
        {
            // True if pt lies inside any polygon; the polygons and the point must be in the same
            // local frame.
            foreach (List<REXxyz> poly in polygons)
            {
                if (TELRETIAGeometry.InsideObjectXY(poly, pt))
                    return true;
            }

            return false;
        }

        private REXxyz ExtendToNearestFace(REXxyz pt, REXxyz direction)
        {
            // A negative minDistance means no hit has been found yet; with no hit at all, pt is
            // returned unchanged.
            double minDistance = -1;
            REXxyz finalPt = pt;
            // The ray is stood in for by a segment 1e11 units long, so direction must be a unit
            // vector for that length to hold.
            double extend = 100000000000;
            REXxyz pt2 = new REXxyz(
                pt.x + direction.x * extend, pt.y + direction.y * extend, pt.z + direction.z * extend);
            foreach (TELRETIATriangle t in this.Triangles)
            {
                REXxyz intPt;
                if (t.LineIntersect(pt, pt2, out intPt))
                {
                    double distance = TELRETIAGeometry.GetDistance(pt, intPt);

                    // The first hit is always taken. After that, a hit replaces the kept one
                    // whenever it is nearer than the current distance.
                    if (minDistance < 0 || minDistance > distance)
                    {
                        minDistance = distance;
                        finalPt = intPt;
                    }
                }
            }
            return finalPt;
        }

        /// <summary>
        /// Get a bounding box line with fixing the location line of the object
        /// In Revit there is a concept of location line or location point!
        /// </summary>
        public REXxyz[] GetBoundingBoxLineFixedDueToLocation(BoundBoxAnalysisSetting settings, EBoundBoxLine line,
            Document document)
        {
            // The box line is taken with the setting built from 0, then the element is fetched
            // from document to read its location.
            REXxyz[] pts = this.GetBoundingBoxLine(new BoundBoxAnalysisSetting(0), line);

            Element element = this.GetElement(document);
            LocationCurve locationCurve = element.Location as LocationCurve;
            if (locationCurve != null)
            {
                //We just extend bound box line. We extend it to the old location line.
                REXxyz pt1 = GetXYZ(locationCurve.Curve.get_EndPoint(0));
                REXxyz pt2 = GetXYZ(locationCurve.Curve.get_EndPoint(1));
                // Each end is pushed along the location line's direction: pts[0] toward the line's
                // start and pts[1] toward its end.
                pts[0] = ExtendLineDueToLocation(pts[0], pt2, pt1);
                pts[1] = ExtendLineDueToLocation(pts[1], pt1, pt2);
            }

            return pts;
        }

        /// <summary>
        /// Get the end point of  a bounding box line
        /// </summary>
        public REXxyz[] GetBoundingBoxLine(BoundBoxAnalysisSetting settings, EBoundBoxLine line)
        {
            // Both points start null and are set by the case matching line.
            REXxyz pt1 = null;
            REXxyz pt2 = null;
                
            // Lines are built in the element's local frame, where the box is axis-aligned, and
            // moved to model coordinates at the end.
            BoundingBoxREXxyz boundBox = EnlargeBoundingBox(this.LocalBoundBox, settings);
            REXxyz center = boundBox.GetCenter();

            // Example: an enlarged box with Min (0,0,0) and Max (4,2,6) has centre (2,1,3).
            // TopParallel then gives (2,0,6) to (2,2,6), and LeftVertical gives (0,1,0) to
            // (0,1,6), both in local coordinates.
            switch (line)
            {
                #region Regular lines

                // Top and Bottom lines lie in the z = max or z = min face, Parallel along local y
                // and Perpendicular along x. Left and Right lie in x = min or max, with Horizontal
                // along y. Front and Back lie in y = max or min, with Horizontal along x. Vertical
                // lines run along z, and all of these pass through the face's centre.
                case EBoundBoxLine.TopParallel:
                    pt1 = new REXxyz(center.x, boundBox.Min.y, boundBox.Max.z);
                    pt2 = new REXxyz(center.x, boundBox.Max.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.TopPerpendicular:
                    pt1 = new REXxyz(boundBox.Min.x, center.y, boundBox.Max.z);
                    pt2 = new REXxyz(boundBox.Max.x, center.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.BottomParallel:
                    pt1 = new REXxyz(center.x, boundBox.Min.y, boundBox.Min.z);
                    pt2 = new REXxyz(center.x, boundBox.Max.y, boundBox.Min.z);
                    break;
                case EBoundBoxLine.BottomPerpendicular:
                    pt1 = new REXxyz(boundBox.Min.x, center.y, boundBox.Min.z);
                    pt2 = new REXxyz(boundBox.Max.x, center.y, boundBox.Min.z);
                    break;
                case EBoundBoxLine.LeftHorizontal:
                    pt1 = new REXxyz(boundBox.Min.x, boundBox.Min.y, center.z);
                    pt2 = new REXxyz(boundBox.Min.x, boundBox.Max.y, center.z);
                    break;
                case EBoundBoxLine.LeftVertical:
                    pt1 = new REXxyz(boundBox.Min.x, center.y, boundBox.Min.z);
                    pt2 = new REXxyz(boundBox.Min.x, center.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.RightHorizontal:
                    pt1 = new REXxyz(boundBox.Max.x, boundBox.Min.y, center.z);
                    pt2 = new REXxyz(boundBox.Max.x, boundBox.Max.y, center.z);
                    break;
                case EBoundBoxLine.RightVertical:
                    pt1 = new REXxyz(boundBox.Max.x, center.y, boundBox.Min.z);
                    pt2 = new REXxyz(boundBox.Max.x, center.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.FrontHorizontal:
                    pt1 = new REXxyz(boundBox.Min.x, boundBox.Max.y, center.z);
                    pt2 = new REXxyz(boundBox.Max.x, boundBox.Max.y, center.z);
                    break;
                case EBoundBoxLine.FrontVertical:
                    pt1 = new REXxyz(center.x, boundBox.Max.y, boundBox.Min.z);
                    pt2 = new REXxyz(center.x, boundBox.Max.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.BackHorizontal:
                    pt1 = new REXxyz(boundBox.Min.x, boundBox.Min.y, center.z);
                    pt2 = new REXxyz(boundBox.Max.x, boundBox.Min.y, center.z);
                    break;
                case EBoundBoxLine.BackVertical:
                    pt1 = new REXxyz(center.x, boundBox.Min.y, boundBox.Min.z);
                    pt2 = new REXxyz(center.x, boundBox.Min.y, boundBox.Max.z);
                    break;
                #endregion

                #region Corner lines

                // Corner lines are box edges along local x at the chosen y and z extremes.
                case EBoundBoxLine.BottomBackHorizontal:
                    pt1 = new REXxyz(boundBox.Min.x, boundBox.Min.y, boundBox.Min.z);
                    pt2 = new REXxyz(boundBox.Max.x, boundBox.Min.y, boundBox.Min.z);
                    break;
                case EBoundBoxLine.BottomFrontHorizontal:
                    pt1 = new REXxyz(boundBox.Min.x, boundBox.Max.y, boundBox.Min.z);
                    pt2 = new REXxyz(boundBox.Max.x, boundBox.Max.y, boundBox.Min.z);
                    break;
                case EBoundBoxLine.TopBackHorizontal:
                    pt1 = new REXxyz(boundBox.Min.x, boundBox.Min.y, boundBox.Max.z);
                    pt2 = new REXxyz(boundBox.Max.x, boundBox.Min.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.TopFrontHorizontal:
                    pt1 = new REXxyz(boundBox.Min.x, boundBox.Max.y, boundBox.Max.z);
                    pt2 = new REXxyz(boundBox.Max.x, boundBox.Max.y, boundBox.Max.z);
                    break;
                #endregion

            }

            /// Don't forget to transfer them to the global coordinate system
            pt1 = TELRETIAGeometry.TransformSinglePt2Global(pt1, this.TransformationObject);
            pt2 = TELRETIAGeometry.TransformSinglePt2Global(pt2, this.TransformationObject);

            return new REXxyz[] { pt1, pt2 };
        }

        /// <summary>
        /// Find the intersections of a plane with the object
        /// </summary>
        private List<List<REXxyz>> GetIntersectionWithPlane(REXxyz origin, REXxyz normal, TransformREXxyz trans)
        {
            // Each triangle crossed by the plane contributes a two-point segment; triangles
            // touching the plane at a single point, or not at all, are ignored.
            List<List<REXxyz>> intersectionLines = new List<List<REXxyz>>();
            foreach (TELRETIATriangle tri in this.Triangles)
            {
                List<REXxyz> line = tri.GetIntersectionsWithPlane(origin, normal);
                if (line.Count == 2)
                    intersectionLines.Add(line);
            }

            // Two or fewer segments give null; with more, the segments are chained into closed
            // polygons.
            if (intersectionLines.Count > 2)
            {
                List<List<REXxyz>> polylines = new List<List<REXxyz>>();
                List<REXxyz> polyline = new List<REXxyz>();
                // Chaining starts from the first segment. Each outer pass looks for one segment
                // with an end matching the polyline's last point within 0.01, and appends that
                // segment's other end.
                polyline.AddRange(intersectionLines[0]);
                intersectionLines.RemoveAt(0);

                int countLines = intersectionLines.Count;
                // The number of passes is capped at the segment count, so a polyline that never
                // closes ends the loop and is not returned.
                for (int j = 0; j < countLines; j++)
                {
                    bool pointAdded = false;
                    for (int i = 0; i < intersectionLines.Count; i++)
                    {
                        if (polyline.Count > 0)
                        {
                            if (ComparePoints(intersectionLines[i][0], polyline.Last()) == 0)
                            {
                                polyline.Add(intersectionLines[i][1]);
                                intersectionLines.RemoveAt(i);
                                pointAdded = true;
                                break;
                            }
                            else if (ComparePoints(intersectionLines[i][1], polyline.Last()) == 0)
                            {
                                polyline.Add(intersectionLines[i][0]);
                                intersectionLines.RemoveAt(i);
                                pointAdded = true;
                                break;
                            }
                        }
                    }

                    if (pointAdded)
                    {
                        // A polyline is closed when its first and last points match, and the
                        // repeated start is then removed. Example: segments A-B, B-C, C-D and D-A
                        // chain to A, B, C, D, A and are stored as B, C, D, A.
                        if (ComparePoints(polyline.First(), polyline.Last()) == 0)
                        {
                            polyline.RemoveAt(0);
                            // Closed polygons are expressed in trans so callers can test points in
                            // its XY plane.
                            if (trans != null)
                                polyline = TELRETIAGeometry.TransformManyPt2Local(polyline, trans).ToList();
                            polylines.Add(polyline);

                            polyline = new List<REXxyz>();
                            // A new polyline starts only if more than two segments remain;
                            // otherwise the remaining passes find nothing to join, because the
                            // empty polyline matches no segment.
                            if (intersectionLines.Count > 2)
                            {
                                polyline.AddRange(intersectionLines[0]);
                                intersectionLines.RemoveAt(0);
                            }
                        }
                    }
                }

                return polylines;
            }

            return null;
        }

        private static int ComparePoints(REXxyz pt1, REXxyz pt2)
        {
            // EpsilonDouble is shared static state. It is saved, set to 0.01 for these
            // comparisons, and then restored so other callers keep their own tolerance.
            TELRETIAGeometry.SaveEpsilon();
            TELRETIAGeometry.EpsilonDouble = 0.01;
            int result = 0;
            // Comparison is lexicographic: x decides unless equal within 0.01, then y, then z.
            // Example: (1.000, 2, 3) against (1.005, 2.5, 3) gives -1 from y. Points equal on all
            // three axes return 0, which is how callers merge duplicates.
            if (!TELRETIAGeometry.IsEqual(pt1.x, pt2.x))
                result = pt1.x > pt2.x ? 1 : -1;
            else if (!TELRETIAGeometry.IsEqual(pt1.y, pt2.y))
                result = pt1.y > pt2.y ? 1 : -1;
            else if (!TELRETIAGeometry.IsEqual(pt1.z, pt2.z))
                result = pt1.z > pt2.z ? 1 : -1;
            TELRETIAGeometry.RestoreEpsilon();
            return result;
        }

        private static REXxyz ExtendLineDueToLocation(REXxyz point, REXxyz pointLocationStart, REXxyz pointLocationEnd)
        {
            // The direction runs from the location start to the location end, and the test segment
            // runs 1000 units from point in that direction.
            REXxyz direction = TELRETIAGeometry.GetUnitVector(TELRETIAGeometry.Subtract(pointLocationEnd, pointLocationStart));
            double extend = 1000;
            REXxyz point1 = new REXxyz(
                point.x + direction.x * extend, point.y + direction.y * extend, point.z + direction.z * extend);
            // IntersectionFaceAndLine receives the location end point and the direction together
            // with the test segment.
            REXxyz interPt = TELRETIAGeometry.IntersectionFaceAndLine(pointLocationEnd, direction, point, point1);
            if (interPt != null)
            {
                REXxyz vec = TELRETIAGeometry.Subtract(interPt, point);
                double dot = TELRETIAGeometry.DotProduct(vec, direction);
                // A hit is used only if it lies ahead of point along direction, with a positive
                // dot product. A hit behind point, at point itself, or no hit at all leaves point
                // unchanged, so an end never moves backwards.
                if (dot > 0)
                    return interPt;
            }

            return point;
        }
    }
}
