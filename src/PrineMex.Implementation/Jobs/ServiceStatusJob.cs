/*
 * Writes this server's service status and processed count to the database on each run, every 60
 * seconds. Every 61st run, about once an hour, it also checks the tracked scanning threads and
 * logs a database error for each one that started more than two hours earlier.
 */
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using System;
using System.Diagnostics;

namespace PrineMex.Jobs
{
    public class ServiceStatusJob : JobDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDB db;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IScanConfig scanConfig;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IThreadListManager threadListManager;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ISqlRepository sqlRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Counts runs since the last thread check. Because it is reset only after it passes 60,
        /// the check runs on every 61st call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int delayCount;

        public ServiceStatusJob(IDB db, IScanConfig scanConfig, IThreadListManager threadListManager, ISqlRepository sqlRepository, IDateTimeService dateTimeService)
            : base(TimeSpan.FromSeconds(60.0))
        {
            this.db = db ?? throw new ArgumentNullException("db");
            this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            this.threadListManager = threadListManager ?? throw new ArgumentNullException("threadListManager");
            this.sqlRepository = sqlRepository ?? throw new ArgumentNullException("sqlRepository");
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            delayCount = 0;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            DbLog();
            delayCount++;
            if (delayCount > 60)
            {
                delayCount = 0;
                WarnLongRunningThreads();
            }
        }

        /// <summary>
        /// Holds the thread-list lock for the whole pass and reads database time for each entry; a
        /// thread started at 09:00 is reported once that time is after 11:00.
        /// </summary>
        public void WarnLongRunningThreads()
        {
            lock (threadListManager.LockMyThreadList)
            {
                try
                {
                    for (int i = threadListManager.MyThreadList.Count - 1; i >= 0; i--)
                    {
                        if (threadListManager.MyThreadList[i].Starttime < dateTimeService.GetDatabaseDateTime().AddMinutes(-120.0))
                        {
                            DbLogging.LogToDB(ScanningErrorType.ERROR, MyStrings.LCase(threadListManager.MyThreadList[i].TheThread.Name + " scanning takes longer than 2 hours, repair wmi on this machine!"), ServiceStarter.ScanConfig.ThisServer);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged at debug level and swallowed, so the status write on the
                    // next run is not affected.
                    Logging.DBG(ex, "Error during warn long running threads");
                }
            }
        }

        private void DbLog()
        {
            sqlRepository.WriteServiceStatus(db, scanConfig.ThisServer, scanConfig.TotalProcessed);
        }
    }
}
