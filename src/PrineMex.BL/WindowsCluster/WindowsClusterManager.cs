namespace PrineMex.BL.WindowsCluster
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EntityFramework.Toolkit;

    using PrineMex.Domain.WindowsCluster;
    using PrineMex.DL.Toolkit;
    using PrineMex.IBL.WindowsCluster;
    using PrineMex.IDL;
    using PrineMex.IDL.Toolkit;
    using PrineMex.IDL.WindowsCluster;
    using PrineMex.Utilities.ELinq;
    using PrineMex.Utilities.Logging;
    using PrineMex.Utilities.Strings;

    /// <summary>
    /// The Windows Cluster Manager.
    /// </summary>
    public class WindowsClusterManager : IWindowsClusterManager
    {
        /// <summary>
        /// The windows cluster repository
        /// </summary>
        private readonly IWindowsClusterRepository windowsClusterRepository;

        /// <summary>
        /// The database context factory
        /// </summary>
        private readonly IDbContextFactory dbContextFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsClusterManager" /> class.
        /// </summary>
        /// <param name="windowsClusterRepository">The windows cluster repository.</param>
        /// <param name="dbContextFactory">The database context factory.</param>
        /// <exception cref="System.ArgumentNullException">
        /// </exception>
        public WindowsClusterManager(
            IWindowsClusterRepository windowsClusterRepository, IDbContextFactory dbContextFactory)
        {
            // Both dependencies are required. A null one fails at construction rather than on
            // first use.
            this.windowsClusterRepository = windowsClusterRepository ?? throw new ArgumentNullException(nameof(windowsClusterRepository));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        }

        /// <summary>
        /// Gets the Windows cluster by FQDN.
        /// </summary>
        /// <param name="fqdn">The FQDN.</param>
        /// <param name="context">The context.</param>
        /// <returns>The Windows Cluster</returns>
        public WindowsCluster GetWindowsClusterByFqdn(string fqdn, IDbContext context)
        {
            return this.windowsClusterRepository.GetWindowsClusterByFQDN(fqdn, context);
        }

        /// <summary>
        /// Gets a list of all windows clusters.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>
        /// List of windows clusters
        /// </returns>
        public List<WindowsCluster> GetAll(IDbContext context)
        {
            // ToList materializes the query, so the caller gets a list that is independent of
            // later query execution.
            return this.windowsClusterRepository.GetAll(context).ToList();
        }

        /// <summary>
        ///  Remove and Save.
        /// </summary>
        /// <param name="windowsCluster">The windows cluster.</param>
        /// <param name="context">The context.</param>
        public void Remove(WindowsCluster windowsCluster, IDbContext context)
        {
            this.windowsClusterRepository.RemoveAndSave(windowsCluster, context);
        }

        /// <summary>
        /// Remove and save.
        /// </summary>
        /// <param name="windowsCluster">The windows cluster.</param>
        /// <param name="context">The context.</param>
        public void RemoveAndSave(WindowsCluster windowsCluster, IDbContext context)
        {
            this.windowsClusterRepository.RemoveAndSave(windowsCluster, context);
        }

        /// <summary>
        /// Adds or updates windows cluster and then save.
        /// </summary>
        /// <param name="windowsCluster">The windows cluster.</param>
        /// <param name="context">The context.</param>
        public void AddOrUpdateAndSave(WindowsCluster windowsCluster, IDbContext context)
        {
            using var contextManager = new ContextManager(this.dbContextFactory, context);

            // A failed add or update is logged at verbose level and rethrown to the caller.
            try
            {
                this.windowsClusterRepository.AddOrUpdateAndSave(windowsCluster, contextManager.Context);
            }
            catch (Exception ex)
            {
                // The null-conditional operators let the message be built even when windowsCluster
                // is null.
                string message = "Failed to add or update windows cluster -> " + ex.Message + "; " + "Serial Id -> " + windowsCluster?.Fqdn + ";" + " Model Name -> " + windowsCluster?.Name + ";" + " Part Number -> " + windowsCluster?.IpAddress;
                Logging.LogSection(LogSection.WindowsCluster, LogLevel.Verbose, message);
                throw;
            }

            // This runs only when the add or update succeeded.
            contextManager.SaveChanges();
        }
    }
}
