/*
 * Carries mouse and selection callbacks from the viewer's COM event interface into .NET. The COM
 * side calls a method on AxLzAutoDxfEventMulticaster. That method packs the arguments into the
 * matching event object and hands it, with the parent control as sender, to that control's RaiseOn
 * method. The five handler delegates give those events their .NET signatures. The multicaster
 * holds no state but its parent, so it must be built with the control that is to raise the events.
 */
namespace AxLzAutoDxfLib
{
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Arguments of a left button press, with key state flags and x, y stored exactly as the COM
    /// callback passed them and not converted.
    /// </summary>
    public class _DLzAutoDxfEvents_LButtonDownEvent
    {
        public int keyStateFlags;
        public int x;
        public int y;

        public _DLzAutoDxfEvents_LButtonDownEvent(int keyStateFlags, int x, int y)
        {
            this.keyStateFlags = keyStateFlags;
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Counts and group ID for the end of a selection, copied straight from the callback arguments.
    /// </summary>
    public class _DLzAutoDxfEvents_AfterEndSelectEvent
    {
        public int nSelectedCount;
        public int nLastSelecedGroupID;

        public _DLzAutoDxfEvents_AfterEndSelectEvent(int nSelectedCount, int nLastSelecedGroupID)
        {
            this.nSelectedCount = nSelectedCount;
            this.nLastSelecedGroupID = nLastSelecedGroupID;
        }
    }

    public class _DLzAutoDxfEvents_AfterStartSelectEvent
    {
        public int nSelectedCount;
        public int nLastSelecedGroupID;

        public _DLzAutoDxfEvents_AfterStartSelectEvent(int nSelectedCount, int nLastSelecedGroupID)
        {
            this.nSelectedCount = nSelectedCount;
            this.nLastSelecedGroupID = nLastSelecedGroupID;
        }
    }

    /// <summary>
    /// Same layout as the two selection classes above, but its field is spelled
    /// nLastSelectedGroupID, so handlers must use each class's own field name.
    /// </summary>
    public class _DLzAutoDxfEvents_AfterSelectChangedEvent
    {
        public int nSelectedCount;
        public int nLastSelectedGroupID;

        public _DLzAutoDxfEvents_AfterSelectChangedEvent(int nSelectedCount, int nLastSelectedGroupID)
        {
            this.nSelectedCount = nSelectedCount;
            this.nLastSelectedGroupID = nLastSelectedGroupID;
        }
    }

    /// <summary>
    /// Same fields as the press event but a separate type, so a handler for one cannot be attached
    /// to the other.
    /// </summary>
    public class _DLzAutoDxfEvents_LButtonDblClickEvent
    {
        public int keyStateFlags;
        public int x;
        public int y;

        public _DLzAutoDxfEvents_LButtonDblClickEvent(int keyStateFlags, int x, int y)
        {
            this.keyStateFlags = keyStateFlags;
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// What a click or drag does in the viewer (its DragMode); lzNoClick makes it display only.
    /// </summary>
    public enum ControlDragMode
    {
        lzNoClick = 0
    }

    /// <summary>
    /// Handlers receive the parent control as sender, because the multicaster passes it that way.
    /// </summary>
    public delegate void _DLzAutoDxfEvents_LButtonDownEventHandler(object sender, _DLzAutoDxfEvents_LButtonDownEvent e);
    public delegate void _DLzAutoDxfEvents_AfterEndSelectEventHandler(object sender, _DLzAutoDxfEvents_AfterEndSelectEvent e);
    public delegate void _DLzAutoDxfEvents_AfterStartSelectEventHandler(object sender, _DLzAutoDxfEvents_AfterStartSelectEvent e);
    public delegate void _DLzAutoDxfEvents_AfterSelectChangedEventHandler(object sender, _DLzAutoDxfEvents_AfterSelectChangedEvent e);
    public delegate void _DLzAutoDxfEvents_LButtonDblClickEventHandler(object sender, _DLzAutoDxfEvents_LButtonDblClickEvent e);


    /// <summary>
    /// ClassInterfaceType.None exposes no class interface, so COM sees this object only through
    /// _DLzAutoDxfEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxLzAutoDxfEventMulticaster : LzAutoDxfLib._DLzAutoDxfEvents
    {

        /// <summary>
        /// Control whose RaiseOn methods receive every event; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        private AxLzAutoDxf parent;

        public AxLzAutoDxfEventMulticaster(AxLzAutoDxf parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Each callback builds a fresh event object per call and passes the parent as both target
        /// and sender; since the methods are virtual, a subclass can override one to change what is
        /// raised.
        /// </summary>
        public virtual void LButtonDown(int keyStateFlags, int x, int y)
        {
            _DLzAutoDxfEvents_LButtonDownEvent e = new _DLzAutoDxfEvents_LButtonDownEvent(keyStateFlags, x, y);
            parent.RaiseOnLButtonDown(parent, e);
        }

        public virtual void AfterEndSelect(int nSelectedCount, int nLastSelecedGroupID)
        {
            _DLzAutoDxfEvents_AfterEndSelectEvent e = new _DLzAutoDxfEvents_AfterEndSelectEvent(nSelectedCount, nLastSelecedGroupID);
            parent.RaiseOnAfterEndSelect(parent, e);
        }

        public virtual void AfterStartSelect(int nSelectedCount, int nLastSelecedGroupID)
        {
            _DLzAutoDxfEvents_AfterStartSelectEvent e = new _DLzAutoDxfEvents_AfterStartSelectEvent(nSelectedCount, nLastSelecedGroupID);
            parent.RaiseOnAfterStartSelect(parent, e);
        }

        public virtual void AfterSelectChanged(int nSelectedCount, int nLastSelectedGroupID)
        {
            _DLzAutoDxfEvents_AfterSelectChangedEvent e = new _DLzAutoDxfEvents_AfterSelectChangedEvent(nSelectedCount, nLastSelectedGroupID);
            parent.RaiseOnAfterSelectChanged(parent, e);
        }

        public virtual void LButtonDblClick(int keyStateFlags, int x, int y)
        {
            _DLzAutoDxfEvents_LButtonDblClickEvent e = new _DLzAutoDxfEvents_LButtonDblClickEvent(keyStateFlags, x, y);
            parent.RaiseOnLButtonDblClick(parent, e);
        }

    }
}
