/*
 * Fills legend views with one placed instance and two dimensions for every distinct door or window
 * type in the project. Execute acts only when the active view is a legend, and a dialog chooses
 * between filling copies of the current legend or filling every legend in the document. Either
 * path asks the user for a reference window or door, gathers all instances of that element's
 * category, and reduces them to distinct types sorted by name. It then clears existing generic
 * annotations before placing. Dimension lines are measured on temporary instances in a rolled-back
 * transaction, then CreatLegend places the real instances into m_legendView, which each path sets
 * before calling it.
 */
using JALNENIA.BIM.RevitCommonLib;
using Autodesk.Revit.Attributes;
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using View = Autodesk.Revit.DB.View;

namespace JALNENIA.BIM.RevitToolBox
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandDoorWindDetailDrawing : RevitCommandBase
    {
        /// <summary>
        /// Spacing along X between successive placed types, so the n-th type sits at n × 8. It is
        /// also the length of the fallback horizontal dimension line in CreatDimension. Revit
        /// internal units are feet.
        /// </summary>
        private const double HORIZONTALOFFSET = 8;
        /// <summary>
        /// Distance below the curve's start point used to build the fallback vertical dimension
        /// line in CreatDimension.
        /// </summary>
        private const double VERTICALOFFSET = 5;
        private UIDocument m_uiDoc;
        private Document m_doc;
        private DoorWindowDetailDrawingForm m_detailDrawingForm;
        /// <summary>
        /// Target view for placement and dimensioning. CreatLegend and CreatDimension write into
        /// whatever view this holds, so each caller must set it before calling CreatLegend.
        /// </summary>
        private View m_legendView;

        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (null == this.Document)
            {
                message = "Please open a document.";
                return Result.Failed;
            }
            this.m_uiDoc = commandData.Application.ActiveUIDocument;
            this.m_doc = this.m_uiDoc.Document;
            // Only a legend view is acted on; from any other view the command returns Succeeded
            // without changes.
            if (this.Document.ActiveView.ViewType == ViewType.Legend)
            {
                this.m_legendView = this.Document.ActiveView;
                PromptForm form = new PromptForm();
                DialogResult dialogResult = form.ShowDialog();
                // RdbType 0 selects the copy-the-current-legend path, and any other value with OK
                // fills every legend in the document. A cancelled dialog does nothing.
                if (dialogResult == DialogResult.OK && form.RdbType == 0)
                {
                    return this.CreatLegendBySelect();
                }
                else if (dialogResult == DialogResult.OK)
                {
                    return this.CreatLegendByDoc();
                }
                else
                {
                    return Result.Succeeded;
                }
            }
            else
            {
                return Result.Succeeded;
            }
        }
        /// <summary>
        /// 选择生成大样
        /// </summary>
        /// <returns></returns>
        private Result CreatLegendBySelect()
        {
            // If the user cancels both picks, nothing is changed.
            Element referElement = this.pickReferLegend();
            if (null == referElement)
            {
                return Result.Succeeded;
            }
            // All instances of the picked element's category in the whole project, not only in
            // this view; their types become the legend content.
            var wndDoors = new FilteredElementCollector(this.Document).OfCategoryId(referElement.Category.Id)
                .OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            if (wndDoors.Count() == 0)
            {
                return Result.Succeeded;
            }
            var symbols = this.GetWindDoorSymbols(wndDoors);
            // This collector is limited to the current legend view, so only that view's generic
            // annotations are removed.
            var legendCollect = new FilteredElementCollector(this.Document, this.m_legendView.Id)
                .OfCategory(BuiltInCategory.OST_GenericAnnotation).WhereElementIsNotElementType().ToElements();
            ViewSet viewSet = new ViewSet();
            foreach (var item in legendCollect)
            {
                // Each annotation's owner view is recorded before deletion, and the views in this
                // set are the ones duplicated below. If the legend holds no generic annotations,
                // the set stays empty and nothing is placed.
                viewSet.Insert(item.Document.GetElement(item.OwnerViewId) as View);
                using (Transaction trans = new Transaction(this.Document, "delete legend"))
                {
                    trans.Start();
                    this.Document.Delete(item.Id);
                    trans.Commit();
                }
            }
            foreach (View item in viewSet)
            {
                using (Transaction trans = new Transaction(this.Document, "creat legend"))
                {
                    trans.Start();
                    // The original legend is kept and a duplicate receives the new content.
                    // m_legendView is switched to the copy so CreatLegend places into it.
                    ElementId elementId = item.Duplicate(ViewDuplicateOption.Duplicate);
                    m_legendView = this.Document.GetElement(elementId) as View;
                    trans.Commit();
                }
                this.CreatLegend(symbols);
            }
            this.m_detailDrawingForm?.Dispose();
            return Result.Succeeded;
        }
        /// <summary>
        /// 项目中获取生成大样
        /// </summary>
        /// <returns></returns>
        private Result CreatLegendByDoc()
        {
            // Every legend view in the document is gathered before the picks. Each one is cleared
            // of generic annotations and refilled with the same symbol list.
            var viewQuery = new FilteredElementCollector(this.Document).OfClass(typeof(View))
                .OfCategory(BuiltInCategory.OST_Views)
                .Where((u) => ((View)u).ViewType == ViewType.Legend).ToList();
            Element referElement = this.pickReferLegend();
            if (null == referElement)
            {
                return Result.Succeeded;
            }
            var wndDoors = new FilteredElementCollector(this.Document).OfCategoryId(referElement.Category.Id)
                .OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            if (wndDoors.Count() == 0)
            {
                return Result.Succeeded;
            }
            var symbols = this.GetWindDoorSymbols(wndDoors);
            foreach (var item in viewQuery)
            {
                // Set before CreatLegend, which places into m_legendView.
                this.m_legendView = item as View;
                var legendCollect = new FilteredElementCollector(this.Document, m_legendView.Id)
                                .OfCategory(BuiltInCategory.OST_GenericAnnotation)
                                .WhereElementIsNotElementType().ToElements();
                foreach (var element in legendCollect)
                {
                    using (Transaction trans = new Transaction(this.Document, "delete legend"))
                    {
                        trans.Start();
                        this.Document.Delete(element.Id);
                        trans.Commit();
                    }
                }
                this.CreatLegend(symbols);
            }
            this.m_detailDrawingForm?.Dispose();
            return Result.Succeeded;
        }
        /// <summary>
        /// 生成
        /// </summary>
        /// <param name="symbols"></param>
        /// <returns></returns>
        private Result CreatLegend(List<FamilySymbol> symbols)
        {
            // Keyed by name and family name. The symbols come from GetWindDoorSymbols, which is
            // already distinct under the same comparer, so Add meets no duplicate key.
            Dictionary<FamilySymbol, FamilyInstance> doorWinInstances = new Dictionary<FamilySymbol, FamilyInstance>(new CommandDoorWindDetailDrawing.SymbolComparer());
            // Runs first, in its own rolled-back transaction, to measure dimension lines, so the
            // instances placed below are the only ones that remain.
            List<CommandDoorWindDetailDrawing.LegendInfo> legendInfo = this.GetDoorWinLegendInfo(symbols);
            using (Transaction trans = new Transaction(this.Document, "creat legend"))
            {
                trans.Start();
                foreach (var item in legendInfo)
                {
                    // Each type is placed at its LegendInfo location in m_legendView; for example,
                    // the third type goes at (16, 0, 0).
                    FamilyInstance instance = this.Document.Create.NewFamilyInstance(item.Location, item.DoorWinSymbol, this.m_legendView);
                    doorWinInstances.Add(item.DoorWinSymbol, instance);
                }
                trans.Commit();
            }
            foreach (var item in symbols)
            {
                // Matched by element id, while the instance lookup on the next line goes through
                // the name-based comparer.
                CommandDoorWindDetailDrawing.LegendInfo info = legendInfo.Find(j => j.DoorWinSymbol.Id == item.Id);
                // Each dimension gets its own transaction, which runs after the placement
                // transaction has committed so that the instances exist.
                this.CreatDimension(doorWinInstances[item], info.HorizontalLine, info.VerticalLine);
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// 设置标注的P1 P2 参照和属性
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="legendInfo"></param>
        private void SetDimLocation(Element ele, ref CommandDoorWindDetailDrawing.LegendInfo legendInfo)
        {
            // Measures a temporary instance. It takes the first solid with faces from the instance
            // geometry and keeps the planar faces whose normal points against the view direction,
            // that is, toward the viewer. First throws when no such solid or face exists.
            View activeView = this.Document.ActiveView;
            IEnumerable<PlanarFace> identityFaces = from l in ele.get_Geometry(new Options()).OfType<GeometryInstance>()
                                                        .SelectMany(g => g.GetInstanceGeometry().OfType<Solid>())
                                                        .First<Solid>(s => s.Faces.Size > 0).Faces.OfType<PlanarFace>()
                                                    where activeView.ViewDirection.IsAlmostEqualTo(-l.FaceNormal)
                                                    select l;
            // widthFace is the first face with the largest dot product of the view origin and its
            // normal, and heightFace is the last face with the smallest.
            PlanarFace widthFace = identityFaces.First((PlanarFace l) => !identityFaces.Any((PlanarFace v) => activeView.Origin.DotProduct(l.FaceNormal) < activeView.Origin.DotProduct(v.FaceNormal)));
            PlanarFace heightFace = identityFaces.Last((PlanarFace l) => !identityFaces.Any((PlanarFace v) => activeView.Origin.DotProduct(l.FaceNormal) > activeView.Origin.DotProduct(v.FaceNormal)));
            // The two named parameters receive the face areas. Index 0 is read without a check, so
            // each parameter must exist on the element.
            ele.GetParameters("外部类型宽度")[0].Set(widthFace.Area);
            ele.GetParameters("外部类型高度")[0].Set(heightFace.Area);
            // A unit-length line from the face origin, running along X when the face reference is
            // a surface and along Z otherwise; it serves as the dimension's direction line.
            // legendInfo is passed by ref because LegendInfo is a struct, and an assignment to a
            // copy would be lost.
            legendInfo.HorizontalLine = (widthFace.Reference.ElementReferenceType.Equals(ElementReferenceType.REFERENCE_TYPE_SURFACE) ? Line.CreateBound(widthFace.Origin, widthFace.Origin + new XYZ(1.0, 0.0, 0.0)) : Line.CreateBound(widthFace.Origin, widthFace.Origin + new XYZ(0.0, 0.0, 1.0)));
            legendInfo.VerticalLine = (heightFace.Reference.ElementReferenceType.Equals(ElementReferenceType.REFERENCE_TYPE_SURFACE) ? Line.CreateBound(heightFace.Origin, heightFace.Origin + new XYZ(1.0, 0.0, 0.0)) : Line.CreateBound(heightFace.Origin, heightFace.Origin + new XYZ(0.0, 0.0, 1.0)));
        }
        /// <summary>
        /// 创建标注
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="horizontalDirection"></param>
        /// <param name="verticalDirection"></param>
        private void CreatDimension(Element ele, Line horizontalDirection, Line verticalDirection)
        {
            // References are looked up by the same two names that SetDimLocation wrote values
            // into.
            Reference refDoorWid = ele.GetGeometryObjectReferenceByValue("外部类型宽度");
            Reference refDoorHei = ele.GetGeometryObjectReferenceByValue("外部类型高度");
            using (Transaction trans = new Transaction(this.Document, "creat dimension"))
            {
                trans.Start();
                ReferenceArray referenceArray = new ReferenceArray();
                referenceArray.Append(refDoorWid);
                referenceArray.Append(refDoorHei);
                // Fallback lines start at the first end point of the symbol's curve. For a start
                // of (2, 0, 3), the horizontal end is (10, 0, 3) and the vertical end is (2, 0,
                // -2). They are used only when no line was passed, and SetDimLocation assigns both
                // lines, so on the CreatLegend path the measured lines are used.
                Curve geometryCurve = (ele as FamilyInstance).GetSymbolGeometryCurve();
                XYZ start = geometryCurve.GetEndPoint(0);
                XYZ horizontalEnd = geometryCurve.GetEndPoint(0) + new XYZ(1.0, 0.0, 0.0) * CommandDoorWindDetailDrawing.HORIZONTALOFFSET;
                XYZ verticalEnd = geometryCurve.GetEndPoint(0) - new XYZ(0.0, 0.0, 1.0) * CommandDoorWindDetailDrawing.VERTICALOFFSET;
                Line verticalLine = verticalDirection != null ? verticalDirection : Line.CreateBound(start, verticalEnd);
                Line horizontalLine = horizontalDirection != null ? horizontalDirection : Line.CreateBound(start, horizontalEnd);
                // Both dimensions reference the same pair of references and differ only in their
                // direction line.
                this.Document.Create.NewDimension(this.m_legendView, horizontalLine, referenceArray);
                this.Document.Create.NewDimension(this.m_legendView, verticalLine, referenceArray);
                trans.Commit();
            }
        }
        /// <summary>
        /// 获取族类型 得到族类型的标注线
        /// </summary>
        /// <param name="DoorWinSymbols"></param>
        /// <returns></returns>
        private List<CommandDoorWindDetailDrawing.LegendInfo> GetDoorWinLegendInfo(List<FamilySymbol> DoorWinSymbols)
        {
            // Each symbol is placed temporarily in the active view, regenerated so its geometry is
            // current, and then measured. Only the resulting locations and Line values are kept.
            List<CommandDoorWindDetailDrawing.LegendInfo> list = new List<CommandDoorWindDetailDrawing.LegendInfo>();
            using (Transaction trans = new Transaction(this.Document, "creat tempate"))
            {
                trans.Start();
                foreach (FamilySymbol item in DoorWinSymbols)
                {
                    CommandDoorWindDetailDrawing.LegendInfo legendInfo = default(CommandDoorWindDetailDrawing.LegendInfo);
                    legendInfo.DoorWinSymbol = item;
                    // Locations advance by 8 for each entry already added: 0, 8, 16 and so on.
                    legendInfo.Location = new XYZ(list.Count * CommandDoorWindDetailDrawing.HORIZONTALOFFSET, 0.0, 0.0);
                    // Names containing the given text get 15, and all others get 10.
                    double size = (item.Name.Contains("连续") ? 15.0 : 10.0);
                    XYZ[] corners = new XYZ[]
                    {
                        new XYZ(0.0, size, 0.0),
                        new XYZ(-size, 0.0, 0.0),
                        new XYZ(-size, 0.0, size),
                        new XYZ(0.0, 0.0, size)
                    };
                    View activeView = this.Document.ActiveView;
                    // The corners combine to (-size, size, size) + (0, 0, size) - (-size, 0, size)
                    // = (0, size, size); with size 10 the temporary instance is placed at (0, 10,
                    // 10) plus the item's Location.
                    XYZ origin = new XYZ(corners[1].X, corners[0].Y, corners[2].Z) + new XYZ(corners[0].X, corners[1].Y, corners[3].Z) - corners[2];
                    // Worked example: a third item with size 15 is placed temporarily at (0, 15,
                    // 15) + (16, 0, 0) = (16, 15, 15).
                    FamilyInstance instance = this.Document.Create.NewFamilyInstance(origin + legendInfo.Location, item, activeView);
                    this.Document.Regenerate();
                    this.SetDimLocation(instance, ref legendInfo);
                    list.Add(legendInfo);
                }
                // Rolling back removes the temporary instances. The measured Line objects are
                // geometry values rather than elements, so they outlive the rollback.
                trans.RollBack();
            }
            return list;
        }
        /// <summary>
        /// 第一步 选择参照的门窗图元  获得所有的门窗编号
        /// </summary>
        /// <returns></returns>
        private Element pickReferLegend()
        {
            // Two prompts in turn, first a window and then a door. Cancelling either one is
            // swallowed and leaves its reference null.
            Reference reference = null;
            try
            {
                reference = this.m_uiDoc.Selection.PickObject(ObjectType.Element, new SelectionFilterElement(BuiltInCategory.OST_Windows), "请选择详图参照的门窗图元");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            Reference reference2 = null;
            try
            {
                reference2 = this.m_uiDoc.Selection.PickObject(ObjectType.Element, new SelectionFilterElement(BuiltInCategory.OST_Doors), "请选择详图参照的门图元");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            // Callers use only the returned element's category. When both were picked, the door is
            // returned.
            if (null == reference && null == reference2)
            {
                return null;
            }
            if (null == reference2)
            {
                return this.Document.GetElement(reference);
            }
            if (null == reference)
            {
                return this.Document.GetElement(reference2);
            }
            return this.Document.GetElement(reference2);
        }
        /// <summary>
        /// 筛选出唯一得族类型
        /// </summary>
        /// <param name="windDoors"></param>
        /// <returns></returns>
        private List<FamilySymbol> GetWindDoorSymbols(List<FamilyInstance> windDoors)
        {
            // Sorted by name before Distinct, which keeps the first of each name-and-family pair.
            // The result therefore stays in name order, and that order fixes each type's placement
            // offset.
            return (from l in windDoors
                    select l.Symbol).OrderBy((FamilySymbol s) => s.Name).Distinct<FamilySymbol>(new CommandDoorWindDetailDrawing.SymbolComparer()).ToList<FamilySymbol>();
        }

        public CommandDoorWindDetailDrawing()
            : base(VersionNo.v2018)
        {
        }

        /// <summary>
        /// Treats two types as equal when both name and family name match, whatever their element
        /// ids.
        /// </summary>
        private class SymbolComparer : IEqualityComparer<FamilySymbol>
        {
            public bool Equals(FamilySymbol x, FamilySymbol y)
            {
                return x.Name == y.Name && x.FamilyName == y.FamilyName;
            }

            public int GetHashCode(FamilySymbol obj)
            {
                // Summing the two hashes gives equal pairs equal hash codes, which matches Equals.
                return obj.Name.GetHashCode() + obj.FamilyName.GetHashCode();
            }
        }

        /// <summary>
        /// Per-type placement data: where the instance goes and the two measured dimension
        /// direction lines.
        /// </summary>
        private struct LegendInfo
        {
            public FamilySymbol DoorWinSymbol;
            public XYZ Location;
            public Line HorizontalLine;
            public Line VerticalLine;
        }
    }
}
