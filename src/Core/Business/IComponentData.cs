namespace Welririx.Core.Business
{
	/// <summary>
	/// The column values of a component, with a null and a dirty flag for each column.
	/// </summary>
	public interface IComponentData
	{
		/// <summary>
		/// Marks a column as changed.
		/// </summary>
		/// <param name="name">Column name</param>
		void SetDirty(string name);

		/// <summary>
		/// Marks a column as null.
		/// </summary>
		/// <param name="name">Column name</param>
		void SetNull(string name);

		/// <summary>
		/// Marks a column as holding a value.
		/// </summary>
		/// <param name="name">Column name</param>
		void SetNotNull(string name);

		/// <summary>
		/// True when the column has changed.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <returns>True when changed</returns>
		bool IsDirty(string name);

		/// <summary>
		/// True when the column is null.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <returns>True when null</returns>
		bool IsNull(string name);

		/// <summary>
		/// Marks every column as unchanged.
		/// </summary>
		void ClearDirty();

		/// <summary>
		/// Marks every column as null and unchanged.
		/// </summary>
		void Clear();

		/// <summary>
		/// Copies the values and null flags of another store and marks every column as changed.
		/// </summary>
		/// <param name="source">The store to copy</param>
		void CopyFrom(IComponentData source);
	}
}
