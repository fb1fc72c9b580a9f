namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// One network volume reported by a Mac agent; the yes/no texts are kept as reported.
    /// </summary>
    public class MacNetworkVolume
    {
        public string Name { get; set; }

        public string AutoMounted { get; set; }

        public string Fsmtnonname { get; set; }

        public string Fstypename { get; set; }

        public string mntfromname { get; set; }
    }
}
