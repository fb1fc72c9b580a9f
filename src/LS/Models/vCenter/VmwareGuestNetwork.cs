namespace LS.Models.vCenter
{
    /// <summary>
    /// A network adapter of a VMware guest.
    /// </summary>
    public class VmwareGuestNetwork
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Mac { get; set; }
        public string IpAddress { get; set; }
    }
}
