namespace Melrinex.Common.VEM
{
	/// <summary>
	/// This class will be represents CountryVem.
	/// </summary>
	public class CountryVem
	{
		/// <summary>
		/// Get or sets a value indicating the persistence identifer.
		/// </summary>
		public long Id {get;set;}

		/// <summary>
		/// Get or sets a value indicating the property name
		/// </summary>
		public string Name {get;set;}

		/// <summary>
		/// Gets or set a value indicating the property key
		/// </summary>
		public string Key {get;set;}

		/// <summary>
		/// Gets or sets a value indicating the ethnic name
		/// </summary>
		public string Nationality {get;set;}

		/// <summary>
		/// Gets or sets a value indicating the phone code
		/// </summary>
		public long PhoneCode {get;set;}

		/// <summary>
		/// Gets or sets a value indicating the sat code
		/// </summary>
		public string SatCode {get;set;}

	}
}
