using System;
using System.Threading;
using Zentevik.GALNENIA.SpeechMagic.SmXAudioLib;

namespace Zentevik.GALNENIA.SpeechExec
{
	/// <summary>
	/// The open dictation's link to the audio control devices: passes the SpeechMike and foot control
	/// button events of the audio library on as <see cref="DeviceControlEvent"/>, on the thread that
	/// created it when it has a synchronization context.
	/// </summary>
	public class SpeechExecDictation : IDisposable
	{
		private readonly SynchronizationContext _context;

		/// <summary>
		/// Creates the link and starts listening to the devices.
		/// </summary>
		public SpeechExecDictation()
		{
			Trace.LogEnter("SpeechExecDictation", "SpeechExecDictation");
			_context = SynchronizationContext.Current;
			SmXDeviceEvents.ButtonEvent += OnButtonEvent;
		}

		/// <summary>
		/// Raised for each device button event.
		/// </summary>
		public event DeviceControlDelegate DeviceControlEvent;

		/// <summary>
		/// Stops listening to the devices.
		/// </summary>
		public void Dispose()
		{
			SmXDeviceEvents.ButtonEvent -= OnButtonEvent;
		}

		private void OnButtonEvent(string eventName, int source)
		{
			enAudioControlDeviceEvent deviceEvent;
			if (!Enum.TryParse(eventName, out deviceEvent))
			{
				Trace.LogWarning("Unknown device event " + eventName);
				return;
			}
			enAudioControlDevice device = source == 2 ? enAudioControlDevice.FootControl : enAudioControlDevice.SpeechMike;
			SendOrPostCallback raise = delegate
			{
				DeviceControlDelegate handler = DeviceControlEvent;
				if (handler != null)
				{
					handler(deviceEvent, device);
				}
			};
			if (_context != null && SynchronizationContext.Current != _context)
			{
				_context.Post(raise, null);
			}
			else
			{
				raise(null);
			}
		}
	}
}
