namespace PrineMex.LECServiceAgent.Domain.Enums
{
    /// <summary>
    /// State of the initial push as the cloud platform reports it, by name.
    /// </summary>
    public enum InitialPushStatus
    {
        NotStarted = 0,
        Started = 1,
        InProgress = 2,
        Completed = 3,
        Failed = 4
    }
}
