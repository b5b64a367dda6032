// Stand-in for SQL Server Compact 3.5's SqlCeConnection: opens the database file named by
// "Data Source=..." as a SQLite database.
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// A connection to a local database file.
	/// </summary>
	public sealed class SqlCeConnection : IDisposable
	{
		/// <summary>
		/// The SQLite connection that does the work.
		/// </summary>
		internal SQLiteConnection Inner { get; private set; }

		/// <summary>
		/// Creates a connection for "Data Source=&lt;file&gt;".
		/// </summary>
		public SqlCeConnection(string connectionString)
		{
			Inner = new SQLiteConnection(connectionString);
		}

		/// <summary>
		/// The connection string.
		/// </summary>
		public string ConnectionString
		{
			get { return Inner.ConnectionString; }
		}

		/// <summary>
		/// The state of the connection.
		/// </summary>
		public ConnectionState State
		{
			get { return Inner.State; }
		}

		/// <summary>
		/// Opens the database file; a missing or unreadable file gives a SqlCeException.
		/// </summary>
		public void Open()
		{
			try
			{
				Inner.Open();
			}
			catch (SQLiteException e)
			{
				throw SqlCeException.From(e);
			}
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public void Close()
		{
			Inner.Close();
		}

		/// <summary>
		/// A new command on this connection.
		/// </summary>
		public SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand(null, this);
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public void Dispose()
		{
			Inner.Dispose();
		}
	}
}
