/*
 * Reads length-prefixed frames and returns their payload. ReadFrame takes the four-byte header
 * from a ByteSource, derives the payload length and reads the rest of the frame; Unwrap does the
 * same for a frame already held in memory.
 */
using System;
using System.IO;

/// <summary>
/// This is used so we can read the packet.
/// </summary>
internal sealed class FramedReader : FrameBase
{
    public FramedReader(byte[] buffer, long index)
        : base(buffer, index)
    {
    }

    public byte[] ReadFrame(ByteSource source, IDataSource dataSource)
    {
        var headerBuffer = new byte[4];
        ReadFully(source, headerBuffer, 0, headerBuffer.Length);
        var headerBufferNetworkOrder = ConvertByteOrder(headerBuffer, false);
        var reallength = RpcRead32(headerBufferNetworkOrder, 0);
        var totalLength = RoundLength4(reallength);
        // The long cast keeps a length near int.MaxValue from overflowing when four is added. For
        // example, a length of 10 needs totalLength of at least 14.
        if (reallength < 0 || (long)reallength + 4 > totalLength)
        {
            throw new InvalidDataException("Invalid frame length.");
        }
        var data = new byte[totalLength];
        ReadFully(source, data, 4, totalLength - 4);
        // The header is copied back in so the payload sits at offset 4, matching the layout Unwrap
        // reads.
        Buffer.BlockCopy(headerBuffer, 0, data, 0, 4);
        var dataByteOrder = ConvertByteOrder(data, false);
        var realData = new byte[reallength];
        Buffer.BlockCopy(dataByteOrder, 4, realData, 0, reallength);

        return realData;
    }

    public byte[] Unwrap(byte[] received)
    {
        var receivedOrder = ConvertByteOrder(received, false);
        var receivedlength = RpcRead32(receivedOrder, 0);
        // For example, a 12-byte array whose prefix gives 10 fails, since 14 exceeds 12.
        if (receivedlength < 0 || (long)receivedlength + 4 > receivedOrder.Length)
        {
            throw new InvalidDataException("Invalid frame length.");
        }
        var realData = new byte[receivedlength];
        Buffer.BlockCopy(receivedOrder, 4, realData, 0, receivedlength);
        return realData;
    }

    /// <summary>
    /// Fills an entire byte buffer array by issuing Read() calls.
    /// </summary>
    private static void ReadFully(ByteSource source, byte[] buffer, int offset, int? count)
    {
        // A null count means fill from offset to the end of the buffer.
        var remaining = count ?? buffer.Length - offset;
        int read;
        while (remaining > 0)
        {
            read = source.Read(buffer, offset, remaining);
            // Without this check, a source returning zero at its end would make the loop spin
            // forever.
            if (read <= 0)
            {
                throw new EndOfStreamException("Stream ended before the full frame was read.");
            }
            offset += read;
            remaining -= read;
        }
    }
}
