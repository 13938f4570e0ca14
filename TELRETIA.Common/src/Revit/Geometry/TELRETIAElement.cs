/*
 * Wraps one Revit element and derives from its geometry what a structural section analysis needs:
 * a driving curve with its curve kind, bounding boxes, planar outlines of top, bottom,
 * longitudinal and width cuts, and end-face section profiles. GetGeomElement and its siblings walk
 * a GeometryElement, collecting curves and solid face arrays and choosing a TELRETIACurveType,
 * with the element's location curve as the fallback. The box, transform and GetSectionList helpers
 * then turn those faces and curves into 2D point outlines, and the nested ShapeAnalize class
 * merges outlines that come from several solids. CreateGeomSection passes one outline to
 * TELRETIASectionGeometry and stores the result in one of four section slots, while the static
 * GetProfiles methods find a member's two end faces and return their compound profiles. The start
 * and end points, the curve kind and m_transform are shared state that SetGeometryStartEnd reads
 * to place the end-section centres, so they must be set before it runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using TELRETIA.Common.Geometry;

namespace TELRETIA.Common.Revit.Geometry {
    /// <summary>
    /// Owns the wrapped element: Dispose disposes the four stored sections and the element itself,
    /// then drops the endpoints and the transform.
    /// </summary>
    public class TELRETIAElement : IDisposable {
        // Elements
        protected ParamSection m_sectionTop;
        /// <summary>
        /// The four cut results. CreateGeomSection fills the slot named by its cut argument, or
        /// sets it to null when analysis fails, and Dispose disposes every non-null slot; they stay
        /// null until a section is created.
        /// </summary>
        protected ParamSection m_sectionBase;
        protected ParamSection m_sectionLong;
        protected ParamSection m_sectionWidth;

        /// <summary>
        /// Passed to Analyse in CreateGeomSection. The constructor sets it to NULL and nothing here
        /// changes it, so any other analysis mode has to be stored before a section is created.
        /// </summary>
        protected TELRETIAAnalizeType m_anlizeType;
        protected TELRETIAElementType m_typeElement;
        /// <summary>
        /// Curve kind picked by the geometry scan; SetGeometryStartEnd computes end-section centres
        /// only when it is IS_LINE.
        /// </summary>
        protected TELRETIACurveType m_typeCurveObj;
        /// <summary>
        /// The wrapped element. get_Geometry and the location-curve fallback read it,
        /// GetOriginalGeomElement casts it to FamilyInstance, and Dispose disposes it, so this
        /// object owns it.
        /// </summary>
        protected Element m_familyInst;
        /// <summary>
        /// Left null by the constructor; rvtBox and dblBox return whatever is stored here later.
        /// </summary>
        protected XYZArray m_Box;
        protected XYZ m_EndPoint;
        /// <summary>
        /// Both endpoints start at the origin, so Length is 0 until the setters are used.
        /// </summary>
        protected XYZ m_StartPoint;
        protected XYZ m_GeomCenterEndPoint;
        /// <summary>
        /// Not set by the constructor. SetGeometryStartEnd fills both with points in the frame of
        /// m_transform, defaulting to copies of the endpoints.
        /// </summary>
        protected XYZ m_GeomCenterStartPoint;
        /// <summary>
        /// Null until Set_Transform is used. dblTransform and SetGeometryStartEnd dereference it,
        /// so it must be assigned before either is called.
        /// </summary>
        protected TransformRvt m_transform;

        protected Document m_Document;

        // Return
        public TransformRvt rvtTransform {
            get { return m_transform; }
        }

        public XYZArray rvtBox {
            get { return m_Box; }
        }

        public XYZ rvtEndPoint {
            get { return m_EndPoint; }
            set { m_EndPoint = value; }
        }

        public XYZ rvtStartPoint {
            get { return m_StartPoint; }
            set { m_StartPoint = value; }
        }

        /// <summary>
        /// Center of section in second Point
        /// </summary>
        public XYZ rvtEndPointGeomCenter {
            get { return m_GeomCenterEndPoint; }
            set { m_GeomCenterEndPoint = value; }
        }

        /// <summary>
        /// Center of section in first Point
        /// </summary>
        public XYZ rvtStartPointGeomCenter {
            get { return m_GeomCenterStartPoint; }
            set { m_GeomCenterStartPoint = value; }
        }

        /// <summary>
        /// Builds a new TransformDbl on every read by converting each basis vector and the origin
        /// to double arrays; reading it while m_transform is null throws NullReferenceException.
        /// </summary>
        public TransformDbl dblTransform {
            get {
                TransformDbl trans = new TransformDbl();
                trans.BasisX = m_transform.BasisX.XYZToDouble();
                trans.BasisY = m_transform.BasisY.XYZToDouble();
                trans.BasisZ = m_transform.BasisZ.XYZToDouble();
                trans.Origin = m_transform.Origin.XYZToDouble();
                return trans;
            }
        }

        /// <summary>
        /// Converts the stored box again on each read.
        /// </summary>
        public double[] dblBox {
            get { return m_Box.XYZArrayToDoubleArray(); }
        }

        public double[] dblEndPoint {
            get { return m_EndPoint.XYZToDouble(); }
        }

        public double[] dblStartPoint {
            get { return m_StartPoint.XYZToDouble(); }
        }

        /// <summary>
        /// Center of section in second Point
        /// </summary>
        public double[] dblGeomCenterEndPoint {
            get { return m_GeomCenterEndPoint.XYZToDouble(); }
        }

        /// <summary>
        /// Center of section in first Point
        /// </summary>
        public double[] dblGeomCenterStartPoint {
            get { return m_GeomCenterStartPoint.XYZToDouble(); }
        }

        public Element familyInst {
            get { return m_familyInst; }
        }

        public TELRETIAElementType typeElement {
            get { return m_typeElement; }
        }

        public TELRETIACurveType typeCurveObj {
            get { return m_typeCurveObj; }
        }

        public ParamSection sectionTop {
            get { return m_sectionTop; }
        }

        public ParamSection sectionBase {
            get { return m_sectionBase; }
        }

        public ParamSection sectionLong {
            get { return m_sectionLong; }
        }

        public ParamSection sectionWidth {
            get { return m_sectionWidth; }
        }

        /// <summary>
        /// Returns element geometry. For a FamilyInstance with original set, it asks Revit through
        /// GetOriginalGeometry for the geometry before joins and cuts; otherwise it returns the
        /// element's current geometry for the given options.
        /// </summary>
        public GeometryElement get_Geometry(Options geoOptions, bool original) {
            FamilyInstance instance = m_familyInst as FamilyInstance;
            if (instance != null) {
                if (original) {
                    // Works on a copy so the caller's Options keep their own ComputeReferences
                    // setting.
                    Options clone = new Options(geoOptions);
                    clone.ComputeReferences = false;
                    return instance.GetOriginalGeometry(clone);
                }
            }
            // Also reached for a FamilyInstance when original is false, and for any element that
            // is not a FamilyInstance.
            return m_familyInst.get_Geometry(geoOptions);
        }

        /// <summary>
        /// Base constructor: records the element and document, resets the curve kind, element kind
        /// and analysis mode to NULL and the endpoints to the origin, and sets the box, transform
        /// and every section slot to null.
        /// </summary>
        public TELRETIAElement(Element familyInst, Document doc) {
            m_typeCurveObj = TELRETIACurveType.NULL;
            m_typeElement = TELRETIAElementType.NULL;
            m_anlizeType = TELRETIAAnalizeType.NULL;
            m_Box = null;
            m_EndPoint = new XYZ();
            m_StartPoint = new XYZ();
            m_transform = null;

            m_familyInst = familyInst;
            m_sectionTop = null;
            m_sectionBase = null;
            m_sectionLong = null;
            m_sectionTop = null;
            m_sectionWidth = null;
            m_Document = doc;
        }

        /// <summary>
        /// Takes the document from the active UI document of the command data.
        /// </summary>
        public TELRETIAElement(Element familyInst, ExternalCommandData commandData) : this(familyInst, commandData.Application.ActiveUIDocument.Document) {
        }

        /// <summary>
        /// Runs the base constructor first, so CreateGeomSection sees its defaults, including the
        /// NULL analysis mode, and fills at most one section slot from points.
        /// </summary>
        public TELRETIAElement(Element familyInstance, XYZArray points, TELRETIASectionTypeCut sectionCut, Document doc) : this(familyInstance, doc) {
            CreateGeomSection(points, sectionCut);
        }

        public TELRETIAElement(Element familyInstance, XYZArray points, TELRETIASectionTypeCut sectionCut, ExternalCommandData commandData)
            : this(familyInstance, points, sectionCut, commandData.Application.ActiveUIDocument.Document) {
        }

        // Properties
        public virtual double Length {
            // Distance between the start and end points as computed by
            // TELRETIAGeometryRvt.GetDistance; the property is virtual, so derived classes can
            // replace it.
            get {
                return TELRETIAGeometryRvt.GetDistance(m_StartPoint, m_EndPoint);
            }
            // The setter discards the value; the length always follows the endpoints.
            set { }
        }

        /// <summary>
        /// Write-only setters for the transform and endpoints; they store the reference given,
        /// without copying or validation.
        /// </summary>
        public TransformRvt Set_Transform {
            set { m_transform = value; }
        }

        public XYZ Set_StartPoint {
            set { m_StartPoint = value; }
        }

        public XYZ Set_EndPoint {
            set { m_EndPoint = value; }
        }

        // Methods
        protected bool CreateGeomSection(XYZArray points, TELRETIASectionTypeCut sectionCut) {
            // Analyses the outline with the current m_anlizeType. On success it wraps the analysis
            // parameters in a ParamSection, stores it in the slot named by sectionCut and returns
            // true; on failure it clears that slot and returns false. A cut value outside the four
            // cases leaves every slot untouched.
            TELRETIASectionGeometry perl = new TELRETIASectionGeometry();
            // The points are converted to the analyser's point type before analysis.
            if (perl.Analyse(points.REXxyzArrayConvert(), m_anlizeType)) {
                ParamSection param = new ParamSection(perl.Params);
                // GetTransformSect gives unit axes rotated clockwise in XY by the section angle,
                // with no origin set.
                param.transformSect = GetTransformSect(param.angle);
                switch (sectionCut) {
                    case TELRETIASectionTypeCut.BASE:
                        m_sectionBase = param;
                        break;
                    case TELRETIASectionTypeCut.TOP:
                        m_sectionTop = param;
                        break;
                    case TELRETIASectionTypeCut.ALONG:
                        m_sectionLong = param;
                        break;
                    case TELRETIASectionTypeCut.WIDTH:
                        m_sectionWidth = param;
                        break;
                }
                return true;
            } else {
                // A failed analysis clears the slot, so an older section for the same cut does not
                // survive a failed retry.
                switch (sectionCut) {
                    case TELRETIASectionTypeCut.BASE:
                        m_sectionBase = null;
                        break;
                    case TELRETIASectionTypeCut.TOP:
                        m_sectionTop = null;
                        break;
                    case TELRETIASectionTypeCut.ALONG:
                        m_sectionLong = null;
                        break;
                    case TELRETIASectionTypeCut.WIDTH:
                        m_sectionWidth = null;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Convenience overload for callers that need neither the instance transform nor the
        /// local-coordinate flag.
        /// </summary>
        protected TELRETIACurveType GetGeomElement(GeometryElement geoElement, List<Curve> curves, List<Face[]> faces, bool analyzeInstance, bool getCurvesFromLocationIfNotInGeom) {
            TransformRvt transform = null;
            bool localCoord = false;

            return GetGeomElement(geoElement, curves, faces, ref transform, ref localCoord, analyzeInstance, getCurvesFromLocationIfNotInGeom);
        }

        /// <summary>
        /// Same as the full overload with the location-curve fallback switched on.
        /// </summary>
        protected TELRETIACurveType GetGeomElement(GeometryElement geoElement, List<Curve> curves, List<Face[]> faces, ref TransformRvt transform, ref bool localCoord, bool analyzeInstance) {
            return GetGeomElement(geoElement, curves, faces, ref transform, ref localCoord, analyzeInstance, true);
        }

        /// <summary>
        /// Scans the top level of geoElement. Arcs, lines and other curves go into curves, and each
        /// qualifying solid adds one Face[] to faces. When analyzeInstance is set, solids inside
        /// geometry instances add faces in the instance's own coordinates. The lists are appended
        /// to, not cleared, so entries from earlier calls stay and count toward the limits below.
        /// </summary>
        protected TELRETIACurveType GetGeomElement(GeometryElement geoElement, List<Curve> curves, List<Face[]> faces, ref TransformRvt transform, ref bool localCoord, bool analyzeInstance, bool getCurvesFromLocationIfNotInGeom) {
            // Set true later only when instance solids supply faces; it tells callers those faces
            // are still in symbol coordinates and need the returned transform.
            localCoord = false;
            bool boolEnough = false;

            TELRETIACurveType returnValue = TELRETIACurveType.NULL;

            Transform pTransform = null;
            foreach (GeometryObject rerGeomObj in geoElement) {
                // Arc analize
                Arc rerCurveArc = rerGeomObj as Arc;
                // The first arc sets the kind to IS_ARC and locks it, so later lines cannot change
                // it; for example Line, Arc, Line gives IS_ARC.
                if (null != rerCurveArc) {
                    curves.Add(rerCurveArc);
                    if (!boolEnough) {
                        returnValue = TELRETIACurveType.IS_ARC;
                        boolEnough = true;
                    }
                }

                // Line analize
                Line rerCurveLine = rerGeomObj as Line;
                // A line sets IS_LINE only while nothing is locked, and it does not lock, so a
                // later arc or other curve still wins.
                if (null != rerCurveLine) {
                    curves.Add(rerCurveLine);
                    if (!boolEnough) {
                        returnValue = TELRETIACurveType.IS_LINE;
                    }
                }

                // Curve analize
                Curve rerCurve = rerGeomObj as Curve;
                // Arc and Line are themselves Curve types, hence the explicit exclusions. Any
                // other curve, such as a spline, forces NULL and locks it: Arc then spline gives
                // NULL, and an arc after the spline leaves it NULL.
                if (null != rerCurve && rerCurveArc == null && rerCurveLine == null) {
                    curves.Add(rerCurve);
                    returnValue = TELRETIACurveType.NULL;
                    boolEnough = true;
                }

                // Solid analize
                Solid rerSolidClear = rerGeomObj as Solid;
                // Only solids with non-zero volume and at least one face and one edge contribute.
                // Each contributes its faces as one array, so later steps can treat solids
                // separately.
                if (null != rerSolidClear) {
                    if (rerSolidClear.Volume != 0) {
                        if (rerSolidClear.Faces.Size != 0 && rerSolidClear.Edges.Size != 0) {
                            FaceArray rFaceArray = rerSolidClear.Faces;
                            Face[] rFaces = new Face[rFaceArray.Size];
                            for (int nFace = 0; nFace < rFaceArray.Size; nFace++) {
                                rFaces[nFace] = rFaceArray[nFace];
                            }
                            if (rFaces.Length != 0) {
                                faces.Add(rFaces);
                            }
                        }
                    }
                }

                // Instance analize
                GeometryInstance rerGeomInstance = rerGeomObj as GeometryInstance;
                // When analyzeInstance is false, instances are ignored entirely, including their
                // transform.
                if (null != rerGeomInstance) {
                    if (analyzeInstance) {
                        foreach (GeometryObject rerInstObj in rerGeomInstance.SymbolGeometry) {
                            Solid rerSolid = rerInstObj as Solid;
                            if (null != rerSolid && rerSolid.Volume != 0
                                                            && rerSolid.Faces.Size != 0
                                                            && rerSolid.Edges.Size != 0) {
                                FaceArray rFaceArray = rerSolid.Faces;
                                Face[] rFaces = new Face[rFaceArray.Size];
                                for (int nFace = 0; nFace < rFaceArray.Size; nFace++) {
                                    rFaces[nFace] = rFaceArray[nFace];
                                }
                                if (rFaces.Length != 0) {
                                    faces.Add(rFaces);
                                    // Marks that these faces came from symbol geometry rather than
                                    // model coordinates.
                                    localCoord = true;
                                }
                            }
                        }
                        // With several instances, the transform of the last one is kept.
                        pTransform = rerGeomInstance.Transform;
                    }
                }
            }
            // When no instance was read, pTransform is null and the result is a default
            // TransformRvt.
            transform = ConvertTransformRvt(pTransform);
            // No curve in the geometry: the element's location curve supplies the driving curve
            // and its kind.
            if ((curves.Count == 0)) {
                if (getCurvesFromLocationIfNotInGeom) {
                    returnValue = GetDrivingCurveLocationBased(m_familyInst, curves);
                }
            }
            // More than 50 curves in the list makes the kind IS_OTHER, whatever those curves were.
            if (curves.Count > 50) {
                returnValue = TELRETIACurveType.IS_OTHER;
            }
            // Faces with no usable curve kind also give IS_OTHER, so a pure solid is not reported
            // as NULL.
            if (returnValue == TELRETIACurveType.NULL && faces.Count > 0) {
                return TELRETIACurveType.IS_OTHER;
            } else {
                return returnValue;
            }
        }

        /// <summary>
        /// Combines two geometry sources. Faces, including those of instance solids, come from
        /// geoElementOrig, while the driving curve comes from geoElement or, failing that, from the
        /// location. The instance transform replaces whatever the scan found, and localCoord is
        /// forced true. m_familyInst must be a FamilyInstance, because the cast otherwise throws
        /// InvalidCastException.
        /// </summary>
        protected TELRETIACurveType GetOriginalGeomElement(GeometryElement geoElement, GeometryElement geoElementOrig, List<Curve> curves, List<Face[]> faces, ref TransformRvt transform, ref bool localCoord, bool analyzeInstance) {
            // This first pass is only for its faces: its returned kind is discarded and the
            // location fallback is switched off.
            GetGeomElement(geoElementOrig, curves, faces, ref transform, ref localCoord, true, false);
            // Drops any curves the first pass found, so only the second source decides the driving
            // curve.
            curves.Clear();
            transform = ConvertTransformRvt(((FamilyInstance)m_familyInst).GetTransform());
            localCoord = true;
            // Curves come only from top-level geometry objects of geoElement; solids there add
            // nothing.
            TELRETIACurveType returnValue = GetDrivingCurveGeometryBased(geoElement, curves);
            // Nothing found in geoElement: the location curve decides the kind instead.
            if ((curves.Count == 0)) {
                return GetDrivingCurveLocationBased(m_familyInst, curves);
            } else {
                return returnValue;
            }
        }

        /// <summary>
        /// Classifies the single curve of the analytical model with the same rules as the geometry
        /// scan: an arc gives IS_ARC, a line IS_LINE and anything else NULL. A null model gives
        /// NULL, and a null curve adds nothing.
        /// </summary>
        protected virtual TELRETIACurveType GetDrivingCurveAnalyticalModelBased(AnalyticalModel model, List<Curve> curves) {
            bool boolEnough = false;

            TELRETIACurveType returnValue = TELRETIACurveType.NULL;
            if (model != null) {
                Curve curveGeom = model.GetCurve();
                if (curveGeom != null) {
                    Arc curveArc = curveGeom as Arc;
                    if (null != curveArc) {
                        curves.Add(curveArc);
                        if (!boolEnough) {
                            returnValue = TELRETIACurveType.IS_ARC;
                            boolEnough = true;
                        }
                    }

                    Line curveLine = curveGeom as Line;
                    if (null != curveLine) {
                        curves.Add(curveLine);
                        if (!boolEnough) {
                            returnValue = TELRETIACurveType.IS_LINE;
                        }
                    }

                    Curve rerCurve = curveGeom;
                    if (null != rerCurve && curveArc == null && curveLine == null) {
                        curves.Add(rerCurve);
                        returnValue = TELRETIACurveType.NULL;
                        boolEnough = true;
                    }
                }
                // The count includes curves already in the caller's list, so a list of 50 plus
                // this curve yields IS_OTHER.
                if (curves.Count > 50) {
                    returnValue = TELRETIACurveType.IS_OTHER;
                }
                return returnValue;
            } else {
                return TELRETIACurveType.NULL;
            }
        }

        /// <summary>
        /// Uses the element's LocationCurve. Elements with a point location or none add nothing and
        /// return NULL, unless the list already holds more than 50 curves.
        /// </summary>
        protected virtual TELRETIACurveType GetDrivingCurveLocationBased(Element revitElement, List<Curve> curves) {
            bool boolEnough = false;
            TELRETIACurveType returnValue = TELRETIACurveType.NULL;
            Location loc = revitElement.Location;
            LocationCurve locationCurves = loc as Autodesk.Revit.DB.LocationCurve;
            if (locationCurves != null) {
                Arc curveArc = locationCurves.Curve as Arc;
                if (null != curveArc) {
                    curves.Add(curveArc);
                    if (!boolEnough) {
                        returnValue = TELRETIACurveType.IS_ARC;
                        boolEnough = true;
                    }
                }

                Line curveLine = locationCurves.Curve as Line;
                if (null != curveLine) {
                    curves.Add(curveLine);
                    if (!boolEnough) {
                        returnValue = TELRETIACurveType.IS_LINE;
                    }
                }

                Curve rerCurve = locationCurves.Curve;
                if (null != rerCurve && curveArc == null && curveLine == null) {
                    curves.Add(rerCurve);
                    returnValue = TELRETIACurveType.NULL;
                    boolEnough = true;
                }
            }

            if (curves.Count > 50) {
                returnValue = TELRETIACurveType.IS_OTHER;
            }
            return returnValue;
        }

        /// <summary>
        /// Curve-only version of the geometry scan: top-level arcs, lines and other curves are
        /// collected and classified the same way, while solids and instances are skipped.
        /// </summary>
        protected TELRETIACurveType GetDrivingCurveGeometryBased(GeometryElement geoElement, List<Curve> curves) {
            bool boolEnough = false;
            TELRETIACurveType returnValue = TELRETIACurveType.NULL;
            foreach (GeometryObject rerGeomObj in geoElement) {
                // Arc analize
                Arc rerCurveArc = rerGeomObj as Arc;
                if (null != rerCurveArc) {
                    curves.Add(rerCurveArc);
                    if (!boolEnough) {
                        returnValue = TELRETIACurveType.IS_ARC;
                        boolEnough = true;
                    }
                }

                // Line analize
                Line rerCurveLine = rerGeomObj as Line;
                if (null != rerCurveLine) {
                    curves.Add(rerCurveLine);
                    if (!boolEnough) {
                        returnValue = TELRETIACurveType.IS_LINE;
                    }
                }

                // Curve analize
                Curve rerCurve = rerGeomObj as Curve;
                if (null != rerCurve && rerCurveArc == null && rerCurveLine == null) {
                    curves.Add(rerCurve);
                    returnValue = TELRETIACurveType.NULL;
                    boolEnough = true;
                }
            }

            if (curves.Count > 50) {
                returnValue = TELRETIACurveType.IS_OTHER;
            }
            return returnValue;
        }

        /// <summary>
        /// Collects every triangulation vertex of every face and reduces them to a box with
        /// GetBoundaryBox; the callers in this class read the result as two corner points, [0] and
        /// [1].
        /// </summary>
        protected XYZArray GetBox(List<Face[]> faces) {
            XYZArray returnBox = new XYZArray();
            foreach (Face[] faceArray in faces) {
                for (int i = 0; i < faceArray.Length; i++) {
                    XYZArray array = GetArrayFromFace(faceArray[i]);
                    foreach (XYZ vect in array) {
                        AddPt(vect, returnBox);
                    }
                }
            }
            return returnBox.GetBoundaryBox();
        }

        /// <summary>
        /// Only the two endpoints of each curve are used, so the bulge of an arc between its ends
        /// is not part of the box.
        /// </summary>
        protected XYZArray GetBox(List<Curve> curve) {
            XYZArray returnBox = new XYZArray();
            foreach (Curve curv in curve) {
                AddPt(curv.get_EndPoint(0), returnBox);
                AddPt(curv.get_EndPoint(1), returnBox);
            }
            return returnBox.GetBoundaryBox();
        }

        /// <summary>
        /// Box of boxes: each section's own bounding box contributes its two corners, and the box
        /// of those corners is returned.
        /// </summary>
        protected XYZArray GetBox(List<XYZArray> section) {
            XYZArray returnBoxPart = new XYZArray();
            for (int i = 0; i < section.Count; i++) {
                XYZArray arr = TELRETIAGeometryRvt.GetBoundaryBox(section[i]);
                AddPt(arr[0], returnBoxPart);
                AddPt(arr[1], returnBoxPart);
            }
            XYZArray returnBox = TELRETIAGeometryRvt.GetBoundaryBox(returnBoxPart);
            return returnBox;
        }

        /// <summary>
        /// Like the face version, but each vertex is first mapped into the given local frame, so
        /// the box is aligned with that frame rather than with the model axes.
        /// </summary>
        protected XYZArray GetBox(List<Face[]> faces, TransformRvt transform) {
            XYZArray returnBox = new XYZArray();
            foreach (Face[] faceArray in faces) {
                for (int i = 0; i < faceArray.Length; i++) {
                    XYZArray array = GetArrayFromFace(faceArray[i]);
                    foreach (XYZ vect in array) {
                        AddPt(TELRETIAGeometryRvt.TransformSinglePt2Local(vect, transform), returnBox);
                    }
                }
            }
            return TELRETIAGeometryRvt.GetBoundaryBox(returnBox);
        }

        /// <summary>
        /// Curve endpoints are mapped into the local frame before boxing.
        /// </summary>
        protected XYZArray GetBox(List<Curve> curve, TransformRvt transform) {
            XYZArray returnBox = new XYZArray();
            foreach (Curve curv in curve) {
                AddPt(TELRETIAGeometryRvt.TransformSinglePt2Local(curv.get_EndPoint(0), transform), returnBox);
                AddPt(TELRETIAGeometryRvt.TransformSinglePt2Local(curv.get_EndPoint(1), transform), returnBox);
            }
            return TELRETIAGeometryRvt.GetBoundaryBox(returnBox);
        }

        /// <summary>
        /// Each section's own box is taken first and its corners are then mapped into the local
        /// frame, so the result is the box of the transformed corners.
        /// </summary>
        protected XYZArray GetBox(List<XYZArray> section, TransformRvt transform) {
            XYZArray returnBoxPart = new XYZArray();
            for (int i = 0; i < section.Count; i++) {
                XYZArray arr = TELRETIAGeometryRvt.GetBoundaryBox(section[i]);
                AddPt(TELRETIAGeometryRvt.TransformSinglePt2Local(arr[0], transform), returnBoxPart);
                AddPt(TELRETIAGeometryRvt.TransformSinglePt2Local(arr[1], transform), returnBoxPart);
            }
            XYZArray returnBox = TELRETIAGeometryRvt.GetBoundaryBox(returnBoxPart);
            return returnBox;
        }

        /// <summary>
        /// Width of an outline: the X extent of its bounding box. For example, corners (1,2) and
        /// (4,7) give 3; an empty box gives 0.
        /// </summary>
        protected double GetRect_B(XYZArray section) {
            XYZArray boundingBox = TELRETIAGeometryRvt.GetBoundaryBox(section);
            if (boundingBox.Size != 0) {
                XYZ p = boundingBox[0];
                XYZ p2 = boundingBox[1];
                return Math.Abs(p.X - p2.X);
            }
            return 0;
        }

        /// <summary>
        /// Height of an outline: the Y extent, which is 5 for the same corners (1,2) and (4,7).
        /// </summary>
        protected double GetRect_H(XYZArray section) {
            XYZArray boundingBox = TELRETIAGeometryRvt.GetBoundaryBox(section);
            if (boundingBox.Size != 0) {
                XYZ p = boundingBox[0];
                XYZ p2 = boundingBox[1];
                return Math.Abs(p.Y - p2.Y);
            }
            return 0;
        }

        /// <summary>
        /// Turns a two-corner box into a closed rectangle in the XY plane with Z dropped. For
        /// example, corners (0,0,z1) and (2,3,z2) give (0,0), (0,3), (2,3), (2,0), (0,0).
        /// </summary>
        protected virtual XYZArray GetSectionForBox(XYZArray boxLoc) {
            XYZArray section = new XYZArray();
            XYZ p1 = boxLoc[0], p2 = boxLoc[1];
            XYZ pt1 = new XYZ(p1.X, p1.Y, 0.0);
            XYZ pt2 = new XYZ(p1.X, p2.Y, 0.0);
            XYZ pt3 = new XYZ(p2.X, p2.Y, 0.0);
            XYZ pt4 = new XYZ(p2.X, p1.Y, 0.0);
            AddPt(pt1, section);
            AddPt(pt2, section);
            AddPt(pt3, section);
            AddPt(pt4, section);
            // The closing point equals the first point, which AddPt would reject, so the duplicate
            // check is switched off.
            AddPt(pt1, section, false);
            return section;
        }

        /// <summary>
        /// Builds an outline from the first loop of a sketch profile, expressed in a frame derived
        /// from the sketch plane. A null profile, or one with no loops, gives an empty array.
        /// </summary>
        protected virtual XYZArray GetSectionForSketch(Sketch profile, Plane plane) {
            CurveArray array = null;
            TransformRvt tMat = new TransformRvt();
            if (profile != null) {
                // Only loop 0 is used; other loops of the profile are ignored.
                array = profile.Profile.Size > 0 ? profile.Profile[0] : null;
            }
            if (plane != null) {
                tMat.BasisX = plane.XVec;
                tMat.BasisY = plane.YVec;
                tMat.BasisZ = plane.Normal;
                tMat.Origin = plane.Origin;
                // When the plane's Y axis points downward, the frame is turned 180 degrees about
                // X. It is then always turned 180 degrees about Y, which reverses X and Z.
                if (plane.YVec.Z < 0.0) {
                    tMat = RotateTransformAixsX(tMat);
                }
                tMat = RotateTransformAixsY(tMat);
            }
            // A null plane leaves tMat as a default TransformRvt.
            if (array != null) {
                XYZArray arrayTmp = GetSectionForCurveArray(array);
                arrayTmp = TELRETIAGeometryRvt.TransformManyPt2Local(arrayTmp, tMat);
                return arrayTmp;
            }
            return new XYZArray();
        }

        /// <summary>
        /// Outline from a profile's curves; profile must not be null.
        /// </summary>
        protected virtual XYZArray GetSectionForProfile(Profile profile) {
            CurveArray array = profile.Curves;
            if (array != null) {
                return GetSectionForCurveArray(array);
            }
            return new XYZArray();
        }

        /// <summary>
        /// Each curve is tessellated into its own point list, and GetSectionForListArray chains the
        /// pieces into outlines.
        /// </summary>
        protected virtual XYZArray GetSectionForCurveArray(CurveArray curves) {
            XYZArray array;
            List<XYZArray> listArray = new List<XYZArray>();
            for (int i = 0; i < curves.Size; i++) {
                array = new XYZArray(curves[i].Tessellate());
                listArray.Add(array);
            }
            return GetSectionForListArray(listArray);
        }

        /// <summary>
        /// Chains point lists whose ends meet into closed outlines. The first piece seeds a chain,
        /// and remaining pieces are appended forward or reversed when an end matches the chain's
        /// last point. When a piece meets both chain ends, the closed chain is copied to the output
        /// and a new chain starts. A chain that no piece extends is dropped, and the input list is
        /// consumed. For example, (0,0)-(1,0), (1,0)-(1,1), (0,0)-(1,1) gives (0,0), (1,0), (1,1),
        /// (0,0).
        /// </summary>
        protected virtual XYZArray GetSectionForListArray(List<XYZArray> listArray) {
            int nMax = -1;
            XYZArray temp = null;
            XYZArray arrayInTmp = new XYZArray();
            XYZArray arrayOut = new XYZArray();
            if (listArray.Count > 0) {
                temp = listArray[0];
                if (temp != null) {
                    for (int i = 0; i < temp.Size; i++) {
                        XYZ pt = temp[i];
                        AddPt(pt, arrayInTmp);
                    }
                    // The seed is removed so the scan only sees unused pieces.
                    listArray.RemoveAt(0);
                }
                // A single piece, even a closed one, never enters the loop, so the output is then
                // empty.
                if ((arrayInTmp.Size != 0) && (listArray.Count >= 1)) {
                    do {
                        nMax++;
                        temp = listArray[nMax];
                        if (temp != null) {
                            XYZ ptTmp1 = temp[0];
                            XYZ ptTmp2 = temp.Last;
                            XYZ ptInTmp1 = arrayInTmp[0];
                            XYZ ptInTmp2 = arrayInTmp.Last;
                            // Closing case: the piece's two ends match the chain's two ends in
                            // either pairing.
                            if ((TELRETIAGeometryRvt.PointsAreAlmostEqual(ptInTmp1, ptTmp2) && TELRETIAGeometryRvt.PointsAreAlmostEqual(ptInTmp2, ptTmp1))
                                                                    || (TELRETIAGeometryRvt.PointsAreAlmostEqual(ptInTmp1, ptTmp1) && TELRETIAGeometryRvt.PointsAreAlmostEqual(ptInTmp2, ptTmp2))) {
                                // forward is true when the piece runs from the chain end back to
                                // the chain start, so it is appended in stored order; otherwise it
                                // is walked backwards. Its first point equals the chain end and is
                                // skipped. Its last point equals the chain start and is added
                                // without the duplicate check, which closes the outline.
                                bool forward = TELRETIAGeometryRvt.PointsAreAlmostEqual(ptInTmp1, ptTmp2) && TELRETIAGeometryRvt.PointsAreAlmostEqual(ptInTmp2, ptTmp1);
                                for (int i = 1; i < temp.Size; i++) {
                                    XYZ ptTmp = forward ? temp[i] : temp[temp.Size - 1 - i];
                                    AddPt(ptTmp, arrayInTmp, false);
                                }
                                // nMax is set to 0 here and then to -1 once a new seed is taken,
                                // so the next scan begins at the first remaining piece.
                                listArray.RemoveAt(nMax);
                                nMax = 0;
                                for (int i = 0; i < arrayInTmp.Size; i++) {
                                    AddPt(arrayInTmp[i], arrayOut, false);
                                }
                                // Every piece used: the output holds all closed chains found, in
                                // order.
                                if (listArray.Count == 0) {
                                    break;
                                }
                                arrayInTmp = new XYZArray();
                                temp = listArray[0];
                                for (int i = 0; i < temp.Size; i++) {
                                    XYZ ptTmp = temp[i];
                                    AddPt(ptTmp, arrayInTmp);
                                }
                                listArray.RemoveAt(0);
                                nMax = -1;
                            } else if (TELRETIAGeometryRvt.PointsAreAlmostEqual(ptInTmp2, ptTmp1)) {
                                // The piece starts where the chain ends: its points after the
                                // first are appended in order, and AddPt rejects duplicates of the
                                // chain ends.
                                for (int i = 1; i < temp.Size; i++) {
                                    XYZ ptTmp = temp[i];
                                    AddPt(ptTmp, arrayInTmp);
                                }
                                listArray.RemoveAt(nMax);
                                nMax = -1;
                            } else if (TELRETIAGeometryRvt.PointsAreAlmostEqual(ptInTmp2, ptTmp2)) {
                                // The piece ends where the chain ends: it is appended backwards,
                                // starting from its second-to-last point.
                                for (int i = temp.Size - 2; i >= 0; i--) {
                                    XYZ ptTmp = temp[i];
                                    AddPt(ptTmp, arrayInTmp);
                                }
                                listArray.RemoveAt(nMax);
                                nMax = -1;
                            }
                        }
                        // The scan reached the last remaining piece without a match. The open
                        // chain is discarded and the first remaining piece seeds a new one, so
                        // open chains never reach the output.
                        if (nMax == listArray.Count - 1 && listArray.Count != 0) {
                            arrayInTmp.Clear();
                            temp = listArray[0];
                            for (int i = 0; i < temp.Size; i++) {
                                XYZ ptTmp = temp[i];
                                AddPt(ptTmp, arrayInTmp);
                            }
                            listArray.RemoveAt(0);
                            nMax = -1;
                        }
                    } while (listArray.Count > 0);
                }
            }
            return arrayOut;
        }

        /// <summary>
        /// Projects a two-corner box onto the axis planes as closed rectangles at Z 0, returned as
        /// Left, Right, Bottom, Top. Left and Right are the same XY rectangle, Bottom uses (Y, Z)
        /// and Top uses (X, Z). Append is used directly, so the closing duplicate is kept.
        /// </summary>
        protected virtual List<XYZArray> GetSectionListForBox(XYZArray boxLoc) {
            XYZArray LeftParam = new XYZArray();
            XYZArray RightParam = new XYZArray();
            XYZArray BottomParam = new XYZArray();
            XYZArray TopParam = new XYZArray();

            XYZ p1 = boxLoc[0], p2 = boxLoc[1];
            XYZ pt1 = new XYZ(p1.X, p1.Y, 0.0);
            XYZ pt2 = new XYZ(p1.X, p2.Y, 0.0);
            XYZ pt3 = new XYZ(p2.X, p2.Y, 0.0);
            XYZ pt4 = new XYZ(p2.X, p1.Y, 0.0);

            LeftParam.Append(pt1);
            LeftParam.Append(pt2);
            LeftParam.Append(pt3);
            LeftParam.Append(pt4);
            LeftParam.Append(pt1);

            pt1 = new XYZ(p1.X, p1.Y, 0.0);
            pt2 = new XYZ(p1.X, p2.Y, 0.0);
            pt3 = new XYZ(p2.X, p2.Y, 0.0);
            pt4 = new XYZ(p2.X, p1.Y, 0.0);

            RightParam.Append(pt1);
            RightParam.Append(pt2);
            RightParam.Append(pt3);
            RightParam.Append(pt4);
            RightParam.Append(pt1);

            pt1 = new XYZ(p1.X, p1.Z, 0.0);
            pt2 = new XYZ(p1.X, p2.Z, 0.0);
            pt3 = new XYZ(p2.X, p2.Z, 0.0);
            pt4 = new XYZ(p2.X, p1.Z, 0.0);

            TopParam.Append(pt1);
            TopParam.Append(pt2);
            TopParam.Append(pt3);
            TopParam.Append(pt4);
            TopParam.Append(pt1);

            // For corners (0,0,0) and (2,3,5), this rectangle is (0,0), (0,5), (3,5), (3,0),
            // (0,0).
            pt1 = new XYZ(p1.Y, p1.Z, 0.0);
            pt2 = new XYZ(p1.Y, p2.Z, 0.0);
            pt3 = new XYZ(p2.Y, p2.Z, 0.0);
            pt4 = new XYZ(p2.Y, p1.Z, 0.0);

            BottomParam.Append(pt1);
            BottomParam.Append(pt2);
            BottomParam.Append(pt3);
            BottomParam.Append(pt4);
            BottomParam.Append(pt1);

            List<XYZArray> returnSection = new List<XYZArray>();
            returnSection.Add(LeftParam);
            returnSection.Add(RightParam);
            returnSection.Add(BottomParam);
            returnSection.Add(TopParam);

            return returnSection;
        }

        /// <summary>
        /// Overload that keeps the top and bottom outlines as found, instead of reducing them to an
        /// inner rectangle.
        /// </summary>
        protected virtual List<XYZArray> GetSectionListForSolid(List<Face[]> faces, XYZArray boxLoc, TransformRvt transform, bool localCoord) {
            return GetSectionListForSolid(faces, boxLoc, transform, localCoord, false);
        }

        /// <summary>
        /// Builds four 2D outlines of a prismatic solid in its local frame: top face, bottom face,
        /// longitudinal cut and width cut, in that order. Horizontal planar faces at the top or
        /// bottom level of boxLoc give the end outlines, and AnalizeFace builds the two vertical
        /// cuts for each solid. GetSectionFromMultiSolid merges outlines from several solids. A
        /// missing top or bottom outline is synthesised from the cuts and the box.
        /// </summary>
        protected virtual List<XYZArray> GetSectionListForSolid(List<Face[]> faces, XYZArray boxLoc, TransformRvt transform, bool localCoord, bool middleBotTopSection) {
            List<XYZArray> sectionsBot = new List<XYZArray>();
            List<XYZArray> sectionsTop = new List<XYZArray>();
            List<XYZArray> sectionsL = new List<XYZArray>();
            List<XYZArray> sectionsW = new List<XYZArray>();
            XYZArray outSecTop = new XYZArray();
            XYZArray outSecBot = new XYZArray();
            double zTop = 0.0;
            double zBot = 0.0;
            double angle = 0.0;
            double angleBot = 0.0;
            // The first box point's Z is taken as the top level and the second's as the bottom; a
            // box without exactly two points leaves both at 0.
            if (boxLoc.Size == 2) {
                zTop = boxLoc[0].Z;
                zBot = boxLoc[1].Z;
            }
            XYZ zAxis = new XYZ(0, 0, 1);
            XYZArray arrayTmp;
            foreach (Face[] fArray in faces) {
                foreach (Face f in fArray) {
                    PlanarFace pFace = f as PlanarFace;
                    if (null != pFace) {
                        XYZ normal = pFace.Normal;
                        if (!localCoord) {
                            normal = TELRETIAGeometryRvt.TransformVector2Local(normal, transform);
                        }
                        // Only faces whose normal is parallel or opposite to Z within
                        // EpsilonDouble, that is horizontal faces, are used here.
                        if (Math.Abs(Math.Abs(normal.Z) - Math.Abs(zAxis.Z)) < TELRETIAGeometry.EpsilonDouble) {
                            arrayTmp = GetArrayFromFace(pFace);
                            if (!localCoord) {
                                arrayTmp = TELRETIAGeometryRvt.TransformManyPt2Local(arrayTmp, transform);
                            }
                            // Each face outline is rotated by its own angle so its box is
                            // axis-aligned, and the built section is rotated back by the same
                            // angle.
                            angle = arrayTmp.GetAngleSection();
                            if (angle != 0) {
                                arrayTmp = arrayTmp.RotateXYClockwiseManyPoints(angle);
                            }
                            XYZArray box = arrayTmp.GetBoundaryBox();
                            XYZArray sect1 = new XYZArray();
                            XYZArray sect2 = new XYZArray();
                            // A face counts as top or bottom only if its whole box lies at that
                            // level; faces at intermediate heights add nothing.
                            if (Math.Abs(box[0].Z - zTop)
                                                            < TELRETIAGeometry.EpsilonDouble && Math.Abs(box[1].Z - zTop)
                                                            < TELRETIAGeometry.EpsilonDouble) {
                                GetSectionTopBotSolid(box, arrayTmp, middleBotTopSection, sect1);
                            } else if (Math.Abs(box[0].Z - zBot) < TELRETIAGeometry.EpsilonDouble
                                                            && Math.Abs(box[1].Z - zBot) < TELRETIAGeometry.EpsilonDouble) {
                                GetSectionTopBotSolid(box, arrayTmp, middleBotTopSection, sect2);
                            }
                            if (sect1.Size != 0) {
                                // Outlines are made clockwise before merging, to match the
                                // clockwise outlines the shape merger produces.
                                sectionsTop.Add(CheckClockOrient(TELRETIAGeometryRvt.RotateXYAntiClockwiseManyPoints(sect1, angle)));
                            }
                            if (sect2.Size != 0) {
                                sectionsBot.Add(CheckClockOrient(TELRETIAGeometryRvt.RotateXYAntiClockwiseManyPoints(sect2, angle)));
                            }
                        }
                    }
                }
            }
            // Overlapping pieces from several solids are merged; an empty list gives an empty
            // outline.
            outSecBot = GetSectionFromMultiSolid(sectionsBot);
            outSecTop = GetSectionFromMultiSolid(sectionsTop);
            angleBot = outSecBot.GetAngleSection();
            angle = outSecTop.GetAngleSection();
            // If the bottom outline is axis-aligned but the top one is turned, the cuts are built
            // with angle 0 instead of the top outline's angle.
            if (Math.Abs(angleBot - angle) > TELRETIAGeometry.EpsilonDouble && Math.Abs(angleBot) < TELRETIAGeometry.EpsilonDouble && Math.Abs(angleBot) < 0.01) {
                angle = 0;
            }
            XYZArray sectTmpL;
            XYZArray sectTmpW;
            foreach (Face[] fArray in faces) {
                sectTmpL = new XYZArray();
                sectTmpW = new XYZArray();
                // The longitudinal cut is built against the X axis and the width cut against the Y
                // axis, both turned by angle.
                AnalizeFace(fArray, angle, transform, localCoord, new XYZ(1, 0, 0), ref sectTmpL);
                AnalizeFace(fArray, angle, transform, localCoord, new XYZ(0, 1, 0), ref sectTmpW);
                // Longitudinal points are flattened to (Y, Z) and width points to (X, Z), so each
                // cut is a 2D outline with height in its Y coordinate.
                for (int i = 0; i < sectTmpL.Size; i++) {
                    XYZ pt = sectTmpL[i];
                    sectTmpL[i] = new XYZ(pt.Y, pt.Z, 0.0);
                }
                for (int i = 0; i < sectTmpW.Size; i++) {
                    XYZ pt = sectTmpW[i];
                    sectTmpW[i] = new XYZ(pt.X, pt.Z, 0.0);
                }
                sectionsL.Add(CheckClockOrient(sectTmpL));
                sectionsW.Add(CheckClockOrient(sectTmpW));
            }
            sectTmpL = GetSectionFromMultiSolid(sectionsL);
            sectTmpW = GetSectionFromMultiSolid(sectionsW);
            // Only the missing end outlines are filled; the call writes into the empty arrays in
            // place.
            if ((outSecTop.Size == 0) || (outSecBot.Size == 0)) {
                GetNewTopBottomSect(sectTmpL, sectTmpW, boxLoc, outSecTop, outSecBot);
            }

            // The order is top, bottom, longitudinal, width, and callers read the outlines by
            // these positions.
            List<XYZArray> returnListSection = new List<XYZArray>();
            returnListSection.Add(outSecTop);
            returnListSection.Add(outSecBot);
            returnListSection.Add(sectTmpL);
            returnListSection.Add(sectTmpW);
            return returnListSection;
        }

        /// <summary>
        /// Builds the width outline of a solid bent along an arc. Vertical cylindrical faces give
        /// vertical segments and horizontal planar faces give slanted or horizontal ones, each
        /// placed at (arc radius − face radius), signed by the arc's turning direction, against
        /// height. Segments are chained per solid, merged across solids and passed to
        /// GetSectionListForArc. For example, arc radius 10 and a face at radius 9.5 with nOrient 1
        /// give X 0.5.
        /// </summary>
        protected virtual List<XYZArray> GetSectionListForSolid(List<Face[]> faces, Arc arc, TransformRvt transform, bool localCoord) {
            // nOrient is -1 for a clockwise arc and 1 otherwise, so offsets keep the same sense
            // whichever way the arc is drawn.
            int nOrient = GetOrientSetionArc(arc) ? -1 : 1;
            XYZ centerArc = TELRETIAGeometryRvt.TransformSinglePt2Local(arc.Center, transform);
            List<XYZArray> sectionsW = new List<XYZArray>();
            List<XYZArray> sectionsTmp = new List<XYZArray>();
            XYZ zAxis = new XYZ(0, 0, 1);
            foreach (Face[] fArray in faces) {
                sectionsW.Clear();
                for (int i = 0; i < fArray.Length; i++) {
                    CylindricalFace cFace = fArray[i] as CylindricalFace;
                    if (null != cFace) {
                        XYZ axis = TELRETIAGeometryRvt.TransformVector2Local(cFace.Axis, transform);
                        // A cylinder counts only if its axis is vertical in the local frame.
                        if (Math.Abs(Math.Abs(TELRETIAGeometryRvt.DotProduct(axis, zAxis)) - 1) < TELRETIAGeometry.EpsilonDouble) {
                            XYZArray array = GetArrayFromFace(cFace);
                            if (!localCoord) {
                                array = TELRETIAGeometryRvt.TransformManyPt2Local(array, transform);
                            }
                            XYZArray box = array.GetBoundaryBox();
                            XYZ pt = array[0];
                            // The arc centre is moved to the height of the face's first point, so
                            // the radius is measured in plan.
                            centerArc = new XYZ(centerArc.X, centerArc.Y, pt.Z);
                            double radius = TELRETIAGeometryRvt.GetDistance(pt, centerArc);
                            XYZArray sectT = new XYZArray();
                            // The segment spans the face box from the first corner's height to the
                            // second's, at a single radial offset.
                            pt = new XYZ((arc.Radius - radius) * nOrient, box[0].Z, 0.0);
                            AddPt(pt, sectT);
                            pt = new XYZ((arc.Radius - radius) * nOrient, box[1].Z, 0.0);
                            AddPt(pt, sectT);
                            sectionsW.Add(sectT);
                        }
                    }
                    PlanarFace pFace = fArray[i] as PlanarFace;
                    if (null != pFace) {
                        XYZ axis = TELRETIAGeometryRvt.TransformVector2Local(pFace.Normal, transform);
                        // A horizontal planar face gives a segment from its outermost radius at
                        // the first box corner's height to its innermost radius at the second's.
                        if (Math.Abs(Math.Abs(TELRETIAGeometryRvt.DotProduct(axis, zAxis)) - 1) < TELRETIAGeometry.EpsilonDouble) {
                            XYZArray array = GetArrayFromFace(pFace);
                            if (!localCoord) {
                                array = TELRETIAGeometryRvt.TransformManyPt2Local(array, transform);
                            }
                            XYZArray box = array.GetBoundaryBox();
                            // GetRadius returns the largest and the smallest plan distance from
                            // the centre, in that order.
                            double[] radius = GetRadius(array, centerArc);
                            XYZArray sectTmp = new XYZArray();
                            XYZ pt = new XYZ((arc.Radius - radius[0]) * nOrient, box[0].Z, 0.0);
                            AddPt(pt, sectTmp);
                            pt = new XYZ((arc.Radius - radius[1]) * nOrient, box[1].Z, 0.0);
                            AddPt(pt, sectTmp);
                            sectionsW.Add(sectTmp);
                        }
                    }
                }
                // Segments of one solid are chained into a closed outline. sectionsW is cleared at
                // the start of the next solid, and GetSectionForListArray consumes it.
                sectionsTmp.Add(GetSectionForListArray(sectionsW));
            }
            // When nothing merges, the result is an empty array, and GetSectionListForArc turns
            // that into an empty list.
            XYZArray sectionOut = GetSectionFromMultiSolid(sectionsTmp);
            if (sectionOut != null) {
                return GetSectionListForArc(arc, sectionOut);
            }
            return new List<XYZArray>();
        }

        /// <summary>
        /// Unrolls an arc member's width outline into flat strips along the arc. Each strip runs
        /// from 0 to the arc length in X and uses the outline's X values as Y. Bottom uses the X
        /// span of the first row after sorting by Y, Right the span of the last row, and Top the
        /// full X span. The returned list is Bottom, Right, the outline itself, Top; an empty or
        /// null outline gives an empty list.
        /// </summary>
        protected virtual List<XYZArray> GetSectionListForArc(Arc arc, XYZArray sectionW) {
            XYZArray BottomParam = new XYZArray(); ;
            XYZArray RightParam = new XYZArray(); ;
            XYZArray TopParam = new XYZArray(); ;
            if ((sectionW != null) && (sectionW.Size > 0)) {
                XYZArray sectWSettings = new XYZArray(sectionW);
                // Sorting a copy keeps sectionW's own point order for the returned list.
                sectWSettings.SortByY();
                // numB and numT start at the first point after sorting and move to the smallest
                // and the largest X with the same Y; numR and numL do the same for the last point.
                // For example, first-row X values -0.1 and 0.1 put numB at -0.1 and numT at 0.1.
                int numB = 0, numT = 0, numR = sectWSettings.Size - 1, numL = sectWSettings.Size - 1;
                for (int i = 0; i < sectWSettings.Size; i++) {
                    if (TELRETIAGeometry.IsEqual(sectWSettings[numB].Y, sectWSettings[i].Y) && sectWSettings[numB].X > sectWSettings[i].X) {
                        numB = i;
                    }
                    if (TELRETIAGeometry.IsEqual(sectWSettings[numR].Y, sectWSettings[i].Y) && sectWSettings[numR].X > sectWSettings[i].X) {
                        numR = i;
                    }
                    if (TELRETIAGeometry.IsEqual(sectWSettings[numT].Y, sectWSettings[i].Y) && sectWSettings[numT].X < sectWSettings[i].X) {
                        numT = i;
                    }
                    if (TELRETIAGeometry.IsEqual(sectWSettings[numL].Y, sectWSettings[i].Y) && sectWSettings[numL].X < sectWSettings[i].X) {
                        numL = i;
                    }
                }
                // Curve.Length is the length along the arc, so the strips have the unrolled length
                // of the member.
                double lengthArc = arc.Length;

                // For the example above and arc length 12, Bottom is (0,-0.1), (12,-0.1),
                // (12,0.1), (0,0.1), (0,-0.1).
                XYZ tmp = new XYZ(0.0, sectWSettings[numB].X, 0.0);
                AddPt(tmp, BottomParam);
                tmp = new XYZ(lengthArc, sectWSettings[numB].X, 0.0);
                AddPt(tmp, BottomParam);
                tmp = new XYZ(lengthArc, sectWSettings[numT].X, 0.0);
                AddPt(tmp, BottomParam);
                tmp = new XYZ(0.0, sectWSettings[numT].X, 0.0);
                AddPt(tmp, BottomParam);
                tmp = new XYZ(0.0, sectWSettings[numB].X, 0.0);
                AddPt(tmp, BottomParam, false);

                // Right follows the same pattern, using the last row's span.
                tmp = new XYZ(0.0, sectWSettings[numR].X, 0.0);
                AddPt(tmp, RightParam);
                tmp = new XYZ(lengthArc, sectWSettings[numR].X, 0.0);
                AddPt(tmp, RightParam);
                tmp = new XYZ(lengthArc, sectWSettings[numL].X, 0.0);
                AddPt(tmp, RightParam);
                tmp = new XYZ(0.0, sectWSettings[numL].X, 0.0);
                AddPt(tmp, RightParam);
                tmp = new XYZ(0.0, sectWSettings[numR].X, 0.0);
                AddPt(tmp, RightParam, false);

                // The horizontal extremes are taken over all points of the outline.
                double maxValue = sectWSettings[0].X, minValue = sectWSettings[0].X;
                for (int i = 1; i < sectWSettings.Size; i++) { maxValue = Math.Max(maxValue, sectWSettings[i].X); minValue = Math.Min(minValue, sectWSettings[i].X); }

                // Top spans the full X range found above and is walked in the opposite turning
                // direction to Bottom and Right.
                tmp = new XYZ(0.0, minValue, 0.0);
                AddPt(tmp, TopParam);
                tmp = new XYZ(0.0, maxValue, 0.0);
                AddPt(tmp, TopParam);
                tmp = new XYZ(lengthArc, maxValue, 0.0);
                AddPt(tmp, TopParam);
                tmp = new XYZ(lengthArc, minValue, 0.0);
                AddPt(tmp, TopParam);
                tmp = new XYZ(0.0, minValue, 0.0);
                AddPt(tmp, TopParam, false);

                // Position 2 holds the input outline itself, not a copy.
                List<XYZArray> ListArray = new List<XYZArray>();
                ListArray.Add(BottomParam);
                ListArray.Add(RightParam);
                ListArray.Add(sectionW);
                ListArray.Add(TopParam);
                return ListArray;
            }
            return new List<XYZArray>();
        }

        /// <summary>
        /// Reverses the outline in place when IsClockwiseOrientation reports that it is not
        /// clockwise.
        /// </summary>
        protected void OrientSectionClockWise(XYZArray section) {
            if (!TELRETIAGeometry.IsClockwiseOrientation(section.getDblArray())) {
                section.Reverse();
            }
        }

        /// <summary>
        /// Rotates the point order in place so the outline starts at the point nearest the first
        /// bounding-box corner taken at Z 0. For example, [A, B, C, D] with C nearest becomes [C,
        /// D, A, B]. Nothing changes when the first point is already nearest or the box does not
        /// have two points.
        /// </summary>
        protected void OrderSectionDueToBoundingBox(XYZArray section) {

            XYZArray bb = TELRETIAGeometryRvt.GetBoundaryBox(section);
            if (bb.Count == 2) {
                XYZ pt = new XYZ(bb[0].X, bb[0].Y, 0);
                int numMin = -1;
                double minLength = 0;
                for (int i = 0; i < section.Count; i++) {
                    double length = TELRETIAGeometryRvt.GetDistance(section[i], pt);
                    if (length < minLength || numMin < 0) { numMin = i; minLength = length; }
                }
                // Ties keep the earliest index, because only a strictly shorter distance replaces
                // the current one.
                if (numMin > 0) {
                    List<XYZ> tmpRest = section.GetRange(0, numMin);
                    section.RemoveRange(0, numMin);
                    section.AddRange(tmpRest);
                }
            }
        }

        /// <summary>
        /// Negates Z and rebuilds Y as Z × X, which negates Y as well, so the frame turns 180
        /// degrees about its X axis and keeps its handedness.
        /// </summary>
        protected TransformRvt RotateTransformAixsX(TransformRvt transform) {
            TransformRvt retValue = new TransformRvt();
            retValue.BasisZ = new XYZ(-transform.BasisZ.X, -transform.BasisZ.Y, -transform.BasisZ.Z);
            retValue.BasisX = transform.BasisX;
            retValue.BasisY = TELRETIAGeometryRvt.CrossProduct(retValue.BasisZ, retValue.BasisX);
            retValue.Origin = transform.Origin;
            return retValue;
        }

        /// <summary>
        /// Negates X and rebuilds Z as X × Y, which negates Z as well: a 180 degree turn about Y.
        /// Basis Y and the origin are cloned.
        /// </summary>
        protected TransformRvt RotateTransformAixsY(TransformRvt transform) {
            TransformRvt retValue = new TransformRvt();
            retValue.BasisY = transform.BasisY.Clone();
            retValue.BasisX = new XYZ(-transform.BasisX.X, -transform.BasisX.Y, -transform.BasisX.Z);
            retValue.BasisZ = TELRETIAGeometryRvt.CrossProduct(retValue.BasisX, retValue.BasisY);
            retValue.Origin = transform.Origin.Clone();
            return retValue;
        }

        /// <summary>
        /// The new X is the old Y and the new Y is the negated old X; Z is rebuilt as their cross
        /// product, which equals the old Z for an orthonormal right-handed frame. The result is a
        /// quarter turn about Z.
        /// </summary>
        protected TransformRvt RotateTransformAixsZ(TransformRvt transform) {
            TransformRvt retValue = new TransformRvt();
            XYZ bazisXNeg = new XYZ(-transform.BasisX.X, -transform.BasisX.Y, -transform.BasisX.Z);
            retValue.BasisX = transform.BasisY;
            retValue.BasisY = bazisXNeg;
            retValue.BasisZ = TELRETIAGeometryRvt.CrossProduct(retValue.BasisX, retValue.BasisY);
            retValue.Origin = transform.Origin;
            return retValue;
        }

        /// <summary>
        /// Swaps Y and Z and keeps X; exchanging two axes mirrors the frame, so its handedness
        /// flips.
        /// </summary>
        protected TransformRvt ReplaceTransformAixsX(TransformRvt transform) {
            TransformRvt retValue = new TransformRvt();
            retValue.BasisX = transform.BasisX;
            retValue.BasisY = transform.BasisZ;
            retValue.BasisZ = transform.BasisY;
            retValue.Origin = transform.Origin;
            return retValue;
        }

        /// <summary>
        /// Swaps X and Z and keeps Y; like the other axis swaps, this flips handedness.
        /// </summary>
        protected TransformRvt ReplaceTransformAixsY(TransformRvt transform) {
            TransformRvt retValue = new TransformRvt();
            retValue.BasisX = transform.BasisZ;
            retValue.BasisY = transform.BasisY;
            retValue.BasisZ = transform.BasisX;
            retValue.Origin = transform.Origin;
            return retValue;
        }

        /// <summary>
        /// Swaps X and Y and keeps Z, which also flips handedness.
        /// </summary>
        protected TransformRvt ReplaceTransformAixsZ(TransformRvt transform) {
            TransformRvt retValue = new TransformRvt();
            retValue.BasisX = transform.BasisY;
            retValue.BasisY = transform.BasisX;
            retValue.BasisZ = transform.BasisZ;
            retValue.Origin = transform.Origin;
            return retValue;
        }

        /// <summary>
        /// A null transform yields a default TransformDbl instead of throwing.
        /// </summary>
        protected static TransformDbl ConvertTransformDbl(Transform transform) {
            TransformDbl retValue = new TransformDbl();
            if (transform != null) {
                retValue.BasisX = transform.BasisX.XYZToDouble();
                retValue.BasisY = transform.BasisY.XYZToDouble();
                retValue.BasisZ = transform.BasisZ.XYZToDouble();
                retValue.Origin = transform.Origin.XYZToDouble();
            }
            return retValue;
        }

        /// <summary>
        /// Copies the Revit transform's axes and origin. A null transform gives a default
        /// TransformRvt, which GetGeomElement relies on when no instance was found.
        /// </summary>
        protected static TransformRvt ConvertTransformRvt(Transform transform) {
            TransformRvt retValue = new TransformRvt();
            if (transform != null) {
                retValue.BasisX = transform.BasisX;
                retValue.BasisY = transform.BasisY;
                retValue.BasisZ = transform.BasisZ;
                retValue.Origin = transform.Origin;
            }
            return retValue;
        }

        /// <summary>
        /// Frame from the first two points: X along the segment, Y its horizontal perpendicular and
        /// Z = X × Y, with the origin at the start. For (0,0,0) to (3,4,0) this gives X
        /// (0.6,0.8,0), Y (-0.8,0.6,0) and Z (0,0,1).
        /// </summary>
        protected TransformRvt CreateTransformFromArray(XYZArray drivingLine) {
            TransformRvt trans = new TransformRvt();
            XYZ start = drivingLine[0];
            XYZ end = drivingLine[1];
            XYZ basis = TELRETIAGeometryRvt.Subtract(end, start);
            trans.BasisX = TELRETIAGeometryRvt.GetUnitVector(basis);
            // The perpendicular is built in plan from X's horizontal components, so it depends on
            // the segment not being vertical.
            trans.BasisY = new XYZ(-trans.BasisX.Y, trans.BasisX.X, 0);
            trans.BasisY = trans.BasisY.GetUnitVector();
            trans.BasisZ = TELRETIAGeometryRvt.CrossProduct(trans.BasisX, trans.BasisY);
            trans.Origin = start;
            return trans;
        }

        /// <summary>
        /// Frame for a curve, with BasisX along the curve, BasisY across it and the origin at the
        /// start point. For a line, BasisY is the line direction rotated by RotateXYAntiClockwise
        /// with its Z removed, and BasisZ is the cross product. For an arc, BasisZ is vertical and
        /// BasisY is radial, pointing toward the centre or away from it so that BasisX follows the
        /// arc's direction at its start.
        /// </summary>
        protected TransformRvt CreateTransformFromCurve(Curve curve) {
            XYZ start = curve.get_EndPoint(0);
            XYZ end = curve.get_EndPoint(1);
            TransformRvt trans = new TransformRvt();
            XYZ origin = start;
            // pi here is the degrees-to-radians factor, so 90 * pi is a right angle in radians.
            const double pi = Math.PI / 180;
            XYZ bazisY = TELRETIAGeometryRvt.Subtract(end, start);
            bazisY = bazisY.GetUnitVector();
            XYZ bazisZ = TELRETIAGeometryRvt.RotateXYAntiClockwise(bazisY, 90 * pi);
            bazisZ = new XYZ(bazisZ.X, bazisZ.Y, 0.0);
            XYZ bazisX = TELRETIAGeometryRvt.CrossProduct(bazisY, bazisZ);
            // The arc case replaces the line frame built above.
            Arc arc = curve as Arc;
            if (null != arc) {
                XYZArray array = new XYZArray(curve.Tessellate());
                if (array.Size >= 2) {
                    XYZ pt1 = TELRETIAGeometryRvt.Subtract(array[1], array[0]);
                    pt1 = pt1.GetUnitVector();
                    bazisZ = TELRETIAGeometryRvt.Subtract(arc.Center, start);
                    bazisZ = bazisZ.GetUnitVector();
                    bazisX = new XYZ(0.0, 0.0, 1.0);
                    bazisY = TELRETIAGeometryRvt.CrossProduct(bazisZ, bazisX);
                    double tmp = TELRETIAGeometryRvt.DotProduct(pt1, bazisY);
                    // The first tessellation chord stands in for the start tangent. If it is not
                    // within about 26 degrees of the candidate direction (dot below 0.9), the
                    // radial axis is reversed. For example, with the centre at the origin and
                    // start (R,0,0), inward (-1,0,0) × up gives (0,1,0), which a counter-clockwise
                    // arc keeps. A clockwise arc, with tangent (0,-1,0), switches to outward
                    // (1,0,0) and gets (0,-1,0).
                    if (tmp < 0.9) {
                        bazisZ = TELRETIAGeometryRvt.Subtract(start, arc.Center);
                        bazisZ = bazisZ.GetUnitVector();
                        bazisY = TELRETIAGeometryRvt.CrossProduct(bazisZ, bazisX);
                    }
                }
            }
            // The local names are permuted on output: bazisY becomes BasisX, bazisZ becomes BasisY
            // and bazisX becomes BasisZ.
            trans.BasisX = bazisY;
            trans.BasisY = bazisZ;
            trans.BasisZ = bazisX;
            trans.Origin = origin;
            return trans;
        }

        /// <summary>
        /// Frame for a set of curves. Without arcs, BasisX follows the longest horizontal curve and
        /// BasisZ the longest non-horizontal one turned to point up, or global Z if there is none;
        /// BasisY = Z × X. The origin is the start of that horizontal curve, lifted to the middle
        /// height of the vertical one. For example, (0,0,0)-(5,0,0) and (0,0,0)-(0,0,3) give X
        /// (1,0,0), Y (0,1,0), Z (0,0,1) and origin (0,0,1.5).
        /// </summary>
        protected TransformRvt CreateTransformFromCurves(List<Curve> curves) {
            double maxValue = 0.0;
            double maxValueZ = 0.0;
            Arc arc = null;
            XYZ start = new XYZ(), end = new XYZ(), startMax = new XYZ(), endMax = new XYZ(), startMaxZ = new XYZ(), endMaxZ = new XYZ();
            TransformRvt trans = new TransformRvt();
            foreach (Curve curve in curves) {
                start = curve.get_EndPoint(0);
                end = curve.get_EndPoint(1);
                double lenght = TELRETIAGeometryRvt.GetDistance(end, start);
                // The first arc found is kept, and from then on every curve goes to the
                // non-horizontal branch.
                if (arc == null) {
                    arc = curve as Arc;
                }
                // Horizontal means equal end heights within EpsilonDouble. A longer curve replaces
                // the current one only when it is longer by more than EpsilonDouble, so among
                // equal lengths the first wins.
                if (Math.Abs(start.Z - end.Z) < TELRETIAGeometry.EpsilonDouble && arc == null) {
                    if (maxValue < lenght && Math.Abs(maxValue - lenght) > TELRETIAGeometry.EpsilonDouble) {
                        startMax = start;
                        endMax = end;
                        maxValue = lenght;
                    }
                } else {
                    // Only curves whose ends differ in height compete for the vertical direction.
                    if (Math.Abs(start.Z - end.Z) > TELRETIAGeometry.EpsilonDouble && maxValueZ < lenght) {
                        startMaxZ = start;
                        endMaxZ = end;
                        maxValueZ = lenght;
                    }
                }
            }
            if (arc == null) {
                XYZ bazisY = TELRETIAGeometryRvt.GetUnitVector(TELRETIAGeometryRvt.Subtract(endMax, startMax));
                trans.BasisX = bazisY;
                XYZ bazisZ = new XYZ(0, 0, 1);
                // BasisZ points upward whichever end of the vertical curve is higher; equal
                // heights, including the case with no vertical curve, keep (0,0,1).
                if (startMaxZ.Z < endMaxZ.Z) {
                    bazisZ = TELRETIAGeometryRvt.GetUnitVector(TELRETIAGeometryRvt.Subtract(endMaxZ, startMaxZ));
                }
                if (startMaxZ.Z > endMaxZ.Z) {
                    bazisZ = TELRETIAGeometryRvt.GetUnitVector(TELRETIAGeometryRvt.Subtract(startMaxZ, endMaxZ));
                }
                trans.BasisZ = bazisZ;
                trans.BasisY = TELRETIAGeometryRvt.CrossProduct(trans.BasisZ, trans.BasisX);
                // The origin height is the midpoint of the vertical curve's end heights, and 0
                // when there is no vertical curve.
                XYZ origin = new XYZ(startMax.X, startMax.Y, startMaxZ.Z + (endMaxZ.Z - startMaxZ.Z) / 2);
                trans.Origin = origin;
            } else {
                // For an arc member, the arc's own frame is used and only the origin height
                // follows the vertical curve.
                trans = CreateTransformFromCurve(arc);
                trans.Origin = new XYZ(trans.Origin.X, trans.Origin.Y, startMaxZ.Z + (endMaxZ.Z - startMaxZ.Z) / 2);
            }
            return trans;
        }

        /// <summary>
        /// Moves the given frame's origin, in local coordinates, to the first box corner's X,
        /// halfway between the corners in Y and at Z 0, then back to global. The transform object
        /// passed in is modified and returned.
        /// </summary>
        protected TransformRvt CreateTransformFromSolid(List<Face[]> faces, TransformRvt transformRvt) {
            XYZArray box = GetBox(faces, transformRvt);
            XYZ originLocal = new XYZ(box[0].X, box[0].Y + (box[1].Y - box[0].Y) / 2, 0.0);
            XYZ originGlobal = TELRETIAGeometryRvt.TransformSinglePt2Global(originLocal, transformRvt);
            transformRvt.Origin = originGlobal;
            return transformRvt;
        }

        /// <summary>
        /// Tests the turning direction of an arc from three tessellation points (first, middle and
        /// last) and returns IsClockwiseOrientation of that triangle.
        /// </summary>
        protected bool GetOrientSetionArc(Arc arc) {
            XYZArray arrayTmp = new XYZArray(arc.Tessellate());
            XYZArray arrayPointsForArc = new XYZArray();
            XYZ pt = arrayTmp[0].Clone();
            AddPt(pt, arrayPointsForArc);
            pt = arrayTmp[arrayTmp.Size / 2].Clone();
            AddPt(pt, arrayPointsForArc);
            pt = arrayTmp[arrayTmp.Size - 1].Clone();
            AddPt(pt, arrayPointsForArc);
            return arrayPointsForArc.IsClockwiseOrientation();
        }

        /// <summary>
        /// First arc in the list, or null.
        /// </summary>
        protected Arc GetArc(List<Curve> curves) {
            foreach (Curve rerCurv in curves) {
                Arc rerArc = rerCurv as Arc;
                if (null != rerArc) {
                    return rerArc;
                }
            }
            return null;
        }

        /// <summary>
        /// First line in the list, or null.
        /// </summary>
        protected Line GetLine(List<Curve> curves) {
            foreach (Curve rerCurv in curves) {
                Line rerLine = rerCurv as Line;
                if (null != rerLine) {
                    return rerLine;
                }
            }
            return null;
        }

        protected bool AddPt(XYZ point, XYZArray section) {
            return AddPt(point, section, true);
        }

        /// <summary>
        /// Appends point unless checkTheSame is set and the point almost equals the current last or
        /// first point; returns whether it was appended. For example, on [(0,0), (1,0)] adding
        /// (0,0) is refused, which is why outlines are closed with checkTheSame false.
        /// </summary>
        protected bool AddPt(XYZ point, XYZArray section, bool checkTheSame) {
            if (section.Size != 0 && checkTheSame) {
                if (!TELRETIAGeometryRvt.PointsAreAlmostEqual(section[section.Size - 1], point) && !TELRETIAGeometryRvt.PointsAreAlmostEqual(section[0], point)) {
                    section.Append(point);
                    return true;
                } else {
                    return false;
                }
            } else {
                section.Append(point);
                return true;
            }
        }

        /// <summary>
        /// Packs points into a 3×N matrix with rows X, Y, Z; an empty array gives null.
        /// </summary>
        private double[,] GetConvertToDouble(XYZArray ptList) {
            double[,] returnTmp = null;
            if (ptList.Size != 0) {
                returnTmp = new double[3, ptList.Size];
                for (int i = 0; i < ptList.Size; i++) {
                    returnTmp[0, i] = ptList[i].X;
                    returnTmp[1, i] = ptList[i].Y;
                    returnTmp[2, i] = ptList[i].Z;
                }
            }
            return returnTmp;
        }

        /// <summary>
        /// Rotation-only frame: the unit axes rotated clockwise in XY by alpha, with the origin
        /// left at its default.
        /// </summary>
        private TransformRvt GetTransformSect(double alpha) {
            XYZ basicX = new XYZ(1, 0, 0);
            XYZ basicY = new XYZ(0, 1, 0);
            XYZ basicZ = new XYZ(0, 0, 1);

            basicX = basicX.RotateXYClockwise(alpha);
            basicY = basicY.RotateXYClockwise(alpha);
            basicZ = basicZ.RotateXYClockwise(alpha);

            TransformRvt transform = new TransformRvt();
            transform.BasisX = basicX;
            transform.BasisY = basicY;
            transform.BasisZ = basicZ;

            return transform;
        }

        /// <summary>
        /// Builds one vertical cut of a solid across the direction definAxis turned by angRot. If
        /// more than one cylindrical face has its axis along that direction, their curved edges are
        /// flattened and chained. Otherwise, each planar face whose normal is perpendicular to the
        /// direction contributes a two-point segment from AnalizeBoxFace, and the segments are
        /// chained. The chained outline replaces sectOut.
        /// </summary>
        private void AnalizeFace(Face[] fArray, double angRot, TransformRvt transform, bool localCoord, XYZ definAxis,
                                                            ref XYZArray sectOut) {
            int framesNum = 0;
            XYZArray arrayPointOutValue;
            List<XYZArray> sectionNum = new List<XYZArray>();
            TransformRvt localCoordinates = new TransformRvt();
            // zAxis holds the turned cut direction that faces are tested against.
            XYZ zAxis = definAxis.RotateXYClockwise(angRot);
            for (int i = 0; i < fArray.Length; i++) {
                CylindricalFace cFace = fArray[i] as CylindricalFace;
                if (null != cFace) {
                    XYZ axis = cFace.Axis;
                    if (!localCoord) {
                        axis = TELRETIAGeometryRvt.TransformVector2Local(axis, transform);
                    }
                    if (angRot != 0) {
                        axis = axis.RotateXYClockwise(angRot);
                    }
                    // Counts the cylinders that run along the cut direction; only that count
                    // decides which branch builds the outline.
                    if (Math.Abs(Math.Abs(TELRETIAGeometryRvt.DotProduct(axis, zAxis)) - 1) < TELRETIAGeometry.EpsilonDouble) {
                        framesNum++;
                        foreach (EdgeArray edgeArray in cFace.EdgeLoops) {
                            foreach (Edge enr in edgeArray) {
                                XYZArray temp = new XYZArray(enr.Tessellate());
                                // Edges tessellated into only two points, as straight edges are,
                                // are skipped.
                                if (temp.Size > 2) {
                                    if (!localCoord) {
                                        temp = TELRETIAGeometryRvt.TransformManyPt2Local(temp, transform);
                                    }
                                    if (angRot != 0) {
                                        temp = temp.RotateXYClockwiseManyPoints(angRot);
                                    }
                                    XYZArray box = temp.GetBoundaryBox();
                                    arrayPointOutValue = new XYZArray();
                                    for (int counter = 0; counter < temp.Size; counter++) {
                                        XYZ point = temp[counter];
                                        // X is replaced by the X of the edge box's first corner,
                                        // keeping each edge's Y and Z profile.
                                        point = new XYZ(box[0].X, point.Y, point.Z);
                                        AddPt(point, arrayPointOutValue);
                                    }
                                    sectionNum.Add(arrayPointOutValue);
                                }
                            }
                        }
                    }
                }
            }
            // With zero or one such cylinder, the planar-face branch below builds the outline.
            if (framesNum > 1) {
                sectOut = GetSectionForListArray(sectionNum);
            } else {
                sectOut.Clear();
                for (int i = 0; i < fArray.Length; i++) {
                    PlanarFace pFace = fArray[i] as PlanarFace;
                    if (null != pFace) {
                        XYZ normal = pFace.Normal;
                        if (!localCoord) {
                            normal = TELRETIAGeometryRvt.TransformVector2Local(normal, transform);
                        }
                        if (angRot != 0) {
                            normal = normal.RotateXYClockwise(angRot);
                        }
                        // A face whose normal is perpendicular to the cut direction runs along it.
                        // A local frame with the direction as X and the normal as Z puts the face
                        // in its own XY plane.
                        if (Math.Abs(TELRETIAGeometryRvt.DotProduct(normal, zAxis)) < TELRETIAGeometry.EpsilonDouble) {
                            localCoordinates.BasisX = zAxis;
                            localCoordinates.BasisY = TELRETIAGeometryRvt.CrossProduct(normal, zAxis);
                            localCoordinates.BasisZ = normal;
                            XYZArray array = GetArrayFromFace(pFace);
                            if (!localCoord) {
                                array = TELRETIAGeometryRvt.TransformManyPt2Local(array, transform);
                            }
                            // Points are taken into the solid's frame first and then into the face
                            // frame.
                            array = TELRETIAGeometryRvt.TransformManyPt2Local(array, localCoordinates);
                            // AnalizeBoxFace reduces the face to two points, which are mapped back
                            // to the solid frame to form one segment; when those two coincide,
                            // AddPt keeps one and the face is skipped.
                            array = AnalizeBoxFace(array);
                            if (array.Size >= 2) {
                                XYZ pt1 = TELRETIAGeometryRvt.TransformSinglePt2Global(array[0], localCoordinates);
                                XYZ pt2 = TELRETIAGeometryRvt.TransformSinglePt2Global(array[1], localCoordinates);
                                XYZArray temp = new XYZArray();
                                AddPt(pt1, temp, false);
                                AddPt(pt2, temp, false);
                                sectionNum.Add(temp);
                            }
                        }
                    }
                }
                sectOut = GetSectionForListArray(sectionNum);
            }
        }

        /// <summary>
        /// Reduces face points in the face's own plane to two points, one on the lowest Y row and
        /// one on the highest, both at the box's first Z. xMin and xMax both start at the box's
        /// second corner X, and each takes the smallest X found on its row. For example, (0,0),
        /// (4,0), (1,2), (3,2), with second corner X 4, give (0,0) and (1,2).
        /// </summary>
        private XYZArray AnalizeBoxFace(XYZArray ptArray) {
            XYZArray arrayPoint = ptArray.GetBoundaryBox();
            double yMin = arrayPoint[0].Y;
            double yMax = arrayPoint[1].Y;
            double xMin = arrayPoint[1].X, xMax = xMin;
            for (int i = 0; i < ptArray.Size; i++) {
                if (Math.Abs(yMin - ptArray[i].Y) < TELRETIAGeometry.EpsilonDouble) {
                    if (xMin > ptArray[i].X) {
                        xMin = ptArray[i].X;
                    }
                } else {
                    if (Math.Abs(yMax - ptArray[i].Y) < TELRETIAGeometry.EpsilonDouble) {
                        if (xMax > ptArray[i].X) {
                            xMax = ptArray[i].X;
                        }
                    }
                }
            }
            XYZArray retValue = new XYZArray();
            XYZ pt1 = new XYZ(xMin, yMin, arrayPoint[0].Z);
            XYZ pt2 = new XYZ(xMax, yMax, arrayPoint[0].Z);
            AddPt(pt1, retValue);
            AddPt(pt2, retValue);
            return retValue;
        }

        /// <summary>
        /// Synthesises missing end outlines from the two vertical cuts. Points of the first cut
        /// above the box's mid height set the Y span of the upper rectangle, and points below it
        /// set the lower one. The second cut sets the X spans the same way, reading a cut point's Y
        /// as its height. sectB gets the lower rectangle and sectT the upper one, each only if it
        /// is empty.
        /// </summary>
        private void GetNewTopBottomSect(XYZArray sectW, XYZArray sectL, XYZArray boxLoc, XYZArray sectB, XYZArray sectT) {
            if (boxLoc.Size >= 2) {
                double[] xPlus = new double[2] { boxLoc[0].X, boxLoc[1].X };
                double[] xNeg = new double[2] { boxLoc[0].X, boxLoc[1].X };
                double[] yPlus = new double[2] { boxLoc[0].Y, boxLoc[1].Y };
                double[] yNeg = new double[2] { boxLoc[0].Y, boxLoc[1].Y };
                // For example, box Z from 0 to 6 gives a mid height of 3; a point exactly at 3
                // falls into neither half.
                double zMiddle = boxLoc[0].Z + (boxLoc[1].Z - boxLoc[0].Z) / 2;
                // Each span starts inverted, with the larger box value as the minimum, so the
                // loops can widen it. A missing cut leaves its spans at the box corners.
                if (sectW.Size != 0) {
                    yPlus[0] = boxLoc[1].Y;
                    yPlus[1] = boxLoc[0].Y;
                    yNeg[0] = boxLoc[1].Y;
                    yNeg[1] = boxLoc[0].Y;
                    for (int i = 0; i < sectW.Size; i++) {
                        if (sectW[i].Y > zMiddle) {
                            if (yNeg[0] > sectW[i].X) {
                                yNeg[0] = sectW[i].X;
                            }
                            if (yNeg[1] < sectW[i].X) {
                                yNeg[1] = sectW[i].X;
                            }
                        } else {
                            if (sectW[i].Y < zMiddle) {
                                if (yPlus[0] > sectW[i].X) {
                                    yPlus[0] = sectW[i].X;
                                }
                                if (yPlus[1] < sectW[i].X) {
                                    yPlus[1] = sectW[i].X;
                                }
                            }
                        }
                    }
                }
                if (sectL.Size != 0) {
                    xPlus[0] = boxLoc[1].X;
                    xPlus[1] = boxLoc[0].X;
                    xNeg[0] = boxLoc[1].X;
                    xNeg[1] = boxLoc[0].X;
                    for (int i = 0; i < sectL.Size; i++) {
                        if (sectL[i].Y > zMiddle) {
                            if (xNeg[0] > sectL[i].X) {
                                xNeg[0] = sectL[i].X;
                            }
                            if (xNeg[1] < sectL[i].X) {
                                xNeg[1] = sectL[i].X;
                            }
                        } else {
                            if (sectL[i].Y < zMiddle) {
                                if (xPlus[0] > sectL[i].X) {
                                    xPlus[0] = sectL[i].X;
                                }
                                if (xPlus[1] < sectL[i].X) {
                                    xPlus[1] = sectL[i].X;
                                }
                            }
                        }
                    }
                }
                // The rectangles are closed by repeating the first corner and are written into the
                // caller's arrays.
                if (sectB.Size == 0) {
                    sectB.Append(new XYZ(xPlus[0], yPlus[0], 0.0));
                    sectB.Append(new XYZ(xPlus[0], yPlus[1], 0.0));
                    sectB.Append(new XYZ(xPlus[1], yPlus[1], 0.0));
                    sectB.Append(new XYZ(xPlus[1], yPlus[0], 0.0));
                    sectB.Append(new XYZ(xPlus[0], yPlus[0], 0.0));
                }
                if (sectT.Size == 0) {
                    sectT.Append(new XYZ(xNeg[0], yNeg[0], 0.0));
                    sectT.Append(new XYZ(xNeg[0], yNeg[1], 0.0));
                    sectT.Append(new XYZ(xNeg[1], yNeg[1], 0.0));
                    sectT.Append(new XYZ(xNeg[1], yNeg[0], 0.0));
                    sectT.Append(new XYZ(xNeg[0], yNeg[0], 0.0));
                }
            }
        }

        /// <summary>
        /// Returns the array itself when it is already clockwise, and otherwise a reversed copy;
        /// the input is not modified.
        /// </summary>
        private XYZArray CheckClockOrient(XYZArray array) {
            if (!TELRETIAGeometryRvt.IsClockwiseOrientation(array)) {
                XYZArray ret = new XYZArray();
                for (int i = array.Size - 1; i >= 0; i--) {
                    AddPt(array[i], ret, false);
                }
                return ret;
            } else {
                return array;
            }
        }

        /// <summary>
        /// Merges outlines into shapes and returns the first shape's outer boundary, dropping its
        /// holes and any other shapes. Outlines rejected on the first pass are offered once more
        /// after all others have been added, when the shape list may have changed. An empty list,
        /// or no shape at all, gives an empty array.
        /// </summary>
        private XYZArray GetSectionFromMultiSolid(List<XYZArray> secMulti) {
            if (secMulti.Count > 0) {
                ShapeAnalize shape = new ShapeAnalize();
                List<int> flMulti = new List<int>();
                for (int i = 0; i < secMulti.Count; i++) {
                    if (shape.AddShapeSect(secMulti[i])) {
                        flMulti.Add(1);
                    } else {
                        flMulti.Add(0);
                    }
                }
                // Second pass; the result of each retry is ignored.
                for (int i = 0; i < secMulti.Count; i++) {
                    if (flMulti[i] == 0) {
                        shape.AddShapeSect(secMulti[i]);
                    }
                }
                if (shape.getShape.Count > 0) {
                    return shape.getShape[0].mainSect;
                }
            }
            return new XYZArray();
        }

        /// <summary>
        /// Finds the crossing of segment pt1-pt2 with an edge of the closed outline sect that lies
        /// nearest to pt1, and returns it in ptCross with numPt set to the index after that edge.
        /// Crossings at pt1 itself are ignored, and at equal distance a crossing at the edge's
        /// start vertex is preferred. If instead pt2Next lies inside an edge running the same way,
        /// pt2 is returned at once. Returns false when nothing is found.
        /// </summary>
        private bool SearchCrossPt(XYZArray sect, XYZ pt1, XYZ pt2, XYZ pt1Next, XYZ pt2Next, ref int numPt, ref XYZ ptCross) {
            numPt = 0;
            bool found = false;
            XYZ resPtCross = new XYZ();
            double minDistance = TELRETIAGeometryRvt.GetDistance(pt1, pt2);
            XYZ dirNext = TELRETIAGeometryRvt.GetUnitVector(TELRETIAGeometryRvt.Subtract(pt2Next, pt1Next));
            for (int i = 0; i < sect.Size; i++) {
                int iNext = i == sect.Size - 1 ? 0 : i + 1;
                XYZ p1 = sect[i];
                XYZ p2 = sect[iNext];
                XYZ dirSect = TELRETIAGeometryRvt.GetUnitVector(TELRETIAGeometryRvt.Subtract(p2, p1));
                bool sameDir = TELRETIAGeometryRvt.PointsAreAlmostEqual(dirNext, dirSect);
                if (!TELRETIAGeometryRvt.PointsAreAlmostEqual(p1, p2)) {
                    if (TELRETIAGeometryRvt.IsIntersectionLine2D(pt1, pt2, p1, p2, true, out resPtCross)
                        && ((!TELRETIAGeometryRvt.IsPointOnLine(p1, p2, pt2) && !TELRETIAGeometryRvt.IsPointOnLine(pt2, pt2, p2)) || !sameDir)) {
                        double distance = TELRETIAGeometryRvt.GetDistance(resPtCross, pt1);
                        if (distance > TELRETIAGeometry.EpsilonDouble) {
                            if (Math.Abs(minDistance - distance) < TELRETIAGeometry.EpsilonDouble && TELRETIAGeometryRvt.PointsAreAlmostEqual(resPtCross, p1)) {
                                ptCross = resPtCross;
                                minDistance = distance;
                                numPt = i + 1;
                            } else if ((minDistance > distance && Math.Abs(minDistance - distance) > TELRETIAGeometry.EpsilonDouble) || !found) {
                                ptCross = resPtCross;
                                minDistance = distance;
                                numPt = i + 1;
                            }
                            found = true;
                        }
                        continue;
                    }
                    if (TELRETIAGeometryRvt.IsPointOnLine(p1, p2, pt2Next)) {
                        if (sameDir && !TELRETIAGeometryRvt.PointsAreAlmostEqual(p2, pt2Next) && !TELRETIAGeometryRvt.PointsAreAlmostEqual(p1, pt2Next)) {
                            ptCross = pt2;
                            numPt = i + 1;
                            return true;
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// True when pt almost equals the outline's first point; false for an empty outline.
        /// </summary>
        private bool CheckLoop(XYZArray sect, XYZ pt) {
            if (sect.Size != 0 && TELRETIAGeometryRvt.PointsAreAlmostEqual(sect[0], pt)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An outer outline together with its hole outlines; CheckInitialize is true only for a
        /// non-null, non-empty outer outline.
        /// </summary>
        private class ShapeObject {
            public bool CheckInitialize {
                get {
                    if (mainSect != null) {
                        if (mainSect.Size == 0) { return false; } else { return true; }
                    }
                    return false;
                }
            }

            public void Clear() {
                mainSect = null;
                holeSect.Clear();
            }

            public XYZArray mainSect = null;
            public List<XYZArray> holeSect = new List<XYZArray>();
        }

        /// <summary>
        /// Accumulates outlines into a list of shapes: overlapping outlines are merged by tracing
        /// the outer boundary of their union, and contained outlines are recorded as holes.
        /// </summary>
        private class ShapeAnalize {
            private List<ShapeObject> m_Shape = new List<ShapeObject>();

            /// <summary>
            /// Outcome of comparing two outlines: Create when they cross and were merged, AddHole
            /// when the stored one lies inside the new one, Aut when the new one lies inside the
            /// stored one, and Null otherwise.
            /// </summary>
            private enum typeAction {
                Null,
                Create,
                AddHole,
                Aut
            };

            /// <summary>
            /// Compares the new outline with each stored shape in turn. Create and AddHole replace
            /// the new outline with the merged shape, remove the stored one and step the index
            /// back, so the merged shape is compared with the remaining ones. Aut and Null stop at
            /// once and return false without storing anything new. After a full pass, a non-empty
            /// result is stored and true is returned.
            /// </summary>
            public bool AddShapeSect(XYZArray section) {
                ShapeObject curShapeObj = new ShapeObject();
                ShapeObject newShapeObj = new ShapeObject();
                // The input array may be reversed in place to make it clockwise.
                curShapeObj.mainSect = ConverToClockwise(section);
                int numShape = 0;
                if (m_Shape.Count > 0) {
                    do {
                        switch (AnalizeShapes(m_Shape[numShape], curShapeObj, newShapeObj)) {
                            case typeAction.Create:
                                curShapeObj = newShapeObj;
                                newShapeObj = new ShapeObject();
                                m_Shape.Remove(m_Shape[numShape]);
                                numShape--;
                                break;
                            case typeAction.AddHole:
                                curShapeObj = newShapeObj;
                                newShapeObj = new ShapeObject();
                                m_Shape.Remove(m_Shape[numShape]);
                                numShape--;
                                break;
                            // For Aut, the new outline has already been recorded as a hole of the
                            // stored shape.
                            case typeAction.Aut:
                            case typeAction.Null:
                                return false;
                        }
                        numShape++;
                    } while (numShape < m_Shape.Count);
                }
                // A failed trace leaves an empty outline, which is not stored.
                if (curShapeObj.CheckInitialize) {
                    m_Shape.Add(curShapeObj);
                }
                return true;
            }

            public List<ShapeObject> getShape {
                get { return m_Shape; }
            }

            /// <summary>
            /// Compares two shapes; shpObj is cleared and receives the result. Crossing outer
            /// outlines are traced into their union, with hole pairs handled one by one. Otherwise
            /// containment is tested: sect2 inside sect1 is added to sect1 as a reversed hole
            /// (Aut), sect1 inside sect2 makes sect2 the outer outline with sect1 reversed as its
            /// hole (AddHole), and anything else gives Null.
            /// </summary>
            private typeAction AnalizeShapes(ShapeObject sect1, ShapeObject sect2, ShapeObject shpObj) {
                shpObj.Clear();

                shapeParam shp1Obj = new shapeParam(); shp1Obj.Clear();
                shp1Obj.arraySect = sect1.mainSect;
                shapeParam shp2Obj = new shapeParam(); shp2Obj.Clear();
                shp2Obj.arraySect = sect2.mainSect;
                // AnalizeCrossSect records the crossing points on both shapeParam objects, and the
                // trace then follows them.
                if (AnalizeCrossSect(shp1Obj, shp2Obj)) {
                    AnalizeContourMain(shp1Obj, shp2Obj, shpObj);
                    // Each hole pair is compared. Crossing holes are traced into a hole of the
                    // result, a hole of sect2 not inside the sect1 hole is kept, and a sect1 hole
                    // lying inside a hole of sect2 is replaced by that hole.
                    for (int numHole1 = 0; numHole1 < sect1.holeSect.Count; numHole1++) {
                        for (int numHole2 = 0; numHole2 < sect2.holeSect.Count; numHole2++) {
                            shp1Obj.Clear(); shp1Obj.arraySect = sect1.holeSect[numHole1];
                            shp2Obj.Clear(); shp2Obj.arraySect = sect2.holeSect[numHole2];
                            if (AnalizeCrossSect(shp1Obj, shp2Obj)) {
                                AnalizeContourOpen(shp1Obj, shp2Obj, shpObj);
                            } else {
                                if (!CheckInside(shp1Obj.arraySect, shp2Obj.arraySect)) {
                                    shpObj.holeSect.Add(shp2Obj.arraySect);
                                }
                                if (CheckInside(shp2Obj.arraySect, shp1Obj.arraySect)) {
                                    sect1.holeSect[numHole1] = sect2.holeSect[numHole2];
                                }
                            }
                        }
                    }
                    return typeAction.Create;
                } else {
                    // Reached only when the outlines do not cross. ConvertCoor reverses the
                    // outline in place, so the stored hole runs opposite to the clockwise outer
                    // outline.
                    if (CheckInside(shp1Obj.arraySect, shp2Obj.arraySect)) {
                        sect1.holeSect.Add(ConvertCoor(shp2Obj.arraySect));
                        return typeAction.Aut;
                    } else {
                        if (CheckInside(shp2Obj.arraySect, shp1Obj.arraySect)) {
                            shpObj.mainSect = shp2Obj.arraySect;
                            shpObj.holeSect.Add(ConvertCoor(shp1Obj.arraySect));
                            return typeAction.AddHole;
                        }
                    }
                }
                return typeAction.Null;
            }

            /// <summary>
            /// Crossing points recorded on one edge of an outline; m_LineShape is the edge index.
            /// </summary>
            private class shapeLine {
                public int m_LineShape = 0;
                public List<XYZ> m_pt = new List<XYZ>();

                public shapeLine(XYZ pt, int lineShape) {
                    m_pt.Add(pt);
                    m_LineShape = lineShape;
                }
            }

            /// <summary>
            /// Walk state over one outline. iNumerator is the current edge index, fstPt the current
            /// point and strPt the first point visited, which ends the walk. fstSem marks fstPt as
            /// a crossing to keep for the next step, useCrossPt counts the crossings used, and
            /// crossPt holds the crossings grouped by edge.
            /// </summary>
            private class shapeParam {
                private const double m_Eps = 0.00001;
                public XYZArray arraySect = null;
                private int iNumerator = -1;
                private int useCrossPt = 0;
                private XYZ fstPt = null;
                private XYZ strPt = null;
                private bool fstSem = false;
                public List<shapeLine> crossPt = new List<shapeLine>();


                public void Clear() {
                    arraySect = null;
                    crossPt.Clear();
                    iNumerator = -1;
                    fstPt = null;
                    fstSem = false;
                    useCrossPt = 0;
                }

                /// <summary>
                /// Sets the edge index one before startPt, because CheckNextLoop increments it
                /// before reading.
                /// </summary>
                public void Start(int startPt) {
                    iNumerator = startPt - 1;
                    fstPt = null;
                    strPt = null;
                    fstSem = false;
                    useCrossPt = 0;
                }

                /// <summary>
                /// Adds a crossing to the list of its edge, creating the list on first use; the
                /// edge index is wrapped first.
                /// </summary>
                public void Add(XYZ pt, int lineShape) {
                    int indx = getIndx(lineShape);
                    if (indx != -1) {
                        crossPt[indx].m_pt.Add(pt);
                    } else {
                        crossPt.Add(new shapeLine(pt, lineShape));
                    }
                }

                public int CountCrossLine {
                    get { return crossPt.Count; }
                }

                /// <summary>
                /// Counts distinct crossings: a point that also appears in a later edge's list is
                /// counted only there, and a point equal to the one counted just before is skipped.
                /// True when the walk used exactly that many crossings; AnalizeContourMain takes
                /// false as a reason to trace an inner contour.
                /// </summary>
                public bool CheckAllCrossPt {
                    get {
                        int iMax = 0;
                        XYZ ptTmp = null;
                        for (int ii = 0; ii < CountCrossLine; ii++) {
                            List<XYZ> ptCross = crossPt[ii].m_pt;
                            for (int iPt = 0; iPt < ptCross.Count; iPt++) {
                                bool noTheSame = true;
                                for (int ie = ii + 1; ie < CountCrossLine; ie++) {
                                    if (searchTheSamePt(ptCross[iPt], crossPt[ie])) {
                                        noTheSame = false;
                                        break;
                                    }
                                }
                                if (noTheSame) {
                                    if (ptTmp == null || !TELRETIAGeometryRvt.PointsAreAlmostEqual(ptTmp, ptCross[iPt])) {
                                        ptTmp = ptCross[iPt];
                                        iMax++;
                                    }
                                }
                            }
                        }

                        if (useCrossPt != iMax) {
                            return false;
                        }
                        return true;
                    }
                }

                public XYZ GetPoint {
                    get { return fstPt; }
                }

                /// <summary>
                /// Steps to the next vertex, wrapping the index with GetIndex. After a crossing,
                /// fstSem keeps the crossing point for this step instead of the vertex. The first
                /// call records the start point, and the walk stops, returning false, once the
                /// current point is back at it.
                /// </summary>
                public bool CheckNextLoop() {
                    iNumerator++;
                    int indx = TELRETIAGeometry.GetIndex(getMaxIndx, iNumerator);
                    XYZ nextPt = arraySect[indx];
                    if (!fstSem) {
                        fstPt = nextPt;
                    }
                    if (strPt == null || !TELRETIAGeometryRvt.PointsAreAlmostEqual(fstPt, strPt)) {
                        if (strPt == null) {
                            strPt = fstSem ? fstPt : nextPt;
                        }
                        fstSem = false;
                        return true;
                    }
                    return false;
                }

                /// <summary>
                /// Looks on the current edge for the nearest crossing ahead of fstPt, in the
                /// direction of the edge's next vertex and farther than EpsilonLength, moves fstPt
                /// there and counts it. For example, fstPt (0,0), next vertex (10,0) and crossings
                /// (7,0) and (3,0) select (3,0). Crossings behind fstPt point the other way and are
                /// skipped.
                /// </summary>
                public bool CheckCrossPt() {
                    int indx = getIndx(iNumerator);
                    if (indx != -1) {
                        int indx1 = TELRETIAGeometry.GetIndex(getMaxIndx, iNumerator + 1);
                        XYZ dir1 = TELRETIAGeometryRvt.Subtract(arraySect[indx1], fstPt);
                        dir1 = TELRETIAGeometryRvt.GetUnitVector(dir1);
                        double distance = 0;
                        List<XYZ> pStart = crossPt[indx].m_pt;
                        indx = -1;
                        for (int i = 0; i < pStart.Count; i++) {
                            XYZ dirP = TELRETIAGeometryRvt.Subtract(pStart[i], fstPt);
                            double lengP = TELRETIAGeometryRvt.GetLength(dirP);
                            dirP = TELRETIAGeometryRvt.GetUnitVector(dirP);
                            if (TELRETIAGeometryRvt.PointsAreAlmostEqual(dirP, dir1)) {
                                if (distance < TELRETIAGeometry.EpsilonLength) {
                                    distance = lengP;
                                }
                                if (lengP <= distance && lengP > TELRETIAGeometry.EpsilonLength) {
                                    indx = i;
                                    distance = lengP;
                                }
                            }
                        }
                        if (indx != -1) {
                            useCrossPt++;
                            fstPt = pStart[indx];
                            fstSem = true;
                            return true;
                        }
                    }
                    return false;
                }

                /// <summary>
                /// Positions the walk on this outline at crossing pt. The edge index is set one
                /// before the crossing's edge, so the next CheckNextLoop lands on that edge with
                /// fstPt kept at pt. If the crossing coincides with the edge's end vertex, the
                /// index is the edge itself, so the walk continues on the following edge unless
                /// another edge holding pt is found. Returns false when pt is not a recorded
                /// crossing.
                /// </summary>
                public bool SetNumByPt(XYZ pt) {
                    int numIndx = -2;
                    bool found = false;
                    for (int shN = 0; shN < crossPt.Count && !found; shN++) {
                        for (int ptN = 0; ptN < crossPt[shN].m_pt.Count; ptN++) {
                            if (TELRETIAGeometryRvt.PointsAreAlmostEqual(crossPt[shN].m_pt[ptN], pt)) {
                                int indxTmp = TELRETIAGeometry.GetIndex(getMaxIndx, crossPt[shN].m_LineShape + 1);
                                XYZ pttmp = arraySect[indxTmp];
                                if (!TELRETIAGeometryRvt.PointsAreAlmostEqual(pttmp, pt)) {
                                    numIndx = crossPt[shN].m_LineShape - 1;
                                    found = true;
                                    break;
                                }
                                numIndx = crossPt[shN].m_LineShape;
                            }
                        }
                    }
                    if (numIndx != -2) {
                        fstPt = pt;
                        fstSem = true;
                        useCrossPt++;
                        iNumerator = numIndx;
                        return true;
                    }
                    return false;
                }

                /// <summary>
                /// Position in crossPt of the list for an edge, after wrapping the index; -1 if
                /// that edge has no crossings.
                /// </summary>
                private int getIndx(int lineShape) {
                    lineShape = TELRETIAGeometry.GetIndex(getMaxIndx, lineShape);
                    for (int ii = 0; ii < crossPt.Count; ii++) {
                        if (crossPt[ii].m_LineShape == lineShape) {
                            return ii;
                        }
                    }
                    return -1;
                }

                private bool searchTheSamePt(XYZ pt, shapeLine param) {
                    if (pt != null) {
                        for (int i = 0; i < param.m_pt.Count; i++) {
                            if (TELRETIAGeometryRvt.PointsAreAlmostEqual(pt, param.m_pt[i])) {
                                return true;
                            }
                        }
                    }
                    return false;
                }

                /// <summary>
                /// Number of distinct vertices: a closed outline, whose last point repeats the
                /// first, counts one less. For example, a square stored as 5 points gives 4.
                /// </summary>
                private int getMaxIndx {
                    get {
                        if (arraySect.Size > 0 && TELRETIAGeometryRvt.PointsAreAlmostEqual(arraySect[0], arraySect[arraySect.Size - 1])) {
                            return arraySect.Size - 1;
                        } else {
                            return arraySect.Size;
                        }
                    }
                }
            }

            /// <summary>
            /// Intersects every edge of the first outline with every edge of the second and records
            /// each crossing on both, by edge index. Touches where one outline reaches a vertex of
            /// the other and continues in the same direction are skipped. samePt counts crossings
            /// at a vertex of the first outline that is also a vertex of the second. Returns false
            /// when nothing was recorded or when samePt reaches the first outline's vertex count.
            /// </summary>
            private bool AnalizeCrossSect(shapeParam shp1Param, shapeParam shp2Param) {
                int samePt = 0;
                XYZ resPtCross = new XYZ();
                XYZArray sect1 = shp1Param.arraySect;
                XYZArray sect2 = shp2Param.arraySect;
                int iMax1 = sect1.Size;
                int iMax2 = sect2.Size;
                // A repeated closing point is left out of the vertex count, so the wrap-around
                // edge is not counted twice.
                if (sect1.Size > 0 && TELRETIAGeometryRvt.PointsAreAlmostEqual(sect1[0], sect1[sect1.Size - 1])) {
                    iMax1 = sect1.Size - 1;
                }
                if (sect2.Size > 0 && TELRETIAGeometryRvt.PointsAreAlmostEqual(sect2[0], sect2[sect2.Size - 1])) {
                    iMax2 = sect2.Size - 1;
                }
                for (int indx = 0; indx < iMax1; indx++) {
                    int indxNext = indx + 1;
                    if (indxNext == iMax1) { indxNext = 0; }
                    int indxPrev = TELRETIAGeometry.GetIndex(iMax1, indx - 1);
                    XYZ ptStart = sect1[indxPrev], pt1 = sect1[indx], pt2 = sect1[indxNext];
                    XYZ dirMain1 = TELRETIAGeometryRvt.Subtract(pt1, ptStart);
                    XYZ dirMain2 = TELRETIAGeometryRvt.Subtract(pt2, pt1);
                    dirMain1 = TELRETIAGeometryRvt.GetUnitVector(dirMain1);
                    dirMain2 = TELRETIAGeometryRvt.GetUnitVector(dirMain2);
                    for (int indx2 = 0; indx2 < iMax2; indx2++) {
                        int indxNext2 = indx2 + 1;
                        if (indxNext2 == iMax2) { indxNext2 = 0; }
                        XYZ p1 = sect2[indx2], p2 = sect2[indxNext2];
                        // Edges are segments between consecutive vertices, with the last vertex
                        // joined back to the first, and are intersected in 2D.
                        if (TELRETIAGeometryRvt.IsIntersectionLine2D(pt1, pt2, p1, p2, true, out resPtCross)) {
                            int indxStart = TELRETIAGeometry.GetIndex(iMax2, indx2 - 1);
                            XYZ pStart = sect2[indxStart];
                            XYZ dir21 = TELRETIAGeometryRvt.Subtract(p1, pStart);
                            XYZ dir22 = TELRETIAGeometryRvt.Subtract(p2, p1);
                            dir21 = TELRETIAGeometryRvt.GetUnitVector(dir21);
                            dir22 = TELRETIAGeometryRvt.GetUnitVector(dir22);
                            // Skipped when the crossing is at p1 and the second outline arrives
                            // there along the first outline's outgoing direction, or at pt1 and
                            // the first outline arrives along the second's outgoing direction;
                            // these are shared collinear runs.
                            if (!(TELRETIAGeometryRvt.PointsAreAlmostEqual(p1, resPtCross) && TELRETIAGeometryRvt.PointsAreAlmostEqual(dir21, dirMain2))) {
                                if (!(TELRETIAGeometryRvt.PointsAreAlmostEqual(pt1, resPtCross) && TELRETIAGeometryRvt.PointsAreAlmostEqual(dirMain1, dir22))) {
                                    if (TELRETIAGeometryRvt.PointsAreAlmostEqual(pt1, resPtCross)) {
                                        if (TELRETIAGeometryRvt.PointsAreAlmostEqual(p1, resPtCross) || TELRETIAGeometryRvt.PointsAreAlmostEqual(p2, resPtCross)) {
                                            samePt++;
                                        }
                                    }
                                    shp1Param.Add(resPtCross, indx);
                                    shp2Param.Add(resPtCross, indx2);
                                }
                            }
                        }
                    }
                }
                if (shp1Param.CountCrossLine == 0 || samePt >= iMax1) {
                    return false;
                } else {
                    return true;
                }
            }

            /// <summary>
            /// True when every point of sect2 lies inside sect1 according to InsideObjectXY; an
            /// empty sect2 gives true.
            /// </summary>
            private bool CheckInside(XYZArray sect1, XYZArray sect2) {
                for (int i = 0; i < sect2.Size; i++) {
                    if (!TELRETIAGeometryRvt.InsideObjectXY(sect1, sect2[i])) {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Traces the union boundary starting at the first vertex of sect1 that lies outside
            /// sect2. If some crossings were not used, a second trace starts from an index found
            /// with GetInStartIndx, first against sect1 and otherwise against sect2 with the roles
            /// swapped. That second result is stored reversed as a hole.
            /// </summary>
            private void AnalizeContourMain(shapeParam sect1, shapeParam sect2, ShapeObject shpObj) {
                int indx = GetOutStartIndx(sect1.arraySect, sect2.arraySect);
                XYZArray array = AnalizeContour(sect1, sect2, indx);
                shpObj.mainSect = array;
                if (!sect1.CheckAllCrossPt) {
                    indx = GetInStartIndx(array, sect1.arraySect);
                    if (indx >= 0) {
                        array = AnalizeContour(sect1, sect2, indx);
                        shpObj.holeSect.Add(ConvertCoor(array));
                    } else {
                        indx = GetInStartIndx(shpObj.mainSect, sect2.arraySect);
                        if (indx >= 0) {
                            array = AnalizeContour(sect2, sect1, indx);
                            shpObj.holeSect.Add(ConvertCoor(array));
                        }
                    }
                }
            }

            /// <summary>
            /// Traces two crossing holes the same way and adds the result to shpObj's holes as
            /// traced.
            /// </summary>
            private void AnalizeContourOpen(shapeParam sect1, shapeParam sect2, ShapeObject shpObj) {
                int indx = GetOutStartIndx(sect1.arraySect, sect2.arraySect);
                XYZArray array = AnalizeContour(sect1, sect2, indx);
                shpObj.holeSect.Add(array);
            }

            /// <summary>
            /// Walks sect1 from startIndx, appending each point; at every crossing it switches to
            /// the other outline at the same point and continues. It stops when the current outline
            /// returns to its start, or when the other outline does not hold the crossing. After
            /// more steps than both outlines have points, the result is emptied. A non-empty result
            /// is closed by repeating its first point.
            /// </summary>
            private XYZArray AnalizeContour(shapeParam sect1, shapeParam sect2, int startIndx) {
                bool flag = false;
                XYZArray returnPoints = new XYZArray();
                sect1.Start(startIndx);
                sect2.Start(0);
                shapeParam curShape = sect1;
                int nPt = 0;
                int maxPt = sect1.arraySect.Size + sect2.arraySect.Size;
                while (curShape.CheckNextLoop()) {
                    returnPoints.Append(curShape.GetPoint);
                    if (curShape.CheckCrossPt()) {
                        XYZ pt = curShape.GetPoint;
                        flag = !flag;
                        curShape = flag ? sect2 : sect1;
                        if (!curShape.SetNumByPt(pt)) {
                            break;
                        }
                    }
                    nPt++;
                    if (nPt > maxPt) {
                        returnPoints.Clear();
                        break;
                    }
                }
                if (returnPoints.Size > 0) {
                    returnPoints.Append(returnPoints[0]);
                }
                return returnPoints;
            }

            /// <summary>
            /// Index of the first vertex of sect1 outside sect2, or -1 when all of them lie inside.
            /// </summary>
            private int GetOutStartIndx(XYZArray sect1, XYZArray sect2) {
                for (int i = 0; i < sect1.Size; i++) {
                    XYZ pt = sect1[i];
                    if (!TELRETIAGeometryRvt.InsideObjectXY(sect2, pt)) {
                        return i;
                    }
                }
                return -1;
            }

            /// <summary>
            /// Index of the first vertex of sect1 inside sect2, or -1 when none does.
            /// </summary>
            private int GetInStartIndx(XYZArray sect1, XYZArray sect2) {
                for (int i = 0; i < sect1.Size; i++) {
                    XYZ pt = sect1[i];
                    if (TELRETIAGeometryRvt.InsideObjectXY(sect2, pt)) {
                        return i;
                    }
                }
                return -1;
            }

            /// <summary>
            /// Returns the same array, reversed in place when it is not clockwise.
            /// </summary>
            private XYZArray ConverToClockwise(XYZArray sect) {
                if (!TELRETIAGeometryRvt.IsClockwiseOrientation(sect)) {
                    return ConvertCoor(sect);
                }
                return sect;
            }

            /// <summary>
            /// Reverses the array in place by swapping from both ends toward the middle, cloning
            /// the swapped points, and returns the same instance; [A, B, C, D] becomes [D, C, B,
            /// A].
            /// </summary>
            private XYZArray ConvertCoor(XYZArray sect) {
                int size = sect.Size - 1;
                for (int i = size, ii = 0; i >= ii; i--, ii++) {
                    if (ii != i) {
                        XYZ pt1Clone = sect[ii].Clone();
                        XYZ pt2Clone = sect[i].Clone();

                        sect[ii] = pt2Clone;
                        sect[i] = pt1Clone;
                    }
                }
                return sect;
            }
        }

        /// <summary>
        /// Returns the largest and the smallest plan distance of the points from center, measured
        /// at each point's own height. For example, distances 3, 5, 4 give [5, 3].
        /// </summary>
        private double[] GetRadius(XYZArray array, XYZ center) {
            double[] outRadius = new double[2];
            for (int i = 0; i < array.Size; i++) {
                XYZ pt = array[i];
                XYZ pt1 = new XYZ(center.X, center.Y, pt.Z);
                double distance = TELRETIAGeometryRvt.GetDistance(pt, pt1);
                // 0 marks an unset slot, so the first point with a non-zero distance seeds both
                // values.
                if (outRadius[0] == 0) { outRadius[0] = distance; }
                if (outRadius[1] == 0) { outRadius[1] = distance; }
                if (outRadius[0] < distance) { outRadius[0] = distance; }
                if (outRadius[1] > distance) { outRadius[1] = distance; }
            }
            return outRadius;
        }

        /// <summary>
        /// Builds one end outline from a horizontal face's points. In middle mode it takes the
        /// extreme point of each quadrant around the box centre and returns the closed rectangle
        /// inside all four, at the box's first Z. Otherwise it copies the points with Z set to 0
        /// and no duplicate check.
        /// </summary>
        private void GetSectionTopBotSolid(XYZArray boxArray, XYZArray array, bool middleBotTopSection, XYZArray sect) {
            if (middleBotTopSection) {
                XYZ centerSect = new XYZ(boxArray[0].X + (boxArray[1].X - boxArray[0].X) / 2.0,
                                                                     boxArray[0].Y + (boxArray[1].Y - boxArray[0].Y) / 2.0,
                                                                     boxArray[0].Z + (boxArray[1].Z - boxArray[0].Z) / 2.0);
                if (array.Size != 0) {
                    XYZ pointL = array[0].Clone();
                    XYZ pointT = array[0].Clone();
                    XYZ pointR = array[0].Clone();
                    XYZ pointB = array[0].Clone();
                    for (int ii = 0; ii < array.Size; ii++) {
                        XYZ pt = array[ii];
                        // Lower-left quadrant: pointL tracks the smallest X and Y. The other
                        // quadrants track their outer X and Y the same way, every tracker starts
                        // from the first point, and points on a centre line belong to no quadrant.
                        if (pt.X < centerSect.X && pt.Y < centerSect.Y) {
                            if (pointL.X > pt.X) {
                                pointL = new XYZ(pt.X, pointL.Y, pointL.Z);
                            }
                            if (pointL.Y > pt.Y) {
                                pointL = new XYZ(pointL.X, pt.Y, pointL.Z);
                            }
                        }
                        if (pt.X < centerSect.X && pt.Y > centerSect.Y) {
                            if (pointT.X > pt.X) {
                                pointT = new XYZ(pt.X, pointT.Y, pointT.Z);
                            }
                            if (pointT.Y < pt.Y) {
                                pointT = new XYZ(pointT.X, pt.Y, pointT.Z);
                            }
                        }
                        if (pt.X > centerSect.X && pt.Y > centerSect.Y) {
                            if (pointR.X < pt.X) {
                                pointR = new XYZ(pt.X, pointR.Y, pointR.Z);
                            }
                            if (pointR.Y < pt.Y) {
                                pointR = new XYZ(pointR.X, pt.Y, pointR.Z);
                            }
                        }
                        if (pt.X > centerSect.X && pt.Y < centerSect.Y) {
                            if (pointB.X < pt.X) {
                                pointB = new XYZ(pt.X, pointB.Y, pointB.Z);
                            }
                            if (pointB.Y > pt.Y) {
                                pointB = new XYZ(pointB.X, pt.Y, pointB.Z);
                            }
                        }
                    }
                    // The rectangle takes the inner value of each pair of extremes: left X is the
                    // larger of the two left X values, bottom Y the larger of the two lower Y
                    // values, and so on. For the rectangle 0..4 by 0..2 starting at (0,0), the
                    // result is (0,0), (0,2), (4,2), (4,0), (0,0).
                    pointL = new XYZ(pointL.X > pointT.X ? pointL.X : pointT.X, pointL.Y > pointB.Y ? pointL.Y : pointB.Y, boxArray[0].Z);
                    pointR = new XYZ(pointR.X < pointB.X ? pointR.X : pointB.X, pointT.Y < pointR.Y ? pointT.Y : pointR.Y, boxArray[0].Z);
                    pointT = new XYZ(pointL.X, pointR.Y, pointL.Z);
                    pointB = new XYZ(pointR.X, pointL.Y, pointR.Z);
                    AddPt(pointL, sect);
                    AddPt(pointT, sect);
                    AddPt(pointR, sect);
                    AddPt(pointB, sect);
                    AddPt(pointL, sect, false);
                }
            } else {
                for (int ii = 0; ii < array.Size; ii++) {
                    XYZ pt = array[ii].Clone();
                    pt = new XYZ(pt.X, pt.Y, 0);
                    AddPt(pt, sect, false);
                }
            }
        }

        /// <summary>
        /// Returns the vertices of the face's triangulation in the order Mesh.Vertices gives them,
        /// closed by repeating the first vertex when the ends differ. A null face or a null mesh
        /// gives an empty array.
        /// </summary>
        private XYZArray GetArrayFromFace(Face face) {
            Mesh fMesh = null;
            XYZArray array = new XYZArray();
            XYZArray returnArray = new XYZArray();
            if (null != face) {
                fMesh = face.Triangulate();
            }
            if (null != fMesh) {
                array = new XYZArray(fMesh.Vertices);
            }
            for (int i = 0; i < array.Size; i++) {
                returnArray.Append(array[i]);
            }
            if (returnArray.Size > 0) {
                if (!TELRETIAGeometryRvt.PointsAreAlmostEqual(returnArray[0], returnArray[returnArray.Size - 1])) {
                    returnArray.Append(returnArray[0]);
                }
            }
            return returnArray;
        }

        /// <summary>
        /// Finds the start and end section profiles of a structural instance and returns them in
        /// global coordinates, or null. Beams and braces need a LocationCurve: the directions of
        /// its first and last tessellation segments, mapped into the instance frame, select the end
        /// faces, and Z is the profile's up axis. Other instances use Z as the member direction and
        /// Y as up, with end points from their levels plus offsets. fixGeometry pushes the profile
        /// origins outward along the location.
        /// </summary>
        internal static TELRETIACompoundSectionProfile[] GetProfiles(FamilyInstance element, ViewDetailLevel detailLevel, bool fixGeometry) {
            Options optionGeometry = new Options();
            optionGeometry.DetailLevel = detailLevel;
            GeometryElement geometry = element.GetOriginalGeometry(optionGeometry);
            TransformRvt transform = ConvertTransformRvt(element.GetTransform());
            Document doc = element.Document;
            XYZ dvecStartIn = null;
            XYZ dvecEndIn = null;
            bool lineCurve;
            XYZ yStartAxis = null;
            XYZ yEndAxis = null;
            XYZ yAxis = null;

            IList<XYZ> pointLocation = null;
            // lineCurve records whether the location is a straight line; it decides how faces are
            // split between the two ends.
            if (element.StructuralType == StructuralType.Beam || element.StructuralType == StructuralType.Brace) {
                LocationCurve locCurv = element.Location as LocationCurve;
                if (locCurv != null) {
                    pointLocation = locCurv.Curve.Tessellate();
                    lineCurve = locCurv.Curve is Line;
                    if (pointLocation == null || pointLocation.Count < 2) {
                        return null;
                    }
                    // Each end direction comes from the tessellation segment at that end, made
                    // unit length and mapped into the instance frame.
                    dvecStartIn = TELRETIAGeometryRvt.Subtract(pointLocation[1], pointLocation[0]);
                    dvecStartIn = TELRETIAGeometryRvt.GetUnitVector(dvecStartIn);
                    dvecStartIn = TELRETIAGeometryRvt.TransformVector2Local(dvecStartIn, transform);
                    dvecEndIn = TELRETIAGeometryRvt.Subtract(pointLocation[pointLocation.Count - 1], pointLocation[pointLocation.Count - 2]);
                    dvecEndIn = TELRETIAGeometryRvt.GetUnitVector(dvecEndIn);
                    dvecEndIn = TELRETIAGeometryRvt.TransformVector2Local(dvecEndIn, transform);
                    // These mapped location points are passed on as the start and end origins used
                    // to split faces along a curved member.
                    yStartAxis = TELRETIAGeometryRvt.TransformVector2Local(pointLocation[0], transform);
                    yEndAxis = TELRETIAGeometryRvt.TransformVector2Local(pointLocation[pointLocation.Count - 1], transform);
                    yAxis = new XYZ(0, 0, 1);
                } else {
                    return null;
                }
            } else {
                // Columns and other instances: both ends face along Z, and the split treats the
                // member as straight.
                dvecStartIn = new XYZ(0, 0, 1);
                dvecEndIn = new XYZ(0, 0, 1);
                lineCurve = true;
                yAxis = new XYZ(0, 1, 0);
                LocationPoint pointLocationComp = element.Location as LocationPoint;
                if (pointLocationComp != null) {
                    // Reads the base and top level parameters; each end height is its level's
                    // elevation plus its offset, placed above the location point, so both
                    // parameters and both levels must exist.
                    Parameter levelStart = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                    Parameter offsetStart = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                    Parameter levelEnd = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                    Parameter offsetEnd = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                    ElementId idLevel1 = levelStart.AsElementId();
                    ElementId idLevel2 = levelEnd.AsElementId();
                    Element elTmp1 = doc.GetElement(idLevel1);
                    Level level1 = elTmp1 as Level;
                    Element elTmp = doc.GetElement(idLevel2);
                    Level level2 = elTmp as Level;
                    double levelZEnd = level2.ProjectElevation + offsetEnd.AsDouble();
                    double levelZStart = level1.ProjectElevation + offsetStart.AsDouble();
                    XYZ pointStart = new XYZ(pointLocationComp.Point.X, pointLocationComp.Point.Y, levelZStart);
                    XYZ pointEnd = new XYZ(pointLocationComp.Point.X, pointLocationComp.Point.Y, levelZEnd);
                    List<XYZ> pointLocationTmp = new List<XYZ>();
                    pointLocationTmp.Add(pointStart);
                    pointLocationTmp.Add(pointEnd);
                    pointLocation = pointLocationTmp;
                } else {
                    LocationCurve locCurv = element.Location as LocationCurve;
                    if (locCurv != null) {
                        pointLocation = locCurv.Curve.Tessellate();
                    }
                }
            }
            // yAxis fills both up-axis parameters, and the two location points become startOrigin
            // and endOrigin.
            TELRETIACompoundSectionProfile[] retValue = GetProfiles(geometry, dvecStartIn, dvecEndIn, yAxis, yAxis, yStartAxis, yEndAxis, lineCurve);
            if (retValue != null && retValue.Length == 2) {
                // Each profile transform is composed with the instance transform to bring it into
                // global coordinates and is stored back into the profile.
                TransformREXxyz transformGlobalStart = TELRETIAGeometry.CompositeTransform(transform.GetTransformREXxyz(), retValue[0].Transform);
                REXxyz centerStart = retValue[0].GetCenter();
                centerStart = TELRETIAGeometry.TransformSinglePt2Global(centerStart, transformGlobalStart);
                retValue[0].Transform = transformGlobalStart;

                TransformREXxyz transformGlobalEnd = TELRETIAGeometry.CompositeTransform(transform.GetTransformREXxyz(), retValue[1].Transform);
                REXxyz centerEnd = retValue[1].GetCenter();
                centerEnd = TELRETIAGeometry.TransformSinglePt2Global(centerEnd, transformGlobalEnd);
                retValue[1].Transform = transformGlobalEnd;
                if (pointLocation != null) {
                    // The start uses pointLocation[1] then [0], so its direction points back past
                    // the start, while the end uses its last two points; both origins can
                    // therefore only move outward.
                    if (fixGeometry) {
                        REXxyz newStartPoint = ExtendLineDueToLocation(transformGlobalStart.Origin, TELRETIAGeometryRvt.REXxyzConvert(pointLocation[1]), TELRETIAGeometryRvt.REXxyzConvert(pointLocation[0]));
                        REXxyz newEndPoint = ExtendLineDueToLocation(transformGlobalEnd.Origin, TELRETIAGeometryRvt.REXxyzConvert(pointLocation[pointLocation.Count - 2]), TELRETIAGeometryRvt.REXxyzConvert(pointLocation[pointLocation.Count - 1]));
                        transformGlobalStart.Origin = newStartPoint;
                        transformGlobalEnd.Origin = newEndPoint;
                    }
                }
                return retValue;
            }
            return null;
        }

        /// <summary>
        /// Profiles of a family type in its own coordinates: structural framing runs along X with Z
        /// up, and any other category along Z with Y up. No origins are given, so faces are split
        /// as for a straight member.
        /// </summary>
        internal static TELRETIACompoundSectionProfile[] GetProfiles(FamilySymbol element, ViewDetailLevel detailLevel) {
            Options optionGeometry = new Options();
            optionGeometry.DetailLevel = detailLevel;
            GeometryElement geometry = element.get_Geometry(optionGeometry);
            XYZ dvecStartIn = null;
            XYZ dvecEndIn = null;
            bool lineCurve;
            XYZ yStartAxis = null;
            XYZ yEndAxis = null;
            XYZ yAxis = null;


            // The category id is read as a BuiltInCategory, so element.Category must not be null.
            BuiltInCategory cat = (BuiltInCategory)element.Category.Id.IntegerValue;
            switch (cat) {
                case BuiltInCategory.OST_StructuralFraming:
                    dvecStartIn = new XYZ(1, 0, 0);
                    dvecEndIn = new XYZ(1, 0, 0);
                    lineCurve = true;
                    yAxis = new XYZ(0, 0, 1);
                    break;
                default:
                    dvecStartIn = new XYZ(0, 0, 1);
                    dvecEndIn = new XYZ(0, 0, 1);
                    lineCurve = true;
                    yAxis = new XYZ(0, 1, 0);
                    break;
            }

            TELRETIACompoundSectionProfile[] retValue = GetProfiles(geometry, dvecStartIn, dvecEndIn, yAxis, yAxis, yStartAxis, yEndAxis, lineCurve);
            return retValue;
        }

        /// <summary>
        /// Sorts planar faces into start and end groups and builds a compound profile from each,
        /// returning [start, end] or null. When the two directions are parallel, one face set is
        /// split by plane. Otherwise each direction selects its own faces and adopts the first
        /// face's normal. Any exception also gives null.
        /// </summary>
        private static TELRETIACompoundSectionProfile[] GetProfiles(GeometryElement geometry, XYZ dvecStartIn, XYZ dvecEndIn, XYZ yStartAxis, XYZ yEndAxis, XYZ startOrigin, XYZ endOrigin, bool lineCurve) {
            XYZ dvecEnd = new XYZ(dvecEndIn.X, dvecEndIn.Y, dvecEndIn.Z);
            XYZ dvecStart = new XYZ(dvecStartIn.X, dvecStartIn.Y, dvecStartIn.Z);
            TELRETIACompoundSectionProfile[] retValue = new TELRETIACompoundSectionProfile[2];
            try {
                List<PlanarFace> startFaces = new List<PlanarFace>();
                List<PlanarFace> endFaces = new List<PlanarFace>();
                // The directions count as parallel when |dot| is within 0.01 of 1.
                if (TELRETIAGeometry.IsEqual(Math.Abs(TELRETIAGeometryRvt.DotProduct(dvecStart, dvecEnd)), 1, 0.01)) {
                    List<PlanarFace> directedFaces = GetFacesOfNormalAbs(dvecStart, geometry);
                    if (directedFaces.Count < 2) {
                        return null;
                    }
                    PlanarFace startFace = directedFaces[0];
                    // d is the plane constant of the first face, so n·p + d is 0 for points on its
                    // plane; faces whose origin satisfies this share the first face's plane.
                    double d = TELRETIAGeometryRvt.GetD(startFace.Origin, startFace.Normal);
                    startFaces.Add(startFace);
                    double length = 0;
                    if (startOrigin != null && endOrigin != null) {
                        length = TELRETIAGeometryRvt.GetDistance(startOrigin, endOrigin);
                    }
                    for (int ii = 1; ii < directedFaces.Count; ii++) {
                        double valueD = startFace.Normal.X * directedFaces[ii].Origin.X + startFace.Normal.Y * directedFaces[ii].Origin.Y + startFace.Normal.Z * directedFaces[ii].Origin.Z + d;
                        if (TELRETIAGeometry.IsEqual(valueD, 0)) {
                            // For a curved member, a coplanar face farther from the first face
                            // than half the start-to-end distance goes to the end group instead.
                            if (!lineCurve) {
                                double lengthTmp = TELRETIAGeometryRvt.GetDistance(startFace.Origin, directedFaces[ii].Origin);
                                if (lengthTmp > length / 2) {
                                    endFaces.Add(directedFaces[ii]);
                                } else {
                                    startFaces.Add(directedFaces[ii]);
                                }
                            } else {
                                startFaces.Add(directedFaces[ii]);
                            }
                        } else {
                            endFaces.Add(directedFaces[ii]);
                        }
                    }
                    // Both groups need at least one face, otherwise there is no pair of ends.
                    if (startFaces.Count < 1 || endFaces.Count < 1) {
                        return null;
                    }
                    XYZ originStart = startFaces[0].Origin;
                    XYZ originEnd = endFaces[0].Origin;
                    bool checkStart = false;
                    // The groups are swapped when they are in the wrong order: for a straight
                    // member when start-to-end runs against the start direction, and for a curved
                    // one when the first face lies nearer the end origin.
                    if (lineCurve) {
                        XYZ dirRound = TELRETIAGeometryRvt.GetUnitVector(TELRETIAGeometryRvt.Subtract(originEnd, originStart));
                        double dotV = TELRETIAGeometryRvt.DotProduct(dirRound, dvecStart);
                        checkStart = dotV < 0;
                    } else {
                        double lengthS = TELRETIAGeometryRvt.GetDistance(startFace.Origin, startOrigin);
                        double lengthE = TELRETIAGeometryRvt.GetDistance(startFace.Origin, endOrigin);
                        checkStart = lengthE < lengthS;
                    }
                    if (checkStart) {
                        List<PlanarFace> temps = startFaces;
                        startFaces = endFaces;
                        endFaces = temps;
                    }
                } else {
                    // Non-parallel ends. Each direction is replaced by the first face's normal,
                    // negated when any component product with the given direction is below
                    // -0.0001, so it keeps the given direction's sense.
                    startFaces = GetFacesOfNormalAbs(dvecStart, geometry);
                    endFaces = GetFacesOfNormalAbs(dvecEnd, geometry);
                    const double epsilonLenght = -0.0001;
                    if (startFaces.Count > 0) {
                        if (startFaces[0].Normal.X * dvecStart.X < epsilonLenght ||
                                                                startFaces[0].Normal.Y * dvecStart.Y < epsilonLenght ||
                                                                startFaces[0].Normal.Z * dvecStart.Z < epsilonLenght) {
                            dvecStart = new XYZ(-startFaces[0].Normal.X, -startFaces[0].Normal.Y, -startFaces[0].Normal.Z);
                        } else {
                            dvecStart = new XYZ(startFaces[0].Normal.X, startFaces[0].Normal.Y, startFaces[0].Normal.Z);
                        }
                    }
                    if (endFaces.Count > 0) {
                        if (endFaces[0].Normal.X * dvecEnd.X < epsilonLenght ||
                                                               endFaces[0].Normal.Y * dvecEnd.Y < epsilonLenght ||
                                                               endFaces[0].Normal.Z * dvecEnd.Z < epsilonLenght) {
                            dvecEnd = new XYZ(-endFaces[0].Normal.X, -endFaces[0].Normal.Y, -endFaces[0].Normal.Z);
                        } else {
                            dvecEnd = new XYZ(endFaces[0].Normal.X, endFaces[0].Normal.Y, endFaces[0].Normal.Z);
                        }
                    }
                }
                if (startFaces.Count < 1 || endFaces.Count < 1) {
                    return null;
                }
                TELRETIACompoundSectionProfile startSect = GetProfile(startFaces, dvecStart, yStartAxis);
                TELRETIACompoundSectionProfile endSect = GetProfile(endFaces, dvecEnd, yEndAxis);
                // A profile is rejected when it has no loops or its first loop has no points.
                if (startSect == null || endSect == null || startSect.Profiles.Count == 0 || endSect.Profiles.Count == 0 || startSect.Profiles[0].Shape.Points.Count == 0 || endSect.Profiles[0].Shape.Points.Count == 0) {
                    return null;
                }
                retValue[0] = startSect;
                retValue[1] = endSect;
                return retValue;
            } catch {
            }
            // Reached after a caught exception.
            return null;
        }

        /// <summary>
        /// Places the geometric centres of the end sections. Both start as copies of the endpoints.
        /// For a straight member, the endpoints are taken to global via m_transform, optionally
        /// into the geometry's frame, and their direction selects the end faces whose profile
        /// centres are found. Those centres are brought back into m_transform's frame. Any
        /// exception leaves the defaults.
        /// </summary>
        protected void SetGeometryStartEnd(GeometryElement geometry, TransformRvt transform) {
            m_GeomCenterEndPoint = new XYZ(m_EndPoint.X, m_EndPoint.Y, m_EndPoint.Z);
            m_GeomCenterStartPoint = new XYZ(m_StartPoint.X, m_StartPoint.Y, m_StartPoint.Z);

            // Curved and other members keep the endpoint copies.
            if (m_StartPoint == null || m_EndPoint == null || m_typeCurveObj != TELRETIACurveType.IS_LINE) {
                return;
            }

            try {
                XYZ startPoint = TELRETIAGeometryRvt.TransformSinglePt2Global(m_StartPoint, m_transform);
                XYZ endPoint = TELRETIAGeometryRvt.TransformSinglePt2Global(m_EndPoint, m_transform);
                // transform is the frame the geometry is expressed in; null means the geometry is
                // already in global coordinates.
                if (transform != null) {
                    startPoint = TELRETIAGeometryRvt.TransformSinglePt2Local(startPoint, transform);
                    endPoint = TELRETIAGeometryRvt.TransformSinglePt2Local(endPoint, transform);
                }

                XYZ dvec = TELRETIAGeometryRvt.Subtract(endPoint, startPoint);
                dvec = TELRETIAGeometryRvt.GetUnitVector(dvec);

                XYZ startCenter, endCenter;
                // GetGeometryCenter returns the centres in the geometry's frame, ordered along
                // dvec.
                if (GetGeometryCenter(geometry, dvec, out startCenter, out endCenter)) {
                    m_GeomCenterStartPoint = startCenter;
                    m_GeomCenterEndPoint = endCenter;
                    if (transform != null) {
                        m_GeomCenterStartPoint = TELRETIAGeometryRvt.TransformSinglePt2Global(m_GeomCenterStartPoint, transform);
                        m_GeomCenterEndPoint = TELRETIAGeometryRvt.TransformSinglePt2Global(m_GeomCenterEndPoint, transform);
                    }
                    m_GeomCenterStartPoint = TELRETIAGeometryRvt.TransformSinglePt2Local(m_GeomCenterStartPoint, m_transform);
                    m_GeomCenterEndPoint = TELRETIAGeometryRvt.TransformSinglePt2Local(m_GeomCenterEndPoint, m_transform);
                }
            } catch { }
        }

        /// <summary>
        /// Splits the faces whose normal lies along dvec into those on the first such face's plane
        /// and all others. It builds a profile for each group in a frame on its first face and
        /// returns the two profile centres in the geometry's coordinates, swapped so that
        /// start-to-end follows dvec. Returns false when there are fewer than two such faces, when
        /// a group is empty, or on an exception.
        /// </summary>
        private static bool GetGeometryCenter(GeometryElement geometry, XYZ dvec, out XYZ startCenter, out XYZ endCenter) {
            startCenter = null;
            endCenter = null;
            try {
                List<PlanarFace> directedFaces = GetFacesOfNormalAbs(dvec, geometry);
                if (directedFaces.Count < 2) {
                    return false;
                }
                List<PlanarFace> startFaces = new List<PlanarFace>();
                List<PlanarFace> endFaces = new List<PlanarFace>();
                PlanarFace startFace = directedFaces[0];
                double d = TELRETIAGeometryRvt.GetD(startFace.Origin, startFace.Normal);
                startFaces.Add(startFace);

                for (int ii = 1; ii < directedFaces.Count; ii++) {
                    double valueD = startFace.Normal.X * directedFaces[ii].Origin.X + startFace.Normal.Y * directedFaces[ii].Origin.Y + startFace.Normal.Z * directedFaces[ii].Origin.Z + d;
                    if (TELRETIAGeometry.IsEqual(valueD, 0)) {
                        startFaces.Add(directedFaces[ii]);
                    } else {
                        endFaces.Add(directedFaces[ii]);
                    }
                }
                if (startFaces.Count < 1 || endFaces.Count < 1) {
                    return false;
                }

                TELRETIACompoundSectionProfile startSect = GetProfile(startFaces);
                TELRETIACompoundSectionProfile endSect = GetProfile(endFaces);

                REXxyz centerStartSect = startSect.GetCenter();
                REXxyz centerEndSect = endSect.GetCenter();

                centerStartSect = TELRETIAGeometry.TransformSinglePt2Global(centerStartSect, startSect.Transform);
                centerEndSect = TELRETIAGeometry.TransformSinglePt2Global(centerEndSect, endSect.Transform);

                startCenter = TELRETIAGeometryRvt.REXxyzConvert(centerStartSect);
                endCenter = TELRETIAGeometryRvt.REXxyzConvert(centerEndSect);

                // For example, with dvec (1,0,0) and centres found as (5,0,0) then (0,0,0), the
                // direction opposes dvec, so the centres are swapped.
                XYZ dirRound = TELRETIAGeometryRvt.GetUnitVector(TELRETIAGeometryRvt.Subtract(endCenter, startCenter));
                double dotV = TELRETIAGeometryRvt.DotProduct(dirRound, dvec);
                if (dotV < 0) {
                    XYZ temp = startCenter;
                    startCenter = endCenter;
                    endCenter = temp;
                }
                return true;
            } catch {
            }
            return false;
        }

        /// <summary>
        /// Collects planar faces whose normal is parallel or opposite to normal, with |dot| within
        /// EpsilonLength of 1. Faces inside a geometry instance are tested in the instance's symbol
        /// coordinates and returned as they are, without the instance transform; only one level of
        /// instances is searched.
        /// </summary>
        protected static List<PlanarFace> GetFacesOfNormalAbs(XYZ normal, GeometryElement el) {
            List<PlanarFace> listFaces = new List<PlanarFace>();
            foreach (GeometryObject obj in el) {
                Solid curSolid = obj as Solid;
                if (curSolid != null) {
                    foreach (Face fc in curSolid.Faces) {
                        PlanarFace curPlanarFace = fc as PlanarFace;
                        if (curPlanarFace != null) {
                            double dotV = TELRETIAGeometryRvt.DotProduct(normal, curPlanarFace.Normal);
                            if (Math.Abs(Math.Abs(dotV) - 1) < TELRETIAGeometry.EpsilonLength) {
                                listFaces.Add(curPlanarFace);
                            }
                        }
                    }
                } else {
                    GeometryInstance curInst = obj as GeometryInstance;
                    if (curInst != null) {
                        // The origin is zeroed, so only the rotation part maps the direction into
                        // symbol coordinates.
                        TransformRvt transformRvt = new TransformRvt();
                        transformRvt.BasisX = curInst.Transform.BasisX;
                        transformRvt.BasisY = curInst.Transform.BasisY;
                        transformRvt.BasisZ = curInst.Transform.BasisZ;
                        transformRvt.Origin = new XYZ();
                        XYZ normalLocal = TELRETIAGeometryRvt.TransformSinglePt2Local(normal, transformRvt);
                        foreach (GeometryObject obj1 in curInst.SymbolGeometry) {
                            curSolid = obj1 as Solid;
                            if (curSolid != null) {
                                foreach (Face fc in curSolid.Faces) {
                                    PlanarFace curPlanarFace = fc as PlanarFace;
                                    if (curPlanarFace != null) {
                                        double dotV = TELRETIAGeometryRvt.DotProduct(normalLocal, curPlanarFace.Normal);
                                        if (Math.Abs(Math.Abs(dotV) - 1) < TELRETIAGeometry.EpsilonLength) {
                                            listFaces.Add(curPlanarFace);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return listFaces;
        }

        /// <summary>
        /// Profile in a frame chosen by GetAnyTransformOfPlane for the first face's plane.
        /// </summary>
        protected static TELRETIACompoundSectionProfile GetProfile(List<PlanarFace> faces) {
            return GetProfile(faces, null, null);
        }

        /// <summary>
        /// Builds a frame on the first face and returns the compound profile of all faces' loops in
        /// it. With normal and yAxis given, X = yAxis × normal; for example normal (1,0,0) and
        /// yAxis (0,0,1) give X (0,1,0). Otherwise GetAnyTransformOfPlane picks the frame from the
        /// face's origin and normal. The frame is stored on the result, and null is returned when
        /// there are no faces or no loop yields more than two points.
        /// </summary>
        protected static TELRETIACompoundSectionProfile GetProfile(List<PlanarFace> faces, XYZ normal, XYZ yAxis) {
            TransformRvt transform = null;
            if (faces.Count > 0) {
                if (normal != null && yAxis != null) {
                    transform = new TransformRvt();
                    transform.BasisX = TELRETIAGeometryRvt.CrossProduct(yAxis, normal);
                    transform.BasisY = yAxis;
                    transform.BasisZ = normal;
                    transform.Origin = faces[0].Origin;
                } else {
                    transform = TELRETIAGeometryRvt.GetAnyTransformOfPlane(faces[0].Origin, faces[0].Normal);
                }

                // The loops of every face are expressed in the same frame, so profiles of several
                // coplanar faces can be combined.
                List<List<REXxyz>> profiles = new List<List<REXxyz>>();
                foreach (PlanarFace curFace in faces) {
                    profiles.AddRange(GetProfile(curFace, transform));
                }

                if (profiles.Count > 0) {
                    TELRETIACompoundSectionProfile retValue = TELRETIACompoundSectionProfile.CreateProfile(profiles);
                    retValue.Transform = new TransformREXxyz();
                    retValue.Transform.BasisX = TELRETIAGeometryRvt.REXxyzConvert(transform.BasisX);
                    retValue.Transform.BasisY = TELRETIAGeometryRvt.REXxyzConvert(transform.BasisY);
                    retValue.Transform.BasisZ = TELRETIAGeometryRvt.REXxyzConvert(transform.BasisZ);
                    retValue.Transform.Origin = TELRETIAGeometryRvt.REXxyzConvert(transform.Origin);
                    return retValue;
                }
            }
            return null;
        }

        /// <summary>
        /// Chains edge point lists into one ordered point list. The first edge seeds it, then edges
        /// whose start or end matches the last point are appended forward or reversed, each without
        /// its final point. For example, edges [a,b], [c,b], [c,a] give [a, b, c]. The outer loop
        /// repeats the scan once per remaining edge, so edges passed over in one pass are picked up
        /// in a later one. The input list is consumed.
        /// </summary>
        private static List<XYZ> CreateConsistentProfile(IList<IList<XYZ>> profileEdges) {
            List<XYZ> profile = new List<XYZ>();

            if (profileEdges.Count > 0) {
                // Add the first range of edges into the profile list
                IList<XYZ> edgesFirst = profileEdges[0];
                XYZ lastGoodPoint = edgesFirst[edgesFirst.Count - 1];
                profileEdges.RemoveAt(0);

                // Stop at count - 2 to avoid adding the last point twice
                for (int j = 0; j < edgesFirst.Count - 1; j++) {
                    profile.Add(edgesFirst[j]);
                }

                // Cycle through all remaining edges
                for (int q = profileEdges.Count, p = 0; p < q; p++) {
                    for (int i = 0; i < profileEdges.Count; i++) {
                        IList<XYZ> edges = profileEdges[i];

                        // If we find a matching start point....
                        if (TELRETIAGeometryRvt.PointsAreAlmostEqual(edges[0], lastGoodPoint)) {
                            // Add the edges into the list and save the new end point
                            for (int j = 0; j < edges.Count - 1; j++) {
                                profile.Add(edges[j]);
                            }
                            lastGoodPoint = edges[edges.Count - 1];
                            profileEdges.RemoveAt(i);
                        } // Or if we find a matching end point....
                        else if (TELRETIAGeometryRvt.PointsAreAlmostEqual(edges[edges.Count - 1], lastGoodPoint)) {
                            // Add the edges in reverse order (to keep the valid order of connectedness)
                            // and save the new end point
                            for (int j = edges.Count - 1; j > 0; j--) {
                                profile.Add(edges[j]);
                            }
                            lastGoodPoint = edges[0];
                            profileEdges.RemoveAt(i);
                        }
                    }
                }
            }

            return profile;
        }

        /// <summary>
        /// For each edge loop of the face, tessellates every edge into the frame, chains the pieces
        /// and keeps loops with more than two points as REXxyz lists; inner loops are returned
        /// alongside outer ones.
        /// </summary>
        protected static List<List<REXxyz>> GetProfile(PlanarFace face, TransformRvt transform) {
            List<List<REXxyz>> retValue = new List<List<REXxyz>>();
            foreach (EdgeArray faceLoop in face.EdgeLoops) {
                List<IList<XYZ>> profileEdges = new List<IList<XYZ>>();
                foreach (Edge edge in faceLoop) {
                    IList<XYZ> edgePoints = edge.Tessellate().TransformManyPt2Local(transform);
                    profileEdges.Add(edgePoints);
                }
                IList<XYZ> points = CreateConsistentProfile(profileEdges);
                if (points.Count > 2) {
                    List<REXxyz> listPoints = new List<REXxyz>();
                    foreach (XYZ curPoint in points) {
                        listPoints.Add(new REXxyz(curPoint.X, curPoint.Y, curPoint.Z));
                    }
                    retValue.Add(listPoints);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Moves point along the location direction, from pointLocationStart toward
        /// pointLocationEnd, to the point that IntersectionFaceAndLine finds for pointLocationEnd
        /// and that direction, using the segment from point to 1000 units ahead. The new point is
        /// kept only when it lies ahead of point; otherwise point is returned unchanged, so it
        /// never moves backward.
        /// </summary>
        private static REXxyz ExtendLineDueToLocation(REXxyz point, REXxyz pointLocationStart, REXxyz pointLocationEnd) {
            REXxyz dirLine = TELRETIAGeometry.GetUnitVector(TELRETIAGeometry.Subtract(pointLocationEnd, pointLocationStart));
            double distanceCenter = 1000;
            REXxyz pointEnd = new REXxyz(point.x + dirLine.x * distanceCenter, point.y + dirLine.y * distanceCenter,
                                          point.z + dirLine.z * distanceCenter);
            REXxyz newPoint = TELRETIAGeometry.IntersectionFaceAndLine(pointLocationEnd, dirLine, point, pointEnd);
            if (newPoint != null) {
                REXxyz dirEx = TELRETIAGeometry.Subtract(newPoint, point);
                double dot = TELRETIAGeometry.DotProduct(dirEx, dirLine);
                if (dot > 0) {
                    return newPoint;
                }
            }
            return point;
        }

        /// <summary>
        /// Disposes each stored section and the wrapped element, then clears the sections,
        /// endpoints and transform; members that read those fields, such as Length, must not be
        /// used afterwards.
        /// </summary>
        public void Dispose() {
            if (m_sectionTop != null) {
                m_sectionTop.Dispose();
            }
            if (m_sectionBase != null) {
                m_sectionBase.Dispose();
            }
            if (m_sectionLong != null) {
                m_sectionLong.Dispose();
            }
            if (m_sectionWidth != null) {
                m_sectionWidth.Dispose();
            }
            m_sectionTop = null;
            m_sectionBase = null;
            m_sectionLong = null;
            m_sectionWidth = null;
            // The element passed to the constructor is disposed here as well, so callers must not
            // use it after disposing this wrapper.
            m_familyInst.Dispose();
            m_EndPoint = null;
            m_StartPoint = null;
            m_transform = null;
        }
    }
}
