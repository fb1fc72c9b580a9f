/*
 * Lists the scan progress states stored as integers in a queue record's ScanType column.
 */
namespace PrineMex.Status.Data.Database.Model
{
    public enum ScanProgressType
    {
        InQueue = 1,
        InProcess = 2,
        InIPQueue = 3,
        InIPProcess = 4,
        NoAction = 5,
        InInstallQueue = 6,
        InInstallProcess = 7,
    }
}
