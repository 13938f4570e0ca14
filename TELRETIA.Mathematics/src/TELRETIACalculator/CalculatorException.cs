using System;

namespace TELRETIA.Mathematics.TELRETIACalculator
{
	// Exception in invalid conversions.
	public class CalculatorException: Exception
	{
		/// <summary>
		/// Wraps any failure while parsing or evaluating an expression.
		/// </summary>
		public CalculatorException()
		{
		}
	}
}
