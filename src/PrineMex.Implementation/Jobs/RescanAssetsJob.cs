/*
 * Drains the asset rescan queue every 10 seconds, and once at startup, so that queued rescans run
 * without waiting a full interval.
 */
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.Jobs
{
    public class RescanAssetsJob : JobDefinition
    {
        public RescanAssetsJob()
            : base(TimeSpan.FromSeconds(10.0))
        {
            base.TriggerOnStartup = true;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            AssetRescanner.ProcessRescanQueue();
        }
    }
}
