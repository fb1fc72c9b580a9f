namespace PrineMex.Domain.AirWatch.Dto
{
    /// <summary>
    /// The mobile country codes of a device's SIM and of its current network.
    /// </summary>
    public class DeviceMcc
    {
        public int? SIMMCC { get; set; }

        public int? CurrentMCC { get; set; }
    }
}
