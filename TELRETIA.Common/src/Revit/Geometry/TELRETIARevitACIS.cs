/*
 * Exports one Revit element to a SAT file through a temporary 3D view. The first overload builds
 * bounding boxes for every non-type element with BuildElementsBoundingBox to find the target's
 * potential neighbors. The second reads the neighbor ids from the element wrapper. The third does
 * the work inside a SubTransaction, so doc must already have an open transaction. That
 * SubTransaction is never committed, which means the new view, hidden elements and deletions are
 * rolled back after the export is written.
 */
using System.Collections.Generic;
using TELRETIA.Common.Geometry;
using TELRETIA.Common.Revit.Geometry;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using Document = Autodesk.Revit.DB.Document;

namespace TELRETIA.Common.Revit.Geometry
{
    public class TELRETIARevitACIS
    {
        /// <summary>
        /// minBox is used for all three box dimensions. The dictionary indexer throws
        /// KeyNotFoundException if el's integer id has no entry in result.
        /// </summary>
        public static void GenerateFile(Element el, Document doc, string folder, string fileName, double minBox,
            ViewDetailLevel detLevel)
        {
            var filter = new FilteredElementCollector(doc);
            var els = filter.WhereElementIsNotElementType().ToElements();
            Dictionary<int, TELRETIABoundBoxRevitElement> result;

            TELRETIABoundBoxExtended.BuildElementsBoundingBox(els, minBox, minBox, minBox,
                TELRETIAGeometry.EpsilonLength, detLevel, out result);

            GenerateFile(result[el.Id.IntegerValue], doc, folder, fileName, detLevel);
        }

        public static void GenerateFile(TELRETIABoundBoxRevitElement el, Document doc, string folder, string fileName,
            ViewDetailLevel detLevel)
        {
            GenerateFile(el.Id, el.GetPotentialNeighborsIds(), doc, folder, fileName, detLevel);
        }

        public static void GenerateFile(ElementId elId, IEnumerable<ElementId> neighborsId,
            Document doc, string folder, string fileName, ViewDetailLevel detLevel)
        {
            Element el = doc.GetElement(elId);
            var neighbors = new List<Element>();
            // Ids that no longer resolve to an element are skipped.
            foreach (var id in neighborsId)
            {
                var neigh = doc.GetElement(id);
                if (neigh != null)
                {
                    neighbors.Add(neigh);
                }
            }

            var sub = new SubTransaction(doc);
            sub.Start();
            try
            {

            // The view is created with direction (1,0,0), and the document is regenerated before
            // its detail level is set.
            var newView3D = doc.Create.NewView3D(new XYZ(1, 0, 0));

            doc.Regenerate();

            ElementSet all = new ElementSet();

            ElementSet intersect = new ElementSet();
            all.Insert(el);

            TELRETIAGeometryRvt.SetParameter(newView3D, BuiltInParameter.VIEW_DETAIL_LEVEL, (int)detLevel);

            var filter = new FilteredElementCollector(doc);
            var elements = filter.WhereElementIsNotElementType().ToElements();

            foreach (var element in elements)
            {
                if (!ContainsElement(neighbors, element) && elId.IntegerValue != element.Id.IntegerValue)
                {
                    // Because && binds tighter than ||, BoundaryConditions elements are hidden
                    // even when the visibility and geometry checks fail.
                    if (element.CanBeHidden(newView3D) && !element.IsHidden(newView3D)
                        && element.get_Geometry(new Options()) != null || element is BoundaryConditions)
                    {
                        intersect.Insert(element);
                    }
                }
            }

            // HideElements is only called with a non-empty id list.
            if (intersect.Size > 0)
            {
                var ids = new List<ElementId>();

                foreach (var element in intersect)
                {
                    ids.Add(((Element)element).Id);
                }

                newView3D.HideElements(ids);
            }

            var allids = new List<ElementId>();

            foreach (var element in all)
            {
                allids.Add(((Element)element).Id);
            }

            newView3D.UnhideElements(allids);

            // Neighbors that have geometry are deleted from the view's document before export. Any
            // failure is ignored per element, so one failed deletion does not stop the rest.
            foreach (var element in neighbors)
            {
                try
                {
                    if (element.get_Geometry(new Options()) != null)
                    {
                        doc.Delete(element);
                    }
                }
                catch { }
            }

            try
            {
                doc.Regenerate();
            }
            catch { }

            var viewSet = new ViewSet();
            viewSet.Insert(newView3D);
            var opt = new SATExportOptions();

            string fileNameSat = fileName;
            // The match is case-sensitive, so a name ending in ".SAT" still gets ".sat" appended.
            if (!fileNameSat.EndsWith(".sat"))
            {
                fileNameSat += ".sat";
            }
            doc.Export(folder, fileNameSat, viewSet, opt);

            }
            finally
            {
                // With no Commit, any started SubTransaction is rolled back here, discarding all
                // model changes while leaving the exported file in place.
                if (sub.HasStarted() && !sub.HasEnded())
                {
                    sub.RollBack();
                }
                sub.Dispose();
            }
        }

        /// <summary>
        /// Matches elements by the integer value of their ids.
        /// </summary>
        private static bool ContainsElement(IEnumerable<Element> elements, Element elem)
        {
            foreach (var element in elements)
            {
                if (element.Id.IntegerValue == elem.Id.IntegerValue)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
