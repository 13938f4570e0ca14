using System;
using System.Runtime.InteropServices;
using LzAutoDxfLib;

namespace LzAutoDxfLib
{
  /// <summary>
  ///  Mouse button and modifier key flag values reported with mouse events.
  /// </summary>
  [Guid("15E67169-0A1D-480C-A7B8-4431DDB46626")]
  public enum KeyStateFlag
  {
    /// <summary>Use this variable to determine whether the Ctrl key is pressed.</summary>
    MK_CONTROL = 1,
    /// <summary>Use this variable to determine whether the primary mouse button is pressed.</summary>
    MK_LBUTTON = 2,
    /// <summary>Use this variable to determine whether the middle mouse button is pressed.</summary>
    MK_MBUTTON = 4,
    /// <summary>Use this variable to determine whether the secondary mouse button is pressed.</summary>
    MK_RBUTTON = 8,
    /// <summary>Use this variable to determine whether the Shift key is pressed.</summary>
    MK_SHIFT = 16,
  }
}

namespace LzAutoDxfLib
{

	// <summary>
	// pertains to the implementation of event sinks
	// </summary>
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class _DLzAutoDxfEvents_SinkHelper : _DLzAutoDxfEvents
	{
		/// <summary>
		/// Each sink starts with no handler and cookie 0. The provider sets exactly one delegate
		/// and the real cookie after Advise.
		/// </summary>
		internal _DLzAutoDxfEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_LButtonDownDelegate = null;
			m_AfterEndSelectDelegate = null;
			m_AfterStartSelectDelegate = null;
			m_AfterSelectChangedDelegate = null;
			m_LButtonDblClickDelegate = null;
		}
		#region _DLzAutoDxfEvents Members
		public _DLzAutoDxfEvents_LButtonDownEventHandler m_LButtonDownDelegate;
		public void LButtonDown(int a, int b, int c)
		{
			// A sink created for another event keeps this delegate null, so the event is silently
			// dropped here.
			if ( m_LButtonDownDelegate != null )
			{
				m_LButtonDownDelegate( a, b, c );
			}
		}
		public _DLzAutoDxfEvents_AfterEndSelectEventHandler m_AfterEndSelectDelegate;
		public void AfterEndSelect(int a, int b)
		{
			if ( m_AfterEndSelectDelegate != null )
			{
				m_AfterEndSelectDelegate( a, b );
			}
		}
		public _DLzAutoDxfEvents_AfterStartSelectEventHandler m_AfterStartSelectDelegate;
		public void AfterStartSelect(int a, int b)
		{
			if ( m_AfterStartSelectDelegate != null )
			{
				m_AfterStartSelectDelegate( a, b );
			}
		}
		public _DLzAutoDxfEvents_AfterSelectChangedEventHandler m_AfterSelectChangedDelegate;
		public void AfterSelectChanged(int a, int b)
		{
			if ( m_AfterSelectChangedDelegate != null )
			{
				m_AfterSelectChangedDelegate( a, b );
			}
		}
		public _DLzAutoDxfEvents_LButtonDblClickEventHandler m_LButtonDblClickDelegate;
		public void LButtonDblClick(int a, int b, int c)
		{
			if ( m_LButtonDblClickDelegate != null )
			{
				m_LButtonDblClickDelegate( a, b, c );
			}
		}
		/// <summary>
		/// Connection cookie returned by Advise, used by Unadvise.
		/// </summary>
		public int m_dwCookie;
		#endregion
	}

	/// <summary>
	/// provides event support through the connection point of the event source
	/// </summary>
	internal sealed class _DLzAutoDxfEvents_EventProvider : _DLzAutoDxfEvents_Event, IDisposable
	{
		public _DLzAutoDxfEvents_EventProvider(object outerInstance)
		{
			// The cast throws InvalidCastException if the source object is not a connection point
			// container. The lookup itself is deferred to Init.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(outerInstance); 
		}
		public void Dispose()
		{
			// Only finalization is suppressed here. Advised sinks stay connected until their
			// handlers are removed.
			System.GC.SuppressFinalize(this);
		}

		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			Guid guid = new Guid("46E59606-CF7D-46F9-B27B-2C7C08BFFB2F");

			// This asks the container for the connection point of the event interface identified
			// by the GUID above.
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			// The sink list is rebuilt only together with the connection point, so the two are
			// either both set or both null.
			m_aEventSinkHelpers = new System.Collections.ArrayList(); 
		}
		/// <summary>
		/// add event delegate to our delegate chain
		/// </summary>
		public void add_LButtonDown(_DLzAutoDxfEvents_LButtonDownEventHandler value)
		{
			// add and remove share the connection point and the sink list, so they are serialized
			// on this provider.
			lock(this)
			{
				// The connection point is looked up lazily, on the first add or on the first add
				// after everything was removed.
				if(m_ConnectionPoint == null) 
					Init(); 

				// create sink helper object
				_DLzAutoDxfEvents_SinkHelper sinkHelper = new _DLzAutoDxfEvents_SinkHelper();
			
				// advise event delegate
				Int32 cookie = 0; 
				// Each added handler gets its own sink and its own Advise connection. The
				// connection point calls every advised sink for every event, so one sink sees all
				// five events but forwards only the one it holds.
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				// The cookie is kept so that remove can Unadvise exactly this sink's connection.
				sinkHelper.m_dwCookie = cookie;

				sinkHelper.m_LButtonDownDelegate = value;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}
		/// <summary>
		/// remove event delegate from our delegate chain
		/// </summary>
		public void remove_LButtonDown(_DLzAutoDxfEvents_LButtonDownEventHandler value)
		{
			lock(this)
			{
				// A null list means nothing has been added since construction or since the last
				// removal released the connection point, so remove does nothing.
				if(m_aEventSinkHelpers != null) 
				{ 
					int helperCount = m_aEventSinkHelpers.Count; 
					for (int i = 0; i < helperCount; i++)  
					{ 
						_DLzAutoDxfEvents_SinkHelper s = (_DLzAutoDxfEvents_SinkHelper)m_aEventSinkHelpers[i]; 
						// Handlers are matched with delegate Equals. A handler that was never
						// added, or whose sink holds a different event, leaves the list and the
						// connection unchanged.
						if (s.m_LButtonDownDelegate != null &&  
							s.m_LButtonDownDelegate.Equals(value)) 
						{ 
							m_aEventSinkHelpers.RemoveAt(i); 
							m_ConnectionPoint.Unadvise(s.m_dwCookie); 
							// helperCount was read before RemoveAt, so a value of 1 means the list
							// is now empty. Releasing the connection point and nulling both fields
							// makes the next add call Init again.
							if (helperCount <= 1)  
							{ 
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint); 
								m_ConnectionPoint = null; 
								m_aEventSinkHelpers = null; 
							} 
							// Only the first matching sink is removed, so a handler added twice
							// needs two removes. Stopping here also keeps the loop from reading
							// past the list, which has just shrunk below helperCount.
							break; 
						} 
					} 
				} 
			} 
		} 
		/// <summary>
		/// add event delegate to our delegate chain
		/// </summary>
		public void add_AfterEndSelect(_DLzAutoDxfEvents_AfterEndSelectEventHandler value)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null) 
					Init(); 

				// create sink helper object
				_DLzAutoDxfEvents_SinkHelper sinkHelper = new _DLzAutoDxfEvents_SinkHelper();
			
				// advise event delegate
				Int32 cookie = 0; 
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;

				sinkHelper.m_AfterEndSelectDelegate = value;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}
		/// <summary>
		/// remove event delegate from our delegate chain
		/// </summary>
		public void remove_AfterEndSelect(_DLzAutoDxfEvents_AfterEndSelectEventHandler value)
		{
			lock(this)
			{
				if(m_aEventSinkHelpers != null) 
				{ 
					int helperCount = m_aEventSinkHelpers.Count; 
					for (int i = 0; i < helperCount; i++)  
					{ 
						_DLzAutoDxfEvents_SinkHelper s = (_DLzAutoDxfEvents_SinkHelper)m_aEventSinkHelpers[i]; 
						if (s.m_AfterEndSelectDelegate != null &&  
							s.m_AfterEndSelectDelegate.Equals(value)) 
						{ 
							m_aEventSinkHelpers.RemoveAt(i); 
							m_ConnectionPoint.Unadvise(s.m_dwCookie); 
							if (helperCount <= 1)  
							{ 
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint); 
								m_ConnectionPoint = null; 
								m_aEventSinkHelpers = null; 
							} 
							break; 
						} 
					} 
				} 
			} 
		} 
		/// <summary>
		/// add event delegate to our delegate chain
		/// </summary>
		public void add_AfterStartSelect(_DLzAutoDxfEvents_AfterStartSelectEventHandler value)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null) 
					Init(); 

				// create sink helper object
				_DLzAutoDxfEvents_SinkHelper sinkHelper = new _DLzAutoDxfEvents_SinkHelper();
			
				// advise event delegate
				Int32 cookie = 0; 
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;

				sinkHelper.m_AfterStartSelectDelegate = value;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}
		/// <summary>
		/// remove event delegate from our delegate chain
		/// </summary>
		public void remove_AfterStartSelect(_DLzAutoDxfEvents_AfterStartSelectEventHandler value)
		{
			lock(this)
			{
				if(m_aEventSinkHelpers != null) 
				{ 
					int helperCount = m_aEventSinkHelpers.Count; 
					for (int i = 0; i < helperCount; i++)  
					{ 
						_DLzAutoDxfEvents_SinkHelper s = (_DLzAutoDxfEvents_SinkHelper)m_aEventSinkHelpers[i]; 
						if (s.m_AfterStartSelectDelegate != null &&  
							s.m_AfterStartSelectDelegate.Equals(value)) 
						{ 
							m_aEventSinkHelpers.RemoveAt(i); 
							m_ConnectionPoint.Unadvise(s.m_dwCookie); 
							if (helperCount <= 1)  
							{ 
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint); 
								m_ConnectionPoint = null; 
								m_aEventSinkHelpers = null; 
							} 
							break; 
						} 
					} 
				} 
			} 
		} 
		/// <summary>
		/// add event delegate to our delegate chain
		/// </summary>
		public void add_AfterSelectChanged(_DLzAutoDxfEvents_AfterSelectChangedEventHandler value)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null) 
					Init(); 

				// create sink helper object
				_DLzAutoDxfEvents_SinkHelper sinkHelper = new _DLzAutoDxfEvents_SinkHelper();
			
				// advise event delegate
				Int32 cookie = 0; 
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;

				sinkHelper.m_AfterSelectChangedDelegate = value;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}
		/// <summary>
		/// remove event delegate from our delegate chain
		/// </summary>
		public void remove_AfterSelectChanged(_DLzAutoDxfEvents_AfterSelectChangedEventHandler value)
		{
			lock(this)
			{
				if(m_aEventSinkHelpers != null) 
				{ 
					int helperCount = m_aEventSinkHelpers.Count; 
					for (int i = 0; i < helperCount; i++)  
					{ 
						_DLzAutoDxfEvents_SinkHelper s = (_DLzAutoDxfEvents_SinkHelper)m_aEventSinkHelpers[i]; 
						if (s.m_AfterSelectChangedDelegate != null &&  
							s.m_AfterSelectChangedDelegate.Equals(value)) 
						{ 
							m_aEventSinkHelpers.RemoveAt(i); 
							m_ConnectionPoint.Unadvise(s.m_dwCookie); 
							if (helperCount <= 1)  
							{ 
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint); 
								m_ConnectionPoint = null; 
								m_aEventSinkHelpers = null; 
							} 
							break; 
						} 
					} 
				} 
			} 
		} 
		/// <summary>
		/// add event delegate to our delegate chain
		/// </summary>
		public void add_LButtonDblClick(_DLzAutoDxfEvents_LButtonDblClickEventHandler value)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null) 
					Init(); 

				// create sink helper object
				_DLzAutoDxfEvents_SinkHelper sinkHelper = new _DLzAutoDxfEvents_SinkHelper();
			
				// advise event delegate
				Int32 cookie = 0; 
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;

				sinkHelper.m_LButtonDblClickDelegate = value;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}
		/// <summary>
		/// remove event delegate from our delegate chain
		/// </summary>
		public void remove_LButtonDblClick(_DLzAutoDxfEvents_LButtonDblClickEventHandler value)
		{
			lock(this)
			{
				if(m_aEventSinkHelpers != null) 
				{ 
					int helperCount = m_aEventSinkHelpers.Count; 
					for (int i = 0; i < helperCount; i++)  
					{ 
						_DLzAutoDxfEvents_SinkHelper s = (_DLzAutoDxfEvents_SinkHelper)m_aEventSinkHelpers[i]; 
						if (s.m_LButtonDblClickDelegate != null &&  
							s.m_LButtonDblClickDelegate.Equals(value)) 
						{ 
							m_aEventSinkHelpers.RemoveAt(i); 
							m_ConnectionPoint.Unadvise(s.m_dwCookie); 
							if (helperCount <= 1)  
							{ 
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint); 
								m_ConnectionPoint = null; 
								m_aEventSinkHelpers = null; 
							} 
							break; 
						} 
					} 
				} 
			} 
		} 
		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		System.Collections.ArrayList m_aEventSinkHelpers;
	}

}
