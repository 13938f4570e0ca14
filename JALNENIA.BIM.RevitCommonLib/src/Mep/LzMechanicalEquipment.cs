/*
 * Wraps a UIDocument to list mechanical equipment types and instances, and to place family
 * instances either at points the user picks or on the wall that hosts a window.
 * CreateRadiatorByWindows goes through windows in turn. For each one it drops a temporary copy of
 * the window's type at a given point to check its height and read its parameters, deletes that
 * copy, then places the requested type on the window's host wall and writes level and
 * wall-distance values through SetRadiatorParameters. CreateRadiatorByPrompt lets the user pick a
 * wall-hosted instance, rotates and moves it, and runs CreateRadiatorByWindows over the document's
 * window instances. On success it registers a RadiatorUpdater that holds the picked and placed
 * instances. When triggered, that updater replaces newly added wall-hosted instances with copies
 * of the picked instance's type, carrying the same level and distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.Util.Utility;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 机械设备族
    /// </summary>
    public class LzMechanicalEquipment
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="uiDoc"></param>
        public LzMechanicalEquipment(UIDocument uiDoc)
        {
            // Methods that touch the model get the Document and Selection through this UI document
            // each time they are called.
            _uiDoc = uiDoc;
        }

        #endregion

        #region 成员变量

        /// <summary>
        /// UI文档
        /// </summary>
        private readonly UIDocument _uiDoc;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// 错误类型：
        /// 1-配置信息异常
        /// 2-操作取消
        /// 3-未知异常
        /// </summary>
        public int ErrorType { get; private set; }

        #endregion

        /// <summary>
        ///  获取所有设备族类型
        /// </summary>
        /// <returns></returns>
        public List<FamilySymbol> GetMechanicalEquipmentSymbols()
        {
            Document doc = _uiDoc.Document;
            // Returns every mechanical equipment type loaded in the document, placed or not. The
            // result is an empty list rather than null when there are none.
            List<FamilySymbol> familySymbols =
                new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_MechanicalEquipment).OfClass(typeof(FamilySymbol))
                    .Cast<FamilySymbol>().ToList();
            return familySymbols;
        }

        /// <summary>
        ///  获取所有设备族实例
        /// </summary>
        /// <returns></returns>
        public List<FamilyInstance> GetMechanicalEquipmentInstances()
        {
            Document doc = _uiDoc.Document;
            // Returns instances of any family in the mechanical equipment category; the list is
            // empty when none are placed.
            var familyInstances = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_MechanicalEquipment)
                .OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            return familyInstances;
        }

        #region 根据选择放置族

        #region 根据焙烧拾取点

        /// <summary>
        /// 放置族
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="offset"></param>
        /// <param name="isTag"></param>
        /// <returns></returns>
        public List<FamilyInstance> CreateEquipmentByPrompt(FamilySymbol symbol, List<Level> levels, double offset, bool isTag)
        {
            // A single transaction wraps the whole pick loop, so every instance placed in one
            // session is committed together.
            List<FamilyInstance> result = new List<FamilyInstance>();
            Document doc = _uiDoc.Document;
            using (Transaction trans = new Transaction(doc, "Place Equipment of JALNENIA"))
            {
                trans.Start();
                // The loop ends when the user cancels a pick. If the family is not
                // one-level-based, it ends on the first pick instead, and the returned list is
                // empty.
                while (true)
                {
                    XYZ samplePoint;
                    try
                    {
                        // PickPoint throws OperationCanceledException when the user presses Esc;
                        // that exception is the normal way out of the loop.
                        samplePoint = _uiDoc.Selection.PickPoint(Prompt.PIC_FAM);
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        break;
                    }
                    FamilyInstance fi;

                    if (symbol.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                    {
                        // The instance is placed at the picked point and then raised by offset
                        // along Z in internal units (feet), so an offset of 0.5 lifts it half a
                        // foot.
                        fi = doc.Create.NewFamilyInstance(samplePoint, symbol,
                            StructuralType.NonStructural);
                        ElementTransformUtils.MoveElement(doc, fi.Id, new XYZ(0, 0, offset));
                    }
                    else
                    {
                        break;
                    }

                    result.Add(fi);
                }
                // The transaction commits after a cancel too, which keeps the instances placed
                // before it; cancelling the first pick commits an empty change.
                trans.Commit();
            }
            return result;
        }

        #endregion

        #region 沿墙垂直放置风机盘管-跟随墙

        /// <summary>
        /// 根据窗户放置风机盘管
        /// </summary>
        /// <param name="windows"></param>
        /// <param name="point"></param>
        /// <param name="symbol"></param>
        /// <param name="relativeLevel">相对室内地面的高度</param>
        /// <param name="distanceToWall">两端距离墙的距离</param>
        /// <returns>成功返回放置的实例，失败返回null</returns>
        public List<FamilyInstance> CreateRadiatorByWindows(List<FamilyInstance> windows, XYZ point, FamilySymbol symbol, double relativeLevel, double distanceToWall)
        {
            Document doc = _uiDoc.Document;
            FamilyInstance host = null;
            double level;
            double length;

            // Windows are tried in list order. The first one whose placement commits ends the
            // method with a one-element list, so at most one instance is ever returned.
            foreach (var window in windows)
            {
                var hostWall = window.Host as Wall;
                if (hostWall == null) continue;
                var modeSymbol = window.Symbol;
                // Windows whose type has an empty or null Model value are skipped before anything
                // is created.
                var modelName = modeSymbol.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL).AsString();

                if (string.IsNullOrEmpty(modelName)) continue;
                FamilyInstance fi = null;

                // Any exception raised in this block skips the current window. A transaction still
                // open at that point is rolled back when its using block disposes it.
                try
                {
                    modeSymbol.Activate();
                    using (var trans = new Transaction(doc, "Find parameter of windows"))
                    {
                        trans.Start();
                        // The temporary copy of the window type is committed in its own
                        // transaction so its instance parameters, such as sill height, can be
                        // read.
                        fi = doc.Create.NewFamilyInstance(point, modeSymbol, window.Host as Wall, StructuralType.NonStructural);
                        trans.Commit();
                    }
                    // Skips the point when it is below sill height (measured from the bottom of
                    // the host wall's bounding box) or above 30 × 12 = 360 internal units, and
                    // deletes the copy placed for the check.
                    if (point.Z < fi.get_Parameter(BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM).AsDouble() + window.Host.get_BoundingBox(null).Min.Z ||
                        point.Z > 30 * 12)
                    {
                        using (var trans = new Transaction(doc, "Delete window"))
                        {
                            trans.Start();
                            doc.Delete(fi.Id);
                            trans.Commit();
                        }
                        continue;
                    }
                    //符合条件，得到放置的必要参数
                    List<Tuple<string, string, string>> parameterInfo = new List<Tuple<string, string, string>>();
                    // Each parameter is recorded as name, value text and an access tag, where
                    // read-only parameters are tagged "可读" and writable ones "可写";
                    // CalculateBottomLevelAndLength filters on these tags.
                    foreach (Parameter param in fi.Parameters)
                    {
                        parameterInfo.Add(new Tuple<string, string, string>(param.Definition.Name, IParameterHelper.ConvertParameterToString(param, ""), param.IsReadOnly ? "可读" : "可写"));
                    }
                    host = window;

                    // The temporary copy is deleted before the recorded parameters are processed,
                    // so only the tuple list outlives it.
                    using (var trans = new Transaction(doc, "Delete window"))
                    {
                        trans.Start();
                        doc.Delete(fi.Id);
                        trans.Commit();
                    }

                    CalculateBottomLevelAndLength(parameterInfo, out level, out length);

                    // The requested type goes at the same point on the window's host wall. Its
                    // parameters are set in the same transaction, so a failure report rolls back
                    // the placement and the next window is tried.
                    using (var trans = new Transaction(doc, "Place Radiator of JALNENIA"))
                    {
                        trans.Start();
                        fi = doc.Create.NewFamilyInstance(point, symbol, hostWall, StructuralType.NonStructural);
                        var setParResult = SetRadiatorParameters(fi, relativeLevel, distanceToWall);
                        if (!setParResult)
                        {
                            trans.RollBack();
                            continue;
                        }
                        trans.Commit();
                        return new List<FamilyInstance> { fi };
                    }

                }
                catch (Exception e)
                {
                    // ignored
                }
            }
            // Null means the list was empty or no window got through every check.
            return null;
        }

        #endregion

        #region 按照墙放置族

        /// <summary>
        /// 按照墙放置族
        /// </summary>
        /// <param name="symbol"></param>
        /// <param name="relativeLevel"></param>
        /// <param name="distanceToWall"></param>
        /// <returns></returns>
        public List<FamilyInstance> CreateRadiatorByPrompt(FamilySymbol symbol, double relativeLevel, double distanceToWall)
        {
            // The user picks an instance hosted by a wall. It is turned about 90° (1.57079632 rad)
            // around a vertical axis at the wall's start and moved. On success, an updater is
            // registered for later additions of wall-hosted instances.
            Document doc = _uiDoc.Document;
            List<FamilyInstance> result = new List<FamilyInstance>();
            // A cancelled pick throws OperationCanceledException, which is not caught here and so
            // reaches the caller.
            var curveCode = _uiDoc.Selection.PickObject(ObjectType.Element, "Please select a radiator.");
            var radiator = doc.GetElement(curveCode.ElementId) as FamilyInstance;
            var wall = radiator?.Host as Wall;
            // The result is an empty list when the picked element is not a family instance or has
            // no wall host.
            if (radiator == null || wall == null) return result;
            // The instance's geometry holds solids, mostly inside a geometry instance; these are their faces.
            foreach (Face face in radiator.get_Geometry(new Options())
                .SelectMany(g => g is GeometryInstance ? ((GeometryInstance)g).GetInstanceGeometry() : Enumerable.Repeat(g, 1))
                .OfType<Solid>().SelectMany(solid => solid.Faces.Cast<Face>()))
            {
                // Each face with positive area starts one attempt. The break after a committed
                // attempt means at most one attempt succeeds.
                if (face == null || face.Area <= 0) continue;
                

                XYZ point;
                // A group, as CreateRadiatorByWindows below runs transactions of its own.
                using (var trans = new TransactionGroup(doc, "Rotate an instance"))
                {
                    trans.Start();

                    // Every RadiatorUpdater shares one fixed UpdaterId, so a registration left by
                    // an earlier run is removed before a new one is registered below.
                    RadiatorUpdater famIntsUpdater = new RadiatorUpdater(doc.Application.ActiveAddInId, relativeLevel, distanceToWall);
                    if (UpdaterRegistry.IsUpdaterRegistered(famIntsUpdater.GetUpdaterId()))
                        UpdaterRegistry.UnregisterUpdater(famIntsUpdater.GetUpdaterId());

                    LocationCurve lcurve = wall.Location as LocationCurve;
                    // continue inside the using disposes the started group, rolling it back
                    // before the next face.
                    if (lcurve == null) continue;
                    // Only walls whose location is a straight line are handled; other walls end
                    // the attempt.
                    Line line = lcurve.Curve as Line;
                    if (line == null) continue;
                    using (var rotate = new Transaction(doc, "Rotate an instance"))
                    {
                        rotate.Start();
                        // The rotation axis runs 10 feet straight up from the wall's start point.
                        // Regenerate makes the wall geometry current before its faces are read.
                        ElementTransformUtils.RotateElement(doc, radiator.Id, Line.CreateBound(lcurve.Curve.GetEndPoint(0), new XYZ(lcurve.Curve.GetEndPoint(0).X, lcurve.Curve.GetEndPoint(0).Y, lcurve.Curve.GetEndPoint(0).Z + 10)), 1.57079632);
                        doc.Regenerate();
                        // Wall.Orientation is the wall's facing direction. GetWallFace uses it to
                        // pick the largest wall face that points the same way.
                        point = wall.Orientation;
                        var center = GetWallFace(wall, point).GetBoundingBox().Max;
                        Line line2 = Line.CreateBound(line.GetEndPoint(0), new XYZ(line.GetEndPoint(0).X, line.GetEndPoint(0).Y, line.GetEndPoint(0).Z + 100));
                        // The vertical part of the move is line2.Direction, which is (0,0,1),
                        // scaled by the wall start's Z minus 300. A wall starting at Z = 10
                        // therefore moves the instance by −290 along Z. The horizontal part is
                        // Orientation scaled by the difference of two readings of that face's UV
                        // maximum V.
                        ElementTransformUtils.MoveElement(doc, radiator.Id, point * (center.V - GetWallFace(wall, point).GetBoundingBox().Max.V) + line2.Direction * (line2.GetEndPoint(0).Z - 300));
                        rotate.Commit();
                    }

                    // The origin is passed as the placement point. A null or empty result rolls
                    // back the whole group, undoing the rotation and move, and the next face is
                    // tried.
                    var result2 = CreateRadiatorByWindows(doc.Filter<FamilyInstance>(f => f.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Windows).ToList(), new XYZ(0, 0, 0), symbol, relativeLevel, distanceToWall);
                    if (result2 == null || result2.Count <= 0)
                    {
                        trans.RollBack();
                        continue;
                    }
                    trans.Commit();

                    result.Add(radiator);
                    result.AddRange(result2);
                    // The picked instance goes in first. Execute takes the type for its
                    // replacement instances from the first entry, so replacements copy the picked
                    // instance's type.
                    famIntsUpdater.Radiators.AddRange(result);
                    // true registers the updater as optional. The trigger fires on every added
                    // family instance; Execute keeps the wall-hosted ones.
                    UpdaterRegistry.RegisterUpdater(famIntsUpdater, true);
                    UpdaterRegistry.AddTrigger(famIntsUpdater.GetUpdaterId(), wall.Document, new ElementClassFilter(typeof(FamilyInstance)), Element.GetChangeTypeElementAddition());
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Starts from defaults of 0 and 1000 and walks the list, removing the entries it consumes
        /// or discards. A later match overwrites an earlier value. For example,
        /// [("长度","1200"),("高度","300")] sets length from "1200" and botLevel from "300", and leaves
        /// the list empty.
        /// </summary>
        private void CalculateBottomLevelAndLength(List<Tuple<string, string, string>> parameterInfo, out double botLevel, out double length)
        {
            botLevel = 0;
            length = 1000;

            for (var index = 0; index < parameterInfo.Count; index++)
            {
                var pair = parameterInfo[index];
                if (pair.Item1.Contains("长度"))
                {
                    length = pair.Item2.ToDouble();
                    // RemoveAt(index--) deletes the current entry and steps back, so the loop's ++
                    // lands on the entry that shifted into this slot.
                    parameterInfo.RemoveAt(index--);
                    continue;
                }
                if (pair.Item1.Contains("高度"))
                {
                    botLevel = pair.Item2.ToDouble();
                    parameterInfo.RemoveAt(index--);
                    continue;
                }

                if (pair.Item1.Contains("尺寸标注"))
                {
                    // A 尺寸标注 entry is judged by the entry after it. When that entry's name holds
                    // 自标高底 or 自标高顶, both entries are removed, and only 自标高底 supplies botLevel. For
                    // example, at index 2, the first RemoveAt clears slot 2 and sets index to 1,
                    // and RemoveAt(index + 1) then clears the former slot 3.
                    if (parameterInfo[index + 1].Item1.ContainsOr("自标高底", "自标高顶"))
                    {
                        if (parameterInfo[index + 1].Item1.Contains("自标高底"))
                            botLevel = parameterInfo[index + 1].Item2.ToDouble();
                        parameterInfo.RemoveAt(index--);
                        parameterInfo.RemoveAt(index + 1);
                        continue;
                    }

                    // The first branch already takes 自标高底, so this branch acts on a following 中心高度
                    // entry. Here the 尺寸标注 value becomes the length and both entries are removed.
                    if (parameterInfo[index + 1].Item1.Contains("自标高底") ||
                        parameterInfo[index + 1].Item1.Contains("中心高度"))
                    {
                        if (parameterInfo[index + 1].Item1.Contains("自标高底"))
                            botLevel = parameterInfo[index + 1].Item2.ToDouble();
                        length = pair.Item2.ToDouble();
                        parameterInfo.RemoveAt(index--);
                        parameterInfo.RemoveAt(index + 1);
                        continue;
                    }

                    // With any other following entry, only the 尺寸标注 entry is removed, and its
                    // value becomes the length.
                    parameterInfo.RemoveAt(index--);
                    length = pair.Item2.ToDouble();
                    continue;
                }
                // Entries matched by ContainsOr on 类型注释, 标高 or 部件 are discarded, and then any
                // remaining read-only entries are too. What is left is the unmatched writable
                // parameters.
                if (pair.Item1.ContainsOr("类型注释", "标高", "部件"))
                {
                    parameterInfo.RemoveAt(index--);
                    continue;
                }
                if (pair.Item3 == "可读")
                {
                    parameterInfo.RemoveAt(index--);
                }
            }
        }

        /// <summary>
        /// Looks only at top-level solids of the wall's geometry. It returns the largest face whose
        /// normal at UV (0,0) almost equals faceOrientation, or null when no face matches.
        /// </summary>
        private Face GetWallFace(Wall wall, XYZ faceOrientation)
        {
            Face result = null;
            GeometryElement geometryElement = wall.get_Geometry(new Options
            {
                ComputeReferences = true
            });
            foreach (GeometryObject geometryObject in geometryElement)
            {
                Solid solid = geometryObject as Solid;
                if (solid != null)
                {
                    foreach (Face face in solid.Faces)
                    {
                        if (face.ComputeNormal(new UV(0, 0)).IsAlmostEqualTo(faceOrientation) &&
                            (result == null || result.Area < face.Area))
                        {
                            result = face;
                        }
                    }
                }
            }
            return result;
        }

        #endregion

        #region 方法

        /// <summary>
        /// Writes level as text, in the units each parameter displays, to the writable parameters
        /// named with 标高 or 偏移, and distance as a raw double to those named with 距墙.
        /// Always returns true.
        /// </summary>
        private static bool SetRadiatorParameters(FamilyInstance fi, double level, double distance)
        {
            foreach (Parameter param in fi.Parameters)
            {
                if (param.IsReadOnly) continue;
                // 距墙 is tested first, so a name that also holds 标高 gets the distance. With level
                // 900 and a parameter shown in millimetres, SetValueString stores 900 mm, while
                // distance 0.5 is stored as 0.5 feet internally.
                if (param.Definition.Name.Contains("距墙")) param.Set(distance);
                else if (param.Definition.Name.Contains("标高") || param.Definition.Name.Contains("偏移"))
                    param.SetValueString(level.ToString());
            }
            return true;
        }

        #endregion

        /// <summary>
        /// 风机盘管更新器
        /// </summary>
        public class RadiatorUpdater : IUpdater
        {
            /// <summary>
            /// The GUID is fixed, so every instance of this updater reports the same UpdaterId.
            /// </summary>
            private readonly UpdaterId _updateId;
            /// <summary>
            /// The caller fills this list through Radiators before registering the updater. Execute
            /// reads the first entry's type and appends the instances it creates.
            /// </summary>
            private readonly List<FamilyInstance> _radiators;
            private readonly double _level;
            private readonly double _distance;
            public List<FamilyInstance> Radiators => _radiators;
            public RadiatorUpdater(AddInId addinId, double level, double distance)
            {
                _updateId = new UpdaterId(addinId, new Guid("21201F87-C459-470E-9F40-F3BC1CAD7A74"));
                _radiators = new List<FamilyInstance>();
                _level = level;
                _distance = distance;
            }
            public void Execute(UpdaterData data)
            {
                Document doc = data.GetDocument();
                var addIds = data.GetAddedElementIds();
                FilteredElementCollector fCtl = new FilteredElementCollector(doc, addIds);
                List<Element> mList = fCtl.OfClass(typeof(FamilyInstance)).ToList();

                // Transactions that add fewer than two family instances are left untouched.
                if (mList.Count < 2)
                {
                    return;
                }
                HashSet<FamilyInstance> resultSet = new HashSet<FamilyInstance>(_radiators);
                // Keeps point-located instances whose type's GetCustomType is not "CH".
                var newFamilyInstance = mList.Cast<FamilyInstance>().ToList().Where(f => (f.Location is LocationPoint) && f.Symbol.GetCustomType() != "CH").ToList();
                foreach (var fi in newFamilyInstance)
                {
                    var hostWall = fi.Host as Wall;
                    // This returns rather than continues, so an instance without a wall host that
                    // has a curve location leaves it and the rest of the batch as they are.
                    if (hostWall == null || hostWall.Location == null || !(hostWall.Location is LocationCurve)) return;
                    LocationPoint lp = fi.Location as LocationPoint;

                    // Each kept instance is deleted and replaced at the same point on the same
                    // wall by an instance of the first stored radiator's type. The new instance
                    // gets the stored level and distance.
                    doc.Delete(fi.Id);

                    FamilySymbol familySymbol = _radiators[0].Symbol;
                    FamilyInstance fi1 = null;

                    fi1 = doc.Create.NewFamilyInstance(lp.Point, familySymbol, hostWall, StructuralType.NonStructural);
                    SetRadiatorParameters(fi1, _level, _distance);
                    // The set is seeded from the stored list, so an instance is appended at most
                    // once.
                    if (resultSet.Add(fi1))
                        _radiators.Add(fi1);
                }
            }
            public string GetAdditionalInformation()
            {
                return "";
            }

            public ChangePriority GetChangePriority()
            {
                // MEPFixtures sets where this updater runs relative to other updaters registered
                // with different priorities.
                return ChangePriority.MEPFixtures;
            }

            public UpdaterId GetUpdaterId()
            {
                return _updateId;
            }

            public string GetUpdaterName()
            {
                return "RadiatorUpdater";
            }
        }    
        #endregion
    }
}
