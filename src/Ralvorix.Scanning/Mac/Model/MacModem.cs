namespace Ralvorix.Scanning.Mac.Model
{
    /// <summary>
    /// One modem reported by a Mac agent.
    /// </summary>
    public class MacModem
    {
        public string Model { get; set; }

        public string HwVersion { get; set; }

        public string InterfaceType { get; set; }

        public string Modulation { get; set; }

        public string CountryInfo { get; set; }

        public string DriverInfo { get; set; }
    }
}
