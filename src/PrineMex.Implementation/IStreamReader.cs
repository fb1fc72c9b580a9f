/// <summary>
/// Opened, named source that reads bytes into a caller buffer and returns counts.
/// </summary>
internal interface IStreamReader
{
    void Open();

    string GetSourceName();

    int ReadBytes(byte[] buffer, int count);

    int ReadAllBytes(byte[] buffer);
}
