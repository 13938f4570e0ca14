using System;
using System.Text.RegularExpressions;
using System.Collections;
using TELRETIA.Mathematics.TELRETIACalculator;

namespace TELRETIA.Mathematics.TELRETIAFormat
{
	// Class providing fractional features.
	// ------------------------------------
	public class Imperial : TELRETIAFormat
	{
		protected ImperialDesign Design;
		public    static string  FeetChar = "'";
		public    static string  InchChar = "\"";

		public Imperial()
		{
			Design = new ImperialDesign();
		}

		#region | String helpers |


		public override string Format(double val, double RoundingIncrement, string separator)
		{
				throw new Exception("The method or operation is not implemented.");
		} // End of Format

		public override double Round(double val, double RoundingIncrement)
		{
			throw new Exception("The method or operation is not implemented.");
		} // End of Round

		/// <summary>
		/// Drops repeated spaces and joins two neighbouring numbers with "+", so "5*12 3" becomes
		/// "5*12+3"; a leading minus wraps the rest in parentheses so it negates the whole sum.
		/// </summary>
		public static string BuildString(string infix)
		{
			// For BuildString, the incoming infix will be in the form of any of the following:
			// ..............................................................
			//		#'		# feet
			//		#"		# inch
			//		#' #/#"	# feet and fraction of inch
			//		#'-#/#"	# feet and fraction of inch with - sign
			//		# #/#"	# inch and fraction of inch
			//		#/#"	# fraction of inch
			// ..............................................................
			// the step is to get rid of the spaces in the value and then add in a + sign
			// between two neighbouring numbers
			// ..............................................................

			string[] strArray						= infix.Split(' ');
			ArrayList	masterList					= new ArrayList();

			foreach(string element in strArray)
			{
				if(element != "")
				{
					masterList.Add(element);
				}
			}

			ArrayList	result						= new ArrayList();
			for(int n = 0; n < masterList.Count; n++)
			{
				string element						= (string)masterList[n];
				result.Add(element);
				// A "+" is added only between an element ending in a digit and one starting with
				// one, so a fraction like "1/2" stays intact.
				if(char.IsDigit(element[element.Length - 1]) && (n < masterList.Count - 1))
				{
					string nextElement				= (string)masterList[n + 1];
					if(char.IsDigit(nextElement[0]))
					{
						result.Add("+");
					}
				}
			}

			string output							 = "";
			foreach(string element in result)
			{
				output += element;
			}

			// An empty or all-space input leaves output empty and this index throws.
			if(output[0] == '-')
			{
				output								 = output.Insert(1, "(");
				output								 = output.Insert(output.Length, ")");
			}

			return output;

		} // End of BuildString

		/// <summary>
		/// Turns feet-and-inch text into an expression in feet: the total in inches is divided by
		/// 12, so 3" reads as (3)/12.
		/// </summary>
		public static string GetStringInFeet(string infix)
		{
			infix = infix.Trim();
			infix = infix.Replace("'", "*12");
			infix = infix.Replace("\"", "");
			infix = "(" + BuildString(infix) + ")/12";
			return infix ;

		} // End of GetStringInFeet

		/// <summary>
		/// Turns feet-and-inch text into an expression in inches: 2' 3" becomes 2*12+3.
		/// </summary>
		public static string GetStringInInches(string infix)
		{
			infix = infix.Trim();
			infix = infix.Replace("'", "*12");
			infix = infix.Replace("\"", "");
			infix = BuildString(infix);
			return infix ;

		} // End of GetStringInInches

		#endregion

		#region | Parsing methods |
	
		/// <summary>
		/// Returns inches; the separator is normalised to "." before the patterns are tried, and
		/// each pattern is anchored so only whole inputs match.
		/// </summary>
		public override double ToDouble(string str, string separator)
		{
			str				 = str.Replace(separator, ".");
			// A leading "=" marks a free arithmetic expression, sent straight to the calculator;
			// an empty str throws here.
			if(str[0] == '=')
			{
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}

			string	strBeforeDecimal						 = "(\\d+)";
			// The "." in this group is unescaped and matches any character, not only a decimal
			// point.
			string strAfterDecimal						 = "(.\\d*|)";
			string strFeetAndInches						 = strBeforeDecimal + strAfterDecimal;

			Regex reg;
			// Description:	#' #/#", e.g. 15' 4 1/2"

			reg				 = new Regex ("^-?" + strFeetAndInches + "'\\s" + strFeetAndInches + "\\s(\\d+)/(\\d+)\"\\s*$");
			if (reg.IsMatch (str))
			{
				reg.Match (str);
				return (Calculator.CountExpression(GetStringInInches(str), "."));			}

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
			
			// Fraction of an inch only, e.g. 3/8".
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
			if (reg.IsMatch (str))
			{
				reg.Match (str);
				return (Calculator.CountExpression(GetStringInInches(str), "."));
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

		#endregion

		#region | Structures |

		/// <summary>
		/// Holds the parts of the last rounded value; Denom is the number of steps per inch.
		/// </summary>
		public class ImperialDesign
		{
			public double	Feet;
			public double	Inches;

			public double	Numer;
			public double	Denom;

			public ImperialDesign()
			{
				Feet				 = 0;
				Inches				 = 0;

				Numer				 = 0;
				Denom				 = 0;
			}
		} // End of class design

		#endregion

	} //	End of class Imperial

}//	End namespace
