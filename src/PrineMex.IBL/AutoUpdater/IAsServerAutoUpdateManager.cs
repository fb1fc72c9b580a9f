using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;

namespace PrineMex.IBL.AutoUpdater {
    /// <summary>
    /// Auto-update status for each scan server.
    /// </summary>
    public interface IAsServerAutoUpdateManager {
        /// <summary>
        /// Takes no server name, unlike the other two methods.
        /// </summary>
        void AddOrUpdateAndSaveAutoUpdateForServer(AutoUpdate update, AutoUpdateStatus status);
        void UpdateAndSaveAutoUpdateForServer(AutoUpdate update, string serverName, AutoUpdateStatus status);
        void RemoveAndSaveAutoUpdateForServer(AutoUpdate update, string serverName);
        /// <summary>
        /// The update the server's latest entry is about; null when the server has none.
        /// </summary>
        AutoUpdate GetAutoUpdateForServer(EntityFramework.Toolkit.IDbContext context, string serverName);
    }
}
