namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// One mounted file system reported by a Linux agent.
    /// </summary>
    public class LinuxHardDisk
    {
        public string Filesystem { get; set; }

        public string Size { get; set; }

        public string Used { get; set; }

        public string Available { get; set; }

        public string Percentage { get; set; }

        public string MountedOn { get; set; }
    }
}
