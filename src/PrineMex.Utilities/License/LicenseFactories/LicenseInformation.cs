using System;

namespace PrineMex.Utilities.License.LicenseFactories
{
    /// <summary>
    /// A decoded licence key.
    /// </summary>
    public class LicenseInformation
    {
        public LicenseInformation(DateTime licenseEndDate, LicenseType type, string orderReference, string orderedByEmail, int allowedAssets, int allowedServers, bool verified)
        {
            LicenseEndDate = licenseEndDate;
            Type = type;
            OrderReference = orderReference ?? string.Empty;
            OrderedByEmail = orderedByEmail ?? string.Empty;
            AllowedAssets = allowedAssets;
            AllowedServers = allowedServers;
            Verified = verified;
        }

        public DateTime LicenseEndDate { get; }

        public LicenseType Type { get; }

        public string OrderReference { get; }

        public string OrderedByEmail { get; }

        public int AllowedAssets { get; }

        public int AllowedServers { get; }

        /// <summary>False when the key's hash does not match the one this machine keeps.</summary>
        public bool Verified { get; }
    }
}
