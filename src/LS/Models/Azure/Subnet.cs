namespace LS.Models.Azure
{
    /// <summary>
    /// A subnet of a virtual network.
    /// </summary>
    public class Subnet : AzureResource
    {
        public int NetworkId { get; set; }
        public int? NetworkSecurityGroupId { get; set; }
        public string AddressPrefix { get; set; }
    }
}
