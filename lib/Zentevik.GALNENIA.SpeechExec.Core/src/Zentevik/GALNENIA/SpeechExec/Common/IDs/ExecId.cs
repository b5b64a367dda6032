namespace Zentevik.GALNENIA.SpeechExec.Common.IDs
{
	/// <summary>
	/// The numeric id of a listed value (e.g. a device model in a choice list).
	/// </summary>
	public class ExecId
	{
		/// <summary>An id of the number.</summary>
		public ExecId(int id)
		{
			Id = id;
		}

		/// <summary>The number.</summary>
		public int Id { get; private set; }

		/// <summary>Ids are equal when their numbers are.</summary>
		public override bool Equals(object obj)
		{
			ExecId other = obj as ExecId;
			return other != null && other.Id == Id;
		}

		/// <summary>The number's hash.</summary>
		public override int GetHashCode()
		{
			return Id;
		}
	}
}
