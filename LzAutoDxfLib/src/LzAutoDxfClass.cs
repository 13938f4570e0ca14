namespace LzAutoDxfLib
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using stdole;
    
    
    [Guid("9F160D15-38A6-4B5C-B594-3536C128B9C7"), ComImport, ComSourceInterfaces(typeof(_DLzAutoDxfEvents)), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class LzAutoDxfClass : _DLzAutoDxf, LzAutoDxf, _DLzAutoDxfEvents_Event
    {

        // 属性 LzAutoDxfLib._DLzAutoDxf.CurrView 的类型为 Int32
        [DispId(1)]
        public virtual extern int CurrView { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.CurrDraw 的类型为 Int32
        [DispId(2)]
        public virtual extern int CurrDraw { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.ThreeDimension 的类型为 Int32
        [DispId(6)]
        public virtual extern int ThreeDimension { [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.BiLiScale 的类型为 Single
        [DispId(8)]
        public virtual extern float BiLiScale { [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.BreakLineAng1 的类型为 Single
        [DispId(9)]
        public virtual extern float BreakLineAng1 { [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.BreakLineAng2 的类型为 Single
        [DispId(11)]
        public virtual extern float BreakLineAng2 { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.BaseX0 的类型为 Single
        [DispId(12)]
        public virtual extern float BaseX0 { [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.BaseY0 的类型为 Single
        [DispId(13)]
        public virtual extern float BaseY0 { [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.SteelCircleDiaF 的类型为 Single
        [DispId(14)]
        public virtual extern float SteelCircleDiaF { [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.AxisCircleDia 的类型为 Single
        [DispId(15)]
        public virtual extern float AxisCircleDia { [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.DotSteelDia 的类型为 Single
        [DispId(16)]
        public virtual extern float DotSteelDia { [DispId(16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.LineHookLen 的类型为 Single
        [DispId(17)]
        public virtual extern float LineHookLen { [DispId(17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.CurveHookLen 的类型为 Single
        [DispId(18)]
        public virtual extern float CurveHookLen { [DispId(18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.CurveHookDia 的类型为 Single
        [DispId(19)]
        public virtual extern float CurveHookDia { [DispId(19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.BenderTicLen 的类型为 Single
        [DispId(20)]
        public virtual extern float BenderTicLen { [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.StrainSteelDia 的类型为 Single
        [DispId(21)]
        public virtual extern float StrainSteelDia { [DispId(21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.BreakLineTic 的类型为 Single
        [DispId(22)]
        public virtual extern float BreakLineTic { [DispId(22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.BreakLineHig 的类型为 Single
        [DispId(23)]
        public virtual extern float BreakLineHig { [DispId(23), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(23), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.SectionLineLen 的类型为 Single
        [DispId(24)]
        public virtual extern float SectionLineLen { [DispId(24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(24), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.SectionLineOff 的类型为 Single
        [DispId(25)]
        public virtual extern float SectionLineOff { [DispId(25), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(25), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.WaveLineLen 的类型为 Single
        [DispId(26)]
        public virtual extern float WaveLineLen { [DispId(26), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(26), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.WaveLineHig 的类型为 Single
        [DispId(27)]
        public virtual extern float WaveLineHig { [DispId(27), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(27), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.LevelMarkHig 的类型为 Single
        [DispId(28)]
        public virtual extern float LevelMarkHig { [DispId(28), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(28), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.LevelMarkLen 的类型为 Single
        [DispId(29)]
        public virtual extern float LevelMarkLen { [DispId(29), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(29), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.GapTextToLine 的类型为 Single
        [DispId(30)]
        public virtual extern float GapTextToLine { [DispId(30), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(30), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.DimLimitLen 的类型为 Single
        [DispId(31)]
        public virtual extern float DimLimitLen { [DispId(31), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(31), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.LevelTxtHight 的类型为 Single
        [DispId(35)]
        public virtual extern float LevelTxtHight { [DispId(35), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(35), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.LeaderTxtHight 的类型为 Single
        [DispId(36)]
        public virtual extern float LeaderTxtHight { [DispId(36), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(36), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.TextHightScale 的类型为 Single
        [DispId(39)]
        public virtual extern float TextHightScale { [DispId(39), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(39), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.LineWidthScale 的类型为 Single
        [DispId(40)]
        public virtual extern float LineWidthScale { [DispId(40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(40), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.DimensionScale 的类型为 Single
        [DispId(41)]
        public virtual extern float DimensionScale { [DispId(41), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(41), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.bgColor 的类型为 UInt32
        [DispId(132)]
        public virtual extern uint bgColor { [DispId(132), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(132), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.SelectMode 的类型为 Int32
        [DispId(134)]
        public virtual extern int SelectMode { [DispId(134), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(134), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.SelectGroup 的类型为 Int32
        [DispId(135)]
        public virtual extern int SelectGroup { [DispId(135), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(135), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.CurrGroupID 的类型为 Int32
        [DispId(136)]
        public virtual extern int CurrGroupID { [DispId(136), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(136), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 方法 LzAutoDxfLib._DLzAutoDxf.AboutBox()
        [DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AboutBox();
        
        // 方法 LzAutoDxfLib._DLzAutoDxf.LzCircle(float X, float Y, float R) 返回值的类型为 Int32
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzCircle(float X, float Y, float R);

        // 方法 LzAutoDxfLib._DLzAutoDxf.ClearDraw(int Index) 返回值的类型为 Int32
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int ClearDraw(int Index);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LoadDxf(string FileName) 返回值的类型为 Int32
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LoadDxf([MarshalAs(UnmanagedType.BStr)] string FileName);

        // 方法 LzAutoDxfLib._DLzAutoDxf.InsertDxf(int FromDxf, int ToDxf, float X0, float Y0, float angle, float ScaleX, float ScaleY) 返回值的类型为 Int32
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int InsertDxf(int FromDxf, int ToDxf, float X0, float Y0, float angle, float ScaleX, float ScaleY);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzCirclePLine(float X, float Y, float R, short bPLine) 返回值的类型为 Int32
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzCirclePLine(float X, float Y, float R, short bPLine);

        // 方法 LzAutoDxfLib._DLzAutoDxf.Push_ENV() 返回值的类型为 Int32
        [DispId(0x2a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int Push_ENV();

        // 方法 LzAutoDxfLib._DLzAutoDxf.Pop_ENV() 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2b)]
        public virtual extern int Pop_ENV();

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetCurBiLi(float BiLiChi)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2d)]
        public virtual extern void SetCurBiLi(float BiLiChi);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetInsertCondition(float X, float Y, float angle, float Scale)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2e)]
        public virtual extern void SetInsertCondition(float X, float Y, float angle, float Scale);

        // 方法 LzAutoDxfLib._DLzAutoDxf.ResetInsertCondition()
        [DispId(0x2f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ResetInsertCondition();

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetBaseBiKuan(float BaseBiKuan)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x30)]
        public virtual extern void SetBaseBiKuan(float BaseBiKuan);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetCurBiKuan(float BiKuan)
        [DispId(0x31), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetCurBiKuan(float BiKuan);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetCurColor(string sColor)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        public virtual extern void SetCurColor([MarshalAs(UnmanagedType.BStr)] string sColor);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetCurLayer(string sLayer)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x33)]
        public virtual extern void SetCurLayer([MarshalAs(UnmanagedType.BStr)] string sLayer);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetCurStyle(string sStyle)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x34)]
        public virtual extern void SetCurStyle([MarshalAs(UnmanagedType.BStr)] string sStyle);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetCurLType(string sLType)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)]
        public virtual extern void SetCurLType([MarshalAs(UnmanagedType.BStr)] string sLType);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetCurDimStyle(string dimstyle)
        [DispId(0x36), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetCurDimStyle([MarshalAs(UnmanagedType.BStr)] string dimstyle);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetDimColor(string sColor)
        [DispId(0x37), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetDimColor([MarshalAs(UnmanagedType.BStr)] string sColor);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetAxisColor(string sColor)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x38)]
        public virtual extern void SetAxisColor([MarshalAs(UnmanagedType.BStr)] string sColor);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetSteelColor(string sColor)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x39)]
        public virtual extern void SetSteelColor([MarshalAs(UnmanagedType.BStr)] string sColor);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetHatchColor(string sColor)
        [DispId(0x3a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetHatchColor([MarshalAs(UnmanagedType.BStr)] string sColor);

        // 方法 LzAutoDxfLib._DLzAutoDxf.SetAxisLType(string sLType)
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3b)]
        public virtual extern void SetAxisLType([MarshalAs(UnmanagedType.BStr)] string sLType);

        // 方法 LzAutoDxfLib._DLzAutoDxf.GetCurZiGao(int nType) 返回值的类型为 Single
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(60)]
        public virtual extern float GetCurZiGao(int nType);

        // 方法 LzAutoDxfLib._DLzAutoDxf.GetCurBiKuan(int nType) 返回值的类型为 Single
        [DispId(0x3d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern float GetCurBiKuan(int nType);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzText(float X, float Y, float angle, string strText, float Hight, string szTxtPos) 返回值的类型为 Int32
        [DispId(0x3e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzText(float X, float Y, float angle, [MarshalAs(UnmanagedType.BStr)] string strText, float Hight, [MarshalAs(UnmanagedType.BStr)] string szTxtPos);

        // 方法 LzAutoDxfLib._DLzAutoDxf.Set_ENV(int FromDxf, int ToDxf) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3f)]
        public virtual extern int Set_ENV(int FromDxf, int ToDxf);

        // 方法 LzAutoDxfLib._DLzAutoDxf.GetAbsLength(float Len) 返回值的类型为 Single
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x40)]
        public virtual extern float GetAbsLength(float Len);

        // 方法 LzAutoDxfLib._DLzAutoDxf.DX(float Riadus, float angle) 返回值的类型为 Single
        [DispId(0x41), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern float DX(float Riadus, float angle);

        // 方法 LzAutoDxfLib._DLzAutoDxf.DY(float Riadus, float angle) 返回值的类型为 Single
        [DispId(0x42), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern float DY(float Riadus, float angle);

        // 方法 LzAutoDxfLib._DLzAutoDxf.R(float Xs, float Ys, float Xe, float Ye) 返回值的类型为 Single
        [DispId(0x43), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern float R(float Xs, float Ys, float Xe, float Ye);

        // 方法 LzAutoDxfLib._DLzAutoDxf.A(float Xs, float Ys, float Xe, float Ye) 返回值的类型为 Single
        [DispId(0x44), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern float A(float Xs, float Ys, float Xe, float Ye);

        // 方法 LzAutoDxfLib._DLzAutoDxf.GetTextWidth(string szText, float Hight, float Radio) 返回值的类型为 Single
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x45)]
        public virtual extern float GetTextWidth([MarshalAs(UnmanagedType.BStr)] string szText, float Hight, float Radio);

        // 方法 LzAutoDxfLib._DLzAutoDxf.GetTextHight(string Style) 返回值的类型为 Single
        [DispId(70), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern float GetTextHight([MarshalAs(UnmanagedType.BStr)] string Style);

        // 方法 LzAutoDxfLib._DLzAutoDxf.GetTextRadio(string Style) 返回值的类型为 Single
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x47)]
        public virtual extern float GetTextRadio([MarshalAs(UnmanagedType.BStr)] string Style);

        // 方法 LzAutoDxfLib._DLzAutoDxf.MoveTo(float X0, float Y0)
        [DispId(0x48), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void MoveTo(float X0, float Y0);

        // 方法 LzAutoDxfLib._DLzAutoDxf.MoveTo_Relative(float Para1, float Para2, short bPolar)
        [DispId(0x49), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void MoveTo_Relative(float Para1, float Para2, short bPolar);

        // 方法 LzAutoDxfLib._DLzAutoDxf.Add_DimStyle(string strDimName, float fDimBlkWid, float fDimBlkLen, float fDimDle, float fDimExe, float fDimExo, float fDimGap, int nDimDec, string strStyle, float fDimTxt) 返回值的类型为 Int32
        [DispId(0x4a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int Add_DimStyle([MarshalAs(UnmanagedType.BStr)] string strDimName, float fDimBlkWid, float fDimBlkLen, float fDimDle, float fDimExe, float fDimExo, float fDimGap, int nDimDec, [MarshalAs(UnmanagedType.BStr)] string strStyle, float fDimTxt);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzAlignedDimA(float X0, float Y0, float X1, float Y1, float X2, float Y2, string szTxtPos, string strDimText) 返回值的类型为 Int32
        [DispId(0x4b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzAlignedDimA(float X0, float Y0, float X1, float Y1, float X2, float Y2, [Optional, DefaultParameterValue("TC"), MarshalAs(UnmanagedType.BStr)] string szTxtPos, [Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string strDimText);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzAlignedDimB(float X0, float Y0, float Length, float angle, string szTxtPos, string strDimText) 返回值的类型为 Int32
        [DispId(0x4c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzAlignedDimB(float X0, float Y0, float Length, float angle, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, [MarshalAs(UnmanagedType.BStr)] string strDimText);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzContinueDimA(int nPoint, object Xi, object Yi, float X2, float Y2, float angle, string szTxtPos, string strDimText) 返回值的类型为 Int32
        [DispId(0x4d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzContinueDimA(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, float X2, float Y2, float angle, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, [MarshalAs(UnmanagedType.BStr)] string strDimText);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzContinueDimB(float X0, float Y0, int nSeg, object Length, float angle, string szTxtPos, string strDimText) 返回值的类型为 Int32
        [DispId(0x4e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzContinueDimB(float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Length, float angle, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, [MarshalAs(UnmanagedType.BStr)] string strDimText);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzAngularDimA(float Xc, float Yc, float Angle1, float Angle2, float Radius1, float Radius2, string szTxtPos, string strDimText) 返回值的类型为 Int32
        [DispId(0x4f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzAngularDimA(float Xc, float Yc, float Angle1, float Angle2, float Radius1, float Radius2, [Optional, DefaultParameterValue("TC"), MarshalAs(UnmanagedType.BStr)] string szTxtPos, [Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string strDimText);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzAngularDimB(float Xc, float Yc, float Angle1, int nSeg, object Angle2, float Radius1, float Radius2, string szTxtPos, string strDimText) 返回值的类型为 Int32
        [DispId(80), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzAngularDimB(float Xc, float Yc, float Angle1, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Angle2, float Radius1, float Radius2, [Optional, DefaultParameterValue("TC"), MarshalAs(UnmanagedType.BStr)] string szTxtPos, [Optional, DefaultParameterValue(""), MarshalAs(UnmanagedType.BStr)] string strDimText);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LineTo(float Xe, float Ye, short bPLine) 返回值的类型为 Int32
        [DispId(0x51), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LineTo(float Xe, float Ye, short bPLine);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LineTo_Relative(float Para1, float Para2, short bPolar, short bPLine) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x52)]
        public virtual extern int LineTo_Relative(float Para1, float Para2, short bPolar, short bPLine);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzLine(float X0, float Y0, float X1, float Y1, short bPLine) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x53)]
        public virtual extern int LzLine(float X0, float Y0, float X1, float Y1, short bPLine);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzLinesA(int nPoint, object Xi, object Yi, short bPLine) 返回值的类型为 Int32
        [DispId(0x54), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzLinesA(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, short bPLine);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzLinesB(float X0, float Y0, int nSeg, object Para1, object Para2, short bPolar, short bPLine) 返回值的类型为 Int32
        [DispId(0x55), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzLinesB(float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Para1, [MarshalAs(UnmanagedType.Struct)] object Para2, short bPolar, short bPLine);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzArc(float Xc, float Yc, float R, float Angle0, float Angle1, short bPLine, float fBiKuan1, float fBiKuan2) 返回值的类型为 Int32
        [DispId(0x56), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzArc(float Xc, float Yc, float R, float Angle0, float Angle1, short bPLine, float fBiKuan1, float fBiKuan2);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzPLineA(int nPoint, object Xi, object Yi, object GongDu, int nPolyType) 返回值的类型为 Int32
        [DispId(0x57), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzPLineA(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, [MarshalAs(UnmanagedType.Struct)] object GongDu, int nPolyType);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzPLineB(int nPoint, object Xi, object Yi, object GongDu, object wid_1, object wid_2, int nPolyType) 返回值的类型为 Int32
        [DispId(0x58), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzPLineB(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, [MarshalAs(UnmanagedType.Struct)] object GongDu, [MarshalAs(UnmanagedType.Struct)] object wid_1, [MarshalAs(UnmanagedType.Struct)] object wid_2, int nPolyType);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzPLineC(float X0, float Y0, int nSeg, object Para1, object Para2, short bPolar, object GongDu, int nPolyType) 返回值的类型为 Int32
        [DispId(0x59), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzPLineC(float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Para1, [MarshalAs(UnmanagedType.Struct)] object Para2, short bPolar, [MarshalAs(UnmanagedType.Struct)] object GongDu, int nPolyType);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzPLineD(float X0, float Y0, int nSeg, object Para1, object Para2, short bPolar, object GongDu, object wid_1, object wid_2, int nPolyType) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(90)]
        public virtual extern int LzPLineD(float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Para1, [MarshalAs(UnmanagedType.Struct)] object Para2, short bPolar, [MarshalAs(UnmanagedType.Struct)] object GongDu, [MarshalAs(UnmanagedType.Struct)] object wid_1, [MarshalAs(UnmanagedType.Struct)] object wid_2, int nPolyType);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzDoNut(float Xc, float Yc, float R1, float R2) 返回值的类型为 Int32
        [DispId(0x5b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzDoNut(float Xc, float Yc, float R1, float R2);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzSolid(float X0, float Y0, float X1, float Y1, float X2, float Y2, float X3, float Y3) 返回值的类型为 Int32
        [DispId(0x5c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzSolid(float X0, float Y0, float X1, float Y1, float X2, float Y2, float X3, float Y3);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzRectangle_P(float X0, float Y0, float X1, float Y1, short bPLine) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5d)]
        public virtual extern int LzRectangle_P(float X0, float Y0, float X1, float Y1, short bPLine);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzRectangle_LB(float X0, float Y0, float fLenX, float fLenY, float angle, short bPLine) 返回值的类型为 Int32
        [DispId(0x5e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzRectangle_LB(float X0, float Y0, float fLenX, float fLenY, float angle, short bPLine);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzForceSymbol(float X0, float Y0, float X1, float Y1, string strText, float fArrowLen, float fArrowWid, float fTxtHight) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5f)]
        public virtual extern int LzForceSymbol(float X0, float Y0, float X1, float Y1, [MarshalAs(UnmanagedType.BStr)] string strText, float fArrowLen, float fArrowWid, float fTxtHight);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzMomentSymbol(float X0, float Y0, float R, float Angle1, float Angle2, string strText, float fArrowLen, float fArrowWid, float fTxtHight) 返回值的类型为 Int32
        [DispId(0x60), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzMomentSymbol(float X0, float Y0, float R, float Angle1, float Angle2, [MarshalAs(UnmanagedType.BStr)] string strText, float fArrowLen, float fArrowWid, float fTxtHight);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzAxisLine(float X0, float Y0, float Para1, float Para2, string strText, short bPolar, short bZhouFu) 返回值的类型为 Int32
        [DispId(0x61), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzAxisLine(float X0, float Y0, float Para1, float Para2, [MarshalAs(UnmanagedType.BStr)] string strText, short bPolar, short bZhouFu);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzDotSteel(float X0, float Y0, float angle, int nDis, object Dis) 返回值的类型为 Int32
        [DispId(0x62), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzDotSteel(float X0, float Y0, float angle, int nDis, [MarshalAs(UnmanagedType.Struct)] object Dis);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzDotSteels(int nPoint, object Xc, object Yc, object fDx, object fDy) 返回值的类型为 Int32
        [DispId(0x63), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzDotSteels(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xc, [MarshalAs(UnmanagedType.Struct)] object Yc, [MarshalAs(UnmanagedType.Struct)] object fDx, [MarshalAs(UnmanagedType.Struct)] object fDy);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzDotSteels_Circle(float Xc, float Yc, float Radius, float Angle_s, int nDAngle, object DAngle) 返回值的类型为 Int32
        [DispId(100), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzDotSteels_Circle(float Xc, float Yc, float Radius, float Angle_s, int nDAngle, [MarshalAs(UnmanagedType.Struct)] object DAngle);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzPLineSteelA(int Dia, float X0, float Y0, float Para1, float Para2, float Len1, float Len2, int nHook1, int nHook2, short bPolar, int nDish) 返回值的类型为 Int32
        [DispId(0x65), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzPLineSteelA(int Dia, float X0, float Y0, float Para1, float Para2, float Len1, float Len2, int nHook1, int nHook2, short bPolar, int nDish);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzPLineSteelB(int Dia, int nPoint, object Xi, object Yi, object GongDu, int nHook1, int nHook2, int nDish) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x66)]
        public virtual extern int LzPLineSteelB(int Dia, int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, [MarshalAs(UnmanagedType.Struct)] object GongDu, int nHook1, int nHook2, int nDish);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzPLineSteelC(int Dia, float X0, float Y0, int nSeg, object Para1, object Para2, object GongDu, int nHook1, int nHook2, short bPolar, int nDish) 返回值的类型为 Int32
        [DispId(0x67), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzPLineSteelC(int Dia, float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Para1, [MarshalAs(UnmanagedType.Struct)] object Para2, [MarshalAs(UnmanagedType.Struct)] object GongDu, int nHook1, int nHook2, short bPolar, int nDish);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzRectBinder(float X0, float Y0, float fLenX, float fLenY, float angle, int nList, float offset) 返回值的类型为 Int32
        [DispId(0x68), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzRectBinder(float X0, float Y0, float fLenX, float fLenY, float angle, int nList, float offset);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzPolygonBinder(int nPoint, object Xi, object Yi, int nList) 返回值的类型为 Int32
        [DispId(0x69), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzPolygonBinder(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, int nList);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzCircularBinder(float Xc, float Yc, float R) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6a)]
        public virtual extern int LzCircularBinder(float Xc, float Yc, float R);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzSlabSteel(int Dia, float X0, float Y0, float X1, float Y1, float Len, int nHook, string strText, int nHao) 返回值的类型为 Int32
        [DispId(0x6b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzSlabSteel(int Dia, float X0, float Y0, float X1, float Y1, float Len, int nHook, [MarshalAs(UnmanagedType.BStr)] string strText, int nHao);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzSlabSteelDim(float X0, float Y0, float angle, string strText, int nHao) 返回值的类型为 Int32
        [DispId(0x6c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzSlabSteelDim(float X0, float Y0, float angle, [MarshalAs(UnmanagedType.BStr)] string strText, int nHao);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzStrainSteel(float X0, float Y0, float X1, float Y1, short bFlag) 返回值的类型为 Int32
        [DispId(0x6d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzStrainSteel(float X0, float Y0, float X1, float Y1, short bFlag);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzLeaderDim(float X0, float Y0, float Para1, float Para2, float Length, float angle, string strText, string szTxtPos, short bPolar) 返回值的类型为 Int32
        [DispId(110), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzLeaderDim(float X0, float Y0, float Para1, float Para2, float Length, float angle, [MarshalAs(UnmanagedType.BStr)] string strText, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, short bPolar);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzLeaderSteelDimA(float X0, float Y0, float Para1, float Para2, float Length, float angle, string strText, string szTxtPos, int nHao, short bPolar) 返回值的类型为 Int32
        [DispId(0x6f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzLeaderSteelDimA(float X0, float Y0, float Para1, float Para2, float Length, float angle, [MarshalAs(UnmanagedType.BStr)] string strText, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, int nHao, short bPolar);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzLeaderSteelDimB(float X0, float Y0, float Para1, float Para2, float Length, float angle, int nDis, object Dis, string strText, string szTxtPos, int nHao, short bPara, short bPolar) 返回值的类型为 Int32
        [DispId(0x70), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzLeaderSteelDimB(float X0, float Y0, float Para1, float Para2, float Length, float angle, int nDis, [MarshalAs(UnmanagedType.Struct)] object Dis, [MarshalAs(UnmanagedType.BStr)] string strText, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, int nHao, short bPara, short bPolar);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzLeaderSteelDimC(float X0, float Y0, float Para1, float Para2, float Length, float angle, int nPoint, object Xi, object Yi, string strText, string szTxtPos, int nHao, short bPara, short bPolar) 返回值的类型为 Int32
        [DispId(0x71), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzLeaderSteelDimC(float X0, float Y0, float Para1, float Para2, float Length, float angle, int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, [MarshalAs(UnmanagedType.BStr)] string strText, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, int nHao, short bPara, short bPolar);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzBreakLine(float X0, float Y0, float X1, float Y1) 返回值的类型为 Int32
        [DispId(0x72), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzBreakLine(float X0, float Y0, float X1, float Y1);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzWaveLine(float X0, float Y0, float X1, float Y1) 返回值的类型为 Int32
        [DispId(0x73), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzWaveLine(float X0, float Y0, float X1, float Y1);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzSectionLine(float X0, float Y0, float X1, float Y1, string strText, short bDown, short bPara) 返回值的类型为 Int32
        [DispId(0x74), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzSectionLine(float X0, float Y0, float X1, float Y1, [MarshalAs(UnmanagedType.BStr)] string strText, short bDown, short bPara);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzHorizonLine(float X0, float Y0, float X1, float Y1, float fHight) 返回值的类型为 Int32
        [DispId(0x75), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzHorizonLine(float X0, float Y0, float X1, float Y1, float fHight);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzLevelMark(float X0, float Y0, float fLevel, float angle, short bLeft, short bDown, string szTxtPos) 返回值的类型为 Int32
        [DispId(0x76), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzLevelMark(float X0, float Y0, float fLevel, float angle, short bLeft, short bDown, [MarshalAs(UnmanagedType.BStr)] string szTxtPos);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzDrawingName(float X0, float Y0, string strText, short bBiLi, string szBiLiPos) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x77)]
        public virtual extern int LzDrawingName(float X0, float Y0, [MarshalAs(UnmanagedType.BStr)] string strText, short bBiLi, [MarshalAs(UnmanagedType.BStr)] string szBiLiPos);

        // 方法 LzAutoDxfLib._DLzAutoDxf.InsertDxf3D(int FromDxf, int ToDxf, object MoveXYZ, object RotXYZ, object ScaleXYZ) 返回值的类型为 Int32
        [DispId(0x79), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int InsertDxf3D(int FromDxf, int ToDxf, [MarshalAs(UnmanagedType.Struct)] object MoveXYZ, [MarshalAs(UnmanagedType.Struct)] object RotXYZ, [MarshalAs(UnmanagedType.Struct)] object ScaleXYZ);

        // 方法 LzAutoDxfLib._DLzAutoDxf.WriteDxf(string FileName) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7a)]
        public virtual extern int WriteDxf([MarshalAs(UnmanagedType.BStr)] string FileName);

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzHatch(int Size_Bound, object BoundX, object BoundY, object BoundBulge, string patFilePath, string patName, float patAng, float patScale, short patIsDouble, short isAssociative, int hatchStyle) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7b)]
        public virtual extern int LzHatch(int Size_Bound, [MarshalAs(UnmanagedType.Struct)] object BoundX, [MarshalAs(UnmanagedType.Struct)] object BoundY, [MarshalAs(UnmanagedType.Struct)] object BoundBulge, [MarshalAs(UnmanagedType.BStr)] string patFilePath, [MarshalAs(UnmanagedType.BStr)] string patName, float patAng, float patScale, short patIsDouble, short isAssociative, int hatchStyle);

        // 方法 LzAutoDxfLib._DLzAutoDxf.ZoomAll() 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7c)]
        public virtual extern int ZoomAll();

        // 方法 LzAutoDxfLib._DLzAutoDxf.ClearView() 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x7d)]
        public virtual extern int ClearView();

        // 方法 LzAutoDxfLib._DLzAutoDxf.UpdateView() 返回值的类型为 Int32
        [DispId(0x7e), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int UpdateView();

        // 方法 LzAutoDxfLib._DLzAutoDxf.Add_LTypeA(string Name, string Sample, int NumLine_One_Circle, float Len_One_Circle, object Len_i) 返回值的类型为 Int32
        [DispId(0x7f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int Add_LTypeA([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Sample, int NumLine_One_Circle, float Len_One_Circle, [MarshalAs(UnmanagedType.Struct)] object Len_i);

        // 方法 LzAutoDxfLib._DLzAutoDxf.Add_LTypeB(string fnName, string Name) 返回值的类型为 Int32
        [DispId(0x80), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int Add_LTypeB([MarshalAs(UnmanagedType.BStr)] string fnName, [MarshalAs(UnmanagedType.BStr)] string Name);

        // 方法 LzAutoDxfLib._DLzAutoDxf.Add_Layer(string Name, int Color, string LType) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x81)]
        public virtual extern int Add_Layer([MarshalAs(UnmanagedType.BStr)] string Name, int Color, [MarshalAs(UnmanagedType.BStr)] string LType);

        // 方法 LzAutoDxfLib._DLzAutoDxf.Add_STyle(string Name, string File_S, string File_L, float Hight, float W_H) 返回值的类型为 Int32
        [DispId(130), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int Add_STyle([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string File_S, [MarshalAs(UnmanagedType.BStr)] string File_L, float Hight, float W_H);

        // 方法 LzAutoDxfLib._DLzAutoDxf.Add_TrueType_STyle(string Name, string FontName, float Hight, float W_H) 返回值的类型为 Int32
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x83)]
        public virtual extern int Add_TrueType_STyle([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string FontName, float Hight, float W_H);

        // 方法 LzAutoDxfLib._DLzAutoDxf.GetSelectedGroupID(int nIndex) 返回值的类型为 Int32
        [DispId(0x89), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetSelectedGroupID(int nIndex);

        // 方法 LzAutoDxfLib._DLzAutoDxf.GetSelectedCount() 返回值的类型为 Int32
        [DispId(0x8a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetSelectedCount();

        // 方法 LzAutoDxfLib._DLzAutoDxf.ClearSelectList()
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x8b)]
        public virtual extern void ClearSelectList();

        // 方法 LzAutoDxfLib._DLzAutoDxf.LzAxisLineEx(float X0, float Y0, float Para1, float Para2, string strText, short bPolar, short bZhouFuStart, short bZhouFuEnd) 返回值的类型为 Int32
        [DispId(0x8c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int LzAxisLineEx(float X0, float Y0, float Para1, float Para2, [MarshalAs(UnmanagedType.BStr)] string strText, short bPolar, short bZhouFuStart, short bZhouFuEnd);

        // 属性 LzAutoDxfLib._DLzAutoDxf.DragMode 的类型为 Int32
        [DispId(141)]
        public virtual extern int DragMode { [DispId(141), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(141), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.AutoRedraw 的类型为 Boolean
        [DispId(142)]
        public virtual extern bool AutoRedraw { [DispId(142), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(142), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.axlzView1 的类型为 Boolean
        [DispId(143)]
        public virtual extern bool axlzView1 { [DispId(143), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(143), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.BkColor16 的类型为 Int32
        [DispId(144)]
        public virtual extern int BkColor16 { [DispId(144), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(144), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.PenColor16 的类型为 Int32
        [DispId(145)]
        public virtual extern int PenColor16 { [DispId(145), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(145), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.DragShowMode 的类型为 Boolean
        [DispId(146)]
        public virtual extern bool DragShowMode { [DispId(146), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(146), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }

        // 属性 LzAutoDxfLib._DLzAutoDxf.Selected 的类型为 Boolean
        [DispId(147)]
        public virtual extern bool Selected { [DispId(147), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(147), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    }
}
