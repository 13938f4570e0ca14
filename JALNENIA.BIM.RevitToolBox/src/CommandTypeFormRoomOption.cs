using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 无模式窗体的外部事件类型
    /// </summary>
    public enum EventHandleType
    {
        /// <summary>
        /// 调整房间高度
        /// </summary>
        RoomOption
    }

    /// <summary>
    /// 房间高度设置的无模式窗口：窗口关闭时，经外部事件把所选房间的上限标高、限制偏移和底部偏移设为窗口中的值
    /// </summary>
    public class CommandTypeFormRoomOption : IExternalEventHandler
    {
        private readonly EventHandleType m_type;
        private readonly List<Room> m_rooms;
        private readonly FormAdjustRoomHeight m_form;
        private readonly ExternalEvent m_event;
        private Level m_upperLevel;
        private double m_upperOffset;
        private double m_downOffset;

        public CommandTypeFormRoomOption(EventHandleType type, List<Element> rooms, Document doc, UIDocument uiDoc)
        {
            m_type = type;
            // Non-room elements are dropped. The same list is handed to RoomManager.SelectedRooms.
            m_rooms = rooms.OfType<Room>().ToList();
            RoomManager.SelectedRooms = m_rooms;
            m_form = new FormAdjustRoomHeight(doc, uiDoc);
            m_event = ExternalEvent.Create(this);
            // Closing the form is the only trigger. Values are copied from the form before Raise,
            // because Execute runs later in Revit's API context and works from these copies.
            m_form.FormClosing += (sender, e) =>
            {
                m_upperLevel = m_form.UpperLimitLevel;
                m_upperOffset = m_form.UpperLimitOffSet;
                m_downOffset = m_form.DownOffSet;
                m_event.Raise();
            };
        }

        public FormAdjustRoomHeight Form
        {
            get { return m_form; }
        }

        public void Show()
        {
            m_form.Show();
        }

        public void Execute(UIApplication app)
        {
            // Acts on the document that is active when the event runs.
            Document doc = app.ActiveUIDocument.Document;
            using (Transaction trans = new Transaction(doc, "调整房间高度"))
            {
                trans.Start();
                foreach (Room room in m_rooms)
                {
                    // All three parameters are set on every room in one transaction.
                    room.get_Parameter(BuiltInParameter.ROOM_UPPER_LEVEL).Set(m_upperLevel.Id);
                    room.get_Parameter(BuiltInParameter.ROOM_UPPER_OFFSET).Set(m_upperOffset);
                    room.get_Parameter(BuiltInParameter.ROOM_LOWER_OFFSET).Set(m_downOffset);
                }
                trans.Commit();
            }
        }

        public string GetName()
        {
            // The event name is the type name, for example RoomOption.
            return m_type.ToString();
        }
    }
}
