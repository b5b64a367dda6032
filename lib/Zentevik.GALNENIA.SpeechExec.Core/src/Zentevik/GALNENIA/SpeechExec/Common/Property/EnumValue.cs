namespace Zentevik.GALNENIA.SpeechExec.Common.Property
{
	/// <summary>
	/// The number and name of one enum member.
	/// </summary>
	public class EnumValueData
	{
		/// <summary>The member's number.</summary>
		public int Id { get; set; }
		/// <summary>The member's name.</summary>
		public string Name { get; set; }
	}

	/// <summary>
	/// An enum member with its localized text, as listed in a combo box.
	/// </summary>
	public class EnumValue
	{
		/// <summary>Creates the value.</summary>
		public EnumValue(int id, string name, string text)
		{
			Value = new EnumValueData { Id = id, Name = name };
			Text = text;
		}

		/// <summary>The member.</summary>
		public EnumValueData Value { get; private set; }
		/// <summary>The localized text.</summary>
		public string Text { get; private set; }

		/// <summary>The localized text.</summary>
		public override string ToString() { return Text; }
	}
}
