namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
	/// <summary>
	/// One module's logger: the levels it writes and the calls that write them.
	/// </summary>
	public interface ILog
	{
		bool IsInfoEnabled { get; }
		bool IsWarnEnabled { get; }
		bool IsErrorEnabled { get; }
		bool IsDebugEnabled { get; }
		bool IsUsageLogEnabled { get; }

		void Fatal(string message);
		void Info(string message);
		void Warn(string message);
		void Error(string message);
		void Debug(string message);
		void UsageLog(string message);
	}
}
