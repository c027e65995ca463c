using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Configuration;

namespace Welririx.Framework
{
	/// <summary>
	/// The server application: its settings, its database connection, and the making of components.
	/// </summary>
	public static class ServerApplication
	{
		/// <summary>
		/// The database connection, opened on first use
		/// </summary>
		private static SqliteConnection s_oConnection;

		/// <summary>
		/// The settings
		/// </summary>
		public static SystemConfiguration SysConfig { get; set; } = new SystemConfiguration();

		/// <summary>
		/// The database connection; the first use opens it and makes the tables from schema.sql.
		/// </summary>
		public static SqliteConnection Connection
		{
			get
			{
				if (s_oConnection == null)
				{
					s_oConnection = new SqliteConnection(SysConfig.ConnectionString);
					s_oConnection.Open();

					using (StreamReader schema = new StreamReader(typeof(ServerApplication).Assembly.GetManifestResourceStream("Welririx.Resources.schema.sql")))
					using (SqliteCommand command = s_oConnection.CreateCommand())
					{
						command.CommandText = schema.ReadToEnd();
						command.ExecuteNonQuery();
					}
				}

				return s_oConnection;
			}
		}

		/// <summary>
		/// Makes the component of a class and hands it the user.
		/// </summary>
		/// <param name="moniker">Full name of the class</param>
		/// <param name="userInfo">The user</param>
		/// <returns>The component</returns>
		public static IComponent NewComponent(string moniker, UserInfo userInfo)
		{
			IComponent component = (IComponent)Activator.CreateInstance(Type.GetType(moniker, true));

			component.UserInfo = userInfo;

			return component;
		}

		/// <summary>
		/// Writes a line to the log (standard error).
		/// </summary>
		/// <param name="severity">The severity</param>
		/// <param name="message">The message</param>
		public static void LogEntry(ResultSeverity severity, string message)
		{
			Console.Error.WriteLine(severity + ": " + message);
		}
	}
}
