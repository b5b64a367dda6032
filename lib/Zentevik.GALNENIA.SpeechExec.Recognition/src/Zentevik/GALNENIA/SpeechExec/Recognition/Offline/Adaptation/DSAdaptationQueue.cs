using System;
using System.Data;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
	/// <summary>The dictations waiting in the adaptation folder.</summary>
	public class DSAdaptationQueue : DataSet
	{
		private readonly AdaptationQueueDataTable m_adaptationQueue;

		/// <summary>Creates the empty set.</summary>
		public DSAdaptationQueue()
		{
			DataSetName = "DSAdaptationQueue";
			m_adaptationQueue = new AdaptationQueueDataTable();
			Tables.Add(m_adaptationQueue);
		}

		/// <summary>The table.</summary>
		public AdaptationQueueDataTable AdaptationQueue
		{
			get { return m_adaptationQueue; }
		}

		/// <summary>File name and adaptation mode (an AdaptationMode number) per dictation.</summary>
		public class AdaptationQueueDataTable : DataTable
		{
			/// <summary>Creates the table.</summary>
			public AdaptationQueueDataTable() : base("AdaptationQueue")
			{
				Columns.Add("DictationFileName", typeof(string));
				Columns.Add("AdaptationMode", typeof(int));
			}

			/// <summary>The DictationFileName column.</summary>
			public DataColumn DictationFileNameColumn { get { return Columns["DictationFileName"]; } }
			/// <summary>The AdaptationMode column.</summary>
			public DataColumn AdaptationModeColumn { get { return Columns["AdaptationMode"]; } }

			/// <summary>Adds a row.</summary>
			public DataRow AddAdaptationQueueRow(string dictationFileName, int adaptationMode)
			{
				return Rows.Add(dictationFileName, adaptationMode);
			}
		}
	}
}
