using System.Data;

namespace PrineMex.Utilities.License
{
    /// <summary>
    /// The licence the service runs under and the rules it sets.
    /// </summary>
    public interface ILicense
    {
        LicenseType Type { get; }

        LicenseStatus Status { get; }

        string OrderReference { get; }

        string OrderedByEmail { get; }

        /// <summary>Whether the licensed features (custom OIDs, deployment, asset radar, ...) are open.</summary>
        bool HasAccessToFeatures();

        bool IsDeploymentAllowed();

        /// <summary>How many scanning servers the licence allows.</summary>
        int GetScanServerLimit();

        bool IsOverScanServerLimit(IDbConnection connection);

        bool IsOverAssetLimit(IDbConnection connection);

        /// <summary>False when the service has to stop, e.g. for a blacklisted order.</summary>
        bool IsAllowedToRunRalvorix();
    }
}
