namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// The kind of a service error row (TscanningErrorsService.errorType).
    /// </summary>
    public enum ScanningErrorType
    {
        empty = 0,
        Info,
        Information,
        Warning,
        Error,
        ERROR,
        ActiveDirectory,
        ADMappings,
        Active_Scanning,
        Ldap_Search,
        Scan_Scheduled_User,
        ScanTargetCommunicationFailure,
        EnqueueScheduledAdsiPath,
        AdScanNoPotentialCredentials,
        O365ScanScriptError,
        O365LoginError,
        lstrigger
    }
}
