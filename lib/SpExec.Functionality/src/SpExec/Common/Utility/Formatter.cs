using System;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Common.Utility
{
	/// <summary>
	/// Formats sound lengths and positions (milliseconds) for display.
	/// </summary>
	public class Formatter
	{
		/// <summary>
		/// "mm:ss" below one hour, "h:mm:ss" from one hour on; a negative (unknown) length gives "00:00".
		/// </summary>
		public virtual string FormatSoundLength(int milliseconds)
		{
			Trace.LogEnter("Formatter", "FormatSoundLength", "{0}", milliseconds);
			TimeSpan time = TimeSpan.FromMilliseconds(milliseconds < 0 ? 0 : milliseconds);
			if (time.TotalHours >= 1)
			{
				return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
			}
			return string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
		}

		/// <summary>
		/// The time left from <paramref name="position"/> to <paramref name="length"/>, formatted like
		/// <see cref="FormatSoundLength"/>; a position beyond the length gives "00:00".
		/// </summary>
		public virtual string FormatRemainingSoundLength(int length, int position)
		{
			Trace.LogEnter("Formatter", "FormatRemainingSoundLength", "{0}, {1}", length, position);
			return FormatSoundLength(Math.Max(0, length - Math.Max(0, position)));
		}
	}
}
