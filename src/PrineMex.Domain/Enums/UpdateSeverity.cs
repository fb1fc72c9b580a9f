namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// How urgent a pending service update is; a Critical one is installed even where the server only downloads.
    /// </summary>
    public enum UpdateSeverity
    {
        Normal = 0,
        Important = 1,
        Critical = 2,
    }
}
