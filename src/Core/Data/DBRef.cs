namespace Welririx.Core.Data
{
	/// <summary>
	/// A column of a table.
	/// </summary>
	public class DBRef
	{
		/// <summary>
		/// Names a column of a table.
		/// </summary>
		/// <param name="tableName">The table</param>
		/// <param name="columnName">The column</param>
		public DBRef(string tableName, string columnName)
		{
			TableName = tableName;
			ColumnName = columnName;
		}

		/// <summary>
		/// Name of the table
		/// </summary>
		public string TableName { get; private set; }

		/// <summary>
		/// Name of the column
		/// </summary>
		public string ColumnName { get; private set; }
	}
}
