namespace PrineMex.Utilities.ApplicationSettings
{
    /// <summary>
    /// Names of the appSettings of the recognition queue.
    /// </summary>
    public static class Queue
    {
        /// <summary>After how many days a device is queued again for recognition.</summary>
        public const string QueueExpiryDays = "QueueExpiryDays";

        /// <summary>How often, in seconds, the devices of a new installation are sent for recognition.</summary>
        public const string NewInstallIntervalInSeconds = "NewInstallIntervalInSeconds";
    }
}
