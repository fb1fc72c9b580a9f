using System;
using System.Data;
using PrineMex.Utilities.License.TrialStart;

namespace PrineMex.Utilities.License.LicenseFactories
{
    /// <summary>
    /// The agent trial: it starts on the date the lookup holds and runs for the given number of days.
    /// </summary>
    public class AgentTrialChecker
    {
        private readonly ITrialStartLookup _trialStartLookup;
        private readonly IDateTimeService _dateTimeService;
        private readonly int _trialDays;

        public AgentTrialChecker(ITrialStartLookup trialStartLookup, IDateTimeService dateTimeService, int trialDays)
        {
            _trialStartLookup = trialStartLookup ?? throw new ArgumentNullException(nameof(trialStartLookup));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _trialDays = trialDays;
        }

        /// <summary>The agent trial's start, or null when no agent trial has been started.</summary>
        public DateTime? CheckIfAgentTrialVersion(IDbConnection connection)
        {
            return _trialStartLookup.GetTrialStart(connection);
        }

        /// <summary>The day the agent trial ends, or null when none has been started.</summary>
        public DateTime? GetAgentTrialEndDate(IDbConnection connection)
        {
            return _trialStartLookup.GetTrialStart(connection)?.AddDays(_trialDays);
        }
    }
}
