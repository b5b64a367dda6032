using System.Collections.Generic;
using SELive.ActivationStarter.Enums;

namespace SELive.ActivationStarter.Constants
{
	/// <summary>
	/// Where each application type can be downloaded. The addresses are placeholders on the
	/// reserved example domain: the real download pages are not known here.
	/// </summary>
	public static class ApplicationDownloadURLs
	{
		public static readonly IDictionary<SEAppType, string> DownloadURLByAppType
			= new Dictionary<SEAppType, string>
			{
				{ SEAppType.Dictate, "https://www.example.com/speechexec/download/dictate" },
				{ SEAppType.Transcribe, "https://www.example.com/speechexec/download/transcribe" },
				{ SEAppType.ProDictate, "https://www.example.com/speechexec/download/prodictate" },
				{ SEAppType.ProTranscribe, "https://www.example.com/speechexec/download/protranscribe" }
			};
	}
}
