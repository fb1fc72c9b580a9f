namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// One network interface reported by a Linux agent.
    /// </summary>
    public class LinuxNetworkDetection
    {
        public string Name { get; set; }

        public string Ip4 { get; set; }

        public string Ip6 { get; set; }

        public string Mac { get; set; }

        public string Mask { get; set; }

        public string Broadcast { get; set; }

        public string Gateway { get; set; }

        public string LinkEncap { get; set; }

        public string Scope { get; set; }
    }
}
