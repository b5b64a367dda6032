// Stand-in for SQL Server Compact 3.5's SqlCeException: carries SQL Server Compact's native
// error number for a SQLite error (25016 for a duplicate key).
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// An error reported by the database.
	/// </summary>
	[Serializable]
	public class SqlCeException : Exception
	{
		/// <summary>
		/// SQL Server Compact's number for "a duplicate value cannot be inserted into a unique index".
		/// </summary>
		public const int KeyDuplicate = 25016;

		/// <summary>
		/// SQL Server Compact's number for "the database file cannot be opened".
		/// </summary>
		public const int FileOpenFailed = 25046;

		/// <summary>
		/// Creates the exception.
		/// </summary>
		public SqlCeException(string message, int nativeError, Exception innerException)
			: base(message, innerException)
		{
			NativeError = nativeError;
		}

		/// <summary>
		/// SQL Server Compact's error number (0 where it has none for the error).
		/// </summary>
		public int NativeError { get; private set; }

		/// <summary>
		/// The SqlCeException for a SQLite error.
		/// </summary>
		public static SqlCeException From(SQLiteException e)
		{
			int nativeError = 0;
			switch (e.ResultCode)
			{
				case SQLiteErrorCode.Constraint_PrimaryKey:
				case SQLiteErrorCode.Constraint_Unique:
					nativeError = KeyDuplicate;
					break;
				case SQLiteErrorCode.Constraint:
					// Without extended codes SQLite reports every constraint alike; its message
					// names a key or unique constraint.
					if (e.Message.IndexOf("UNIQUE constraint failed", StringComparison.OrdinalIgnoreCase) >= 0)
					{
						nativeError = KeyDuplicate;
					}
					break;
				case SQLiteErrorCode.CantOpen:
				case SQLiteErrorCode.NotADb:
					nativeError = FileOpenFailed;
					break;
			}
			return new SqlCeException(e.Message, nativeError, e);
		}
	}
}
