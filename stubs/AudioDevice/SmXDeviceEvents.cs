// Stand-in for the button events the vendor's audio library (SmXAudioLib) delivers from a SpeechMike or
// a foot control: a run or a test sends them by name (e.g. "PlayTriggerPlayBtn").
using System;

namespace Zentevik.GALNENIA.SpeechMagic.SmXAudioLib
{
	/// <summary>
	/// The device button events of the audio library.
	/// </summary>
	public static class SmXDeviceEvents
	{
		/// <summary>Raised with the event name and the source device kind (1 SpeechMike, 2 foot control).</summary>
		public static event Action<string, int> ButtonEvent;

		/// <summary>Sends a button event as the device would.</summary>
		public static void Send(string eventName, int source)
		{
			Action<string, int> handler = ButtonEvent;
			if (handler != null)
			{
				handler(eventName, source);
			}
		}
	}
}
