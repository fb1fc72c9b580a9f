namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// Unlinks a scanning server's installation from the cloud platform.
    /// </summary>
    public interface ICloudUnlinkingManager
    {
        bool Unlink(string serverName);
    }
}
