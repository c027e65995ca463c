/*
 * Checks the record side of the message component against the in-memory database that TestHost
 * sets up. The tests cover saving, loading by key, updating and deleting, roll-back of failed
 * saves, filtered and paged list loads, and field access by column name. Saved relies on the
 * component reading its row when a property is read after the key is set;
 * AutoLoadOffLeavesTheRecordUnread shows this load being turned off. CountRows reads the table
 * directly, so the roll-back tests see what reached the database and not only what the component
 * reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Framework;
using Welririx.Resources;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The record jobs: save, load, list and field access.
	/// </summary>
	public class RecordTests : TestHost
	{
		/// <summary>
		/// A saved message, as a new component gives it.
		/// </summary>
		private IExchangeMessage Saved(int key)
		{
			IExchangeMessage message = NewMessage();
			message.ExchangeMessageKey = key;
			return message;
		}

		/// <summary>
		/// Saves a message of an object.
		/// </summary>
		private IExchangeMessage Save(string subject, string primaryObjectKey, bool active)
		{
			IExchangeMessage message = NewMessage();
			message.Subject = subject;
			message.PrimaryObject = "Order";
			message.PrimaryObjectKey = primaryObjectKey;
			// Active is set explicitly so that the list test can save an inactive row and expect
			// it to be filtered out.
			message.Active = active;
			Assert.True(message.Add().IsSuccess);
			return message;
		}

		/// <summary>
		/// An employee saved as the server application makes it.
		/// </summary>
		private IEmployee Employee(string id, bool active)
		{
			Employee employee = (Employee)ServerApplication.NewComponent("Welririx.Resources.Employee", User);
			employee.EmployeeID = id;
			employee.Active = active;
			Assert.True(employee.Add().IsSuccess);
			return employee;
		}

		[Fact]
		public void AddGivesAKeyThatLoadsUpdatesAndDeletes()
		{
			DateTime start = new DateTime(2026, 12, 14, 9, 30, 0);
			IExchangeMessage message = NewMessage();
			message.Subject = "Save job";
			message.ToAddress = "a@x.test";
			message.StartDate = start;
			message.Duration = 45;

			Assert.True(message.Add().IsSuccess);
			// Add fills in a positive key.
			Assert.True(message.ExchangeMessageKey > 0);

			IExchangeMessage loaded = Saved(message.ExchangeMessageKey);
			Assert.Equal("Save job", loaded.Subject);
			Assert.Equal("a@x.test", loaded.ToAddress);
			Assert.Equal(start, loaded.StartDate);
			Assert.Equal(45, loaded.Duration);
			// A new message saves as active and not as a calendar entry without either being set.
			Assert.True(loaded.Active);
			Assert.False(loaded.IsCalendarEntry);

			loaded.Subject = "Save job changed";
			Assert.True(loaded.Update().IsSuccess);
			Assert.Equal("Save job changed", Saved(message.ExchangeMessageKey).Subject);

			Assert.True(Saved(message.ExchangeMessageKey).Delete().IsSuccess);
			// After the delete, loading by key answers the same code as Result.DB_NORECORDS.
			Assert.Equal(Result.DB_NORECORDS[0].Code, Saved(message.ExchangeMessageKey).LoadByKey()[0].Code);
		}

		[Fact]
		public void AutoLoadOffLeavesTheRecordUnread()
		{
			IExchangeMessage message = Save("Auto load off", "AL", true);
			IExchangeMessage unread = Saved(message.ExchangeMessageKey);
			unread.AutoLoad = false;

			// With AutoLoad off, reading Subject gives an empty string and leaves the row
			// unloaded.
			Assert.Equal("", unread.Subject);
			Assert.False(unread.IsLoaded);
		}

		[Fact]
		public void FailedSavesAreRolledBack()
		{
			// This employee is never saved, so the message points at an employee that does not
			// exist.
			IEmployee missing = (IEmployee)ServerApplication.NewComponent("Welririx.Resources.Employee", User);
			missing.EmployeeID = "NOBODY";
			IExchangeMessage message = NewMessage();
			message.Subject = "Missing employee";
			message.PrimaryEmployee = missing;

			Result result = message.Add();
			Assert.True(result.HasFailed);
			// Add answers 9499000, and CountRows finds no row.
			Assert.Equal(9499000, result[0].Code);
			Assert.Equal(0, CountRows("Missing employee"));

			IExchangeMessage inactive = NewMessage();
			inactive.Subject = "Inactive employee";
			inactive.PrimaryEmployee = Employee("GONE", false);

			result = inactive.Add();
			// An employee that exists but is inactive gives 2029, again with no row left.
			Assert.Equal(2029, result[0].Code);
			Assert.Equal(0, CountRows("Inactive employee"));

			IExchangeMessage thrown = NewMessage();
			thrown.Subject = "Thrown after insert";
			((INotifyPropertyChanged)thrown).PropertyChanged += (sender, e) =>
			{
				// Throwing when EXCHANGEMESSAGEKEY changes makes the save fail while the key is
				// being set; the answer 2031 and a count of zero show that no row survives.
				if (e.PropertyName == "EXCHANGEMESSAGEKEY")
				{
					throw new InvalidOperationException("after insert");
				}
			};

			result = thrown.Add();
			Assert.Equal(2031, result[0].Code);
			Assert.Equal(0, CountRows("Thrown after insert"));
		}

		[Fact]
		public void AnActiveEmployeeSavesAndAKeyChangeReachesTheMessage()
		{
			IExchangeMessage message = NewMessage();
			message.Subject = "Active employee";
			message.PrimaryEmployee = Employee("E100", true);
			Assert.True(message.Add().IsSuccess);

			IExchangeMessage loaded = Saved(message.ExchangeMessageKey);
			Assert.Equal("E100", loaded.PrimaryEmployee.EmployeeID);
			// The employee is read back through the message and reports itself as effective.
			Assert.True(loaded.PrimaryEmployee.IsEffective);

			loaded.PrimaryEmployee.EmployeeID = "E101";
			// Changing the loaded employee's ID updates the message's PRIMARYEMPLOYEE field
			// without the field being set on the message.
			Assert.Equal("E101", loaded.GetDataValue("PRIMARYEMPLOYEE"));
		}

		[Fact]
		public void LoadListsTheActiveMessagesOfAnObject()
		{
			Save("List one", "L1", true);
			Save("List two", "L1", true);
			Save("List inactive", "L1", false);
			Save("List other", "L2", true);

			IExchangeMessageCollection messages = (IExchangeMessageCollection)ServerApplication.NewComponent("Welririx.Resources.ExchangeMessageCollection", User);
			DBOperativeCollection ops = new DBOperativeCollection();
			ops.Add(new IDOperativeByCommonID("Resources", "ExchangeMessage.PrimaryObject", "Order"));
			ops.Add(new IDOperativeByCommonID("Resources", "ExchangeMessage.PrimaryObjectKey", "L1"));
			// Active is matched as the text Y.
			ops.Add(new IDOperativeByCommonID("Resources", "ExchangeMessage.Active", "Y"));

			Assert.True(messages.Load(ops).IsSuccess);
			List<ExchangeMessage> found = messages.Cast<ExchangeMessage>().ToList();
			// Load order is not relied on, so the subjects are sorted before comparing. The
			// inactive row and the L2 row are left out.
			Assert.Equal(new[] { "List one", "List two" }, found.Select(message => message.Subject).OrderBy(subject => subject));
			Assert.All(found, message => Assert.True(message.IsLoaded));
		}

		[Fact]
		public void AutoPageReadsOnePageUntilDisabled()
		{
			for (int i = 0; i < 101; i++)
			{
				Save("Page " + i, "PAGE", true);
			}

			ExchangeMessageCollection messages = (ExchangeMessageCollection)ServerApplication.NewComponent("Welririx.Resources.ExchangeMessageCollection", User);
			DBOperativeCollection ops = new DBOperativeCollection();
			ops.Add(new IDOperativeByCommonID("Resources", "ExchangeMessage.PrimaryObjectKey", "PAGE"));

			messages.Load(ops);
			// With paging on, one load stops at 100 of the 101 rows.
			Assert.Equal(100, messages.Count);

			messages.DisableAutoPage();
			messages.Load(ops);
			// After DisableAutoPage, the same load reads all 101 rows.
			Assert.Equal(101, messages.Count);
		}

		[Fact]
		public void FieldsByNameRoundTripAndRefuseAWrongType()
		{
			IExchangeMessage message = NewMessage();

			// Column names match without regard to case: the field is set as Subject and read back
			// both as SUBJECT and through the property.
			Assert.True(message.SetDataValue("Subject", "By name").IsSuccess);
			Assert.Equal("By name", message.GetDataValue("SUBJECT"));
			Assert.Equal("By name", message.Subject);

			Result result = message.SetDataValue("DURATION", "ten");
			Assert.True(result.HasFailed);
			Assert.Equal(28011, result[0].Code);
			// A value that cannot become the column's type answers 28011, with a message naming
			// the value, the column and the type.
			Assert.Equal("The value 'ten' given for DURATION is not a System.Int32.", result[0].Message);

			// An unknown column answers 28012.
			Assert.Equal(28012, message.SetDataValue("NOSUCHCOLUMN", 1)[0].Code);
		}
	}
}
