using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// Splits structural columns at the chosen levels in one undoable operation. ErrorType 0 means
    /// the user cancelled; 1 means an exception, with ErrorMessage holding its text.
    /// </summary>
    public class LZSplitColumn
    {
        /// <summary>
        /// UiDocument对象
        /// </summary>
        private readonly UIDocument m_uiDoc;

        /// <summary>
        /// Document对象
        /// </summary>
        private Document m_doc;

        /// <summary>
        /// 输入窗体对象
        /// </summary>
        private SplitColumnFrm m_splitColumnFrm;

        /// <summary>
        /// 所有的楼层
        /// </summary>
        private List<Level> m_levels;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; private set; }   
        
        /// <summary>
        /// 错误类型
        /// </summary>
        public int ErrorType { get; private set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="uiDoc"></param>
        public LZSplitColumn(UIDocument uiDoc, SplitColumnFrm splitColumnFrm)
        {
            // A null uiDoc leaves m_doc null, and SplitColumnByFloor needs it.
            m_uiDoc = uiDoc;
            if (m_uiDoc != null)
            {
                m_doc = m_uiDoc.Document;
            }

            m_splitColumnFrm = splitColumnFrm;
        }

        /// <summary>
        /// 按楼层分割柱子
        /// </summary>
        public bool SplitColumnByFloor(List<FamilyInstance> columns)
        {
            // Returns false without setting ErrorMessage or ErrorType.
            if (columns == null || columns.Count == 0)
            {
                return false;
            }

            TransactionGroup tgOut = null;

            try
            {
                //柱子所有的楼层
                m_levels = m_doc.VisableElements<Level>(false).ToList();

                // Subscribed only for this call. Every exit path below unsubscribes, so later
                // transactions elsewhere are not handled by it.
                m_doc.Application.FailuresProcessing += Application_FailuresProcessing;

                //获得柱子最小标高和最大的标高
                double minLevel = 0.0;
                // Both bounds start at 0, so the range always includes 0. For example, columns
                // spanning 3000 to 9000 give 0 to 9000.
                double maxLevel = 0.0;
                if (columns.Count > 0)
                { 
                    columns.ForEach(i => {
                        if (i != null)
                        {
                            if (minLevel > GetBotLevelVal(i))
                            {
                                minLevel = GetBotLevelVal(i);
                            }

                            if (maxLevel < GetTopLevelVal(i))
                            {
                                maxLevel = GetTopLevelVal(i);
                            }
                        }
                    });
                }
                 
                // Elevations are compared after rounding to 2 decimals. Unbounded levels are never
                // offered.
                m_levels = m_levels.Where(l => Math.Round(l.Elevation,2) >= Math.Round(minLevel,2) && Math.Round(l.Elevation,2) <= Math.Round(maxLevel,2) && !l.IsUnbounded).ToList();
 
                if (m_splitColumnFrm == null)
                {
                    // A form built here lists every level checked, so SelectedLevels is empty only
                    // when no level falls in range.
                    m_splitColumnFrm = new SplitColumnFrm(m_levels);
                }

                Autodesk.Revit.UI.TaskDialogResult taskDialogResult = Autodesk.Revit.UI.TaskDialogResult.Cancel; 
                if (m_splitColumnFrm.SelectedLevels.Count == 0)
                {
                    // Only asked when nothing is selected. Ok continues with an empty selection,
                    // so SplitColumn returns null for every column and nothing is split.
                    taskDialogResult = CreateTaskDialogAndShow();

                }

                if (m_splitColumnFrm.SelectedLevels.Count > 0 || taskDialogResult == TaskDialogResult.Ok)
                {
                    // The group plus Assimilate turn all changes into a single undo entry.
                    tgOut = new TransactionGroup(m_doc, "LZSplitColumn");
                    tgOut.Start();
                    using (Transaction subTrans = new Transaction(m_doc, "LZSplitColumn"))
                    {
                        subTrans.Start();
                        columns.ForEach(i => {
                            if (i != null)
                            {
                                // The copies and the column are the pieces, from bottom to top.
                                SplitColumn(i);
                            }
                        });
                        subTrans.Commit();
                    }
                    tgOut.Assimilate();
                    m_doc.Application.FailuresProcessing -= Application_FailuresProcessing;

                    return true;
                }
                else
                {
                    m_doc.Application.FailuresProcessing -= Application_FailuresProcessing;
                    ErrorMessage = "LZSplitColumn-cancel";
                    ErrorType = 0;
                    return false;
                }


            }
            catch (Exception ex)
            {
                // 处理异常
                if (tgOut != null && tgOut.HasStarted()) tgOut.RollBack();
                m_doc.Application.FailuresProcessing -= Application_FailuresProcessing;
                ErrorMessage = ex.Message;
                ErrorType = 1;
            }

            return false;
        }

        /// <summary>
        /// 失败信息处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_FailuresProcessing(object sender, Autodesk.Revit.DB.Events.FailuresProcessingEventArgs e)
        {
            // Errors are resolved and the commit proceeds; warnings are deleted. GetSeverity
            // reports the severity of the whole failure set, so every message takes the same
            // branch.
            FailuresAccessor failedEvent = e.GetFailuresAccessor();

            IList<FailureMessageAccessor> failures = failedEvent.GetFailureMessages();
            foreach (FailureMessageAccessor f in failures)
            {
                FailureSeverity type = failedEvent.GetSeverity();

                if (type == FailureSeverity.Error)
                {            
                    failedEvent.ResolveFailure(f);
                    e.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
                }
                else
                {       
                    failedEvent.DeleteWarning(f);
                    e.SetProcessingResult(FailureProcessingResult.Continue);
                }
            }
        }

        /// <summary>
        /// 按楼层分割柱子
        /// </summary>
        private List<FamilyInstance> SplitColumn(FamilyInstance column)
        {
            // Returns null when no selected level lies strictly between the column's bottom and
            // top.
            if (column == null)
            {
                return null;
            }

            double botLevel = GetBotLevelVal(column);
            double topLevel = GetTopLevelVal(column);

            double minLevel = 0.0;
            double maxLevel = 0.0;

            List<Level> levels = new List<Level>();

            //柱子底部高度和顶部高度之间的标高
            m_levels.ForEach(level =>
            {
                // Strict comparisons: a level exactly at the base or top, after rounding, is not a
                // split point.
                if (Math.Round(level.Elevation,2) > Math.Round(botLevel,2) && Math.Round(level.Elevation,2) < Math.Round(topLevel,2) && m_splitColumnFrm.SelectedLevels.Contains(level))
                {
                    levels.Add(level);
                    if (minLevel > level.Elevation)
                    {
                        minLevel = level.Elevation;
                    }

                    if (maxLevel < level.Elevation)
                    {
                        maxLevel = level.Elevation;
                    }
                }
            });

            if (!levels.Any())
            {
                return null;
            }

            // Requires a point-based location. Otherwise Point throws, and the exception is caught
            // in SplitColumnByFloor.
            XYZ startPoint = (column.Location as LocationPoint).Point;

            //根据楼层的顺序排序,从底柱到顶柱
            levels.Sort((left, right) => Math.Abs(left.Elevation - startPoint.Z) > Math.Abs(right.Elevation - startPoint.Z) ? 1 : -1);

            //按照楼层创建副本
            List<FamilyInstance> newCols = CopyColumns(column, levels);

            //循环遍历复制出来的柱子
            for (int i=0;i<newCols.Count;i++)
            {
                var newCol = newCols[i]; //当前柱子

                Level nextLevel = null;

                // nextLevel, the level at the top of this piece, is only tested for null and never
                // assigned to the column; the last piece has none.
                if (newCols.Count - i > 1)
                {
                    nextLevel = levels[i];
                }

                if (newCol != null)
                {
                    if (i == 0)
                    {
                        // The first piece keeps the source base level and ends at levels[0]. Later
                        // pieces start at levels[i-1], and the last one ends at the source top
                        // level.
                        SetColumnBotLevelInfo(newCol, column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM).AsElementId());
                        
                        SetColumnTopLevelInfo(newCol, levels[i].Id);
                    }
                    else if (i <= newCols.Count - 2 && nextLevel != null)
                    {
                        SetColumnBotLevelInfo(newCol, levels[i-1].Id);
                        SetColumnTopLevelInfo(newCol, levels[i].Id);
                    }
                    else
                    {
                        SetColumnBotLevelInfo(newCol, levels[i-1].Id);
                        SetColumnTopLevelInfo(newCol, column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId());
                    }
                }
            }

            return newCols;

        }

        /// <summary>
        /// 创建任务对话框
        /// </summary>
        /// <returns></returns>
        private Autodesk.Revit.UI.TaskDialogResult CreateTaskDialogAndShow()
        {
            // Asks whether to continue with no level selected; Ok is the default button.
            Autodesk.Revit.UI.TaskDialog taskDialog = new Autodesk.Revit.UI.TaskDialog(LanguageRepository.GetIDSValue("SystemInformation"));

            taskDialog.CommonButtons =Autodesk.Revit.UI.TaskDialogCommonButtons.Ok |Autodesk.Revit.UI.TaskDialogCommonButtons.Cancel;
            taskDialog.MainContent = LanguageRepository.GetIDSValue("NoFloorSelected");

            taskDialog.DefaultButton = Autodesk.Revit.UI.TaskDialogResult.Ok;
            Autodesk.Revit.UI.TaskDialogResult result = taskDialog.Show();

            return result;
        }

        /// <summary>
        /// 获取底部标高的值
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private double GetBotLevelVal(FamilyInstance column)
        {
            //bottom的底部偏移量+底部标高
            double botOffset = 0;

            // A missing offset parameter counts as 0. The base level parameter itself must resolve
            // to an element.
            if (column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM) != null)
            {
                botOffset = column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM).AsDouble();
            }
            return m_doc.GetElement(column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM).AsElementId()).GetParameterAsDouble((BuiltInParameter.LEVEL_ELEV)) + botOffset;
        }

        /// <summary>
        /// 获取顶部标高的值
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private double GetTopLevelVal(FamilyInstance column)
        {
            //top的顶部偏移量+顶部标高
            double topOffset = 0;

            if (column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM) != null)
            {
                topOffset = column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM).AsDouble();
            }
            return m_doc.GetElement(column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId()).GetParameterAsDouble((BuiltInParameter.LEVEL_ELEV)) + topOffset;
        }

        /// <summary>
        /// 拷贝副本
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private List<FamilyInstance> CopyColumns(FamilyInstance column, List<Level> levels)
        {
            return column.CopyOfFamilyInstance(levels.Count - 1, m_doc, column.Symbol, column.StructuralType);
        }

        /// <summary>
        /// 设置柱子底部标高的值
        /// </summary>
        /// <param name="column"></param>
        private void SetColumnBotLevelInfo(FamilyInstance Column, ElementId lvId, double offset = 0.0)
        {
            // The offset is written only when non-zero. Every call in this class passes the
            // default 0, so only the level changes.
            Column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM).Set(lvId);
            //如果偏移量为0，不需要设置
            if (offset == 0.0)
            {
                return;
            }
            Column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM).Set(offset * 304.8);
        }

        /// <summary>
        /// 设置柱子顶部标高的值
        /// </summary>
        /// <param name="column"></param>
        private void SetColumnTopLevelInfo(FamilyInstance Column, ElementId lvId, double offset = 0.0)
        {
            Column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(lvId);

            //如果偏移量为0，不需要设置
            if (offset == 0.0)
            {
                return;
            }
            Column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM).Set(offset * 304.8);
        }

    }
}
