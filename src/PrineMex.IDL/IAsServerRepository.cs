using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Toolkit;
using JetBrains.Annotations;
using PrineMex.Utilities.Data;
using EntityFramework.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// The asserver repository interface.
    /// </summary>
    public interface IAsServerRepository : IRepositoryBase<AsServer>, ILsGenericRepository<AsServer>, ILsRepository
    {
        /// <summary>
        /// Whether or not there is a server with the AssetRadar recognition enabled
        /// </summary>
        /// <returns>The result of the querying for the boolean value</returns>
        bool HasAnyServerAssetRecognitionEnabled([NotNull] IDbContext context);

        /// <summary>
        /// Gets the server by server name.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="context">The ralvorix db context.</param>
        AsServer GetAsServerByServerName([NotNull] string serverName, [NotNull] IDbContext context);

        /// <summary>
        /// Toggles the "assetradar_compatibility_mode" value for a specific server.
        /// </summary>
        /// <returns> True if we have to wait for the next scan for a server or false if the updated setting can be applied immediately</returns>
        bool ToggleAssetRadarCompatibility([NotNull] AsServer server, IDbContext context, DateTime? currentDateTime, bool enableCompatibility = true);

        /// <summary>
        /// Updates multiple config properties for a specific server.
        /// </summary>
        void UpdateMultipleConfigProperties([NotNull] AsServer server, Dictionary<string, object> properties, [NotNull] IDbContext context);

        /// <summary>
        /// Gets the total_scanned and scanned_last_30_days for given server by asserver name.
        /// </summary>
        /// <param name="serverData">Scan server data model</param>
        /// <param name="database">The database.</param>
        /// <param name="context">The ralvorix db context.</param>
        ScanServerData GetTotalScannedAndScannedLast30DaysByAsServerName(ScanServerData serverData, IDB database, [NotNull] IDbContext context);

        /// <summary>
        /// Gets the last scanned date and type of the given server.
        /// </summary>
        /// <param name="serverData">Scan server data model</param>
        /// <param name="database">The database.</param>
        /// <param name="context">The ralvorix db context.</param>
        ScanServerData GetScanServerLastScannedDateAndType(ScanServerData serverData, IDB database, [NotNull] IDbContext context);

        /// <summary>
        /// Returns the first server that has auto_update set to either auto_update_approved or manual_approved.
        /// </summary>
        /// <param name="context">The ralvorix db context.</param>
        /// <returns> The server instance</returns>
        AsServer GetAutoUpdateFetcherServer(IDbContext context = null);

        /// <summary>
        /// Toggles the isAutoUpdateInstalling value for a given Asserver.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="value">the value to be set</param>
        /// <param name="context">The ralvorix db context.</param>
        /// <returns> bool value to indicate whether the value was changed or not.</returns>
        bool ToggleIsAutoUpdateInstallingForServer(AsServer server, bool value, IDbContext context);

        /// <summary>
        /// Updates the auto_update_feedback value for a given Asserver instance.
        /// </summary>
        /// <param name="server">The Asserver instance.</param>
        /// <param name="feedbackMessage">The new value for auto_update_message</param>
        /// <param name="context">The ralvorix db context.</param>
        void UpdateAutoUpdateFeedbackMessage(AsServer server, string feedbackMessage, IDbContext context = null);
    }

}
