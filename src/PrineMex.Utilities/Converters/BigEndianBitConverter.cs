using System.Text;

namespace PrineMex.Utilities.Converters
{
    /// <summary>
    /// Numbers in network byte order (most significant byte first) and single-byte text, as the
    /// NetBIOS name service writes them.
    /// </summary>
    public static class BigEndianBitConverter
    {
        public static short ToShort(byte[] bytes, int index)
        {
            return (short)((bytes[index] << 8) | bytes[index + 1]);
        }

        public static int ToInt(byte[] bytes, int index)
        {
            return (bytes[index] << 24) | (bytes[index + 1] << 16) | (bytes[index + 2] << 8) | bytes[index + 3];
        }

        public static byte[] GetBytes(short value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        public static byte[] GetBytes(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        /// <summary>
        /// One byte per character (Latin-1), so every byte value survives the round trip.
        /// </summary>
        public static byte[] BytesFromString(string text)
        {
            return Encoding.GetEncoding(28591).GetBytes(text);
        }

        public static string StringFromBytes(byte[] bytes)
        {
            return StringFromBytes(bytes, 0, bytes.Length);
        }

        public static string StringFromBytes(byte[] bytes, int index, int count)
        {
            return Encoding.GetEncoding(28591).GetString(bytes, index, count);
        }
    }
}
