using System;

namespace Welririx.Resources
{
	/// <summary>
	/// The holidays, on which nothing is scheduled.
	/// </summary>
	public interface IHoliday
	{
		/// <summary>
		/// True when a date may be scheduled: no holiday and, when asked, no weekend.
		/// </summary>
		/// <param name="date">The date</param>
		/// <param name="checkWeekend">True to refuse a Saturday or Sunday</param>
		/// <returns>True when valid</returns>
		bool IsValidScheduleDate(DateTime date, bool checkWeekend);
	}
}
