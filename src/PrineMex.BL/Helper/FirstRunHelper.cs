/*
 * Tracks whether the system is still in first-run mode, using the FirstRun flag in the scan
 * configuration. WaitForFirstRun starts at most one shared polling task. That task checks the flag
 * every second and records when it clears. IsSystemInFirstRunMode stays true until that moment
 * plus a grace period, which defaults to 9 minutes and can be overridden by the FirstRunTimeOut
 * setting. It reports false until WaitForFirstRun has seen the flag set.
 */
using System;
using System.Configuration;
using System.Threading.Tasks;
using PrineMex.BL.DatabaseCache;
using PrineMex.IBL;
using PrineMex.IBL.Helper;

namespace PrineMex.BL.Helper 
{
    public class FirstRunHelper : IFirstRunHelper
    {
        private bool _isFirstRun;
        private DateTime? _firstRunEndTimestamp;
        private readonly IScanConfig _scanConfig;
        private Task _firstRunPollTask;
        private readonly object _lock = new object();
        /// <summary>
        /// The default grace period is 9 minutes. The constructor replaces it only when
        /// FirstRunTimeOut parses as an integer, so text like "ten" keeps 9.
        /// </summary>
        private readonly int _firstRunWaitTimeoutMinutes = 9;

        public FirstRunHelper(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            string firstRunTimeoutAppSetting = ConfigurationManager.AppSettings["FirstRunTimeOut"];
            if (!string.IsNullOrEmpty(firstRunTimeoutAppSetting))
            {
                if (int.TryParse(firstRunTimeoutAppSetting, out int firstRunTimeout))
                {
                    _firstRunWaitTimeoutMinutes = firstRunTimeout;
                }
            }
        }

        public Task WaitForFirstRun()
        {
            if (_scanConfig.TsysConfig?.Config?.FirstRun == true)
            {
                _isFirstRun = true;
                lock (_lock)
                {
                    // The lock makes concurrent callers share one polling task rather than start
                    // several loops.
                    return _firstRunPollTask ?? (_firstRunPollTask = CheckFirstRunStateAsync());
                }
            }

            // When the flag is off or the configuration is not loaded yet, this returns
            // immediately and _isFirstRun stays false.
            return Task.CompletedTask;
        }

        public bool IsSystemInFirstRunMode()
        {
            if (!_isFirstRun)
            {
                return false;
            }

            if (_firstRunEndTimestamp == null)
            {
                return true;
            }

            // For example, with the first run ending at 10:00 and a 9-minute timeout, this returns
            // true until 10:09 and false after it.
            if (_firstRunEndTimestamp.Value.AddMinutes(_firstRunWaitTimeoutMinutes) >= DateTime.Now)
            {
                return true;
            }

            return false;
        }

        private async Task CheckFirstRunStateAsync()
        {
            // A missing configuration counts as still running (?? true), so polling continues
            // until the flag is seen as false.
            while (_scanConfig.TsysConfig?.Config?.FirstRun ?? true)
            {
                // Wait for one second and check again if the first run is finished.
                await Task.Delay(1000);
            }

            // Set once, when polling ends. Until then IsSystemInFirstRunMode returns true.
            _firstRunEndTimestamp = DateTime.Now;
        }
    }
}
