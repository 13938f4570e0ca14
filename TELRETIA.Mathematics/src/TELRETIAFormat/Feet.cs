using System;
using System.Text.RegularExpressions;
using System.Collections;
using TELRETIA.Mathematics.TELRETIACalculator;

namespace TELRETIA.Mathematics.TELRETIAFormat
{
	// Class providing fractional features.
	// ------------------------------------------------------------------------------------------------
	
	class Feet: Imperial
	{
		/// <summary>
		/// The sign comes from val, while Design holds absolute values, so a negative length prints
		/// with a leading minus.
		/// </summary>
		public override string Format(double val, double RoundingIncrement, string separator)
		{
			Round(val, RoundingIncrement);
			string rez;

			// A zero numerator drops the fraction, printing for example 8' - 4".
			if((long) Design.Numer == 0)
			{
				rez	= string.Format((val < 0 ? "-" : "") + "{0:D}' - {1:D}\"", (long) Design.Feet, (long) Design.Inches);
			}
			else
			{
				rez	= string.Format((val < 0 ? "-" : "") + "{0:D}' - {1:D} {2:D}/{3:D}\"", (long) Design.Feet, (long) Design.Inches, (long) Design.Numer, (long) Design.Denom);
			}
			return rez;
		}

		/// <summary>
		/// RoundingIncrement is in feet: 1/192 gives Denom 16, which means steps of 1/16 inch. For
		/// val 100.3, 100.3/0.0625 = 1604.8 rounds to 1605 sixteenths, giving Inches 100, Feet 8,
		/// Numer 5 and then Inches 4, printed as 8' - 4 5/16".
		/// </summary>
		public override double Round(double val, double RoundingIncrement)
		{
			// Values beyond the range of long return NaN before Design is touched, which keeps the
			// long cast in range.
			if (val > 9.223372036854776E+18)
			{
				return double.NaN;
			}
			if (val < -9.223372036854776E+18)
			{
				return (double.NaN);
			}
			Design.Denom					 = 1/(RoundingIncrement * 12);
			double prec						 = 1 / Design.Denom;
			long temp						 = System.Math.Abs((long)  System.Math.Round(val / prec));
			Design.Inches					 = (long) System.Math.Floor(temp / Design.Denom);
			// Feet and Numer are taken from the full inch count before the modulo folds Inches
			// into 0 to 11.
			Design.Feet					 = System.Math.Floor((Design.Inches / 12));
			Design.Numer					 = System.Math.Abs(temp - (Design.Inches * Design.Denom));
			Design.Inches					 = (Design.Inches % 12);

			// Factor.
			int t1						 = (int)Design.Numer;
			int t2						 = (int)Design.Denom;
			int t3 = TELRETIACalculator.Calculator.GCD(t1, t2);

			// Reduces the fraction, so 4/16 becomes 1/4. A zero numerator makes the GCD equal to
			// Denom, leaving 0/1.
			if(t3 > 1)
			{
				Design.Numer /= t3;
				Design.Denom /= t3;
			}
			// Returns val unchanged; the rounded result lives in Design.
			return val;
		} // End of Round

		public override double ToDouble(string str, string separator)	
		{
			if(string.IsNullOrEmpty(str))
			{
				return 0;
			}

			str											 = str.Replace(separator, ".");
			// '=' starts a free expression. GetStringInFeet divides by 12 and the *12 here undoes
			// that, giving inches. The '=' itself matches no case in Calculator's scanner and is
			// skipped.
			if(str[0] == '=')
			{
				return Calculator.CountExpression(GetStringInFeet(str), ".") * 12;
			}

			const string	strAfterDecimal				 = "(.\\d*|)";
			const string	strBeforeDecimal			 = "(\\d+)";
			const string	strFeetAndInches			 = strBeforeDecimal + strAfterDecimal;

			Regex reg;
			// Description:	#' #/#", e.g. 15' 4 1/2"

			reg				 = new Regex ("^-?" + strFeetAndInches + "'\\s" + strFeetAndInches + "\\s(\\d+)/(\\d+)\"\\s*$");
			// 15' 4 1/2" is split on spaces and rebuilt as 15' 4" 1/2", which the helpers turn
			// into 15*12+4+1/2 = 184.5. A leading minus wraps the whole sum in parentheses and
			// negates it.
			if (reg.IsMatch (str))
			{
				ArrayList	elementList					 = new ArrayList();
				reg.Match (str);
				string[]	tempStrInNum				 = str.Split(' ');

				foreach(string element in tempStrInNum)
				{
					elementList.Add(element);
				}

				string	feetPart						 = (string)elementList[0];
				string inchPart						 = (string)elementList[1];
				string fractionPart					 = (string)elementList[2];
				return (Calculator.CountExpression(GetStringInInches(feetPart + " " + inchPart + "\" " + fractionPart), "."));
			}

			// Description:	#' #", e.g. 547' 2.43125"

			reg				 = new Regex ("^-?" + strFeetAndInches + "'\\s" + strFeetAndInches + "\"\\s*$");
			if (reg.IsMatch (str))
			{
				reg.Match (str);
				return (Calculator.CountExpression(GetStringInInches(str), "."));
			}

			// Description:	#Z #/#", e.g. 2 9/16"

			reg				 = new Regex ("^-?" + strFeetAndInches + "\\s(\\d+)\\/(\\d+)\"\\s*$");
			if (reg.IsMatch (str))
			{
				reg.Match (str);
				return (Calculator.CountExpression(GetStringInInches(str), "."));
			}

			// Description:	#Z' #/#"

			reg				 = new Regex ("^-?" + strFeetAndInches + "'\\s(\\d+)/(\\d+)\"\\s*$");
			if (reg.IsMatch (str))
			{
				reg.Match (str);
				return (Calculator.CountExpression(GetStringInInches(str), "."));
			}
			
			reg				 = new Regex ("^-?(\\d+)/(\\d+)\"\\s*$");
			if (reg.IsMatch (str))
			{
				reg.Match (str);
				return (Calculator.CountExpression(GetStringInInches(str), "."));
			}

			// Description:	#'

			reg				 = new Regex ("^-?" + strFeetAndInches + "'\\s*$");
			if (reg.IsMatch (str))
			{
				reg.Match (str);
				return (Calculator.CountExpression(GetStringInInches(str), "."));
			}

			// Description:	#Z"

			reg				 = new Regex ("^-?" + strFeetAndInches + "\"\\s*$");
			if (reg.IsMatch (str))
			{
				reg.Match (str);
				return (Calculator.CountExpression(GetStringInInches(str), "."));
			}

			// Description:	#Z

			reg				 = new Regex ("^-?" + strFeetAndInches + "\\s*$");
			// A bare number counts as feet here, so 3 gets a foot mark and yields 36; Inches reads
			// the same text as 3.
			if (reg.IsMatch (str))
			{
				reg.Match (str);
				return (Calculator.CountExpression(GetStringInInches(str + "'"), "."));
			}

			// Description:	##.# ##.#

			reg				 = new Regex ("^-?(\\d+" + strAfterDecimal + "\\s+\\d+" + strAfterDecimal + ")*$");

			// Two bare numbers are taken as feet and then inches, so 5 6 becomes 5' 6" = 66.
			if (reg.IsMatch (str))
			{
				ArrayList	elementList						 = new ArrayList();
				reg.Match (str);
				string[]	strTextInNum					 = str.Split(' ');

				foreach(string element in strTextInNum)
				{
					elementList.Add(element);
				}

				string feetValue							 = (string)elementList[0];
				string	inchValue							 = (string)elementList[1];
				return (Calculator.CountExpression(GetStringInInches(feetValue + "'"+ " " +inchValue + "\""), "."));
			}

			// False.

			if(str.Contains(" "))
			{
				throw new MathUnitException();
			}
			else
			{
				throw new MathUnitException();
			}
		} // End of ToDouble

	} // End of class Feet
} // End of namespace
