/*
 * Thrown by the feet and inch parsers when text matches no accepted pattern.
 */
using System;

namespace TELRETIA.Mathematics.TELRETIAFormat
{
	// Exception in conversion.
	public class MathUnitException: Exception
	{
		public MathUnitException()
		{
		}
	}

}
