using System;
using System.Threading;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
	/// <summary>
	/// Runs an operation that may fail for a short time (a locked file, say) a few times before
	/// giving up.
	/// </summary>
	public static class RetryableOperation
	{
		/// <summary>
		/// Number of tries before the last exception is passed on.
		/// </summary>
		public const int RetryCount = 3;

		/// <summary>
		/// Wait between two tries, in milliseconds.
		/// </summary>
		public const int RetryDelayMilliseconds = 200;

		/// <summary>
		/// Calls the operation with the argument; on an exception waits and tries again, and after
		/// the last try throws the last exception.
		/// </summary>
		public static void DoOperation<T>(Action<T> operation, T argument)
		{
			for (int attempt = 1; ; attempt++)
			{
				try
				{
					operation(argument);
					return;
				}
				catch
				{
					if (attempt >= RetryCount)
					{
						throw;
					}
				}
				Thread.Sleep(RetryDelayMilliseconds);
			}
		}
	}
}
