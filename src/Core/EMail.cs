using System;
using System.Net.Mail;
using Welririx.Framework;

namespace Welririx.Core
{
	/// <summary>
	/// Sends a mail message through the SMTP server of the settings.
	/// </summary>
	public class EMail
	{
		/// <summary>
		/// The message to send
		/// </summary>
		private readonly MailMessage m_oMessage;

		/// <summary>
		/// Creates the sender of a message.
		/// </summary>
		/// <param name="message">The message to send</param>
		public EMail(MailMessage message)
		{
			m_oMessage = message;
		}

		/// <summary>
		/// Sends the message; the sender is the configured address where the message names none.
		/// </summary>
		/// <returns>Result</returns>
		public Result SendMail()
		{
			Result result = Result.Success;

			try
			{
				if (m_oMessage.From == null)
				{
					m_oMessage.From = new MailAddress(ServerApplication.SysConfig.MailFrom);
				}

				using (SmtpClient client = new SmtpClient(ServerApplication.SysConfig.SmtpServer, ServerApplication.SysConfig.SmtpPort))
				{
					client.Send(m_oMessage);
				}
			}
			catch (Exception exception)
			{
				ServerApplication.LogEntry(ResultSeverity.Error, "Unable to send mail: " + exception.Message);

				result = new Result(28020, ResultSeverity.Error, exception);
			}

			return result;
		}
	}
}
