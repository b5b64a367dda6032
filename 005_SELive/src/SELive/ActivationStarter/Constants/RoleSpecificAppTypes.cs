using System.Collections.Generic;
using SELive.ActivationStarter.Enums;

namespace SELive.ActivationStarter.Constants
{
	/// <summary>
	/// The application types that can be activated for each role.
	/// </summary>
	public static class RoleSpecificAppTypes
	{
		/// <summary>
		/// Dictation is done by the dictate applications, transcription by the transcribe applications.
		/// </summary>
		public static readonly IDictionary<SERole, ICollection<SEAppType>> RoleSpecificAppTypeList
			= new Dictionary<SERole, ICollection<SEAppType>>
			{
				{ SERole.Dictation, new List<SEAppType> { SEAppType.Dictate, SEAppType.ProDictate } },
				{ SERole.Transcription, new List<SEAppType> { SEAppType.Transcribe, SEAppType.ProTranscribe } }
			};
	}
}
