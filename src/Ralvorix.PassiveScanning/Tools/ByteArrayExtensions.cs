using System;
using System.Text;

namespace Ralvorix.PassiveScanning.Tools
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Text decodes the bytes as UTF-8; Hex gives two uppercase digits a byte, e.g. { 0x0a, 0xff }
        /// becomes "0AFF".
        /// </summary>
        public static string ToString(this byte[] bytes, StringType type)
        {
            if (type == StringType.Hex)
            {
                return BitConverter.ToString(bytes).Replace("-", string.Empty);
            }

            return Encoding.UTF8.GetString(bytes);
        }
    }
}
