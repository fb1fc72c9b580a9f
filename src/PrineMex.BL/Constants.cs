namespace PrineMex.BL
{
    /// <summary>
    /// Names and markers the business layer shares.
    /// </summary>
    internal static class Constants
    {
        /// <summary>The site suffix of the AssetUnique of an asset known by its IP address alone ("IP\1").</summary>
        public const string MD5_KEY = "\\1";

        /// <summary>The file name the contexts of the scanning managers are logged under.</summary>
        public const string ConnStr = "PrineMex.BL";

        /// <summary>The MAC address recognition stores for a device whose MAC it could not learn.</summary>
        public const string UnknownDeviceMacAddress = "FF:FF:FF:FF:FF:FF";

        public const string UnknownDeviceMacAddressLowerCase = "ff:ff:ff:ff:ff:ff";

        /// <summary>The AsServer properties the auto-update job writes back (names of AsServer's properties).</summary>
        public const string TS_ASSERVER_TRIGGERAUTOUPDATEJOBS = "TriggerAutoUpdateJobs";

        public const string TS_ASSERVER_ISCHECKFORUPDATESTRIGGEREDBYUSER = "IsCheckForUpdatesTriggeredByUser";

        public const string TS_ASSERVER_ISFETCHERCHECKINGFORUPDATES = "IsFetcherCheckingForUpdates";

        public const string TS_ASSERVER_AUTOUPDATEFEEDBACKMESSAGE = "AutoUpdateFeedbackMessage";

        public static class Variables
        {
            /// <summary>The Azure scanning filter that stands for every subscription of the tenant.</summary>
            public const string ALL_SUBSCRIPTIONS = "*";
        }
    }
}
