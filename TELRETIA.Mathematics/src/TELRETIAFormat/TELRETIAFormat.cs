namespace TELRETIA.Mathematics.TELRETIAFormat
{
	public abstract class TELRETIAFormat
	{
		// Constants.
		public const int FEET			 = 0;
		public const int INCHES			 = 1;
		public const int DECIMAL		 = 2;
		public const int MINUTES		 = 3;

		public abstract string	Format(double val, double prec, string separator);
		/// <summary>
		/// Uses "." as the separator when none is given.
		/// </summary>
		public        string	Format(double val, double prec)
		{
			return Format(val, prec, ".");
		}

		public abstract double	ToDouble(string str, string separator);
		public        double	ToDouble(string str)
		{
			return ToDouble(str, ".");
		}

		public abstract double	Round(double val, double prec);
	}
}
