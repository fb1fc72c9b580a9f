using System;
using LS.Enums;

namespace LS
{
    /// <summary>
    /// The web console's licence, built from the licence key stored in tsysconfig.licensekey
    /// (the key the scanning service reads). Only a key that has been read and verified makes
    /// the licence valid; this build has no reader for the key's format, so a stored key is
    /// reported as Invalid and no key gives NoKey. Features behind the licence stay closed in
    /// both cases.
    /// </summary>
    [Serializable]
    public class License
    {
        /// <summary>
        /// Days after the end date during which the console keeps its licensed features.
        /// </summary>
        public const int GraceDays = 10;

        public License()
        {
            Status = LicenseStatus.NoKey;
            Edition = LicenseType.Trial;
            OrderReference = "";
            Orderedby = "";
            DisplayName = "";
            UpdateCheckOrderReference = "";
        }

        public License(string licenseKey) : this()
        {
            Key = licenseKey ?? "";
            Status = Key.Trim() == "" ? LicenseStatus.NoKey : LicenseStatus.Invalid;
        }

        public string Key { get; private set; }
        public LicenseStatus Status { get; set; }
        public LicenseType Edition { get; set; }
        public DateTime Validto { get; set; }
        public int Assets { get; set; }
        public int Scanservers { get; set; }
        public string OrderReference { get; set; }
        public string Orderedby { get; set; }
        public string DisplayName { get; set; }
        public string UpdateCheckOrderReference { get; set; }
        public bool AgentTrial { get; set; }
        public DateTime AgentTrialValidTo { get; set; }
        public int LicensedAgents { get; set; }

        /// <summary>
        /// 0 when the helpdesk agent licences are fine, 1 when one is about to expire, 2 when one
        /// has expired.
        /// </summary>
        public int AgentLicenseError { get; set; }

        /// <summary>
        /// Days left, after the licence has ended, before the console falls back to freeware.
        /// </summary>
        public int GraceDaysLeft
        {
            get
            {
                DateTime graceEnd = Validto.AddDays(GraceDays).Date;
                return DateTime.Now > Validto && DateTime.Now < graceEnd ? (graceEnd - DateTime.Now).Days : 0;
            }
        }

        /// <summary>
        /// Reads the stored licence key from the database.
        /// </summary>
        public static License Load()
        {
            object key = DB.ExecuteScalar("SELECT Tsysconfig.licensekey FROM Tsysconfig");
            return new License(key == null || key == DBNull.Value ? "" : key.ToString());
        }

        /// <summary>
        /// Whether the licence opens the licensed features.
        /// </summary>
        public bool HasAccessToFeatures()
        {
            return Status == LicenseStatus.Valid;
        }

        public bool AboveAssetLimit(int assetCount)
        {
            return assetCount > Assets;
        }

        /// <summary>
        /// Whether the assets exceed the licensed number by more than the 10% margin the
        /// licence allows over its limit.
        /// </summary>
        public bool Above10PercentOfAssetLimitMargin(int assetCount)
        {
            return assetCount > Assets + Assets / 10;
        }

        /// <summary>
        /// Whether 95% or more of the licensed assets are in use.
        /// </summary>
        public bool Above95PercentOfAssetLimit(int assetCount)
        {
            return assetCount * 100L >= Assets * 95L;
        }

        /// <summary>
        /// The share of the licensed assets in use, in whole percent (100 when none are licensed).
        /// </summary>
        public int AssetPercentageInUse(int assetCount)
        {
            return Assets <= 0 ? 100 : (int)Math.Floor(assetCount * 100.0 / Assets);
        }
    }
}
