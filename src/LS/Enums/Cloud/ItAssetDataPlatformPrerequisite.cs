using System.Collections.Generic;
using LS.Models;
using LS.Utility;

namespace LS.Enums.Cloud
{
    /// <summary>
    /// The checks run before linking with the cloud platform. The scanning service answers the
    /// internet access and TLS 1.2 checks (CloudPrerequisitesJob), so those depend on the
    /// service running.
    /// </summary>
    public static class ItAssetDataPlatformPrerequisite
    {
        public static readonly PrerequisiteObject SqlServerDatabase = new PrerequisiteObject(1, "SQL Server database",
            "Your Ralvorix database must be hosted in SQL Server to link with the " + Constants.CloudPlatform + ".");

        public static readonly PrerequisiteObject DatabasePermissions = new PrerequisiteObject(2, "Database permissions",
            "The database user of the web console needs db_owner rights on the Ralvorix database.",
            "The database rights could not be checked. Make sure the database user of the web console has db_owner rights.");

        public static readonly PrerequisiteObject ScanningServerVersion = new PrerequisiteObject(3, "Scanning server version",
            "Every scanning server must run the minimum version the " + Constants.CloudPlatform + " requires. Update your scanning servers first.");

        public static readonly PrerequisiteObject ScanningServerInternetAccess = new PrerequisiteObject(4, "Scanning server internet access",
            "The scanning server that syncs with the " + Constants.CloudPlatform + " needs internet access.",
            "The scanning service is not running, so its internet access could not be checked.");

        public static readonly PrerequisiteObject ScanningServerTls12 = new PrerequisiteObject(5, "TLS 1.2 on the scanning server",
            "TLS 1.2 must be enabled on the scanning server that syncs with the " + Constants.CloudPlatform + ".",
            "The scanning service is not running, so its TLS 1.2 support could not be checked.");

        public static List<PrerequisiteObject> All
        {
            get { return new List<PrerequisiteObject> { SqlServerDatabase, DatabasePermissions, ScanningServerVersion, ScanningServerInternetAccess, ScanningServerTls12 }; }
        }
    }
}
