/*
 * Job that scans AirWatch targets flagged for scanning. It is created with a ten-second TimeSpan
 * passed to JobDefinition. Execute waits once for the first run, then requires a license, a
 * cleared continueFlag, a registered current server and feature access before calling Scan. Scan
 * tries each target's credentials in turn until one yields organization groups or the API check
 * fails. It saves the groups and logs each device's asset in scan history. It then stamps
 * LastScanned, clears ScanNow, saves the target and refreshes the target cache.
 */
using PrineMex.BL;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.AirWatch;
using PrineMex.IBL.Helper;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace PrineMex.Jobs
{
  public class AirWatchScanningJob : JobDefinition
  {
    #region Statics/Constants

    #endregion

    #region Variables

    private readonly IFirstRunHelper firstRunHelper;
    private readonly IScanConfig scanConfiguration;

    private bool continueFlag;
    private bool licenseLogged;
    private bool firstRunCompleted = false;
    private readonly IAirWatchManager airWatchManager;
    private readonly IAirWatchScanningTargetRepository airWatchScanningTargetRepository;
    private readonly IScanHistory scanHistory;
    private readonly IDateTimeService dateTimeService;
    private readonly IDbContextFactory dbContextFactory;

    #endregion

    #region Constructors

    public AirWatchScanningJob(
      IScanConfig scanConfiguration,
      IDbContextFactory dbContextFactory,
      IAirWatchManager airWatchManager,
      IAirWatchScanningTargetRepository airWatchScanningTargetRepository,
      IScanHistory scanHistory,
      IDateTimeService dateTimeService,
      IFirstRunHelper firstRunHelper)
      : base(System.TimeSpan.FromSeconds(10), null, true)
    {

      // Assert parameters
      this.firstRunHelper = firstRunHelper ?? throw new System.ArgumentNullException("firstRunHelper");
      this.scanConfiguration = scanConfiguration ?? throw new System.ArgumentNullException("scanConfiguration");
      this.dbContextFactory = dbContextFactory ?? throw new System.ArgumentNullException("dbContextFactory");
      this.airWatchManager = airWatchManager ?? throw new System.ArgumentNullException("airWatchManager");
      this.airWatchScanningTargetRepository = airWatchScanningTargetRepository ?? throw new System.ArgumentNullException("airWatchScanningTargetRepository");
      this.scanHistory = scanHistory ?? throw new System.ArgumentNullException("scanHistory");
      this.dateTimeService = dateTimeService ?? throw new System.ArgumentNullException("dateTimeService");
    }

    #endregion
    #region Public Methods

    public void Continue()
    {
      this.continueFlag = false;
    }
    public override void Execute(JobExecutionResultEventArgs e)
    {
      if (!firstRunCompleted)
      {
        // Blocks the job thread synchronously; firstRunCompleted makes this wait happen only once
        // per job instance.
        firstRunHelper.WaitForFirstRun().Wait();
        firstRunCompleted = true;
      }

      if (!scanConfiguration.LicenseCache.HasLicense)
      {
        Logging.LogOnce(LogSection.AirWatch, LogLevel.Debug, "AirWatch scanning: no license, no target is scanned");
        return;
      }

      // While continueFlag is set, Execute returns without scanning; Continue clears it.
      if (continueFlag)
      {
        return;
      }

      if (scanConfiguration.TsysAsServersCache.ThisServer == null)
      {
        return;
      }

      if (scanConfiguration.LicenseCache.License.HasAccessToFeatures())
      {
        // Resetting the flag whenever access is present means the skip message below is written
        // once for each stretch of missing access.
        licenseLogged = false;
        Scan();
      }
      else
      {
        if (!licenseLogged)
        {
          Logging.LogSection(LogSection.AirWatch_Scanning, LogLevel.Verbose, "Skipping AirWatch Scanning due to outdated unlimited asset license.");
          licenseLogged = true;
        }
      }
    }
    #endregion
    #region Private Methods

    private void Scan()
    {
      try
      {
        IList<AirWatchScanningTarget> airWatchTargets = scanConfiguration.AirWatchScanningTargetCache.CachedItems;

        if (airWatchTargets.IsNullOrEmpty() || airWatchTargets.Count == 0)
        {
          return;
        }

        // Only targets whose IsScanNow is true are scanned on this tick.
        airWatchTargets = airWatchTargets.Where(a => a.IsScanNow()).ToList();

        if (airWatchTargets.Count == 0)
        {
          return;
        }

        Logging.LogSection(LogSection.AirWatch_ScanningMainLoop, LogLevel.Verbose, "ScanningJob: Trigger AirWatch scanning");

        foreach (var target in airWatchTargets)
        {
          // Cleared first so an error from an earlier scan does not remain after a successful one.
          target.ErrorText = string.Empty;
          List<AirWatchOrganizationGroup> airWatchOrgGroups;

          // Null display names, usernames and passwords become empty strings; the secure password
          // and API key are converted to plain strings for the API calls.
          var credentials = scanConfiguration.CredentialManager.GetCredentialsForAirWatchTarget(target.Id).Select(a => new SystemCredential(a.DisplayName ?? string.Empty, a.Username ?? string.Empty, a.Password == null ? string.Empty : a.Password.SecureStringToString()) { ApiURL = a.ApiURL, ApiKey = a.ApiKey.SecureStringToString() }).ToList();

          if (credentials.IsNullOrEmpty())
          {
            target.ErrorText = "No credentials found";
            Logging.LogSection(LogSection.AirWatch_ScanningMainLoop, LogLevel.Warn, string.Format("No credentials found for scanning target '{0}'", target.Id));

          }
          else
          {
            Logging.LogSection(LogSection.AirWatch_ScanningMainLoop, LogLevel.Verbose, string.Format("{0} credential(s) found for scanning target '{1}'", credentials.Count, target.Id));

            CredentialCheckResult checkResult;

            bool foundNodes = false;
            string encoded;
            foreach (SystemCredential credential in credentials)
            {
              checkResult = airWatchManager.IsValidCredential(credential);

              switch (checkResult)
              {
                // Leaves the switch only; the check after the switch then stops trying further
                // credentials for this target.
                case CredentialCheckResult.Failed:
                  target.ErrorText = "Could not connect to the AirWatch API.";
                  break;
                // Success and UnexpectedStatus both go on to an actual scan attempt.
                case CredentialCheckResult.Success:
                case CredentialCheckResult.UnexpectedStatus:
                  {
                    try
                    {
                      // HTTP Basic credential value: for example, user "u" and password "p" give
                      // Base64 of "u:p", which is "dTpw".
                      encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(credential.Username + ":" + credential.Password));

                      airWatchOrgGroups = airWatchManager.ScanTarget(encoded, credential.ApiURL, credential.ApiKey);
                      if (airWatchOrgGroups.IsNullOrEmpty())
                      {
                        // This continue applies to the credential foreach, so the next credential
                        // is tried and the break check below is skipped.
                        continue;
                      }

                      using (var context = dbContextFactory.Create())
                      {
                        // The saved groups are used afterwards, and each device's Asset is logged
                        // through the same context.
                        airWatchOrgGroups = airWatchManager.SaveAirWatchOrganizationGroups(airWatchOrgGroups, context);
                        foreach (AirWatchOrganizationGroup orgGroup in airWatchOrgGroups)
                        {
                          foreach (AirWatchDevice device in orgGroup.AirWatchDevices)
                          {
                            var asset = device.Asset;
                            AddToScanHistory(asset, ScanMethod.Passive_AirWatch, context);
                          }
                        }
                      }

                      // Set only after saving and history logging finish, so a failure in between
                      // leaves the next credential to be tried.
                      foundNodes = true;
                    }
                    catch (AirWatchException)
                    {
                      // something went wrong, no valid credentials.
                    }
                    catch (System.Exception x)
                    {
                      // Other errors record their message; the loop still tries the remaining
                      // credentials, since foundNodes stays false.
                      target.ErrorText = x.Message;
                      Logging.LogSection(LogSection.AirWatch_ScanningMainLoop, LogLevel.Warn, x);
                    }

                    break;
                  }
              }

              if (foundNodes || checkResult == CredentialCheckResult.Failed)
              {
                break;
              }
            }

            // This generic message is used only when no more specific error was recorded.
            if (!foundNodes && string.IsNullOrWhiteSpace(target.ErrorText))
            {
              target.ErrorText = "No valid credentials found";
              Logging.LogSection(LogSection.AirWatch_ScanningMainLoop, LogLevel.Warn, string.Format("No valid or working credentials found for scanning target '{0}'", target.Id));

            }
          }
          // Runs for every target whatever the outcome, so ScanNow is cleared even after a failure
          // and the target is not retried on every tick.
          using (var context = new ContextManager(dbContextFactory))
          {
            target.LastScanned = dateTimeService.GetDatabaseDateTime();
            target.ScanNow = false;

            // Truncation to 500 characters: a 620-character message is saved as its first 500; a
            // null ErrorText is skipped by the ?. operator.
            if (target.ErrorText?.Length > 500)
            {
              target.ErrorText = target.ErrorText.Substring(0, 500);
            }

            airWatchScanningTargetRepository.UpdateAndSave(target, context.Context);
          }
        }
        // Refreshes the cache so the next Execute sees the updated LastScanned and ScanNow values.
        scanConfiguration.AirWatchScanningTargetCache.ForceUpdate();

        Logging.LogSection(LogSection.AirWatch_ScanningMainLoop, LogLevel.Verbose, "AirWatch scan completed.");
      }
      catch (System.Exception x)
      {
        // An exception that escapes per-target handling, for example while saving a target, skips
        // the remaining targets and the cache refresh, but the end message below is still logged.
        Logging.LogSection(LogSection.AirWatch_ScanningMainLoop, LogLevel.Warn, x);
      }

      Logging.LogSection(LogSection.AirWatch_ScanningMainLoop, LogLevel.Verbose, "ScanningJob: Ended AirWatch scanning");
    }

    private void AddToScanHistory(Asset a, ScanMethod scanMethod, EntityFramework.Toolkit.IDbContext context)
    {
      // LoggedOn takes the asset's Lasttried time, or the current database time when it is null.
      var result = new global::PrineMex.BaseClasses.Asset()
      {
        AssetID = a.Id.ToString(),
        ScanMethod = scanMethod,
        ScanMethodDescription = "AirWatch",
        LoggedOn = a.Lasttried ?? dateTimeService.GetDatabaseDateTime()
      };

      // Requires the context to be an Entity Framework DbContext, because its underlying
      // connection is handed to LogScan.
      scanHistory.LogScan(result, ((System.Data.Entity.DbContext)context).Database.Connection);
    }
    #endregion
  }
}
