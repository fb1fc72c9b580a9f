/*
 * Records, once per server, whether the service meets two cloud prerequisites: TLS 1.2 enabled in
 * the registry and internet access to a fixed set of URLs. Every minute it looks up this server's
 * check row by case-insensitive name. If the row exists and either result is still -1, both checks
 * run, their statuses are stored as integers and the row is saved. Once both columns hold a
 * result, later runs only do the lookup. When there is no row for the server, nothing happens.
 */
using System;
using System.Linq;
using PrineMex.BL.Helper;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.IBL.Helper;
using PrineMex.IDL.Lec;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using LoggingCategory = PrineMex.Utilities.Logging.LoggingCategory;
using LoggingSubCategory = PrineMex.Utilities.Logging.LoggingSubCategory;

namespace PrineMex.BL.Jobs
{
    public class CloudPrerequisitesJob : JobDefinition
    {
        /// <summary>
        ///     We need to test multiple url's if a domain is on the black list checklist the request wil be forbidden.
        /// </summary>
        readonly string[] _servicesInternetAccessUrLs =
        {
            @"https://l2.ralvorix.com/license/appversion?darkTheme=1",
            @"https://l2.ralvorix.com/license/appversion?darkTheme=0",
            @"https://myralvorix.ralvorix.com",
            @"https://api.ralvorix.com"
        };

        readonly IDbContextFactory _dbContextFactory;
        readonly ICloudPrerequisitesCheckRepository _cloudPrerequisitesCheckRepository;
        private readonly IScanConfig _scanConfig;
        private readonly IRegistryManager _registry;

        public CloudPrerequisitesJob(IDbContextFactory dbContextFactory,
            ICloudPrerequisitesCheckRepository cloudPrerequisitesCheckRepository,
            IScanConfig scanConfig)
            : base(TimeSpan.FromMinutes(1), null, true)
        {
            _dbContextFactory = dbContextFactory;
            _cloudPrerequisitesCheckRepository = cloudPrerequisitesCheckRepository;
            _scanConfig = scanConfig;
            // The registry reader is created here rather than injected, unlike the other
            // dependencies.
            _registry = new Registry.RegistryManager();
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // The context is disposed in finally whatever happens; exceptions from the checks are
            // not caught here and leave the row unsaved.
            var contextManager = new DL.Toolkit.ContextManager(_dbContextFactory,
                null, null, 44, LoggingCategory.ScanningQueries,
                    LoggingSubCategory.Default);
            try
            {
                var hostname = _scanConfig.ThisServer;

                var cloudPrerequisitesCheckTable =
                    _cloudPrerequisitesCheckRepository
                    .FirstOrDefault(a =>
                        a.ServerName.Equals(hostname,
                            StringComparison.InvariantCultureIgnoreCase),
                        contextManager.Context);

                // Both checks rerun even when only one column is still -1, overwriting the result
                // already stored in the other.
                if (cloudPrerequisitesCheckTable != null &&
                    !HasBeenChecked(cloudPrerequisitesCheckTable))
                {
                    Logging.LogSection(LogSection.Cloud_Prerequisite_Job, LogLevel.Information,
                        $@"Cloud Prerequisites Job Started");
                    cloudPrerequisitesCheckTable.HasServiceTls1Dot2 = (int)CheckServiceTls1Dot2();
                    LogResult(@"HasServiceTls1Dot2", cloudPrerequisitesCheckTable.HasServiceTls1Dot2);

                    Logging.LogSection(LogSection.Cloud_Prerequisite_Job, LogLevel.Information,
                        $@"Checking if the service has internet access");
                    cloudPrerequisitesCheckTable.HasServiceInternetAccess = (int)CheckServiceHasInternetAccess();
                    LogResult(@"HasServiceInternetAccess", cloudPrerequisitesCheckTable.HasServiceInternetAccess);

                    _cloudPrerequisitesCheckRepository.UpdateAndSave(cloudPrerequisitesCheckTable, contextManager.Context);
                }
            }
            finally
            {
                contextManager.Dispose();
            }
        }

        /// <summary>
        /// A value of -1 marks a check that has not run. Example: internet access 1 and TLS -1
        /// returns false, so the next run performs both checks again.
        /// </summary>
        bool HasBeenChecked(CloudPrerequisitesCheck cloudPrerequisitesCheckTable)
        {
            if (cloudPrerequisitesCheckTable.HasServiceInternetAccess.Equals(-1))
                return false;

            if (cloudPrerequisitesCheckTable.HasServiceTls1Dot2.Equals(-1))
                return false;

            return true;
        }

        /// <summary>
        /// Reads the TLS key detail through the registry manager and maps true to Ok and false to
        /// NotOk.
        /// </summary>
        PrerequisiteResultStatus CheckServiceTls1Dot2()
        {
            var isTls12Enabled = _registry.GetTlsResult(
                TlsRegistryKeyDetail.SubKeypath64BitTlsTwoDot0
            );

            if (isTls12Enabled)
                return PrerequisiteResultStatus.Ok;

            return PrerequisiteResultStatus.NotOk;
        }

        /// <summary>
        /// The whole URL list, log section, level and message go to the shared helper, whose single
        /// boolean becomes NotOk when false and Ok when true.
        /// </summary>
        PrerequisiteResultStatus CheckServiceHasInternetAccess()
        {
            var hasInternetAccess =
                InternetAccessHelper.ServiceHasInternetAccess(_servicesInternetAccessUrLs, LogSection.Cloud_Prerequisite_Job, LogLevel.Information, @"Checking if the service has internet access");
            return !hasInternetAccess
                ? PrerequisiteResultStatus.NotOk
                : PrerequisiteResultStatus.Ok;
        }

        /// <summary>
        /// Logs the status as the integer stored in the row, after the enum cast.
        /// </summary>
        void LogResult(string prerequisite, int result)
        {
            Logging.LogSection(LogSection.Cloud_Prerequisite_Job, LogLevel.Information, 
                $@"Prerequisite: {prerequisite} has result {result}");
        }

        void LogResult(string hostname, string DateTimeString)
        {
            Logging.LogSection(LogSection.Cloud_Prerequisite_Job, LogLevel.Information, @"Registering datetime for server " + hostname + @" as: " + DateTimeString);
        }
    }
}
