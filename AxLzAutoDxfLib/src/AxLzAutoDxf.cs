/*
 * Hosts an ActiveX drawing control inside Windows Forms and exposes its properties and methods as
 * virtual .NET members that forward one-to-one to the _DLzAutoDxf COM interface kept in the ocx
 * field. AxHost drives the lifecycle: AttachInterfaces fills ocx, CreateSink connects an
 * AxLzAutoDxfEventMulticaster through a connection-point cookie, and DetachSink disconnects it.
 * Every forwarding member tests ocx first, so calls reach the control only between attachment and
 * teardown, and the wrapper keeps no copy of any drawing state. Events raised by the control end
 * in the internal RaiseOn* methods, which fan them out to the public events. Three short overloads
 * fill in default text arguments and reach the control by reflection instead of a direct interface
 * call.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;


namespace AxLzAutoDxfLib
{
	
	
	/// <summary>
	/// This class is a Windows Forms host for the ActiveX control with the CLSID below. Every
	/// property and method checks that the COM interface has been attached before forwarding to it,
	/// and throws InvalidActiveXStateException when it has not, for example before the handle is
	/// created or after the control is disposed. LButtonDown is the event the designer opens by
	/// default.
	/// </summary>
	[DefaultEvent("LButtonDown"), System.Windows.Forms.AxHost.ClsidAttribute("{9f160d15-38a6-4b5c-b594-3536c128b9c7}"), DesignTimeVisible(true)]public class AxLzAutoDxf:System.Windows.Forms.AxHost
	{
		/// <summary>
		/// This field stays null until AttachInterfaces succeeds. All forwarding members test it
		/// with a reference comparison on object, which avoids any operator overload on the
		/// interface type.
		/// </summary>
		private LzAutoDxfLib._DLzAutoDxf ocx;
		
		/// <summary>
		/// Created in CreateSink with a reference to this wrapper, then handed to the
		/// ConnectionPointCookie as the sink object for the control's events. The internal RaiseOn*
		/// methods at the end of the class are the only members here that raise the public events.
		/// If the cookie constructor throws after this assignment, the field is set but no
		/// connection exists.
		/// </summary>
		private AxLzAutoDxfEventMulticaster eventMulticaster;
		/// <summary>
		/// The cookie holds the event connection between CreateSink and DetachSink. It is null if
		/// CreateSink failed.
		/// </summary>
		private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
		
		/// <summary>
		/// The GUID passed to the base constructor must equal the one in the ClsidAttribute above.
		/// AxHost uses it to create the control.
		/// </summary>
		public AxLzAutoDxf():base("9f160d15-38a6-4b5c-b594-3536c128b9c7")
		{
			// AboutBox throws if it is invoked before the control is attached.
			SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(AboutBox));
		}
		
		/// <summary>
		/// Properties marked Hidden are not written into designer code. Their values live only
		/// inside the live control and must be set at run time, after the handle exists.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(1)]public virtual int CurrView
		{
			// Each read is a COM call to the control. Nothing is cached in the wrapper, so the
			// value is whatever the control holds at that moment, including changes the control
			// made itself.
			get
			{
				// ocx is null until AttachInterfaces assigns it, and it stays null if that cast
				// failed. This test is what turns early or late access into a managed exception.
				if ((object)ocx == null)
				{
					// PropertyGet marks the failed access as a read. The setter below passes
					// PropertySet with the same name, so a caller can tell which direction was
					// attempted.
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrView", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// An exception raised inside the control is not caught here. It reaches the caller
				// as the interop layer throws it.
				return ocx.CurrView;
			}
			// Writing before attachment throws rather than being queued. No value is stored in the
			// wrapper to be applied once the control exists.
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrView", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				// The int goes through unchanged. The wrapper does no range check, so any limits
				// belong to the control.
				ocx.CurrView = value;
			}
		}
		
		/// <summary>
		/// Uses the same guarded pass-through as CurrView, under DispId 2. Each get and each set is
		/// one COM call.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(2)]public virtual int CurrDraw
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrDraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// A get issued right after a set can return a different value if the control
				// adjusts what it was given. The wrapper returns whatever the control reports.
				return ocx.CurrDraw;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrDraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.CurrDraw = value;
			}
		}
		
		/// <summary>
		/// Typed int, not bool, so callers pass numbers. Which values the control accepts is not
		/// checked here.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(6)]public virtual int ThreeDimension
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ThreeDimension", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.ThreeDimension;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ThreeDimension", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				// A value of 0 or any other int is forwarded as given.
				ocx.ThreeDimension = value;
			}
		}
		
		/// <summary>
		/// First of a long run of float properties. Each passes a single-precision value straight
		/// through, so a double from the caller needs an explicit cast before assignment.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(8)]public virtual float BiLiScale
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BiLiScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// The getter returns the control's current float unchanged, so no rounding or unit
				// conversion happens in the wrapper.
				return ocx.BiLiScale;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BiLiScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BiLiScale = value;
			}
		}
		/// <summary>
		/// DispId 10 is unused between this property and BreakLineAng2, and 3, 4, 5 and 7 are
		/// unused earlier. Each id must stay exactly as declared, because the attribute ties the
		/// member to the control's dispatch id.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(9)]public virtual float BreakLineAng1
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BreakLineAng1", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.BreakLineAng1;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BreakLineAng1", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				// The float is forwarded as given. Negative values and values beyond a full turn
				// are not normalized by the wrapper.
				ocx.BreakLineAng1 = value;
			}
		}
		
		/// <summary>
		/// Carries DispId 11 and forwards through the same guarded get and set as BreakLineAng1.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(11)]public virtual float BreakLineAng2
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BreakLineAng2", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.BreakLineAng2;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BreakLineAng2", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BreakLineAng2 = value;
			}
		}
		
		/// <summary>
		/// BaseX0 and BaseY0 are separate properties, so setting both takes two COM calls. Between
		/// them the control holds the new X with the old Y.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(12)]public virtual float BaseX0
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BaseX0", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.BaseX0;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BaseX0", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				// Only this one coordinate is written. BaseY0 is left untouched.
				ocx.BaseX0 = value;
			}
		}
		
		/// <summary>
		/// Pairs with BaseX0 and carries DispId 13.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(13)]public virtual float BaseY0
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BaseY0", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.BaseY0;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BaseY0", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BaseY0 = value;
			}
		}
		
		/// <summary>
		/// A float passed through. Zero or negative values are not rejected by the wrapper.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(14)]public virtual float SteelCircleDiaF
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SteelCircleDiaF", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.SteelCircleDiaF;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SteelCircleDiaF", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.SteelCircleDiaF = value;
			}
		}
		
		/// <summary>
		/// DispId 15. The read and the write each reach the control through one COM call.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(15)]public virtual float AxisCircleDia
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AxisCircleDia", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.AxisCircleDia;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AxisCircleDia", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.AxisCircleDia = value;
			}
		}
		
		/// <summary>
		/// Forwarded like the other float properties, with no conversion.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(16)]public virtual float DotSteelDia
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DotSteelDia", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.DotSteelDia;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DotSteelDia", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.DotSteelDia = value;
			}
		}
		
		/// <summary>
		/// LineHookLen and CurveHookLen are independent properties. Setting one does not change the
		/// other on this side.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(17)]public virtual float LineHookLen
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineHookLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.LineHookLen;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineHookLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.LineHookLen = value;
			}
		}
		
		/// <summary>
		/// DispId 18. The value passes straight to the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(18)]public virtual float CurveHookLen
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurveHookLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.CurveHookLen;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurveHookLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.CurveHookLen = value;
			}
		}
		
		/// <summary>
		/// CurveHookDia is separate from CurveHookLen, so each needs its own assignment.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(19)]public virtual float CurveHookDia
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurveHookDia", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.CurveHookDia;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurveHookDia", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.CurveHookDia = value;
			}
		}
		
		/// <summary>
		/// Forwarded without validation. A zero length reaches the control as zero.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(20)]public virtual float BenderTicLen
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BenderTicLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.BenderTicLen;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BenderTicLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BenderTicLen = value;
			}
		}
		
		/// <summary>
		/// DispId 21. Read and written through the guarded pattern used for every property here.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(21)]public virtual float StrainSteelDia
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StrainSteelDia", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.StrainSteelDia;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StrainSteelDia", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.StrainSteelDia = value;
			}
		}
		
		/// <summary>
		/// BreakLineTic and BreakLineHig are separate floats, each with its own COM call.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(22)]public virtual float BreakLineTic
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BreakLineTic", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.BreakLineTic;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BreakLineTic", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BreakLineTic = value;
			}
		}
		
		/// <summary>
		/// DispId 23. No relation to BreakLineTic is enforced in the wrapper.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(23)]public virtual float BreakLineHig
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BreakLineHig", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.BreakLineHig;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BreakLineHig", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BreakLineHig = value;
			}
		}
		
		/// <summary>
		/// SectionLineLen and SectionLineOff are set independently, and the wrapper does not check
		/// them against each other.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(24)]public virtual float SectionLineLen
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SectionLineLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.SectionLineLen;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SectionLineLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.SectionLineLen = value;
			}
		}
		
		/// <summary>
		/// DispId 25. The float is forwarded unchanged.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(25)]public virtual float SectionLineOff
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SectionLineOff", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.SectionLineOff;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SectionLineOff", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.SectionLineOff = value;
			}
		}
		
		/// <summary>
		/// WaveLineLen and WaveLineHig follow the same pairing as the section-line pair: two
		/// properties and two calls.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(26)]public virtual float WaveLineLen
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WaveLineLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.WaveLineLen;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WaveLineLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.WaveLineLen = value;
			}
		}
		
		/// <summary>
		/// DispId 27. Passed straight through.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(27)]public virtual float WaveLineHig
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WaveLineHig", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.WaveLineHig;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WaveLineHig", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.WaveLineHig = value;
			}
		}
		
		/// <summary>
		/// LevelMarkHig and LevelMarkLen are separate members, with DispIds 28 and 29.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(28)]public virtual float LevelMarkHig
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LevelMarkHig", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.LevelMarkHig;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LevelMarkHig", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.LevelMarkHig = value;
			}
		}
		
		/// <summary>
		/// Forwarded like LevelMarkHig. Neither value is derived from the other here.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(29)]public virtual float LevelMarkLen
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LevelMarkLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.LevelMarkLen;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LevelMarkLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.LevelMarkLen = value;
			}
		}
		
		/// <summary>
		/// DispId 30. A negative gap is forwarded as given.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(30)]public virtual float GapTextToLine
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GapTextToLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.GapTextToLine;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GapTextToLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.GapTextToLine = value;
			}
		}
		
		/// <summary>
		/// DispId 31 is the last id before the jump to 35. Ids 32 to 34 are unused in this class.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(31)]public virtual float DimLimitLen
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimLimitLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.DimLimitLen;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimLimitLen", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.DimLimitLen = value;
			}
		}
		
		/// <summary>
		/// DispId 35. The float goes to the control without conversion.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(35)]public virtual float LevelTxtHight
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LevelTxtHight", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.LevelTxtHight;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LevelTxtHight", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.LevelTxtHight = value;
			}
		}
		
		/// <summary>
		/// DispId 36. Ids 37 and 38 are unused before TextHightScale.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(36)]public virtual float LeaderTxtHight
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LeaderTxtHight", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.LeaderTxtHight;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LeaderTxtHight", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.LeaderTxtHight = value;
			}
		}
		
		/// <summary>
		/// TextHightScale, LineWidthScale and DimensionScale are three separate floats with DispIds
		/// 39, 40 and 41. Setting one does not touch the others in the wrapper.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(39)]public virtual float TextHightScale
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextHightScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.TextHightScale;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TextHightScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.TextHightScale = value;
			}
		}
		
		/// <summary>
		/// Forwarded unchanged. A scale of zero is not rejected here.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(40)]public virtual float LineWidthScale
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineWidthScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.LineWidthScale;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineWidthScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.LineWidthScale = value;
			}
		}
		
		/// <summary>
		/// DispId 41 is the last in the contiguous float run. The next property jumps to 132.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(41)]public virtual float DimensionScale
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimensionScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.DimensionScale;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DimensionScale", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.DimensionScale = value;
			}
		}
		/// <summary>
		/// The control stores this as an OLE color (a UInt32), so it is converted to and from
		/// System.Drawing.Color on every get and set.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(132), ComAliasName("System.UInt32")]public virtual System.Drawing.Color bgColor
		{
			// The raw value from the control is the unsigned OLE form, and it is converted to a
			// Color on every read, so two reads return equal but separate Color values.
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("bgColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// OLE colors store red in the low byte, so 0x000000FF read from the control
				// becomes pure red, and 0x00FF0000 becomes pure blue.
				return System.Windows.Forms.AxHost.GetColorFromOleColor(ocx.bgColor);
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("bgColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				// The reverse conversion turns Color.Red back into 0x000000FF before it reaches
				// the control. The alpha channel of value does not survive, because the OLE form
				// has no alpha.
				ocx.bgColor = System.Windows.Forms.AxHost.GetOleColorFromColor(value);
			}
		}
		
		/// <summary>
		/// DispId 134. An int mode passed straight through. Which values are valid is decided by
		/// the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(134)]public virtual int SelectMode
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.SelectMode;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.SelectMode = value;
			}
		}
		
		/// <summary>
		/// SelectGroup and CurrGroupID are separate ints, and the wrapper does not keep them in
		/// step.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(135)]public virtual int SelectGroup
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectGroup", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.SelectGroup;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SelectGroup", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.SelectGroup = value;
			}
		}
		
		/// <summary>
		/// Group ids here, and those returned by GetSelectedGroupID, are plain ints that the
		/// wrapper never interprets.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(136)]public virtual int CurrGroupID
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrGroupID", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.CurrGroupID;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrGroupID", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.CurrGroupID = value;
			}
		}
		
		/// <summary>
		/// The control stores this as an int, and the wrapper presents it as the ControlDragMode
		/// enum.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(141)]public virtual ControlDragMode DragMode
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DragMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// The enum cast does not check that the int is a defined member. An unexpected
				// value from the control comes back as an unnamed enum value, not as an error.
				return (ControlDragMode)ocx.DragMode;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DragMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				// The enum's underlying number is sent unchanged, so the enum's numeric values
				// must match what the control expects.
				ocx.DragMode = (int)value;
			}
		}
		
		/// <summary>
		/// DispId 142. bool on this side, with any conversion to the COM boolean type left to the
		/// interop layer.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(142)]public virtual bool AutoRedraw
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AutoRedraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				// Returns the control's current flag. Nothing is remembered from earlier sets.
				return ocx.AutoRedraw;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AutoRedraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.AutoRedraw = value;
			}
		}
		
		/// <summary>
		/// Exposed as bool under DispId 143 and forwarded through the same guarded get and set as
		/// the other properties.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(143)]public virtual bool axlzView1
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("axlzView1", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.axlzView1;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("axlzView1", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.axlzView1 = value;
			}
		}
		
		/// <summary>
		/// Unlike bgColor, this is a raw int with no OLE color conversion. The caller supplies
		/// whatever encoding the control expects.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(144)]public virtual int BkColor16
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BkColor16", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.BkColor16;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BkColor16", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.BkColor16 = value;
			}
		}
		
		/// <summary>
		/// Also a raw int. PenColor16 and BkColor16 are independent, and neither is linked to
		/// bgColor in the wrapper.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(145)]public virtual int PenColor16
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PenColor16", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.PenColor16;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PenColor16", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.PenColor16 = value;
			}
		}
		
		/// <summary>
		/// DispId 146. A bool forwarded unchanged.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(146)]public virtual bool DragShowMode
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DragShowMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.DragShowMode;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DragShowMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.DragShowMode = value;
			}
		}
		
		/// <summary>
		/// Writing Selected goes only to the control. It does not raise AfterSelectChanged from the
		/// wrapper; any such event would come from the control through the sink.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(147)]public virtual bool Selected
		{
			get
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Selected", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
				}
				return ocx.Selected;
			}
			set
			{
				if ((object)ocx == null)
				{
					throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Selected", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
				}
				ocx.Selected = value;
			}
		}
		
		/// <summary>
		/// Raised with LButtonDown, for callers that only need to know the viewer was pressed.
		/// </summary>
		public event EventHandler OnMouseDown;
		
		/// <summary>
		/// Raised by RaiseOnLButtonDown with the event object that method receives, before
		/// OnMouseDown fires.
		/// </summary>
		public event _DLzAutoDxfEvents_LButtonDownEventHandler LButtonDown;
		
		/// <summary>
		/// Raised only by RaiseOnAfterEndSelect, and only while the sink connection from CreateSink
		/// is active.
		/// </summary>
		public event _DLzAutoDxfEvents_AfterEndSelectEventHandler AfterEndSelect;
		
		/// <summary>
		/// Raised only by RaiseOnAfterStartSelect, with sender and args passed through unchanged.
		/// </summary>
		public event _DLzAutoDxfEvents_AfterStartSelectEventHandler AfterStartSelect;
		
		/// <summary>
		/// Raised only by RaiseOnAfterSelectChanged. The wrapper adds nothing to the args.
		/// </summary>
		public event _DLzAutoDxfEvents_AfterSelectChangedEventHandler AfterSelectChanged;
		
		/// <summary>
		/// Raised only by RaiseOnLButtonDblClick. A double click does not also raise OnMouseDown
		/// from the wrapper.
		/// </summary>
		public event _DLzAutoDxfEvents_LButtonDblClickEventHandler LButtonDblClick;
		/// <summary>
		/// Every drawing and dimension method returns the control's own int result unchanged, and
		/// this wrapper never interprets it. Parameters typed as Object are passed to COM as
		/// VARIANTs, so callers supply arrays the control can marshal, and the count parameters
		/// such as nPoint, nSeg and nDis must agree with those arrays' lengths.
		/// </summary>
		public virtual int LzSlabSteel(int dia, float x0, float y0, float x1, float y1, float len, int nHook, string strText, int nHao)
		{
			// This check is the same in every method. The ActiveXInvokeKind is MethodInvoke rather
			// than a property access.
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzSlabSteel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Arguments go to the control in declared order. dia, nHook and nHao are not
			// validated, and strText may be any string, including an empty one.
			int _retval = ocx.LzSlabSteel(dia, x0, y0, x1, y1, len, nHook, strText, nHao);
			return _retval;
		}
		public virtual int LzSlabSteelDim(float x0, float y0, float angle, string strText, int nHao)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzSlabSteelDim", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Five values forwarded as given. The angle is not normalized.
			int _retval = ocx.LzSlabSteelDim(x0, y0, angle, strText, nHao);
			return _retval;
		}
		public virtual int LzStrainSteel(float x0, float y0, float x1, float y1, short bFlag)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzStrainSteel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// bFlag is a short, so callers pass a number rather than a bool. What each value means
			// is decided by the control.
			int _retval = ocx.LzStrainSteel(x0, y0, x1, y1, bFlag);
			return _retval;
		}
		public virtual int LzLeaderDim(float x0, float y0, float para1, float para2, float length, float angle, string strText, string szTxtPos, short bPolar)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzLeaderDim", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// szTxtPos is a string passed through unparsed. The same "TC" value the reflection
			// overloads use elsewhere is one example of a position string.
			int _retval = ocx.LzLeaderDim(x0, y0, para1, para2, length, angle, strText, szTxtPos, bPolar);
			return _retval;
		}
		public virtual int LzLeaderSteelDimA(float x0, float y0, float para1, float para2, float length, float angle, string strText, string szTxtPos, int nHao, short bPolar)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzLeaderSteelDimA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Adds nHao to the LzLeaderDim argument list and otherwise forwards the same values in
			// the same order.
			int _retval = ocx.LzLeaderSteelDimA(x0, y0, para1, para2, length, angle, strText, szTxtPos, nHao, bPolar);
			return _retval;
		}
		public virtual int LzLeaderSteelDimB(float x0, float y0, float para1, float para2, float length, float angle, int nDis, System.Object dis, string strText, string szTxtPos, int nHao, short bPara, short bPolar)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzLeaderSteelDimB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nDis is sent together with the dis object and is not compared with dis's length
			// here, so the two must agree when they reach the control.
			int _retval = ocx.LzLeaderSteelDimB(x0, y0, para1, para2, length, angle, nDis, dis, strText, szTxtPos, nHao, bPara, bPolar);
			return _retval;
		}
		public virtual int LzLeaderSteelDimC(float x0, float y0, float para1, float para2, float length, float angle, int nPoint, System.Object xi, System.Object yi, string strText, string szTxtPos, int nHao, short bPara, short bPolar)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzLeaderSteelDimC", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nPoint and the xi and yi objects travel together. For three points, nPoint is 3 and
			// each object holds three entries, and the wrapper checks neither.
			int _retval = ocx.LzLeaderSteelDimC(x0, y0, para1, para2, length, angle, nPoint, xi, yi, strText, szTxtPos, nHao, bPara, bPolar);
			return _retval;
		}
		public virtual int LzBreakLine(float x0, float y0, float x1, float y1)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzBreakLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Four floats forwarded unchanged. Equal start and end points are not rejected here.
			int _retval = ocx.LzBreakLine(x0, y0, x1, y1);
			return _retval;
		}
		public virtual int LzWaveLine(float x0, float y0, float x1, float y1)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzWaveLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Same argument shape as LzBreakLine, forwarded the same way.
			int _retval = ocx.LzWaveLine(x0, y0, x1, y1);
			return _retval;
		}
		public virtual int LzSectionLine(float x0, float y0, float x1, float y1, string strText, short bDown, short bPara)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzSectionLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// bDown and bPara are short flags passed as numbers. strText is forwarded as given.
			int _retval = ocx.LzSectionLine(x0, y0, x1, y1, strText, bDown, bPara);
			return _retval;
		}
		public virtual int LzHorizonLine(float x0, float y0, float x1, float y1, float fHight)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzHorizonLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// fHight is forwarded as the fifth argument with no conversion.
			int _retval = ocx.LzHorizonLine(x0, y0, x1, y1, fHight);
			return _retval;
		}
		public virtual int LzLevelMark(float x0, float y0, float fLevel, float angle, short bLeft, short bDown, string szTxtPos)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzLevelMark", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// bLeft and bDown are independent short flags. All four combinations of 0 and 1 reach
			// the control as given.
			int _retval = ocx.LzLevelMark(x0, y0, fLevel, angle, bLeft, bDown, szTxtPos);
			return _retval;
		}
		public virtual int LzDrawingName(float x0, float y0, string strText, short bBiLi, string szBiLiPos)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzDrawingName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// bBiLi is a short flag, and szBiLiPos is a string passed unparsed.
			int _retval = ocx.LzDrawingName(x0, y0, strText, bBiLi, szBiLiPos);
			return _retval;
		}
		public virtual int InsertDxf3D(int fromDxf, int toDxf, System.Object moveXYZ, System.Object rotXYZ, System.Object scaleXYZ)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsertDxf3D", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// moveXYZ, rotXYZ and scaleXYZ go to COM as VARIANTs. The wrapper does not check that
			// each holds three values.
			int _retval = ocx.InsertDxf3D(fromDxf, toDxf, moveXYZ, rotXYZ, scaleXYZ);
			return _retval;
		}
		public virtual int WriteDxf(string fileName)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WriteDxf", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// fileName is passed as given. The wrapper neither resolves a relative path nor checks
			// that the folder exists, and the int result is returned uninterpreted.
			int _retval = ocx.WriteDxf(fileName);
			return _retval;
		}
		public virtual int LzHatch(int size_Bound, System.Object boundX, System.Object boundY, System.Object boundBulge, string patFilePath, string patName, float patAng, float patScale, short patIsDouble, short isAssociative, int hatchStyle)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzHatch", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// size_Bound is passed alongside the three boundary objects and is not compared with
			// their lengths. The pattern file path and name are forwarded unchanged.
			int _retval = ocx.LzHatch(size_Bound, boundX, boundY, boundBulge, patFilePath, patName, patAng, patScale, patIsDouble, isAssociative, hatchStyle);
			return _retval;
		}
		public virtual int ZoomAll()
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ZoomAll", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Returns the control's int. The wrapper does not redraw or refresh anything itself.
			int _retval = ocx.ZoomAll();
			return _retval;
		}
		public virtual int ClearView()
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClearView", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// This is the call ReleaseResource also makes, but here the int result is returned to
			// the caller.
			int _retval = ocx.ClearView();
			return _retval;
		}
		public virtual int UpdateView()
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UpdateView", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Forwarded with no arguments. Any repaint is up to the control.
			int _retval = ocx.UpdateView();
			return _retval;
		}
		public virtual int Add_LTypeA(string name, string sample, int numLine_One_Circle, float len_One_Circle, System.Object len_i)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Add_LTypeA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// numLine_One_Circle and len_i are sent together unchanged. Their agreement is not
			// checked here.
			int _retval = ocx.Add_LTypeA(name, sample, numLine_One_Circle, len_One_Circle, len_i);
			return _retval;
		}
		public virtual int Add_LTypeB(string fnName, string name)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Add_LTypeB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Two strings forwarded as given. Neither is checked for being empty.
			int _retval = ocx.Add_LTypeB(fnName, name);
			return _retval;
		}
		public virtual int Add_Layer(string name, int color, string lType)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Add_Layer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// color is a plain int, not a System.Drawing.Color, so no OLE conversion happens as it
			// does for bgColor.
			int _retval = ocx.Add_Layer(name, color, lType);
			return _retval;
		}
		public virtual int Add_STyle(string name, string file_S, string file_L, float hight, float w_H)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Add_STyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// file_S and file_L are passed unchanged, and the wrapper does not check that they
			// exist.
			int _retval = ocx.Add_STyle(name, file_S, file_L, hight, w_H);
			return _retval;
		}
		public virtual int Add_TrueType_STyle(string name, string fontName, float hight, float w_H)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Add_TrueType_STyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// fontName is forwarded as a string. The font is not looked up on this side.
			int _retval = ocx.Add_TrueType_STyle(name, fontName, hight, w_H);
			return _retval;
		}
		public virtual int GetSelectedGroupID(int nIndex)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSelectedGroupID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nIndex is passed unchanged. The wrapper does not compare it with GetSelectedCount,
			// so range checks are left to the control.
			int _retval = ocx.GetSelectedGroupID(nIndex);
			return _retval;
		}
		public virtual int GetSelectedCount()
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSelectedCount", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Read live on each call. The count can change between this call and a later
			// GetSelectedGroupID call if the selection changes.
			int _retval = ocx.GetSelectedCount();
			return _retval;
		}
		public virtual void  ClearSelectList()
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClearSelectList", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Returns nothing. Unlike ReleaseResource, it leaves the view's drawing in place.
			ocx.ClearSelectList();
		}
		/// <summary>
		/// Releases what the viewer holds before the control is disposed: the selection list and
		/// the drawing of the current view.
		/// </summary>
		public virtual void ReleaseResource()
		{
			// The guard runs once here, and the two control calls below use ocx directly rather
			// than the public wrappers, so no second check happens.
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReleaseResource", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The selection list is cleared first, then the view.
			ocx.ClearSelectList();
			// ClearView's int result is discarded here, unlike the public ClearView wrapper, which
			// returns it.
			ocx.ClearView();
		}
		public virtual int LzAxisLineEx(float x0, float y0, float para1, float para2, string strText, short bPolar, short bZhouFuStart, short bZhouFuEnd)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzAxisLineEx", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// bZhouFuStart and bZhouFuEnd are separate short flags, where LzAxisLine takes a
			// single bZhouFu.
			int _retval = ocx.LzAxisLineEx(x0, y0, para1, para2, strText, bPolar, bZhouFuStart, bZhouFuEnd);
			return _retval;
		}
		public virtual int LzAngularDimA(float xc, float yc, float angle1, float angle2, float radius1, float radius2)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzAngularDimA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			
			// This overload supplies "TC" as the text position and an empty string as the
			// dimension text, then calls the eight-argument LzAngularDimA on the control through
			// reflection, so its result matches calling that overload with those two values.
			object[] Obj = new object[]{xc, yc, angle1, angle2, radius1, radius2, "TC", ""};
			// The method is resolved on the interface type, and Invoke then calls it on ocx, which
			// the cast in AttachInterfaces has already shown implements that interface.
			System.Type Type = typeof(LzAutoDxfLib._DLzAutoDxf);
			// The method is looked up by name on the _DLzAutoDxf interface type, so a rename of
			// that member in the interop assembly shows up only at run time, as a null MethodInfo,
			// not at compile time.
			System.Reflection.MethodInfo MethodInfo = Type.GetMethod(""+'L'+'z'+'A'+'n'+'g'+'u'+'l'+'a'+'r'+'D'+'i'+'m'+'A');
			// MethodInfo.Invoke wraps any exception thrown by the control in a
			// TargetInvocationException, unlike the direct calls in the other wrappers. The boxed
			// result is unboxed to int, so the interop method must return int.
			int result = (int) MethodInfo.Invoke((System.Object) ocx, Obj);
			
			// For example, LzAngularDimA(0, 0, 0, 90, 10, 12) builds {0f, 0f, 0f, 90f, 10f, 12f,
			// "TC", ""} and returns what the eight-argument overload would return for those
			// values.
			return result;
		}
		/// <summary>
		/// This overload calls the control directly, so exceptions propagate unwrapped.
		/// </summary>
		public virtual int LzAngularDimA(float xc, float yc, float angle1, float angle2, float radius1, float radius2, string szTxtPos, string strDimText)
		{
			// Same guard and same exception name as the short overload, so a failure message does
			// not show which overload was called.
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzAngularDimA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// szTxtPos and strDimText come from the caller here instead of the "TC" and ""
			// defaults.
			int _retval = ocx.LzAngularDimA(xc, yc, angle1, angle2, radius1, radius2, szTxtPos, strDimText);
			return _retval;
		}
		public virtual int LzAngularDimB(float xc, float yc, float angle1, int nSeg, object angle2, float radius1, float radius2)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzAngularDimB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			
			// This overload passes "TC" and an empty dimension text to the nine-argument
			// LzAngularDimB through reflection. The argument order in this array must match that
			// method's parameter order exactly.
			object[] Obj = new object[]{xc, yc, angle1, nSeg, angle2, radius1, radius2, "TC", ""};
			// The nine-element array holds the seven caller values followed by "TC" and "". angle2
			// is passed as the same object the caller gave, with no copy.
			System.Type Type = typeof(LzAutoDxfLib._DLzAutoDxf);
			// The lookup is by name only, so the interop interface must expose exactly one public
			// method with this name for GetMethod to resolve it.
			System.Reflection.MethodInfo MethodInfo = Type.GetMethod(""+'L'+'z'+'A'+'n'+'g'+'u'+'l'+'a'+'r'+'D'+'i'+'m'+'B');
			// Exceptions raised by the control arrive wrapped in a TargetInvocationException here.
			int result = (int) MethodInfo.Invoke( (System.Object) ocx, Obj);
			// Returns the unboxed int from the control unchanged.
			return result;
		}
		public virtual int LzAngularDimB(float xc, float yc, float angle1, int nSeg, object angle2, float radius1, float radius2, string szTxtPos, string strDimText)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzAngularDimB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nSeg and the angle2 object travel together, so the count must match the number of
			// entries angle2 holds.
			int _retval = ocx.LzAngularDimB(xc, yc, angle1, nSeg, angle2, radius1, radius2, szTxtPos, strDimText);
			return _retval;
		}
		public virtual int LineTo(float xe, float ye, short bPLine)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineTo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The int result is returned uninterpreted. MoveTo, by contrast, returns nothing.
			int _retval = ocx.LineTo(xe, ye, bPLine);
			return _retval;
		}
		public virtual int LineTo_Relative(float para1, float para2, short bPolar, short bPLine)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LineTo_Relative", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// bPolar and bPLine are short flags forwarded as numbers, and para1 and para2 are
			// passed in the order given.
			int _retval = ocx.LineTo_Relative(para1, para2, bPolar, bPLine);
			return _retval;
		}
		public virtual int LzLine(float x0, float y0, float x1, float y1, short bPLine)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// bPLine is a short flag. The two end points are forwarded unchanged.
			int _retval = ocx.LzLine(x0, y0, x1, y1, bPLine);
			return _retval;
		}
		public virtual int LzLinesA(int nPoint, System.Object xi, System.Object yi, short bPLine)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzLinesA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nPoint 4 goes with xi and yi objects of four entries each. The wrapper forwards all
			// three without comparing them.
			int _retval = ocx.LzLinesA(nPoint, xi, yi, bPLine);
			return _retval;
		}
		public virtual int LzLinesB(float x0, float y0, int nSeg, System.Object para1, System.Object para2, short bPolar, short bPLine)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzLinesB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nSeg is forwarded with the para1 and para2 objects. Their lengths are not checked
			// against it here.
			int _retval = ocx.LzLinesB(x0, y0, nSeg, para1, para2, bPolar, bPLine);
			return _retval;
		}
		public virtual int LzArc(float xc, float yc, float r, float angle0, float angle1, short bPLine, float fBiKuan1, float fBiKuan2)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzArc", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Eight arguments in declared order. angle0 and angle1 are not normalized, and
			// fBiKuan1 and fBiKuan2 are passed as given.
			int _retval = ocx.LzArc(xc, yc, r, angle0, angle1, bPLine, fBiKuan1, fBiKuan2);
			return _retval;
		}
		public virtual int LzPLineA(int nPoint, System.Object xi, System.Object yi, System.Object gongDu, int nPolyType)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzPLineA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// gongDu is a third object sent with xi and yi. nPoint is the only count given, so all
			// three objects are read against it by the control.
			int _retval = ocx.LzPLineA(nPoint, xi, yi, gongDu, nPolyType);
			return _retval;
		}
		public virtual int LzPLineB(int nPoint, System.Object xi, System.Object yi, System.Object gongDu, System.Object wid_1, System.Object wid_2, int nPolyType)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzPLineB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Extends LzPLineA with wid_1 and wid_2 objects, all forwarded as VARIANTs unchanged.
			int _retval = ocx.LzPLineB(nPoint, xi, yi, gongDu, wid_1, wid_2, nPolyType);
			return _retval;
		}
		public virtual int LzPLineC(float x0, float y0, int nSeg, System.Object para1, System.Object para2, short bPolar, System.Object gongDu, int nPolyType)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzPLineC", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nSeg governs para1, para2 and gongDu together. The wrapper checks none of their
			// lengths.
			int _retval = ocx.LzPLineC(x0, y0, nSeg, para1, para2, bPolar, gongDu, nPolyType);
			return _retval;
		}
		public virtual int LzPLineD(float x0, float y0, int nSeg, System.Object para1, System.Object para2, short bPolar, System.Object gongDu, System.Object wid_1, System.Object wid_2, int nPolyType)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzPLineD", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Ten arguments forwarded in order. Three of the objects are paired with nSeg.
			int _retval = ocx.LzPLineD(x0, y0, nSeg, para1, para2, bPolar, gongDu, wid_1, wid_2, nPolyType);
			return _retval;
		}
		public virtual int LzDoNut(float xc, float yc, float r1, float r2)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzDoNut", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// r1 and r2 are forwarded without checking which is larger.
			int _retval = ocx.LzDoNut(xc, yc, r1, r2);
			return _retval;
		}
		public virtual int LzSolid(float x0, float y0, float x1, float y1, float x2, float y2, float x3, float y3)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzSolid", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Four corner points forwarded as eight floats in the order given. Point order is not
			// adjusted here.
			int _retval = ocx.LzSolid(x0, y0, x1, y1, x2, y2, x3, y3);
			return _retval;
		}
		public virtual int LzRectangle_P(float x0, float y0, float x1, float y1, short bPLine)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzRectangle_P", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Two corner points and a bPLine flag go through unchanged.
			int _retval = ocx.LzRectangle_P(x0, y0, x1, y1, bPLine);
			return _retval;
		}
		public virtual int LzRectangle_LB(float x0, float y0, float fLenX, float fLenY, float angle, short bPLine)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzRectangle_LB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// fLenX, fLenY and angle go to the control as given. Zero lengths are not rejected.
			int _retval = ocx.LzRectangle_LB(x0, y0, fLenX, fLenY, angle, bPLine);
			return _retval;
		}
		public virtual int LzForceSymbol(float x0, float y0, float x1, float y1, string strText, float fArrowLen, float fArrowWid, float fTxtHight)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzForceSymbol", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// fArrowLen, fArrowWid and fTxtHight are explicit here rather than taken from
			// properties of this wrapper.
			int _retval = ocx.LzForceSymbol(x0, y0, x1, y1, strText, fArrowLen, fArrowWid, fTxtHight);
			return _retval;
		}
		public virtual int LzMomentSymbol(float x0, float y0, float r, float angle1, float angle2, string strText, float fArrowLen, float fArrowWid, float fTxtHight)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzMomentSymbol", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Shares its arrow and text arguments with LzForceSymbol and adds r, angle1 and
			// angle2.
			int _retval = ocx.LzMomentSymbol(x0, y0, r, angle1, angle2, strText, fArrowLen, fArrowWid, fTxtHight);
			return _retval;
		}
		public virtual int LzAxisLine(float x0, float y0, float para1, float para2, string strText, short bPolar, short bZhouFu)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzAxisLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// bZhouFu is one short flag. LzAxisLineEx splits it into start and end flags.
			int _retval = ocx.LzAxisLine(x0, y0, para1, para2, strText, bPolar, bZhouFu);
			return _retval;
		}
		public virtual int LzDotSteel(float x0, float y0, float angle, int nDis, System.Object dis)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzDotSteel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nDis goes with the dis object. A count of 0 with an empty object is forwarded as is.
			int _retval = ocx.LzDotSteel(x0, y0, angle, nDis, dis);
			return _retval;
		}
		public virtual int LzDotSteels(int nPoint, System.Object xc, System.Object yc, System.Object fDx, System.Object fDy)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzDotSteels", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nPoint covers four objects at once: xc, yc, fDx and fDy.
			int _retval = ocx.LzDotSteels(nPoint, xc, yc, fDx, fDy);
			return _retval;
		}
		public virtual int LzDotSteels_Circle(float xc, float yc, float radius, float angle_s, int nDAngle, System.Object dAngle)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzDotSteels_Circle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nDAngle is the count passed with the dAngle object. angle_s is a separate float.
			int _retval = ocx.LzDotSteels_Circle(xc, yc, radius, angle_s, nDAngle, dAngle);
			return _retval;
		}
		public virtual int LzPLineSteelA(int dia, float x0, float y0, float para1, float para2, float len1, float len2, int nHook1, int nHook2, short bPolar, int nDish)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzPLineSteelA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Eleven arguments with no collection parameters. nHook1 and nHook2 are independent
			// ints.
			int _retval = ocx.LzPLineSteelA(dia, x0, y0, para1, para2, len1, len2, nHook1, nHook2, bPolar, nDish);
			return _retval;
		}
		public virtual int LzPLineSteelB(int dia, int nPoint, System.Object xi, System.Object yi, System.Object gongDu, int nHook1, int nHook2, int nDish)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzPLineSteelB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nPoint governs xi, yi and gongDu. dia and nDish are forwarded as plain ints.
			int _retval = ocx.LzPLineSteelB(dia, nPoint, xi, yi, gongDu, nHook1, nHook2, nDish);
			return _retval;
		}
		public virtual int LzPLineSteelC(int dia, float x0, float y0, int nSeg, System.Object para1, System.Object para2, System.Object gongDu, int nHook1, int nHook2, short bPolar, int nDish)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzPLineSteelC", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nSeg governs para1, para2 and gongDu. bPolar is a short flag, as in LzLinesB.
			int _retval = ocx.LzPLineSteelC(dia, x0, y0, nSeg, para1, para2, gongDu, nHook1, nHook2, bPolar, nDish);
			return _retval;
		}
		public virtual int LzRectBinder(float x0, float y0, float fLenX, float fLenY, float angle, int nList, float offset)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzRectBinder", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nList and offset are forwarded as given, with no range checks in the wrapper.
			int _retval = ocx.LzRectBinder(x0, y0, fLenX, fLenY, angle, nList, offset);
			return _retval;
		}
		public virtual int LzPolygonBinder(int nPoint, System.Object xi, System.Object yi, int nList)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzPolygonBinder", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nPoint goes with xi and yi. nList is passed as a separate int.
			int _retval = ocx.LzPolygonBinder(nPoint, xi, yi, nList);
			return _retval;
		}
		public virtual int LzCircularBinder(float xc, float yc, float r)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzCircularBinder", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Three floats forwarded. A zero radius is not rejected.
			int _retval = ocx.LzCircularBinder(xc, yc, r);
			return _retval;
		}
		public virtual void  SetCurLayer(string sLayer)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurLayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The name is sent as a string. The wrapper does not check that Add_Layer created it
			// first.
			ocx.SetCurLayer(sLayer);
		}
		public virtual void  SetCurStyle(string sStyle)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Forwarded like SetCurLayer. Styles added with Add_STyle or Add_TrueType_STyle are
			// referenced by the same string name.
			ocx.SetCurStyle(sStyle);
		}
		public virtual void  SetCurLType(string sLType)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurLType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// A line type name passed through. The wrapper keeps no record of names registered
			// with Add_LTypeA or Add_LTypeB.
			ocx.SetCurLType(sLType);
		}
		public virtual void  SetCurDimStyle(string dimstyle)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurDimStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The name is passed as given. Add_DimStyle is the member here that defines such
			// names.
			ocx.SetCurDimStyle(dimstyle);
		}
		public virtual void  SetDimColor(string sColor)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDimColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Colors for this and the next three setters are strings, unlike the int color in
			// Add_Layer. The string is not parsed on this side.
			ocx.SetDimColor(sColor);
		}
		public virtual void  SetAxisColor(string sColor)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetAxisColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Same string-color forwarding as SetDimColor.
			ocx.SetAxisColor(sColor);
		}
		public virtual void  SetSteelColor(string sColor)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSteelColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Same string-color forwarding as SetDimColor.
			ocx.SetSteelColor(sColor);
		}
		public virtual void  SetHatchColor(string sColor)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetHatchColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Same string-color forwarding as SetDimColor.
			ocx.SetHatchColor(sColor);
		}
		public virtual void  SetAxisLType(string sLType)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetAxisLType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// A line type name forwarded unchanged. It is separate from the one set by
			// SetCurLType.
			ocx.SetAxisLType(sLType);
		}
		/// <summary>
		/// The control's return value is cast to float, which may lose precision if the interop
		/// type is double.
		/// </summary>
		public virtual float GetCurZiGao(int nType)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurZiGao", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The explicit cast applies whatever type the interop declares. nType is forwarded
			// without a range check.
			float _retval = (float) ocx.GetCurZiGao(nType);
			return _retval;
		}
		public virtual float GetCurBiKuan(int nType)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetCurBiKuan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Same conversion and pass-through as GetCurZiGao.
			float _retval = (float) ocx.GetCurBiKuan(nType);
			return _retval;
		}
		public virtual int LzText(float x, float y, float angle, string strText, float hight, string szTxtPos)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzText", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// hight and szTxtPos come from the caller on every call. The wrapper supplies no
			// defaults for them.
			int _retval = ocx.LzText(x, y, angle, strText, hight, szTxtPos);
			return _retval;
		}
		public virtual int Set_ENV(int fromDxf, int toDxf)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Set_ENV", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// fromDxf and toDxf are plain ints, the same pair of parameter names used by InsertDxf
			// and InsertDxf3D.
			int _retval = ocx.Set_ENV(fromDxf, toDxf);
			return _retval;
		}
		public virtual float GetAbsLength(float len)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetAbsLength", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The result is cast to float before it is returned, as with the other float-returning
			// wrappers.
			float _retval = (float) ocx.GetAbsLength(len);
			return _retval;
		}
		public virtual float DX(float riadus, float angle)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DX", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Forwards riadus and angle to the control's DX and casts the reply to float.
			float _retval = (float) ocx.DX(riadus, angle);
			return _retval;
		}
		public virtual float DY(float riadus, float angle)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DY", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Forwards riadus and angle to the control's DY and casts the reply to float.
			float _retval = (float) ocx.DY(riadus, angle);
			return _retval;
		}
		public virtual float R(float xs, float ys, float xe, float ye)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("R", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Forwards four coordinates to the control's R and casts the result to float.
			float _retval = (float) ocx.R(xs, ys, xe, ye);
			return _retval;
		}
		public virtual float A(float xs, float ys, float xe, float ye)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("A", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Forwards four coordinates to the control's A and casts the result to float.
			float _retval = (float) ocx.A(xs, ys, xe, ye);
			return _retval;
		}
		public virtual float GetTextWidth(string szText, float hight, float radio)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetTextWidth", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// szText, hight and radio go through unchanged. The measurement is done by the
			// control, not by GDI+ in this process.
			float _retval = (float) ocx.GetTextWidth(szText, hight, radio);
			return _retval;
		}
		public virtual float GetTextHight(string style)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetTextHight", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// style is a name string forwarded as given.
			float _retval = (float) ocx.GetTextHight(style);
			return _retval;
		}
		public virtual float GetTextRadio(string style)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetTextRadio", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Uses the same style-name forwarding as GetTextHight.
			float _retval = (float) ocx.GetTextRadio(style);
			return _retval;
		}
		public virtual void  MoveTo(float x0, float y0)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MoveTo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Returns nothing. Any position it sets lives in the control, not in this wrapper.
			ocx.MoveTo(x0, y0);
		}
		public virtual void  MoveTo_Relative(float para1, float para2, short bPolar)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MoveTo_Relative", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// bPolar is a short flag, and para1 and para2 are forwarded in order.
			ocx.MoveTo_Relative(para1, para2, bPolar);
		}
		public virtual int Add_DimStyle(string strDimName, float fDimBlkWid, float fDimBlkLen, float fDimDle, float fDimExe, float fDimExo, float fDimGap, int nDimDec, string strStyle, float fDimTxt)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Add_DimStyle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Ten values forwarded in declared order. strStyle names a text style, passed as a
			// string without checking that it exists.
			int _retval = ocx.Add_DimStyle(strDimName, fDimBlkWid, fDimBlkLen, fDimDle, fDimExe, fDimExo, fDimGap, nDimDec, strStyle, fDimTxt);
			return _retval;
		}
		public virtual int LzAlignedDimA(float x0, float y0, float x1, float y1, float x2, float y2)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzAlignedDimA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			
			// This overload defaults the text position to "TC" and the dimension text to an empty
			// string, then calls the eight-argument LzAlignedDimA through reflection. The array
			// order must match that method's parameters.
			object[] Obj = new object[]{x0, y0, x1, y1, x2, y2, "TC", ""};
			// Resolved on the interface type and invoked on ocx, the same way as in the short
			// angular overloads.
			System.Type Type = typeof(LzAutoDxfLib._DLzAutoDxf);
			// The lookup is by name on the interop interface, so a mismatch fails only at run
			// time.
			System.Reflection.MethodInfo MethodInfo = Type.GetMethod(""+'L'+'z'+'A'+'l'+'i'+'g'+'n'+'e'+'d'+'D'+'i'+'m'+'A');
			// The boxed return value must be an int, or the cast throws an InvalidCastException.
			int result = (int) MethodInfo.Invoke( (System.Object) ocx, Obj);
			// For example, LzAlignedDimA(0, 0, 100, 0, 50, 20) passes {0f, 0f, 100f, 0f, 50f, 20f,
			// "TC", ""} and returns that call's int.
			return result;
		}
		public virtual int LzAlignedDimA(float x0, float y0, float x1, float y1, float x2, float y2, string szTxtPos, string strDimText)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzAlignedDimA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// A direct interface call, so an exception from the control propagates unwrapped.
			int _retval = ocx.LzAlignedDimA(x0, y0, x1, y1, x2, y2, szTxtPos, strDimText);
			return _retval;
		}
		public virtual int LzAlignedDimB(float x0, float y0, float length, float angle, string szTxtPos, string strDimText)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzAlignedDimB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// length and angle replace the third point used by LzAlignedDimA, and both text
			// arguments come from the caller.
			int _retval = ocx.LzAlignedDimB(x0, y0, length, angle, szTxtPos, strDimText);
			return _retval;
		}
		public virtual int LzContinueDimA(int nPoint, System.Object xi, System.Object yi, float x2, float y2, float angle, string szTxtPos, string strDimText)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzContinueDimA", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nPoint goes with xi and yi. x2, y2 and angle are single values outside that count.
			int _retval = ocx.LzContinueDimA(nPoint, xi, yi, x2, y2, angle, szTxtPos, strDimText);
			return _retval;
		}
		public virtual int LzContinueDimB(float x0, float y0, int nSeg, System.Object length, float angle, string szTxtPos, string strDimText)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzContinueDimB", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// nSeg goes with the length object. The wrapper does not compare them.
			int _retval = ocx.LzContinueDimB(x0, y0, nSeg, length, angle, szTxtPos, strDimText);
			return _retval;
		}
		/// <summary>
		/// This method is also registered as the AboutBox delegate in the constructor.
		/// </summary>
		public virtual void  AboutBox()
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Reached directly or through the delegate set in the constructor. Both paths hit the
			// same ocx guard.
			ocx.AboutBox();
		}
		public virtual int LzCircle(float x, float y, float r)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzCircle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Three floats forwarded. LzCirclePLine adds a bPLine flag to the same shape.
			int _retval = ocx.LzCircle(x, y, r);
			return _retval;
		}
		public virtual int ClearDraw(int index)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClearDraw", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// index is passed unchanged. Whether it names a drawing loaded by LoadDxf or inserted
			// by InsertDxf is up to the control.
			int _retval = ocx.ClearDraw(index);
			return _retval;
		}
		public virtual int LoadDxf(string fileName)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LoadDxf", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The path is handed to the control unchanged, and the returned int is not checked for
			// success.
			int _retval = ocx.LoadDxf(fileName);
			return _retval;
		}
		public virtual int InsertDxf(int fromDxf, int toDxf, float x0, float y0, float angle, float scaleX, float scaleY)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InsertDxf", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Seven arguments forwarded. scaleX and scaleY are separate, so unequal scaling is
			// passed through.
			int _retval = ocx.InsertDxf(fromDxf, toDxf, x0, y0, angle, scaleX, scaleY);
			return _retval;
		}
		public virtual int LzCirclePLine(float x, float y, float r, short bPLine)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LzCirclePLine", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Same as LzCircle plus a short bPLine flag.
			int _retval = ocx.LzCirclePLine(x, y, r, bPLine);
			return _retval;
		}
		public virtual int Push_ENV()
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Push_ENV", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The wrapper keeps no state for Push_ENV or Pop_ENV. Whatever they save or restore
			// lives inside the control.
			int _retval = ocx.Push_ENV();
			return _retval;
		}
		public virtual int Pop_ENV()
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Pop_ENV", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Returns the control's int uninterpreted. No matching against earlier Push_ENV calls
			// happens on this side.
			int _retval = ocx.Pop_ENV();
			return _retval;
		}
		public virtual void  SetCurBiLi(float biLiChi)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurBiLi", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// biLiChi is forwarded as given. This wrapper keeps no copy to compare with the
			// BiLiScale property.
			ocx.SetCurBiLi(biLiChi);
		}
		public virtual void  SetInsertCondition(float x, float y, float angle, float scale)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetInsertCondition", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// The four values go to the control unchanged. The wrapper keeps no copy, so
			// ResetInsertCondition has nothing on this side to clear.
			ocx.SetInsertCondition(x, y, angle, scale);
		}
		public virtual void  ResetInsertCondition()
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ResetInsertCondition", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Takes no arguments and returns nothing.
			ocx.ResetInsertCondition();
		}
		public virtual void  SetBaseBiKuan(float baseBiKuan)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetBaseBiKuan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Sets a base value in the control. SetCurBiKuan below is a separate call with its own
			// argument.
			ocx.SetBaseBiKuan(baseBiKuan);
		}
		public virtual void  SetCurBiKuan(float biKuan)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurBiKuan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// Forwarded unchanged. GetCurBiKuan reads its value back from the control, not from
			// this wrapper.
			ocx.SetCurBiKuan(biKuan);
		}
		public virtual void  SetCurColor(string sColor)
		{
			if ((object)ocx == null)
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetCurColor", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			// A string color, like the other Set*Color methods.
			ocx.SetCurColor(sColor);
		}
		
		/// <summary>
		/// AxHost calls this once the control exists, to hook the COM connection point for
		/// _DLzAutoDxfEvents. All exceptions are swallowed, so if the hookup fails the control
		/// still works but none of the five events ever fire.
		/// </summary>
		protected override void  CreateSink()
		{
			// Create the event sink
			try
			{
				// The multicaster receives COM event calls and forwards them to the RaiseOn*
				// methods on this wrapper.
				eventMulticaster = new AxLzAutoDxfEventMulticaster(this);
				// The cookie keeps the connection point alive. DetachSink relies on it to
				// disconnect. If this line throws, cookie stays null.
				cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(LzAutoDxfLib._DLzAutoDxfEvents));
			}
			catch (System.Exception)
			{
			}
		}
		
		/// <summary>
		/// Every exception is swallowed, including the NullReferenceException raised when
		/// CreateSink never set the cookie. Teardown therefore never fails because of a missing
		/// sink.
		/// </summary>
		protected override void  DetachSink()
		{
			// Detach the event sink
			try
			{
				// The field keeps its reference after Disconnect, and any exception from this call
				// is caught below.
				cookie.Disconnect();
			}
			catch (System.Exception)
			{
			}
		}
		
		/// <summary>
		/// AxHost calls this after the ActiveX control is created. Every public member checks the
		/// ocx field set here before use.
		/// </summary>
		protected override void  AttachInterfaces()
		{
			// Attach ocx
			try
			{
				// If the cast fails, the exception is swallowed and ocx stays null. Every property
				// and method then throws InvalidActiveXStateException instead of failing deeper
				// inside COM.
				ocx = (LzAutoDxfLib._DLzAutoDxf) GetOcx();
			}
			catch (System.Exception)
			{
			}
		}
		
		// Raise each event to its subscribers
		internal void RaiseOnLButtonDown(object sender, _DLzAutoDxfEvents_LButtonDownEvent e)
		{
			// The null check skips raising the event when no handler has subscribed. A handler
			// removed on another thread between the check and the call is not guarded against.
			// Events arrive on the thread the COM sink is called on.
			if (LButtonDown != null)
				LButtonDown(sender, e);
			// OnMouseDown fires after LButtonDown with EventArgs.Empty, so its handlers get no
			// event data. If an LButtonDown handler throws, OnMouseDown is not raised for that
			// press.
			if (OnMouseDown != null)
				OnMouseDown(sender, EventArgs.Empty);
		}
		
		/// <summary>
		/// Forwards sender and e unchanged. The wrapper does not replace sender with itself.
		/// </summary>
		internal void RaiseOnAfterEndSelect(object sender, _DLzAutoDxfEvents_AfterEndSelectEvent e)
		{
			// Skipped when no handler is attached.
			if (AfterEndSelect != null)
				AfterEndSelect(sender, e);
		}
		/// <summary>
		/// Same pass-through as RaiseOnAfterEndSelect, for the start of a selection.
		/// </summary>
		internal void RaiseOnAfterStartSelect(object sender, _DLzAutoDxfEvents_AfterStartSelectEvent e)
		{
			// Skipped when no handler is attached.
			if (AfterStartSelect != null)
				AfterStartSelect(sender, e);
		}
		/// <summary>
		/// Same pass-through. e is the object built before this call and is not copied.
		/// </summary>
		internal void RaiseOnAfterSelectChanged(object sender, _DLzAutoDxfEvents_AfterSelectChangedEvent e)
		{
			// Skipped when no handler is attached.
			if (AfterSelectChanged != null)
				AfterSelectChanged(sender, e);
		}
		/// <summary>
		/// Raises only LButtonDblClick. Unlike RaiseOnLButtonDown, no second event follows.
		/// </summary>
		internal void RaiseOnLButtonDblClick(object sender, _DLzAutoDxfEvents_LButtonDblClickEvent e)
		{
			// Skipped when no handler is attached, so the double click is dropped on this side.
			if (LButtonDblClick != null)
				LButtonDblClick(sender, e);
		}
	}
}
