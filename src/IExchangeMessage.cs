using System;
using Welririx.Core;

namespace Welririx.Resources
{
	/// <summary>
	/// The Exchange jobs of ExchangeMessage.
	/// </summary>
	public interface IExchangeMessage : IExchangeMessageBase
	{
		/// <summary>
		/// Add exchange calendar event
		/// </summary>
		/// <param name="checkPrevious">True if the existing exchange event should be removed first</param>
		/// <param name="sendEmail">True if email should be sent to participants</param>
		/// <returns>Result</returns>
		Result AddExchangeCalendarEvent(bool checkPrevious, bool sendEmail);

		/// <summary>
		/// Add exchange calendar event
		/// </summary>
		/// <param name="checkPrevious">True if the existing exchange event should be removed first</param>
		/// <param name="sendEmail">True if email should be sent to participants</param>
		/// <param name="checkWeekendHoliday">True if weekend and holiday checks should be performed</param>
		/// <returns>Result</returns>
		Result AddExchangeCalendarEvent(bool checkPrevious, bool sendEmail, bool checkWeekendHoliday);

		/// <summary>
		/// Delete exchange event
		/// </summary>
		/// <returns>Result</returns>
		Result DeleteSingleExchangeEventMessage();

		/// <summary>
		/// Query exchange items between dates
		/// </summary>
		/// <param name="emails">Semi-colon delimited list of email addresses</param>
		/// <param name="startDateTime">Start Date</param>
		/// <param name="endDateTime">End Date</param>
		/// <param name="results">Collection of exchange items found</param>
		/// <returns>Result</returns>
		Result QueryExchangeServerItems(string emails, DateTime startDateTime, DateTime endDateTime, out IExchangeMessageCollection results);

		/// <summary>
		/// Returns if exchange integration has been turned on
		/// </summary>
		/// <returns>True if exchange configuration parameter is on</returns>
		bool IsExchangeEnabled();
	}
}
