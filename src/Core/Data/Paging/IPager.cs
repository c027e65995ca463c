namespace Welririx.Core.Data.Paging
{
	/// <summary>
	/// A collection that loads its rows a page at a time.
	/// </summary>
	public interface IPager
	{
		/// <summary>
		/// Lets a load read every matching row.
		/// </summary>
		void DisableAutoPage();
	}
}
