/*
 * Runs the Windows user scan schedule every 15 seconds and is flagged to trigger on startup. Each
 * run calls the injected service's UserSchedule, and the job keeps no state of its own and ignores
 * the event args.
 */
using System;
using PrineMex.Interfaces;
using PrineMex.BL;
using PrineMex.Utilities.Jobs;
using IUserScanning = PrineMex.Interfaces.IUserScanning;

namespace PrineMex.Jobs
{
    /// <summary>
    /// Execute Windows user scans on the network
    /// </summary>
    public class UserScanningJob : JobDefinition
    {
        private readonly IUserScanning _userScanning;

        public UserScanningJob(
            IUserScanning userScanning) : base(TimeSpan.FromSeconds(15))
        {
            TriggerOnStartup = true;
            _userScanning = userScanning ?? throw new ArgumentNullException(nameof(userScanning));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            _userScanning.UserSchedule();
        }
    }
}
