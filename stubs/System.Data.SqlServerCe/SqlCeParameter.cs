// Stand-in for SQL Server Compact 3.5's SqlCeParameter: a named value for a SQLite command.
namespace System.Data.SqlServerCe
{
	/// <summary>
	/// A named parameter of a command.
	/// </summary>
	public sealed class SqlCeParameter
	{
		/// <summary>
		/// Creates the parameter ("@name", value).
		/// </summary>
		public SqlCeParameter(string parameterName, object value)
		{
			ParameterName = parameterName;
			Value = value;
		}

		/// <summary>
		/// The name with its "@".
		/// </summary>
		public string ParameterName { get; set; }

		/// <summary>
		/// The value (null goes as DBNull).
		/// </summary>
		public object Value { get; set; }
	}
}
