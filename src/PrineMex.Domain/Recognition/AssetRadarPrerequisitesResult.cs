namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// Whether this server can run passive device discovery.
    /// </summary>
    public class AssetRadarPrerequisitesResult
    {
        public bool Success { get; set; }
    }
}
