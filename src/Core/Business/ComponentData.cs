using System;

namespace Welririx.Core.Business
{
	/// <summary>
	/// Base of the generated data containers: the null and dirty flags of each column.
	/// </summary>
	/// <typeparam name="T">The generated container</typeparam>
	public abstract class ComponentData<T> : IComponentData where T : ComponentData<T>
	{
		/// <summary>
		/// Null flag of each column
		/// </summary>
		private readonly bool[] m_bNull;

		/// <summary>
		/// Dirty flag of each column
		/// </summary>
		private readonly bool[] m_bDirty;

		/// <summary>
		/// Creates the flags for the columns, all null and none dirty.
		/// </summary>
		/// <param name="columnCount">Number of columns</param>
		protected ComponentData(int columnCount)
		{
			m_bNull = new bool[columnCount];
			m_bDirty = new bool[columnCount];

			Clear();
		}

		/// <summary>
		/// Copies the column values of one container to another.
		/// </summary>
		/// <param name="from">Source</param>
		/// <param name="to">Target</param>
		protected abstract void Copy(T from, T to);

		/// <summary>
		/// Index of a column, -1 for an unknown name.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <returns>The index</returns>
		public abstract int GetColumnIndex(string name);

		/// <summary>
		/// Marks a column as changed.
		/// </summary>
		/// <param name="name">Column name</param>
		public void SetDirty(string name)
		{
			m_bDirty[GetColumnIndex(name)] = true;
		}

		/// <summary>
		/// Marks a column as null.
		/// </summary>
		/// <param name="name">Column name</param>
		public void SetNull(string name)
		{
			m_bNull[GetColumnIndex(name)] = true;
		}

		/// <summary>
		/// Marks a column as holding a value.
		/// </summary>
		/// <param name="name">Column name</param>
		public void SetNotNull(string name)
		{
			m_bNull[GetColumnIndex(name)] = false;
		}

		/// <summary>
		/// True when the column has changed.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <returns>True when changed</returns>
		public bool IsDirty(string name)
		{
			return m_bDirty[GetColumnIndex(name)];
		}

		/// <summary>
		/// True when the column is null.
		/// </summary>
		/// <param name="name">Column name</param>
		/// <returns>True when null</returns>
		public bool IsNull(string name)
		{
			return m_bNull[GetColumnIndex(name)];
		}

		/// <summary>
		/// Marks every column as unchanged.
		/// </summary>
		public void ClearDirty()
		{
			Array.Fill(m_bDirty, false);
		}

		/// <summary>
		/// Marks every column as null and unchanged.
		/// </summary>
		public void Clear()
		{
			Array.Fill(m_bNull, true);
			ClearDirty();
		}

		/// <summary>
		/// Copies the values and null flags of another store and marks every column as changed.
		/// </summary>
		/// <param name="source">The store to copy</param>
		public void CopyFrom(IComponentData source)
		{
			T from = (T)source;

			Copy(from, (T)this);
			Array.Copy(from.m_bNull, m_bNull, m_bNull.Length);
			Array.Fill(m_bDirty, true);
		}
	}
}
