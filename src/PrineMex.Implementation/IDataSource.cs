/// <summary>
/// Exposes a byte array with its int length and a long position.
/// </summary>
internal interface IDataSource
{
    int GetLength();

    byte[] GetData();

    long GetPosition();
}
