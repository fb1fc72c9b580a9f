namespace PrineMex.Utilities.Jobs
{
    /// <summary>
    /// How a job run ended, as the job reports it.
    /// </summary>
    public enum JobReturnStatus
    {
        Success,
        /// <summary>The job stopped this run early; the next run comes at the usual interval.</summary>
        Cancel,
        /// <summary>The job will not be needed again.</summary>
        Cancelled,
    }
}
