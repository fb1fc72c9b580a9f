namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Whether the installation runs under negotiated licence terms (tsysconfig.negotiated_terms);
    /// Pending until the licence has been checked.
    /// </summary>
    public enum NegotiatedTerms
    {
        No = 0,
        Pending = 1
    }
}
