using System.Data;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UserSettings.DSUserData
{
	/// <summary>
	/// The user's bindings of device buttons to recognition commands.
	/// </summary>
	public class DragonCommandBindingDataTable : DataTable
	{
		/// <summary>Creates the empty table.</summary>
		public DragonCommandBindingDataTable() : base("DragonCommandBinding")
		{
			Columns.Add("DragonCommandBindingKey", typeof(int));
			Columns.Add("DragonCommand", typeof(string));
		}

		/// <summary>Adds a binding.</summary>
		public DragonCommandBindingRow AddDragonCommandBindingRow(DragonCommandBindingKeys key, string command)
		{
			DragonCommandBindingRow row = (DragonCommandBindingRow)NewRow();
			row.DragonCommandBindingKey = key;
			row.DragonCommand = command;
			Rows.Add(row);
			return row;
		}

		/// <summary>Enumerates the rows.</summary>
		public System.Collections.IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }

		/// <summary>The row at the index.</summary>
		public DragonCommandBindingRow this[int index] { get { return (DragonCommandBindingRow)Rows[index]; } }

		/// <summary>Creates typed rows.</summary>
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DragonCommandBindingRow(builder); }

		/// <summary>The typed row type.</summary>
		protected override System.Type GetRowType() { return typeof(DragonCommandBindingRow); }
	}

	/// <summary>
	/// One binding of a device button to a recognition command.
	/// </summary>
	public class DragonCommandBindingRow : DataRow
	{
		internal DragonCommandBindingRow(DataRowBuilder builder) : base(builder) { }

		/// <summary>The button.</summary>
		public DragonCommandBindingKeys DragonCommandBindingKey
		{
			get { return (DragonCommandBindingKeys)(int)this["DragonCommandBindingKey"]; }
			set { this["DragonCommandBindingKey"] = (int)value; }
		}

		/// <summary>The command spoken to the engine.</summary>
		public string DragonCommand
		{
			get { return (string)this["DragonCommand"]; }
			set { this["DragonCommand"] = value; }
		}
	}
}
