namespace Ralvorix.Scanning
{
    /// <summary>
    /// Makes a new, empty asset for a scan.
    /// </summary>
    public interface IAssetFactory
    {
        IAsset Create();
    }
}
