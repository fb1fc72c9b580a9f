namespace Ralvorix.PowerShell
{
    /// <summary>
    /// How a remote script run ended.
    /// </summary>
    public enum PsTaskStatus
    {
        /// <summary>The script ran and wrote no error.</summary>
        Success,

        /// <summary>No credential could open a remote session on the host.</summary>
        ConnectionFailed,

        /// <summary>A session was opened but the script failed or wrote errors.</summary>
        ScriptFailed
    }
}
