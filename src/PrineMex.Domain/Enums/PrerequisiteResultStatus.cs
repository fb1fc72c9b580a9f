namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The outcome of a prerequisite check of the cloud and recognition jobs.
    /// </summary>
    public enum PrerequisiteResultStatus
    {
        Undefined,
        Ok,
        NotOk,
        HasAccess,
        NoAccess,
    }
}
