namespace LS.Models.Citrix
{
    /// <summary>
    /// A physical network interface of a XenServer host.
    /// </summary>
    public class CitrixPhysicalInterface
    {
        public int InterfaceId { get; set; }
        public string DeviceName { get; set; }
        public string Mac { get; set; }
        public string Ip { get; set; }
    }
}
