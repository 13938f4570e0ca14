/*
 * Colours model elements by the height of the storey they stand on. Execute collects elements: the
 * picked ones, otherwise the current view's through CategoriesFilter. A deferred ComponentData
 * query is built around GetCurStoreyRule, which writes each element's bottom level into the shared
 * _curBottomLevel field. IntialComponentData then splits the span of those levels into five steps
 * and gives each element a band colour. Once the form is confirmed, SetColorByLevel makes a
 * transparent 3D view active, overrides the elements' colours there and places an elevation marker
 * in the plan view that was active at the start; the fields carry state between these steps, so
 * they must run in the order Execute calls them.
 */
#region Namespaces

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using LBase;
using Color = System.Drawing.Color;

#endregion // Namespaces

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Manual transaction mode means every document change below runs inside a transaction this
    /// class opens itself.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandSetColorByLevel : RevitCommandBase
    {
        #region Class ComponentData

        /// <summary>
        /// Holds an element id, the element's storey bottom elevation truncated to int, and its
        /// band colour. Color starts as the default struct with all channels 0 until
        /// IntialComponentData assigns it.
        /// </summary>
        public class ComponentData
        {
            readonly int _id;
            readonly int _level;
            Color _color;

            public ComponentData(int id, int level)
            {
                _id = id;
                _level = level;
            }

            public int ID
            {
                get { return _id; }
            }

            public int Level
            {
                get { return _level; }
            }

            public Color Color
            {
                get { return _color; }
                set { _color = value; }
            }
        }
        #endregion

        /// <summary>
        /// Takes the picked elements, or the current view's when nothing is picked, lists them in the form with the
        /// colour of their storey band, and colours them in the transparent 3D view once the form is confirmed.
        /// </summary>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;
            // The form is created before any element is gathered, because SetFrmInfo and the list
            // filling below write into it.
            _frm = new FrmSetColorByLevel();
            PickElements(uiApp);
            // If the pick is cancelled or gives nothing, PickElements swallows the exception and
            // the current view's elements are tried instead.
            if (_elements == null || !_elements.Any())
                FilterCurViewElements(uiApp);
            if (_elements == null || !_elements.Any())
            {
                message = "没有可设色的构件.";
                return Result.Cancelled;
            }

            // Each enumeration of the deferred query builds new ComponentData objects. Storing the
            // returned list keeps the coloured objects as the ones used from here on.
            _cmptDatas = IntialComponentData();
            if (!_cmptDatas.Any())
            {
                message = "构件不在任何楼层之间.";
                return Result.Cancelled;
            }
            // SetFrmInfo reads _curBottomLevel, which still holds the bottom level of the last
            // element the rule accepted during the last enumeration.
            SetFrmInfo();
            foreach (ComponentData data in _cmptDatas)
                _frm._lbsrcCmpts.Items.Add(data);
            // Elements without a bounding box are skipped; the label shows the combined extent of
            // the rest.
            var boxes = _elements.Select(e => e.get_BoundingBox(null)).Where(b => b != null).ToList();
            XYZ min = new XYZ(boxes.Min(b => b.Min.X), boxes.Min(b => b.Min.Y), boxes.Min(b => b.Min.Z));
            XYZ max = new XYZ(boxes.Max(b => b.Max.X), boxes.Max(b => b.Max.Y), boxes.Max(b => b.Max.Z));
            _frm.lblBoundingBox.Text = min + " - " + max;
            // The Tag keeps a point 10 internal units below the minimum Y. CreateCutline places
            // the elevation marker there.
            _frm.lblBoundingBox.Tag = new XYZ(min.X, min.Y - 10, min.Z);

            // Cancelling the form returns before any transaction, so the document is left
            // unchanged.
            if (_frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return Result.Cancelled;
            SetColorByLevel(uiApp);
            return Result.Succeeded;
        }

        private IEnumerable<Element> _elements;
        private FrmSetColorByLevel _frm;

        private int _curBottomLevel;

        private IEnumerable<ComponentData> _cmptDatas;

        #region Private methods

        /// <summary>
        /// Builds a predicate that places each element between the nearest level at or below and the
        /// nearest level above its Z. Z comes from the location point, otherwise from the curve
        /// start; an element with neither (a floor, say) is left out.
        /// </summary>
        private Func<Element, bool> GetCurStoreyRule()
        {
            // levels is a deferred query, so the document's levels are collected again on every
            // call of the rule. First() relies on the callers having checked that _elements is not
            // empty.
            var levels = GetLevelValues(_elements.First().Document);
            double curLevel = 0, bottomLevel = 0, topLevel = 0;
            var rule = new Func<Element, bool>(element =>
            {   
                var loc = element.Location as LocationPoint;
                var location = element.Location as LocationCurve;

                if (null != loc && null != loc.Point)
                    curLevel = loc.Point.Z;
                else if (null != location)
                    curLevel = location.Curve.GetEndPoint(0).Z;
                else
                    return false;
                // Both bounds are reset on each call, because the closure variables are shared
                // across calls. With no level in the document, Min throws.
                bottomLevel = levels.Min();
                topLevel = levels.Max();

                // With levels 0, 12 and 24, Z=15 gives top 24 and bottom 12. Z=30 skips this
                // branch and gets bottom 24. Z=-3 keeps bottom 0, so elements outside the level
                // range are still accepted.
                if (curLevel < topLevel)
                {
                    var nextLevel = GetNextLevel(levels, curLevel);
                    if (nextLevel != null)
                        topLevel = nextLevel.Value;
                    else
                        return false;
                }

                if (curLevel > bottomLevel)
                    bottomLevel = levels.Where(v => v <= curLevel).Max();

                // Truncation drops the fraction: an elevation of 12.7 is stored as 12.
                _curBottomLevel = (int)bottomLevel;
                return true;
            });

            return rule;
        }

        private void PickElements(UIApplication uiApp)
        {
            try
            {
                IList<Reference> pickList = uiApp.ActiveUIDocument.Selection.PickObjects(
                    ObjectType.Element, "选择多个构件.");

                // Elements without a category are dropped. The query is deferred, so GetElement
                // runs again each time it is enumerated.
                _elements = from elem in pickList
                            let e = uiApp.ActiveUIDocument.Document.GetElement(elem.ElementId)
                            where e.Category != null
                            select e;

                if (_elements == null || !_elements.Any())
                    return;

                var rule = GetCurStoreyRule();
                // For each element the where clause runs rule before select, so select reads the
                // _curBottomLevel that rule has just set for that same element.
                _cmptDatas = from element in _elements
                             where rule(element)
                             select new ComponentData(element.Id.IntegerValue, _curBottomLevel);
            }
            catch { }
        }

        private void FilterCurViewElements(UIApplication uiApp)
        {
            // Unlike PickElements, this method catches nothing, so failures in the collection or
            // the rule propagate to Execute.
            var filter = new CategoriesFilter();
            _elements = filter.GetElementsByCurView(uiApp.ActiveUIDocument.Document);

            if (_elements == null || !_elements.Any())
                return;

            var rule = GetCurStoreyRule();
            _cmptDatas = from element in _elements
                         where rule(element)
                         select new ComponentData(element.Id.IntegerValue, _curBottomLevel);
        }

        private void SetFrmInfo()
        {
            var doc = _elements.First().Document;
            var bottomLevel = (double)_curBottomLevel;
            // Shows the name of the lowest level whose elevation truncates to _curBottomLevel.
            _frm._cmbCurStoreyBottm.Text = GetLevels(doc).First(l => (int)l.Elevation == _curBottomLevel).Name;

            IEnumerable<double> levels = GetLevelValues(doc);
            // The next level is looked up from the truncated bottom value. When none lies above
            // it, the last level in elevation order names the top.
            var topLevel = GetNextLevel(levels, bottomLevel);
            if (null != topLevel)
                _frm._cmbCurStoreyTop.Text = GetLevels(doc).First(l => l.Elevation == topLevel.Value).Name;
            else
                _frm._cmbCurStoreyTop.Text = GetLevels(doc).Last().Name;

            Color color = new Color();
            color = Color.GreenYellow;
            // The combo text lists the blue, green and red channels in that order.
            _frm._cmbMinColor.Text = color.B + "," + color.G + "," + color.R;
            color = Color.Red;
            _frm._cmbMaxColor.Text = color.B + "," + color.G + "," + color.R;
        }

        private void SetColorByLevel(UIApplication uiApp)
        {
            var uiDoc = uiApp.ActiveUIDocument;
            var doc = uiDoc.Document;

            // Items[0] exists because Execute returns early when the component list is empty.
            var minHeight = ((ComponentData)_frm._lbsrcCmpts.Items[0]).Level;
            int maxHeight = 0;

            try
            {
                (from cmpt in _cmptDatas
                 select cmpt.Level).ToList().ForEach(p =>
                 {
                     if (p < minHeight)
                         minHeight = p;
                     if (p > maxHeight)
                         maxHeight = p;
                 });
            }
            catch { }

            // eleIds is deferred and is enumerated again in CreateThreeDShowView and in the loop
            // below.
            var eleIds = from cmpt in _cmptDatas
                         select new ElementId(cmpt.ID);

            // Runs before the colouring transaction, because it opens its own transaction and
            // makes the colour view active; doc.ActiveView below then targets that view. The view
            // active before it is kept for the elevation, which needs a plan view.
            ElementId planViewId = doc.ActiveView.Id;
            CreateThreeDShowView(uiDoc, eleIds);

            // All colour overrides share one transaction. It is committed before CreateCutline
            // opens its own.
            using (Transaction ts = new Transaction(doc))
            {  
                ts.Start("lz设置构件颜色");

                using (SubTransaction subTransaction = new SubTransaction(doc))
                {
                    subTransaction.Start();
                    doc.GetFillPatternId();
                    subTransaction.Commit();
                }
                foreach (ComponentData data in _cmptDatas)
                {
                    var ele = doc.GetElement(new ElementId(data.ID));
                    // The band colour from IntialComponentData is used; only its R, G and B reach
                    // the Revit colour.
                    var color = data.Color;
                    // Rooms and areas are listed and banded, but they get no override.
                    if (ele is Room)
                    {
                        continue;
                    }
                    if (ele is Area)
                    {
                        continue;
                    }
                    // v is not read inside; each pass writes the same override for ele to the
                    // active view, so the outcome per element matches a single pass.
                    foreach (var v in eleIds)
                    {
                        View view = doc.ActiveView;
                        var ogs = new OverrideGraphicSettings();

                        // When the geometry is a GeometryInstance the line colour is set;
                        // otherwise the projection fill colour is set.
                        if (ele.get_Geometry(new Options()) is GeometryInstance)
                        {
                            ogs.SetProjectionLineColor(new Autodesk.Revit.DB.Color(color.R, color.G, color.B));
                            view.SetElementOverrides(ele.Id, ogs);
                        }
                        else
                        {
                            Autodesk.Revit.DB.Color dbColor=new Autodesk.Revit.DB.Color(color.R,color.G,color.B);
                            ogs.SetProjectionFillColor(dbColor);
                            view.SetElementOverrides(ele.Id, ogs);
                        }
                    }

                }
                ts.Commit();
            }

            CreateCutline(uiDoc, planViewId);
        }

        /// <summary>
        /// Places an elevation marker at the XYZ held in the form label's Tag, at scale 30, using
        /// the first elevation view type, in the plan view that was active when the command started.
        /// On any failure the dialog shows and the uncommitted transaction is rolled back when disposed.
        /// </summary>
        private void CreateCutline(UIDocument uiDoc, ElementId planViewId)
        {
            Document doc = uiDoc.Document;
            using (Transaction ts = new Transaction(doc, "lz创建构件高度剖切"))
            {
                try
                {
                    ts.Start();
                    ViewSection vs = null;

                    // Only the first view family type of the Elevation family is used; the loop
                    // stops after it.
                    foreach (ViewFamilyType vft in new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)))
                    {
                        if (vft.ViewFamily == ViewFamily.Elevation)
                        { 
                            ElevationMarker em = ElevationMarker.CreateElevationMarker(doc, vft.Id, ((XYZ)_frm.lblBoundingBox.Tag), 30);

                            // Index 0 creates the elevation on the marker's first slot, drawn
                            // against the plan view captured before the 3D view became active.
                            vs = em.CreateElevation(doc, planViewId, 0);
                            break;
                        }
                    }
                    ts.Commit();
                    // The active view can change only once the transaction is closed.
                    if (vs != null)
                        uiDoc.ActiveView = vs;
                }
                catch
                {
                    TaskDialog.Show("Revit设色 By JALNENIA", "请在当前视图预设剖面，方便生成剖面图.");
                    return;
                }
            }
        }
        //创建三维视图
        private void CreateThreeDShowView(UIDocument uiDoc, IEnumerable<ElementId> eleIds)
        {
            Document doc = uiDoc.Document;
            View3D curView3D = null;
            bool flag=false;
            // Views are matched by a name containing the text, and the last match wins. An
            // existing view is reused as it is, without recomputing its overrides for the current
            // eleIds.
            foreach (View3D view3D in doc.Get<View3D>().Cast<View3D>().Where(v => v.Name.Contains("lz设色用")))
            {
                if (view3D != null)
                    curView3D = view3D;
                else
                    flag = true;
            }

            if(curView3D==null)
            {
            
                // The first 3D view family type found is used to create the isometric view.
                ViewFamilyType viewFamilyType = doc.Get<ViewFamilyType>().Cast<ViewFamilyType>().FirstOrDefault(p => p.ViewFamily == ViewFamily.ThreeDimensional);

                using (Transaction ts = new Transaction(doc, "创建lz设色用视图"))
                {
                    ts.Start();

                    curView3D = View3D.CreateIsometric(doc, viewFamilyType.Id);
                    curView3D.Name = "lz设色用";

                    var ogs = new OverrideGraphicSettings();

                    // One settings object is shared by all hidden elements, so each gets 60
                    // transparency plus whatever colours were set on it before.
                    ogs.SetSurfaceTransparency(60);

                    // check all elements to isolate export model
                    (from elm in doc.Get<Element>()
                     where elm.Category != null
                     select elm.Id).Where(
                        p => eleIds.All( eleId => eleId.IntegerValue != p.IntegerValue))
                        .ToList().ForEach(elmId =>
                        {
                            if (doc.GetElement(elmId).CanBeHidden(curView3D))
                            {
                                var ele = doc.GetElement(elmId);

                                ogs.SetProjectionFillColor(Autodesk.Revit.DB.Color.InvalidColorValue);

                                curView3D.SetElementOverrides(ele.Id, ogs);
                            }
                            if (doc.GetElement(elmId).CanBeHidden(curView3D))
                            {
                                var ele = doc.GetElement(elmId);

                                ogs.SetProjectionLineColor(Autodesk.Revit.DB.Color.InvalidColorValue);
                                
                                curView3D.SetElementOverrides(ele.Id, ogs);
                            }
                        });

                    ts.Commit();
                }

                // flag makes the notice appear whenever the view was created in this call.
                flag = true;
            }
        
            // The active view is switched after the transaction has closed, since it cannot change
            // while one is open.
            uiDoc.ActiveView = curView3D;
            if(flag)
            {
               new TaskDialog("Revit设色 By JALNENIA")
               {
                   Id="fd",
                   CommonButtons=TaskDialogCommonButtons.Ok,
                   DefaultButton=TaskDialogResult.Ok,
                   TitleAutoPrefix=true,
                   MainContent="已经生成用于设色的临时30%透明三维视图.",
               }.Show();
            }
        }

        /// <summary>
        /// Elevations come back in ascending order because GetLevels sorts them.
        /// </summary>
        private IEnumerable<double> GetLevelValues(Document doc)
        {
            return from level in GetLevels(doc)
                   select level.Elevation;
        }

        /// <summary>
        /// Sorted by elevation, so First is the lowest level and Last the highest.
        /// </summary>
        private IEnumerable<Level> GetLevels(Document doc)
        {
            return from el in new FilteredElementCollector(doc).OfClass(typeof(Level))
                   orderby (el as Level).Elevation
                   select el as Level;
        }

        /// <summary>
        /// Returns the smallest value strictly above curLevel. With levels 0, 12 and 24, 12 gives
        /// 24, while 24 gives null.
        /// </summary>
        private double? GetNextLevel(IEnumerable<double> levels, double curLevel)
        {
            var range = levels.Where(v => v > curLevel);

            if (range.Any())
                return range.Min();

            return null;
        }

        /// <summary>
        /// Enumerates _cmptDatas once more, so the ComponentData objects coloured and returned here
        /// are new ones. Each gets one of six bands across the span of levels.
        /// </summary>
        private IList<ComponentData> IntialComponentData()
        {
            var cmptDatas = new List<ComponentData>();
            // Both bounds start at 0, so the span always includes 0. With levels 12 and 24 the
            // span is 0 to 24 with a step of 4.8, so level 12 falls in band 3 and level 24 in band
            // 5.
            int minHeight = 0;
            int maxHeight = 0;

            if (!_cmptDatas.Any())
                return cmptDatas;

            (from cmpt in _cmptDatas
             select cmpt.Level).ToList().ForEach(p =>
             {
                 if (p < minHeight)
                     minHeight = p;
                 if (p > maxHeight)
                     maxHeight = p;
             });

            // A fifth of the span: a span of 10000 gives 2000, and level 4500 falls in band 3, the
            // first l with 4500 <= l*2000. The top level falls in band 5 (span 12, step 2.4, level
            // 12); with a span of 0 every level is 0 and falls in band 0.
            double intervalNum = (maxHeight - minHeight) / 5.0;

            foreach (var element in _cmptDatas)
            {
                var level = element.Level;
                var interval = (from l in Enumerable.Range(0, 6)
                                where level <= l * intervalNum + minHeight
                                select l).FirstOrDefault();

                switch (interval)
                {
                    // Each object is fresh, so its channels are still 0. Band 0 gives (0,255,255),
                    // band 1 (0,0,255), band 2 (255,0,255), and bands 3 to 5 all give (255,0,0),
                    // each with alpha 0.
                    case 0:
                        element.Color = Color.FromArgb(0, element.Color.R, element.Color.G + 255, 255);
                        break;
                    case 1:
                        element.Color = Color.FromArgb(0, element.Color.R, element.Color.G, 255);
                        break;
                    case 2:
                        element.Color = Color.FromArgb(0, element.Color.R + 255, element.Color.G, 255);
                        break;
                    case 3:
                        element.Color = Color.FromArgb(0, element.Color.R + 255, element.Color.G, element.Color.B);
                        break;
                    case 4:
                        element.Color = Color.FromArgb(0, element.Color.R + 255, element.Color.G, 0);
                        break;
                    case 5:
                        element.Color = Color.FromArgb(0, 255, element.Color.G, 0);
                        break;
                    default:
                        break;
                }
                cmptDatas.Add(element);
            }

            return cmptDatas;
        }

        /// <summary>
        /// Picks a connector by the Z of its origin and returns that Z. connector is set only when
        /// some connector has a Z above 0.
        /// </summary>
        private double GetDuctHeight(MEPCurve duct)
        {
            var height = 0.0;
            Connector connector = null;

            foreach (Connector conn in duct.ConnectorManager.Connectors)
            {
                if (conn.Origin.Z > height)
                {
                    connector = conn;
                    // After a pick, a later connector replaces it only if its Z exceeds the picked
                    // Z by more than 100. With Z values 5 then 50, the 5 connector is kept.
                    height = conn.Origin.Z + 100;
                }
            }

            return connector.Origin.Z;
        }

        /// <summary>
        /// Tag 1 renames the view called {3D} to 彩图三维, and tag 2 renames it to noColor3D. Any other
        /// tag first returns "true" or "false" when a view with one of those names exists. Failing
        /// that, it falls through and renames {3D} to noColor3D.
        /// </summary>
        private string GetViewName(Document doc, int tag)
        {
            bool colorfit = false;
            View view = null;

            if (tag == 1)
                colorfit = true;
            else if (tag == 2)
                colorfit = false;
            else
            {
                var view3dCollector = new FilteredElementCollector(doc).OfClass(typeof(View3D));
                IList<Element> viewsLst = new List<Element>();

                foreach (Element viewElement in view3dCollector)
                {
                    view = (View3D)viewElement;
                    if (view.Name == "彩图三维")
                        viewsLst.Add(viewElement);
                }

                if (viewsLst.Count > 0)
                    return "true";

                foreach (Element viewElement in view3dCollector)
                {
                    view = (View3D)viewElement;
                    if (view.Name == "noColor3D")
                        viewsLst.Add(viewElement);
                }

                if (viewsLst.Count > 0)
                    return "false";
            }

            var query = from v in new FilteredElementCollector(doc).OfClass(typeof(View))
                        where (v is View) && (v as View).Name == "{3D}"
                        select v as View;
            if (query != null)
            {
                view = query.First();
                // Renaming and setting the section box change the document, so the caller must
                // already have a transaction open.
                view.Name = colorfit ? "彩图三维" : "noColor3D";
                BoundingBoxXYZ sectionBox = null;
                BoundingBoxXYZ bb = view.get_BoundingBox(null);
                if (bb != null)
                {
                    XYZ min = bb.Transform.OfPoint(bb.Min);
                    XYZ max = bb.Transform.OfPoint(bb.Max);
                    // Widens the box by a tenth of its size on each side: min 0 and max 100 become
                    // -10 and 110.
                    XYZ value2 = 0.1 * (max - min);
                    min -= value2;
                    max += value2;
                    sectionBox = new BoundingBoxXYZ { Min = min, Max = max };
                }
                if (view is View3D && sectionBox != null)
                {
                    view.CropBoxActive = true;
                    ((View3D)view).SetSectionBox(sectionBox);
                }
            }

            return view.Name;
        }


        #endregion

    }
    /// <summary>
    /// Derives from the level command, but its Execute does nothing and reports success, so none of
    /// the inherited steps run.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandSetDuctColor : CommandSetColorByLevel
    {
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Result.Succeeded;
        }
    }
}
