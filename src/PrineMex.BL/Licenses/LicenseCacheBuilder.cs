/*
 * Assembles a LicenseCache from its parts. The trial factory takes its start from
 * EarliestTrialStartLookup over the first scan date, the first ticket date and the application
 * trial registry key, and is given a length of 20. The file-license factory gets a
 * LicenseInformationDecoder over the Tsysconfig key source and a RegistryManager, plus the
 * blacklist checker and the counters. The agent trial uses its own registry key, separate from the
 * application trial key.
 */
using PrineMex.Domain;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.License;
using PrineMex.Utilities.License.LicenseFactories;
using PrineMex.Utilities.License.TrialStart;
using PrineMex.Utilities.Counters;
using PrineMex.BL.Licenses.Counters;
using PrineMex.Utilities.Encryption;
using PrineMex.BL.Registry;
using PrineMex.BL.Licenses.LicenseFactories;
using PrineMex.BL.Licenses.LicenseFactories.TrialStart;
using PrineMex.Utilities.Filters;

namespace PrineMex.BL.Licenses
{
    public class LicenseCacheBuilder
    {
        public static ILicenseCache BuildLicenseCache(IPasswordEncoder staticKeyDecoder, string serverName, ISqlRepository sqlRepository, IDateTimeService dateTimeService)
        {
            var firstScanTrialStart = new FirstScanTrialStartLookup(sqlRepository);

            var firstTicketTrialStart = new FirstTicketTrialStartLookup(sqlRepository);

            var trialStartLookup = new RegistryTrialStartLookup(CommonConstants.RegAppTrialStart, staticKeyDecoder);

            // Each factory gets its own counter instances. Because the locks are per instance,
            // counts made by the two factories aren't serialized against each other.
            var trialLicenseFactory = new TrialLicenseFactory(new EarliestTrialStartLookup(firstScanTrialStart, firstTicketTrialStart, trialStartLookup), dateTimeService, 20, new LicensedAssetCounter(), new ScanServerCounter());

            var ralvorixLicenseFactory = new RalvorixLicenseFactory(new LicenseInformationDecoder(new TsysConfigLicenseInformationSource(), new Registry.RegistryManager()), new LicenseBlackListChecker(), new LicensedAssetCounter(), new ScanServerCounter(), dateTimeService);

            // The same length of 20 is used when CorrectAgentTrialDateIfNecessary rebuilds this
            // checker.
            var agentTrialChecker = new AgentTrialChecker(new RegistryTrialStartLookup(CommonConstants.RegAgentTrialStart, staticKeyDecoder), dateTimeService, 20);
            IAlphaTrialChecker alphaTrialChecker = new AlphaTrialChecker(staticKeyDecoder, dateTimeService);

            return new LicenseCache(ralvorixLicenseFactory, trialLicenseFactory, agentTrialChecker, alphaTrialChecker, staticKeyDecoder, dateTimeService, serverName);
        }
    }
}
