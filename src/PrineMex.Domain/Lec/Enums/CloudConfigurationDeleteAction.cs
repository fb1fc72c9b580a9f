namespace PrineMex.Domain.Lec.Enums
{
    /// <summary>
    /// What happens with the cloud side when the local cloud configuration is removed (stored in
    /// the CloudConfigurationDeleteAction column).
    /// </summary>
    public enum CloudConfigurationDeleteAction
    {
        Retain = 0,
        Delete = 1,
        RemoveIfCloudManaged = 2,
        ForwardUninstallationToCloudPlatform = 3
    }
}
