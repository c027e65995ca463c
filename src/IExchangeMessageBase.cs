using System;
using Welririx.Core.Business;

namespace Welririx.Resources
{
	/// <summary>
	/// The generated properties of ExchangeMessage.
	/// </summary>
	public interface IExchangeMessageBase : IComponent
	{
		/// <summary>
		/// Column ACTIVE
		/// </summary>
		bool Active { get; set; }

		/// <summary>
		/// Column BODY
		/// </summary>
		string Body { get; set; }

		/// <summary>
		/// Column DURATION, in minutes
		/// </summary>
		int Duration { get; set; }

		/// <summary>
		/// Column EXCHANGEMESSAGEKEY
		/// </summary>
		int ExchangeMessageKey { get; set; }

		/// <summary>
		/// Column EXTERNALKEY, the id of the Exchange item
		/// </summary>
		string ExternalKey { get; set; }

		/// <summary>
		/// Column CALENDARENTRY
		/// </summary>
		bool IsCalendarEntry { get; set; }

		/// <summary>
		/// Column LOCATION
		/// </summary>
		string Location { get; set; }

		/// <summary>
		/// Column MESSAGERESPONSE
		/// </summary>
		string MessageResponse { get; set; }

		/// <summary>
		/// Column PRIMARYEMPLOYEE
		/// </summary>
		IEmployee PrimaryEmployee { get; set; }

		/// <summary>
		/// Column PRIMARYOBJECT
		/// </summary>
		string PrimaryObject { get; set; }

		/// <summary>
		/// Column PRIMARYOBJECTKEY
		/// </summary>
		string PrimaryObjectKey { get; set; }

		/// <summary>
		/// Column STARTDATE
		/// </summary>
		DateTime StartDate { get; set; }

		/// <summary>
		/// Column SUBJECT
		/// </summary>
		string Subject { get; set; }

		/// <summary>
		/// Column TOADDRESS, a semicolon list of addresses
		/// </summary>
		string ToAddress { get; set; }
	}
}
