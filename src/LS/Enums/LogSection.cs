namespace LS.Enums
{
    /// <summary>
    /// Parts of the web console that log under their own logger.
    /// </summary>
    public enum LogSection
    {
        CloudSync
    }
}
