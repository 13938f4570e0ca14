/*
 * Holds the settings for one column placement and creates a Revit family instance from them. The
 * constructor only stores the symbol, location, levels, offsets, axis values, rotation and
 * architectural flag. Creat places the instance on the bottom level and points it at the top
 * level. It then writes the two offsets, the two axis-offset parameters converted from
 * millimetres, and the section rotation.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace JALNENIA.BIM.RevitToolBox
{
  public  class LzColumn
    {
        
        private int m_Id; //   LzColumn 的Id
        private Autodesk.Revit.DB.FamilyInstance m_lzColumnInstance;
        private bool m_IsArchitecture;//  是否为建筑柱
        private Autodesk.Revit.DB.Level m_bottomLevel;// 底部标高
        private Autodesk.Revit.DB.Level m_topLevel;// 顶部标高
        private double m_bottomOffset;// 底部偏移
        private double m_topOffset;// 顶部偏移
        private double m_horizontalAxis;// 水平轴网偏转
        private double m_varticalAxis;// 垂直轴网偏转
        private double m_rotateAngle;//  旋转角度
        private Autodesk.Revit.DB.FamilySymbol m_symbol;
        private Autodesk.Revit.DB.XYZ m_location;// 立柱的位置
        /// <summary>
        ///     LzColumn 的Id
        /// </summary>
        public int  Id { get => m_Id; }
        /// <summary>
        ///     LzColumn 的实例
        /// </summary>

        public Autodesk.Revit.DB.FamilyInstance LzColumnInstance { get => m_lzColumnInstance; }
        /// <summary>
        ///     是否为建筑柱
        /// </summary>
       public bool IsArchitecture { get => m_IsArchitecture; }
        /// <summary>
        ///     底部标高
        /// </summary>
       public Autodesk.Revit.DB.Level BottomLevel { get => m_bottomLevel; }
        /// <summary>
        ///     顶部标高
        /// </summary>
        public Autodesk.Revit.DB.Level TopLevel { get => m_topLevel; }
        /// <summary>
        ///    底部偏移
        /// </summary>
        public double BottomOffset { get => m_bottomOffset; }
        /// <summary>
        ///     顶部偏移
        /// </summary>
        public double TopOffset { get => m_topOffset; }
        /// <summary>
        ///     水平轴网偏转
        /// </summary>
        public double  HorizontalAxis { get => m_horizontalAxis; }
        /// <summary>
        ///     垂直轴网偏转
        /// </summary>
        public double VerticalAxis { get => m_varticalAxis; }
        /// <summary>
        ///     旋转角度
        /// </summary>
        public double RotateAngle { get => m_rotateAngle; }

        public Autodesk.Revit.DB.FamilySymbol Symbol { get => m_symbol; }
        /// <summary>
        ///     立柱的位置
        /// </summary>
        public Autodesk.Revit.DB.XYZ Location { get => m_location;}
       

        /// <summary>
        /// Stores the arguments as given; in the parameter order, topLevel comes before bottomLevel
        /// and topOffset before bottomOffset.
        /// </summary>
        public LzColumn(FamilySymbol symbol, XYZ location, Level topLevel, Level bottomLevel, double topOffset, double bottomOffset, double horizontalAxis, double verticalAxis, double rotateAngle, bool isArchitecture)
        {
            m_Id = 0;

            //所有赋值
            m_IsArchitecture = isArchitecture;
            m_location = location;
            m_topLevel = topLevel;
            m_bottomLevel = bottomLevel;
            m_topOffset = topOffset;
            m_bottomOffset = bottomOffset;
            m_horizontalAxis = horizontalAxis;
            m_varticalAxis = verticalAxis;
            m_rotateAngle = rotateAngle;
            m_symbol = symbol;

        }

        /// <summary>
        /// Must run inside an open transaction on doc, because it creates and edits elements; Revit
        /// also requires the symbol to be active before placement.
        /// </summary>
        public void Creat(Document doc)
        {
            StructuralType structType = StructuralType.NonStructural;

            // Architecture columns get NonStructural and all others get StructuralType.Column.
            if (m_IsArchitecture)
            {
                structType = StructuralType.NonStructural;
            }

            else
            {
                structType = StructuralType.Column;
            }
            //1
            FamilyInstance newInstance = doc.Create.NewFamilyInstance(m_location, m_symbol, m_bottomLevel, structType);
            newInstance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(m_topLevel.Id);

            //2.
            Parameter topOffset = newInstance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
            Parameter bottomOffset = newInstance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);

            // The offsets are written as stored, with no unit conversion, unlike the axis values
            // below.
            topOffset.Set(m_topOffset);
            bottomOffset.Set(m_bottomOffset);

            //3. 获得横轴纵轴的参数
            Parameter crossSectionRotation = newInstance.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
            // Looked up by name, so these parameters are found only when the family defines
            // parameters with exactly these names.
            Parameter hAxisParam = newInstance.LookupParameter("h轴偏移");
            Parameter vAxisParam = newInstance.LookupParameter("b轴偏移");

            // The axis values are taken as millimetres and converted to Revit's internal feet, so
            // 304.8 becomes 1.0.
            double hAxisvalue = UnitUtils.ConvertToInternalUnits(double.Parse(m_horizontalAxis.ToString()), DisplayUnitType.DUT_MILLIMETERS);
            double vAxisvalue = UnitUtils.ConvertToInternalUnits(double.Parse(m_varticalAxis.ToString()), DisplayUnitType.DUT_MILLIMETERS);
            double angle = double.Parse(m_rotateAngle.ToString());
            hAxisParam.Set(hAxisvalue);
            vAxisParam.Set(vAxisvalue);

            // The rotation is taken in degrees and negated when converted to radians: 90 gives
            // -π/2, about -1.5708.
            crossSectionRotation.Set(angle * -(Math.PI / 180));
        }
    }
}
