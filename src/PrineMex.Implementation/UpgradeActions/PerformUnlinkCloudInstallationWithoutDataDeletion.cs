/*
 * Upgrade action that checks whether this scan server has a cloud configuration and, if it does,
 * unlinks it through the unlinking manager, logging each outcome in the cloud-management section.
 * The three collaborators are set once in the constructor and only read afterwards. Execute
 * returns nothing, so callers learn the result only from the log.
 */
using System;
using PrineMex.BL;
using PrineMex.IBL.Recognition;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;

namespace PrineMex.UpgradeActions;

public class PerformUnlinkCloudInstallationWithoutDataDeletion : IPerformUnlinkCloudInstallationWithoutDataDeletion, IUpgradeAction
{
  public PerformUnlinkCloudInstallationWithoutDataDeletion(
    ICloudApiManager cloudApiManager,
    ICloudUnlinkingManager cloudUnlinkingManager,
    IScanConfig scanConfig)
  {
    // Every dependency is required; null throws at construction.
    this.cloudApiManager = cloudApiManager ?? throw new ArgumentNullException("cloudApiManager");
    this.cloudUnlinkingManager = cloudUnlinkingManager ?? throw new ArgumentNullException("cloudUnlinkingManager");
    this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
  }

  /// <summary>
  /// Getter-only properties can be assigned only in the constructor, so these dependencies cannot
  /// be swapped once the action is built.
  /// </summary>
  private ICloudApiManager cloudApiManager { get; }

  private ICloudUnlinkingManager cloudUnlinkingManager { get; }

  private IScanConfig scanConfig { get; }

  /// <summary>
  /// The version argument is used only in log text; the target version shown comes from
  /// scanConfig.ServiceVersion.
  /// </summary>
  public void Execute(string version)
  {
    // A missing cloud configuration for this server means nothing to unlink, and only a log line
    // is written.
    if (this.cloudApiManager.GetCloudConfiguration(this.scanConfig.ThisServer) == null)
    {
      Logging.AlwaysLogSection(LogSection.CloudManagement, LogLevel.Info, "Upgraded from version " + version + " to " + this.scanConfig.ServiceVersion + " - current scan server has no active cloud configuration", null, null);
    }
    else
    {
      Logging.AlwaysLogSection(LogSection.CloudManagement, LogLevel.Info, "Upgraded from version " + version + " to " + this.scanConfig.ServiceVersion + " with existing cloud installation - going to unlink the installation", null, null);
      // A failed unlink does not throw here; it is only reported in the log below.
      bool unlinked = this.cloudUnlinkingManager.Unlink(this.scanConfig.ThisServer);
      // Success and failure are both logged at Info level, so only the message text tells them
      // apart.
      Logging.AlwaysLogSection(LogSection.CloudManagement, LogLevel.Info, unlinked ? "Unlinking after upgrade from version " + version + " to " + this.scanConfig.ServiceVersion + " successful." : "Unlinking after upgrade from version " + version + " to " + this.scanConfig.ServiceVersion + " failed.", null, null);
    }
  }
}
