namespace Welririx.Core.Data
{
	/// <summary>
	/// An operative that a column, named by its common ID, holds a value.
	/// </summary>
	public class IDOperativeByCommonID
	{
		/// <summary>
		/// Creates the operative.
		/// </summary>
		/// <param name="productFamily">Product family of the table</param>
		/// <param name="tableAndCommonId">Table and common ID of the column, as "Table.CommonID"</param>
		/// <param name="value">The value</param>
		public IDOperativeByCommonID(string productFamily, string tableAndCommonId, object value)
		{
			CommonID = tableAndCommonId.Substring(tableAndCommonId.IndexOf('.') + 1);
			Value = value;
		}

		/// <summary>
		/// Common ID of the column
		/// </summary>
		public string CommonID { get; private set; }

		/// <summary>
		/// The value the column holds
		/// </summary>
		public object Value { get; private set; }
	}
}
