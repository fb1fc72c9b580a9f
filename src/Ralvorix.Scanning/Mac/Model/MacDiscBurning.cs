namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// One disc burner reported by a Mac agent.
    /// </summary>
    public class MacDiscBurning
    {
        public string Name { get; set; }

        public string Firmware { get; set; }

        public string Interconnect { get; set; }

        public string Cache { get; set; }

        public string BurnSupport { get; set; }

        public string BurnUnderrunProt { get; set; }

        public string CDWrite { get; set; }

        public string DVDWrite { get; set; }

        public string ReadDVD { get; set; }

        public string Media { get; set; }

        public string WriteStrategies { get; set; }
    }
}
