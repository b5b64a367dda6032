using System;
using System.IO;
using System.Xml.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation
{
	/// <summary>
	/// A dictation in the adaptation folder: the audio file, its corrected text beside it (same name,
	/// .txt) and its properties (same name, .xml: adaptation mode and state). Without a property file
	/// it is for both adaptations (Mixed) and waits (Dictated).
	/// </summary>
	public class AdaptationDictation : IDictationProperty
	{
		/// <summary>Reads the dictation of <paramref name="audioPath"/>.</summary>
		public AdaptationDictation(string audioPath)
		{
			DictationFileName = audioPath;
			AdaptationMode = AdaptationMode.Mixed;
			State = enDictationState.Dictated;
			if (File.Exists(XMLFileName))
			{
				XElement root = XElement.Load(XMLFileName);
				AdaptationMode mode;
				enDictationState state;
				if (Enum.TryParse((string)root.Element("AdaptationMode"), out mode)) { AdaptationMode = mode; }
				if (Enum.TryParse((string)root.Element("State"), out state)) { State = state; }
			}
		}

		/// <summary>The audio file.</summary>
		public string DictationFileName { get; private set; }
		/// <summary>The property file.</summary>
		public string XMLFileName { get { return Path.ChangeExtension(DictationFileName, ".xml"); } }
		/// <summary>The corrected text.</summary>
		public string MainDocumentFileName
		{
			get { return Path.ChangeExtension(DictationFileName, ".txt"); }
			set { }
		}
		/// <summary>Dictated while it waits, InProgress while adaptation uses it, Finished once used.</summary>
		public enDictationState State { get; set; }
		/// <summary>What it is used for.</summary>
		public AdaptationMode AdaptationMode { get; set; }

		/// <summary>Writes the property file.</summary>
		public void SaveDictationProperties()
		{
			new XElement("AdaptationDictation", new XElement("AdaptationMode", AdaptationMode), new XElement("State", State)).Save(XMLFileName);
		}

		/// <summary>Writes the property file.</summary>
		public void SaveDictationProperties(enPropertySaveMode saveMode)
		{
			DateTime time = File.Exists(XMLFileName) ? File.GetLastWriteTime(XMLFileName) : DateTime.Now;
			SaveDictationProperties();
			if (saveMode == enPropertySaveMode.KeepModificationTime) { File.SetLastWriteTime(XMLFileName, time); }
		}
	}

	/// <summary>A dictation of the adaptation folder as listed.</summary>
	public class AdaptationInformation
	{
		/// <summary>Creates the entry.</summary>
		public AdaptationInformation(string fileName, AdaptationMode adaptationMode)
		{
			FileName = fileName;
			AdaptationMode = adaptationMode;
		}

		/// <summary>File name of the audio.</summary>
		public string FileName { get; private set; }
		/// <summary>What it is used for.</summary>
		public AdaptationMode AdaptationMode { get; private set; }
	}
}
