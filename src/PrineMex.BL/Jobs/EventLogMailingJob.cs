/*
 * Every minute, hands event alert mailing to the injected mailer; the constructor rejects a null
 * mailer, and each run does nothing but call it.
 */
using System;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class EventLogMailingJob : JobDefinition
    {
        readonly IAlertMailing _alertMailing;

        public EventLogMailingJob(IAlertMailing alertMailing)
            : base(TimeSpan.FromMinutes(1))
        {
            _alertMailing = alertMailing ?? throw new ArgumentNullException(nameof(alertMailing));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            _alertMailing.EventAlertMailing();
        }
    }
}
