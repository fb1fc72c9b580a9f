namespace LS.Models
{
    /// <summary>
    /// The custom tab of the asset pages (Configuration/AssetPages): its title and icon.
    /// </summary>
    public class CustomAssetPage
    {
        public string Title { get; set; }
        public string Icon { get; set; }
    }
}
