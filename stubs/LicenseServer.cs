// Stand-in for the licence server: it assigns no server licence, so it refuses every check.

namespace Welririx.Stubs
{
	/// <summary>
	/// Stand-in for the licence server, which tells whether a server licence is assigned.
	/// </summary>
	public static class LicenseServer
	{
		/// <summary>
		/// Asks whether a server licence is assigned; this stand-in assigns none.
		/// </summary>
		/// <param name="serverLicense">Name of the server licence</param>
		/// <returns>False</returns>
		public static bool IsAssigned(string serverLicense)
		{
			return false;
		}
	}
}
