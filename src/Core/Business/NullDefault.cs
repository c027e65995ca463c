using System;

namespace Welririx.Core.Business
{
	/// <summary>
	/// The values that stand for an empty (null) column in a component.
	/// </summary>
	public static class NullDefault
	{
		/// <summary>
		/// Empty string
		/// </summary>
		public const string StringDefault = "";

		/// <summary>
		/// Empty integer
		/// </summary>
		public const int IntDefault = 0;

		/// <summary>
		/// Empty date and time
		/// </summary>
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;
	}
}
