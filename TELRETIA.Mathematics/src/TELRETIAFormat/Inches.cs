/*
 * Formats and parses lengths in inches with a fractional part, without splitting off feet. Format
 * calls Round, which stores whole inches and a reduced fraction in the inherited Design object,
 * and then prints them. Parsing is the Imperial pattern parser unchanged.
 */
namespace TELRETIA.Mathematics.TELRETIAFormat
{
	// Class providing fractional features.
	// ------------------------------------------------------------------------------------------------

	public class Inches: Imperial
	{
		public Inches()
		{
		}

		public override string Format(double val, double RoundingIncrement, string separator)
		{
			Round(val, RoundingIncrement);
			string rez;

			if((long) Design.Numer == 0)
			{
				rez	= string.Format((val < 0 ? "-" : "") + "{0:D}\"", (long) Design.Inches);
			}
			else
			{
				rez	= string.Format((val < 0 ? "-" : "") + "{0:D} {1:D}/{2:D}\"", (long) Design.Inches, (long) Design.Numer, (long)Design.Denom);
			}

			return rez;
		} // End of Format

		/// <summary>
		/// Same steps as Feet.Round without the feet split: 2.5625 with increment 1/192 gives 41
		/// sixteenths, Inches 2 and Numer 9, printed as 2 9/16".
		/// </summary>
		public override double	Round(double val, double RoundingIncrement)
		{
			if (val > 9.223372036854776E+18)
			{
				return double.NaN;
			}
			if (val < -9.223372036854776E+18)
			{
				return double.NaN;
			}
			Design.Denom				 = 1/(RoundingIncrement * 12);
			double prec					 = 1 / Design.Denom;
			long temp					 = System.Math.Abs((long)  System.Math.Round(val / prec));
			Design.Inches				 = (long) System.Math.Floor(temp / Design.Denom);
			Design.Numer				 = (temp - (Design.Inches * Design.Denom));

			// Factor.
			int t1						 = (int)Design.Numer;
			int t2						 = (int)Design.Denom;
			int t3 = TELRETIACalculator.Calculator.GCD(t1, t2);

			if(t3 > 1)
			{
				Design.Numer /= t3;
				Design.Denom /= t3;
			}
			return val;
		} // End of Round

		public override double ToDouble(string str, string separator)	
		{
			return base.ToDouble(str, separator);
		} // End of ToDouble

	} // End of class Inches

}
