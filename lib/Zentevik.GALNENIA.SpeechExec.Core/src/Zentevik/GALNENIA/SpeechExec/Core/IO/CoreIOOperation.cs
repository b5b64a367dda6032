using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Core.IO
{
	/// <summary>
	/// File operations of the core that callers can replace through the ObjectFactory.
	/// </summary>
	public class CoreIOOperation
	{
		/// <summary>
		/// Deletes the file; false when it could not be deleted. A missing file or a null path is no error.
		/// </summary>
		public virtual bool TryDeleteFile(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return true;
			}
			try
			{
				File.Delete(path);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
			catch (System.UnauthorizedAccessException)
			{
				return false;
			}
		}
	}
}
