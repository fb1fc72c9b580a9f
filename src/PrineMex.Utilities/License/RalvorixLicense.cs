using System;
using System.Data;
using PrineMex.Utilities.Counters;
using PrineMex.Utilities.License.Permissions;

namespace PrineMex.Utilities.License
{
    /// <summary>
    /// The licence read from the stored key, or, without a readable key, the unlicensed state that follows the
    /// trial: features are open only while the status is Valid, and an unlicensed install may have one scanning
    /// server.
    /// </summary>
    public class RalvorixLicense : ILicense, ISqlServerScanningPermission, IWindowsClusterScanningPermission
    {
        private readonly ICounter _assetCounter;
        private readonly ICounter _scanServerCounter;

        public RalvorixLicense(LicenseType type, LicenseStatus status, string orderReference, string orderedByEmail, DateTime licenseEndDate,
            int allowedAssets, int allowedServers, ICounter assetCounter, ICounter scanServerCounter)
        {
            Type = type;
            Status = status;
            OrderReference = orderReference ?? string.Empty;
            OrderedByEmail = orderedByEmail ?? string.Empty;
            LicenseEndDate = licenseEndDate;
            AllowedAssets = allowedAssets;
            AllowedServers = allowedServers;
            _assetCounter = assetCounter ?? throw new ArgumentNullException(nameof(assetCounter));
            _scanServerCounter = scanServerCounter ?? throw new ArgumentNullException(nameof(scanServerCounter));
        }

        public LicenseType Type { get; }

        public LicenseStatus Status { get; }

        /// <summary>Empty when there is no licence key.</summary>
        public string OrderReference { get; }

        public string OrderedByEmail { get; }

        public DateTime LicenseEndDate { get; }

        public int AllowedAssets { get; }

        public int AllowedServers { get; }

        private bool IsLicensed => Type != LicenseType.Unlicensed;

        public bool HasAccessToFeatures()
        {
            return Status == LicenseStatus.Valid;
        }

        public bool IsDeploymentAllowed()
        {
            return HasAccessToFeatures();
        }

        public bool IsSqlServerScanningAllowed()
        {
            return HasAccessToFeatures();
        }

        public bool IsWindowsClusterScanningAllowed()
        {
            return HasAccessToFeatures();
        }

        public int GetScanServerLimit()
        {
            return IsLicensed && Status == LicenseStatus.Valid ? Math.Max(AllowedServers, 1) : 1;
        }

        public bool IsOverScanServerLimit(IDbConnection connection)
        {
            return _scanServerCounter.Count(connection) > GetScanServerLimit();
        }

        /// <summary>Only a valid key sets an asset limit.</summary>
        public bool IsOverAssetLimit(IDbConnection connection)
        {
            return IsLicensed && Status == LicenseStatus.Valid && _assetCounter.Count(connection) > AllowedAssets;
        }

        public bool IsAllowedToRunRalvorix()
        {
            return Status != LicenseStatus.Blacklisted;
        }

        public override string ToString()
        {
            return $"License: {Type}, status {Status}, order '{OrderReference}', ends {LicenseEndDate:yyyy-MM-dd}, assets {AllowedAssets}, scan servers {GetScanServerLimit()}";
        }
    }
}
