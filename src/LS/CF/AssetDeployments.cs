using System.Data;
using System.Web;

namespace LS.CF
{
    /// <summary>
    /// The deployment log of an asset (query value AssetID): the packages deployed to it
    /// (tsysPackageLogs, written by the deployment scheduler), newest first.
    /// </summary>
    public static class AssetDeployments
    {
        public static void Load(ref DataTable deployments)
        {
            deployments = DB.ExecuteDataset(@"SELECT l.PackageID, p.PackageName, l.Added, l.Success, l.Errorcode, l.Errormessage, l.LastStepID AS LastStep,
    l.ServerName, l.Version, l.Executor
FROM tsysPackageLogs l LEFT OUTER JOIN tsysPackages p ON p.PackageID = l.PackageID
WHERE l.AssetID = @assetId ORDER BY l.Added DESC", DB.NewDBParameter("@assetId", HttpContext.Current.Request["AssetID"]));
        }
    }
}
