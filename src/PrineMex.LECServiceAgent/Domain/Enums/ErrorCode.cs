namespace PrineMex.LECServiceAgent.Domain.Enums
{
    /// <summary>
    /// Why a cloud request failed.
    /// </summary>
    public enum ErrorCode
    {
        NoError = 0,
        GeneralError = 1,
        Unauthenticated = 2
    }
}
