/*
 * Turns a Revit element into a TELRETIAElement description with a box, start and end points, a
 * transform and cross sections. It picks an analyser from the element's .NET type and, for family
 * instances, from the built-in category, then runs that analyser with one set of geometry options
 * shared by all runs. Each GetElem variant dispatches this way and then passes the result through
 * the unit conversion. That conversion scales lengths by 0.3048 in place, but only when the
 * analyser was built with calcToTELRETIAUnit true. Other members wrap profile extraction, move an
 * existing result into another coordinate system, and build host-wall details.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using TELRETIA.Common.Geometry;
using TELRETIA.Common.Errors;
using Autodesk.Revit.UI;


namespace TELRETIA.Common.Revit.Geometry
{
    public partial class TELRETIAAnalyseElement
    {
        private Document m_Document;
        /// <summary>
        /// Geometry options are created once per analyser with ComputeReferences on, and the same
        /// instance is handed to every RunModel call.
        /// </summary>
        private Options m_geoOptions;
        /// <summary>
        /// When true, every result returned by GetElem, GetElemConcrete, GetElemSteel and
        /// GetElemWood is scaled by 0.3048. The constructors without this flag set it to false.
        /// </summary>
        private bool m_calcToTELRETIAUnit;

        #region External Method

        #region Constructor

        /// <summary>
        /// Reads the document of the active UI document, so an active document must be open when
        /// the command runs.
        /// </summary>
        public TELRETIAAnalyseElement(ExternalCommandData commandData, bool calcToTELRETIAUnit)
            : this(commandData.Application.ActiveUIDocument.Document, calcToTELRETIAUnit)
        {
            
        }

        public TELRETIAAnalyseElement(ExternalCommandData commandData)
            : this(commandData.Application.ActiveUIDocument.Document)
        {

        }

        /// <summary>
        /// Builds the analyser for a document; calcToTELRETIAUnit chooses whether results are converted
        /// from feet to metres.
        /// </summary>
        public TELRETIAAnalyseElement(Document doc, bool calcToTELRETIAUnit)
        {
            m_calcToTELRETIAUnit = calcToTELRETIAUnit;
            m_Document = doc;
            m_geoOptions = m_Document.Application.Create.NewGeometryOptions();
            m_geoOptions.ComputeReferences = true;
        }

        /// <summary>
        /// Same setup as the two-argument constructor but with unit conversion off, so results stay
        /// in Revit's internal feet.
        /// </summary>
        public TELRETIAAnalyseElement(Document doc)
        {
            m_calcToTELRETIAUnit = false; 
            m_Document = doc;
            m_geoOptions = m_Document.Application.Create.NewGeometryOptions();
            m_geoOptions.ComputeReferences = true;
        }

        #endregion

        #region GetGeometryCenter

        /// <summary>
        /// Vraci informace bodove (start a end center bod) o fInstance elementu sloupce/Beam
        /// </summary>
        public bool GetGeometryCenter(FamilyInstance element, out XYZ startCenter, out XYZ endCenter)
        {
            return GetGeometryCenter(element, ViewDetailLevel.Fine, out startCenter, out endCenter);
        }

        /// <summary>
        /// Vraci informace bodove (start a end center bod) o fInstance elementu sloupce/Beam
        /// </summary>
        public bool GetGeometryCenter(FamilyInstance element, ViewDetailLevel detailLevel, out XYZ startCenter, out XYZ endCenter)
        {
            return GetGeometryCenter(element, detailLevel, true, out startCenter, out endCenter);
        }

        /// <summary>
        /// Takes the centres of the first two compound profiles, entries 0 and 1, as start and end.
        /// Each centre is mapped from its own profile transform into global coordinates and then
        /// converted to a Revit point. When no profiles are found it returns false and both outputs
        /// stay null.
        /// </summary>
        public bool GetGeometryCenter(FamilyInstance element, ViewDetailLevel detailLevel, bool fixGeometryDueToLocationLine, out XYZ startCenter, out XYZ endCenter)
        {
            startCenter = null;
            endCenter = null;
            TELRETIACompoundSectionProfile[] profile = GetProfiles(element, detailLevel, fixGeometryDueToLocationLine);
            if (profile != null)
            {
                REXxyz start = TELRETIAGeometry.TransformSinglePt2Global(profile[0].GetCenter(), profile[0].Transform);
                REXxyz end = TELRETIAGeometry.TransformSinglePt2Global(profile[1].GetCenter(), profile[1].Transform);
                startCenter = TELRETIAGeometryRvt.REXxyzConvert(start);
                endCenter = TELRETIAGeometryRvt.REXxyzConvert(end);
                return true;
            }
            return false;
        }
        #endregion

        #region Get Profile

        public TELRETIACompoundSectionProfile[] GetProfiles(FamilyInstance element, ViewDetailLevel detailLevel, bool fixGeometryDueToLocationLine)
        {
            return TELRETIAElement.GetProfiles(element, detailLevel, fixGeometryDueToLocationLine);
        }

        /// <summary>
        /// Unlike GetGeometryCenter, the short FamilyInstance overload defaults to Medium detail
        /// and no location-line correction.
        /// </summary>
        public TELRETIACompoundSectionProfile[] GetProfiles(FamilyInstance element)
        {
            return TELRETIAElement.GetProfiles(element, ViewDetailLevel.Medium, false);
        }

        public TELRETIACompoundSectionProfile[] GetProfiles(FamilySymbol element, ViewDetailLevel detailLevel)
        {
            return TELRETIAElement.GetProfiles(element, detailLevel);
        }

        public TELRETIACompoundSectionProfile[] GetProfiles(FamilySymbol element)
        {
            return TELRETIAElement.GetProfiles(element, ViewDetailLevel.Medium);
        }
        #endregion

        #region GetElem Methods

        /// <summary>
        /// Metoda vraci TELRETIAElement a sectiony jsou v globalnim souradnem systemu
        /// </summary>
        public TELRETIAElement GetElem(Element familyInst)
        {
            return GetElem(familyInst, TELRETIAAnalizeType.CONCRETE);
        }

        public TELRETIAElement GetElem(Element familyInst, TELRETIAAnalizeType AnalizeType)
        {
            return GetElem(familyInst, AnalizeType, false, true);
        }

        public TELRETIAElement GetElem(Element familyInst, TELRETIAAnalizeType AnalizeType, 
            bool tryWithoutAnalModelIfNotRecognized)
        {
            return GetElem(familyInst, AnalizeType, tryWithoutAnalModelIfNotRecognized, true);
        }

        /// <summary>
        /// Family instances are routed by category: structural columns, structural framing,
        /// structural foundations and walls. Other elements are routed by type, checked in the
        /// order ContFooting, Wall, Opening, Floor. Anything unmatched gives null, including family
        /// instances of any other category.
        /// </summary>
        public TELRETIAElement GetElem(Element familyInst, TELRETIAAnalizeType AnalizeType, 
            bool tryWithoutAnalModelIfNotRecognized, bool originalGeometry)
        {
            TELRETIAElement obj = null;
            Wall wall = familyInst as Wall;
            Floor floor = familyInst as Floor;
            Opening opening =  familyInst as Opening;
            ContFooting foundation = familyInst as ContFooting;
            FamilyInstance fInstance = familyInst as FamilyInstance;
            if (fInstance != null)
            {
                if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralColumns))
                {
                    TELRETIAColumn telretiaColumn = new TELRETIAColumn(familyInst, m_Document);
                    obj = telretiaColumn.RunModel(m_geoOptions, fInstance, AnalizeType, originalGeometry);
                    // A null, unrecognised or unsupported column result triggers one more run with
                    // originalGeometry true, but only when the caller allowed the retry.
                    if ((obj == null || obj.sectionBase.type == TELRETIASectionType.NOT_RECOGNIZED || 
                        obj.sectionBase.type == TELRETIASectionType.UNSUPPORTED) && 
                        tryWithoutAnalModelIfNotRecognized)
                    {
                        obj = telretiaColumn.RunModel(m_geoOptions, fInstance, AnalizeType, true);
                    }
                }
                else if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralFraming))
                {
                    TELRETIABeam telretiaBeam = new TELRETIABeam(familyInst, m_Document);
                    obj = telretiaBeam.RunModel(m_geoOptions, fInstance, AnalizeType, originalGeometry);
                    // For beams the retry also requires originalGeometry to have been false, so
                    // the second run always uses different geometry from the first.
                    if ((obj == null || obj.sectionBase.type == TELRETIASectionType.NOT_RECOGNIZED || 
                        obj.sectionBase.type == TELRETIASectionType.UNSUPPORTED) && 
                        tryWithoutAnalModelIfNotRecognized && !originalGeometry)
                    {
                        obj = telretiaBeam.RunModel(m_geoOptions, fInstance, AnalizeType, true);
                    } 
                }
                else if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralFoundation))
                {
                    TELRETIAFoundation telretiaFnd = new TELRETIAFoundation(familyInst, m_Document);
                    obj = telretiaFnd.RunModel(m_geoOptions, fInstance, AnalizeType);
                }
                else if (CheckCategory(fInstance.Category, BuiltInCategory.OST_Walls))
                { 
                    TELRETIAWall telretiaWall = new TELRETIAWall(familyInst, m_Document);
                    obj = telretiaWall.RunModel(m_geoOptions, fInstance, AnalizeType);
                }
            }
            else if (foundation != null)
            {
                TELRETIAFoundation telretiaFnd = new TELRETIAFoundation(familyInst, m_Document);
                obj = telretiaFnd.RunModel(m_geoOptions, foundation, AnalizeType);
            }
            else if (wall != null)
            {
                TELRETIAWall telretiaWall = new TELRETIAWall(familyInst, m_Document);
                // System walls are run with true as the fourth argument. GetElemConcrete passes
                // its analyzeInstance flag in this position instead.
                obj = telretiaWall.RunModel(m_geoOptions, wall, AnalizeType, true);
            }
            else if (opening != null)
            {
                TELRETIAOpening telretiaOpening = new TELRETIAOpening(familyInst, m_Document);
                obj = telretiaOpening.RunModel(m_geoOptions, opening, AnalizeType);
            }
            else if (floor != null)
            {
                TELRETIAFloor telretiaFloor = new TELRETIAFloor(familyInst, m_Document);
                obj = telretiaFloor.RunModel(m_geoOptions, floor, AnalizeType);
            }
            // Called for null results as well; the conversion does nothing with null.
            ConvertToTELRETIAUnit(obj);
            return obj;                        
        }


        public TELRETIAElement GetElemConcrete(Element familyInst)
        {
            return GetElemConcrete(familyInst, true);
        }

        public TELRETIAElement GetElemConcrete(Element familyInst, bool analyzeInstance)
        {
            return GetElemConcrete(familyInst, analyzeInstance, true);
        }

        /// <summary>
        /// Same dispatch as GetElem, but the analysis type is always CONCRETE and there is no
        /// retry. analyzeInstance affects only system walls.
        /// </summary>
        public TELRETIAElement GetElemConcrete(Element familyInst, bool analyzeInstance, bool originalGeometry)
        {
            TELRETIAElement obj = null;
            Wall wall = familyInst as Wall;
            Floor floor = familyInst as Floor;
            Opening opening = familyInst as Opening;
            ContFooting foundation = familyInst as ContFooting;
            FamilyInstance fInstance = familyInst as FamilyInstance;
            if (fInstance != null)
            {
                if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralColumns))
                {
                    TELRETIAColumn telretiaColumn = new TELRETIAColumn(familyInst, m_Document);
                    obj = telretiaColumn.RunModel(m_geoOptions, fInstance, TELRETIAAnalizeType.CONCRETE, originalGeometry);
                }
                else if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralFraming))
                {
                    TELRETIABeam telretiaBeam = new TELRETIABeam(familyInst, m_Document);
                    obj = telretiaBeam.RunModel(m_geoOptions, fInstance, TELRETIAAnalizeType.CONCRETE, originalGeometry);
                }
                else if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralFoundation))
                {
                    TELRETIAFoundation telretiaFnd = new TELRETIAFoundation(familyInst, m_Document);
                    obj = telretiaFnd.RunModel(m_geoOptions, fInstance, TELRETIAAnalizeType.CONCRETE);
                }
                else if (CheckCategory(fInstance.Category, BuiltInCategory.OST_Walls))
                {
                    TELRETIAWall telretiaWall = new TELRETIAWall(familyInst, m_Document);
                    obj = telretiaWall.RunModel(m_geoOptions, fInstance, TELRETIAAnalizeType.CONCRETE);
                }
            }
            else if (foundation != null)
            {
                TELRETIAFoundation telretiaFnd = new TELRETIAFoundation(familyInst, m_Document);
                obj = telretiaFnd.RunModel(m_geoOptions, foundation, TELRETIAAnalizeType.CONCRETE);
            }
            else if (wall != null)
            {
                TELRETIAWall telretiaWall = new TELRETIAWall(familyInst, m_Document);
                obj = telretiaWall.RunModel(m_geoOptions, wall, TELRETIAAnalizeType.CONCRETE, analyzeInstance);
            }
            else if (opening != null)
            {
                TELRETIAOpening telretiaOpening = new TELRETIAOpening(familyInst, m_Document);
                obj = telretiaOpening.RunModel(m_geoOptions, opening, TELRETIAAnalizeType.CONCRETE);
            }
            else if (floor != null)
            {
                TELRETIAFloor telretiaFloor = new TELRETIAFloor(familyInst, m_Document);
                obj = telretiaFloor.RunModel(m_geoOptions, floor, TELRETIAAnalizeType.CONCRETE);
            }
            ConvertToTELRETIAUnit(obj);
            return obj;
        }


        public TELRETIAElement GetElemSteel(Element familyInst)
        {
            return GetElemSteel(familyInst, true);
        }

        /// <summary>
        /// Only structural column and framing instances are analysed; every other element returns
        /// null.
        /// </summary>
        public TELRETIAElement GetElemSteel(Element familyInst, bool originalGeometry)
        {
            TELRETIAElement obj = null;
            FamilyInstance fInstance = familyInst as FamilyInstance;
            if (fInstance != null)
            {
                if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralColumns))
                {
                    TELRETIAColumn telretiaColumn = new TELRETIAColumn(familyInst, m_Document);
                    obj = telretiaColumn.RunModel(m_geoOptions, fInstance, TELRETIAAnalizeType.STEEL, originalGeometry);
                }
                else if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralFraming))
                {
                    TELRETIABeam telretiaBeam = new TELRETIABeam(familyInst, m_Document);
                    obj = telretiaBeam.RunModel(m_geoOptions, fInstance, TELRETIAAnalizeType.STEEL, originalGeometry);
                }
            }
            ConvertToTELRETIAUnit(obj);
            return obj;
        }


        public TELRETIAElement GetElemWood(Element familyInst)
        {
            return GetElemWood(familyInst, true);
        }

        /// <summary>
        /// As in GetElemSteel, only structural columns and framing are handled and anything else
        /// returns null.
        /// </summary>
        public TELRETIAElement GetElemWood(Element familyInst, bool originalGeometry)
        {
            TELRETIAElement obj = null;
            FamilyInstance fInstance = familyInst as FamilyInstance;
            if (fInstance != null)
            {
                if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralColumns))
                {
                    TELRETIAColumn telretiaColumn = new TELRETIAColumn(familyInst, m_Document);
                    obj = telretiaColumn.RunModel(m_geoOptions, fInstance, TELRETIAAnalizeType.CONCRETE, originalGeometry);
                }
                else if (CheckCategory(fInstance.Category, BuiltInCategory.OST_StructuralFraming))
                {
                    TELRETIABeam telretiaBeam = new TELRETIABeam(familyInst, m_Document);
                    obj = telretiaBeam.RunModel(m_geoOptions, fInstance, TELRETIAAnalizeType.CONCRETE, originalGeometry);
                }
            }
            ConvertToTELRETIAUnit(obj);
            return obj;
        }
        #endregion
     
        #region TransformElem Methods

        /// <summary>
        /// Metoda vrací TELRETIAElement transformovaný daným Transformem
        /// </summary>
        public TELRETIAElement TransformElem(TELRETIAElement telretiaElem, TransformDbl transfDbl)
        {
            TransformRvt transfRvt = new TransformRvt(transfDbl);
            return TransformElem(telretiaElem, transfRvt);
        }

        /// <summary>
        /// Metoda vrací TELRETIAElement transformovaný daným Transformem
        /// </summary>
        public TELRETIAElement TransformElem(TELRETIAElement telretiaElem, TransformRvt transfRvt)
        {
            // A new converter is built for each call because ConvertModel copies the element's
            // fields into the converter itself and builds its result from them.
            TELRETIAConvert telretiaConvert = new TELRETIAConvert();
            
            return telretiaConvert.ConvertModel(telretiaElem, transfRvt);
        }
        #endregion

        #region GetWallAdv Methods

        /// <summary>
        /// Vraci informace o hostove stene
        /// </summary>
        public TELRETIAWallAdvanced GetWallAdv(Wall rvtWall)
        {
            // Any exception thrown while building the wall details is swallowed, and the caller
            // only sees a null result.
            try
            {
                return new TELRETIAWallAdvanced(m_Document, rvtWall);
            }
            catch (Exception ex)
            {
            }
            return null;
        }
        #endregion
        #endregion

        #region Internal Method

        #region Convert to TELRETIA Unit element

        /// <summary>
        /// Scales the box, both end points, the transform origin and the four sections. For arcs it
        /// also scales radius, length and centre. Example: an end point at (10, 0, 3) feet becomes
        /// (3.048, 0, 0.9144).
        /// </summary>
        private void ConvertToTELRETIAUnit(TELRETIAElement obj)
        {
            if (m_calcToTELRETIAUnit)
            {
                if (obj != null)
                {
                    // The box is scaled in place, so the caller's TELRETIAElement instance is modified
                    // rather than copied.
                    TELRETIAUnitRef(obj.rvtBox);
                    obj.rvtEndPoint = TELRETIAUnit(obj.rvtEndPoint);
                    obj.rvtStartPoint = TELRETIAUnit(obj.rvtStartPoint);

                    // Only the origin is scaled, because basis vectors are directions and do not
                    // depend on length units.
                    obj.rvtTransform.Origin = TELRETIAUnit(obj.rvtTransform.Origin);

                    ConvertToTELRETIAUnit(obj.sectionBase);
                    ConvertToTELRETIAUnit(obj.sectionLong);
                    ConvertToTELRETIAUnit(obj.sectionTop);
                    ConvertToTELRETIAUnit(obj.sectionWidth);
                }
                // The as-cast yields null when obj is null, so this block is skipped for null
                // input as well.
                TELRETIAElementArc objArc = obj as TELRETIAElementArc;
                if (objArc != null)
                {
                    objArc.radius = TELRETIAUnit(objArc.radius);
                    objArc.Length = TELRETIAUnit(objArc.Length);
                    objArc.rvtCenterPoint = TELRETIAUnit(objArc.rvtCenterPoint);
                }
            }
        }

        /// <summary>
        /// Scales the contour, both transform origins and every listed Dimens value. A null
        /// section, or conversion switched off, leaves it untouched.
        /// </summary>
        private void ConvertToTELRETIAUnit(ParamSection obj)
        {
            if (m_calcToTELRETIAUnit && obj != null)
            {
                obj.rvtContour = TELRETIAUnit(obj.rvtContour);
                obj.transformFace.Origin = TELRETIAUnit(obj.transformFace.Origin);
                obj.transformSect.Origin = TELRETIAUnit(obj.transformSect.Origin);

                obj.Dimens.b = TELRETIAUnit(obj.Dimens.b);
                obj.Dimens.b2 = TELRETIAUnit(obj.Dimens.b2);
                obj.Dimens.bf = TELRETIAUnit(obj.Dimens.bf);
                obj.Dimens.bf2 = TELRETIAUnit(obj.Dimens.bf2);
                obj.Dimens.h = TELRETIAUnit(obj.Dimens.h);
                obj.Dimens.hadd = TELRETIAUnit(obj.Dimens.hadd);
                obj.Dimens.hadd2 = TELRETIAUnit(obj.Dimens.hadd2);

                obj.Dimens.r = TELRETIAUnit(obj.Dimens.r);
                obj.Dimens.r2 = TELRETIAUnit(obj.Dimens.r2);
                obj.Dimens.rad = TELRETIAUnit(obj.Dimens.rad);

                obj.Dimens.tf = TELRETIAUnit(obj.Dimens.tf); 
                obj.Dimens.tf2 = TELRETIAUnit(obj.Dimens.tf2);
                obj.Dimens.tw = TELRETIAUnit(obj.Dimens.tw);       
                obj.Dimens.w = TELRETIAUnit(obj.Dimens.w);
                obj.Dimens.w2 = TELRETIAUnit(obj.Dimens.w2);
            }
        }

        /// <summary>
        /// Each point is scaled and written back into the same array, so anyone holding this array
        /// sees metre values afterwards.
        /// </summary>
        private void TELRETIAUnitRef(XYZArray ptArray)
        {
            if (ptArray != null)
            {
                for (int i = 0; i < ptArray.Size; i++)
                {
                    XYZ pt = ptArray[i];
                    TELRETIAUnitRef(ref pt);
                    ptArray[i] = pt;
                }
            }
        }

        /// <summary>
        /// Replaces the referenced point with a scaled copy; a null point stays null.
        /// </summary>
        private void TELRETIAUnitRef(ref XYZ pt)
        {
            if (pt != null)
            {
                double x = TELRETIAUnit(pt.X);
                double y = TELRETIAUnit(pt.Y);
                double z = TELRETIAUnit(pt.Z);
                pt = new XYZ(x, y, z);
            }
        }

        /// <summary>
        /// Unlike the ref variant, this builds a new array and leaves the input unchanged; null in
        /// gives null out.
        /// </summary>
        private XYZArray TELRETIAUnit(XYZArray ptArray)
        {
            if (ptArray != null)
            {
                XYZArray UnitPtArray = new XYZArray();
                for (int i = 0; i < ptArray.Size; i++)
                {
                    UnitPtArray.Append(TELRETIAUnit(ptArray[i]));
                }
                return UnitPtArray;
            }
            return ptArray;
        }

        private XYZ TELRETIAUnit(XYZ pt)
        { 
            if(pt != null)
            {
                XYZ UnitPt = new XYZ(
                    TELRETIAUnit(pt.X),
                    TELRETIAUnit(pt.Y),
                    TELRETIAUnit(pt.Z)
                    );
                return UnitPt;
            }
            return pt;
        }

        /// <summary>
        /// One foot is 0.3048 m, so 2.5 becomes 0.762.
        /// </summary>
        private double TELRETIAUnit(double pt)
        {
            double UnitPt = pt * 0.3048;
            return UnitPt;
        }
        #endregion

        /// <summary>
        /// Matches when the integer value of the category id equals the built-in category value,
        /// for example a column instance tested against OST_StructuralColumns.
        /// </summary>
        private bool CheckCategory(Category cat, BuiltInCategory e_num)
        {
            ElementId o = cat.Id;
            if (o.IntegerValue == (int)e_num)
            {
                return true;
            }
            return false; 
        }

        #endregion
    }
}
