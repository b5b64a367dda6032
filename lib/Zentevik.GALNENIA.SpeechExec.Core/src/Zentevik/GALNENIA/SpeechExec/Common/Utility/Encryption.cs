using System;
using System.IO;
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

		/// <summary>
		/// Fixed material from which the key of the integrity values (EncryptByteArray) is derived;
		/// the same on every machine, so a value made at build time can be checked at run time.
		/// </summary>
		private static readonly byte[] IntegritySalt = Encoding.ASCII.GetBytes("SpeechExec.Integrity.v1");

		/// <summary>
		/// The SHA-256 hash of the file into result; false when the file can't be read.
		/// </summary>
		public virtual bool HashFile(string path, ref byte[] result)
		{
			try
			{
				using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				using (SHA256 sha = SHA256.Create())
				{
					result = sha.ComputeHash(stream);
				}
				return true;
			}
			catch (Exception)
			{
				result = null;
				return false;
			}
		}

		/// <summary>
		/// The bytes encrypted (AES-CBC, key and IV derived from the fixed integrity material), so an
		/// integrity value is stored without showing the hash.
		/// </summary>
		public virtual byte[] EncryptByteArray(byte[] data)
		{
			using (Aes aes = CreateIntegrityCipher())
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				return encryptor.TransformFinalBlock(data, 0, data.Length);
			}
		}

		/// <summary>
		/// True when both values are the same encrypted hash (same length, same bytes); a null value never matches.
		/// </summary>
		public virtual bool CompareEncryptedHash(byte[] first, byte[] second)
		{
			if (first == null || second == null || first.Length == 0 || first.Length != second.Length)
			{
				return false;
			}
			int difference = 0;
			for (int i = 0; i < first.Length; i++)
			{
				difference |= first[i] ^ second[i];
			}
			return difference == 0;
		}

		private static Aes CreateIntegrityCipher()
		{
			Aes aes = Aes.Create();
			using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(IntegritySalt, IntegritySalt, 1000))
			{
				aes.Key = derive.GetBytes(32);
				aes.IV = derive.GetBytes(16);
			}
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			return aes;
		}
	}
}
