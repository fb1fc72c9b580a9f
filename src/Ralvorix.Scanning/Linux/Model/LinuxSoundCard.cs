namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// One sound card reported by a Linux agent.
    /// </summary>
    public class LinuxSoundCard
    {
        public string Card { get; set; }

        public string Parent { get; set; }

        public string Vendor { get; set; }
    }
}
