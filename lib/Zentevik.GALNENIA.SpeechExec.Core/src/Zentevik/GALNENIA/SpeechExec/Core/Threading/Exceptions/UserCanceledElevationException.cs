using System;

namespace Zentevik.GALNENIA.SpeechExec.Core.Threading.Exceptions
{
	/// <summary>
	/// The user refused to start a program with administrator rights.
	/// </summary>
	[Serializable]
	public class UserCanceledElevationException : Exception
	{
		/// <summary>Creates the exception.</summary>
		public UserCanceledElevationException() : base("The user canceled the elevation.") { }
	}
}
