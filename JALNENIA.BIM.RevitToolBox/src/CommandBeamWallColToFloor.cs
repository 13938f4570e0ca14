/*
 * Turns filled regions drawn inside a room into floors on that room's boundary. Execute collects
 * the active document, view level and every wall type, then asks the user to pick filled regions.
 * The centre of the first region's bounding box is the point that CreatFloorByRoom uses to find
 * the surrounding room. Floors are created per wall type, one for each configured layer, and
 * Execute then deletes whatever regions remain. CaretWallsByBeam builds walls along beams and
 * depends on GetBeamLocationAndWidth setting the shared m_beamTranslation before each wall is
 * drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitApplication.CommonFunction;
using JALNENIA.BIM.RevitCommonLib;


namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 柱，梁生成房间，房间生成地板，墙的类型，梁宽度一致。
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandBeamWallColToFloor : RevitCommandBase
    {
        #region 变量
        /// <summary>
        /// 梁跟随墙的偏移值
        /// </summary>
        private const double BEAMOFFSET = 100000;
        /// <summary>
        /// 梁跟随墙偏移值
        /// </summary>
        private XYZ m_beamTranslation;
        /// <summary>
        /// Document
        /// </summary>
        private Document m_doc;
        /// <summary>
        /// UIDocument
        /// </summary>
        private UIDocument m_uiDoc;
        /// <summary>
        /// UIApplication
        /// </summary>
        private Autodesk.Revit.ApplicationServices.Application m_app;
        /// <summary>
        /// 填充层类型Id
        /// </summary>
        private ElementId m_filledRegionTypeId;
        /// <summary>
        /// 填充层（多个）
        /// </summary>
        private List<FilledRegion> m_filledRegions;
        /// <summary>
        /// 梁集合
        /// </summary>
        private List<FamilyInstance> m_beams;
        /// <summary>
        /// 柱集合
        /// </summary>
        private List<FamilyInstance> m_coloumns;
        /// <summary>
        /// 跟随梁的墙集合
        /// </summary>
        private List<Wall> m_wallsByBeams;
        /// <summary>
        /// 选择的墙（多个）
        /// </summary>
        private List<Wall> m_selWall;
        /// <summary>
        /// 标高
        /// </summary>
        private Level m_level;

        /// <summary>
        /// Every wall type in the document, loaded once in Execute; GetWalltype searches this list
        /// by width and name.
        /// </summary>
        private List<WallType> m_wallTypes;

        DrawFloorForm m_drawFloorForm;

        #endregion

        /// <summary>
        /// 执行函数
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            m_uiDoc = commandData.Application.ActiveUIDocument;
            m_doc = m_uiDoc.Document;
            m_app = commandData.Application.Application;
            // The view's associated level (GenLevel is null for views without one);
            // CaretWallsByBeam places its walls on it.
            m_level = m_doc.ActiveView.GenLevel;
            m_beams = new List<FamilyInstance>();
            m_coloumns = new List<FamilyInstance>();
            m_selWall = new List<Wall>();
            m_wallsByBeams = new List<Wall>();
            // Collected once per run, so GetWalltype never queries the document inside the beam
            // and column loops.
            m_wallTypes = new FilteredElementCollector(m_doc).OfClass(typeof(WallType)).Cast<WallType>().ToList();
            // 房间内的填充区域标出要生成楼板的房间
            m_filledRegions = CommandRegionToFloor.GetSelected<FilledRegion>(m_uiDoc, "选择房间内的填充区域");
            // 1.清除之前创建的元素。
            for (int i = 0; i < m_filledRegions.Count - 1; i++)
            {
                if (m_filledRegions[i] != null)
                {
                    // Enum.GetName turns the enum value into its member name, and a public method
                    // of that name is invoked by reflection on each region object at indices below
                    // Count - 1.
                    m_filledRegions[i].GetType().InvokeMember(
                        Enum.GetName(typeof(Mandatory), Mandatory.Dispose), System.Reflection.BindingFlags.InvokeMethod, null, m_filledRegions[i], null);//2013清除方式同2014
                }
            }
            //图元集合不为空时重置
            if (m_beams.Count > 0)
            {
                m_beams.Clear();
            }
            if (m_coloumns.Count > 0)
            {
                m_coloumns.Clear();
            }
            if (m_selWall.Count > 0)
            {
                m_selWall.Clear();
            }

            // 2.由填充层所在的房间生成楼板。
            if (m_filledRegions.Count > 0)
            {
                // Only the first region locates the room: a box from (0,0,0) to (10,6,0) gives the
                // point (5,3,0).
                XYZ point = GetPointFromRegion();
                // The result is not checked, so any regions still left are deleted below whether
                // or not floors were made.
                CreatFloorByRoom(point);
                using (Transaction trans = new Transaction(m_doc, "删除填充区域"))
                {
                    trans.Start();
                    // 没有墙时 CreatFloorByRoom 已删去填充区域
                    for (int i = 0; i < this.m_filledRegions.Count; i++)
                    {
                        // CreatFloorByRoom may already have deleted the regions, and deleting an
                        // element that no longer exists would fail, so only live elements are
                        // deleted.
                        if (this.m_filledRegions[i].IsValidObject)
                        {
                            m_doc.Delete(this.m_filledRegions[i].Id);
                        }
                    }
                    trans.Commit();
                }
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// 返回一个挑选的点
        /// </summary>
        /// <returns></returns>
        private XYZ GetPointFromRegion()
        {
            XYZ returnPoint = new XYZ();
            Options optionRegion = new Options();
            optionRegion.View = m_doc.ActiveView;
            optionRegion.IncludeNonVisibleObjects = true;
            optionRegion.ComputeReferences = true;
            // Needs at least one region; Execute only reaches here when Count > 0. The
            // view-specific geometry is used because filled regions are view elements.
            BoundingBoxXYZ box = this.m_filledRegions[0].get_Geometry(optionRegion).GetBoundingBox();
            returnPoint = (box.Min + box.Max) / 2;
            return returnPoint;
        }
        /// <summary>
        /// 创建楼板,判断
        /// </summary>
        /// <param name="point"></param>
        private bool CreatFloorByRoom(XYZ point)
        {
            using (Transaction trans = new Transaction(m_doc))
            {
                // Floors are placed on the level returned by this helper, not on the active view's
                // m_level.
                Level level = RevitTools.GetElementType<Level>(m_doc);
                trans.Start("生成楼板");
                //剪切墙，根据每面墙获取墙类型
                Walls walls = new Walls();
                //获取房间,创建楼板需要的四条边
                try
                {
                    // The helper returns the room's profile and, through walls, the walls bounding
                    // the room around the point. A null profile or an exception returns false
                    // before anything is committed.
                    List<CurveArray> profile = Tools.GetRoomWallCurveWithNoneDoor(m_app, out walls, m_doc, point);

                    if (profile == null)
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    return false;
                }

                // With no bounding walls, the regions are deleted and committed here so the
                // deletion persists, and the user is warned.
                if (walls.Count == 0)
                {
                    m_doc.Delete(m_filledRegions.Select(e => e.Id).ToList());
                    trans.Commit();
                    MessageBox.Show(
                        "当前选中边界没有墙类型",
                        CustomerConfigure.Information,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                //判断墙类型是否具有创建楼板的参数，按参数创建，并且按墙的类型进行分组，
                var wGroup = from w in walls
                             let wallType = RevitTools.GetElementType<WallType, BuiltInCategory>(m_doc, BuiltInCategory.OST_Walls, w.WallType.Name)
                             where wallType != null
                             let floorType = RevitTools.GetParameters(wallType, "类型命名规则字段").AsString()
                             let layer = RevitTools.GetParameters(wallType, "子墙生成楼板的层（0开始）").AsInteger()
                             let outType = Tools.GetWallId<FloorType, BuiltInCategory>(m_doc, BuiltInCategory.OST_Floors, floorType)
                             where outType != null
                             let doorFloor = w.GetDoorFloor(m_app, level, out walls)
                             where doorFloor != null
                             group new { wallType, walls, floorType, outType, doorFloor, layer }
                                 by floorType + wallType.Name;

                // The wGroup query is deferred, so its type lookups and GetDoorFloor calls run
                // during the foreach below, inside this try.
                try
                {
                    // Groups are keyed by floor type name plus wall type name, e.g. "F1" and
                    // "W200" give "F1W200". Walls without a matching wall type, floor type or door
                    // profile are dropped from the query.
                    foreach (var item in wGroup)
                    {
                        foreach (var info in item)
                        {
                            // The layer parameter gives the number of floors. A value of 2 builds
                            // floors from doorFloor[0] and doorFloor[1], so doorFloor must hold at
                            // least layer profiles.
                            for (int i = 0; i < info.layer; i++)
                            {
                                try
                                {
                                    Floor floor = m_doc.Create.NewFloor(info.doorFloor[i], info.outType, level, false);
                                    // NewFloor is already called with structural false, and this
                                    // also sets the "结构" parameter to 0.
                                    floor.LookupParameter("结构").Set(0);
                                }
                                catch (Exception ex)
                                {
                                    // A failure while creating a single floor returns false
                                    // straight away without committing.
                                    return false;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures elsewhere in the grouping loop are rolled back explicitly, so no
                    // partial floors are kept.
                    trans.RollBack();
                    return false;
                }
                trans.Commit();
            }
            return true;



        }
        /// <summary>
        /// 删除创建的元素，或者保存创建的元素
        /// </summary>
        /// <param name="isOver"></param>
        private void DeleteCreatEle(bool isOver)
        {
            // When isOver is false, every selected region is deleted, which needs an open
            // transaction. When it is true, nothing changes.
            if (!isOver)
            {
                m_doc.Delete(this.m_filledRegions.Select<FilledRegion, ElementId>(e => e.Id).ToList());
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// 获取墙的位置和墙的类型
        /// </summary>
        /// <returns></returns>
        private bool CaretWallsByBeam()
        {
            // Each beam is paired with each column, so 2 beams and 3 columns give up to 6 walls,
            // collected in m_wallsByBeams.
            foreach (var beam in m_beams)
            {
                foreach (var lZ in m_coloumns)
                {
                    try
                    {
                        double width;
                        // This call has to come before Line.CreateBound because it stores the
                        // current beam's vector in m_beamTranslation.
                        var beamCv = GetBeamLocationAndWidth(beam, out width);
                        LocationCurve lZCv = lZ.Location as LocationCurve;
                        // A column placed by point (a vertical column) starts at that point; a
                        // slanted one at the start of its curve.
                        XYZ dZ = lZ.Location is LocationPoint ? (lZ.Location as LocationPoint).Point : lZCv.Curve.GetEndPoint(0);
                        WallType type = GetWalltype(width, "常规 -");

                        try
                        {
                            // The wall runs from the column point along the beam vector. A beam
                            // from (0,0,0) to (20,0,0) and a column at (5,5,0) give a wall from
                            // (5,5,0) to (25,5,0).
                            var line = Line.CreateBound(dZ, dZ + m_beamTranslation);
                            Wall wall = Wall.Create(
                                m_doc,
                                line,
                                m_level.Id,
                                false);
                            wall.WallType = type;
                            m_wallsByBeams.Add(wall);
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other failure stops the whole run and returns false, but walls
                        // already created stay in the document and the list.
                        return false;
                    }
                }
            }
            return true;
        }

        private WallType GetWalltype(double width, string name)
        {
            // Widths must match exactly in internal units, and the first type whose name contains
            // the text wins. Returns null when none match.
            return m_wallTypes.Where(w => (w.Width == width) && w.Name.Contains(name)).ToList().FirstOrDefault();
        }

        private Curve GetBeamLocationAndWidth(FamilyInstance beam, out double width)
        {
            LocationCurve curveLocation = beam.Location as LocationCurve;
            XYZ location = curveLocation.Curve.GetEndPoint(0);
            // The beam's own vector, from its start to its end.
            m_beamTranslation = curveLocation.Curve.GetEndPoint(1) - location;
            Line l = Line.CreateUnbound(location, m_beamTranslation);
            // The width comes from the beam type's section width. The returned line is unbounded
            // through the beam start along the beam's direction.
            width = beam.Symbol.get_Parameter(BuiltInParameter.STRUCTURAL_SECTION_WIDTH).AsDouble();
            return l;
        }
    }
}
