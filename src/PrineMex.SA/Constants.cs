namespace PrineMex.SA
{
    /// <summary>
    /// Fixed texts of the service agents.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The line break of the scripts the agents send to remote shells.
        /// </summary>
        public const string NewLineString = "\n";

        /// <summary>
        /// Names of the performance counter instances that stand for all disks or all network
        /// cards together.
        /// </summary>
        public static class RsPerfScripts
        {
            public const string MetricNameDisk = "Total";

            public const string MetricNameNic = "Total";
        }
    }
}
