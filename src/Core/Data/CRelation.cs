namespace Welririx.Core.Data
{
	/// <summary>
	/// A foreign-key relation between two tables.
	/// </summary>
	public class CRelation
	{
		/// <summary>
		/// Name of the relation
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Product family and table that hold the foreign key
		/// </summary>
		public string FromProdFamAndTable { get; set; }

		/// <summary>
		/// Foreign-key column
		/// </summary>
		public string FromKey { get; set; }

		/// <summary>
		/// Product family and table the key refers to
		/// </summary>
		public string ToProdFamAndTable { get; set; }

		/// <summary>
		/// Column the key refers to
		/// </summary>
		public string ToKey { get; set; }

		/// <summary>
		/// Common ID of the relation
		/// </summary>
		public string CommonID { get; set; }
	}
}
