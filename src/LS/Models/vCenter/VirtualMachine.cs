namespace LS.Models.vCenter
{
    /// <summary>
    /// A guest of an ESXi host; Icon is its image under images/.
    /// </summary>
    public class VirtualMachine
    {
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
