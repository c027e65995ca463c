using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;
using Welririx.Core.Configuration;
using Welririx.Framework;
using Welririx.Resources;
using Welririx.Stubs.ExchangeServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Tests
{
	/// <summary>
	/// Does the host's part for a test: the settings of src/welririx.json with an in-memory
	/// database, and the Exchange stand-in on free ports of the configured host.
	/// </summary>
	public abstract class TestHost : IDisposable
	{
		/// <summary>
		/// The Exchange stand-in
		/// </summary>
		protected readonly ExchangeServer Exchange;

		/// <summary>
		/// The user of the components
		/// </summary>
		protected readonly UserInfo User = new UserInfo();

		/// <summary>
		/// Loads the settings and starts the stand-in.
		/// </summary>
		protected TestHost()
		{
			SystemConfiguration config = SystemConfiguration.Load(Path.Combine(AppContext.BaseDirectory, "welririx.json"));

			config.ConnectionString = "Data Source=:memory:";
			config.ExchangeService = new UriBuilder(config.ExchangeService) { Port = FreePort() }.Uri.ToString();
			config.SmtpPort = FreePort();
			ServerApplication.SysConfig = config;
			Exchange = new ExchangeServer(config.ExchangeService, config.SmtpPort, TextWriter.Null);
		}

		/// <summary>
		/// Stops the stand-in.
		/// </summary>
		public void Dispose()
		{
			Exchange.Dispose();
		}

		/// <summary>
		/// A new message component, as the server application makes it.
		/// </summary>
		protected IExchangeMessage NewMessage()
		{
			return (IExchangeMessage)ServerApplication.NewComponent("Welririx.Resources.ExchangeMessage", User);
		}

		/// <summary>
		/// Number of rows of a subject.
		/// </summary>
		protected static long CountRows(string subject)
		{
			using (SqliteCommand command = ServerApplication.Connection.CreateCommand())
			{
				command.CommandText = "SELECT COUNT(*) FROM ExchangeMessage WHERE SUBJECT = @subject";
				command.Parameters.AddWithValue("@subject", subject);
				return (long)command.ExecuteScalar();
			}
		}

		/// <summary>
		/// A port no one listens on.
		/// </summary>
		protected static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}
}
