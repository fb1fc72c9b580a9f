/*
 * Starts, watches and stops asset radar listening from a job that is given a 10-second span. Each
 * run blocks once until the first-run helper finishes, then needs a license with feature access
 * and a known entry for this server. Past that gate, it restarts listening when the network
 * interface cache shows a new update time. Once prerequisites pass, it starts listening plus a
 * background thread that synchronizes existing devices each minute until this server's mode turns
 * Disabled. Flags shared by the job run and that thread decide whether a later run starts the
 * radar again.
 */
using System;
using System.Threading;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.Utilities.Logging;
using static PrineMex.Utilities.Logging.Logging;
using LogSection = PrineMex.Utilities.Logging.LogSection;

namespace PrineMex.BL.Jobs
{
    public sealed class AssetRadarJob : JobDefinition
    {
        private readonly IFirstRunHelper m_FirstRunHelper;
        private readonly IScanConfig m_ScanConfiguration;
        private readonly IAssetRadarManager m_AssetRadarManager;
        /// <summary>
        /// Limits the "License disabling asset radar." message to one entry per stretch without
        /// feature access; it is cleared once access returns, so a later loss is logged again.
        /// </summary>
        private bool m_IsSendWarningNoLicense;

        /// <summary>
        /// Set after the first-run wait completes, so only the first Execute call blocks on that
        /// task.
        /// </summary>
        private bool m_IsEnabled;
        /// <summary>
        /// True after a successful start until CheckNoChanges or the scanning thread (after an
        /// exception) clears it; while true, StartAssetRadarIfEnabled does nothing, so a second
        /// thread is not started.
        /// </summary>
        private bool m_IsEnabledResult;

        /// <summary>
        /// Starts at DateTime.MinValue rather than null, so the first non-null interface update
        /// time that differs from it restarts listening on the first gated run, even before any
        /// start.
        /// </summary>
        private DateTime? m_LastChanged = DateTime.MinValue;
        private Thread m_AssetThread;

        public AssetRadarJob(IScanConfig scanConfiguration, IAssetRadarManager assetRadarManager, IFirstRunHelper firstRunHelper) : base(TimeSpan.FromSeconds(10), nameof(AssetRadarJob), true)
        {
            m_FirstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            m_ScanConfiguration = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
            m_AssetRadarManager = assetRadarManager ?? throw new ArgumentNullException(nameof(assetRadarManager));
        }

        public override void Execute(JobExecutionResultEventArgs result)
        {
            if (!m_IsEnabled)
            {
                m_FirstRunHelper.WaitForFirstRun().Wait();
                m_IsEnabled = true;
            }
            if (!CheckValidLicense()) return;

            Execute();
        }

        private bool CheckValidLicense()
        {
            // When a license exists but this server's cache entry is null, control falls through
            // to return false without logging anything.
            if (m_ScanConfiguration.LicenseCache.HasLicense && m_ScanConfiguration.TsysAsServersCache.ThisServer != null)
            {
                if (m_ScanConfiguration.LicenseCache.License.HasAccessToFeatures())
                {
                    m_IsSendWarningNoLicense = false;
                }
                else
                {
                    if (!m_IsSendWarningNoLicense)
                    {
                        LogSection(LogSection.AssetRadar, LogLevel.Debug, "License disabling asset radar.");
                        m_IsSendWarningNoLicense = true;
                    }
                    return false;
                }

                return true;
            }
            if (!m_ScanConfiguration.LicenseCache.HasLicense)
            {
                Logging.LogOnce(LogSection.AssetRadar, LogLevel.Debug, "Asset Radar: no license, nothing is listened for");
            }
            return false;
        }

        private void Execute()
        {
            if (CheckNoChanges()) return;
            RestartAssetRadarOnChange();
            StartAssetRadarIfEnabled();
        }

        private void StartAssetRadarIfEnabled()
        {
            if (m_IsEnabledResult) return;
            try
            {
                StartAssetRadarIfSelected();
            }
            catch (Exception exception)
            {
                LogSection(LogSection.AssetRadar, LogLevel.Error, exception, $"Exiting {nameof(StartAssetRadarIfEnabled)} prematurely");
            }
            // Set after every start attempt, including one that threw or failed prerequisites;
            // from then on, any run in which the manager reports the radar disabled is skipped by
            // CheckNoChanges, whatever this server's mode.
            m_IsAssetRadarStarted = true;
        }

        /// <summary>
        /// Returns true, meaning the caller skips this run, when the manager reports the radar
        /// disabled and either a start was attempted or this server's mode is Disabled. It also
        /// clears m_IsEnabledResult, so a later run in which the manager reports it enabled starts
        /// it anew. Example: manager disabled, no start yet, mode not Disabled gives false, so a
        /// start is tried.
        /// </summary>
        private bool CheckNoChanges()
        {
            bool isToExecute = false;
            if (!m_AssetRadarManager.IsAssetRadarEnabled())
            {
                if (m_IsAssetRadarStarted || m_ScanConfiguration.TsysAsServersCache.ThisServer.IsAssetRadarEnabled == (int)AssetRadarMode.Disabled)
                {
                    if (m_IsEnabledResult)
                    {
                        m_IsEnabledResult = false;
                    }
                    isToExecute = true;
                }
            }

            return isToExecute;
        }

        private bool m_IsAssetRadarStarted;

        private void RestartAssetRadarOnChange()
        {
            // A null cache time never restarts; each distinct new time restarts listening once,
            // because it is then stored.
            if ((m_ScanConfiguration.InitialNetworkInterfacesCache.LastUpdate != null) && m_LastChanged != m_ScanConfiguration.InitialNetworkInterfacesCache.LastUpdate)
            {
                LogSection(LogSection.AssetRadar, LogLevel.Debug, "Interfaces changed! Restarting asset radar..");
                m_AssetRadarManager.RestartListening();
                m_LastChanged = m_ScanConfiguration.InitialNetworkInterfacesCache.LastUpdate;
            }
        }

        private void StartAssetRadarIfSelected()
        {
            LogSection(LogSection.AssetRadar, LogLevel.Debug, $"Check and configure audit instruction.");
            // On failed prerequisites m_IsEnabledResult stays false, so the next run that gets
            // this far tries again.
            if (m_AssetRadarManager.PerformPrerequisites().Success)
            {
                LogSection(LogSection.AssetRadar, LogLevel.Debug, "Audit events.");
                m_AssetRadarManager.StartListening(60);
                m_AssetThread = new Thread(ScanDevices);
                m_AssetThread.Start();
                LogSection(LogSection.AssetRadar, LogLevel.Debug, "Asset radar started in " + EnumHelper.GetDescription((AssetRadarMode)m_ScanConfiguration.TsysAsServersCache.ThisServer.IsAssetRadarEnabled) +  " mode.");
                m_IsEnabledResult = true;
            }
            else
            {
                LogSection(LogSection.AssetRadar, LogLevel.Debug, "Exiting job prematurely. Asset radar not activated by configuration.");
            }
        }

        private void ScanDevices()
        {
            try
            {
                // The mode is read once before the loop and refreshed on each pass; a mode already
                // Disabled here stops listening without any synchronization.
                var lastKnownMode = m_ScanConfiguration.TsysAsServersCache.ThisServer.IsAssetRadarEnabled;
                while (lastKnownMode != (int)AssetRadarMode.Disabled)
                {
                    // Each pass synchronizes, rereads the mode, then sleeps a minute, so a switch
                    // to Disabled takes effect only after that sleep, up to about a minute later.
                    lastKnownMode = ScanDevices(lastKnownMode);
                }

                // Listening stops when the loop exits normally; after an exception it is stopped in
                // the catch block and the job is allowed to start the radar again.
                m_AssetRadarManager.StopListening();
                LogSection(LogSection.AssetRadar, LogLevel.Debug, "Asset radar stopped.");
            }
            catch (Exception exception)
            {
                LogSection(LogSection.AssetRadar, LogLevel.Debug, exception, "Exiting scanning thread prematurely.");
                try
                {
                    m_AssetRadarManager.StopListening();
                }
                catch (Exception stopException)
                {
                    LogSection(LogSection.AssetRadar, LogLevel.Debug, stopException, "Could not stop listening.");
                }
                // Only this path clears the flag itself; after a normal exit it stays true until
                // CheckNoChanges clears it.
                m_IsEnabledResult = false;
            }
        }

        /// <summary>
        /// Returns this server's current mode and logs only when it differs from the mode passed
        /// in; the caller feeds the result back, so each change is logged once.
        /// </summary>
        private int RecalculateConfig(int lastKnownMode)
        {
            var modeUpdated = m_ScanConfiguration.TsysAsServersCache.ThisServer.IsAssetRadarEnabled;
            if (lastKnownMode != modeUpdated)
            {
                LogSection(LogSection.AssetRadar, LogLevel.Debug, $"Mode changed: {EnumHelper.GetDescription((AssetRadarMode)lastKnownMode)} -> {EnumHelper.GetDescription((AssetRadarMode)modeUpdated)}!");
            }

            return modeUpdated;
        }

        private int ScanDevices(int lastKnownMode)
        {
            m_AssetRadarManager.SynchronizeExistingDevices();
            lastKnownMode = RecalculateConfig(lastKnownMode);
            Thread.Sleep((int)TimeSpan.FromMinutes(1).TotalMilliseconds);

            return lastKnownMode;
        }
    }
}
