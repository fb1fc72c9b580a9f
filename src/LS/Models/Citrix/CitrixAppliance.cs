namespace LS.Models.Citrix
{
    /// <summary>
    /// A virtual appliance guests of a XenServer pool belong to (table tsysCitrixAppliance).
    /// </summary>
    public class CitrixAppliance
    {
        public int ApplianceId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
