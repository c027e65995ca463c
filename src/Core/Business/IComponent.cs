namespace Welririx.Core.Business
{
	/// <summary>
	/// A business component: one record of a table, read and written through its columns.
	/// </summary>
	public interface IComponent
	{
		/// <summary>
		/// The user the component works for
		/// </summary>
		UserInfo UserInfo { get; set; }

		/// <summary>
		/// True when the properties load the record on first use
		/// </summary>
		bool AutoLoad { get; set; }

		/// <summary>
		/// True once the record has been read or saved
		/// </summary>
		bool IsLoaded { get; }

		/// <summary>
		/// Data container underlying the component
		/// </summary>
		IComponentData UnderlyingDataStore { get; }

		/// <summary>
		/// Returns the value of a column.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <returns>The value</returns>
		object GetDataValue(string name);

		/// <summary>
		/// Sets the value of a column.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <param name="value">The value</param>
		/// <returns>Result</returns>
		Result SetDataValue(string name, object value);

		/// <summary>
		/// Reads the record of the key.
		/// </summary>
		/// <returns>Result</returns>
		Result LoadByKey();

		/// <summary>
		/// Checks that the record of the key exists.
		/// </summary>
		/// <returns>Result</returns>
		Result CheckInDatabase();

		/// <summary>
		/// Copies the values of another component.
		/// </summary>
		/// <param name="source">The component to copy</param>
		/// <param name="copyKeys">False to leave the key empty, so that Add makes a new record</param>
		/// <returns>Result</returns>
		Result CopyFrom(IComponent source, bool copyKeys);

		/// <summary>
		/// Inserts the record.
		/// </summary>
		/// <returns>Result</returns>
		Result Add();

		/// <summary>
		/// Writes the changed columns of the record.
		/// </summary>
		/// <returns>Result</returns>
		Result Update();

		/// <summary>
		/// Deletes the record.
		/// </summary>
		/// <returns>Result</returns>
		Result Delete();
	}
}
