namespace PrineMex.UpgradeActions
{
    /// <summary>
    /// The upgrade action "checknegotiatedterms": checks the negotiated terms after an upgrade.
    /// </summary>
    public interface ICheckNegotiatedTerms : IUpgradeAction
    {
    }
}
