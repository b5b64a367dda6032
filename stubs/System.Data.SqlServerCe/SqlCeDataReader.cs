// Stand-in for SQL Server Compact 3.5's SqlCeDataReader: reads the rows of a SQLite command.
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// Forward-only reader over the rows of a command.
	/// </summary>
	public sealed class SqlCeDataReader : IDisposable
	{
		private readonly SQLiteCommand m_command;
		private readonly SQLiteDataReader m_reader;

		internal SqlCeDataReader(SQLiteCommand command, SQLiteDataReader reader)
		{
			m_command = command;
			m_reader = reader;
		}

		/// <summary>
		/// Moves to the next row; false when there is none.
		/// </summary>
		public bool Read()
		{
			return m_reader.Read();
		}

		/// <summary>
		/// The value of the column in the current row (DBNull for NULL).
		/// </summary>
		public object GetValue(int ordinal)
		{
			return m_reader.GetValue(ordinal);
		}

		/// <summary>
		/// Closes the reader and its command.
		/// </summary>
		public void Dispose()
		{
			m_reader.Dispose();
			m_command.Dispose();
		}
	}
}
