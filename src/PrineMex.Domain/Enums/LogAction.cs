namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// What a logged change did to a row.
    /// </summary>
    public enum LogAction
    {
        NONE,
        INSERT,
        UPDATE,
        DELETE,
    }
}
