namespace Ralvorix.PowerShell
{
    /// <summary>
    /// Runs PowerShell scripts on a remote host, trying the given credentials in turn.
    /// </summary>
    public class PsRunner
    {
    }
}
