using System;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Functionality.Main
{
	/// <summary>
	/// Ties a main functionality to the host's action that runs it. The FunctionalityID is the
	/// resource key of the functionality's text, followed by "_" and a 32-digit GUID.
	/// </summary>
	public class FunctionalityBinding
	{
		private readonly Action _execute;

		/// <summary>
		/// A binding that runs the given action.
		/// </summary>
		public FunctionalityBinding(string functionalityID, Action execute)
		{
			Trace.LogEnter("FunctionalityBinding", "FunctionalityBinding", "{0}", functionalityID);
			FunctionalityID = functionalityID;
			_execute = execute;
		}

		/// <summary>
		/// Identifier of the functionality: its resource key, "_" and a GUID.
		/// </summary>
		public string FunctionalityID { get; private set; }

		/// <summary>
		/// A new binding with the same identifier and action.
		/// </summary>
		public FunctionalityBinding Clone()
		{
			return new FunctionalityBinding(FunctionalityID, _execute);
		}

		/// <summary>
		/// Runs the functionality.
		/// </summary>
		public void Execute()
		{
			Trace.LogEnter("FunctionalityBinding", "Execute", "{0}", FunctionalityID);
			_execute();
		}
	}
}
