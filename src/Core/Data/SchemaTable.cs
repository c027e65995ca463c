using System.Collections.Generic;

namespace Welririx.Core.Data
{
	/// <summary>
	/// Describes a table and how a component maps onto it.
	/// </summary>
	public class SchemaTable
	{
		/// <summary>
		/// Creates an empty description.
		/// </summary>
		public SchemaTable()
		{
			Columns = new OrderedDictionary<string, SchemaColumn>();
			PrimaryKeyColl = new List<string>();
		}

		/// <summary>
		/// Name of the table
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Owner of the table
		/// </summary>
		public string Owner { get; set; }

		/// <summary>
		/// Common ID of the table
		/// </summary>
		public string CommonID { get; set; }

		/// <summary>
		/// Product family of the table
		/// </summary>
		public string ProductFamily { get; set; }

		/// <summary>
		/// True when the table holds a null record
		/// </summary>
		public bool HasNullRec { get; set; }

		/// <summary>
		/// Class of the component
		/// </summary>
		public string Moniker { get; set; }

		/// <summary>
		/// Kind of table
		/// </summary>
		public TableType TableType { get; set; }

		/// <summary>
		/// Columns by name, in the order they were added
		/// </summary>
		public OrderedDictionary<string, SchemaColumn> Columns { get; private set; }

		/// <summary>
		/// Names of the key columns
		/// </summary>
		public List<string> PrimaryKeyColl { get; private set; }

		/// <summary>
		/// The column of a common ID.
		/// </summary>
		/// <param name="commonId">The common ID</param>
		/// <returns>The column</returns>
		public SchemaColumn GetColumnByCommonID(string commonId)
		{
			SchemaColumn found = null;

			foreach (SchemaColumn column in Columns.Values)
			{
				if (column.CommonID == commonId)
				{
					found = column;
				}
			}

			return found;
		}
	}
}
