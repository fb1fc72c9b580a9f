namespace PrineMex.Linux
{
    /// <summary>
    /// One file system of a device scanned over SSH, as "df -k" shows it (sizes in KB).
    /// </summary>
    public class SSHHarddisk
    {
        public string Filesystem { get; set; }

        public long Size { get; set; }

        public long Used { get; set; }

        public long Available { get; set; }

        /// <summary>The percentage in use.</summary>
        public int UsePct { get; set; }

        public string MountedOn { get; set; }
    }
}
