// Stand-in for SQL Server Compact 3.5's SqlCeCommand: runs the text as SQLite SQL on the
// connection's SQLite file; SQLite errors come out as SqlCeException.
using System.Collections.Generic;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// A SQL command on a SqlCeConnection.
	/// </summary>
	public sealed class SqlCeCommand : IDisposable
	{
		private readonly List<SqlCeParameter> m_parameters = new List<SqlCeParameter>();

		/// <summary>
		/// Creates a command with the text on the connection.
		/// </summary>
		public SqlCeCommand(string commandText, SqlCeConnection connection)
		{
			CommandText = commandText;
			Connection = connection;
		}

		/// <summary>
		/// The SQL text.
		/// </summary>
		public string CommandText { get; set; }

		/// <summary>
		/// The connection the command runs on.
		/// </summary>
		public SqlCeConnection Connection { get; set; }

		/// <summary>
		/// The parameters of the command.
		/// </summary>
		public IList<SqlCeParameter> Parameters
		{
			get { return m_parameters; }
		}

		/// <summary>
		/// Runs the command and returns the number of changed rows.
		/// </summary>
		public int ExecuteNonQuery()
		{
			using (SQLiteCommand command = CreateInner())
			{
				try
				{
					return command.ExecuteNonQuery();
				}
				catch (SQLiteException e)
				{
					throw SqlCeException.From(e);
				}
			}
		}

		/// <summary>
		/// Runs the command and returns a reader over its rows.
		/// </summary>
		public SqlCeDataReader ExecuteReader(CommandBehavior behavior)
		{
			SQLiteCommand command = CreateInner();
			try
			{
				return new SqlCeDataReader(command, command.ExecuteReader(behavior));
			}
			catch (SQLiteException e)
			{
				command.Dispose();
				throw SqlCeException.From(e);
			}
		}

		/// <summary>
		/// Runs the command and returns a reader over its rows.
		/// </summary>
		public SqlCeDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		/// <summary>
		/// Nothing to release: each run makes its own SQLite command.
		/// </summary>
		public void Dispose()
		{
		}

		private SQLiteCommand CreateInner()
		{
			if (Connection == null)
			{
				throw new InvalidOperationException("The command has no connection.");
			}
			SQLiteCommand command = Connection.Inner.CreateCommand();
			command.CommandText = CommandText;
			foreach (SqlCeParameter parameter in m_parameters)
			{
				command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
			}
			return command;
		}
	}
}
