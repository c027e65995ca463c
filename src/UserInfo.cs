using Welririx.Stubs;

namespace Welririx
{
	/// <summary>
	/// The user a component works for.
	/// </summary>
	public class UserInfo
	{
		/// <summary>
		/// True when the licence server has assigned the server licence.
		/// </summary>
		/// <param name="serverLicense">Name of the server licence</param>
		/// <returns>True when assigned</returns>
		public bool HasAssignedServerLicense(string serverLicense)
		{
			return LicenseServer.IsAssigned(serverLicense);
		}
	}
}
