namespace Welririx.Core.Data
{
	/// <summary>
	/// Kind of table a schema table describes.
	/// </summary>
	public enum TableType
	{
		/// <summary>
		/// A table
		/// </summary>
		Table
	}
}
