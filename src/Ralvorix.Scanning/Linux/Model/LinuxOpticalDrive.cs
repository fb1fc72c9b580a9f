namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// One optical drive reported by a Linux agent.
    /// </summary>
    public class LinuxOpticalDrive
    {
        public string Path { get; set; }

        public string Bus { get; set; }

        public string Mount { get; set; }

        public string Product { get; set; }

        public string Vendor { get; set; }
    }
}
