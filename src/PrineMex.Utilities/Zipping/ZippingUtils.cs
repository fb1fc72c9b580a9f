using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace PrineMex.Utilities.Zipping
{
    /// <summary>
    /// The compressed form the service and its agents exchange: gzip data followed by 4 bytes
    /// holding the uncompressed length (little-endian).
    /// </summary>
    public static class ZippingUtils
    {
        public static byte[] Zip(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var zip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    zip.Write(data, 0, data.Length);
                }

                output.Write(BitConverter.GetBytes(data.Length), 0, 4);
                return output.ToArray();
            }
        }

        /// <summary>
        /// The data of a Zip result; throws InvalidDataException when the length trailer does not
        /// fit.
        /// </summary>
        public static byte[] UnZip(byte[] zipped)
        {
            if (zipped == null || zipped.Length < 4)
            {
                throw new InvalidDataException("The compressed data is too short.");
            }

            int length = BitConverter.ToInt32(zipped, zipped.Length - 4);
            if (length < 0 || length >= 104857600)
            {
                throw new InvalidDataException("Illegal file length: " + length);
            }

            var data = new byte[length];
            using (var zip = new GZipStream(new MemoryStream(zipped, 0, zipped.Length - 4), CompressionMode.Decompress))
            {
                int read = 0;
                int count;
                while (read < length && (count = zip.Read(data, read, length - read)) > 0)
                {
                    read += count;
                }
            }

            return data;
        }

        /// <summary>
        /// The text as UTF-16 (as the agents read it), zipped, in a stream positioned at its start.
        /// </summary>
        public static MemoryStream GZipStringToMemoryStream(string text)
        {
            return new MemoryStream(Zip(Encoding.Unicode.GetBytes(text ?? string.Empty)));
        }
    }
}
