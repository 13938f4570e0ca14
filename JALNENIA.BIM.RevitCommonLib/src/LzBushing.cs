using System;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using AecModel.Utils;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 套管类
    /// 用于在开孔过程中辅助创造套管
    /// </summary>
    public class LzBushing
    {
        #region Fields

        private const string BushingLength = "套管长度";

        private const string BushingOutRadius = "套管外径";

        private const string BushingInRadius = "套管内径";

        private const string BushingOutWidth = "套管外宽";

        private const string BushingOutHeight = "套管外高";

        private const string BushingInWidth = "套管内宽";

        private const string BushingInHeight = "套管内高";

        private XYZ BushingNormal;

        private Document m_doc;

        /// <summary>
        /// 套管类型
        /// </summary>
        private BushingType m_BushingType;

        /// <summary>
        /// 外径或外宽
        /// </summary>
        private double m_outRadius;

        /// <summary>
        /// 内径或内宽
        /// </summary>
        private double m_inRadius;

        private double m_outWidth;

        private double m_outHeight;

        private double m_inWidth;

        private double m_inHeight;

        private double m_length;

        private double m_offset;

        private MEPCurve m_mepCurve;

        /// <summary>
        /// 用于创建相同套管方向的辅助admark，根据此admark创建穿孔或套管
        /// </summary>
        private Element m_punchElement;

        private FamilySymbol m_bushingFamilySymbol;

        /// <summary>
        /// 指定插入点
        /// 没有此参数，可能会错
        /// </summary>
        private XYZ m_originPoint;

        /// <summary>
        /// 多分段管线模式
        /// 绘制辅助线时，需要直接一次性绘制完成
        /// </summary>
        private bool m_isMultiplePipe;

        #endregion

        #region Properties

        public bool IsMultiplePipe
        {
            get
            {
                return m_isMultiplePipe;
            }

            set
            {
                m_isMultiplePipe = value;
            }
        }

        public XYZ OriginPoint
        {
            set
            {
                m_originPoint = value;
            }
        }

        public double Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        /// <summary>
        /// 设置套管(套管穿孔)所在位置，重复创建
        /// </summary>
        public MEPCurve MepCurve
        {
            get
            {
                return m_mepCurve;
            }
            set
            {
                m_mepCurve = value;
            }
        }

        /// <summary>
        /// 根据此族长度，绘制特定长度的收集穿孔辅助线
        /// </summary>
        public Element PunchElement
        {
            get
            {
                return m_punchElement;
            }
            set
            {
                m_punchElement = value;
            }
        }

        /// <summary>
        /// 套管类型，CoatedPipe、ChimneyPipe、SleevePipe
        /// </summary>
        public BushingType BushingType
        {
            get
            {
                return m_BushingType;
            }
            set
            {
                m_BushingType = value;
            }
        }

        /// <summary>
        /// 外圆管外径
        /// </summary>
        public double OutRadius
        {
            get
            {
                return m_outRadius;
            }
            set
            {
                m_outRadius = value;
            }
        }

        /// <summary>
        /// 内圆管内径
        /// </summary>
        public double InRadius
        {
            get
            {
                return m_inRadius;
            }
            set
            {
                m_inRadius = value;
            }
        }

        /// <summary>
        /// 方形外管宽
        /// 横向
        /// </summary>
        public double OutWidth
        {
            get
            {
                return m_outWidth;
            }
            set
            {
                m_outWidth = value;
            }
        }

        /// <summary>
        /// 方形外管高
        /// </summary>
        public double OutHeight
        {
            get
            {
                return m_outHeight;
            }
            set
            {
                m_outHeight = value;
            }
        }

        /// <summary>
        /// 方形内管宽
        /// </summary>
        public double InWidth
        {
            get
            {
                return m_inWidth;
            }
            set
            {
                m_inWidth = value;
            }
        }

        /// <summary>
        /// 方形内管高
        /// </summary>
        public double InHeight
        {
            get
            {
                return m_inHeight;
            }
            set
            {
                m_inHeight = value;
            }
        }

        public double Length
        {
            get
            {
                return m_length;
            }
            set
            {
                m_length = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Every creating member writes to this document and needs an open Revit transaction.
        /// </summary>
        public LzBushing(Document doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// 取得创建穿孔辅助线的长度，可根据不同套管类型进行调整
        /// </summary>
        private void SetBushingLengh()
        {
            // Any other type leaves m_length as it was.
            switch (m_BushingType)
            {
                case BushingType.CoatedPipe:
                    m_length = PluginConstants.CoatedBushingLength;
                    break;
                case BushingType.SleevePipe:
                    m_length = PluginConstants.SleeveBushingLength;
                    break;
                case BushingType.ChimneyPipe:
                    m_length = PluginConstants.ChimneyBushingLength;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 根据偏移值，以穿孔辅助线为中心线，计算套管所在位置
        /// </summary>
        private void SetBushingOriginByOffset()
        {
            // An explicit OriginPoint wins. Without one, the midpoint of PunchElement's first two
            // reference connectors is used when MepCurve is null; otherwise the point is derived
            // from MepCurve and PunchElement.
            XYZ helpCurveOrigin = m_originPoint;

            if (helpCurveOrigin == null)
            {
                if (MepCurve == null)
                {
                    helpCurveOrigin = (AecModel.StructElementHelper.GetLoc.GetReferenceConnectors(PunchElement)[0].Origin + AecModel.StructElementHelper.GetLoc.GetReferenceConnectors(PunchElement)[1].Origin) / 2;
                }
                else
                {
                    helpCurveOrigin = AecModel.StructElementHelper.GetLoc.GetLinkPunchHelpCurvePoint(m_mepCurve, PunchElement);
                }
            }

            // The result is stored back in m_originPoint, so a second call shifts it again. Origin
            // (0,0,0), normal (1,0,0) and Offset 0.5 give (0.5,0,0), then (1,0,0).
            var point = (helpCurveOrigin + BushingNormal * Offset);

            m_originPoint = point;
        }

        /// <summary>
        /// 加载套管族类型，并激活为可用状态
        /// </summary>
        private void LoadBushingFamilySymbol()
        {
            // The steel-plate setting decides which default family file is loaded; both are loaded
            // under the "LZDefaultFam" name.
            if (CurrentUserSetting.GetUserSetting(UserSettingKeys.IsLoadDefaultFam)
                && CurrentUserSetting.GetUserSetting(UserSettingKeys.IsUseSteelPlate))
            {
                var famPath = AecModel.PathHelper.GetExecutingPath.CombineFilePath(
                    PluginConstants.MechanicalShapedPlateFamilyName + ".rfa");

                AecModel.Creation.Fam.LoadFamily(m_doc, famPath, "LZDefaultFam");
            }
            else if (CurrentUserSetting.GetUserSetting(UserSettingKeys.IsLoadDefaultFam)
                && !CurrentUserSetting.GetUserSetting(UserSettingKeys.IsUseSteelPlate))
            {
                var famPath = AecModel.PathHelper.GetExecutingPath.CombineFilePath(
                    PluginConstants.OpenPunchFamilyName + ".rfa");

                AecModel.Creation.Fam.LoadFamily(m_doc, famPath, "LZDefaultFam");
            }

            // Symbols are picked by type name or from that family, depending on IsUserDefaultFam.
            // Only the first match is used, and it must be active before instances of it can be
            // placed. With no match, m_bushingFamilySymbol keeps its previous value.
            var rootCatProjHaveOpen = CurrentUserSetting.GetUserSetting(UserSettingKeys.IsUserDefaultFam)
                ? m_doc.GetAllElements<FamilySymbol>().Where(p => p.Name == PluginConstants.OpenPunchTypeName)
                : m_doc.GetAllFamilySymbol("LZDefaultFam");

            foreach (var item in rootCatProjHaveOpen)
            {
                var fam = item;

                if (!fam.IsActive)
                {
                    fam.Activate();
                }

                m_bushingFamilySymbol = fam;

                break;
            }
        }

        /// <summary>
        /// 获取管线或线管的中心曲线，便于计算旋转角度
        /// </summary>
        /// <returns></returns>
        private Line GetLineAxis()
        {
            //获取线管轴向
            Line p1 = AecModel.StructElementHelper.GetLoc.GetCurve(PunchElement) as Line;

            return p1;
        }

        /// <summary>
        /// 获取创建套管，需旋转的角度
        /// </summary>
        /// <returns></returns>
        private double GetRotateAngle()
        {
            XYZ destinationVec;
            double v2;

            //如果辅助线为线管，那么根据线管的中心曲线进行计算
            var curve = AecModel.StructElementHelper.GetLoc.GetCurve(m_mepCurve) as Line;
            if (curve == null)
            {
                destinationVec = BushingNormal.CrossProduct(XYZ.BasisZ);
                v2 = BushingNormal.DotProduct(destinationVec);
            }
            else
            {
                var hitEleAxis = curve.Direction;

                //根据相对坐标系的垂直方向计算方位变换
                //默认是XYZ.BasisX
                //和相对坐标系也是有区别的
                v2 = hitEleAxis.DotProduct(XYZ.BasisZ);

                // The comparisons are exact, so only a perfectly vertical or horizontal axis takes
                // these branches; anything else falls to the last one.
                if (Math.Abs(v2) == 1)
                {
                    var x = Math.Round(BushingNormal.X, 8);
                    var y = Math.Round(BushingNormal.Y, 8);

                    v2 = 0;

                    if (x == 1)
                    {
                        if (y == 1)
                        {
                            v2 = 1;
                        }
                        else if (y == -1)
                        {
                            v2 = -1;
                        }
                    }
                }
                else if (Math.Abs(v2) == 0)
                {
                    //获取线管中心曲线方向向量与送入坐标系的X值，如果AEC设置前视图为正面
                    //为XYZ.BasisY
                    destinationVec = hitEleAxis.CrossProduct(BushingNormal);
                    // A vector dotted with a cross product that contains it is zero. This branch
                    // and the other cross-product branches therefore give v2 of about 0 and an
                    // angle of about π/2.
                    v2 = BushingNormal.DotProduct(destinationVec);
                }
                else
                {
                    destinationVec = BushingNormal.CrossProduct(XYZ.BasisZ);
                    v2 = BushingNormal.DotProduct(destinationVec);
                }
            }

            //计算两个向量之间的夹角（弧度值）
            //如果中心曲线方向向量为Z坐标轴方向，需要平行的选取面，单独判断
            double angle = Math.Acos(v2);

            // Math.Acos returns 0 to π, and values outside [-1, 1] give NaN. Angles past π/2 fold
            // to the negative of their supplement: v2 = -0.5 gives 2π/3, then -π/3.
            if (angle > Math.PI * 0.5D)
            {
                angle = -(Math.PI - angle);
            }

            return angle;
        }

        /// <summary>
        /// 创建套管方法，具体根据不同的套管类型，进一步调整
        /// </summary>
        public void CreatBushing()
        {
            // Coated and sleeve types copy the host as a new pipe or conduit. The copy follows
            // PunchElement's curve in multiple-pipe mode and MepCurve's own curve otherwise. Any
            // MepCurve that is not a Pipe is cast as a Conduit, so a duct gives null there.
            if (m_BushingType == BushingType.CoatedPipe || m_BushingType == BushingType.SleevePipe)
            {
                if (this.MepCurve is Pipe)
                {
                    var levelId = (this.MepCurve as Pipe).ReferenceLevel.Id;

                    Curve curPip = null;

                    if (this.IsMultiplePipe)
                    {
                        curPip = (this.PunchElement.Location as LocationCurve).Curve;
                    }
                    else
                    {
                        curPip = (this.MepCurve.Location as LocationCurve).Curve;
                    }

                    var eleBpi = Pipe.Create(m_doc, (this.MepCurve as Pipe).MEPSystem.GetTypeId(), (this.MepCurve as Pipe).GetTypeId(),
                        levelId, curPip.GetEndPoint(0), curPip.GetEndPoint(1));

                    var pipe = eleBpi;

                    pipe.PipeType = (this.MepCurve as Pipe).PipeType;

                    // OutRadius is a radius; the diameter set is twice it.
                    pipe.Diameter = this.OutRadius * 2;

                    pipe.LookupParameter(PluginConstants.SleeveToFillSystem).Set(0);

                    GroupEx.RemoveAllGroup(pipe);

                    //套管本身不用考虑
                    var psp = pipe.LookupParameter(DimensionBusinessLogic.UPIDic[DimensionBusinessLogic.RevitBuiltInParam_RBS_CURVE_SLOPE_DOWN_PARAM][0]);

                    psp.Set(0);
                }
                else
                {
                    var levelId = (this.MepCurve as Conduit).ReferenceLevel.Id;

                    Curve curPip = null;

                    if (this.IsMultiplePipe)
                    {
                        curPip = (this.PunchElement.Location as LocationCurve).Curve;
                    }
                    else
                    {
                        curPip = (this.MepCurve.Location as LocationCurve).Curve;
                    }

                    var eleBpi = Conduit.Create(m_doc, (this.MepCurve as Conduit).GetTypeId(), curPip.GetEndPoint(0), curPip.GetEndPoint(1), levelId);

                    var cdt = eleBpi;

                    cdt.Diameter = this.OutRadius * 2;

                    cdt.LookupParameter(PluginConstants.SleeveToFillSystem).Set(0);

                    GroupEx.RemoveAllGroup(cdt);
                }
            }
            else if (m_BushingType == BushingType.ChimneyPipe)
            {
                // Chimney sleeves are a family instance placed on a temporary vertical reference
                // plane through OriginPoint (the model origin when none is set). The plane is
                // deleted once the parameters are set.
                LoadBushingFamilySymbol();

                //使用参照平面

                XYZ pt3 = m_originPoint ?? new XYZ(0, 0, 0);
                XYZ pt4 = new XYZ(pt3.X, pt3.Y, pt3.Z + 10);

                var pl = m_doc.Create.NewReferencePlane(pt3, pt4, XYZ.BasisX, m_doc.ActiveView);

                var cp = new ConnectorProfileType();

                cp = AecModel.StructElementHelper.GetConnectors.GetConnector(m_mepCurve).Shape;

                var testProfile = AecModel.Creation.Fam.NewSingleFamilyInstance(m_doc,
                    pl,
                    m_bushingFamilySymbol);

                // Round profiles set both outer diameter and outer width to the outer diameter.
                // Rectangular ones put OutHeight into the outer diameter slot and InHeight into the
                // inner one. Any other profile sets neither group.
                if (cp == ConnectorProfileType.Round)
                {
                    testProfile.LookupParameter(PluginConstants.BoshingOutDiameterName).Set(this.OutRadius * 2); //套管直径

                    testProfile.LookupParameter(PluginConstants.BoshingOutWidthName).Set(this.OutRadius * 2); //套管宽度

                    testProfile.LookupParameter(PluginConstants.BoshingWidthName).Set(this.InRadius * 2); //虚拟空间宽度

                    testProfile.LookupParameter(PluginConstants.BoshingDiameterName).Set(this.InRadius * 2); //虚拟空间直径
                }
                else if (cp == ConnectorProfileType.Rectangular)
                {
                    testProfile.LookupParameter(PluginConstants.BoshingOutDiameterName).Set(this.OutHeight); //套管直径

                    testProfile.LookupParameter(PluginConstants.BoshingOutWidthName).Set(this.OutWidth); //套管宽度

                    testProfile.LookupParameter(PluginConstants.BoshingWidthName).Set(this.InWidth); //虚拟空间宽度

                    testProfile.LookupParameter(PluginConstants.BoshingDiameterName).Set(this.InHeight); //虚拟空间直径
                }

                testProfile.LookupParameter("框类型").Set(m_mepCurve.Name);

                // Length is used as set through the Length property; this method does not compute
                // it.
                testProfile.LookupParameter(PluginConstants.BoshingHeightName).Set(this.Length); //套管厚度

                m_doc.Delete(pl.Id);
            }
        }

        #endregion

    }
}
