namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Permissions of the role model (Permission.PermissionId) that the schema upgrade hands to the roles: the
    /// BitLocker, LAPS and MTPM pages and their parts.
    /// </summary>
    public enum PermissionType
    {
        DisplayBitLockerTab = 1,
        ViewBitlockerCertificate = 2,
        EditBitlockerCertificate = 3,
        ViewBitlockerpupserttime = 4,
        DisplayFetchBitlockerTab = 5,
        DisplayExpiredCertificateTab = 6,
        DisplayArchivedCertificateTab = 7,
        DisplaylicensedexpiredCertificateTab = 8,
        BitLockerPageUpsertDateColumn = 9,
        MTPMPageUpsertDateColumn = 10,
        LAPSPageUpsertDateColumn = 11,
        CertificateExpiredGroupByConlumn = 12,
        DisplayFailedSecureBootTab = 13,
        DisplayWinRmFailedSecureBootTab = 14,
        LAPSPage = 15,
        LAPSViewExportOptions = 16,
        LAPSViewSelfServicePasswordManagement = 17,
        LAPSViewHideLapsPassword = 18,
        LAPSViewCopyLapsPassword = 19,
        BitlockerReport = 20,
        BitlockerReportRestorPermission = 21,
        MTPM = 22,
        MTPMViewCertificate = 23,
        MTPMEditCertificate = 24
    }
}
