/*
 * Keeps license key strings in process-wide static fields: Key1 and Key2 hold whatever callers
 * assign, and GetAppKey builds a fresh string on each call.
 */
using NetToolKit ;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// Holds the application license keys.
	/// </summary>
	[PreEmptive.Attributes.Feature("AppLicense")]
	internal class AppLicense
	{
		public static string GetAppKey() 
		{
			return new string('i', 11) + new string('P', 15) + new string('P', 14);		
		}

		private static string key1;
		private static string key2;

		public static string Key1
		{
			get { return key1; }
			set { AppLicense.key1 = value; }
		}
		public static string Key2
		{
			get { return key2; }
			set { AppLicense.key2 = value; }
		}
	
	}
}
