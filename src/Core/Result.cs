using System;
using System.Collections.Generic;
using System.Text;

namespace Welririx.Core
{
	/// <summary>
	/// The outcome of an operation: a list of items, each with a code, a severity and a message.
	/// </summary>
	public class Result
	{
		/// <summary>
		/// One item of a result.
		/// </summary>
		public class ResultItem
		{
			/// <summary>
			/// Code of the item
			/// </summary>
			public int Code { get; set; }

			/// <summary>
			/// Severity of the item
			/// </summary>
			public ResultSeverity Severity { get; set; }

			/// <summary>
			/// Message of the item
			/// </summary>
			public string Message { get; set; }

			/// <summary>
			/// Exception behind the item, if any
			/// </summary>
			public Exception Exception { get; set; }
		}

		/// <summary>
		/// Items of the result
		/// </summary>
		private readonly List<ResultItem> m_oItems = new List<ResultItem>();

		/// <summary>
		/// Creates a result of one item.
		/// </summary>
		/// <param name="code">The code</param>
		/// <param name="severity">The severity</param>
		/// <param name="message">The message</param>
		public Result(int code, ResultSeverity severity, string message)
		{
			m_oItems.Add(new ResultItem { Code = code, Severity = severity, Message = message });
		}

		/// <summary>
		/// Creates a result of one item for an exception.
		/// </summary>
		/// <param name="code">The code</param>
		/// <param name="severity">The severity</param>
		/// <param name="exception">The exception</param>
		public Result(int code, ResultSeverity severity, Exception exception)
		{
			m_oItems.Add(new ResultItem { Code = code, Severity = severity, Message = exception.Message, Exception = exception });
		}

		/// <summary>
		/// Creates a result holding the items of two results.
		/// </summary>
		/// <param name="first">The first result</param>
		/// <param name="second">The second result</param>
		private Result(Result first, Result second)
		{
			foreach (ResultItem item in first.m_oItems)
			{
				if (!IsPlainSuccess(item))
				{
					m_oItems.Add(item);
				}
			}

			foreach (ResultItem item in second.m_oItems)
			{
				if (!IsPlainSuccess(item))
				{
					m_oItems.Add(item);
				}
			}

			if (m_oItems.Count == 0)
			{
				m_oItems.Add(Success[0]);
			}
		}

		/// <summary>
		/// A plain success
		/// </summary>
		public static Result Success
		{
			get { return new Result(0, ResultSeverity.Success, "Success"); }
		}

		/// <summary>
		/// Nothing was found to work on
		/// </summary>
		public static Result NoDataFound
		{
			get { return new Result(1, ResultSeverity.Information, "No data found"); }
		}

		/// <summary>
		/// The database holds no record for the key
		/// </summary>
		public static Result DB_NORECORDS
		{
			get { return new Result(100, ResultSeverity.Warning, "No records found in the database"); }
		}

		/// <summary>
		/// Item at an index
		/// </summary>
		/// <param name="index">The index</param>
		/// <returns>The item</returns>
		public ResultItem this[int index]
		{
			get { return m_oItems[index]; }
		}

		/// <summary>
		/// True when no item is a warning or an error
		/// </summary>
		public bool IsSuccess
		{
			get { return m_oItems.TrueForAll(item => item.Severity < ResultSeverity.Warning); }
		}

		/// <summary>
		/// True when an item is an error
		/// </summary>
		public bool HasFailed
		{
			get { return m_oItems.Exists(item => item.Severity == ResultSeverity.Error); }
		}

		/// <summary>
		/// True when an item says that no data was found
		/// </summary>
		public bool IsNoDataFound
		{
			get { return m_oItems.Exists(item => item.Code == NoDataFound[0].Code && item.Severity == ResultSeverity.Information); }
		}

		/// <summary>
		/// Returns a new result holding the items of this result and of another.
		/// </summary>
		/// <param name="other">The other result</param>
		/// <returns>The result holding both</returns>
		public Result Add(Result other)
		{
			return new Result(this, other);
		}

		/// <summary>
		/// One line for each item
		/// </summary>
		/// <returns>The items as text</returns>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();

			foreach (ResultItem item in m_oItems)
			{
				text.AppendLine(item.Severity + " " + item.Code + ": " + item.Message);
			}

			return text.ToString().TrimEnd();
		}

		/// <summary>
		/// True for an item that says no more than success
		/// </summary>
		/// <param name="item">The item</param>
		/// <returns>True for a plain success item</returns>
		private static bool IsPlainSuccess(ResultItem item)
		{
			return item.Severity == ResultSeverity.Success && item.Code == 0;
		}
	}
}
