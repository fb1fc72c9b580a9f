/*
 * Job built with a ten-second interval; each run simply calls ReportMailing on the required
 * alert-mailing object, which does all the work.
 */
using System;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class ReportMailingJob : JobDefinition
    {
        private readonly IAlertMailing mailing;

        public ReportMailingJob(IAlertMailing alertMailing)
            : base(TimeSpan.FromSeconds(10))
        {
            this.mailing = alertMailing ?? throw new ArgumentNullException(nameof(alertMailing));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            this.mailing.ReportMailing();
        }

    }
}
