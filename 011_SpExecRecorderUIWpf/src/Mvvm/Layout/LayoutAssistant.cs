/*
 * Builds the window title text and an optional progress suffix from the audio position and length.
 * Both methods are virtual, so subclasses can replace either format.
 */
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.Common.Utility;
using SpExec.Recorder.Resources.Properties;
using SpExec.Recorder.Types.UI;

namespace SpExec.Recorder.UI.Wpf.Mvvm.Layout
{
	public class LayoutAssistant
	{
		public virtual string GetTitleString(bool isRecorder, TitleBarTextStyle titleBarTextStyle, string customTitleBarText, string fileName, bool isReadOnly)
		{
			this.LogEnter("{0}, {1}, {2}, {3}", isRecorder, customTitleBarText, fileName, isReadOnly);

			string title = Strings.TextSpeechExec + " ";
			title += isRecorder ? Strings.TextRecorder : Strings.TextPlayer;
			// The file name is added only in the MachineName style with a non-empty name, and the
			// read-only marker only for the recorder. CustomText likewise needs non-empty text,
			// and otherwise the title is just the product and mode.
			if (titleBarTextStyle == TitleBarTextStyle.MachineName && !string.IsNullOrEmpty(fileName))
			{
				title += " - " + fileName;

				if (isRecorder && isReadOnly)
				{
					title += " (" + Strings.TextReadOnly + ")";
				}
			}
			else if (titleBarTextStyle == TitleBarTextStyle.CustomText && !string.IsNullOrEmpty(customTitleBarText))
			{
				title += " - " + customTitleBarText;
			}
			return title;
		}

		public virtual string GetAdditionalTitleString(TitleBarAdditionalInfoType infoType, int audioPosition, int audioLength)
		{
			this.LogEnter("{0}, {1}, {2}", infoType, audioPosition, audioLength);

			switch (infoType)
			{
				case TitleBarAdditionalInfoType.None:
					return string.Empty;

				case TitleBarAdditionalInfoType.RemainingFraction:
					// Avoids division by zero and overshoot, so a position at or past the end, or
					// a zero length, reads as complete.
					if ((audioPosition >= audioLength) || (audioLength == 0))
					{
						return "100%";
					}

					// The 0% format multiplies by 100 and rounds, so position 30 of length 120
					// gives 0.25 and is shown as 25%.
					return string.Format("{0:0%}", ((double)audioPosition) / ((double)audioLength));

				case TitleBarAdditionalInfoType.SecondsPlayed:
					return ObjectFactory.GetInstance<Formatter>().FormatSoundLength(audioPosition);

				case TitleBarAdditionalInfoType.SecondsRemaining:
					// The remaining time gets a leading minus sign to show it counts down.
					return "-" + ObjectFactory.GetInstance<Formatter>().FormatRemainingSoundLength(audioLength, audioPosition);

				default:
					return string.Empty;
			}
		}
	}
}
