using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Microsoft.Data.Sqlite;
using Welririx.Core.Data;
using Welririx.Core.Text;
using Welririx.Framework;

namespace Welririx.Core.Business
{
	/// <summary>
	/// Base of the business components: one record of a table, read and written through the
	/// schema table and the column values of the generated code.
	/// </summary>
	public abstract class Component : IComponent, INotifyPropertyChanged
	{
		/// <summary>
		/// Name of the table
		/// </summary>
		protected string m_sTableName;

		/// <summary>
		/// Children kept by the common ID of their foreign-key column
		/// </summary>
		private readonly Dictionary<string, IComponent> m_oChildren = new Dictionary<string, IComponent>();

		/// <summary>
		/// The component whose foreign key refers to this one
		/// </summary>
		private Component m_oParent;

		/// <summary>
		/// Common ID of the parent's foreign-key column
		/// </summary>
		private string m_sParentCommonID;

		/// <summary>
		/// True while the record is being read
		/// </summary>
		private bool m_bLoading;

		/// <summary>
		/// Default constructor
		/// </summary>
		protected Component()
		{
			KeyColumns = new List<DBRef>();
			AutoLoad = true;
		}

		/// <summary>
		/// For deserialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected Component(SerializationInfo info, StreamingContext context)
			: this()
		{
		}

		/// <summary>
		/// Raised when a column changes
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Key columns of the table
		/// </summary>
		protected List<DBRef> KeyColumns { get; private set; }

		/// <summary>
		/// The user the component works for
		/// </summary>
		public UserInfo UserInfo { get; set; }

		/// <summary>
		/// True when the properties load the record on first use
		/// </summary>
		public bool AutoLoad { get; set; }

		/// <summary>
		/// True when the values are those of the record
		/// </summary>
		public bool IsValid { get; protected set; }

		/// <summary>
		/// True once the record has been read or saved
		/// </summary>
		public bool IsLoaded { get; protected set; }

		/// <summary>
		/// System license the component needs
		/// </summary>
		public abstract string SystemLicense { get; }

		/// <summary>
		/// Data container underlying the component
		/// </summary>
		public abstract IComponentData UnderlyingDataStore { get; }

		/// <summary>
		/// Gets the schema table.
		/// </summary>
		/// <param name="oTable">The table.</param>
		/// <returns></returns>
		protected abstract Result GetTheSchemaTable(out SchemaTable oTable);

		/// <summary>
		/// True for null and for a value equal to its null default; a bool is never empty.
		/// </summary>
		/// <param name="value">The value</param>
		/// <returns>True when empty</returns>
		public static bool IsEmptyValue(object value)
		{
			return value == null || value.Equals(GetNullDefault(value.GetType()));
		}

		/// <summary>
		/// Returns the value of a column; the base knows no column.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <returns>The value</returns>
		public virtual object GetDataValue(string name)
		{
			return null;
		}

		/// <summary>
		/// Sets the value of a column; the base knows no column.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <param name="value">The value</param>
		/// <returns>Result</returns>
		public virtual Result SetDataValue(string name, object value)
		{
			return new Result(28012, ResultSeverity.Error, LoadLocalString("Component_ErrorUnknownName", name, m_sTableName));
		}

		/// <summary>
		/// Marks every column as null and unchanged.
		/// </summary>
		public virtual void SetDefaultValues()
		{
			UnderlyingDataStore.Clear();
		}

		/// <summary>
		/// Inserts the record.
		/// </summary>
		/// <returns>Result</returns>
		public virtual Result Add()
		{
			return AddInternal();
		}

		/// <summary>
		/// Writes the changed columns of the record.
		/// </summary>
		/// <returns>Result</returns>
		public virtual Result Update()
		{
			return UpdateInternal();
		}

		/// <summary>
		/// Deletes the record.
		/// </summary>
		/// <returns>Result</returns>
		public virtual Result Delete()
		{
			return DeleteInternal();
		}

		/// <summary>
		/// Reads the record of the key.
		/// </summary>
		/// <returns>Result</returns>
		public Result LoadByKey()
		{
			Result result = Result.Success;
			SchemaTable table;

			result = GetTheSchemaTable(out table);

			if (result.IsSuccess)
			{
				using (SqliteCommand command = CreateCommand("SELECT * FROM " + table.Name, GetKeyFilter()))
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					result = reader.Read() ? Fill(table, reader) : Result.DB_NORECORDS;
				}
			}

			return result;
		}

		/// <summary>
		/// Checks that the record of the key exists.
		/// </summary>
		/// <returns>Result</returns>
		public Result CheckInDatabase()
		{
			Result result = Result.Success;

			using (SqliteCommand command = CreateCommand("SELECT 1 FROM " + m_sTableName, GetKeyFilter()))
			{
				if (command.ExecuteScalar() == null)
				{
					result = Result.DB_NORECORDS;
				}
			}

			return result;
		}

		/// <summary>
		/// Copies the values of another component.
		/// </summary>
		/// <param name="source">The component to copy</param>
		/// <param name="copyKeys">False to leave the key empty, so that Add makes a new record</param>
		/// <returns>Result</returns>
		public Result CopyFrom(IComponent source, bool copyKeys)
		{
			Result result = Result.Success;

			UnderlyingDataStore.CopyFrom(source.UnderlyingDataStore);

			if (!copyKeys)
			{
				foreach (DBRef key in KeyColumns)
				{
					result = result.Add(SetDataValue(key.ColumnName, GetNullDefault(GetDataValue(key.ColumnName).GetType())));
				}
			}

			return result;
		}

		/// <summary>
		/// True when the properties should load the record before a column is used.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <returns>True to load</returns>
		protected bool CanAutoLoad(string name)
		{
			return AutoLoad && !IsLoaded && !m_bLoading && KeyColumns.TrueForAll(key => !IsEmptyValue(GetDataValue(key.ColumnName)));
		}

		/// <summary>
		/// True when the column has changed.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <returns>True when changed</returns>
		protected bool IsDirty(string name)
		{
			return UnderlyingDataStore.IsDirty(name);
		}

		/// <summary>
		/// Checks that every required column holds a value.
		/// </summary>
		/// <returns>Result</returns>
		protected virtual Result CheckAllRequired()
		{
			return Result.Success;
		}

		/// <summary>
		/// Checks the records that the foreign keys refer to.
		/// </summary>
		/// <returns>Result</returns>
		protected virtual Result CheckChildrenInDatabase()
		{
			return Result.Success;
		}

		/// <summary>
		/// Appends the columns of the parent class; a component with no parent class has none.
		/// </summary>
		/// <param name="oTable">The table</param>
		/// <returns>Result</returns>
		protected Result AppendParentClassColumnsToSchema(ref SchemaTable oTable)
		{
			return Result.Success;
		}

		/// <summary>
		/// Raises PropertyChanged for a column.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <param name="value">The new value</param>
		protected void InternalOnPropertyChanged(string name, object value)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// Formats a local string.
		/// </summary>
		/// <param name="key">Key of the string</param>
		/// <param name="args">Values for its placeholders</param>
		/// <returns>The text</returns>
		protected string LoadLocalString(string key, params object[] args)
		{
			return string.Format(LocalStrings.Get(key), args);
		}

		/// <summary>
		/// Inserts the columns that are not null; an empty integer key is assigned by the database.
		/// </summary>
		/// <returns>Result</returns>
		protected Result AddInternal()
		{
			Result result = Result.Success;
			SchemaTable table = null;

			result = CheckBeforeWrite(ref table);

			if (result.IsSuccess)
			{
				List<KeyValuePair<string, object>> values = GetColumnValues(table, column => !UnderlyingDataStore.IsNull(column.Name));
				string sql = "INSERT INTO " + table.Name + " DEFAULT VALUES";

				if (values.Count > 0)
				{
					sql = "INSERT INTO " + table.Name + " (" + string.Join(", ", values.ConvertAll(value => value.Key)) + ") VALUES ("
						+ string.Join(", ", values.ConvertAll(value => "@" + value.Key)) + ")";
				}

				using (SqliteCommand command = CreateCommand(sql, new List<KeyValuePair<string, object>>()))
				{
					values.ForEach(value => command.Parameters.AddWithValue("@" + value.Key, value.Value));
					command.ExecuteNonQuery();
					command.CommandText = "SELECT last_insert_rowid()";

					foreach (string key in table.PrimaryKeyColl)
					{
						if (table.Columns[key].DataType == "I" && IsEmptyValue(GetDataValue(key)))
						{
							result = SetDataValue(key, Convert.ToInt32(command.ExecuteScalar()));
						}
					}
				}

				MarkLoaded();
			}

			return result;
		}

		/// <summary>
		/// Writes the changed columns.
		/// </summary>
		/// <returns>Result</returns>
		protected Result UpdateInternal()
		{
			Result result = Result.Success;
			SchemaTable table = null;

			result = CheckBeforeWrite(ref table);

			if (result.IsSuccess)
			{
				List<KeyValuePair<string, object>> values = GetColumnValues(table, column => IsDirty(column.Name) && !table.PrimaryKeyColl.Contains(column.Name));

				if (values.Count > 0)
				{
					string sql = "UPDATE " + table.Name + " SET " + string.Join(", ", values.ConvertAll(value => value.Key + " = @" + value.Key));

					using (SqliteCommand command = CreateCommand(sql, GetKeyFilter()))
					{
						values.ForEach(value => command.Parameters.AddWithValue("@" + value.Key, value.Value));

						if (command.ExecuteNonQuery() == 0)
						{
							result = Result.DB_NORECORDS;
						}
					}
				}

				if (result.IsSuccess)
				{
					MarkLoaded();
				}
			}

			return result;
		}

		/// <summary>
		/// Deletes the record of the key.
		/// </summary>
		/// <returns>Result</returns>
		protected Result DeleteInternal()
		{
			Result result = Result.Success;

			using (SqliteCommand command = CreateCommand("DELETE FROM " + m_sTableName, GetKeyFilter()))
			{
				if (command.ExecuteNonQuery() == 0)
				{
					result = Result.DB_NORECORDS;
				}
			}

			return result;
		}

		/// <summary>
		/// Starts a savepoint; the outermost one starts the transaction.
		/// </summary>
		/// <param name="name">Name of the savepoint</param>
		/// <returns>Result</returns>
		protected Result BeginTransaction(string name)
		{
			return ExecuteStatement("SAVEPOINT " + name);
		}

		/// <summary>
		/// Releases a savepoint; releasing the outermost one commits the transaction.
		/// </summary>
		/// <param name="name">Name of the savepoint</param>
		/// <returns>Result</returns>
		protected Result CommitTransaction(string name)
		{
			return ExecuteStatement("RELEASE SAVEPOINT " + name);
		}

		/// <summary>
		/// Undoes the work since a savepoint and releases it.
		/// </summary>
		/// <param name="name">Name of the savepoint</param>
		/// <returns>Result</returns>
		protected Result RollBackTransaction(string name)
		{
			Result result = Result.Success;

			result = ExecuteStatement("ROLLBACK TO SAVEPOINT " + name);

			if (result.IsSuccess)
			{
				result = ExecuteStatement("RELEASE SAVEPOINT " + name);
			}

			return result;
		}

		/// <summary>
		/// Gives a child the foreign key of the column with the common ID and loads it.
		/// </summary>
		/// <param name="moniker">Class of the child</param>
		/// <param name="commonId">Common ID of the foreign-key column</param>
		/// <param name="child">The child</param>
		/// <param name="load">True to load the child</param>
		/// <returns>The result of the load</returns>
		protected Result GetChild(string moniker, string commonId, ref IComponent child, bool load)
		{
			Result result = Result.Success;
			SchemaTable table;

			result = GetTheSchemaTable(out table);

			if (result.IsSuccess)
			{
				SchemaColumn column = table.GetColumnByCommonID(commonId);

				if (!m_oChildren.TryGetValue(commonId, out child))
				{
					child = ServerApplication.NewComponent(moniker, UserInfo);
					SetChild(moniker, commonId, child);
				}

				result = child.SetDataValue(column.FKeyColName, GetDataValue(column.Name));

				if (result.IsSuccess && load && !child.IsLoaded)
				{
					result = child.LoadByKey();
				}
			}

			return result;
		}

		/// <summary>
		/// Keeps a child for the column with the common ID.
		/// </summary>
		/// <param name="moniker">Class of the child</param>
		/// <param name="commonId">Common ID of the foreign-key column</param>
		/// <param name="child">The child</param>
		protected void SetChild(string moniker, string commonId, IComponent child)
		{
			RemoveChild(moniker, commonId);

			m_oChildren[commonId] = child;
			((Component)child).m_oParent = this;
			((Component)child).m_sParentCommonID = commonId;
		}

		/// <summary>
		/// Drops the child of the column with the common ID.
		/// </summary>
		/// <param name="moniker">Class of the child</param>
		/// <param name="commonId">Common ID of the foreign-key column</param>
		protected void RemoveChild(string moniker, string commonId)
		{
			IComponent child;

			if (m_oChildren.Remove(commonId, out child))
			{
				((Component)child).m_oParent = null;
			}
		}

		/// <summary>
		/// Writes a changed key into the foreign-key column of the parent.
		/// </summary>
		protected void NotifyParent()
		{
			SchemaTable table;

			if (m_oParent != null && m_oParent.GetTheSchemaTable(out table).IsSuccess)
			{
				m_oParent.SetDataValue(table.GetColumnByCommonID(m_sParentCommonID).Name, GetDataValue(KeyColumns[0].ColumnName));
			}
		}

		/// <summary>
		/// Makes a command on the database connection, with a filter of columns and values.
		/// </summary>
		/// <param name="sql">The statement</param>
		/// <param name="filter">Columns and the values they must hold</param>
		/// <returns>The command</returns>
		internal static SqliteCommand CreateCommand(string sql, List<KeyValuePair<string, object>> filter)
		{
			SqliteCommand command = ServerApplication.Connection.CreateCommand();
			List<string> conditions = new List<string>();

			for (int i = 0; i < filter.Count; i++)
			{
				conditions.Add(filter[i].Key + " = @f" + i);
				command.Parameters.AddWithValue("@f" + i, filter[i].Value);
			}

			command.CommandText = sql + (conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : "");

			return command;
		}

		/// <summary>
		/// Fills the columns from the current row of a reader.
		/// </summary>
		/// <param name="table">The schema table</param>
		/// <param name="reader">The reader</param>
		/// <returns>Result</returns>
		internal Result Fill(SchemaTable table, SqliteDataReader reader)
		{
			Result result = Result.Success;

			m_bLoading = true;

			try
			{
				foreach (SchemaColumn column in table.Columns.Values)
				{
					int ordinal = reader.GetOrdinal(column.Name);

					if (reader.IsDBNull(ordinal))
					{
						UnderlyingDataStore.SetNull(column.Name);
					}
					else
					{
						result = result.Add(SetDataValue(column.Name, column.DataType == "I" ? reader.GetInt32(ordinal)
							: column.DataType == "T" ? reader.GetDateTime(ordinal) : (object)reader.GetString(ordinal)));
					}
				}

				MarkLoaded();
			}
			finally
			{
				m_bLoading = false;
			}

			return result;
		}

		/// <summary>
		/// The null default of a type, null for a type that has none.
		/// </summary>
		/// <param name="type">The type</param>
		/// <returns>The null default</returns>
		private static object GetNullDefault(Type type)
		{
			object value = null;

			if (type == typeof(string))
			{
				value = NullDefault.StringDefault;
			}
			else if (type == typeof(int))
			{
				value = NullDefault.IntDefault;
			}
			else if (type == typeof(DateTime))
			{
				value = NullDefault.DateTimeDefault;
			}

			return value;
		}

		/// <summary>
		/// Runs a statement that takes no values.
		/// </summary>
		/// <param name="sql">The statement</param>
		/// <returns>Result</returns>
		private static Result ExecuteStatement(string sql)
		{
			using (SqliteCommand command = CreateCommand(sql, new List<KeyValuePair<string, object>>()))
			{
				command.ExecuteNonQuery();
			}

			return Result.Success;
		}

		/// <summary>
		/// The key columns and their values.
		/// </summary>
		/// <returns>The filter</returns>
		private List<KeyValuePair<string, object>> GetKeyFilter()
		{
			return KeyColumns.ConvertAll(key => new KeyValuePair<string, object>(key.ColumnName, GetDataValue(key.ColumnName)));
		}

		/// <summary>
		/// The chosen columns with their values, DBNull for a null column.
		/// </summary>
		/// <param name="table">The schema table</param>
		/// <param name="choose">Which columns</param>
		/// <returns>Columns and values</returns>
		private List<KeyValuePair<string, object>> GetColumnValues(SchemaTable table, Predicate<SchemaColumn> choose)
		{
			List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();

			foreach (SchemaColumn column in table.Columns.Values)
			{
				if (choose(column))
				{
					values.Add(new KeyValuePair<string, object>(column.Name, UnderlyingDataStore.IsNull(column.Name) ? DBNull.Value : GetDataValue(column.Name)));
				}
			}

			return values;
		}

		/// <summary>
		/// Checks the required columns and the children before an insert or an update.
		/// </summary>
		/// <param name="table">The schema table, read when the checks pass</param>
		/// <returns>Result</returns>
		private Result CheckBeforeWrite(ref SchemaTable table)
		{
			Result result = Result.Success;

			result = CheckAllRequired();

			if (result.IsSuccess)
			{
				result = CheckChildrenInDatabase();
			}

			if (result.IsSuccess)
			{
				result = GetTheSchemaTable(out table);
			}

			return result;
		}

		/// <summary>
		/// Marks the values as those of the record.
		/// </summary>
		private void MarkLoaded()
		{
			UnderlyingDataStore.ClearDirty();
			IsLoaded = true;
			IsValid = true;
		}
	}
}
