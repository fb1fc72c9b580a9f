using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;
using System;
using System.Data;
using System.Data.SqlTypes;

namespace PrineMex.LECServiceAgent.BL.Jobs
{
    /// <summary>
    /// Sends the last scan updates since the last cloud sync.
    /// </summary>
    public class SendLastScanUpdatesJob : SendTableUpdatesBaseJob
    {
        #region Constructors

        /// <summary>
        /// Public constructor with injected dependencies.
        /// </summary>
        public SendLastScanUpdatesJob(ISystemLastCloudSyncDatesRepository systemLastCloudSyncDatesRepository,
            IDatabaseSqlRepository databaseSqlRepository,
            IDB db,
            IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService,
            IAssetJournalManager assetJournalManager)
            : base(TimeSpan.FromMinutes(10))
        {
            _systemLastCloudSyncDatesRepository = systemLastCloudSyncDatesRepository ?? throw new ArgumentNullException(nameof(systemLastCloudSyncDatesRepository));
            _databaseSqlRepository = databaseSqlRepository ?? throw new ArgumentNullException(nameof(databaseSqlRepository));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _assetJournalManager = assetJournalManager ?? throw new ArgumentNullException(nameof(assetJournalManager));
        }

        #endregion

        #region Base (Abstract) Class Members

        /// <summary>
        /// Sends the last scan updates since the last cloud sync date and stores the new sync date.
        /// </summary>
        public override void ExecuteJob()
        {
            if (!_assetJournalManager.IsEnabled)
            {
                return;
            }

            try
            {
                // The connection is created first and passed to the factory, so the raw SQL and
                // the EF context share one connection.
                using (IDbConnection connection = _db.NewDbConnection())
                {
                    using (var context = _dbContextFactory.Create(connection))
                    {
                        connection.Open();

                        // The statement is built once for each job instance and reused; the filter
                        // suffix is appended to the generated statement.
                        if (string.IsNullOrWhiteSpace(_sendUpdatesSql))
                        {
                            _sendUpdatesSql = GetSql(_databaseSqlRepository, _db, "LastScanTableName") + " LastScanUpdatesFilter";
                        }

                        // The result is used without a null check, so a sync-dates row must
                        // already exist or this throws and is only logged.
                        SystemLastCloudSyncDates lastCloudSyncDates = _systemLastCloudSyncDatesRepository.FirstOrDefault(context);

                        // With no earlier sync, SqlDateTime.MinValue is used as the lower bound,
                        // so the first run covers all rows.
                        SqlDateTime previousSyncDate = lastCloudSyncDates.LastScanSyncDate.HasValue
                                                           ? (SqlDateTime)lastCloudSyncDates.LastScanSyncDate.Value
                                                           : SqlDateTime.MinValue;

                        // The new sync date is set before the send, and the same value is both the
                        // upper bound of this run and the lower bound of the next, so there are no
                        // gaps between runs.
                        lastCloudSyncDates.LastScanSyncDate = _dateTimeService.GetDatabaseDateTime();

                        _db.ExecuteNonQuery(connection, _sendUpdatesSql, new IDbDataParameter[]
                        {
                            _db.NewDBParameter("@PreviousSyncDate", previousSyncDate),
                            _db.NewDBParameter("@CurrentSyncDate", lastCloudSyncDates.LastScanSyncDate.Value)
                        });

                        // The date is saved only after the statement succeeds, so a failed send is
                        // retried from the same previous date.
                        _systemLastCloudSyncDatesRepository.UpdateAndSave(lastCloudSyncDates, context);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.LecBL, LogLevel.Error, ex, @"Error sending the last scan updates.");
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Represents a system last cloud sync dates repository providing a implementation of the <see cref="ISystemLastCloudSyncDatesRepository"/> interface.
        /// </summary>
        private readonly ISystemLastCloudSyncDatesRepository _systemLastCloudSyncDatesRepository;

        /// <summary>
        /// Represents a database SQL repository providing a implementation of the <see cref="IDatabaseSqlRepository"/> interface.
        /// </summary>
        private readonly IDatabaseSqlRepository _databaseSqlRepository;

        /// <summary>
        /// Represents a database providing a implementation of the <see cref="IDB"/> interface.
        /// </summary>
        private readonly IDB _db;

        /// <summary>
        /// Represents a Db context factory providing a implementation of the <see cref="IDbContextFactory"/> interface.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;

        /// <summary>
        /// Represents a DateTime service providing a implementation of the <see cref="IDateTimeService"/> interface.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// Represents a asset journal manager providing a implementation of the <see cref="IAssetJournalManager"/> interface.
        /// </summary>
        private readonly IAssetJournalManager _assetJournalManager;

        /// <summary>
        /// Represents the cached SQL statement that sends the updates.
        /// </summary>
        private string _sendUpdatesSql;

        #endregion
    }
}
