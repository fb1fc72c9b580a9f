namespace PrineMex.IDL
{
    /// <summary>
    /// The names the caches' database contexts are opened under (a context's source name in the log).
    /// </summary>
    public static class CaptionsIDL
    {
        public const string Just_Sysinterface = "Just_Sysinterface";

        public const string Just_ScanningTargets = "Just_ScanningTargets";
    }
}
