using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using JALNENIA.BIM.Revit.Operations;
using JALNENIA.BIM.Util.Utility;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 立管类
    /// </summary>
    public class LzLayClass
    {
        // constructor initialize document
        private readonly UIDocument _uiDoc;

        //放置的族实例结果
        private List<FamilyInstance> _famInts;
        /// <summary>
        /// Holds only the instance from the latest placement. It stays null until the first
        /// placement, and MulLevelLay copies element [0].
        /// </summary>
        public List<FamilyInstance> FamilyInstances => _famInts;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; private set; } = "";

        /// <summary>
        /// 错误类型
        /// 1-配置信息异常
        /// 2-操作取消
        /// 3-未知异常
        /// </summary>
        public int ErrorType { get; private set; } = 0;

        #region 构造函数

        /// <summary>
        /// 构造函数-初始化文档
        /// </summary>
        /// <param name="uiDoc"></param>
        public LzLayClass(UIDocument uiDoc)
        {
            _uiDoc = uiDoc;
        }

        #endregion 构造函数

        #region 单选放置立管，可以通过MEPCurveType,DuctType,PipeType判断立管类型

        /// <summary>
        /// 根据手动拾取点放置族实例
        /// </summary>
        /// <returns>成功则返回true</returns>
        public bool CreateFamilyInstanceByPrompt(string traName, FamilySymbol symbol, List<Level> levels, double offset, bool isTag)
        {
            // Places one instance of a OneLevelBased family at a picked point, raises it by
            // offset, then copies it to the given levels. Returns false for any other placement
            // type or on failure.
            try
            {
                Document doc = _uiDoc.Document;
                // Pressing Esc throws OperationCanceledException. The catch below records it as
                // ErrorType 3, not 2.
                XYZ firstPos = _uiDoc.Selection.PickPoint(Prompt.PIC_LAY_START);
                using (var trans = new Transaction(doc, $"Place {traName} of JALNENIA"))
                {
                    trans.Start();
                    FamilyInstance fi;
                    if (symbol.Family.FamilyPlacementType == FamilyPlacementType.OneLevelBased)
                    {
                        fi = doc.Create.NewFamilyInstance(firstPos, symbol,
                            StructuralType.NonStructural);
                        // offset is in Revit internal units (feet) and is applied after placement,
                        // so the instance keeps its level and is only lifted.
                        ElementTransformUtils.MoveElement(doc, fi.Id, new XYZ(0, 0, offset));
                    }
                    else
                    {
                        // Returning inside the using disposes the started transaction without
                        // Commit, so Revit rolls it back and _famInts is left unchanged.
                        return false;
                    }

                    // This must commit before MulLevelLay, which opens its own Transaction; Revit
                    // cannot start one while another is open.
                    trans.Commit();

                    // Emptied on every placement so that only the newest instance is copied to
                    // other levels.
                    if (_famInts == null)
                        _famInts = new List<FamilyInstance>();
                    else
                        _famInts.Clear();

                    _famInts.Add(fi);
                    // A null levels list skips the copy. If the copy fails, this returns false,
                    // but the placed instance stays committed.
                    if (levels != null && !MulLevelLay(levels, isTag)) return false;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Message format is "ClassName;exception message".
                ErrorMessage = $"{MethodBase.GetCurrentMethod()?.DeclaringType?.Name};{ex.Message}";
                ErrorType = 3;
                return false;
            }
        }

        #endregion 单选放置保温立管，可以通过MEPCurveType,DuctType,PipeType判断立管类型

        #region 族放置风管

        /// <summary>
        /// 在当前视图放置立管
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public MEPCurve CreateVerticalDuct(string traName, XYZ startPoint, XYZ endPoint, MEPCurveType mepType, MEPSystemType mst, double[] dimension)
        {
            // Any type that is not a DuctType is cast to PipeType, so another MEPCurveType throws
            // InvalidCastException and ends up as ErrorType 3.
            try
            {
                // check element type again, because you may call this method directly
                if (mepType is DuctType)
                {
                    // The callee catches its own exceptions and returns null after setting
                    // ErrorMessage itself.
                    return CreateDuctOfVertical(startPoint, endPoint, mst, (DuctType)mepType);
                }
                else
                {
                    return CreatePipeOfVertical(startPoint, endPoint, mst, (PipeType)mepType);
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                ErrorMessage = $"Canceled.";
                ErrorType = 2;
                return null;
            }
            catch (Exception ex)
            {
                ErrorMessage = $"{MethodBase.GetCurrentMethod()?.DeclaringType?.Name};{ex.Message}";
                ErrorType = 3;
                return null;
            }
        }

        /// <summary>
        /// 创建垂直风管
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="systemType"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public Duct CreateDuctOfVertical(XYZ startPoint, XYZ endPoint, MEPSystemType systemType, DuctType dt)
        {
            Document doc = _uiDoc.Document;
            try
            {
                // The duct is hosted on the active view's level. Views without a level give an
                // invalid id, GetElement returns null, and the ArgumentException below is reported
                // as ErrorType 3.
                Level symbolLevel = doc.GetElement(doc.ActiveView.LevelId) as Level;

                if (symbolLevel == null) throw new ArgumentException("The current view level is not found.");
                double dimValue = 0;
                // The group and Assimilate merge the inner transaction into one undo step named
                // "Vertical duct".
                using (var trans = new TransactionGroup(doc, "Vertical duct"))
                {
                    trans.Start();
                    using (Transaction tsCreate = new Transaction(doc, "Create vertical duct"))
                    {
                        tsCreate.Start();
                        Duct duct = Duct.Create(doc, systemType.Id, dt.Id, symbolLevel.Id, startPoint, endPoint);
                        // The type's width is written to both width and height, so the duct is
                        // square. For example, a 0.5 ft width gives 0.5 × 0.5 ft.
                        dimValue = dt.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM).AsDouble();
                        duct.ChangeTypeId(dt.Id);
                        // Every duct must carry the "直径检查" parameter, or LookupParameter returns
                        // null and Set throws. Application_DocumentChanged selects added ducts by
                        // this value being 1.
                        duct.LookupParameter("直径检查").Set(1);
                        duct.get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM).Set(dimValue);
                        duct.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM).Set(dimValue);
                        duct.LookupParameter("直径检查").Set(0);
                        tsCreate.Commit();
                        trans.Assimilate();
                        return duct;
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException ex)
            {
                // Revit's InvalidOperationException is reported with its bare message, without the
                // class-name prefix used below.
                ErrorMessage = $"{ex.Message}";
                ErrorType = 3;
                return null;
            }
            catch (Exception ex)
            {
                ErrorMessage = $"{MethodBase.GetCurrentMethod()?.DeclaringType?.Name};{ex.Message}";
                ErrorType = 3;
                return null;
            }
        }

        #endregion 族放置风管

        #region 族放置给水排水管道

        /// <summary>
        /// 创建垂直管道
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="systemType"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public Pipe CreatePipeOfVertical(XYZ startPoint, XYZ endPoint, MEPSystemType systemType, PipeType pt)
        {
            Document doc = _uiDoc.Document;
            try
            {
                Level symbolLevel = doc.GetElement(doc.ActiveView.LevelId) as Level;

                if (symbolLevel == null) throw new ArgumentException("The current view level is not found.");
                double dimValue = 0;
                using (var trans = new TransactionGroup(doc, "Vertical pipe"))
                {
                    trans.Start();
                    using (Transaction tsCreate = new Transaction(doc, "Create vertical pipe"))
                    {
                        tsCreate.Start();
                        Pipe pipe = Pipe.Create(doc, systemType.Id, pt.Id, symbolLevel.Id, startPoint, endPoint);
                        // The diameter is read by name from the type's "管径" parameter. If the type
                        // lacks it, the call throws and is reported as ErrorType 3.
                        dimValue = pt.LookupParameter("管径").AsDouble();
                        pipe.ChangeTypeId(pt.Id);
                        pipe.LookupParameter("直径检查").Set(1);
                        pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).Set(dimValue);
                        pipe.LookupParameter("直径检查").Set(0);
                        tsCreate.Commit();
                        trans.Assimilate();
                        return pipe;
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException ex)
            {
                ErrorMessage = $"{ex.Message}";
                ErrorType = 3;
                return null;
            }
            catch (Exception ex)
            {
                ErrorMessage = $"{MethodBase.GetCurrentMethod()?.DeclaringType?.Name};{ex.Message}";
                ErrorType = 3;
                return null;
            }
        }

        #endregion 族放置给水排水管道

        /// <summary>
        /// 多楼层复制已创建的立管,自动添加标记
        /// </summary>
        /// <param name="levels"></param>
        /// <param name="isTag"></param>
        /// <returns></returns>
        public bool MulLevelLay(List<Level> levels, bool isTag)
        {
            // When nothing has been placed yet there is nothing to copy, and that counts as
            // success.
            if (_famInts == null || _famInts.Count == 0) return true;
            try
            {
                Document doc = _uiDoc.Document;
                FamilyInstance famInt = _famInts[0];
                // GenLevel is null in views without a level, such as 3D, which throws and returns
                // false with ErrorType 3.
                var celevel = doc.ActiveView.GenLevel;
                var curLevelValue = celevel.Elevation;
                // Levels above and below are collected separately. A level at exactly the current
                // elevation is in neither set, so no copy lands on the original.
                var curParLevels = levels.Where(level => level.Elevation < curLevelValue).ToList();
                ElementId famIntId = famInt.Id;
                // The handler is attached only around the copy transaction, so the copies'
                // addition triggers floor-opening cutting.
                doc.Application.DocumentChanged += Application_DocumentChanged;

                ICollection<ElementId> famIntIds;
                using (var trans = new Transaction(doc, "Copy lay class duct to many levels."))
                {
                    trans.Start();
                    famIntIds = levels.Where(level => level.Elevation > curLevelValue).Select(level =>
                    {
                        // The copy is moved by the elevation difference. With the current level at
                        // 0 ft, a level at 10 ft moves the copy up 10 ft; a level at -3 ft moves
                        // it down 3 ft.
                        double value = level.Elevation - curLevelValue;
                        return ElementTransformUtils.CopyElement(doc, famIntId, new XYZ(0, 0, value));
                    }).Select(copyIds => copyIds.Single()).ToList();

                    foreach (Level parLevel in curParLevels)
                    {
                        famIntIds.Add(ElementTransformUtils.CopyElement(doc, famIntId, new XYZ(0, 0, parLevel.Elevation - curLevelValue)).Single());
                    }

                    // add tags by element id collection
                    if (isTag)
                    {
                        RevitBimTag bimTag = new RevitBimTag(doc);
                        // Tags are added in the same transaction as the copies, so both commit or
                        // roll back together. The original instance is not tagged.
                        bimTag.AddTag(famIntIds, isTree: true, tagHeadType: null);
                    }
                    trans.Commit();
                }
                doc.Application.DocumentChanged -= Application_DocumentChanged;
                return true;
            }
            catch (Exception ex)
            {
                _uiDoc.Document.Application.DocumentChanged -= Application_DocumentChanged;
                ErrorMessage = $"{MethodBase.GetCurrentMethod()?.DeclaringType?.Name}:{ex.Message}";
                ErrorType = 3;
                return false;
            }
        }

        #region Private Method: 获取楼层对应的楼层平面视图

        /// <summary>
        /// 获取楼层对应的楼层平面视图
        /// </summary>
        /// <param name="levelId"></param>
        /// <returns></returns>
        private ViewPlan GetViewOfLevel(int levelId)
        {
            // Returns the first non-template plan view on the level, or the active view when there
            // is none; that is null if the active view is not a plan.
            Document doc = _uiDoc.Document;
            ViewPlan curView = doc.ActiveView as ViewPlan;
            IList<Element> views = new FilteredElementCollector(doc).OfClass(typeof(ViewPlan)).ToElements();
            var viewFilter = views.Where(vi =>
            {
                ViewPlan vp = vi as ViewPlan;
                return !vp.IsTemplate && vp.GenLevel.Id.IntegerValue == levelId;
            });

            return (viewFilter.FirstOrDefault() as ViewPlan) ?? curView;
        }

        #endregion Private Method: 获取楼层对应的楼层平面视图

        #region Revit Event respond

        /// <summary>
        /// For added ducts, then pipes, whose "直径检查" equals 1, this builds floor openings through
        /// FloorOpeningManager and logs each one and the result. Revit allows no transaction inside
        /// DocumentChanged, so this runs at the next idle turn.
        /// </summary>
        private void Application_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            Document doc = _uiDoc.Document;
            var addId = e.GetAddedElementIds();
            EventHandler<IdlingEventArgs> idling = null;
            _uiDoc.Application.Idling += idling = (idleSender, idle) =>
            {
                _uiDoc.Application.Idling -= idling;
                Transaction trans = new Transaction(doc, "Change opening diameter.");
                trans.Start();

                #region Duct event respond

                var fCtl = new FilteredElementCollector(doc, addId).OfClass(typeof(Duct));
                List<Duct> ducts = fCtl.Cast<Duct>().ToList();
                if (ducts.Count > 0)
                {
                    List<Duct> chDucts = ducts.Where(duct => duct.LookupParameter("直径检查").AsInteger() == 1).ToList();
                    if (chDucts.Count > 0)
                    {
                        KeywordCollection kwrdCol = FloorOpeningManager.GetElementAvaKeywords(new List<BuiltInCategory> { BuiltInCategory.OST_FloorOpening });
                        BimProject.ActiveThis();
                        BimLog._iLog.LogInfo("Cut ducts while lay drawing[楼面预留洞-风管剪切]");
                        OpeningCollection coll = FloorOpeningManager.CreateElementCollection(BuiltInCategory.OST_FloorOpening, chDucts);

                        foreach (object op in coll)
                        {
                            Opening o = (Opening)op;
                            // Both placeholders receive the same boundary count: once for the English
                            // text, once for the Chinese.
                            string s = string.Format(
                                "A opening added. Boundary count:{0}【新增一个预留洞，边界数量：{1}】",
                                o.BoundaryCurves.Size, o.BoundaryCurves.Size);
                            BimLog._iLog.LogInfo(s);
                        }

                        // The update result is only logged; the transaction below is committed either
                        // way.
                        var result = FloorOpeningManager.UpdateOpenings(doc, coll);
                        string tranSucOrNot = result ? "成功" : "失败";
                        BimLog._iLog.LogInfo("生成后的预留洞任务" + tranSucOrNot);
                    }
                }
                #endregion

                #region Pipe event respond

                var fCtl2 = new FilteredElementCollector(doc, addId).OfClass(typeof(Pipe));
                List<Pipe> pipes = fCtl2.Cast<Pipe>().ToList();
                if (pipes.Count > 0)
                {
                    List<Pipe> chPipes = pipes.Where(pipe => pipe.LookupParameter("直径检查").AsInteger() == 1).ToList();
                    if (chPipes.Count > 0)
                    {
                        KeywordCollection kwrdCol = FloorOpeningManager.GetElementAvaKeywords(new List<BuiltInCategory> { BuiltInCategory.OST_FloorOpening });
                        BimProject.ActiveThis();
                        BimLog._iLog.LogInfo("Cut ducts while lay drawing[楼面预留洞-风管剪切]");
                        OpeningCollection coll = FloorOpeningManager.CreateElementCollection(BuiltInCategory.OST_FloorOpening, chPipes);

                        foreach (object op in coll)
                        {
                            Opening o = (Opening)op;
                            string s = string.Format(
                                "A opening added. Boundary count:{0}【新增一个预留洞，边界数量：{1}】",
                                o.BoundaryCurves.Size, o.BoundaryCurves.Size);
                            BimLog._iLog.LogInfo(s);
                        }

                        var result = FloorOpeningManager.UpdateOpenings(doc, coll);
                        string tranSucOrNot = result ? "成功" : "失败";
                        BimLog._iLog.LogInfo("生成后的预留洞任务" + tranSucOrNot);
                    }
                }
                #endregion

                trans.Commit();
            };
        }

        #endregion
    }
}
