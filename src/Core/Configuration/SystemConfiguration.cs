using System.IO;
using System.Text.Json;

namespace Welririx.Core.Configuration
{
	/// <summary>
	/// The settings of the server application.
	/// </summary>
	public class SystemConfiguration
	{
		/// <summary>
		/// True when bookings go to Exchange
		/// </summary>
		public bool ExchangeEnabled { get; set; }

		/// <summary>
		/// URL of the Exchange Web Services endpoint
		/// </summary>
		public string ExchangeService { get; set; }

		/// <summary>
		/// User of the service account
		/// </summary>
		public string NetworkAccessUser { get; set; }

		/// <summary>
		/// Password of the service account
		/// </summary>
		public string NetworkAccessPassword { get; set; }

		/// <summary>
		/// Domain of the service account
		/// </summary>
		public string NetworkAccessDomain { get; set; }

		/// <summary>
		/// Connection string of the database
		/// </summary>
		public string ConnectionString { get; set; }

		/// <summary>
		/// Host of the SMTP server
		/// </summary>
		public string SmtpServer { get; set; }

		/// <summary>
		/// Port of the SMTP server
		/// </summary>
		public int SmtpPort { get; set; }

		/// <summary>
		/// Sender of the mail the server sends
		/// </summary>
		public string MailFrom { get; set; }

		/// <summary>
		/// Reads the settings from a JSON file.
		/// </summary>
		/// <param name="path">Path of the file</param>
		/// <returns>The settings</returns>
		public static SystemConfiguration Load(string path)
		{
			return JsonSerializer.Deserialize<SystemConfiguration>(File.ReadAllText(path));
		}
	}
}
