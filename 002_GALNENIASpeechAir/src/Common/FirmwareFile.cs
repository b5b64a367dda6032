using System;
using System.IO;
using System.Text;

namespace GALNENIA.SpeechAir.Common
{
    /// <summary>
    /// A firmware image file for the device, checked when it is opened.
    /// </summary>
    /// <remarks>
    /// Header format (the first 16 bytes of the file; the image follows it):
    /// <list type="bullet">
    /// <item>bytes 0-3: the ASCII signature "SAFW";</item>
    /// <item>bytes 4-15: the firmware version as printable ASCII (e.g. "2.1.7"), padded with zero bytes
    /// to the end; at least one character.</item>
    /// </list>
    /// </remarks>
    internal class FirmwareFile
    {
        /// <summary>The extension a firmware file must have.</summary>
        public const string Extension = ".bin";

        /// <summary>The signature at the start of the header.</summary>
        public static readonly byte[] Signature = Encoding.ASCII.GetBytes("SAFW");

        /// <summary>The length of the header in bytes.</summary>
        public const int HeaderLength = 16;

        /// <summary>
        /// Opens the file and reads its header.
        /// </summary>
        /// <param name="path">The path of the firmware file.</param>
        /// <exception cref="ArgumentException">The path is empty or its extension is not ".bin".</exception>
        /// <exception cref="IOException">The file cannot be opened or read.</exception>
        /// <exception cref="InvalidDataException">The file does not start with a valid header.</exception>
        public FirmwareFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("No firmware file given.", "path");
            }
            if (!string.Equals(System.IO.Path.GetExtension(path), Extension, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("A firmware file must have the extension " + Extension + ".", "path");
            }

            var header = new byte[HeaderLength];
            int read = 0;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int n;
                while (read < HeaderLength && (n = stream.Read(header, read, HeaderLength - read)) > 0)
                {
                    read += n;
                }
            }
            if (read < HeaderLength)
            {
                throw new InvalidDataException("The file is shorter than a firmware header.");
            }
            for (int i = 0; i < Signature.Length; i++)
            {
                if (header[i] != Signature[i])
                {
                    throw new InvalidDataException("The file does not start with the firmware signature.");
                }
            }

            int end = Signature.Length;
            while (end < HeaderLength && header[end] != 0)
            {
                if (header[end] < 0x20 || header[end] > 0x7E)
                {
                    throw new InvalidDataException("The firmware version holds a character that is not printable.");
                }
                end++;
            }
            for (int i = end; i < HeaderLength; i++)
            {
                if (header[i] != 0)
                {
                    throw new InvalidDataException("The firmware version is not padded with zero bytes.");
                }
            }
            if (end == Signature.Length)
            {
                throw new InvalidDataException("The firmware header holds no version.");
            }

            this.Path = path;
            this.Version = Encoding.ASCII.GetString(header, Signature.Length, end - Signature.Length);
        }

        /// <summary>The path the file was opened from.</summary>
        public string Path { get; private set; }

        /// <summary>The firmware version read from the header.</summary>
        public string Version { get; private set; }
    }
}
