namespace PrineMex.DL
{
    /// <summary>
    /// SQL statements of the repositories, by repository.
    /// </summary>
    public static class SQLFile
    {
        public static class AssetErrorRepository
        {
            /// <summary>
            /// The number of scan errors recorded for the assets of the scan server @ServerName.
            /// </summary>
            public const string GetErrorTotalByServerName =
                "SELECT COUNT(*) FROM tblErrors INNER JOIN tblAssets ON tblAssets.AssetID = tblErrors.AssetID WHERE tblAssets.Scanserver = @ServerName";
        }
    }
}
