/*
 * Rounds val to the nearest multiple of round_format, so 7.3 with 0.25 gives 7.25.
 */
namespace TELRETIA.Mathematics.TELRETIACalculator
{
	public class Rounding
	{
		public static double RoundDecimal(double val, double round_format)
		{
			double rez = val / round_format;
			long temp = (long) System.Math.Round(rez);
			val = temp * round_format;
			return val;
		}
	} // End of class
}
