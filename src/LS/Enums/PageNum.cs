namespace LS.Enums
{
    /// <summary>
    /// Entries of the asset menu that pages mark as their own (RalvorixWebPageAsset.Selected).
    /// </summary>
    public enum PageNum
    {
        AssetPerformanceMemory = 1,
        AssetPerformanceDisks = 2,
        AssetPerformanceNetwork = 3
    }
}
