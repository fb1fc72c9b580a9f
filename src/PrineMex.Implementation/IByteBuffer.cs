/*
 * Disposable indexed byte store with count, per-index read and write, flush and clone.
 */
using System;

internal interface IByteBuffer : IDisposable
{
    int GetCount();

    void ReadByteAt(int index, out byte value);

    void WriteByteAt(int index, ref byte value);

    void Flush();

    IByteBuffer Clone();
}
