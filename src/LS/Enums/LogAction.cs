namespace LS.Enums
{
    /// <summary>
    /// What a configuration change did, as the configuration log (tsysConfigLog) records it.
    /// </summary>
    public enum LogAction
    {
        Added = 0,
        Edit = 1,
        Delete = 2
    }
}
