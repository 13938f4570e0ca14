/*
 * Holds one static, shared list of rooms that starts empty and can be read or replaced from
 * anywhere.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB.Architecture;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 当前调整高度的房间
    /// </summary>
    public static class RoomManager
    {
        public static List<Room> SelectedRooms { get; set; } = new List<Room>();
    }
}
