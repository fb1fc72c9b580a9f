using System.IO;

/// <summary>
/// The stream a FramedReader reads its frames from.
/// </summary>
internal sealed class ByteSource
{
    private readonly Stream stream;

    public ByteSource(Stream stream)
    {
        this.stream = stream;
    }

    /// <summary>
    /// Returns the number of bytes read, 0 at the end of the stream.
    /// </summary>
    public int Read(byte[] buffer, int offset, int count)
    {
        return this.stream.Read(buffer, offset, count);
    }
}
