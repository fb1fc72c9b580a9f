namespace LS.Models.Citrix
{
    /// <summary>
    /// A virtual network interface of a XenServer guest.
    /// </summary>
    public class CitrixVirtualInterface
    {
        public int InterfaceId { get; set; }
        public string Mac { get; set; }
    }
}
