/*
 * Runs as an upgrade step that checks stored negotiated terms after a service version change. When
 * terms exist, it fills in unset terms and turns off device recognition on every scan server. It
 * then truncates the device recognition and recognition queue tables. The terms check and the
 * truncation share one open connection, and the entity context is built on that same connection.
 */
using System;
using System.Data;
using PrineMex.BL;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Toolkit;
using PrineMex.IBL.Recognition;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;

namespace PrineMex.UpgradeActions;

public class CheckNegotiatedTerms : ICheckNegotiatedTerms, IUpgradeAction
{
  public CheckNegotiatedTerms(
    IScanConfig scanConfig,
    INegotiatedTermsManager negotiatedTermsChecker,
    ISqlRepository sqlRepository,
    IDbContextFactory contextFactory,
    IDB db)
  {
    // Each dependency is required, and a null one fails construction with ArgumentNullException.
    this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
    this.negotiatedTermsChecker = negotiatedTermsChecker ?? throw new ArgumentNullException("negotiatedTermsChecker");
    this.sqlRepository = sqlRepository ?? throw new ArgumentNullException("sqlRepository");
    this.contextFactory = contextFactory ?? throw new ArgumentNullException("contextFactory");
    this.db = db ?? throw new ArgumentNullException("db");
  }

  private IScanConfig scanConfig { get; }

  private ISqlRepository sqlRepository { get; }

  private IDbContextFactory contextFactory { get; }

  private IDB db { get; }

  private INegotiatedTermsManager negotiatedTermsChecker { get; }

  public void Execute(string version)
  {
    Logging.AlwaysLogSection(LogSection.NegotiatedTermsChecker, LogLevel.Info, "Upgraded from version " + version + " to " + this.scanConfig.ServiceVersion + " - going to check negotiated terms", (IHasLoggingDescription) null, (Exception) null);
    using (IDbConnection dbConnection = this.db.NewDbConnection())
    {
      dbConnection.Open();
      // The context uses the connection opened above, so the checks and the truncation run against
      // the same connection.
      using (ContextManager contextManager = new ContextManager(this.contextFactory, dbConnection: dbConnection))
      {
        // When no negotiated terms exist, nothing is changed and only the two log lines are
        // written.
        if (this.negotiatedTermsChecker.HasNegotiatedTerms(contextManager.Context))
          this.HandleExistingNegotiatedTerms(contextManager.Context, dbConnection);
      }
    }
    Logging.AlwaysLogSection(LogSection.DeviceRecognition, LogLevel.Info, "Upgraded from version " + version + " to " + this.scanConfig.ServiceVersion + " - finished checking negotiated terms", (IHasLoggingDescription) null, (Exception) null);
  }

  private void HandleExistingNegotiatedTerms(
    EntityFramework.Toolkit.IDbContext context,
    IDbConnection candidatesConnection)
  {
    // The terms are updated and recognition is disabled before the candidate tables are emptied.
    this.negotiatedTermsChecker.UpdateNegotiatedTermsIfNotSet(context);
    this.negotiatedTermsChecker.DisableDeviceRecognitionForAllScanServers(context);
    this.CleanupCandidateLists(candidatesConnection);
  }

  private void CleanupCandidateLists(IDbConnection candidatesConnection)
  {
    // Both truncations run on the caller's open connection and are not wrapped in a transaction
    // here.
    this.sqlRepository.TruncateDeviceRecognition(this.db, candidatesConnection);
    this.sqlRepository.TruncateRecognitionQueue(this.db, candidatesConnection);
  }
}
