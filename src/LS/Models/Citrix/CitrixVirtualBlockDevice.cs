namespace LS.Models.Citrix
{
    /// <summary>
    /// A virtual disk attached to a XenServer guest.
    /// </summary>
    public class CitrixVirtualBlockDevice
    {
        public int BlockDeviceId { get; set; }
        public string Device { get; set; }
    }
}
