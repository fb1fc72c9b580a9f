using System.Data;

namespace LS.CF
{
    /// <summary>
    /// The deployment package shares: the default share of tsysconfig and the share of each IP
    /// location (IPLocations).
    /// </summary>
    public static class PackageShares
    {
        private const string DefaultShareSelect = @"SELECT TOP 1 default_package_share AS DefaultPackageShare, default_share_username AS DefaultShareUsername,
            default_share_password AS DefaultSharePassword, default_share_key_hash AS DefaultShareKeyHash FROM tsysconfig";

        /// <summary>
        /// The IP locations with their shares, the default share, the deployment settings and
        /// whether a stored share password was encrypted with another key than this
        /// installation's (its key hash differs from the default share's).
        /// </summary>
        public static void Load(ref DataTable iprangeLocations, ref DataRow packageShare, ref DataRow settings, ref bool hasherror)
        {
            iprangeLocations = DB.ExecuteDataset(@"SELECT Id AS LocationID, IPLocation, realstart AS Realstart, realend AS Realend, PackageShare, ShareUsername, SharePassword, ShareKeyHash
                FROM IPLocations ORDER BY IPLocation");
            packageShare = GetDefaultShare();
            DataTable config = DB.ExecuteDataset("SELECT TOP 1 deployment_run_mode AS DeploymentRunMode FROM tsysconfig");
            settings = config.Rows.Count == 0 ? config.NewRow() : config.Rows[0];
            hasherror = false;
            object defaultHash = packageShare == null ? null : packageShare["DefaultShareKeyHash"];
            foreach (DataRow location in iprangeLocations.Rows)
            {
                if (location["SharePassword"] != System.DBNull.Value && location["SharePassword"].ToString() != "" && !Equals(location["ShareKeyHash"], defaultHash))
                {
                    hasherror = true;
                }
            }
        }

        /// <summary>
        /// The default package share row of tsysconfig (DefaultPackageShare, DefaultShareUsername,
        /// DefaultSharePassword, DefaultShareKeyHash).
        /// </summary>
        public static DataRow GetDefaultShare()
        {
            DataTable share = DB.ExecuteDataset(DefaultShareSelect);
            return share.Rows.Count == 0 ? share.NewRow() : share.Rows[0];
        }

        /// <summary>
        /// The IP location with its share (packageShare, shareUsername, sharePassword), or null.
        /// </summary>
        public static DataRow GetIPLocation(object id)
        {
            DataTable location = DB.ExecuteDataset("SELECT Id, IPLocation, PackageShare AS packageShare, ShareUsername AS shareUsername, SharePassword AS sharePassword FROM IPLocations WHERE Id = @id",
                DB.NewDBParameter("@id", id));
            return location.Rows.Count == 0 ? null : location.Rows[0];
        }
    }
}
