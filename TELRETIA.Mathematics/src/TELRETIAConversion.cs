using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using TELRETIA.Mathematics.TELRETIACalculator;
using TELRETIA.Mathematics.TELRETIAFormat;

namespace TELRETIA.Mathematics
{
	public class TELRETIAConversion
	{
		/// <summary>
		/// Windows API call returning the system default locale identifier.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern IntPtr GetSystemDefaultLCID();

		private static CultureInfo CurrentUICultureRef	 = null;

		/// <summary>
		/// Prints a precision with no trailing zeros, so 0.25 prints as 0.25 and 1 as 1; Format
		/// turns that text into a mask.
		/// </summary>
		private static string FormatPrecisionString = "{0:0.#############################}";

		/// <summary>
		/// Built on first read from the system default LCID. If creating that culture throws, the
		/// thread's UI culture is used instead. The result stays in CurrentUICultureRef and is
		/// never refreshed.
		/// </summary>
		private static CultureInfo UserCurrentUICulture
		{
			get
			{
				if(CurrentUICultureRef == null)
				{
					try
					{
						CurrentUICultureRef		 = new CultureInfo((int) GetSystemDefaultLCID());
					}
					catch(Exception)
					{
						CurrentUICultureRef		 = Thread.CurrentThread.CurrentUICulture;
					}
				}
				return CurrentUICultureRef;
			}
		}

		/// <summary>
		/// Separator that ToString and TryParse use here, since both follow the thread's current
		/// culture.
		/// </summary>
		public static string DecimalSeparatorConversion	 
		{
			get
			{
				return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
			}
		}		// Decimal separator of the current number format

		public static string DecimalSeparatorDisplay	 
		{ 
			get
			{
				return UserCurrentUICulture.NumberFormat.NumberDecimalSeparator;
			}
		}		// Decimal separator of the system default culture, as displayed to the user

		public static string ValueToString(double Value)
		{
			return ValueToString(Value, false);
		}

		public static string ValueToString(double Value, bool DisplaySeparator)
		{
			return ValueToString(Value, DisplaySeparator, TELRETIAConversion.DecimalSeparatorDisplay);
		}

		public static string ValueToString(double Value, bool DisplaySeparator, string separator)
		{
			if(DisplaySeparator)
			{
				// Swaps the current culture's separator for the display one; with a comma as the
				// display separator, 1.5 becomes 1,5.
				return Value.ToString().Replace(DecimalSeparatorConversion, separator);
			}
			else
			{
				return Value.ToString();
			}
		}

		public static double StringToValue(string Value)
		{
			return StringToValue(Value, false);
		}

		public static double StringToValue(string Value, bool ContainsDisplaySeparator)
		{
			return StringToValue(Value, ContainsDisplaySeparator, TELRETIAConversion.DecimalSeparatorDisplay);
		}

		public static double StringToValue(string Value, bool ContainsDisplaySeparator, string separator)
		{
			if(ContainsDisplaySeparator)
			{
				Value							 = Value.Replace(separator, DecimalSeparatorConversion);
			}

			double rez;
			// A parse failure returns 0, the same value that the text "0" gives.
			if(double.TryParse(Value, out rez))
			{
				return rez;
			}
			else
			{
				return 0;
			}
		}

		public static string Format(double Value, double Precision, TELRETIAFormat.TELRETIAFormat fmt, string separator)
		{
			// A null format yields an empty string.
			if(fmt != null)
			{
				return fmt.Format(Value, Precision, separator);
			}
			else
			{
				return ("");
			}
		}

		public static string Format(double Value, double Precision, TELRETIAFormat.TELRETIAFormat fmt)
		{
			return Format(Value, Precision, fmt, TELRETIAConversion.DecimalSeparatorDisplay);
		}

		public static string Format(double Value, double Precision, int type)
		{
			return Format(Value, Precision, type, TELRETIAConversion.DecimalSeparatorDisplay);
		}

		public static string Format(double Value, double Precision, int type, string separator)
		{
			// FEET, INCHES and DECIMAL have their own handling; every other code, MINUTES
			// included, uses a plain Imperial.
			switch(type)
			{
				case TELRETIAFormat.TELRETIAFormat.FEET:
					return Format(Value, Precision, new Feet(), separator);
				case TELRETIAFormat.TELRETIAFormat.INCHES:
					return Format(Value, Precision, new Inches(), separator);
				case TELRETIAFormat.TELRETIAFormat.DECIMAL:
					return Format(Value, Precision, false, true, separator);
				default:
					return Format(Value, Precision, new Imperial(), separator);
			}
		}

		public static string Format(double Value, double Precision, bool Exponential)
		{
			return Format(Value, Precision, Exponential, false);
		}

		public static string Format(double Value, double Precision, bool Exponential, bool DisplaySeparator)
		{
			return Format(Value, Precision, Exponential, DisplaySeparator, TELRETIAConversion.DecimalSeparatorDisplay);
		}

		public static string Format(double Value, double Precision, bool Exponential, bool DisplaySeparator, string separator)
		{
			string rez;
			// Determines whether value has to be rounded or not.
			if(!(Precision < 0))
			{
				string tmp_grSep			 = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;

				// Handle empty group separator.
				if(tmp_grSep == "")
				{
					tmp_grSep				 = " ";
				}

				string tmp_decSep			 = DecimalSeparatorConversion;
				string format				 = string.Format(FormatPrecisionString, Precision);
				// Swaps the last digit of the precision for "0" and the other digits too, so 0.25
				// becomes the mask 0.00.
				format						 = format.Replace(tmp_decSep, ".").Remove(format.Length - 1) + "0";
				format						 = format.Replace("1", "0").Replace("2", "0").Replace("3", "0").Replace("4", "0").Replace("5", "0").Replace("6", "0").Replace("7", "0").Replace("8", "0").Replace("9", "0");

				if(Exponential)
				{
					if(format.IndexOf(".")	 > 0)
					{
						// The exponent digit count equals the number of decimals in the mask, so
						// 0.00 gives {0:e2}; a whole-number precision uses e3.
						format				 = "{0:e" + (format.Length - format.IndexOf(".") - 1).ToString() + "}";
					}
					else
					{
						format				 = "{0:e3}";
					}
					rez						 = string.Format(format, Value);
				}
				else
				{
					if(format.IndexOf(".")	 > 0)
					{
						// Precision 0.25 builds {0:#,##0.00}: a grouped integer part and as many
						// fixed decimals as the precision has. So 1234.567 prints as 1,234.57 in
						// en-US; rounding is to decimal places, not to multiples of the precision.
						format				 = "{0:" + format.Replace("0", "#").Replace(".", ",") + format + "}";
						rez					 = string.Format(format, Value);
					}
					else
					{
						format				 = "{0:0}";
						// A whole-number precision rounds to its multiple: 17 with precision 5
						// gives 3.4, which rounds to 3 and prints as 15.
						rez					 = string.Format(format, (long)System.Math.Round(Value / (int)Precision, 0) * (int)Precision);
					}
				}

				// Remove thousand separators (there can be more than 1).
				int pos						 = 0;
				// Group separators are stripped only to the left of the last decimal separator,
				// turning 1,234.57 into 1234.57.
				if(rez.IndexOf(tmp_grSep) >= 0)
				{
					pos						 = rez.LastIndexOf(tmp_decSep);
					if(pos > 0)
					{
						rez					 = rez.Substring(0, pos).Replace(tmp_grSep, "") + rez.Substring(pos, rez.Length - pos);
					}
				}
			}
			else
			{
				rez							 = Value.ToString();
			}

			if(DisplaySeparator)
			{
				// Swaps in the display separator after all formatting is done.
				rez							 = rez.Replace(DecimalSeparatorConversion, separator);
			}

			return rez;
		}

		public static double ToDouble(string str, TELRETIAFormat.TELRETIAFormat fmt, string separator)
		{
			if(fmt != null)
			{
				return fmt.ToDouble(str, separator);
			}
			// Negative infinity marks that no format was supplied.
			return double.NegativeInfinity;
		}

		public static double ToDouble(string str, TELRETIAFormat.TELRETIAFormat fmt)
		{
			return ToDouble(str, fmt, TELRETIAConversion.DecimalSeparatorDisplay);
		}

		public static double ToDouble(string str, int type)
		{
			return ToDouble(str, type, TELRETIAConversion.DecimalSeparatorDisplay);
		}

		public static double ToDouble(string str, int type, string separator)
		{
			switch(type)
			{
				case TELRETIAFormat.TELRETIAFormat.FEET:
					return ToDouble(str, new Feet(), separator);
				case TELRETIAFormat.TELRETIAFormat.INCHES:
					return ToDouble(str, new Inches(), separator);
				case TELRETIAFormat.TELRETIAFormat.DECIMAL:
					// Decimal text is parsed directly, with the display separator mapped back;
					// other codes return negative infinity.
					return StringToValue(str, true, separator);
				default:
					return double.NegativeInfinity;
			}
		}
	} // End of class
}
