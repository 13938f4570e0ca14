/*
 * Declares a late-bound COM dispatch interface through which .NET code calls an external drawing
 * component's properties and methods. Because the interface is marked ComImport and
 * InterfaceIsIDispatch, it has no .NET implementation: a caller casts an existing COM object to
 * it, and every member access becomes an IDispatch::Invoke call keyed by its DispId. Scalars cross
 * as 4-byte floats, 32-bit ints and 16-bit shorts. Strings cross as BSTRs, and object parameters
 * cross as VARIANTs. Names and declaration order do not affect the call; only the DispId numbers
 * and each parameter list's order must match the component.
 */
using System;
using System.Runtime.InteropServices;

namespace LzAutoDxfLib
{
    #region ILzAutoDxf 接口定义
    //
    // COM组件接口的 GUID 是：74AA65C7-5FAE-4E26-A3EC-DE56D6889B9E
    //

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("74AA65C7-5FAE-4E26-A3EC-DE56D6889B9E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DLzAutoDxf
    {
        #region 属性
        /// <summary>
        /// Every property repeats its DispId on the property and on each accessor, and get and set
        /// are dispatched by that number. If one copy changes without the others, a single property
        /// ends up spread across two ids. Gaps in the numbering, here and further down, do no harm
        /// because members are looked up by id, not by position.
        /// </summary>
        [DispId(1)]
        int CurrView { [DispId(1)] get; [DispId(1)] set; }
        [DispId(2)]
        int CurrDraw { [DispId(2)] get; [DispId(2)] set; }
        [DispId(6)]
        int ThreeDimension { [DispId(6)] get; [DispId(6)] set; }
        /// <summary>
        /// Float properties travel as single-precision values. A double from the caller needs an
        /// explicit cast and keeps only about seven significant digits.
        /// </summary>
        [DispId(8)]
        float BiLiScale { [DispId(8)] get; [DispId(8)] set; }
        [DispId(9)]
        float BreakLineAng1 { [DispId(9)] get; [DispId(9)] set; }
        [DispId(11)]
        float BreakLineAng2 { [DispId(11)] get; [DispId(11)] set; }
        [DispId(12)]
        float BaseX0 { [DispId(12)] get; [DispId(12)] set; }
        [DispId(13)]
        float BaseY0 { [DispId(13)] get; [DispId(13)] set; }
        [DispId(14)]
        float SteelCircleDiaF { [DispId(14)] get; [DispId(14)] set; }
        [DispId(15)]
        float AxisCircleDia { [DispId(15)] get; [DispId(15)] set; }
        [DispId(16)]
        float DotSteelDia { [DispId(16)] get; [DispId(16)] set; }
        [DispId(17)]
        float LineHookLen { [DispId(17)] get; [DispId(17)] set; }
        [DispId(18)]
        float CurveHookLen { [DispId(18)] get; [DispId(18)] set; }
        [DispId(19)]
        float CurveHookDia { [DispId(19)] get; [DispId(19)] set; }
        [DispId(20)]
        float BenderTicLen { [DispId(20)] get; [DispId(20)] set; }
        [DispId(21)]
        float StrainSteelDia { [DispId(21)] get; [DispId(21)] set; }
        [DispId(22)]
        float BreakLineTic { [DispId(22)] get; [DispId(22)] set; }
        [DispId(23)]
        float BreakLineHig { [DispId(23)] get; [DispId(23)] set; }
        [DispId(24)]
        float SectionLineLen { [DispId(24)] get; [DispId(24)] set; }
        [DispId(25)]
        float SectionLineOff { [DispId(25)] get; [DispId(25)] set; }
        [DispId(26)]
        float WaveLineLen { [DispId(26)] get; [DispId(26)] set; }
        [DispId(27)]
        float WaveLineHig { [DispId(27)] get; [DispId(27)] set; }
        [DispId(28)]
        float LevelMarkHig { [DispId(28)] get; [DispId(28)] set; }
        [DispId(29)]
        float LevelMarkLen { [DispId(29)] get; [DispId(29)] set; }
        [DispId(30)]
        float GapTextToLine { [DispId(30)] get; [DispId(30)] set; }
        [DispId(31)]
        float DimLimitLen { [DispId(31)] get; [DispId(31)] set; }
        [DispId(35)]
        float LevelTxtHight { [DispId(35)] get; [DispId(35)] set; }
        [DispId(36)]
        float LeaderTxtHight { [DispId(36)] get; [DispId(36)] set; }
        [DispId(39)]
        float TextHightScale { [DispId(39)] get; [DispId(39)] set; }
        [DispId(40)]
        float LineWidthScale { [DispId(40)] get; [DispId(40)] set; }
        [DispId(41)]
        float DimensionScale { [DispId(41)] get; [DispId(41)] set; }
        /// <summary>
        /// This is the only unsigned member, and it crosses as a 32-bit unsigned integer. For
        /// example, 0xFFFFFFFF is 4294967295 and fits here, but it overflows an int, so a color
        /// held as int must be cast before assignment.
        /// </summary>
        [DispId(132)]
        uint bgColor { [DispId(132)] get; [DispId(132)] set; }
        [DispId(134)]
        int SelectMode { [DispId(134)] get; [DispId(134)] set; }
        [DispId(135)]
        int SelectGroup { [DispId(135)] get; [DispId(135)] set; }
        [DispId(136)]
        int CurrGroupID { [DispId(136)] get; [DispId(136)] set; }
        #endregion

        /// <summary>
        /// -552 is the standard DISPID_ABOUTBOX reserved for ActiveX controls, which lets hosts
        /// find this method by number. Renumbering it would break that lookup.
        /// </summary>
        [DispId(-552)]
        void AboutBox();
        /// <summary>
        /// Methods returning int hand back the component's 32-bit result unchanged. This
        /// declaration gives the value no meaning of its own, so callers must interpret it as the
        /// component defines it.
        /// </summary>
        [DispId(3)]
        int LzCircle(float X, float Y, float R);
        [DispId(4)]
        int ClearDraw(int Index);
        /// <summary>
        /// The managed string is converted to a length-prefixed BSTR for the duration of the call,
        /// and a null reference goes across as a null BSTR.
        /// </summary>
        [DispId(5)]
        int LoadDxf([MarshalAs(UnmanagedType.BStr)] string FileName);
        [DispId(7)]
        int InsertDxf(int FromDxf, int ToDxf, float X0, float Y0, float angle, float ScaleX, float ScaleY);
        /// <summary>
        /// Short parameters such as bPLine cross as 16-bit integers, not as bool. Callers therefore
        /// pass numbers, and the declaration does not say which values count as set.
        /// </summary>
        [DispId(10)]
        int LzCirclePLine(float X, float Y, float R, short bPLine);
        [DispId(42)]
        int Push_ENV();
        [DispId(43)]
        int Pop_ENV();
        [DispId(45)]
        void SetCurBiLi(float BiLiChi);
        [DispId(46)]
        void SetInsertCondition(float X, float Y, float angle, float Scale);
        [DispId(47)]
        void ResetInsertCondition();
        [DispId(48)]
        void SetBaseBiKuan(float BaseBiKuan);
        [DispId(49)]
        void SetCurBiKuan(float BiKuan);
        [DispId(50)]
        void SetCurColor([MarshalAs(UnmanagedType.BStr)] string sColor);
        [DispId(51)]
        void SetCurLayer([MarshalAs(UnmanagedType.BStr)] string sLayer);
        [DispId(52)]
        void SetCurStyle([MarshalAs(UnmanagedType.BStr)] string sStyle);
        [DispId(53)]
        void SetCurLType([MarshalAs(UnmanagedType.BStr)] string sLType);
        [DispId(54)]
        void SetCurDimStyle([MarshalAs(UnmanagedType.BStr)] string dimstyle);
        [DispId(55)]
        void SetDimColor([MarshalAs(UnmanagedType.BStr)] string sColor);
        [DispId(56)]
        void SetAxisColor([MarshalAs(UnmanagedType.BStr)] string sColor);
        [DispId(57)]
        void SetSteelColor([MarshalAs(UnmanagedType.BStr)] string sColor);
        [DispId(58)]
        void SetHatchColor([MarshalAs(UnmanagedType.BStr)] string sColor);
        [DispId(59)]
        void SetAxisLType([MarshalAs(UnmanagedType.BStr)] string sLType);
        [DispId(60)]
        float GetCurZiGao(int nType);
        [DispId(61)]
        float GetCurBiKuan(int nType);
        /// <summary>
        /// Both strings become separate BSTR arguments. Because dispatch arguments are matched by
        /// position, swapping strText and szTxtPos in a call compiles but hands each value to the
        /// other slot.
        /// </summary>
        [DispId(62)]
        int LzText(float X, float Y, float angle, [MarshalAs(UnmanagedType.BStr)] string strText, float Hight, [MarshalAs(UnmanagedType.BStr)] string szTxtPos);
        [DispId(63)]
        int Set_ENV(int FromDxf, int ToDxf);
        [DispId(64)]
        float GetAbsLength(float Len);
        [DispId(65)]
        float DX(float Riadus, float angle);
        [DispId(66)]
        float DY(float Riadus, float angle);
        [DispId(67)]
        float R(float Xs, float Ys, float Xe, float Ye);
        [DispId(68)]
        float A(float Xs, float Ys, float Xe, float Ye);
        [DispId(69)]
        float GetTextWidth([MarshalAs(UnmanagedType.BStr)] string szText, float Hight, float Radio);
        [DispId(70)]
        float GetTextHight([MarshalAs(UnmanagedType.BStr)] string Style);
        [DispId(71)]
        float GetTextRadio([MarshalAs(UnmanagedType.BStr)] string Style);
        [DispId(72)]
        void MoveTo(float X0, float Y0);
        [DispId(73)]
        void MoveTo_Relative(float Para1, float Para2, short bPolar);
        [DispId(74)]
        int Add_DimStyle([MarshalAs(UnmanagedType.BStr)] string strDimName, float fDimBlkWid, float fDimBlkLen, float fDimDle, float fDimExe, float fDimExo, float fDimGap, int nDimDec, [MarshalAs(UnmanagedType.BStr)] string strStyle, float fDimTxt);
        /// <summary>
        /// C# writes these default values into each caller at compile time, so the component always
        /// receives both strings. Editing a default here only affects callers that are recompiled.
        /// </summary>
        [DispId(75)]
        int LzAlignedDimA(float X0, float Y0, float X1, float Y1, float X2, float Y2, [MarshalAs(UnmanagedType.BStr)] string szTxtPos = "TC", [MarshalAs(UnmanagedType.BStr)] string strDimText = "");
        [DispId(76)]
        int LzAlignedDimB(float X0, float Y0, float Length, float angle, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, [MarshalAs(UnmanagedType.BStr)] string strDimText);
        /// <summary>
        /// UnmanagedType.Struct makes each object argument a VARIANT. A managed array passed here
        /// travels as a SAFEARRAY inside that VARIANT, with whatever element type the caller's
        /// array has, since the declaration fixes none.
        /// </summary>
        [DispId(77)]
        int LzContinueDimA(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, float X2, float Y2, float angle, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, [MarshalAs(UnmanagedType.BStr)] string strDimText);
        /// <summary>
        /// Length is a VARIANT like the arrays in the previous method, so the marshaler wraps
        /// whatever object is supplied, array or single value, without reshaping it.
        /// </summary>
        [DispId(78)]
        int LzContinueDimB(float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Length, float angle, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, [MarshalAs(UnmanagedType.BStr)] string strDimText);
        [DispId(79)]
        int LzAngularDimA(float Xc, float Yc, float Angle1, float Angle2, float Radius1, float Radius2, [MarshalAs(UnmanagedType.BStr)] string szTxtPos = "TC", [MarshalAs(UnmanagedType.BStr)] string strDimText = "");
        /// <summary>
        /// C# requires optional parameters to come after all required ones, which is why szTxtPos
        /// and strDimText close this list after the VARIANT Angle2.
        /// </summary>
        [DispId(80)]
        int LzAngularDimB(float Xc, float Yc, float Angle1, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Angle2, float Radius1, float Radius2, [MarshalAs(UnmanagedType.BStr)] string szTxtPos = "TC", [MarshalAs(UnmanagedType.BStr)] string strDimText = "");
        [DispId(81)]
        int LineTo(float Xe, float Ye, short bPLine);
        [DispId(82)]
        int LineTo_Relative(float Para1, float Para2, short bPolar, short bPLine);
        [DispId(83)]
        int LzLine(float X0, float Y0, float X1, float Y1, short bPLine);
        [DispId(84)]
        int LzLinesA(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, short bPLine);
        [DispId(85)]
        int LzLinesB(float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Para1, [MarshalAs(UnmanagedType.Struct)] object Para2, short bPolar, short bPLine);
        [DispId(86)]
        int LzArc(float Xc, float Yc, float R, float Angle0, float Angle1, short bPLine, float fBiKuan1, float fBiKuan2);
        /// <summary>
        /// Each of the three VARIANTs is marshaled on its own. Nothing at this interop layer makes
        /// them the same length or relates them to nPoint.
        /// </summary>
        [DispId(87)]
        int LzPLineA(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, [MarshalAs(UnmanagedType.Struct)] object GongDu, int nPolyType);
        [DispId(88)]
        int LzPLineB(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, [MarshalAs(UnmanagedType.Struct)] object GongDu, [MarshalAs(UnmanagedType.Struct)] object wid_1, [MarshalAs(UnmanagedType.Struct)] object wid_2, int nPolyType);
        [DispId(89)]
        int LzPLineC(float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Para1, [MarshalAs(UnmanagedType.Struct)] object Para2, short bPolar, [MarshalAs(UnmanagedType.Struct)] object GongDu, int nPolyType);
        [DispId(90)]
        int LzPLineD(float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Para1, [MarshalAs(UnmanagedType.Struct)] object Para2, short bPolar, [MarshalAs(UnmanagedType.Struct)] object GongDu, [MarshalAs(UnmanagedType.Struct)] object wid_1, [MarshalAs(UnmanagedType.Struct)] object wid_2, int nPolyType);
        [DispId(91)]
        int LzDoNut(float Xc, float Yc, float R1, float R2);
        [DispId(92)]
        int LzSolid(float X0, float Y0, float X1, float Y1, float X2, float Y2, float X3, float Y3);
        [DispId(93)]
        int LzRectangle_P(float X0, float Y0, float X1, float Y1, short bPLine);
        [DispId(94)]
        int LzRectangle_LB(float X0, float Y0, float fLenX, float fLenY, float angle, short bPLine);
        [DispId(95)]
        int LzForceSymbol(float X0, float Y0, float X1, float Y1, [MarshalAs(UnmanagedType.BStr)] string strText, float fArrowLen, float fArrowWid, float fTxtHight);
        [DispId(96)]
        int LzMomentSymbol(float X0, float Y0, float R, float Angle1, float Angle2, [MarshalAs(UnmanagedType.BStr)] string strText, float fArrowLen, float fArrowWid, float fTxtHight);
        [DispId(97)]
        int LzAxisLine(float X0, float Y0, float Para1, float Para2, [MarshalAs(UnmanagedType.BStr)] string strText, short bPolar, short bZhouFu);
        [DispId(98)]
        int LzDotSteel(float X0, float Y0, float angle, int nDis, [MarshalAs(UnmanagedType.Struct)] object Dis);
        [DispId(99)]
        int LzDotSteels(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xc, [MarshalAs(UnmanagedType.Struct)] object Yc, [MarshalAs(UnmanagedType.Struct)] object fDx, [MarshalAs(UnmanagedType.Struct)] object fDy);
        [DispId(100)]
        int LzDotSteels_Circle(float Xc, float Yc, float Radius, float Angle_s, int nDAngle, [MarshalAs(UnmanagedType.Struct)] object DAngle);
        /// <summary>
        /// Every argument here is a plain scalar, so nothing is boxed into a VARIANT. Float
        /// arguments given as double literals need an f suffix or a cast.
        /// </summary>
        [DispId(101)]
        int LzPLineSteelA(int Dia, float X0, float Y0, float Para1, float Para2, float Len1, float Len2, int nHook1, int nHook2, short bPolar, int nDish);
        [DispId(102)]
        int LzPLineSteelB(int Dia, int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, [MarshalAs(UnmanagedType.Struct)] object GongDu, int nHook1, int nHook2, int nDish);
        [DispId(103)]
        int LzPLineSteelC(int Dia, float X0, float Y0, int nSeg, [MarshalAs(UnmanagedType.Struct)] object Para1, [MarshalAs(UnmanagedType.Struct)] object Para2, [MarshalAs(UnmanagedType.Struct)] object GongDu, int nHook1, int nHook2, short bPolar, int nDish);
        [DispId(104)]
        int LzRectBinder(float X0, float Y0, float fLenX, float fLenY, float angle, int nList, float offset);
        [DispId(105)]
        int LzPolygonBinder(int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, int nList);
        [DispId(106)]
        int LzCircularBinder(float Xc, float Yc, float R);
        [DispId(107)]
        int LzSlabSteel(int Dia, float X0, float Y0, float X1, float Y1, float Len, int nHook, [MarshalAs(UnmanagedType.BStr)] string strText, int nHao);
        [DispId(108)]
        int LzSlabSteelDim(float X0, float Y0, float angle, [MarshalAs(UnmanagedType.BStr)] string strText, int nHao);
        [DispId(109)]
        int LzStrainSteel(float X0, float Y0, float X1, float Y1, short bFlag);
        [DispId(110)]
        int LzLeaderDim(float X0, float Y0, float Para1, float Para2, float Length, float angle, [MarshalAs(UnmanagedType.BStr)] string strText, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, short bPolar);
        [DispId(111)]
        int LzLeaderSteelDimA(float X0, float Y0, float Para1, float Para2, float Length, float angle, [MarshalAs(UnmanagedType.BStr)] string strText, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, int nHao, short bPolar);
        [DispId(112)]
        int LzLeaderSteelDimB(float X0, float Y0, float Para1, float Para2, float Length, float angle, int nDis, [MarshalAs(UnmanagedType.Struct)] object Dis, [MarshalAs(UnmanagedType.BStr)] string strText, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, int nHao, short bPara, short bPolar);
        [DispId(113)]
        int LzLeaderSteelDimC(float X0, float Y0, float Para1, float Para2, float Length, float angle, int nPoint, [MarshalAs(UnmanagedType.Struct)] object Xi, [MarshalAs(UnmanagedType.Struct)] object Yi, [MarshalAs(UnmanagedType.BStr)] string strText, [MarshalAs(UnmanagedType.BStr)] string szTxtPos, int nHao, short bPara, short bPolar);
        [DispId(114)]
        int LzBreakLine(float X0, float Y0, float X1, float Y1);
        [DispId(115)]
        int LzWaveLine(float X0, float Y0, float X1, float Y1);
        [DispId(116)]
        int LzSectionLine(float X0, float Y0, float X1, float Y1, [MarshalAs(UnmanagedType.BStr)] string strText, short bDown, short bPara);
        [DispId(117)]
        int LzHorizonLine(float X0, float Y0, float X1, float Y1, float fHight);
        [DispId(118)]
        int LzLevelMark(float X0, float Y0, float fLevel, float angle, short bLeft, short bDown, [MarshalAs(UnmanagedType.BStr)] string szTxtPos);
        [DispId(119)]
        int LzDrawingName(float X0, float Y0, [MarshalAs(UnmanagedType.BStr)] string strText, short bBiLi, [MarshalAs(UnmanagedType.BStr)] string szBiLiPos);
        /// <summary>
        /// MoveXYZ, RotXYZ and ScaleXYZ go across as VARIANTs, so the number and type of their
        /// elements are set by what the caller passes, not by this signature.
        /// </summary>
        [DispId(121)]
        int InsertDxf3D(int FromDxf, int ToDxf, [MarshalAs(UnmanagedType.Struct)] object MoveXYZ, [MarshalAs(UnmanagedType.Struct)] object RotXYZ, [MarshalAs(UnmanagedType.Struct)] object ScaleXYZ);
        /// <summary>
        /// The marshaler passes FileName through unchanged, so a relative path is not resolved
        /// against the .NET process directory before the call.
        /// </summary>
        [DispId(122)]
        int WriteDxf([MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// With eleven arguments, order matters most here. Dispatch fills arguments by position, so
        /// reordering these parameters would silently feed, for example, patAng into the patScale
        /// slot while the DispId still matches.
        /// </summary>
        [DispId(123)]
        int LzHatch(int Size_Bound, [MarshalAs(UnmanagedType.Struct)] object BoundX, [MarshalAs(UnmanagedType.Struct)] object BoundY, [MarshalAs(UnmanagedType.Struct)] object BoundBulge, [MarshalAs(UnmanagedType.BStr)] string patFilePath, [MarshalAs(UnmanagedType.BStr)] string patName, float patAng, float patScale, short patIsDouble, short isAssociative, int hatchStyle);
        [DispId(124)]
        int ZoomAll();
        [DispId(125)]
        int ClearView();
        [DispId(126)]
        int UpdateView();
        [DispId(127)]
        int Add_LTypeA([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string Sample, int NumLine_One_Circle, float Len_One_Circle, [MarshalAs(UnmanagedType.Struct)] object Len_i);
        [DispId(128)]
        int Add_LTypeB([MarshalAs(UnmanagedType.BStr)] string fnName, [MarshalAs(UnmanagedType.BStr)] string Name);
        [DispId(129)]
        int Add_Layer([MarshalAs(UnmanagedType.BStr)] string Name, int Color, [MarshalAs(UnmanagedType.BStr)] string LType);
        [DispId(130)]
        int Add_STyle([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string File_S, [MarshalAs(UnmanagedType.BStr)] string File_L, float Hight, float W_H);
        [DispId(131)]
        int Add_TrueType_STyle([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.BStr)] string FontName, float Hight, float W_H);
        [DispId(137)]
        int GetSelectedGroupID(int nIndex);
        [DispId(138)]
        int GetSelectedCount();
        [DispId(139)]
        void ClearSelectList();
        /// <summary>
        /// This member has its own DispId, separate from LzAxisLine at 97, so both remain callable.
        /// It differs only in taking two trailing short values in place of the single bZhouFu.
        /// </summary>
        [DispId(140)]
        int LzAxisLineEx(float X0, float Y0, float Para1, float Para2, [MarshalAs(UnmanagedType.BStr)] string strText, short bPolar, short bZhouFuStart, short bZhouFuEnd);
        /// <summary>
        /// The display settings that 007's draw-grids dialog sets take the next free DispIds, 141 to
        /// 147. DragMode holds a ControlDragMode value as its number.
        /// </summary>
        [DispId(141)]
        int DragMode { [DispId(141)] get; [DispId(141)] set; }
        /// <summary>
        /// For dispatch calls .NET converts a bool to VARIANT_BOOL, where true is sent as -1 and
        /// false as 0.
        /// </summary>
        [DispId(142)]
        bool AutoRedraw { [DispId(142)] get; [DispId(142)] set; }
        [DispId(143)]
        bool axlzView1 { [DispId(143)] get; [DispId(143)] set; }
        /// <summary>
        /// BkColor16 and PenColor16 are int, while bgColor is uint, and they are separate dispatch
        /// members. Any link between the values is up to the component, not this declaration.
        /// </summary>
        [DispId(144)]
        int BkColor16 { [DispId(144)] get; [DispId(144)] set; }
        [DispId(145)]
        int PenColor16 { [DispId(145)] get; [DispId(145)] set; }
        [DispId(146)]
        bool DragShowMode { [DispId(146)] get; [DispId(146)] set; }
        /// <summary>
        /// A member added after this one needs a DispId not used anywhere above. Two members
        /// sharing a number would both invoke the same component member.
        /// </summary>
        [DispId(147)]
        bool Selected { [DispId(147)] get; [DispId(147)] set; }
    }
    #endregion
}
