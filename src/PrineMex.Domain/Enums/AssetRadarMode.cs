namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// How a scan server runs asset radar (tsysASServers.IsAssetRadarEnabled, stored as its number).
    /// </summary>
    public enum AssetRadarMode
    {
        Disabled = 0
    }
}
