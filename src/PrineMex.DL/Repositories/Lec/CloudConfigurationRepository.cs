/*
 * Reads and updates the cloud configuration row for a scanning server. The single-field setters
 * each pass a property selector and new value to the base UpdateProperty, while batch changes go
 * as a property-name-to-value dictionary to UpdateMultipleProperties. The syncing-with-errors
 * helper builds such a dictionary so the feedback message and status change in one call. Lookups
 * take an optional server name matched regardless of case, or fall back to the first row.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Lec.Enums;
using PrineMex.IDL.Lec;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Lec
{
    public class CloudConfigurationRepository : RepositoryBase<CloudConfiguration>, ICloudConfigurationRepository
    {
        public CloudConfigurationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void UpdateInitialPushRetries(CloudConfiguration cloudConfig, byte timesRetried, IDbContext context)
        {
            UpdateProperty(cloudConfig, a => a.InitialPushRetries, timesRetried, context);
        }

        public void UpdateFeedbackMessage(CloudConfiguration cloudConfig, string feedbackMessage, IDbContext context)
        {
            UpdateProperty(cloudConfig, a => a.FeedbackMessage, feedbackMessage, context);
        }

        public void UpdateLicenseToken(CloudConfiguration cloudConfig, string licenseToken, IDbContext context)
        {
            // The token is written to LicenseTokenInternal, not to a property named LicenseToken.
            UpdateProperty(cloudConfig, a => a.LicenseTokenInternal, licenseToken, context);
        }

        /// <summary>
        /// Keys are property names; the values are dynamic so strings, enums and dates can share
        /// one call.
        /// </summary>
        public void UpdateMultipleConfigProperties(CloudConfiguration cloudConfig, Dictionary<string, dynamic> properties, IDbContext context)
        {
            UpdateMultipleProperties(cloudConfig, properties, context);
        }

        public CloudConfiguration GetCloudConfiguration(IDbContext context, string serverName = "")
        {
            // Blank or whitespace names become empty, others are lowercased, so "Scan01" becomes
            // "scan01" and matches the lowered column in the filter below.
            serverName = string.IsNullOrWhiteSpace(serverName) ? string.Empty : serverName.ToLowerInvariant();
            if (!string.IsNullOrWhiteSpace(serverName))
                return FirstOrDefault(a => a.ScanningServerName.ToLower() == serverName, context);
            // With no server name, the first configuration row is returned whichever server it
            // belongs to.
            return FirstOrDefault(context);
        }

        /// <summary>
        /// Gets the current server name in the cloud config db
        /// </summary>
        /// <param name="context">Active Lec context</param>
        public string GetCloudConfigServerName(IDbContext context)
        {
            var config = FirstOrDefault(context);
            // The null-conditional yields null instead of throwing when no configuration is found.
            return config?.ScanningServerName;
        }

        public void SetCloudConfigurationSyncingWithErrors(CloudConfiguration config, string feedbackMessage, IDbContext context)
        {
            // Keys use nameof so renaming either property breaks the build rather than skipping
            // the update.
            Dictionary<string, dynamic> properties = new Dictionary<string, dynamic>()
            {
                { nameof(CloudConfiguration.FeedbackMessage),  feedbackMessage},
                { nameof(CloudConfiguration.Status),  CloudConfigurationStatus.SyncingWithErrors},
            };
            UpdateMultipleConfigProperties(config, properties, context);
        }

        public void UpdateFirstTimeFinalizeInitialPush(CloudConfiguration cloudConfig, System.DateTime firstGetInitialPushProgress, IDbContext context)
        {
            UpdateProperty(cloudConfig, a => a.FirstGetInitialPushProgress, firstGetInitialPushProgress, context);
        }
    }
}
