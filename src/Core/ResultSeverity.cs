namespace Welririx.Core
{
	/// <summary>
	/// Severity of a result item, from the least to the most severe.
	/// </summary>
	public enum ResultSeverity
	{
		/// <summary>
		/// The operation succeeded.
		/// </summary>
		Success,

		/// <summary>
		/// A note for debugging.
		/// </summary>
		Debug,

		/// <summary>
		/// A note that does not stop the operation.
		/// </summary>
		Information,

		/// <summary>
		/// The operation was not carried out.
		/// </summary>
		Warning,

		/// <summary>
		/// The operation failed.
		/// </summary>
		Error
	}
}
