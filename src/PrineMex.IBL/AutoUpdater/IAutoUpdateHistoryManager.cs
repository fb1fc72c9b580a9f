/*
 * Creates and saves one auto-update history entry from JSON text, a scan server name and an OS
 * build number, and returns it.
 */
using PrineMex.Domain.AutoUpdater;

namespace PrineMex.IBL.AutoUpdater {
    public interface IAutoUpdateHistoryManager {
        AutoUpdateHistory CreateAndSaveAutoUpdateHistoryEntry(string json, string scanServerName, string osBuildNumber);
    }
}
