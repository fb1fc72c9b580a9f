using System;

/// <summary>
/// The decoding half of the hidden-string table (the rest is in Program.cs). Its data is not in the
/// tree: Decrypt returns a marker made from the string's id and decodes nothing.
/// </summary>
internal static partial class StringTable
{
    [Flags]
    private enum Mode
    {
        None = 0,
        Initialized = 1
    }

    private static string Decrypt(int id, bool cache)
    {
        return "_" + id;
    }
}
