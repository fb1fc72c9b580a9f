namespace Ralvorix.PassiveScanning.Tools
{
    /// <summary>
    /// How ByteArrayExtensions.ToString renders bytes.
    /// </summary>
    public enum StringType
    {
        Text,
        Hex
    }
}
