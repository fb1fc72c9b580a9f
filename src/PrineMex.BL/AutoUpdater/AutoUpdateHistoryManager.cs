using System;
using System.Text;
using Newtonsoft.Json;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IDL.AutoUpdater;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;

namespace PrineMex.BL.AutoUpdater
{
    /// <summary>
    /// Records the outcome of an installed auto-update, as the updater leaves it in its result file
    /// ({"Version": ..., "PreviousVersion": ..., "Status": ..., "Message": ...}).
    /// </summary>
    public class AutoUpdateHistoryManager : IAutoUpdateHistoryManager
    {
        private readonly IAutoUpdateHistoryRepository _autoUpdateHistoryRepository;
        private readonly IAutoUpdateRepository _autoUpdateRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;

        public AutoUpdateHistoryManager(IAutoUpdateHistoryRepository autoUpdateHistoryRepository, IAutoUpdateRepository autoUpdateRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
        {
            _autoUpdateHistoryRepository = autoUpdateHistoryRepository ?? throw new ArgumentNullException(nameof(autoUpdateHistoryRepository));
            _autoUpdateRepository = autoUpdateRepository ?? throw new ArgumentNullException(nameof(autoUpdateRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Null when the result names no version stored in the database.
        /// </summary>
        public AutoUpdateHistory CreateAndSaveAutoUpdateHistoryEntry(string json, string scanServerName, string osBuildNumber)
        {
            var result = JsonConvert.DeserializeObject<AutoUpdateResult>(json);
            if (string.IsNullOrEmpty(result?.Version))
                return null;

            using (var context = _dbContextFactory.Create())
            {
                var autoUpdate = _autoUpdateRepository.FindByVersion(result.Version, false, context);
                if (autoUpdate == null)
                    return null;

                var history = new AutoUpdateHistory
                {
                    InstallationDate = _dateTimeService.GetDatabaseDateTime(),
                    Status = result.Status,
                    ScanServerName = scanServerName,
                    Description = autoUpdate.Description,
                    Version = autoUpdate.VersionInternal,
                    PreviousVersion = result.PreviousVersion,
                    OsBuildNumber = osBuildNumber,
                    InstallationFeedbackMessage = string.IsNullOrEmpty(result.Message) ? null : Encoding.UTF8.GetBytes(result.Message),
                    IsSentToApi = false
                };
                return _autoUpdateHistoryRepository.AddAndSave(history, context);
            }
        }

        private class AutoUpdateResult
        {
            public string Version { get; set; }

            public string PreviousVersion { get; set; }

            public AutoUpdateStatus Status { get; set; }

            public string Message { get; set; }
        }
    }
}
