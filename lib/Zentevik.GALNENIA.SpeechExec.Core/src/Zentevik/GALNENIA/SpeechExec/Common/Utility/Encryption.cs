using System;
using System.Security.Cryptography;
using System.Text;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
	/// <summary>
	/// Encrypts texts the product stores for the current user (account and proxy passwords, session
	/// data), with the user's data protection key. An empty text stays empty both ways.
	/// </summary>
	public class Encryption
	{
		private static readonly Encryption m_instance = new Encryption();

		/// <summary>
		/// The one instance of the process.
		/// </summary>
		public static Encryption I
		{
			get { return m_instance; }
		}

		/// <summary>
		/// The text encrypted for the current user, as Base64.
		/// </summary>
		public virtual string EncryptString(string plainText)
		{
			if (string.IsNullOrEmpty(plainText))
			{
				return string.Empty;
			}
			byte[] cipher = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.CurrentUser);
			return Convert.ToBase64String(cipher);
		}

		/// <summary>
		/// The plain text of a Base64 value that <see cref="EncryptString"/> made.
		/// </summary>
		public virtual string DecryptString(string encryptedText)
		{
			if (string.IsNullOrEmpty(encryptedText))
			{
				return string.Empty;
			}
			byte[] plain = ProtectedData.Unprotect(Convert.FromBase64String(encryptedText), null, DataProtectionScope.CurrentUser);
			return Encoding.UTF8.GetString(plain);
		}
	}
}
