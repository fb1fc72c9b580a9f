using System;

namespace PrineMex.Utilities.Converters
{
    /// <summary>
    /// Converts a number of bytes into a larger unit (1 KB = 1024 bytes).
    /// </summary>
    public static class ByteConversion
    {
        public enum SizeUnits
        {
            Byte,
            KB,
            MB,
            GB,
            TB
        }

        public static decimal ConvertByteToSize(decimal bytes, SizeUnits unit)
        {
            return bytes / (decimal)Math.Pow(1024, (int)unit);
        }
    }
}
