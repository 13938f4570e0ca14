/*
 * Declares the COM interop surface of a dispatch-based DXF control: the event interface that the
 * COM object calls back through, the coclass interface that managed code instantiates, one
 * delegate per event, and the key-state bit values passed with mouse events. Event calls arrive by
 * DispId on _DLzAutoDxfEvents, and the matching delegate types let managed handlers receive them
 * with the same arguments.
 */
namespace LzAutoDxfLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The COM object calls these methods through IDispatch by DispId, so each DispId must match
    /// the control's type library, while method names play no part in dispatch.
    /// </summary>
    [ComImport, Guid("46E59606-CF7D-46F9-B27B-2C7C08BFFB2F"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DLzAutoDxfEvents
    {
        /// <summary>
        /// X and Y are pixel coordinates, as the stdole aliases mark them, and KeyStateFlags is a
        /// bitwise combination of tagKeyStateFlag values.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void LButtonDown(int KeyStateFlags, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AfterEndSelect(int nSelectedCount, int nLastSelecedGroupID);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        void AfterStartSelect(int nSelectedCount, int nLastSelecedGroupID);
        /// <summary>
        /// Both arguments are plain integers: the current selection count and the group ID of the
        /// latest selection.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AfterSelectChanged(int nSelectedCount, int nLastSelectedGroupID);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        void LButtonDblClick(int KeyStateFlags, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    }

    /// <summary>
    /// The coclass interface: code asks for LzAutoDxf and the runtime creates LzAutoDxfClass.
    /// </summary>
    [ComImport, Guid("74AA65C7-5FAE-4E26-A3EC-DE56D6889B9E"), CoClass(typeof(LzAutoDxfClass))]
    public interface LzAutoDxf : _DLzAutoDxf, _DLzAutoDxfEvents_Event
    {
    }

    /// <summary>
    /// The managed event interface of the coclass. The events are added and removed through the
    /// add_X/remove_X methods of _DLzAutoDxfEvents_EventProvider, so it declares no members.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _DLzAutoDxfEvents_Event
    {
    }

    /// <summary>
    /// Each delegate's parameter list must stay identical to its matching event interface method,
    /// or the call arguments will not line up.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DLzAutoDxfEvents_AfterEndSelectEventHandler(int nSelectedCount, int nLastSelecedGroupID);

    [ComVisible(false)]
    public delegate void _DLzAutoDxfEvents_AfterSelectChangedEventHandler(int nSelectedCount, int nLastSelectedGroupID);

    [ComVisible(false)]
    public delegate void _DLzAutoDxfEvents_AfterStartSelectEventHandler(int nSelectedCount, int nLastSelecedGroupID);

    [ComVisible(false)]
    public delegate void _DLzAutoDxfEvents_LButtonDblClickEventHandler(int KeyStateFlags, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    [ComVisible(false)]
    public delegate void _DLzAutoDxfEvents_LButtonDownEventHandler(int KeyStateFlags, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

    /// <summary>
    /// Values are single bits meant to be combined, e.g. Ctrl plus left button gives 1 | 2 = 3;
    /// test one key with (KeyStateFlags &amp; (int)MK_SHIFT) != 0.
    /// </summary>
    public enum tagKeyStateFlag
    {
        MK_CONTROL = 1,
        MK_LBUTTON = 2,
        MK_MBUTTON = 4,
        MK_RBUTTON = 8,
        MK_SHIFT = 0x10
    }
}
