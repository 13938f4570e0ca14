using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]

    public class Show3DCommand : HandleCurrentCommandBase
    {
        /// <summary>
        /// Kept between calls; GetBoundingBox reuses this instance and overwrites both corners.
        /// </summary>
        BoundingBoxXYZ boundingBox;
        

        #region "public method"
        // Show selected elements in 3D view
        protected override void HandleElements(UIDocument uidoc,XElement currentSet, ICollection<ElementId> eleIds)
        {
            var doc = uidoc.Document;
            var avv = doc.ActiveView;
            var viewName =  Resource_Zh_CN.Show3DCommand_NameOf3DView;
            var v3d = doc.ViewByName<View3D>(viewName);

            // Only elements that can be hidden in the active view are kept, so the rest are left
            // out of isolation, box control and selection.
            var eles = eleIds
                .Select(doc.GetElement)
                .Where(ele => ele.CanBeHide(avv))
                .ToArray();

            var ids = eles.Select(e => e.Id).ToArray();

            // View creation, box-control changes, isolation and the view switch all run inside
            // this one callback.
            doc.ExecuteTransaction(() =>
            {
                // A view found by name is reused as it is, and its orientation is not reset.
                if (v3d == null)
                {
                    // If 3dView is not exist, create it.
                    CreateNew3DView(uidoc, avv.Id, viewName, ids);
                    // Looked up again by name because CreateNew3DView does not return the view it
                    // creates.
                    v3d = doc.ViewByName<View3D>(viewName);
                }

                // unlocks the elements SelectionBox property
                foreach (var ele in eles)
                {
                    // Only a writable integer parameter that already has a value is set to 0; any
                    // other parameter is left untouched.
                    Parameter param = ele.get_Parameter(BuiltInParameter.STRUCTURAL_BOX_CONTROLLED);
                    if (param != null && param.StorageType == StorageType.Integer && param.HasValue && param.IsReadOnly == false)
                    {
                        param.Set(0);
                    }                    
                }

                //isolate required elements in view 
                v3d.IsolateElementsTemporary(ids);
                doc.SwitchToView(v3d);
            });

            var selectIds = new List<ElementId>();

            foreach (var ele in eles)
            {

                // An element not selectable in the 3D view is replaced by the first selectable
                // element among its category's guide ids. If none is selectable, nothing is added
                // for it.
                if (ele.IsViewSelectable(v3d))
                {
                    selectIds.Add(ele.Id);
                }
                else
                {
                    var relationIds = IdCatesSetting.GuideElementIds(ele.Category.Id, ele.Document).ToList();
                    var relationIdEles = relationIds.Select(doc.GetElement);
                    var sameViewEles = relationIdEles.Where(ca => ca.IsViewSelectable(v3d)).ToList();

                    if (sameViewEles!=null && sameViewEles.Count != 0)
                    {
                        selectIds.Add(sameViewEles.FirstOrDefault().Id);
                    }
                }
            }

            uidoc.ShowElements(selectIds);
        }

        #region "protected method"

        /// <summary>
        /// Union of the boxes of all given elements, skipping those without a box; with no boxes
        /// both corners stay at (0,0,0). Example: (0,0,0)-(2,2,2) and (1,-1,1)-(3,1,5) give
        /// (0,-1,0)-(3,2,5).
        /// </summary>
        protected BoundingBoxXYZ GetBoundingBox(UIDocument uidoc, ICollection<ElementId> selids)
        {
            double minX = 0, minY = 0, minZ = 0;
            double maxX = 0, maxY = 0, maxZ = 0;

            bool highFlag = false;
            bool lowFlag = false;

            foreach (var elementId in selids)
            {
                var ele = uidoc.Document.GetElement(elementId);

                var bbox = ele.GetBoundingBox();

                if (bbox == null) continue;

                // The first element with a box seeds both corners, so the comparisons start from
                // real coordinates rather than from 0.
                if (!lowFlag)
                {
                    minX = bbox.Min.X;
                    minY = bbox.Min.Y;
                    minZ = bbox.Min.Z;
                    lowFlag = true;
                }

                if (!highFlag)
                {
                    maxX = bbox.Max.X;
                    maxY = bbox.Max.Y;
                    maxZ = bbox.Max.Z;
                    highFlag = true;
                }

                Compare(ref maxX, bbox.Max.X, 1);
                Compare(ref maxY, bbox.Max.Y, 1);
                Compare(ref maxZ, bbox.Max.Z, 1);

                Compare(ref minX, bbox.Min.X, -1);
                Compare(ref minY, bbox.Min.Y, -1);
                Compare(ref minZ, bbox.Min.Z, -1);
            }

            if (boundingBox == null)
            {
                boundingBox = new BoundingBoxXYZ();
            }

            boundingBox.Min = new XYZ(minX, minY, minZ);
            boundingBox.Max = new XYZ(maxX, maxY, maxZ);

            return boundingBox;
        }
        #endregion

        #region "private method"
        /// <summary>
        /// A positive flag keeps the larger of m and n; zero or negative keeps the smaller.
        /// </summary>
        private void Compare(ref double m, double n, int flag)
        {
            if (flag > 0)
            {
                if (n > m)
                {
                    m = n;
                }
            }
            else
            {
                if (n < m)
                {
                    m = n;
                }
            }
        }

        /// <summary>
        /// If several view names contain the base name, the last one in collector order wins; with
        /// no match the base name is returned.
        /// </summary>
        private string GetViewName(Document doc)
        {
            string active_view_name = "";
            var viewSet = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Views).WhereElementIsNotElementType();

            foreach (var view in viewSet)
            {
                var views = view as View;

                if (views.Name.Contains(Resource_Zh_CN.Show3DCommand_NameOf3DView))
                {
                    active_view_name = views.Name;
                }
            }

            if (active_view_name == "")
            {
                active_view_name = Resource_Zh_CN.Show3DCommand_NameOf3DView;
            }

            return active_view_name;
        }

        //create a new 3d View.
        protected void CreateNew3DView(UIDocument uidoc, ElementId activeId, string viewName, IList<ElementId> ids)
        {
            // Needs at least one three-dimensional ViewFamilyType in the document, and the first
            // one found is used.
            var doc = uidoc.Document;

            //get the 3d view factory. then retrieve the resource of 3d view. 
            ViewFamilyType vft = new FilteredElementCollector(doc)
                .OfClass(typeof(ViewFamilyType))
                .Cast<ViewFamilyType>()
                .FirstOrDefault(v => v.ViewFamily == ViewFamily.ThreeDimensional);

            // Also stores the result in the boundingBox field.
            boundingBox = GetBoundingBox(uidoc, ids);

            // The eye is placed 10 below min X, 10 below max Y and 40 above min Z. For a box
            // (0,0,0)-(20,20,10) that is (-10,10,40).
            var v3d = View3D.CreateIsometric(doc, vft.Id);

            //establish the view 3d orientation 
            var eyePosition = new XYZ(boundingBox.Min.X - 10, boundingBox.Max.Y - 10, boundingBox.Min.Z + 40);
            var upDirection = new XYZ(0.5, 0.5, 0.707);
            // Looks toward negative X, positive Y and downward.
            var viewDirection = new XYZ(-1, 1, -1);
            var myOrientation = new ViewOrientation3D(eyePosition, upDirection, viewDirection);
            v3d.SetOrientation(myOrientation);

            // The caller finds this view again by name, so it must equal viewName exactly.
            v3d.Name = viewName;
        }
        #endregion
        #endregion


    }
}
