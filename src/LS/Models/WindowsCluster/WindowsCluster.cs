namespace LS.Models.WindowsCluster
{
    /// <summary>
    /// A Windows failover cluster found by scanning its nodes.
    /// </summary>
    public class WindowsCluster
    {
        public int WindowsClusterId { get; set; }
        public string Name { get; set; }
        public string Fqdn { get; set; }
        public string IpAddress { get; set; }
    }
}
