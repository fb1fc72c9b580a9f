/*
 * Reads and updates scan server records. Lookups and flag changes use the repository base's sets
 * and UpdateAndSave; each mutator first writes onto the passed server object, then saves it and
 * returns the value read back from the saved entity. Two methods instead run SQL on a new
 * connection from the IDB and copy counts and last-scan data into the ScanServerData they were
 * given, returning that same object. A null server or a blank server name makes the mutators skip
 * saving.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public class AsServerRepository : RepositoryBase<AsServer>,
        IAsServerRepository
    {

        public AsServerRepository(
            IDbContextFactory dbContextFactory)
            : base(dbContextFactory) { }


        /// <summary>
        /// Queries the passed context's set directly and returns true when at least one server has
        /// asset recognition switched on.
        /// </summary>
        public bool HasAnyServerAssetRecognitionEnabled(IDbContext context)
        {
            return context.Set<AsServer>()
                .Any(s => s.EnableAssetRecognition == true);
        }

        public AsServer GetAsServerByServerName(string servername, IDbContext context)
        {
            // A null or blank name returns null without touching the database.
            if (string.IsNullOrWhiteSpace(servername))
            {
                return null;
            }
            // Both sides are lowercased so the match ignores case; for example, input SRV01 finds
            // a stored srv01. If several names match, the first returned row wins.
            var serverNameToCompare = servername.ToLowerInvariant();
            using (var c = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(c.Context)
                  .FirstOrDefault(s => s.Servername.ToLower() == serverNameToCompare);
            }
        }

        /// <summary>
        /// A false result can mean either that the guard skipped the save or that compatibility was
        /// saved as disabled. A null currentDateTime clears the last-scanned time.
        /// </summary>
        public bool ToggleAssetRadarCompatibility(AsServer server, IDbContext context, DateTime? currentDateTime, bool enableCompatibility = true)
        {
            if (server == null || string.IsNullOrWhiteSpace(server.Servername))
            {
                return false;
            }
            server.IsAssetRadarCompatible = enableCompatibility;
            server.AssetRadarCompatibleLastScanned = currentDateTime;
            return UpdateAndSave(server, context).IsAssetRadarCompatible;
        }

        public void UpdateMultipleConfigProperties(AsServer server, Dictionary<string, object> properties,
            IDbContext context)
        {
            UpdateMultipleProperties(server, properties, context);
        }

        public ScanServerData GetTotalScannedAndScannedLast30DaysByAsServerName(ScanServerData serverData, IDB database, IDbContext context)
        {
            // Opens a connection of its own from the IDB's connection string rather than using the
            // passed context.
            using (IDbConnection connection = database.NewDbConnection(database.ConnectionString))
            {
                using (var command = database.NewDbCommand(Query.TotalScannedAndScannedLast30DaysByAsServerName.QueriesString.GetTotalScannedAssetsForAUniqueAsset, connection,
                    DB.Instance.NewDBParameter(Query.TotalScannedAndScannedLast30DaysByAsServerName.QueriesString.ServerName, serverData.ScanServerName)))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        // With no rows, the counts on serverData stay as they were.
                        if (!reader.HasRows)
                        {
                            return serverData;
                        }
                        // The first column is read as new assets in the last 30 days and the
                        // second as the total; if several rows come back, the last row's values
                        // stand.
                        while (reader.Read())
                        {
                            serverData.NewAssetsLast30Days = reader.GetInt32(0);
                            serverData.TotalScannedAssets = reader.GetInt32(1);
                        }
                    }
                }
            }

            return serverData;
        }

        public ScanServerData GetScanServerLastScannedDateAndType(ScanServerData serverData, IDB database, IDbContext context)
        {
            using (IDbConnection connection = database.NewDbConnection(database.ConnectionString))
            {
                using (var command = database.NewDbCommand(Query.TotalScannedAndScannedLast30DaysByAsServerName.QueriesString.GetScanServerLastScannedDateAndType, connection,
                    DB.Instance.NewDBParameter(Query.TotalScannedAndScannedLast30DaysByAsServerName.QueriesString.ServerName, serverData.ScanServerName)))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        var lastScannedDatesDictionary = new Dictionary<string, DateTime?>();
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Column 0 is a scan type name and column 1 its last scan time,
                                // null when absent; a repeated type name makes Add throw.
                                lastScannedDatesDictionary.Add(reader.GetString(0), reader.IsDBNull(1) ? (DateTime?) null : reader.GetDateTime(1));
                            }
                        }

                        // Max skips null dates and gives null when there are no rows or all dates
                        // are null.
                        serverData.LastScannedAt = lastScannedDatesDictionary.Max(lsd => lsd.Value);
                        // Aggregate keeps a when b has no date, so a null-dated type is not
                        // chosen over a dated one. For example, with A at 1 May and B at null,
                        // A's key is chosen. Count is checked first because Aggregate throws on
                        // an empty sequence.
                        serverData.LastScannedMessage = lastScannedDatesDictionary.Count != 0
                            ? lastScannedDatesDictionary.Aggregate((a, b) => !b.Value.HasValue || a.Value > b.Value ? a : b).Key
                            : null;
                    }
                }
            }

            return serverData;
        }

        /// <summary>
        /// Returns the first server flagged as the auto update fetcher, or null when none is.
        /// </summary>
        public AsServer GetAutoUpdateFetcherServer(IDbContext context)
        {
            using (var c = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(c.Context)
                  .FirstOrDefault(s => s.IsAutoUpdateFetcher);
            }
        }

        public bool ToggleIsAutoUpdateInstallingForServer(
            AsServer server,
            bool value,
            IDbContext context)
        {
            if (server == null || string.IsNullOrWhiteSpace(server.Servername))
            {
                return false;
            }
            server.IsAutoUpdateInstalling = value;
            // Returns the flag read from the saved entity; false also comes back when the guard
            // skips the save.
            return UpdateAndSave(server, context).IsAutoUpdateInstalling;
        }

        public void UpdateAutoUpdateFeedbackMessage(
            AsServer server,
            string feedbackMessage,
            IDbContext context)
        {
            // Nothing is saved for a null server or a blank server name, and the caller gets no
            // signal of it.
            if (server == null || string.IsNullOrWhiteSpace(server.Servername))
            {
                return;
            }
            server.AutoUpdateFeedbackMessage = feedbackMessage;
            UpdateAndSave(server, context);
        }
    }
}
