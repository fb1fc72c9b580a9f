namespace LS.Models.Citrix
{
    /// <summary>
    /// A network of a XenServer pool (citrix_networks).
    /// </summary>
    public class CitrixNetwork
    {
        public int NetworkId { get; set; }
        public string Name { get; set; }
    }
}
