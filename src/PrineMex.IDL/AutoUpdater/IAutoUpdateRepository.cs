/*
 * Declares persistence for AutoUpdate entries, each addressed by a version string: listing,
 * inserting, updating, marking valid, deleting and choosing a version to install. The interface
 * extends no repository base, so these members are its whole contract.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.AutoUpdater;
using System.Collections.Generic;


namespace PrineMex.IDL.AutoUpdater
{
    public interface IAutoUpdateRepository
    {
        /// <summary>
        /// The context parameter defaults to null here and in UpdateVersion, so either method can
        /// be called without passing one.
        /// </summary>
        IList<AutoUpdate> GetAllVersions(IDbContext context = null);

        AutoUpdate FindByVersion(string version, bool includeZipFile, IDbContext context);

        AutoUpdate InsertNewVersion(AutoUpdate autoUpdate, IDbContext context);

        AutoUpdate UpdateVersion(AutoUpdate autoUpdate, IDbContext context = null);

        int SetVersionValid(string version, IDbContext context);

        int DeleteVersion(string version, IDbContext context);

        AutoUpdate GetVersionToInstall(bool isFetcherServer, IDbContext context);

        void RemoveAllEntriesAndSave(IDbContext context);

        bool IsZipFileEmpty(string version, IDbContext context);
        /// <summary>
        /// The update waiting to be downloaded to the server (its server entry is PendingDownloadToServer); null when none is.
        /// </summary>
        AutoUpdate GetPendingAutoUpdateForService(string serverName, IDbContext context);
    }
}
