namespace Optima.Common.Constants
{
	public static class GeneralConst
	{
		/// <summary>
		/// Country codes as the documents store them; Greece is "EL" in EU VAT numbers and "GR" in
		/// ISO codes.
		/// </summary>
		public static class Countries
		{
			public const string POLAND = "PL";
			public const string GREECE_CODE = "EL";
			public const string GREECE_ALTERNATIVE_CODE = "GR";
		}
	}
}
