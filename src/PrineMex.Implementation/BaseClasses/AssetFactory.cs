namespace PrineMex.BaseClasses
{
    /// <summary>
    ///     Builder for asset
    /// </summary>
    public class AssetFactory : Ralvorix.Scanning.IAssetFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssetFactory"/> class.
        /// </summary>
        public AssetFactory()
        {
        }

        /// <summary>
        ///     Create an asset
        /// </summary>
        /// <returns></returns>
        public Ralvorix.Scanning.IAsset Create()
        {
            // Each call returns a new, separate Asset, so callers never share one instance between
            // scans.
            return new Asset();
        }
    }
}
