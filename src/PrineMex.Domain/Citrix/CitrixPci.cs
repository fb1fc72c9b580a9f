namespace PrineMex.Domain.Citrix
{
    /// <summary>
    /// Entity mapped by CitrixPciMap.
    /// </summary>
    public class CitrixPci
    {
        public int PciId { get; set; }

        public int HostId { get; set; }

        public string ClassName { get; set; }

        public string DeviceName { get; set; }

        public string SubsystemDeviceName { get; set; }

        public string SubsystemVendorName { get; set; }

        public string VendorName { get; set; }
    }
}
