namespace LS.Enums
{
    /// <summary>
    /// Entries of the web console's application cache (CacheController); the name is the cache key.
    /// </summary>
    public enum CacheItem
    {
        AllAssets = 0,
        ApplicationToken = 1,
        CACHE_LICENSE = 2,
        CurrentLicense = 3,
        CurrentTotalAssets = 4,
        CurrentlyScanning = 5,
        DocumentationTemplateBuilderPageLoading = 6,
        HELPDESK_TICKETTYPETRANSLATIONCOLORNAME = 7,
        HelpdeskState = 8,
        HelpdeskTeam = 9,
        HelpdeskType = 10,
        Languages = 11,
        LastFailureTime = 12,
        License = 18,
        LicenseDetails = 13,
        LicenseInfo = 14,
        LogLockObject = 15,
        NoAccessOnSessionSessionList = 16,
        PageLoading = 17,
        Permissions = 19,
        PollerQueue = 20,
        ReportsResetRequired = 21,
        Session = 22,
        SessionCount = 23,
        SessionIDToNoAccessOnSessionUsername = 24,
        Shortcuts = 25,
        TICKET_TYPE = 26,
        Testmode = 27,
        TicketPriority = 28,
        TicketState = 29,
        TicketTeam = 30,
        TicketType = 31,
        Ticketproperties = 32,
        Ticketstates = 33,
        UpdatingFrom = 34,
        UserLicense = 35,
        licence = 36,
        license = 37
    }
}
