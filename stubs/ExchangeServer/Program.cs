// Runs the Exchange stand-in (EWS endpoint and SMTP receiver) until Ctrl+C.

using System;
using System.Threading;

namespace Welririx.Stubs.ExchangeServer
{
	/// <summary>
	/// Runs the stand-in on the EWS URL and SMTP port given.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Starts the stand-in: ExchangeServer EWS-URL SMTP-PORT
		/// </summary>
		/// <param name="args">The EWS URL and the SMTP port</param>
		public static void Main(string[] args)
		{
			using (ManualResetEventSlim stop = new ManualResetEventSlim())
			using (ExchangeServer server = new ExchangeServer(args[0], int.Parse(args[1]), Console.Out))
			{
				Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
				Console.WriteLine("Exchange stand-in: EWS at " + args[0] + ", SMTP on port " + args[1] + "; Ctrl+C stops it");
				stop.Wait();
			}
		}
	}
}
