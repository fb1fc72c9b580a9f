using System;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    ///     Job that will occasionally reload and refresh the scanconfig.
    /// </summary>
    public class ConfigRefreshJob : JobDefinition
    {
        readonly IScanConfig _scanConfig;
        readonly IDB _db;
        readonly IDateTimeService _dateTimeService;

        /// <summary>
        ///     Constructor for ConfigRefreshJob.
        /// </summary>
        /// <param name="scanConfig">IScanConfig object for refreshing.</param>
        /// <param name="db">IDB to perform database queries to get db values.</param>
        /// <param name="dateTimeService">IDateTimeService to handle database times.</param>
        public ConfigRefreshJob(IScanConfig scanConfig, IDB db,
            IDateTimeService dateTimeService)
            : base(TimeSpan.FromSeconds(5))
        {
            // Runs every 5 seconds and also at startup, so the config is loaded before the first
            // interval passes.
            _scanConfig = scanConfig ??
                          throw new ArgumentNullException(nameof(scanConfig));
            _db = db ?? throw new ArgumentNullException(nameof(db));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            TriggerOnStartup = true;
        }

        /// <inheritdoc />
        public override void Execute(JobExecutionResultEventArgs e)
        {
            _scanConfig.Refresh(_db, _dateTimeService);
        }
    }
}
