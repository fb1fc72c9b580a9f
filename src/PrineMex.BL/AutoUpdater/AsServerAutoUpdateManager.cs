using System;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IDL.AutoUpdater;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;

namespace PrineMex.BL.AutoUpdater
{
    /// <summary>
    /// Keeps one tsysASServerAutoUpdate row per scan server and update version with its status.
    /// </summary>
    public class AsServerAutoUpdateManager : IAsServerAutoUpdateManager
    {
        private readonly IAsServerAutoUpdateRepository _asServerAutoUpdateRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        private readonly IScanConfig _scanConfig;

        public AsServerAutoUpdateManager(IAsServerAutoUpdateRepository asServerAutoUpdateRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, IScanConfig scanConfig)
        {
            _asServerAutoUpdateRepository = asServerAutoUpdateRepository ?? throw new ArgumentNullException(nameof(asServerAutoUpdateRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// For this scan server.
        /// </summary>
        public void AddOrUpdateAndSaveAutoUpdateForServer(AutoUpdate update, AutoUpdateStatus status)
        {
            UpdateAndSaveAutoUpdateForServer(update, _scanConfig.ThisServer, status);
        }

        public void UpdateAndSaveAutoUpdateForServer(AutoUpdate update, string serverName, AutoUpdateStatus status)
        {
            if (update == null)
                return;

            using (var context = _dbContextFactory.Create())
            {
                var row = _asServerAutoUpdateRepository.FirstOrDefault(a => a.ScanServerName == serverName && a.AutoUpdateId == update.Id, context)
                          ?? new AsServerAutoUpdate { ScanServerName = serverName, AutoUpdateId = update.Id };
                row.Status = (int)status;
                row.InstallationDate = _dateTimeService.GetDatabaseDateTime();
                _asServerAutoUpdateRepository.AddOrUpdateAndSave(row, context);
            }
        }

        public void RemoveAndSaveAutoUpdateForServer(AutoUpdate update, string serverName)
        {
            if (update == null)
                return;

            using (var context = _dbContextFactory.Create())
            {
                var rows = _asServerAutoUpdateRepository.FindBy(a => a.ScanServerName == serverName && a.AutoUpdateId == update.Id, context);
                _asServerAutoUpdateRepository.RemoveAndSaveMultiple(rows, context);
            }
        }

        /// <summary>
        /// The update whose status was recorded last for the server; null when none was.
        /// </summary>
        public AutoUpdate GetAutoUpdateForServer(IDbContext context, string serverName)
        {
            var row = _asServerAutoUpdateRepository.GetDbSet(context)
                .Where(a => a.ScanServerName == serverName)
                .OrderByDescending(a => a.InstallationDate)
                .ThenByDescending(a => a.Id)
                .FirstOrDefault();
            return row == null ? null : context.Set<AutoUpdate>().FirstOrDefault(u => u.Id == row.AutoUpdateId);
        }
    }
}
