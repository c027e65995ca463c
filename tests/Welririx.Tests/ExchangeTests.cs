using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welririx.Core;
using Welririx.Framework;
using Welririx.Resources;
using Welririx.Resources.ExternalMessages.ExchangeProxies;
using Welririx.Stubs.ExchangeServer;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The calendar jobs against the Exchange stand-in: the licence check, and the private steps behind it.
	/// </summary>
	public class ExchangeTests : TestHost
	{
		/// <summary>
		/// A working day
		/// </summary>
		private static readonly DateTime Monday = new DateTime(2026, 12, 14, 9, 0, 0);

		/// <summary>
		/// Calls a private step of a message.
		/// </summary>
		private static object Step(IExchangeMessage message, string name, params object[] args)
		{
			// Looks the step up on the concrete ExchangeMessage, so the message passed must be of
			// that type. A wrong name makes GetMethod return null, so the call throws, and an
			// exception raised inside the step comes back wrapped in a TargetInvocationException.
			return typeof(ExchangeMessage).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(message, args);
		}

		/// <summary>
		/// A message for two attendees.
		/// </summary>
		private IExchangeMessage Booking(string subject)
		{
			IExchangeMessage message = NewMessage();
			message.Subject = subject;
			message.Location = "Room 1";
			message.Body = "<p>Agenda</p>";
			// Two addresses joined by a semicolon, which AddCalendarEvents books as one item per
			// mailbox, as the test of that step checks.
			message.ToAddress = "a@x.test;b@x.test";
			message.StartDate = Monday;
			message.PrimaryObject = "Order";
			// The key is the subject, so bookings with one subject belong to one object; the
			// DeleteCalendarEventsIfExist test uses this to make a second booking meet the first.
			message.PrimaryObjectKey = subject;
			return message;
		}

		/// <summary>
		/// The items a mailbox holds on the stand-in.
		/// </summary>
		private List<ExchangeServer.CalendarItem> Items(string mailbox)
		{
			return Exchange.Mailboxes.TryGetValue(mailbox, out List<ExchangeServer.CalendarItem> items) ? items : new List<ExchangeServer.CalendarItem>();
		}

		/// <summary>
		/// Finds calendar items through the binding, with the request QueryExchangeServerItems builds.
		/// </summary>
		private static List<CalendarItemType> Find(ExchangeServiceBinding binding, DateTime from, DateTime to)
		{
			FindItemType request = new FindItemType { Traversal = ItemQueryTraversalType.Shallow };
			// IdOnly plus the four added fields asks for the item id with its subject, start, end
			// and location, which are the fields the tests compare.
			request.ItemShape = new ItemResponseShapeType { BaseShape = DefaultShapeNamesType.IdOnly };
			request.ItemShape.AdditionalProperties = new[] { UnindexedFieldURIType.itemSubject, UnindexedFieldURIType.calendarStart, UnindexedFieldURIType.calendarEnd, UnindexedFieldURIType.calendarLocation }
				.Select(field => new PathToUnindexedFieldType { FieldURI = field }).ToArray();
			// The calendar view bounds the search to the window from from to to; the tests shift
			// this window to make an item fall inside or outside it.
			request.Item = new CalendarViewType { StartDate = from, EndDate = to };
			request.ParentFolderIds = new DistinguishedFolderIdType[2];
			request.ParentFolderIds[0] = new DistinguishedFolderIdType { Id = DistinguishedFolderIdNameType.calendar };

			// Single throws unless exactly one response message comes back.
			FindItemResponseMessageType response = (FindItemResponseMessageType)binding.FindItem(request).ResponseMessages.Items.Single();
			// With nothing in view, the root folder's item is not cast and an empty list is
			// returned instead.
			return response.RootFolder.TotalItemsInView > 0 ? ((ArrayOfRealItemsType)response.RootFolder.Item).Items.Cast<CalendarItemType>().ToList() : new List<CalendarItemType>();
		}

		/// <summary>
		/// Deletes an item through the binding, with the request DeleteSingleExchangeEventMessage builds.
		/// </summary>
		private static ResponseClassType Delete(ExchangeServiceBinding binding, string id)
		{
			// HardDelete with SendToNone removes the item without sending meeting cancellations to
			// the attendees.
			DeleteItemType request = new DeleteItemType { ItemIds = new BaseItemIdType[] { new ItemIdType { Id = id } }, DeleteType = DisposalType.HardDelete };
			// The proxy's serializer leaves out optional value fields whose Specified flag is
			// false, so these flags must be set for the two settings below to be sent.
			request.SendMeetingCancellationsSpecified = true;
			request.AffectedTaskOccurrencesSpecified = true;
			request.AffectedTaskOccurrences = AffectedTaskOccurrencesType.AllOccurrences;
			request.SendMeetingCancellations = CalendarItemCreateOrDeleteOperationType.SendToNone;
			return binding.DeleteItem(request).ResponseMessages.Items.Single().ResponseClass;
		}

		[Fact]
		public void TheJobsAnswerTheLicenceWarningAndTouchNothing()
		{
			// The booking is saved first so that the row checks at the end have a row to find.
			IExchangeMessage message = Booking("Licensed booking");
			Assert.True(message.Add().IsSuccess);

			Result booked = message.AddExchangeCalendarEvent(true, true, true);
			Result cancelled = message.DeleteSingleExchangeEventMessage();
			Result queried = message.QueryExchangeServerItems("a@x.test;b@x.test", Monday.AddDays(-1), Monday.AddDays(1), out IExchangeMessageCollection found);

			foreach (Result result in new[] { booked, cancelled, queried })
			{
				// Each of the three jobs answers the same code, 9499001, at warning severity as
				// its first entry.
				Assert.Equal(9499001, result[0].Code);
				Assert.Equal(ResultSeverity.Warning, result[0].Severity);
			}

			// The query still hands back a collection, empty, so Count can be read after the
			// warning.
			Assert.Equal(0, found.Count);
			Assert.All(Exchange.Mailboxes.Values, items => Assert.Empty(items));
			Assert.Empty(Exchange.Mail);
			// Reloading the row by key shows the jobs left it active, and the count of one shows
			// the cancel job did not remove it.
			IExchangeMessage saved = NewMessage();
			saved.ExchangeMessageKey = message.ExchangeMessageKey;
			Assert.True(saved.Active);
			Assert.Equal(1, CountRows("Licensed booking"));
		}

		[Fact]
		public void QueryWithExchangeOffAnswersAnEmptyCollection()
		{
			// TestHost loads a fresh configuration for each test, so switching Exchange off here
			// does not carry over to the other tests.
			ServerApplication.SysConfig.ExchangeEnabled = false;

			Result result = NewMessage().QueryExchangeServerItems("a@x.test", Monday, Monday.AddDays(1), out IExchangeMessageCollection found);

			// With Exchange off, the query succeeds and gives a non-null, empty collection.
			Assert.True(result.IsSuccess);
			Assert.NotNull(found);
			Assert.Equal(0, found.Count);
		}

		[Fact]
		public void AddCalendarEventsBooksEachMailboxAndMailsEveryone()
		{
			IExchangeMessage message = Booking("Two attendees");

			Result result = (Result)Step(message, "AddCalendarEvents", true);

			Assert.True(result.IsSuccess);
			// Booking sets no duration, yet after the step the message carries 30 minutes, and
			// each item's length matches that.
			Assert.Equal(30, message.Duration);
			foreach (string mailbox in new[] { "a@x.test", "b@x.test" })
			{
				// Each address gets its own item, and every item lists both addresses as
				// attendees.
				ExchangeServer.CalendarItem item = Assert.Single(Items(mailbox));
				Assert.Equal(new[] { "a@x.test", "b@x.test" }, item.Attendees);
				Assert.Equal("Two attendees", item.Subject);
				Assert.Equal("Room 1", item.Location);
				Assert.Equal(DateTime.SpecifyKind(Monday, DateTimeKind.Utc), item.Start);
				Assert.Equal(TimeSpan.FromMinutes(30), item.End - item.Start);
			}
			// ExternalKey joins the item ids with a semicolon, in the order the addresses appear
			// in ToAddress.
			Assert.Equal(Items("a@x.test")[0].Id + ";" + Items("b@x.test")[0].Id, message.ExternalKey);

			// One mail goes to both attendees together, and its raw data holds the subject header.
			ExchangeServer.MailMessage mail = Assert.Single(Exchange.Mail);
			Assert.Equal(new[] { "a@x.test", "b@x.test" }, mail.To);
			Assert.Contains("Subject: Two attendees", mail.Data);

			IExchangeMessage blank = Booking("No address");
			blank.ToAddress = "";
			// An empty address list answers NoDataFound; the counts still at one show that nothing
			// more was booked or mailed.
			Assert.True(((Result)Step(blank, "AddCalendarEvents", true)).IsNoDataFound);
			Assert.Single(Items("a@x.test"));
			Assert.Single(Exchange.Mail);
		}

		[Fact]
		public void CheckWeekendHolidayRefusesSaturdaysAndHolidays()
		{
			// The holiday is saved first so that the check has a day to refuse.
			Holiday holiday = (Holiday)ServerApplication.NewComponent("Welririx.Resources.Holiday", User);
			holiday.HolidayDate = new DateTime(2026, 12, 25);
			Assert.True(holiday.Add().IsSuccess);

			IExchangeMessage message = Booking("Weekend");
			// The Monday that Booking sets passes the check.
			Assert.True(((Result)Step(message, "CheckWeekendHoliday")).IsSuccess);

			// One start falls on the Saturday after that Monday and the other on the saved
			// holiday; both answer 9499002 at warning severity.
			foreach (DateTime refused in new[] { new DateTime(2026, 12, 19, 10, 0, 0), new DateTime(2026, 12, 25, 10, 0, 0) })
			{
				message.StartDate = refused;
				Result result = (Result)Step(message, "CheckWeekendHoliday");
				Assert.Equal(9499002, result[0].Code);
				Assert.Equal(ResultSeverity.Warning, result[0].Severity);
			}
		}

		[Fact]
		public void AddExchangeMessageHistoryCopiesTheRecordForAnAddress()
		{
			IExchangeMessage message = Booking("History");
			message.ExternalKey = "ITEM-1";
			message.ToAddress = "a@x.test";
			Assert.True(message.Add().IsSuccess);

			// The step writes a second row for the other address and item id.
			Assert.True(((Result)Step(message, "AddExchangeMessageHistory", "b@x.test", "ITEM-2")).IsSuccess);

			IExchangeMessage copy = (IExchangeMessage)ServerApplication.NewComponent("Welririx.Resources.ExchangeMessage", User);
			// The copy is read at the key after the original's, so this relies on the step's
			// insert taking the next key.
			copy.ExchangeMessageKey = message.ExchangeMessageKey + 1;
			Assert.Equal("b@x.test", copy.ToAddress);
			Assert.Equal("History", copy.Subject);
			Assert.Equal("ITEM-2", copy.ExternalKey);
			Assert.Equal(Monday, copy.StartDate);
			Assert.Equal(2, CountRows("History"));
			// The original keeps its own address and item id, so the step writes the copy without
			// changing the message it runs on.
			Assert.Equal("a@x.test", message.ToAddress);
			Assert.Equal("ITEM-1", message.ExternalKey);
		}

		[Fact]
		public void DeleteCalendarEventsIfExistFindsTheObjectsActiveBookings()
		{
			IExchangeMessage unmatched = Booking("No object");
			unmatched.PrimaryObject = "";
			// An empty primary object makes the step succeed.
			Assert.True(((Result)Step(unmatched, "DeleteCalendarEventsIfExist")).IsSuccess);

			Assert.True(Booking("Earlier booking").Add().IsSuccess);
			// A second, unsaved booking with the same subject shares the object key of the saved
			// one; the step then answers 9499001, the same code the public jobs give.
			Result result = (Result)Step(Booking("Earlier booking"), "DeleteCalendarEventsIfExist");
			Assert.Equal(9499001, result[0].Code);
		}

		[Fact]
		public void TheBindingFindsWithinTheWindowAndDeletesById()
		{
			IExchangeMessage message = Booking("Find and delete");
			message.ToAddress = "a@x.test";
			message.Duration = 60;
			// Called with false and a single address, the step books one item, so ExternalKey
			// holds the one id that Delete uses below.
			Assert.True(((Result)Step(message, "AddCalendarEvents", false)).IsSuccess);
			ExchangeServiceBinding binding = (ExchangeServiceBinding)Step(message, "GetBindingForEmail", "a@x.test");

			// An hour either side of the start covers the booked hour.
			CalendarItemType found = Assert.Single(Find(binding, Monday.AddHours(-1), Monday.AddHours(1)));
			Assert.Equal("Find and delete", found.Subject);
			Assert.Equal("Room 1", found.Location);
			Assert.Equal(DateTime.SpecifyKind(Monday, DateTimeKind.Utc), found.Start.ToUniversalTime());
			Assert.Equal(60, (int)(found.End - found.Start).TotalMinutes);
			// The window two to three hours after the start misses the item, which ends an hour
			// after it starts.
			Assert.Empty(Find(binding, Monday.AddHours(2), Monday.AddHours(3)));
			Assert.Empty(Find((ExchangeServiceBinding)Step(message, "GetBindingForEmail", "b@x.test"), Monday.AddHours(-1), Monday.AddHours(1)));

			Assert.Equal(ResponseClassType.Success, Delete(binding, message.ExternalKey));
			Assert.Empty(Find(binding, Monday.AddHours(-1), Monday.AddHours(1)));
			// Deleting the same id a second time answers Error, because the item is gone.
			Assert.Equal(ResponseClassType.Error, Delete(binding, message.ExternalKey));
		}

		[Fact]
		public void SendMailAnswersAnErrorWhenNoServerListens()
		{
			ServerApplication.SysConfig.SmtpPort = FreePort();

			System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage();
			mail.To.Add("a@x.test");

			// SendMail reports the failed send as a failed result and does not throw.
			Assert.True(new EMail(mail).SendMail().HasFailed);
		}
	}
}
