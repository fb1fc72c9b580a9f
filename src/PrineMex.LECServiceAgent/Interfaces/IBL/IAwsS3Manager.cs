namespace PrineMex.LECServiceAgent.Interfaces.IBL
{
    /// <summary>
    /// The S3 backup upload as the container registers it; no component calls it yet.
    /// </summary>
    public interface IAwsS3Manager
    {
    }
}
