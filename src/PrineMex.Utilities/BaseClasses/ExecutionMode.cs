namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// Under which account a deployment runs on the target, as stored in RunMode.
    /// </summary>
    public enum ExecutionMode
    {
        /// <summary>Chosen per deployment when it is started.</summary>
        Choose = -1,
        SystemAccount = 1,
        ScanningCredentials = 2,
        LoggedOnUser = 3,
    }
}
