namespace LS.Models
{
    /// <summary>
    /// An asset group (tblAssetGroups).
    /// </summary>
    public class AssetGroup
    {
        public int AssetGroupId { get; set; }
        public string Name { get; set; }
        public bool Builtin { get; set; }
        public bool Dynamic { get; set; }
    }
}
