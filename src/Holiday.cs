using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Business = Welririx.Core.Business;

namespace Welririx.Resources
{
	///<summary>
	/// Business class to represent Resources HOLIDAY: the dates on which nothing is scheduled.
	///</summary>
	public class Holiday : Business.Component, IHoliday
	{
		///<summary>
		/// Column values of a holiday.
		///</summary>
		public class HolidayData : ComponentData<HolidayData>
		{
			public DateTime HOLIDAYDATE;

			public HolidayData() : base(1)
			{
			}

			protected override void Copy(HolidayData from, HolidayData to)
			{
				to.HOLIDAYDATE = from.HOLIDAYDATE;
			}

			public override int GetColumnIndex(string name)
			{
				return name.ToUpper() == "HOLIDAYDATE" ? 0 : -1;
			}
		}

		protected static SchemaTable m_SchemaTable;

		private static Object m_SchemaTableSync = new Object();

		private HolidayData _holidayData = new HolidayData();

		///<summary>
		/// Default constructor for Holiday.
		///</summary>
		public Holiday()
		{
			m_sTableName = "HOLIDAY";
			KeyColumns.Add(new DBRef("HOLIDAY", "HOLIDAYDATE"));
			SetDefaultValues();
		}

		/// <summary>
		/// A DateTime property to represent the database column HOLIDAYDATE.
		/// <para>Is NOT NULL.</para>
		/// </summary>
		public virtual DateTime HolidayDate
		{
			get { return _holidayData.HOLIDAYDATE; }
			set { SetDataValue("HOLIDAYDATE", value); }
		}

		///<summary>
		///Returns the system license which this component is needed
		///</summary>
		public override string SystemLicense
		{
			get { return ""; }
		}

		///<summary>
		///Data container underlying the component
		///</summary>
		public override IComponentData UnderlyingDataStore { get { return _holidayData; } }

		/// <summary>
		/// True when a date may be scheduled: it is no holiday and, when asked, no Saturday or Sunday.
		/// </summary>
		/// <param name="date">The date</param>
		/// <param name="checkWeekend">True to refuse a Saturday or Sunday</param>
		/// <returns>True when valid</returns>
		public bool IsValidScheduleDate(DateTime date, bool checkWeekend)
		{
			bool valid = !(checkWeekend && (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday));

			if (valid)
			{
				HolidayDate = date.Date;
				valid = !CheckInDatabase().IsSuccess;
			}

			return valid;
		}

		///<summary>
		///Gets a data value for a specific column of the component based on the column name
		///</summary>
		public override object GetDataValue(string name)
		{
			return name.ToUpper() == "HOLIDAYDATE" ? _holidayData.HOLIDAYDATE : base.GetDataValue(name);
		}

		///<summary>
		///Returns a Schema Table object describing the Holiday object and its database mapping.
		///</summary>
		protected override Result GetTheSchemaTable(out SchemaTable oTable)
		{
			lock (m_SchemaTableSync)
			{
				if (m_SchemaTable == null)
				{
					oTable = new SchemaTable();
					oTable.Name = "HOLIDAY";
					oTable.Owner = "Resources";
					oTable.CommonID = "Holiday";
					oTable.ProductFamily = "Resources";
					oTable.Moniker = "Welririx.Resources.Holiday";
					oTable.TableType = TableType.Table;
					SchemaColumn oColumnHOLIDAYDATE = new SchemaColumn();
					oColumnHOLIDAYDATE.Name = "HOLIDAYDATE";
					oColumnHOLIDAYDATE.CommonID = "HolidayDate";
					oColumnHOLIDAYDATE.DataType = "T";
					oColumnHOLIDAYDATE.ParentObject = oTable;
					oColumnHOLIDAYDATE.Key = "PRIMARY";
					oTable.PrimaryKeyColl.Add("HOLIDAYDATE");
					oTable.Columns.Add("HOLIDAYDATE", oColumnHOLIDAYDATE);
					m_SchemaTable = oTable;
				}
			}
			oTable = m_SchemaTable;
			return Result.Success;
		}

		///<summary>
		///Assigns a data value to a specified column by name.
		///</summary>
		public override Result SetDataValue(string name, object value)
		{
			Result oReturnResult = Result.Success;
			if (name.ToUpper() != "HOLIDAYDATE")
			{
				oReturnResult = base.SetDataValue(name, value);
			}
			else if (value is DateTime)
			{
				if ((DateTime)value != _holidayData.HOLIDAYDATE)
				{
					_holidayData.SetDirty("HOLIDAYDATE");
					IsValid = false;
					IsLoaded = false;
					_holidayData.HOLIDAYDATE = (DateTime)value;
					InternalOnPropertyChanged("HOLIDAYDATE", _holidayData.HOLIDAYDATE);
				}
				if (Business.Component.IsEmptyValue(value))
				{
					_holidayData.SetNull("HOLIDAYDATE");
				}
				else
				{
					_holidayData.SetNotNull("HOLIDAYDATE");
				}
			}
			else
			{
				oReturnResult = new Result(28011, ResultSeverity.Error, LoadLocalString("Component_ErrorInvalidValue", name, "System.DateTime", Convert.ToString(value)));
			}
			return oReturnResult;
		}

		///<summary>
		///Sets all the default values for this component.
		///</summary>
		public override void SetDefaultValues()
		{
			_holidayData.HOLIDAYDATE = Business.NullDefault.DateTimeDefault;
			base.SetDefaultValues();
		}
	}
}
