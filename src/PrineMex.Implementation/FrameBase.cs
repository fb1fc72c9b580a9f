using System;

/// <summary>
/// Base of the readers of length-prefixed frames in RPC (XDR) layout: 4-byte big-endian words,
/// data padded to a multiple of 4 bytes.
/// </summary>
internal abstract class FrameBase
{
    protected readonly byte[] buffer;

    protected readonly long index;

    protected FrameBase(byte[] buffer, long index)
    {
        this.buffer = buffer;
        this.index = index;
    }

    /// <summary>
    /// Returns a copy of data; with swap set, the bytes of each 4-byte word are reversed.
    /// </summary>
    protected static byte[] ConvertByteOrder(byte[] data, bool swap)
    {
        var result = (byte[])data.Clone();
        if (swap)
        {
            for (var i = 0; i + 4 <= result.Length; i += 4)
            {
                Array.Reverse(result, i, 4);
            }
        }
        return result;
    }

    /// <summary>
    /// Reads a big-endian 32-bit integer at offset.
    /// </summary>
    protected static int RpcRead32(byte[] data, int offset)
    {
        return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
    }

    /// <summary>
    /// The length rounded up to a multiple of 4, plus the 4 bytes of the length word.
    /// </summary>
    protected static int RoundLength4(int length)
    {
        return ((length + 3) & ~3) + 4;
    }
}
