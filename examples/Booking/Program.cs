/*
 * Reads the settings from welririx.json next to the executable, creates one message component for
 * a new UserInfo, and chooses a job from the first argument. The jobs are: save a message record,
 * list the active records of an object, load a record by key and then book or cancel its calendar
 * event, or query server items between two dates. Every branch leaves a Result that is printed and
 * turned into the exit code. A missing or unknown verb gives a usage error.
 */
using System;
using System.Globalization;
using System.IO;
using Welririx.Core;
using Welririx.Core.Configuration;
using Welririx.Core.Data;
using Welririx.Framework;
using Welririx.Resources;

namespace Welririx.Examples.Booking
{
	/// <summary>
	/// Does the host's part (settings, user, components) and runs one job for the verb given.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Runs a verb: save, list, book, cancel or query.
		/// </summary>
		/// <param name="args">The verb and its values</param>
		/// <returns>1 when the job failed</returns>
		public static int Main(string[] args)
		{
			Result result = Result.Success;

			ServerApplication.SysConfig = SystemConfiguration.Load(Path.Combine(AppContext.BaseDirectory, "welririx.json"));

			UserInfo user = new UserInfo();
			IExchangeMessage message = (IExchangeMessage)ServerApplication.NewComponent("Welririx.Resources.ExchangeMessage", user);

			switch (args.Length > 0 ? args[0] : "")
			{
				case "save":
					message.ToAddress = args[1];
					message.StartDate = DateTime.Parse(args[2], CultureInfo.InvariantCulture);
					message.Duration = int.Parse(args[3]);
					message.Subject = args[4];
					message.PrimaryObject = args[5];
					message.PrimaryObjectKey = args[6];
					result = message.Add();
					// Add fills an empty integer key from last_insert_rowid, so this prints the
					// key of the new record.
					Console.WriteLine("Key: " + message.ExchangeMessageKey);
					break;
				case "list":
					IExchangeMessageCollection messages = (IExchangeMessageCollection)ServerApplication.NewComponent("Welririx.Resources.ExchangeMessageCollection", user);
					DBOperativeCollection ops = new DBOperativeCollection();
					// CreateCommand joins these three filters with AND. Because auto paging is on
					// by default, the load reads at most 100 rows.
					ops.Add(new IDOperativeByCommonID("Resources", "ExchangeMessage.PrimaryObject", args[1]));
					ops.Add(new IDOperativeByCommonID("Resources", "ExchangeMessage.PrimaryObjectKey", args[2]));
					ops.Add(new IDOperativeByCommonID("Resources", "ExchangeMessage.Active", "Y"));
					result = messages.Load(ops);
					Print(messages);
					break;
				case "book":
				case "cancel":
					message.ExchangeMessageKey = int.Parse(args[1]);
					// When no row has the key, LoadByKey returns DB_NORECORDS, so the calendar
					// step is skipped and that result is printed.
					result = message.LoadByKey();
					if (result.IsSuccess)
					{
						// Both verbs work on the record just loaded; only the verb text decides
						// which call is made.
						result = args[0] == "book" ? message.AddExchangeCalendarEvent(true, true, true) : message.DeleteSingleExchangeEventMessage();
					}
					break;
				case "query":
					IExchangeMessageCollection items;
					result = message.QueryExchangeServerItems(args[1], DateTime.Parse(args[2], CultureInfo.InvariantCulture), DateTime.Parse(args[3], CultureInfo.InvariantCulture), out items);
					Print(items);
					break;
				default:
					result = new Result(1, ResultSeverity.Error, "Usage: save TO START MINUTES SUBJECT OBJECT OBJECTKEY | list OBJECT OBJECTKEY | book KEY | cancel KEY | query EMAILS FROM TO");
					break;
			}

			Console.WriteLine(result);

			return result.HasFailed ? 1 : 0;
		}

		/// <summary>
		/// Prints one line for each message of a collection.
		/// </summary>
		/// <param name="messages">The messages</param>
		private static void Print(IExchangeMessageCollection messages)
		{
			foreach (IExchangeMessage found in messages)
			{
				// Each line holds the key, the start as yyyy-MM-dd HH:mm, the duration in minutes,
				// the address, the subject and the location, separated by two spaces.
				Console.WriteLine(found.ExchangeMessageKey + "  " + found.StartDate.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + "  " + found.Duration + " min  "
					+ found.ToAddress + "  " + found.Subject + "  " + found.Location);
			}
		}
	}
}
