using System;

namespace Zentevik.GALNENIA.SpeechExec.DPM
{
	/// <summary>A pocket memo with the id became ready.</summary>
	public delegate void DeviceReadyEvent(Int64 id);

	/// <summary>The pocket memo with the id was disconnected.</summary>
	public delegate void DeviceDisconnectedEvent(Int64 id);

	/// <summary>
	/// The pocket memo models (the numbers are the ids of the model list).
	/// </summary>
	public enum DpmDeviceType
	{
		Unknown = 0,
		DPM8000 = 1,
		DPM7000 = 2,
		DPM6000 = 3
	}

	/// <summary>
	/// The connection to the pocket memo (digital pocket memo): its ready and disconnected events and
	/// the model connected. Nothing is connected until a device layer reports one.
	/// </summary>
	public class DpmDevice
	{
		/// <summary>A pocket memo became ready.</summary>
		public event DeviceReadyEvent DeviceReady;

		/// <summary>The pocket memo was disconnected.</summary>
		public event DeviceDisconnectedEvent DeviceDisconnected;

		/// <summary>The model of the connected pocket memo (Unknown when none is connected).</summary>
		public DpmDeviceType DpmDeviceType { get; private set; }

		/// <summary>Reports a pocket memo of the model as ready.</summary>
		public void OnDeviceReady(Int64 id, DpmDeviceType type)
		{
			DpmDeviceType = type;
			DeviceReady?.Invoke(id);
		}

		/// <summary>Reports the pocket memo as disconnected.</summary>
		public void OnDeviceDisconnected(Int64 id)
		{
			DpmDeviceType = DpmDeviceType.Unknown;
			DeviceDisconnected?.Invoke(id);
		}
	}
}
