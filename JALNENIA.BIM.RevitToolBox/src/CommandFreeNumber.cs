namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using JALNENIA.BIM.RevitCommonLib;

    /// <summary>
    /// 自由选择房间前往该房间自由号码编辑器面板
    /// </summary> 
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandFreeNumber : RevitCommandBase
    {
        /// <summary>
        /// Picks a face and finds the room that holds the picked point. It then creates
        /// or moves the free-number detail group at the room's center and selects that group.
        /// </summary>
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            UIApplication uiapp = commandData.Application;
            Document doc = uidoc.Document;

            Autodesk.Revit.DB.Reference r;
            XYZ roomPoint;

            try
            {
                // Any exception from picking, including pressing Esc, ends the command as
                // cancelled.
                r = uidoc.Selection.PickObject(ObjectType.Face, "请选取房间以进行自由号码的设置");
                roomPoint = r.GlobalPoint;
            }
            catch
            {                
                return Result.Cancelled;
            }

            Room room = GetRoomByPoint(doc, roomPoint);
            if (room == null)
            {
                return Result.Failed;
            }

            Autodesk.Revit.DB.Architecture.RoomTag tag = GetTagOfRoom(doc, room);

            XYZ loc = GetRoomCenterPoint(doc, room);//采用房间面积几何重心

            // look for a detail group called FreeNumberDetail

            if (!CheckFNVisibility(doc))
            {
                CreatFNDetailGroupInstance(doc, loc);                
            }else
            {
                RelocateFNDetailGroupInstance(doc, loc);
                
            }
            uidoc.Selection.SetElementIds(new List<ElementId> { GetFNDetailGroupInstance(doc).Id });

            string paraInfo = null;
            // The stored string is read only when the room has a valid entity of this schema.
            // Otherwise it stays null.
            if (room.GetEntity(Global.schemaRoom).IsValid())
            {
                paraInfo = room.GetEntity(Global.schemaRoom)
                    .Get<string>(Global.fieldRoom);
            }
            
            return Result.Succeeded;
        }


        /// <summary>get  a room from a point in the room</summary>
        private Room GetRoomByPoint(Document doc, XYZ roomPoint)
        {
            FilteredElementCollector roomCount = new FilteredElementCollector(doc);
            roomCount.OfCategory(BuiltInCategory.OST_Rooms);
            // A room matches when the picked point lies in it. With no match the result is null.
            Room room = roomCount.ToElements().OfType<Room>().Where(r => r.IsPointInRoom(roomPoint)).FirstOrDefault();

            return (room);
        }

        /// <summary>
        /// Returns rooms with the given name, a non-null number and zero area.
        /// </summary>
        private IList<Element> GetFiltedRooms(Document doc, string ruleString, bool caseSensitive)
        {
            FilteredElementCollector collector
            = new FilteredElementCollector(doc);

            IList<Element> roomList
              = collector
                .OfClass(typeof(SpatialElement))
                .WherePasses(new RoomFilter())
                .ToElements()
                .Cast<Room>().Where(r => null != r.Area && 0 < r.Area)
                .ToList<Element>();   // collect all rooms


            FilterRule paraRule = ParameterFilterRuleFactory
                .CreateEqualsRule(new ElementId(
                    (int)BuiltInParameter.ROOM_NAME),
                    ruleString, caseSensitive);

            ElementParameterFilter namefilter = new ElementParameterFilter(
              paraRule);

            IList<Element> findedroomList
              = collector
                .OfClass(typeof(SpatialElement))
                .WherePasses(namefilter)
                .ToElements()
                .Cast<Room>().Where(r => null != r.Number && 0 == r.Area)
                .ToList<Element>(); // get rooms named with selected name which area is 0

            return findedroomList;

        }

        /// <summary>
        /// Searches only elements that depend on the active view. A tag placed in another view is
        /// not found, and null is returned.
        /// </summary>
        private RoomTag GetTagOfRoom(Document doc, Room room)
        {
            ElementClassFilter familyInstanceFilter = new ElementClassFilter(typeof(FamilyInstance));
            ElementClassFilter roomTagFilter = new ElementClassFilter(typeof(RoomTag));

            LogicalOrFilter leFilter = new LogicalOrFilter(familyInstanceFilter, roomTagFilter);

            var llists = doc.ActiveView.
                              GetDependentElements(leFilter);

            List<FamilyInstance> familiesInInstances = new List<FamilyInstance>();
            List<RoomTag> roomTags = new List<RoomTag>();

            foreach (var item in llists)
            {
                if (doc.GetElement(item) is FamilyInstance)
                {
                    familiesInInstances.Add(doc.GetElement(item) as FamilyInstance);
                }
                if (doc.GetElement(item) is RoomTag)
                {
                    roomTags.Add(doc.GetElement(item) as RoomTag);
                }
            }
            // Returns the first tag whose tagged room is this room.
            return (from RoomTag t in roomTags where t.TaggedRoomId == room.Id select t).FirstOrDefault();
        }

        /// <summary>
        /// Returns the midpoint of the axis-aligned extents of the room's solid edges, or the
        /// origin for a null room. Edges spanning X 0..10 and Y 2..6 give X 5, Y 4.
        /// </summary>
        private XYZ GetRoomCenterPoint(Document m_doc, Room room)
        {
            XYZ returnPoint = XYZ.Zero;

            if (room != null)
            {
                Autodesk.Revit.DB.Options opt = Global.m_app.Create.NewGeometryOptions();
                opt.ComputeReferences = true;
                opt.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
                GeometryElement ge = room.get_Geometry(opt);
                XYZ max = new XYZ(double.MinValue, double.MinValue, double.MinValue);
                // A room with no qualifying solid keeps max = MinValue and min = MaxValue. Each
                // pair sums to 0, so the result is the origin.
                XYZ min = new XYZ(double.MaxValue, double.MaxValue, double.MaxValue);
                foreach (GeometryObject obj in ge)
                {
                    Solid s = obj as Solid;
                    if (s == null)
                        continue;
                    if (s.Faces.Size == 0 || s.Edges.Size == 0)
                        continue;
                    // Skips solids whose volume prints as exactly "0".
                    if ("" + s.Volume == "0")
                        continue;
                    foreach (Edge edge in s.Edges)
                    {
                        // Tessellated points include interior points of curves, so arcs widen the
                        // extents beyond their end points.
                        foreach (XYZ p in edge.Tessellate())
                        {
                            max = new XYZ(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
                            min = new XYZ(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
                        }
                    }
                }

                returnPoint = new XYZ((max.X + min.X) / 2, (max.Y + min.Y) / 2, (max.Z + min.Z) / 2);

            }
            return returnPoint;
        }

        /// <summary>自由号码详图组的组类型名</summary>
        private const string FNDetailGroupName = "FreeNumberDetail";

        /// <summary>当前视图中的自由号码详图组，没有时为null</summary>
        private Group GetFNDetailGroupInstance(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>()
                .FirstOrDefault(g => g.OwnerViewId == doc.ActiveView.Id && g.GroupType != null && g.GroupType.Name == FNDetailGroupName);
        }

        /// <summary>当前视图中是否已有自由号码详图组</summary>
        private bool CheckFNVisibility(Document doc)
        {
            return GetFNDetailGroupInstance(doc) != null;
        }

        /// <summary>在loc处以该处房间的编号建立文字，并组成自由号码详图组</summary>
        private void CreatFNDetailGroupInstance(Document doc, XYZ loc)
        {
            Room room = doc.GetRoomAtPoint(loc);
            using (Transaction trans = new Transaction(doc, "自由号码"))
            {
                trans.Start();
                ElementId typeId = new FilteredElementCollector(doc).OfClass(typeof(TextNoteType)).FirstElementId();
                TextNote note = TextNote.Create(doc, doc.ActiveView.Id, loc, room == null ? "" : room.Number, typeId);
                Group group = doc.Create.NewGroup(new List<ElementId> { note.Id });
                group.GroupType.Name = FNDetailGroupName;
                trans.Commit();
            }
        }

        /// <summary>把自由号码详图组移到loc</summary>
        private void RelocateFNDetailGroupInstance(Document doc, XYZ loc)
        {
            Group group = GetFNDetailGroupInstance(doc);
            using (Transaction trans = new Transaction(doc, "移动自由号码"))
            {
                trans.Start();
                foreach (ElementId id in group.GetMemberIds())
                {
                    TextNote note = doc.GetElement(id) as TextNote;
                    if (note != null)
                    {
                        ElementTransformUtils.MoveElement(doc, id, loc - note.Coord);
                    }
                }
                trans.Commit();
            }
        }
    }
}
