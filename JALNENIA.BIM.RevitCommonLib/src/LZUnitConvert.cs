using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
	/// <summary>
	/// 单位转换工具
	/// </summary>
	public class LZUnitConvert
	{
		/// <summary>
		/// 将角度从API内置(弧度制)转为Document的单位
		/// </summary>
		/// <param name="document">当前Document</param>
		/// <param name="dAngle">角度值</param>
		/// <returns>double</returns>
		public static double AngleConverFromAPI(Document document, double dAngle)
		{
			// The angle display unit decides the target unit, so degrees in gives radians
			// converted by 180/π.
			DisplayUnitType dut = document.GetUnits().GetFormatOptions(UnitType.UT_Angle).DisplayUnits;
			return CovertFromAPI(dut, dAngle);
		}
		/// <summary>
		/// 将面积从API内置(英尺)转为Document的单位
		/// </summary>
		/// <param name="document">当前Document</param>
		/// <param name="dArea">面积值</param>
		/// <returns>double</returns>
		public static double AreaConverFromAPI(Document document, double dArea)
		{
			DisplayUnitType dut = document.GetUnits().GetFormatOptions(UnitType.UT_Area).DisplayUnits;
			return UnitUtils.ConvertFromInternalUnits(dArea, dut);
		}
		/// <summary>
		/// 将面积从Document的单位转为API内置(英尺)
		/// </summary>
		/// <param name="document">当前Document</param>
		/// <param name="dArea">面积值</param>
		/// <returns>double</returns>
		public static double AreaConverToAPI(Document document, double dArea)
		{
			DisplayUnitType dut = document.GetUnits().GetFormatOptions(UnitType.UT_Area).DisplayUnits;
			return UnitUtils.ConvertToInternalUnits(dArea, dut);
		}
		/// <summary>
		/// 将长度从API内置(英尺)转为Document的单位
		/// </summary>
		/// <param name="document">当前Document</param>
		/// <param name="dLength">长度值</param>
		/// <returns>double</returns>
		public static double LengthConverFromAPI(Document document, double dLength)
		{
			DisplayUnitType dut = document.GetUnits().GetFormatOptions(UnitType.UT_Length).DisplayUnits;
			return CovertFromAPI(dut, dLength);
		}
		/// <summary>
		/// 将长度从Document的单位转为API内置(英尺)
		/// </summary>
		/// <param name="document">当前Document</param>
		/// <param name="dLength">长度值</param>
		/// <returns>double</returns>
		public static double LengthConverToAPI(Document document, double dLength)
		{
			DisplayUnitType dut = document.GetUnits().GetFormatOptions(UnitType.UT_Length).DisplayUnits;
			return CovertToAPI(dLength, dut);
		}
		/// <summary>
		/// 将体积从API内置(英尺)转为Document的单位
		/// </summary>
		/// <param name="document">当前Document</param>
		/// <param name="dVolume">体积值</param>
		/// <returns>double</returns>
		public static double VolumeConverFromAPI(Document document, double dVolume)
		{
			DisplayUnitType dut = document.GetUnits().GetFormatOptions(UnitType.UT_Volume).DisplayUnits;
			return UnitUtils.ConvertFromInternalUnits(dVolume, dut);
		}
		/// <summary>
		/// 将value从API内置(英尺)转为to所表达的单位
		/// </summary>
		/// <param name="to">显示单位</param>
		/// <param name="value">值</param>
		/// <returns>double</returns>
		public static double CovertFromAPI(DisplayUnitType to, double value)
		{
			// The API stores lengths in feet and angles in radians. Any unit not listed falls back
			// to millimetres. The value is a by-value copy, so *= changes nothing outside.
			switch (to)
			{
				case DisplayUnitType.DUT_CENTIMETERS:
					// 1 ft = 30.48 cm, so 2 ft becomes 60.96.
					return value *= 30.4800000;
				case DisplayUnitType.DUT_MILLIMETERS:
					return value *= 304.8000000;
				case DisplayUnitType.DUT_DECIMAL_INCHES:
					return value *= 12;
				case DisplayUnitType.DUT_METERS:
					// 1 ft = 0.3048 m, so 2 ft becomes 0.6096.
					return value *= 0.3048;
				case DisplayUnitType.DUT_DECIMAL_DEGREES:
					// π radians becomes 180.
					return value * 180 / Math.PI;
				default:
					return value *= 304.8000000;
			}
		}
		/// <summary>
		/// 将value从from所表达的单位转为API内置(英尺)
		/// </summary>
		/// <param name="value">值</param>
		/// <param name="from">显示单位</param>
		/// <returns>double</returns>
		public static double CovertToAPI(double value, DisplayUnitType from)
		{
			// Exact inverse of CovertFromAPI, including the millimetre fallback. 609.6 mm becomes
			// 2.
			switch (from)
			{
				case DisplayUnitType.DUT_CENTIMETERS:
					return value / 30.4800000;
				case DisplayUnitType.DUT_MILLIMETERS:
					return value / 304.8000000;
				case DisplayUnitType.DUT_DECIMAL_INCHES:
					return value / 12;
				case DisplayUnitType.DUT_METERS:
					return value / 0.3048;
				case DisplayUnitType.DUT_DECIMAL_DEGREES:
					return value / 180 * Math.PI;
				default:
					return value / 304.8000000;
			}
		}

		/// <summary>
		/// 将风量从法定计量单位转为Revit内部单位
		/// </summary>
		/// <param name="cubicFeetPerMinute">立方米/小时</param>
		/// <returns>double</returns>
		public static double FlowToInternal(double cubicFeetPerMinute)
		{
			// Multiplies by 60, so 100 becomes 6000. 60.0F is exactly representable, so no float
			// rounding enters.
			return 60.0F * cubicFeetPerMinute;
		}
		/// <summary>
		/// 将风量从Revit内部单位转为法定计量单位
		/// </summary>
		/// <param name="cubicMetersPerHour"></param>
		/// <returns>double</returns>
		public static double FlowToStd(double cubicMetersPerHour)
		{
			// Divides by 60, the inverse of FlowToInternal.
			return cubicMetersPerHour / 60.0F;
		}
		/// <summary>
		/// 得到指定单位的字符表达形式
		/// </summary>
		/// <param name="dut">显示单位</param>
		/// <returns>string</returns>
		public static string GetUnitString(DisplayUnitType dut)
		{
			// Any unit not listed gives an empty string.
			switch (dut)
			{
				case DisplayUnitType.DUT_AMPERES:
					return "A";
				case DisplayUnitType.DUT_CENTIMETERS:
					return "厘米";
				case DisplayUnitType.DUT_CUBIC_CENTIMETERS_PER_SECOND:
					return "cm^3/s";
				case DisplayUnitType.DUT_CUBIC_FEET_PER_MINUTE:
					return "cf/min";
				case DisplayUnitType.DUT_CUBIC_FEET_PER_SECOND:
					return "cf/s";
				case DisplayUnitType.DUT_CUBIC_INCHES_PER_MINUTE:
					return "in^3/min";
				case DisplayUnitType.DUT_CUBIC_INCHES_PER_SECOND:
					return "in^3/s";
				case DisplayUnitType.DUT_CUBIC_METERS:
					return "cm^3";
				case DisplayUnitType.DUT_CUBIC_METERS_PER_HOUR:
					return "cm^3/h";
				case DisplayUnitType.DUT_CUBIC_METERS_PER_SECOND:
					return "cm^3/s";
				case DisplayUnitType.DUT_DECIMAL_DEGREES:
					return "°";
				case DisplayUnitType.DUT_DECIMAL_FEET:
					return "Feet";
				case DisplayUnitType.DUT_DECIMAL_INCHES:
					return "Inch";
				case DisplayUnitType.DUT_FRACTIONAL_INCHES:
					return "inch/fraction";
				case DisplayUnitType.DUT_GALLONS_US_PER_MINUTE:
					return "US_gal/min";
				case DisplayUnitType.DUT_LITERS_PER_MINUTE:
					return "L/min";
				case DisplayUnitType.DUT_METERS:
					return "m";
				case DisplayUnitType.DUT_METERS_CENTIMETERS:
					return "m/cm";
				case DisplayUnitType.DUT_MILLIMETERS:
					return "mm";
				case DisplayUnitType.DUT_SQUARE_CENTIMETERS:
					return "cm^2";
				case DisplayUnitType.DUT_SQUARE_INCHES:
					return "inch^2";
				case DisplayUnitType.DUT_SQUARE_METERS:
					return "m^2";
				case DisplayUnitType.DUT_SQUARE_MILLIMETERS:
					return "mm^2";
				case DisplayUnitType.DUT_UNDEFINED:
					return "Not Valid";
				case DisplayUnitType.DUT_VOLTS:
					return "V";
				default:
					return "";
			}
		}
		/// <summary>
		/// 获取指定显示单位与Feet(默认单位)之间的比率
		/// </summary>
		/// <param name="dut">指定单位</param>
		/// <returns>double</returns>
		private static double ImperialDutRatio(DisplayUnitType dut)
		{
			// Both inch units return 12; every other unit, feet included, returns 1.
			switch (dut)
			{
				case DisplayUnitType.DUT_DECIMAL_FEET:
					return 1;
				case DisplayUnitType.DUT_DECIMAL_INCHES:
					return 12;
				case DisplayUnitType.DUT_FRACTIONAL_INCHES:
					return 12;
				default:
					return 1;
			}
		}
		/// <summary>
		/// 将长度从英制转为Revit内部单位
		/// </summary>
		/// <param name="imperial">值</param>
		/// <returns>长度(转至内部单位后)</returns>
		public static double LengthToInternal(double imperial)
		{
			// 12 / ImperialDutRatio(DUT_DECIMAL_INCHES) is 12 / 12, so the input comes back
			// unchanged; 5 returns 5.
			return imperial * 12 / ImperialDutRatio(DisplayUnitType.DUT_DECIMAL_INCHES);
		}
		/// <summary>
		/// 将长度从Revit内部单位转为英制
		/// </summary>
		/// <param name="meters">值</param>
		/// <returns>double</returns>
		public static double LengthToStd(double meters)
		{
			// Multiplies by 12 and divides by 12, so the input comes back unchanged.
			return meters * ImperialDutRatio(DisplayUnitType.DUT_DECIMAL_INCHES) / 12;
		}
		/// <summary>
		/// 将流速从英制转为Revit内部单位
		/// </summary>
		/// <param name="feetPerSecord">feet/秒</param>
		/// <returns>double</returns>
		public static double VelocityToInternal(double feetPerSecord)
		{
			// Multiplies by 60, so 2 becomes 120.
			return 60.0F * feetPerSecord;
		}
		/// <summary>
		/// 将流速从Revit内部单位转为英制
		/// </summary>
		/// <param name="meterPerSecond">米/秒</param>
		/// <returns>double</returns>
		public static double VelocityToStd(double meterPerSecond)
		{
			// Divides by 60, the inverse of VelocityToInternal.
			return meterPerSecond / 60.0F;
		}

		/// <summary>
		/// 图片大小单位 转为 英尺
		/// </summary>
		/// <param name="image"></param>
		/// <returns></returns>
		public static Tuple<double, double> GetImageSizeOfFeet(System.Drawing.Image image)
		{
			// The pixel width and height are read as millimetres, so 304.8 pixels becomes 1.0.
			return new Tuple<double, double>(CovertToAPI(image.Width, DisplayUnitType.DUT_MILLIMETERS), CovertToAPI(image.Height, DisplayUnitType.DUT_MILLIMETERS));
		}
	}
}
