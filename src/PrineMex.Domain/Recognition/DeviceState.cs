namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// The state a device is reported to the recognition service with.
    /// </summary>
    public static class DeviceState
    {
        /// <summary>Seen as an asset in the last 14 days, or never an asset.</summary>
        public const string Active = "Active";

        public const string New = "New";
    }
}
