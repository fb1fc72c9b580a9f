namespace LS.Models.Citrix
{
    /// <summary>
    /// A virtual disk image on a storage of a XenServer pool (scanning.CitrixVirtualDiskImage).
    /// </summary>
    public class CitrixVirtualDiskImage
    {
        public int DiskImageId { get; set; }
        public string Name { get; set; }
    }
}
