/*
 * Virtual wrapper around File.Exists, so tests can replace file-system checks.
 */
using System.IO;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Utility
{
	public class CoreIOOperation
	{
		public virtual bool FileExists(string fileSpec)
		{
			Trace.LogEnter("CoreIOOperation", "FileExists", "{0}", fileSpec);
			// Returns false instead of throwing for null, empty or inaccessible paths.
			return File.Exists(fileSpec);
		}
	}
}
