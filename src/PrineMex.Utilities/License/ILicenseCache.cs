using System;
using System.Data;

namespace PrineMex.Utilities.License
{
    /// <summary>
    /// Holds the current licence and refreshes it from the database.
    /// </summary>
    public interface ILicenseCache
    {
        ILicense License { get; }

        bool HasLicense { get; }

        bool IsTrialLicense { get; }

        LicenseType LicenseType { get; }

        LicenseStatus LicenseStatus { get; }

        void RefreshLicense(DateTime? lastUpdate, IDbConnection conn, bool skipScanServerLimit = false);
    }
}
