namespace PrineMex.UpgradeActions
{
    /// <summary>
    /// The upgrade action "unlinkcloudinstallationwithoutdatadeletion": unlinks the installation from the cloud and keeps its data.
    /// </summary>
    public interface IPerformUnlinkCloudInstallationWithoutDataDeletion : IUpgradeAction
    {
    }
}
