using System;
using System.Collections.Generic;
using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
	/// <summary>
	/// File system operations of the product, behind virtual members so that a test can replace
	/// them. Get it through ObjectFactory.
	/// </summary>
	public class IOOperation
	{
		/// <summary>
		/// True when the file exists.
		/// </summary>
		public virtual bool FileExists(string path)
		{
			return File.Exists(path);
		}

		/// <summary>
		/// True when the directory exists.
		/// </summary>
		public virtual bool DirectoryExists(string path)
		{
			return Directory.Exists(path);
		}

		/// <summary>
		/// Creates the directory with all its parents.
		/// </summary>
		public virtual void CreateDirectory(string path)
		{
			Directory.CreateDirectory(path);
		}

		/// <summary>
		/// Writes the stream's content from its current position into a new file (an existing file
		/// is overwritten).
		/// </summary>
		public virtual void CreateFile(Stream content, string path)
		{
			if (content == null)
			{
				throw new ArgumentNullException("content");
			}
			using (FileStream target = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				content.CopyTo(target);
			}
		}

		/// <summary>
		/// Copies the file; an existing target is overwritten.
		/// </summary>
		public virtual void CopyFile(string source, string target)
		{
			File.Copy(source, target, true);
		}

		/// <summary>
		/// Moves the file; an existing target is replaced.
		/// </summary>
		public virtual void MoveFile(string source, string target)
		{
			if (File.Exists(target))
			{
				File.Delete(target);
			}
			File.Move(source, target);
		}

		/// <summary>
		/// Deletes the file; a missing file is no error.
		/// </summary>
		public virtual void DeleteFile(string path)
		{
			DeleteFile(path, true);
		}

		/// <summary>
		/// Deletes the file; a missing file is no error. With throwOnError false a failure to
		/// delete is swallowed.
		/// </summary>
		public virtual void DeleteFile(string path, bool throwOnError)
		{
			try
			{
				if (File.Exists(path))
				{
					File.SetAttributes(path, FileAttributes.Normal);
					File.Delete(path);
				}
			}
			catch
			{
				if (throwOnError)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Deletes the file and tells whether it is gone afterwards.
		/// </summary>
		public virtual bool TryDeleteFile(string path)
		{
			DeleteFile(path, false);
			return !File.Exists(path);
		}

		/// <summary>
		/// Deletes the directory with its content.
		/// </summary>
		public virtual void DeleteDirectory(string path)
		{
			Directory.Delete(path, true);
		}

		/// <summary>
		/// The full paths of the files directly in the directory.
		/// </summary>
		public virtual string[] GetFilesInDirectory(string path)
		{
			return Directory.GetFiles(path);
		}

		/// <summary>
		/// The full paths of the files directly in the directory that match the pattern.
		/// </summary>
		public virtual IEnumerable<string> GetFiles(string path, string searchPattern)
		{
			return Directory.GetFiles(path, searchPattern);
		}

		/// <summary>
		/// The full paths of the subdirectories directly in the directory.
		/// </summary>
		public virtual IEnumerable<string> GetDirectories(string path)
		{
			return Directory.GetDirectories(path);
		}

		/// <summary>
		/// True when a file can be created in the directory.
		/// </summary>
		public virtual bool IsDirectoryWritable(string path)
		{
			string probe = Path.Combine(path, Guid.NewGuid().ToString("N") + ".tmp");
			try
			{
				using (new FileStream(probe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
				{
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Copies every file and subdirectory of source into target (created when missing),
		/// overwriting files; names in excludedNames (file or directory names) are skipped.
		/// </summary>
		public virtual void CopyDirectoryContent(string source, string target, ICollection<string> excludedNames)
		{
			Directory.CreateDirectory(target);
			foreach (string file in Directory.GetFiles(source))
			{
				string name = Path.GetFileName(file);
				if (excludedNames == null || !excludedNames.Contains(name))
				{
					File.Copy(file, Path.Combine(target, name), true);
				}
			}
			foreach (string directory in Directory.GetDirectories(source))
			{
				string name = Path.GetFileName(directory);
				if (excludedNames == null || !excludedNames.Contains(name))
				{
					CopyDirectoryContent(directory, Path.Combine(target, name), excludedNames);
				}
			}
		}

		/// <summary>
		/// Opens the file.
		/// </summary>
		public virtual Stream OpenFile(string path, FileMode mode, FileAccess access, FileShare share)
		{
			return new FileStream(path, mode, access, share);
		}

		/// <summary>
		/// The path of a new, not yet existing file in the temp folder.
		/// </summary>
		public virtual string GetNewTempFilePath()
		{
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		}

		/// <summary>
		/// Reads the stream to its end as UTF-8 text.
		/// </summary>
		public virtual string ReadStreamAll(Stream stream)
		{
			using (StreamReader reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// Writes the text to the file, replacing it.
		/// </summary>
		public virtual void WriteAllText(string path, string text, System.Text.Encoding encoding)
		{
			File.WriteAllText(path, text, encoding);
		}
	}
}
