namespace PrineMex.BL.AutoUpdater
{
    /// <summary>
    /// The scan server settings (AsServer properties) the update jobs write through UpdateMultipleConfigProperties.
    /// </summary>
    internal static class ServerConfigKeys
    {
        /// <summary>The update is started (by a user, or by the service for a due update).</summary>
        public const string SYS_AUTOUPDATE_TRIGGERED_BY_USER = "IsAutoUpdateTriggeredByUser";

        /// <summary>A user approved the pending update; the same flag that starts it.</summary>
        public const string SYS_AUTOUPDATE_APPROVED = "IsAutoUpdateTriggeredByUser";

        public const string SYS_AUTOUPDATE_IN_PROGRESS = "IsAutoUpdateInstalling";

        /// <summary>The version the service last ran with; cleared so the restarted service writes its own.</summary>
        public const string SYS_LAST_ACTIVE_COLLECTOR_SERVICE_VERSION = "Version";
    }
}
