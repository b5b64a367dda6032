/*
 * Encrypts or decrypts data chunk by chunk with Rijndael using a 128-bit block, CBC mode and PKCS7
 * padding, writing the result into a caller's stream. The base class derives key and IV from a
 * 32-character password, and each subclass creates the matching transform in Init before the
 * CryptoStream is built. Callers use Init, then DoEncryptDecryptChunk per chunk,
 * EndEncryptDecryptChunk once to write the final padded block, then DeInit.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace SELive.Service.Logic.Controllers
{
	public abstract class FileTransferControllerEncryptDecryptBase
	{
		public static readonly int KeySize     = 256;
		public static readonly int BlockSize   = 128;
		/// <summary>
		/// 16 bytes times 30000 gives 480000 bytes.
		/// </summary>
		public static readonly int ChunkSize   = (BlockSize/8)*30000; // Must be dividable by BlockSize/8

		protected Rijndael _rijndael;
		protected CryptoStream _cryptoStream;
		protected ICryptoTransform _encryptor;
		protected Stream _outputStream;

		public FileTransferControllerEncryptDecryptBase(string password)
		{
			_rijndael = Rijndael.Create();
			_rijndael.KeySize = KeySize;
			_rijndael.BlockSize = BlockSize;
			_rijndael.Mode = CipherMode.CBC;
			_rijndael.Padding = PaddingMode.PKCS7;
			if(string.IsNullOrEmpty(password) || password.Length != 32)
			{
				throw new ArgumentException("Password must be 32 characters long!");
			}
			// Code page 1252 gives one byte per character, so the 32 characters form the 256-bit
			// key and the first 16 form the 16-byte IV.
			_rijndael.Key = Encoding.GetEncoding(1252).GetBytes(password.Substring(0, 32));
			_rijndael.IV =  Encoding.GetEncoding(1252).GetBytes(password.Substring(0, 16));
		}
	
		public virtual void  Init(Stream streamToStoreData)
		{
			// _encryptor must already be set by the subclass override before this runs.
			_cryptoStream = new CryptoStream(streamToStoreData, _encryptor, CryptoStreamMode.Write);
		}

	    public virtual void DeInit()
	    {
			// Disposing the CryptoStream also closes the stream passed to Init.
			_cryptoStream.Dispose();
			_encryptor.Dispose();
	    }

	    public virtual void EndEncryptDecryptChunk()
		{
			// Must be called only once per Init; a second FlushFinalBlock throws.
			_cryptoStream.FlushFinalBlock();
		}

		public virtual void DoEncryptDecryptChunk(byte[] data)
		{
			_cryptoStream.Write(data, 0, data.Length);
			_cryptoStream.Flush();
		}
	}

	public class FileTransferControllerEncryption : FileTransferControllerEncryptDecryptBase
	{
		public FileTransferControllerEncryption(string password) : base(password)
		{
		}

		public override void Init(Stream streamToStoreData)
		{
			_encryptor = _rijndael.CreateEncryptor();
			base.Init(streamToStoreData);
		}
	}

	public class FileTransferControllerDecryption : FileTransferControllerEncryptDecryptBase
	{
		public FileTransferControllerDecryption(string password) : base(password)
		{
		}

		public override void Init(Stream streamToStoreData)
		{
			_encryptor = _rijndael.CreateDecryptor();
			base.Init(streamToStoreData);
		}
	}
}
