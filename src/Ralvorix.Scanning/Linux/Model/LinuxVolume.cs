namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// One block device reported by a Linux agent.
    /// </summary>
    public class LinuxVolume
    {
        public string Path { get; set; }

        public string label { get; set; }

        public string Type { get; set; }

        public string Size { get; set; }

        public string MountPoint { get; set; }

        public string Mounted { get; set; }
    }
}
