using System;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.OfflineRecognition.Data
{
	/// <summary>The offline recognition queue: one row per dictation.</summary>
	public class DSRecognitionQueue : DataSet
	{
		private readonly QueueDataTable m_queue;

		/// <summary>Creates the empty queue.</summary>
		public DSRecognitionQueue()
		{
			DataSetName = "DSRecognitionQueue";
			m_queue = new QueueDataTable();
			Tables.Add(m_queue);
		}

		/// <summary>The queue table.</summary>
		public QueueDataTable Queue
		{
			get { return m_queue; }
		}

		/// <summary>
		/// The queue table. RecognitionState holds an <see cref="OfflineRecognitionState"/> as a number;
		/// ProgressDisplay is the column the progress bar is drawn in.
		/// </summary>
		public class QueueDataTable : DataTable
		{
			/// <summary>Creates the table.</summary>
			public QueueDataTable() : base("Queue")
			{
				DataColumn path = Columns.Add("DictationPath", typeof(string));
				Columns.Add("DictationFileName", typeof(string));
				Columns.Add("RecognitionState", typeof(int));
				Columns.Add(new DataColumn("Progress", typeof(int)) { DefaultValue = 0 });
				Columns.Add(new DataColumn("ProgressDisplay", typeof(string)) { DefaultValue = "" });
				Columns.Add(new DataColumn("ErrorMessage", typeof(string)) { DefaultValue = "" });
				Columns.Add("LastStateChangeDate", typeof(DateTime));
				Columns.Add("DictationCreationTime", typeof(DateTime));
				Columns.Add(new DataColumn("Workstation", typeof(string)) { DefaultValue = "" });
				PrimaryKey = new[] { path };
			}

			/// <summary>The DictationPath column.</summary>
			public DataColumn DictationPathColumn { get { return Columns["DictationPath"]; } }
			/// <summary>The DictationFileName column.</summary>
			public DataColumn DictationFileNameColumn { get { return Columns["DictationFileName"]; } }
			/// <summary>The RecognitionState column.</summary>
			public DataColumn RecognitionStateColumn { get { return Columns["RecognitionState"]; } }
			/// <summary>The Progress column (percent).</summary>
			public DataColumn ProgressColumn { get { return Columns["Progress"]; } }
			/// <summary>The ProgressDisplay column.</summary>
			public DataColumn ProgressDisplayColumn { get { return Columns["ProgressDisplay"]; } }
			/// <summary>The ErrorMessage column.</summary>
			public DataColumn ErrorMessageColumn { get { return Columns["ErrorMessage"]; } }
			/// <summary>The LastStateChangeDate column.</summary>
			public DataColumn LastStateChangeDateColumn { get { return Columns["LastStateChangeDate"]; } }
			/// <summary>The DictationCreationTime column.</summary>
			public DataColumn DictationCreationTimeColumn { get { return Columns["DictationCreationTime"]; } }
			/// <summary>The Workstation column.</summary>
			public DataColumn WorkstationColumn { get { return Columns["Workstation"]; } }

			/// <summary>Row at <paramref name="index"/>.</summary>
			public QueueRow this[int index] { get { return (QueueRow)Rows[index]; } }

			/// <summary>The row of <paramref name="dictationPath"/>, null when absent.</summary>
			public QueueRow FindByDictationPath(string dictationPath) { return (QueueRow)Rows.Find(dictationPath); }

			/// <summary>Adds a row.</summary>
			public QueueRow AddQueueRow(string dictationPath, string dictationFileName, OfflineRecognitionState state, DateTime lastStateChangeDate, DateTime dictationCreationTime, string workstation)
			{
				QueueRow row = (QueueRow)NewRow();
				row.DictationPath = dictationPath;
				row.DictationFileName = dictationFileName;
				row.RecognitionState = (int)state;
				row.LastStateChangeDate = lastStateChangeDate;
				row.DictationCreationTime = dictationCreationTime;
				row.Workstation = workstation;
				Rows.Add(row);
				return row;
			}

			/// <summary>Makes typed rows.</summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new QueueRow(builder); }
			/// <summary>The row type.</summary>
			protected override Type GetRowType() { return typeof(QueueRow); }
		}

		/// <summary>One queued dictation.</summary>
		public class QueueRow : DataRow
		{
			internal QueueRow(DataRowBuilder builder) : base(builder) { }

			/// <summary>Full path of the audio file.</summary>
			public string DictationPath { get { return (string)this["DictationPath"]; } set { this["DictationPath"] = value; } }
			/// <summary>File name shown.</summary>
			public string DictationFileName { get { return (string)this["DictationFileName"]; } set { this["DictationFileName"] = value; } }
			/// <summary>State, an <see cref="OfflineRecognitionState"/> number.</summary>
			public int RecognitionState { get { return (int)this["RecognitionState"]; } set { this["RecognitionState"] = value; } }
			/// <summary>Progress in percent.</summary>
			public int Progress { get { return (int)this["Progress"]; } set { this["Progress"] = value; } }
			/// <summary>Progress text.</summary>
			public string ProgressDisplay { get { return (string)this["ProgressDisplay"]; } set { this["ProgressDisplay"] = value; } }
			/// <summary>Why it was rejected.</summary>
			public string ErrorMessage { get { return (string)this["ErrorMessage"]; } set { this["ErrorMessage"] = value; } }
			/// <summary>When the state last changed.</summary>
			public DateTime LastStateChangeDate { get { return (DateTime)this["LastStateChangeDate"]; } set { this["LastStateChangeDate"] = value; } }
			/// <summary>When the dictation was made.</summary>
			public DateTime DictationCreationTime { get { return (DateTime)this["DictationCreationTime"]; } set { this["DictationCreationTime"] = value; } }
			/// <summary>Computer that queued it.</summary>
			public string Workstation { get { return (string)this["Workstation"]; } set { this["Workstation"] = value; } }
		}
	}
}
