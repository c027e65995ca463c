using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Microsoft.Data.Sqlite;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Framework;

namespace Welririx.Core.Business
{
	/// <summary>
	/// Base of the generated collections: the records of a table that match a filter, each as a child component.
	/// </summary>
	public abstract class ComponentCollection : Component, IEnumerable, IPager
	{
		/// <summary>
		/// Most rows that one load reads while auto paging is on
		/// </summary>
		private const int PageSize = 100;

		/// <summary>
		/// The child components
		/// </summary>
		private readonly List<IComponent> m_oItems = new List<IComponent>();

		/// <summary>
		/// True while a load reads one page at the most
		/// </summary>
		private bool m_bAutoPage = true;

		/// <summary>
		/// Default constructor
		/// </summary>
		protected ComponentCollection()
		{
		}

		/// <summary>
		/// For deserialization
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected ComponentCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Class of the child components
		/// </summary>
		protected abstract string ChildMoniker { get; }

		/// <summary>
		/// Number of child components
		/// </summary>
		public int Count
		{
			get { return m_oItems.Count; }
		}

		/// <summary>
		/// Adds a child component.
		/// </summary>
		/// <param name="component">The component</param>
		public void Add(IComponent component)
		{
			m_oItems.Add(component);
		}

		/// <summary>
		/// Enumerates the child components.
		/// </summary>
		/// <returns>The enumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return m_oItems.GetEnumerator();
		}

		/// <summary>
		/// Lets a load read every matching row.
		/// </summary>
		public void DisableAutoPage()
		{
			m_bAutoPage = false;
		}

		/// <summary>
		/// Reads the rows that match all the operatives into new child components.
		/// </summary>
		/// <param name="operatives">The operatives</param>
		/// <returns>Result</returns>
		public Result Load(DBOperativeCollection operatives)
		{
			Result result = Result.Success;
			SchemaTable table;

			result = GetTheSchemaTable(out table);
			m_oItems.Clear();

			if (result.IsSuccess)
			{
				List<KeyValuePair<string, object>> filter = operatives.ConvertAll(operative => new KeyValuePair<string, object>(table.GetColumnByCommonID(operative.CommonID).Name, operative.Value));

				using (SqliteCommand command = CreateCommand("SELECT * FROM " + table.Name, filter))
				{
					command.CommandText += " LIMIT @limit";
					command.Parameters.AddWithValue("@limit", m_bAutoPage ? PageSize : -1);

					using (SqliteDataReader reader = command.ExecuteReader())
					{
						while (result.IsSuccess && reader.Read())
						{
							Component child = (Component)ServerApplication.NewComponent(ChildMoniker, UserInfo);

							result = child.Fill(table, reader);
							m_oItems.Add(child);
						}
					}
				}
			}

			return result;
		}
	}
}
