/*
 * Declares data access for CloudConfiguration. The update methods each take the config entity and
 * one new value, such as retries, feedback message, license token or first finalize time. It also
 * offers a bulk update from a name-to-value dictionary, plus getters for the config and its server
 * name.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Toolkit;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL.Lec
{
    public interface ICloudConfigurationRepository : IRepositoryBase<CloudConfiguration>, ILsGenericRepository<CloudConfiguration>
    {
        /// <summary>
        /// Updates the number of times the InitialPush has been retried in the database.
        /// </summary>
        /// <param name="config"></param>
        /// <param name="timesRetried"></param>
        /// <param name="context"></param>
        void UpdateInitialPushRetries(CloudConfiguration config, byte timesRetried, IDbContext context);

        void UpdateFeedbackMessage(CloudConfiguration config, string feedbackMessage, IDbContext context);

        void UpdateLicenseToken(CloudConfiguration config, string token, IDbContext context);

        /// <summary>
        /// Keys are strings and values are typed as object, so property names and value types are
        /// not checked by the compiler, only when the call runs.
        /// </summary>
        void UpdateMultipleConfigProperties(CloudConfiguration config, Dictionary<string,object> properties, IDbContext context);

        /// <summary>
        /// Both parameters are optional, so this can be called with no arguments at all.
        /// </summary>
        CloudConfiguration GetCloudConfiguration(IDbContext context = null, string serverName = "");

        string GetCloudConfigServerName(IDbContext context);

        void SetCloudConfigurationSyncingWithErrors(CloudConfiguration config, string feedbackMessage, IDbContext context = null);

        void UpdateFirstTimeFinalizeInitialPush(CloudConfiguration cloudConfig, DateTime firstGetInitialPushProgress, IDbContext context);
    }
}
