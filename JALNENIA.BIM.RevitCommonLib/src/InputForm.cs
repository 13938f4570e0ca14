/*
 * Collects opening and sleeve sizes in millimetres for Revit, converts them to feet in its
 * getters, and can cut the openings itself when given pipes. The constructor used decides which
 * sleeve getters return values and which controls InputForm_Load shows. Each edit of a size box
 * runs SetBushingParaByOpening, which rewrites the sleeve thickness and offset and enables OK. OK
 * stores the sizes in m_dimension. If AddModelContext was called, PunchModelContext then opens
 * every crossing in one transaction, adding sleeves and markers when asked. Callers read Dimension
 * and the getters after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Parameter dialog for an opening and its optional sleeve. The constructor used decides what
    /// the sleeve getters return. Outer sizes need a PunchBusinessLogic, and thickness and inner
    /// sizes need a PunchForm; in the other case they return 0. Text boxes hold millimetres, and
    /// the getters return feet.
    /// </summary>
    public class InputForm : RevitToolFormBase
    {
        #region Fields
        /// <summary>
        /// Set only by the PunchForm constructor. When non-null it enables the thickness and
        /// inner-size getters and lets SetBushingParaByPipe read the curve sizes.
        /// </summary>
        private readonly PunchForm m_punchFrm;

        /// <summary>
        /// Set by the PunchBusinessLogic constructor and by the UIDocument one. It gates the
        /// outer-size getters, the link and offset handlers, the division-line group and the
        /// punching done on OK.
        /// </summary>
        private readonly PunchBusinessLogic m_pbl;
    
        /// <summary>
        /// Backing field of LinkChangedFlag. InputForm_Load copies it into chkIsLink only when
        /// Dimension is already filled.
        /// </summary>
        private bool m_linkChangedFalg;

        private MEPCurve m_hitEle;

        /// <summary>
        /// Written by cb_Type selection or the BushingType setter. SetBushingEnabled uses it to
        /// pick defaults, and CreateBushing hands it to LzBushing.
        /// </summary>
        private BushingType m_bushingType;

        private bool m_selectHitEleFlag;

        /// <summary>
        /// Holds the helper pipe stored by CreatOutPipeByMultiplePipes or SetPipesParaByUser. The
        /// public CreatAssistPipe auto-property has its own storage and does not read this field.
        /// </summary>
        private Pipe m_creatAssistPipe;

        private double[] m_pipePara;

        /// <summary>
        /// Read by PunchModelContext for the opening sizes and by InputForm_Load to refill the
        /// boxes.
        /// </summary>
        private int[] m_dimension;

        /// <summary>
        /// Null unless AddModelContext ran. Only a non-null list makes btnOK_Click punch openings.
        /// </summary>
        private IList<Pipe> m_modelContext;

        /// <summary>
        /// Source of the marker family type in PunchModelContext. A null value means no markers are
        /// placed.
        /// </summary>
        private IList<Element> m_mepContext;
        #endregion

        #region Properties

        /// <summary>
        /// Auto-property; it is separate from m_creatAssistPipe, which the helper-pipe methods
        /// fill.
        /// </summary>
        public Pipe CreatAssistPipe { get; set; }

        public bool IsMultiplePipe
        {
            // chkMultiplePipe is checked by the designer, so this is true until the user clears
            // it.
            get { return chkMultiplePipe.Checked; }
        }

        /// <summary>
        /// Auto-property with its own storage; m_selectHitEleFlag is not behind it.
        /// </summary>
        public bool SelectHitEleFlag { get; set; }

        /// <summary>
        /// 开孔偏移值
        /// </summary>
        public double OpengingOffset
        {
            get
            {
                // Empty or non-numeric text throws FormatException here; there is no fallback
                // value.
                var offset = UnitConvertHelper.MmToFeet(double.Parse(txtOffset.Text));

                return offset;
            }
        }

        /// <summary>
        /// 套管偏移值
        /// </summary>
        public double BushingOffset
        {
            get
            {
                // Reads tbOffset, the sleeve offset, which is a different box from the txtOffset
                // that OpengingOffset reads. The same FormatException rule applies.
                var offset = UnitConvertHelper.MmToFeet(double.Parse(tbOffset.Text));

                return offset;
            }
        }

        /// <summary>
        /// 套管厚度
        /// </summary>
        public double BushingThickness
        {
            get
            {
                if(m_punchFrm != null)
                {
                    // "40" gives the feet value of 40 mm. Unlike the outer-size getters there is
                    // no empty check, so an empty box throws FormatException.
                    var thickness = UnitConvertHelper.MmToFeet(double.Parse(tbBushingThickness.Text));

                    return thickness;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 套管形状为圆形时，外径
        /// </summary>
        public double BushingOutRadius
        {
            get
            {
                if (m_pbl != null)
                {
                    // The diameter is halved in millimetres before conversion, so "200" gives the
                    // feet value of 100 mm. An empty box, as for a rectangular opening, counts as 0.
                    var radius = UnitConvertHelper.MmToFeet(txtDiameter.Text == "" ? 0 : double.Parse(txtDiameter.Text) / 2);

                    return radius;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 套管形状为圆形时，内径
        /// </summary>
        public double BushingInRadius
        {
            get
            {
                if (m_punchFrm != null)
                {
                    // Reads the text directly rather than BushingOutRadius, because that property
                    // is 0 unless a PunchBusinessLogic was supplied. Thickness is subtracted once:
                    // diameter 200 and thickness 20 give an inner radius of 80 mm.
                    var radius = UnitConvertHelper.MmToFeet(double.Parse(txtDiameter.Text) / 2) - BushingThickness;

                    return radius;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 套管形状为方形时，外宽
        /// </summary>
        public double BushingOutWidth
        {
            get
            {
                if (m_pbl != null)
                {
                    // An empty width box, as in circular mode, counts as 0 instead of throwing.
                    var width = UnitConvertHelper.MmToFeet(txtWidth.Text == "" ? 0 : double.Parse(txtWidth.Text));

                    return width;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 套管形状为方形时，外高
        /// </summary>
        public double BushingOutHeight
        {
            get
            {
                if (m_pbl != null)
                {
                    // Same empty-as-zero rule as BushingOutWidth, applied to the height box.
                    var height = UnitConvertHelper.MmToFeet(txtHeight.Text == "" ? 0 : double.Parse(txtHeight.Text));

                    return height;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 套管形状为方形时，内宽
        /// </summary>
        public double BushingInWidth
        {
            get
            {
                if (m_punchFrm != null)
                {
                    // Thickness comes off the width once per side: width 400 and thickness 40
                    // give 320 mm.
                    var width = UnitConvertHelper.MmToFeet(double.Parse(txtWidth.Text)) - 2 * BushingThickness;

                    return width;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 套管形状为方形时，内高
        /// </summary>
        public double BushingInHeight
        {
            get
            {
                if (m_punchFrm != null)
                {
                    // Same per-side subtraction as BushingInWidth: height 300 and thickness 25
                    // give 250 mm.
                    var height = UnitConvertHelper.MmToFeet(double.Parse(txtHeight.Text)) - 2 * BushingThickness;

                    return height;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 套管类型
        /// </summary>
        public BushingType BushingType
        {
            get { return m_bushingType; }
            set { m_bushingType = value; }
        }

        /// <summary>
        /// 判断是否添加套管
        /// </summary>
        public bool IsBushing
        {
            get
            {
                // The designer checks chkbushing, so sleeves are on by default.
                if (chkbushing.Checked)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public MEPCurve HitEle
        {
            get { return m_hitEle; }
            set { m_hitEle = value; }
        }

        public bool LinkChangedFlag
        {
            get { return m_linkChangedFalg; }
            set { m_linkChangedFalg = value; }
        }

        /// <summary>
        /// 判断是否选中链接模型实例
        /// </summary>
        public bool IsLinkInstance
        {
            get { return chkIsLink.Checked; }
        }

        /// <summary>
        /// 验证文本框
        /// </summary>
        public ControlValidator ControlValidator { get; private set; }

        /// <summary>
        /// 开孔形状
        /// </summary>
        public PunchBusinessLogic.OpeningShape OpeningShape
        {
            get
            {
                // Anything other than the circular button, including radBtnOffset or no button
                // checked, is reported as Rectangle.
                if (radBtnCircular.Checked)
                {
                    return PunchBusinessLogic.OpeningShape.Circular;
                }
                else
                {
                    return PunchBusinessLogic.OpeningShape.Rectangle;
                }
            }
        }

        /// <summary>
        /// 标注参数
        /// </summary>
        public int[] Dimension
        {
            // Stays null until OK is pressed. It then holds diameter, width, height and opening
            // offset as whole millimetres, in that order.
            get { return m_dimension; }
        }

        /// <summary>
        /// 选择的文字类型
        /// </summary>
        public TextNoteType SelectedTextNoteType
        {
            get
            {
                if (chkOpeningTag.Checked)
                {
                    // Also null when the selected item is not a TextNoteType.
                    return cmbTagType.SelectedItem as TextNoteType;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// With no argument, m_pbl and m_punchFrm both stay null, so every sleeve size getter
        /// returns 0.
        /// </summary>
        public InputForm()
        {
            // Builds all controls and wires the event handlers; the other constructors chain here
            // before storing their argument.
            InitializeComponent();
        }

        public InputForm(PunchBusinessLogic pbl)
            : this()
        {
            // Stored after InitializeComponent has run, and read later by InputForm_Load, so the
            // dialog layout follows this argument.
            m_pbl = pbl;
        }

        public InputForm(PunchForm pf)
            : this()
        {
            // With only a PunchForm, m_pbl stays null, so the outer-size getters return 0 and OK
            // never punches.
            m_punchFrm = pf;
        }

        /// <summary>
        /// 逐个开洞：确定后为AddModelContext给出的管线在它们穿过的墙和楼板上开洞、加套管
        /// </summary>
        public InputForm(UIDocument uiDoc, UIApplication uiApp)
            : this(new PunchBusinessLogic { UiDocument = uiDoc })
        {
        }

        #endregion

        #region Seriatim punch

        /// <summary>
        /// 超大房间按开洞处理
        /// </summary>
        public bool largeroomByOpenFlag;

        /// <summary>
        /// 楼板洞口以房间为基准
        /// </summary>
        public bool slabRoomBaseFlag;

        /// <summary>
        /// MEP上下文：模型中已有的开洞基点族实例；确定后在每个洞口处放置第一个基点的类型。
        /// 同时在cb_Type中列出可选的套管类型。
        /// </summary>
        public void AddMEPContext(List<Element> mepContext)
        {
            m_mepContext = mepContext;
            // Each call appends the three types again, so calling it twice lists each type twice.
            foreach (var type in new[] { BushingType.CoatedPipe, BushingType.SleevePipe, BushingType.ChimneyPipe })
            {
                cb_Type.Items.Add(type);
            }

            // Moving the selection from nothing to the first item raises SelectedIndexChanged, so
            // m_bushingType becomes CoatedPipe and its defaults are applied at once.
            cb_Type.SelectedIndex = 0;
        }

        /// <summary>
        /// 要开洞的管线
        /// </summary>
        public void AddModelContext(IEnumerable<Pipe> pipes)
        {
            // ToList copies the sequence at call time, so later changes to the source are not
            // seen. An empty list still makes OK run one empty transaction.
            m_modelContext = pipes.ToList();
        }

        private void cb_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast holds because AddMEPContext fills the list only with BushingType values.
            m_bushingType = (BushingType)cb_Type.SelectedItem;
            // Reapplies the enabled state, offset and default thickness for the newly chosen type.
            SetBushingEnabled();
        }

        /// <summary>
        /// 在每根管线穿过墙或楼板处开洞，勾选套管时加套管，并放置开洞基点
        /// </summary>
        private void PunchModelContext()
        {
            // Needs m_pbl, which only the PunchBusinessLogic and UIDocument constructors supply.
            var doc = m_pbl.ActiveDoc;
            // Takes the type of the first FamilyInstance in the MEP context. With no context or no
            // family instance, no markers are placed.
            var marker = m_mepContext == null ? null : m_mepContext.OfType<FamilyInstance>().Select(f => f.Symbol).FirstOrDefault();
            // Every opening, sleeve and marker goes into this one transaction. An exception leaves
            // the using block without Commit, so the disposed transaction does not keep partial
            // work.
            using (var trans = new Transaction(doc, "逐个开洞"))
            {
                trans.Start();
                foreach (var pipe in m_modelContext)
                {
                    foreach (var crossing in m_pbl.GetCrossings(pipe))
                    {
                        // Sizes come from m_dimension, in whole millimetres, converted to feet:
                        // 300 becomes about 0.984 ft. The opening offset in m_dimension[3] is not
                        // passed.
                        m_pbl.NewOpening(crossing, OpeningShape, UnitConvertHelper.MmToFeet(m_dimension[0]),
                            UnitConvertHelper.MmToFeet(m_dimension[1]), UnitConvertHelper.MmToFeet(m_dimension[2]));
                        // IsBushing is read again for every crossing, so it reflects the checkbox
                        // at the moment OK was pressed.
                        if (IsBushing)
                        {
                            CreateBushing(doc, crossing);
                        }

                        if (marker != null)
                        {
                            // The marker sits at the crossing point, with no host and no rotation.
                            doc.Create.NewFamilyInstance(crossing.Point, marker, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                        }
                    }
                }

                trans.Commit();
            }
        }

        /// <summary>
        /// 沿管线穿过构件的一段(辅助模型线，用后删除)创建套管
        /// </summary>
        private void CreateBushing(Document doc, PunchBusinessLogic.Crossing crossing)
        {
            // The casts require a straight, curve-located MEP element; an arc or a point-located
            // element throws InvalidCastException here.
            var direction = ((Line)((LocationCurve)crossing.MepCurve.Location).Curve).Direction;
            // Line.Direction is a unit vector, so a depth of 1 ft gives a half vector 0.5 ft long
            // on each side of the crossing point.
            var half = direction * (crossing.Depth / 2);
            // Chooses a reference axis that is not nearly parallel to the pipe. A Z component of
            // 0.95 picks X, so the cross product below never collapses to zero.
            var other = Math.Abs(direction.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX;
            // The normal is perpendicular to the pipe, so the plane through the crossing point
            // contains the helper line drawn next.
            var plane = SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(direction.CrossProduct(other).Normalize(), crossing.Point));
            // The helper line spans exactly the crossing depth, centred on the crossing point.
            var helper = doc.Create.NewModelCurve(Line.CreateBound(crossing.Point - half, crossing.Point + half), plane);

            // Every size comes from the getters. With the UIDocument constructor m_punchFrm is
            // null, so thickness and the inner sizes are passed as 0.
            var bushing = new LzBushing(doc)
            {
                BushingType = m_bushingType,
                MepCurve = crossing.MepCurve,
                PunchElement = helper,
                IsMultiplePipe = true,
                OutRadius = BushingOutRadius,
                InRadius = BushingInRadius,
                OutWidth = BushingOutWidth,
                OutHeight = BushingOutHeight,
                InWidth = BushingInWidth,
                InHeight = BushingInHeight,
                Length = crossing.Depth,
                Offset = BushingOffset
            };
            bushing.CreatBushing();

            // The helper line and its sketch plane are deleted only after CreatBushing has used
            // them, within the same open transaction.
            doc.Delete(new List<ElementId> { helper.Id, plane.Id });
        }

        #endregion

        #region Private Methoods

        /// <summary>
        /// 根据套管类型，初始化厚度
        /// </summary>
        private void SetBushingThickness()
        {
            // Sets the default thickness in millimetres for each sleeve type; any other type
            // leaves the current text unchanged.
            if (m_bushingType == BushingType.CoatedPipe)
            {
                tbBushingThickness.Text = "40";
            }
            else if(m_bushingType == BushingType.SleevePipe)
            {
                tbBushingThickness.Text = "20";
            }
            else if(m_bushingType == BushingType.ChimneyPipe)
            {
                tbBushingThickness.Text = "30";
            }
        }

        private void SetBushingEnabled()
        {
            // Chimney sleeves get a fixed offset of 0, with the offset and thickness inputs
            // locked. Thickness is set last, so the type default is written even when its box is
            // disabled.
            if(m_bushingType == BushingType.CoatedPipe || m_bushingType == BushingType.SleevePipe)
            {
                grpBushingOffset.Enabled = true;

                tbBushingThickness.Enabled = true;

                // Later size edits through SetBushingParaByOpening, and InputForm_Load when a
                // PunchBusinessLogic is present, overwrite this value.
                tbOffset.Text = "90";

                grpBushingPara.Enabled = true;
            }
            else if(m_bushingType == BushingType.ChimneyPipe)
            {
                grpBushingOffset.Enabled = false;

                tbBushingThickness.Enabled = false;

                tbOffset.Text = "0";

                grpBushingPara.Enabled = false;
            }

            SetBushingThickness();
        }

        private void SetPipeParaEnable(bool isCircle)
        {
            // Only switches which read-only size labels are shown; no input values change.
            if (isCircle)
            {
                //圆形
                lbPipeWidthName.Visible = false;
                lbPipeWidth.Visible = false;

                lbPipeHeightName.Visible = false;
                lbPipeHeight.Visible = false;

                lbPipeDiameterName.Visible = true;
                lbPipeDiameter.Visible = true;
            }
            else
            {
                //方形
                lbPipeWidthName.Visible = true;
                lbPipeWidth.Visible = true;

                lbPipeHeightName.Visible = true;
                lbPipeHeight.Visible = true;

                lbPipeDiameterName.Visible = false;
                lbPipeDiameter.Visible = false;
            }
        }

        private void SetUIParaByOpeningType()
        {
            // The sleeve parameter group is shown only for circular openings here;
            // chkbushing_CheckedChanged can show it again for either shape.
            if (radBtnCircular.Checked)
            {
                grpBushingPara.Visible = true;
            }
            else
            {
                grpBushingPara.Visible = false;
            }
        }

        /// <summary>
        /// 根据开孔参数设置套管参数
        /// </summary>
        private void SetBushingParaByOpening()
        {
            // Runs on every edit of diameter, width or height. The branch depends on which boxes
            // are empty, not on the chosen shape, so a non-empty diameter wins even in rectangle
            // mode. While a box holds text that is no number yet, such as a lone "-", OK is
            // disabled and nothing else changes. Example: diameter "300" gives thickness "25" and
            // offset "150".
            if (new[] { txtDiameter, txtWidth, txtHeight }.Any(box => box.Text != "" && !double.TryParse(box.Text, out _)))
            {
                btnOK.Enabled = false;
                return;
            }

            if (txtDiameter.Text != "")
            {
                //圆形孔口的外径
                double openningRadius = double.Parse(txtDiameter.Text) / 2;

                tbBushingThickness.Text = (openningRadius / 6).ToString();

                tbOffset.Text = openningRadius.ToString();

                // OK is enabled only here and in the rectangle branch, once a size has parsed.
                btnOK.Enabled = true;
            }
            else
            {
                double openingWidth;
                double openingHeight;

                if (txtHeight.Text == "" && txtWidth.Text == "")
                {
                    // With all three boxes empty it returns without touching OK, so OK keeps
                    // whatever state it had before.
                    return;
                }
                else if(txtWidth.Text != "")
                {
                    // The rectangle is treated as a square of the width, or of the height when
                    // width is empty: width "240" gives thickness "40" and offset "240".
                    openingWidth = double.Parse(txtWidth.Text);
                    openingHeight = openingWidth;
                }
                else
                {
                    openingHeight = double.Parse(txtHeight.Text);
                    openingWidth = openingHeight;
                }

                // The result is not rounded, so a width of 200 writes a fractional thickness text.
                tbBushingThickness.Text = (openingWidth / 6).ToString();

                tbOffset.Text = openingWidth.ToString();

                btnOK.Enabled = true;
            }
        }

        /// <summary>
        /// 根据风管参数设置套管参数
        /// </summary>
        private void SetBushingParaByPipe()
        {
            //外径
            //先简单的根据风管的宽度或者直径来确定套管的外径
            double bushingOutRadius = 0;
            // Without a PunchForm, bushingOutRadius stays 0 and only the formula below runs.
            if(m_punchFrm != null)
            {
                if(m_punchFrm.MepCurve is Pipe ||
                    m_punchFrm.MepCurve is Conduit)
                {
                    bushingOutRadius = m_punchFrm.DimMepCrv.Diameter;
                    // This assignment raises TextChanged, so SetBushingParaByOpening writes
                    // thickness and offset first. The lines at the end of this method then
                    // overwrite both.
                    txtDiameter.Text = bushingOutRadius.ToString();

                    SetPipeParaEnable(true);
                }
                else
                {
                    if (m_punchFrm.DimMepCrv.Shape == ConnectorProfileType.Oval)
                    {
                        //传入值为圆半径
                        bushingOutRadius = m_punchFrm.DimMepCrv.Diameter;
                        // The stored value is doubled, so an oval with value 100 shows a diameter
                        // of 200.
                        txtDiameter.Text = (bushingOutRadius*2).ToString();

                        SetPipeParaEnable(true);
                    }
                    else if (m_punchFrm.DimMepCrv.Shape == ConnectorProfileType.Rectangular)
                    {
                        double widthValue = m_punchFrm.DimMepCrv.Width;
                        double heightValue = m_punchFrm.DimMepCrv.Height;

                        // Rectangular curves leave bushingOutRadius at 0, so the thickness and
                        // offset written below are the fixed results for 0, not values taken from
                        // these sizes.
                        txtWidth.Text = widthValue.ToString();
                        txtHeight.Text = heightValue.ToString();

                        SetPipeParaEnable(false);
                    }
                }
            }

            //尽量去大外径值，套管内径一定大于风管外径
            var outRadius = ((int)bushingOutRadius - 20 / 5) * 5 + 5;

            //厚度
            //根据外径计算例如40mm，反推计算外径例如80mm
            var thickness = outRadius / 6;
            // Integer division truncates toward zero: 485 / 6 is 80 and -15 / 6 is -2.
            tbBushingThickness.Text = thickness.ToString();

            // 20 / 5 is the integer 4, so an input of 100 gives (100 − 4) × 5 + 5 = 485. The input
            // 0, as for rectangles, gives −15.
            tbOffset.Text = outRadius.ToString();
        }

        private Line[] GetFaceOrientation(PlanarFace planerFace, Document doc)
        {
            // offsetVal21 is 0, so the start point stays at the face origin. The single line
            // returned runs against the face normal for 10 / ScaleVal / 2.
            const double offsetVal21 = 0.0;

            // Half of 10 / ScaleVal is used as the line length.
            double offsetVal20 = 10 / AecModel.Utils.LzConvert.ScaleVal / 2;

            XYZ normVal = planerFace.FaceNormal;

            var st1 = planerFace.Origin;
            st1 = new XYZ(st1.X - planerFace.FaceNormal.X * offsetVal21, st1.Y - planerFace.FaceNormal.Y * offsetVal21, st1.Z - planerFace.FaceNormal.Z * offsetVal21);
            var st2 = new XYZ(st1.X - planerFace.FaceNormal.X * offsetVal20, st1.Y - planerFace.FaceNormal.Y * offsetVal20, st1.Z - planerFace.FaceNormal.Z * offsetVal20);
            var line = AecModel.Creation.Doc.NewLine(doc, false, st1, st2);
            return new[] { line };
        }

        private Pipe CreatOutPipeByMultiplePipes(List<Element> eles, Line[] lines, Document doc, ref double diameter)
        {

            // Requires m_pbl with OpenEleFra.LinkModelData set. makeKey stays null for any Axis
            // other than X, Y or Z, and its first call then throws. eles[0] must be a Pipe with a
            // system and a reference level. This method creates an element, so it needs an open
            // Revit transaction.
            Line line = lines[0];
            Func<XYZ, double> makeKey = null;
            switch (m_pbl.OpenEleFra.LinkModelData.Axis)
            {
                case Axis.X:
                    makeKey = (p) =>
                    {
                        return p.X;
                    };
                    break;
                case Axis.Y:
                    makeKey = (p) =>
                    {
                        return p.Y;
                    };
                    break;
                case Axis.Z:
                    makeKey = (p) =>
                    {
                        return p.Z;
                    };
                    break;
            }

            // Lines are grouped by the axis coordinate of their start point. Each group keeps the
            // end points with the lowest and highest coordinate on that axis.
            int cnt = lines.Count();
            //通过分组，来求取多个风管的边界值
            var q = lines.GroupBy(groupLine => makeKey(groupLine.GetEndPoint(0)))
                .Select(g => new
                {
                    min = g.Select(minLine => minLine.GetEndPoint(1)).OrderBy(makeKey).First(),
                    max = g.Select(maxLine => maxLine.GetEndPoint(1)).OrderBy(makeKey).Last(),
                }).ToArray();
            // Starts the running sum with the first group's midpoint on the chosen axis.
            double firstSum = (makeKey(q[0].min) + makeKey(q[0].max)) / 2;
            var minPoint = q[0].min;
            var maxPoint = q[0].max;
            for (int i = 1; i < q.Count(); i++)
            {
                var temp = q[i].min;
                // Strict comparisons keep the earlier point when two extremes tie.
                if (makeKey(minPoint) > makeKey(temp))
                {
                    minPoint = temp;
                }
                temp = q[i].max;
                if (makeKey(maxPoint) < makeKey(temp))
                {
                    maxPoint = temp;
                }
                firstSum += (makeKey(q[i].min) + makeKey(q[i].max)) / 2;
            }
            // The divisor is the number of lines, which equals the number of groups only when
            // every start key is distinct. Two groups with midpoints 2 and 4 over two lines give
            // 3.
            double firstVal = firstSum / cnt;

            // Both extreme points take the mean on the chosen axis, so the line between them lies
            // where that coordinate equals firstVal.
            switch (m_pbl.OpenEleFra.LinkModelData.Axis)
            {
                case Axis.X:
                    minPoint = new XYZ(firstVal, minPoint.Y, minPoint.Z);
                    maxPoint = new XYZ(firstVal, maxPoint.Y, maxPoint.Z);

                    break;
                case Axis.Y:
                    minPoint = new XYZ(minPoint.X, firstVal, minPoint.Z);
                    maxPoint = new XYZ(maxPoint.X, firstVal, maxPoint.Z);
                    break;
                case Axis.Z:
                    minPoint = new XYZ(minPoint.X, minPoint.Y, firstVal);
                    maxPoint = new XYZ(maxPoint.X, maxPoint.Y, firstVal);

                    break;
            }
            // Only the end point of this line is read below.
            var subPipLine = AecModel.Creation.Doc.NewLine(doc, false, minPoint, maxPoint);

            var outPipe = eles[0] as Pipe;
            // Hands the first pipe's diameter, in Revit's internal feet, back to the caller
            // through the ref parameter.
            diameter = outPipe.Diameter;


            // Only the end point of that line is used. The helper pipe starts 5 ft above it (Revit
            // internal units are feet), runs 5 ft toward -X, and takes the diameter of eles[0].
            XYZ subLinePt = new XYZ(subPipLine.GetEndPoint(1).X, subPipLine.GetEndPoint(1).Y, subPipLine.GetEndPoint(1).Z + 5);

            m_creatAssistPipe = Pipe.Create(doc, outPipe.MEPSystem.GetTypeId(), outPipe.GetTypeId(),
                outPipe.ReferenceLevel.Id, subLinePt,
                subLinePt - new XYZ(5F, 0F, 0F));

            // Pipe.Create takes no size, so the diameter is copied onto the new pipe afterwards.
            m_creatAssistPipe.Diameter = diameter;
            // Clears the helper pipe's assembly code and removes it from any group before it is
            // kept in m_creatAssistPipe and returned.
            m_creatAssistPipe.LookupParameter(DimensionBusinessLogic.UPIDic[DimensionBusinessLogic.RevitBuiltInParam_OME_RACEWAY_ASSEMBLYCODE][0]).Set("");

            GroupEx.RemoveAllGroup(m_creatAssistPipe);

            return m_creatAssistPipe;
        }

        /// <summary>
        /// 根据hitEle获取套管尺寸等参数
        /// </summary>
        /// <param name="hitEle"></param>
        public void SetPipeParaByUser(Element hitEle)
        {
            //为圆形
            if (hitEle is Pipe || hitEle is Conduit)
            {
                // Pipes and conduits are read as round from Diameter. Anything else is read as
                // rectangular from its connector, and nothing changes when no connector is found.
                var outputPipe = hitEle as MEPCurve;

                // 304.8 mm per foot: a diameter of 0.5 ft gives "152.4". Writing the box also runs
                // SetBushingParaByOpening.
                double d2 = outputPipe.Diameter * 304.8;

                txtDiameter.Text = d2.ToString();

                SetPipeParaEnable(true);
            }
            else
            {
                //为方形
                Connector finalConFlg = AecModel.StructElementHelper.GetConnectors.GetConnector(hitEle);

                if(finalConFlg == null)
                {
                    // With no connector, the size boxes keep their previous values.
                    return;
                }
                else
                {
                    // The connector sizes are feet and are converted to millimetres, as for the
                    // round case.
                    double width = finalConFlg.Width * 304.8;
                    double height = finalConFlg.Height * 304.8;

                    txtWidth.Text = width.ToString();
                    txtHeight.Text = height.ToString();

                    SetPipeParaEnable(false);
                }
            }
        }

        public Element SetPipesParaByUser(List<Element> eles, Document doc)
        {
            // The first element is kept as the helper pipe (null if it is not a Pipe), and every
            // later one is deleted, so this needs an open transaction. The size boxes take the
            // first element's sizes. Returns null, deleting nothing, when the first element is not
            // round and has no connector.
            double diameter = 0.0;
            ControlHelper.SetComboxColorType(null);
            int cNum = 0;
            foreach (var e in eles)
            {
                //为第一个插入的辅助线为
                if (cNum == 0)
                {
                    //创建的辅助线
                    m_creatAssistPipe = e as Pipe;
                }
                else
                {
                    //删除之后插入的辅助线
                    doc.Delete(e.Id);
                    // cNum is incremented only after the first element, so it stays 1 and every
                    // later element reaches this branch.
                    continue;
                }

                //为圆形
                if (e is Pipe || e is Conduit)
                {
                    var outputPipe = e as MEPCurve;

                    // Same feet-to-millimetre conversion as SetPipeParaByUser; the box edit also
                    // rewrites thickness and offset.
                    double d2 = outputPipe.Diameter * 304.8;


                    txtDiameter.Text = d2.ToString();

                    SetPipeParaEnable(true);
                }
                else
                {
                    //为方形
                    Connector finalConFlg = AecModel.StructElementHelper.GetConnectors.GetConnector(e);

                    if (finalConFlg == null)
                    {
                        return null;
                    }
                    else
                    {
                        double width = finalConFlg.Width * 304.8;
                        double height = finalConFlg.Height * 304.8;

                        txtWidth.Text = width.ToString();
                        txtHeight.Text = height.ToString();

                        SetPipeParaEnable(false);
                    }
                }

                cNum++;
            }

            // Returns the first element as a Pipe, the same object now held in m_creatAssistPipe.
            return m_creatAssistPipe;
        }

        #endregion

        #region Events handler

        private void InputForm_Load(object sender, EventArgs e)
        {
            if (m_punchFrm != null || m_pbl != null)
            {
                // A PunchBusinessLogic or PunchForm enlarges the dialog to show the sleeve
                // controls. The circular handler is called directly to apply its layout and
                // validation without a click.
                this.Height = 248;

                // groupBox1 holds the thickness box and grpBushingOffset the sleeve offset box;
                // both start hidden in the designer.
                groupBox1.Visible = true;
                grpBushingOffset.Visible = true;

                tbBushingThickness.Enabled = true;

                // Applies defaults for the current m_bushingType. When AddMEPContext ran before
                // the form was shown, that type is CoatedPipe.
                SetBushingEnabled();

                radBtnCircular_CheckedChanged(null, null);

                chkbushing.Visible = true;
            }

            if(m_pbl != null)
            {
                // The division-line group holds chkMultiplePipe and is shown only with a
                // PunchBusinessLogic.
                grbDivisionLine.Visible = true;
                // Runs after SetBushingEnabled, so with a PunchBusinessLogic this 150 replaces the
                // 90 or 0 set there.
                tbOffset.Text = "150";
            }

            // Dimension is filled only by OK. A fresh instance therefore returns here with OK
            // disabled, and with the link checkbox and tag list left uninitialised.
            if (Dimension == null)
            {
                // The designer already checks this button, so this assignment raises no
                // CheckedChanged. With the parameterless constructor,
                // radBtnCircular_CheckedChanged never runs at load, and label1 and label2 stay
                // disabled.
                radBtnCircular.Checked = true;
                btnOK.Enabled = false;
                return;
            }

            // Each assignment raises SetBushingParaByOpening. Dimension[0] always writes non-empty
            // text such as "0", so the diameter branch wins and a reopened rectangle gets
            // thickness and offset 0.
            txtDiameter.Text = Dimension[0].ToString();
            txtWidth.Text = Dimension[1].ToString();
            txtHeight.Text = Dimension[2].ToString();

            // OpeningShape is read from the radio buttons, so these lines write back their current
            // state rather than a stored shape.
            radBtnCircular.Checked = OpeningShape == PunchBusinessLogic.OpeningShape.Circular;
            radBtnRectangle.Checked = OpeningShape == PunchBusinessLogic.OpeningShape.Rectangle;

            //初始化是否由链接中的模型实例触发
            chkIsLink.Checked = m_linkChangedFalg;

            // Only clears the list; no tag types are added here.
            cmbTagType.Items.Clear();
        }

        private void radBtnCircular_CheckedChanged(object sender, EventArgs e)
        {
            // Runs both when this button is checked and when it is unchecked, since Checked is not
            // tested. Each run adds a Validating subscription; += does not check for an existing
            // one, and -= removes only one.
            label1.Enabled = true;
            label2.Enabled = true;

            txtDiameter.Enabled = true;

            label3.Enabled = false;
            label4.Enabled = false;
            label5.Enabled = false;
            label6.Enabled = false;

            txtWidth.Enabled = false;
            txtHeight.Enabled = false;

            // Only the boxes for the current shape get the empty-value check from the validator.
            txtDiameter.Validating += ControlValidator.OnEmptyValidate;
            txtWidth.Validating -= ControlValidator.OnEmptyValidate;
            txtHeight.Validating -= ControlValidator.OnEmptyValidate;

            SetPipeParaEnable(true);

            SetUIParaByOpeningType();
        }

        private void radBtnRectangle_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the circular handler; the same subscription counting applies to txtWidth
            // and txtHeight.
            label3.Enabled = true;
            label4.Enabled = true;
            label5.Enabled = true;
            label6.Enabled = true;

            txtWidth.Enabled = true;
            txtHeight.Enabled = true;

            label1.Enabled = false;
            label2.Enabled = false;

            txtDiameter.Enabled = false;

            // Width and height must both be filled in rectangle mode; the diameter check is
            // removed.
            txtWidth.Validating += ControlValidator.OnEmptyValidate;
            txtHeight.Validating += ControlValidator.OnEmptyValidate;
            txtDiameter.Validating -= ControlValidator.OnEmptyValidate;

            SetPipeParaEnable(false);

            SetUIParaByOpeningType();
        }

        private void radBtnOffset_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A box left empty, such as one disabled or hidden for the current shape, counts as
            // 0, and a decimal size such as "114.3" is rounded to whole millimetres.
            var diameter = txtDiameter.Text == "" ? 0 : Convert.ToInt32(double.Parse(txtDiameter.Text));

            var width = txtWidth.Text == "" ? 0 : Convert.ToInt32(double.Parse(txtWidth.Text));

            var height = txtHeight.Text == "" ? 0 : Convert.ToInt32(double.Parse(txtHeight.Text));

            var offset = txtOffset.Text == "" ? 0 : Convert.ToInt32(double.Parse(txtOffset.Text));

            // Order matters: PunchModelContext reads indices 0, 1 and 2 as diameter, width and
            // height.
            m_dimension = new[] { diameter, width, height, offset };

            // Punching runs before DialogResult is set, so an exception from Revit leaves the
            // dialog open.
            if (m_modelContext != null)
            {
                PunchModelContext();
            }

            // DialogResult is set before Close so the caller of ShowDialog sees OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCanCel_Click(object sender, EventArgs e)
        {
            // Both the btnCanCel field and the designer's local btnCancel, which is the form's
            // CancelButton, are wired to this handler.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void chkOpeningTag_CheckedChanged(object sender, EventArgs e)
        {
            // The tag type list is usable only while tagging is checked; SelectedTextNoteType
            // returns null otherwise.
            if (chkOpeningTag.Checked)
            {
                cmbTagType.Enabled = true;
            }
            else
            {
                cmbTagType.Enabled = false;
            }
        }

        private void chkIsLink_CheckedChanged(object sender, EventArgs e)
        {
            // The opening offset box is shown only for linked model instances.
            label6.Visible = chkIsLink.Checked;
            txtOffset.Visible = chkIsLink.Checked;

            // Without a PunchBusinessLogic, only the visibility of the offset controls changes.
            if (m_pbl == null)
                return;

            if (chkIsLink.Checked)
            {
                // Switching discards the current host element and either starts fresh link data
                // from the active document or clears it. Failures are only logged, so afterwards
                // LinkModelData can disagree with the checkbox.
                try
                {
                    // The current host is dropped before the link data is replaced, in both
                    // branches.
                    m_pbl.OpenEleFra.DelHostEle();
                    m_pbl.OpenEleFra.LinkModelData = new HostLinkData(m_pbl.ActiveDoc);
                }
                catch (Exception ex)
                {
                    Log.WriteLog(ex.ToString());
                }
            }
            else
            {
                try
                {
                    m_pbl.OpenEleFra.DelHostEle();
                    m_pbl.OpenEleFra.LinkModelData = null;
                }
                catch (Exception ex)
                {
                    Log.WriteLog(ex.ToString());
                }
            }
        }

        private void chkbushing_CheckedChanged(object sender, EventArgs e)
        {
            // The sleeve type and offset groups follow this checkbox for either shape, overriding
            // SetUIParaByOpeningType.
            grpBushingPara.Visible = chkbushing.Checked;
            grpBushingOffset.Visible = chkbushing.Checked;
        }

        private void txtDiameter_TextChanged(object sender, EventArgs e)
        {
            // The diameter, width and height handlers all run the same recalculation.
            SetBushingParaByOpening();
        }

        private void txtWidth_TextChanged(object sender, EventArgs e)
        {
            SetBushingParaByOpening();
        }

        private void txtHeight_TextChanged(object sender, EventArgs e)
        {
            SetBushingParaByOpening();
        }

        private void txtOffset_TextChanged(object sender, EventArgs e)
        {
            // With no PunchBusinessLogic there is no cached data to drop.
            if (m_pbl == null)
                return;

            // Every edit of the opening offset drops the cached link data and stack model data.
            m_pbl.OpenEleFra.LinkData = null;

            m_pbl.StackModelData = null;
        }

        private void chkMultiplePipe_CheckedChanged(object sender, EventArgs e)
        {
            // Runs only on change. The designer checks chkMultiplePipe before attaching this
            // handler, so txtOffset starts enabled.
            if (chkMultiplePipe.Checked)
            {
                // Matching multiple pipes locks the opening offset; clearing it unlocks the box.
                txtOffset.Enabled = false;
            }
            else
            {
                txtOffset.Enabled = true;
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        ///  清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns errorProvider1, which the designer creates with this container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Button btnCancel;
            this.radBtnRectangle = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lbBushingUnite = new System.Windows.Forms.Label();
            this.tbBushingThickness = new System.Windows.Forms.TextBox();
            this.grpPipePra = new System.Windows.Forms.GroupBox();
            this.lbUnit6 = new System.Windows.Forms.Label();
            this.lbPipeHeight = new System.Windows.Forms.Label();
            this.lbPipeWidth = new System.Windows.Forms.Label();
            this.lbPipeDiameter = new System.Windows.Forms.Label();
            this.lbPipeWidthName = new System.Windows.Forms.Label();
            this.lbPipeHeightName = new System.Windows.Forms.Label();
            this.lbPipeDiameterName = new System.Windows.Forms.Label();
            this.lbPipePra = new System.Windows.Forms.Label();
            this.labTagType = new System.Windows.Forms.Label();
            this.cmbTagType = new JALNENIA.BIM.RevitCommonLib.AutoSizeComboBox();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCanCel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDiameter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radBtnCircular = new System.Windows.Forms.RadioButton();
            this.radBtnOffset = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtOffset = new System.Windows.Forms.TextBox();
            this.chkOpeningTag = new System.Windows.Forms.CheckBox();
            this.chkIsLink = new System.Windows.Forms.CheckBox();
            this.chkbushing = new System.Windows.Forms.CheckBox();
            this.grbDivisionLine = new System.Windows.Forms.GroupBox();
            this.chkMultiplePipe = new System.Windows.Forms.CheckBox();
            this.grpBushingOffset = new System.Windows.Forms.GroupBox();
            this.lbLeftOffset = new System.Windows.Forms.Label();
            this.tbOffset = new System.Windows.Forms.TextBox();
            this.grpBushingPara = new System.Windows.Forms.GroupBox();
            this.cb_Type = new System.Windows.Forms.ComboBox();
            this.ms = new JALNENIA.BIM.RevitCommonLib.ControlValidator();
            this.pctBoxOpening = new System.Windows.Forms.PictureBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.grpPipePra.SuspendLayout();
            this.grbDivisionLine.SuspendLayout();
            this.grpBushingOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxOpening)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(274, 200);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(78, 26);
            btnCancel.TabIndex = 26;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.btnCanCel_Click);
            // 
            // radBtnRectangle
            // 
            this.radBtnRectangle.Location = new System.Drawing.Point(161, 18);
            this.radBtnRectangle.Name = "radBtnRectangle";
            this.radBtnRectangle.Size = new System.Drawing.Size(62, 16);
            this.radBtnRectangle.TabIndex = 4;
            this.radBtnRectangle.Text = "方形    ";
            this.radBtnRectangle.UseVisualStyleBackColor = true;
            this.radBtnRectangle.CheckedChanged += new System.EventHandler(this.radBtnRectangle_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Location = new System.Drawing.Point(175, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "宽度：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.lbBushingUnite);
            this.groupBox1.Controls.Add(this.tbBushingThickness);
            this.groupBox1.Location = new System.Drawing.Point(3, 85);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(207, 50);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "厚度";
            this.groupBox1.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(-7, 25);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(47, 13);
            this.label9.TabIndex = 22;
            this.label9.Text = "厚度值：";
            // 
            // lbBushingUnite
            // 
            this.lbBushingUnite.AutoSize = true;
            this.lbBushingUnite.Location = new System.Drawing.Point(140, 25);
            this.lbBushingUnite.Name = "lbBushingUnite";
            this.lbBushingUnite.Size = new System.Drawing.Size(11, 13);
            this.lbBushingUnite.TabIndex = 21;
            this.lbBushingUnite.Text = "8";
            // 
            // tbBushingThickness
            // 
            this.tbBushingThickness.Location = new System.Drawing.Point(44, 22);
            this.tbBushingThickness.MaxLength = 22;
            this.tbBushingThickness.Name = "tbBushingThickness";
            this.tbBushingThickness.Size = new System.Drawing.Size(90, 20);
            this.tbBushingThickness.TabIndex = 24;
            this.tbBushingThickness.Text = "40";
            this.tbBushingThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // grpPipePra
            // 
            this.grpPipePra.Controls.Add(this.lbUnit6);
            this.grpPipePra.Controls.Add(this.lbPipeHeight);
            this.grpPipePra.Controls.Add(this.lbPipeWidth);
            this.grpPipePra.Controls.Add(this.lbPipeDiameter);
            this.grpPipePra.Controls.Add(this.lbPipeWidthName);
            this.grpPipePra.Controls.Add(this.lbPipeHeightName);
            this.grpPipePra.Controls.Add(this.lbPipeDiameterName);
            this.grpPipePra.Location = new System.Drawing.Point(3, 2);
            this.grpPipePra.Name = "grpPipePra";
            this.grpPipePra.Size = new System.Drawing.Size(199, 80);
            this.grpPipePra.TabIndex = 39;
            this.grpPipePra.TabStop = false;
            this.grpPipePra.Text = "预埋管道尺寸";
            // 
            // lbUnit6
            // 
            this.lbUnit6.AutoSize = true;
            this.lbUnit6.Location = new System.Drawing.Point(129, 55);
            this.lbUnit6.Name = "lbUnit6";
            this.lbUnit6.Size = new System.Drawing.Size(14, 13);
            this.lbUnit6.TabIndex = 6;
            this.lbUnit6.Text = "6";
            // 
            // lbPipeHeight
            // 
            this.lbPipeHeight.AutoSize = true;
            this.lbPipeHeight.Location = new System.Drawing.Point(63, 54);
            this.lbPipeHeight.Name = "lbPipeHeight";
            this.lbPipeHeight.Size = new System.Drawing.Size(22, 13);
            this.lbPipeHeight.TabIndex = 5;
            this.lbPipeHeight.Text = "188";
            // 
            // lbPipeWidth
            // 
            this.lbPipeWidth.AutoSize = true;
            this.lbPipeWidth.Location = new System.Drawing.Point(63, 36);
            this.lbPipeWidth.Name = "lbPipeWidth";
            this.lbPipeWidth.Size = new System.Drawing.Size(22, 13);
            this.lbPipeWidth.TabIndex = 4;
            this.lbPipeWidth.Text = "188";
            // 
            // lbPipeDiameter
            // 
            this.lbPipeDiameter.AutoSize = true;
            this.lbPipeDiameter.Location = new System.Drawing.Point(63, 17);
            this.lbPipeDiameter.Name = "lbPipeDiameter";
            this.lbPipeDiameter.Size = new System.Drawing.Size(22, 13);
            this.lbPipeDiameter.TabIndex = 3;
            this.lbPipeDiameter.Text = "188";
            // 
            // lbPipeWidthName
            // 
            this.lbPipeWidthName.AutoSize = true;
            this.lbPipeWidthName.Location = new System.Drawing.Point(23, 36);
            this.lbPipeWidthName.Name = "lbPipeWidthName";
            this.lbPipeWidthName.Size = new System.Drawing.Size(34, 13);
            this.lbPipeWidthName.TabIndex = 2;
            this.lbPipeWidthName.Text = "宽度:";
            // 
            // lbPipeHeightName
            // 
            this.lbPipeHeightName.AutoSize = true;
            this.lbPipeHeightName.Location = new System.Drawing.Point(23, 54);
            this.lbPipeHeightName.Name = "lbPipeHeightName";
            this.lbPipeHeightName.Size = new System.Drawing.Size(34, 13);
            this.lbPipeHeightName.TabIndex = 1;
            this.lbPipeHeightName.Text = "高度:";
            // 
            // lbPipeDiameterName
            // 
            this.lbPipeDiameterName.AutoSize = true;
            this.lbPipeDiameterName.Location = new System.Drawing.Point(23, 18);
            this.lbPipeDiameterName.Name = "lbPipeDiameterName";
            this.lbPipeDiameterName.Size = new System.Drawing.Size(34, 13);
            this.lbPipeDiameterName.TabIndex = 0;
            this.lbPipeDiameterName.Text = "直径:";
            // 
            // lbPipePra
            // 
            this.lbPipePra.AutoSize = true;
            this.lbPipePra.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbPipePra.Location = new System.Drawing.Point(9, 93);
            this.lbPipePra.Name = "lbPipePra";
            this.lbPipePra.Size = new System.Drawing.Size(29, 13);
            this.lbPipePra.TabIndex = 8;
            this.lbPipePra.Text = "管道";
            // 
            // labTagType
            // 
            this.labTagType.AutoSize = true;
            this.labTagType.Location = new System.Drawing.Point(18, 208);
            this.labTagType.Name = "labTagType";
            this.labTagType.Size = new System.Drawing.Size(53, 13);
            this.labTagType.TabIndex = 15;
            this.labTagType.Text = "标记类型";
            // 
            // cmbTagType
            // 
            this.cmbTagType.Enabled = false;
            this.cmbTagType.Location = new System.Drawing.Point(73, 205);
            this.cmbTagType.Name = "cmbTagType";
            this.cmbTagType.Size = new System.Drawing.Size(165, 21);
            this.cmbTagType.TabIndex = 22;
            // 
            // txtWidth
            // 
            this.txtWidth.Enabled = false;
            this.ms.SetLimit(this.txtWidth, new string[] {
            "conditional_empty",
            "nofocus_no_warning"});
            this.ms.SetLimitWarningString(this.txtWidth, "***;***;请输入宽度值。");
            this.txtWidth.Location = new System.Drawing.Point(212, 59);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(50, 20);
            this.txtWidth.TabIndex = 6;
            this.txtWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtWidth.TextChanged += new System.EventHandler(this.txtWidth_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Enabled = false;
            this.label4.Location = new System.Drawing.Point(271, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "mm";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Enabled = false;
            this.label5.Location = new System.Drawing.Point(175, 88);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(34, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "高度：";
            // 
            // txtHeight
            // 
            this.txtHeight.Enabled = false;
            this.ms.SetLimit(this.txtHeight, new string[] {
            "conditional_empty",
            "nofocus_no_warning"});
            this.ms.SetLimitWarningString(this.txtHeight, "***;***;请输入高度值。");
            this.txtHeight.Location = new System.Drawing.Point(212, 86);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(50, 20);
            this.txtHeight.TabIndex = 7;
            this.txtHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtHeight.TextChanged += new System.EventHandler(this.txtHeight_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Enabled = false;
            this.label6.Location = new System.Drawing.Point(16, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0, 13);
            this.label6.TabIndex = 13;
            this.label6.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(187, 200);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(79, 26);
            this.btnOK.TabIndex = 25;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCanCel
            // 
            this.btnCanCel.Location = new System.Drawing.Point(267, 2);
            this.btnCanCel.Name = "btnCanCel";
            this.btnCanCel.Size = new System.Drawing.Size(78, 26);
            this.btnCanCel.TabIndex = 24;
            this.btnCanCel.Text = "取消";
            this.btnCanCel.UseVisualStyleBackColor = true;
            this.btnCanCel.Click += new System.EventHandler(this.btnCanCel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Enabled = false;
            this.label2.Location = new System.Drawing.Point(271, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "mm";
            // 
            // txtDiameter
            // 
            this.ms.SetLimit(this.txtDiameter, new string[] {
            "conditional_empty",
            "nofocus_no_warning"});
            this.ms.SetLimitWarningString(this.txtDiameter, "***;***;请输入直径值。");
            this.txtDiameter.Location = new System.Drawing.Point(212, 15);
            this.txtDiameter.Name = "txtDiameter";
            this.txtDiameter.Size = new System.Drawing.Size(50, 20);
            this.txtDiameter.TabIndex = 5;
            this.txtDiameter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDiameter.TextChanged += new System.EventHandler(this.txtDiameter_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(184, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "外径";
            // 
            // radBtnCircular
            // 
            this.radBtnCircular.Checked = true;
            this.radBtnCircular.Location = new System.Drawing.Point(103, 18);
            this.radBtnCircular.Name = "radBtnCircular";
            this.radBtnCircular.Size = new System.Drawing.Size(57, 16);
            this.radBtnCircular.TabIndex = 3;
            this.radBtnCircular.TabStop = true;
            this.radBtnCircular.Text = "圆形";
            this.radBtnCircular.UseVisualStyleBackColor = true;
            this.radBtnCircular.CheckedChanged += new System.EventHandler(this.radBtnCircular_CheckedChanged);
            // 
            // radBtnOffset
            // 
            this.radBtnOffset.Location = new System.Drawing.Point(33, 18);
            this.radBtnOffset.Name = "radBtnOffset";
            this.radBtnOffset.Size = new System.Drawing.Size(62, 16);
            this.radBtnOffset.TabIndex = 23;
            this.radBtnOffset.Text = "偏  移";
            this.radBtnOffset.UseVisualStyleBackColor = false;
            this.radBtnOffset.CheckedChanged += new System.EventHandler(this.radBtnOffset_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(271, 39);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(17, 13);
            this.label8.TabIndex = 26;
            this.label8.Text = "mm";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(184, 42);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 13);
            this.label7.TabIndex = 25;
            this.label7.Text = "偏移";
            // 
            // txtOffset
            // 
            this.ms.SetLimit(this.txtOffset, new string[] {
            "conditional_empty",
            "nofocus_no_warning"});
            this.ms.SetLimitWarningString(this.txtOffset, "***;***;请输入偏移值。");
            this.txtOffset.Location = new System.Drawing.Point(212, 37);
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.Size = new System.Drawing.Size(50, 20);
            this.txtOffset.TabIndex = 5;
            this.txtOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtOffset.Visible = false;
            this.txtOffset.TextChanged += new System.EventHandler(this.txtOffset_TextChanged);
            // 
            // chkOpeningTag
            // 
            this.chkOpeningTag.AutoSize = true;
            this.chkOpeningTag.Location = new System.Drawing.Point(23, 182);
            this.chkOpeningTag.Name = "chkOpeningTag";
            this.chkOpeningTag.Size = new System.Drawing.Size(120, 17);
            this.chkOpeningTag.TabIndex = 21;
            this.chkOpeningTag.Text = "添加开孔尺寸文字";
            this.chkOpeningTag.UseVisualStyleBackColor = true;
            this.chkOpeningTag.CheckedChanged += new System.EventHandler(this.chkOpeningTag_CheckedChanged);
            // 
            // chkIsLink
            // 
            this.chkIsLink.AutoSize = true;
            this.chkIsLink.Location = new System.Drawing.Point(39, 110);
            this.chkIsLink.Name = "chkIsLink";
            this.chkIsLink.Size = new System.Drawing.Size(122, 17);
            this.chkIsLink.TabIndex = 41;
            this.chkIsLink.Text = "是否为链接模型实例";
            this.chkIsLink.UseVisualStyleBackColor = true;
            this.chkIsLink.CheckedChanged += new System.EventHandler(this.chkIsLink_CheckedChanged);
            // 
            // chkbushing
            // 
            this.chkbushing.AutoSize = true;
            this.chkbushing.Checked = true;
            this.chkbushing.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbushing.Location = new System.Drawing.Point(5, 138);
            this.chkbushing.Name = "chkbushing";
            this.chkbushing.Size = new System.Drawing.Size(170, 17);
            this.chkbushing.TabIndex = 42;
            this.chkbushing.Text = "添加套管(含套管穿孔墙体)";
            this.chkbushing.UseVisualStyleBackColor = true;
            this.chkbushing.CheckedChanged += new System.EventHandler(this.chkbushing_CheckedChanged);
            // 
            // grbDivisionLine
            // 
            this.grbDivisionLine.Controls.Add(this.chkMultiplePipe);
            this.grbDivisionLine.Location = new System.Drawing.Point(3, 226);
            this.grbDivisionLine.Name = "grbDivisionLine";
            this.grbDivisionLine.Size = new System.Drawing.Size(109, 41);
            this.grbDivisionLine.TabIndex = 43;
            this.grbDivisionLine.TabStop = false;
            this.grbDivisionLine.Text = "管线分段";
            this.grbDivisionLine.Visible = false;
            // 
            // chkMultiplePipe
            // 
            this.chkMultiplePipe.Checked = true;
            this.chkMultiplePipe.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMultiplePipe.Location = new System.Drawing.Point(5, 19);
            this.chkMultiplePipe.Name = "chkMultiplePipe";
            this.chkMultiplePipe.Size = new System.Drawing.Size(76, 16);
            this.chkMultiplePipe.TabIndex = 28;
            this.chkMultiplePipe.Text = "智能匹配";
            this.chkMultiplePipe.UseVisualStyleBackColor = true;
            this.chkMultiplePipe.CheckedChanged += new System.EventHandler(this.chkMultiplePipe_CheckedChanged);
            // 
            // grpBushingOffset
            // 
            this.grpBushingOffset.Controls.Add(this.lbLeftOffset);
            this.grpBushingOffset.Controls.Add(this.tbOffset);
            this.grpBushingOffset.Location = new System.Drawing.Point(3, 158);
            this.grpBushingOffset.Name = "grpBushingOffset";
            this.grpBushingOffset.Size = new System.Drawing.Size(288, 41);
            this.grpBushingOffset.TabIndex = 44;
            this.grpBushingOffset.TabStop = false;
            this.grpBushingOffset.Text = "偏移";
            this.grpBushingOffset.Visible = false;
            // 
            // lbLeftOffset
            // 
            this.lbLeftOffset.AutoSize = true;
            this.lbLeftOffset.Location = new System.Drawing.Point(6, 19);
            this.lbLeftOffset.Name = "lbLeftOffset";
            this.lbLeftOffset.Size = new System.Drawing.Size(29, 13);
            this.lbLeftOffset.TabIndex = 22;
            this.lbLeftOffset.Text = "偏移";
            // 
            // tbOffset
            // 
            this.tbOffset.Location = new System.Drawing.Point(48, 16);
            this.tbOffset.MaxLength = 22;
            this.tbOffset.Name = "tbOffset";
            this.tbOffset.Size = new System.Drawing.Size(70, 20);
            this.tbOffset.TabIndex = 24;
            this.tbOffset.Text = "400";
            this.tbOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // grpBushingPara
            // 
            this.grpBushingPara.Controls.Add(this.cb_Type);
            this.grpBushingPara.Location = new System.Drawing.Point(3, 105);
            this.grpBushingPara.Name = "grpBushingPara";
            this.grpBushingPara.Size = new System.Drawing.Size(288, 47);
            this.grpBushingPara.TabIndex = 43;
            this.grpBushingPara.TabStop = false;
            this.grpBushingPara.Text = "套管";
            this.grpBushingPara.Visible = false;
            // 
            // cb_Type
            // 
            this.cb_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Type.Location = new System.Drawing.Point(8, 18);
            this.cb_Type.Name = "cb_Type";
            this.cb_Type.Size = new System.Drawing.Size(160, 20);
            this.cb_Type.SelectedIndexChanged += new System.EventHandler(this.cb_Type_SelectedIndexChanged);
            // 
            // ms
            // 
            this.ms.BlinkCount = 10;
            this.ms.BlinkInterval = 5;
            this.ms.BorderFlashType = JALNENIA.BIM.RevitCommonLib.BorderFlashTypeEnum.DoubleArrow;
            this.ms.HighlightForeColor = System.Drawing.Color.White;
            this.ms.HighlightInterval = 1000;
            this.ms.ShowBorderFlash = true;
            // 
            // pctBoxOpening
            // 
            this.pctBoxOpening.Location = new System.Drawing.Point(34, -2);
            this.pctBoxOpening.Name = "pctBoxOpening";
            this.pctBoxOpening.Size = new System.Drawing.Size(145, 100);
            this.pctBoxOpening.TabIndex = 20;
            this.pctBoxOpening.TabStop = false;
            this.pctBoxOpening.Tag = "矩形";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // InputForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(356, 232);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpBushingPara);
            this.Controls.Add(this.grpBushingOffset);
            this.Controls.Add(this.chkbushing);
            this.Controls.Add(this.chkIsLink);
            this.Controls.Add(this.grbDivisionLine);
            this.Controls.Add(this.labTagType);
            this.Controls.Add(this.cmbTagType);
            this.Controls.Add(this.chkOpeningTag);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(btnCancel);
            this.Controls.Add(this.pctBoxOpening);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDiameter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radBtnCircular);
            this.Controls.Add(this.radBtnRectangle);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.radBtnOffset);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtOffset);
            this.Controls.Add(this.grpPipePra);
            this.Name = "InputForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "参数";
            this.Load += new System.EventHandler(this.InputForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpPipePra.ResumeLayout(false);
            this.grpPipePra.PerformLayout();
            this.grbDivisionLine.ResumeLayout(false);
            this.grpBushingOffset.ResumeLayout(false);
            this.grpBushingOffset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxOpening)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton radBtnRectangle;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// The handler for this button is shared with the designer's local btnCancel.
        /// </summary>
        private System.Windows.Forms.Button btnCanCel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDiameter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radBtnCircular;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radBtnOffset;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Opening offset, read by OpengingOffset and btnOK_Click; shown only while chkIsLink is
        /// checked.
        /// </summary>
        private System.Windows.Forms.TextBox txtOffset;
        private System.Windows.Forms.PictureBox pctBoxOpening;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label labTagType;
        /// <summary>
        /// Cleared by InputForm_Load and enabled only while chkOpeningTag is checked.
        /// </summary>
        private AutoSizeComboBox cmbTagType;
        private System.Windows.Forms.CheckBox chkOpeningTag;
        private System.Windows.Forms.CheckBox chkIsLink;
        private System.Windows.Forms.GroupBox grpPipePra;
        private System.Windows.Forms.Label lbPipeHeight;
        private System.Windows.Forms.Label lbPipeWidth;
        private System.Windows.Forms.Label lbPipeDiameter;
        private System.Windows.Forms.Label lbPipeWidthName;
        private System.Windows.Forms.Label lbPipeHeightName;
        private System.Windows.Forms.Label lbPipeDiameterName;
        private System.Windows.Forms.CheckBox chkbushing;
        private System.Windows.Forms.Label lbPipePra;
        private System.Windows.Forms.GroupBox grbDivisionLine;
        private System.Windows.Forms.CheckBox chkMultiplePipe;
        private System.Windows.Forms.GroupBox grpBushingPara;
        private System.Windows.Forms.GroupBox grpBushingOffset;
        private System.Windows.Forms.Label lbUnit6;
        /// <summary>
        /// Public and filled with the sleeve types by AddMEPContext.
        /// </summary>
        public System.Windows.Forms.ComboBox cb_Type;
        private System.Windows.Forms.Label lbLeftOffset;
        /// <summary>
        /// Sleeve offset, read by BushingOffset. It starts at "400" in the designer and is
        /// overwritten by SetBushingEnabled and the size handlers.
        /// </summary>
        private System.Windows.Forms.TextBox tbOffset;
        /// <summary>
        /// Starts at "40" in the designer; SetBushingThickness and the size handlers rewrite it.
        /// </summary>
        private System.Windows.Forms.TextBox tbBushingThickness;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbBushingUnite;
        /// <summary>
        /// Validator that the designer uses to register empty-value limits and warning text for
        /// txtDiameter, txtWidth, txtHeight and txtOffset.
        /// </summary>
        private ControlValidator ms;

        #endregion
    }
}
