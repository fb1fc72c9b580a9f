namespace PrineMex.DL
{
    /// <summary>
    /// SQL statements of the repositories, by the figure they read.
    /// </summary>
    public static class Query
    {
        public static class TotalScannedAndScannedLast30DaysByAsServerName
        {
            public static class QueriesString
            {
                /// <summary>
                /// The parameter that holds the scan server's name.
                /// </summary>
                public const string ServerName = "@ServerName";

                /// <summary>
                /// For the assets of the scan server: how many were first seen in the last 30 days,
                /// and how many there are in all.
                /// </summary>
                public const string GetTotalScannedAssetsForAUniqueAsset =
                    "SELECT COUNT(CASE WHEN Firstseen >= DATEADD(day, -30, GETDATE()) THEN 1 END), COUNT(*) FROM tblAssets WHERE Scanserver = @ServerName";

                /// <summary>
                /// For the assets of the scan server, the latest time of each kind of scan, one row
                /// per kind (null when none ran).
                /// </summary>
                public const string GetScanServerLastScannedDateAndType =
                    "SELECT 'Active scan', MAX(LastActiveScan) FROM tblAssets WHERE Scanserver = @ServerName " +
                    "UNION ALL SELECT 'IP scan', MAX(LastIPScan) FROM tblAssets WHERE Scanserver = @ServerName " +
                    "UNION ALL SELECT 'Performance scan', MAX(LastPerformanceScan) FROM tblAssets WHERE Scanserver = @ServerName";
            }
        }
    }
}
