namespace Ralvorix.PassiveScanning.Tools
{
    /// <summary>
    /// Reads integers stored in network byte order, most significant byte first.
    /// </summary>
    public static class BigEndianBitConverter
    {
        public static short ToShort(byte[] value, int startIndex)
        {
            return (short)((value[startIndex] << 8) | value[startIndex + 1]);
        }

        public static int ToInt(byte[] value, int startIndex)
        {
            return (value[startIndex] << 24) | (value[startIndex + 1] << 16) | (value[startIndex + 2] << 8) | value[startIndex + 3];
        }
    }
}
