namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// The NetBIOS names of a device, stored as the data of a NetBIOS finger print.
    /// </summary>
    public class NetbiosData
    {
        public string Domain { get; set; }

        public string HostName { get; set; }

        public string NameInDomain { get; set; }

        /// <summary>
        /// True when no name at all is known.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrWhiteSpace(Domain) && string.IsNullOrWhiteSpace(HostName) && string.IsNullOrWhiteSpace(NameInDomain);
        }
    }
}
