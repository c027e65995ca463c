namespace Welririx.Core.Data
{
	/// <summary>
	/// Describes a column of a schema table.
	/// </summary>
	public class SchemaColumn
	{
		/// <summary>
		/// Name of the column
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Common ID of the column
		/// </summary>
		public string CommonID { get; set; }

		/// <summary>
		/// Data type: I integer, T date and time, V and N text
		/// </summary>
		public string DataType { get; set; }

		/// <summary>
		/// The table of the column
		/// </summary>
		public SchemaTable ParentObject { get; set; }

		/// <summary>
		/// Length of the column
		/// </summary>
		public int Length { get; set; }

		/// <summary>
		/// Position in a search
		/// </summary>
		public int UseSearchOrder { get; set; }

		/// <summary>
		/// Position in a search result
		/// </summary>
		public int ShowSearchOrder { get; set; }

		/// <summary>
		/// Default value in the database
		/// </summary>
		public string DefaultValue { get; set; }

		/// <summary>
		/// True when the database checks the value
		/// </summary>
		public bool HasCheckConstraint { get; set; }

		/// <summary>
		/// Kind of key the column belongs to
		/// </summary>
		public string Key { get; set; }

		/// <summary>
		/// Table the key refers to
		/// </summary>
		public string RefTable { get; set; }

		/// <summary>
		/// Table of the foreign key
		/// </summary>
		public string FKey { get; set; }

		/// <summary>
		/// Component of the foreign key
		/// </summary>
		public string FKeyAsCommonID { get; set; }

		/// <summary>
		/// Column of the foreign key in its table
		/// </summary>
		public string FKeyColName { get; set; }
	}
}
