/*
 * Internal class whose only member is an empty constructor; it holds no state.
 */
namespace TELRETIA.Mathematics.TELRETIAFormat
{
	// Class providing minutes format.
	// ------------------------------------------------------------------------------------------------

	internal class Minutes
	{
		public Minutes()
		{
		}
	}
}
