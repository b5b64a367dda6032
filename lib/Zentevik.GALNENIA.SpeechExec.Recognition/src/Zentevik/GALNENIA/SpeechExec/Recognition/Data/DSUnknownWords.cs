using System;
using System.Collections.Generic;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Data
{
	/// <summary>
	/// The unknown words found in dictations: written form, spoken form (empty when it is said as
	/// written) and whether the user chose to add it.
	/// </summary>
	public class DSUnknownWords : DataSet
	{
		private readonly UnknownWordsDataTable m_unknownWords;

		/// <summary>Creates the empty set.</summary>
		public DSUnknownWords()
		{
			DataSetName = "DSUnknownWords";
			m_unknownWords = new UnknownWordsDataTable();
			Tables.Add(m_unknownWords);
		}

		/// <summary>The words.</summary>
		public UnknownWordsDataTable UnknownWords
		{
			get { return m_unknownWords; }
		}

		/// <summary>The table of words.</summary>
		public class UnknownWordsDataTable : DataTable
		{
			/// <summary>Creates the table.</summary>
			public UnknownWordsDataTable() : base("UnknownWords")
			{
				Columns.Add(new DataColumn("Add", typeof(bool)) { DefaultValue = true });
				Columns.Add(new DataColumn("WrittenForm", typeof(string)) { DefaultValue = "" });
				Columns.Add(new DataColumn("SpokenForm", typeof(string)) { DefaultValue = "" });
			}

			/// <summary>The Add column.</summary>
			public DataColumn AddColumn { get { return Columns["Add"]; } }
			/// <summary>The WrittenForm column.</summary>
			public DataColumn WrittenFormColumn { get { return Columns["WrittenForm"]; } }
			/// <summary>The SpokenForm column.</summary>
			public DataColumn SpokenFormColumn { get { return Columns["SpokenForm"]; } }

			/// <summary>Row at <paramref name="index"/>.</summary>
			public UnknownWordsRow this[int index] { get { return (UnknownWordsRow)Rows[index]; } }

			/// <summary>Adds one row per word (written form → spoken form), chosen for adding.</summary>
			public void AddWords(Dictionary<string, string> words)
			{
				foreach (KeyValuePair<string, string> word in words)
				{
					AddUnknownWordsRow(true, word.Key, word.Value ?? "");
				}
			}

			/// <summary>Adds a row.</summary>
			public UnknownWordsRow AddUnknownWordsRow(bool add, string writtenForm, string spokenForm)
			{
				UnknownWordsRow row = (UnknownWordsRow)NewRow();
				row.Add = add;
				row.WrittenForm = writtenForm;
				row.SpokenForm = spokenForm;
				Rows.Add(row);
				return row;
			}

			/// <summary>Makes typed rows.</summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UnknownWordsRow(builder); }
			/// <summary>The row type.</summary>
			protected override Type GetRowType() { return typeof(UnknownWordsRow); }
		}

		/// <summary>One word.</summary>
		public class UnknownWordsRow : DataRow
		{
			internal UnknownWordsRow(DataRowBuilder builder) : base(builder) { }

			/// <summary>Whether the word is to be added.</summary>
			public bool Add { get { return (bool)this["Add"]; } set { this["Add"] = value; } }
			/// <summary>The written form.</summary>
			public string WrittenForm { get { return (string)this["WrittenForm"]; } set { this["WrittenForm"] = value; } }
			/// <summary>The spoken form, empty when it is said as written.</summary>
			public string SpokenForm { get { return (string)this["SpokenForm"]; } set { this["SpokenForm"] = value; } }
		}
	}
}
