using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.BL.Helper;
using PrineMex.Domain.Enums;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Class that is used to contain remote functionality configuration values from the Ralvorix SQL database.
    /// This is used to control used functionality remotely
    /// </summary>
    public class RemoteConfigurationCache : SimpleDataCache<int, IRemoteConfigCachedRow>
    {
        /// <summary>
        /// Getter which returns the config, since currently there is only 1 row in tsysremoteconfiguration
        /// </summary>
        public virtual IRemoteConfigCachedRow Config => GetData().FirstOrDefault();
        
        /// <summary>
        /// Constructor for this config cache. Does nothing else.
        /// </summary>
        public RemoteConfigurationCache()
        {
            
        }

        /// <summary>
        /// We use this to load data from the database
        /// </summary>
        /// <param name="conn">The database connection used to load the data</param>
        /// <returns>A DataTable containing the data</returns>
        protected override DataTable LoadData(IDbConnection conn)
        {
            // The stored procedure result defines which rows exist; CreateData is called for each
            // of its rows.
            return DB.Instance.ExecuteDataset(conn, "services_GetRemoteConfigurationData");
        }

        /// <summary>
        /// We use this to create the objects up front so they can be reused easily
        /// </summary>
        /// <param name="data">The datarow we're using to create the object</param>
        /// <returns>The object we will use in our data cache</returns>
        protected override IRemoteConfigCachedRow CreateData(DataRow data)
        {
            // Database nulls are converted through the FixDbNull helpers before the row is built.
            return new RemoteConfigCachedRow(
                            Utils.FixDbNullInt(data["id"]), 
                            Utils.FixDbNullInt(data["category"]),
                            Utils.FixDbNullInt(data["environment"]),
                            Utils.FixDbNull<string>(data["configurationKey"]),
                            Utils.FixDbNull<string>(data["configurationValue"]),
                            Utils.FixDbNull<DateTime>(data["lastChanged"]));
        }

        /// <summary>
        /// Helper method for getting the configkey for the given configenvironment
        /// </summary>
        /// <param name="key">The configkey to look for</param>
        /// <param name="configEnvironment">And the environment it should exist in</param>
        /// <returns>The value for the key, null if not found</returns>
        private string GetValue(string key, ConfigurationEnvironment configEnvironment)
        {
            // The first row matching both key and environment wins, and a missing row gives null.
            return GetData().FirstOrDefault(value => value.ConfigurationKey == key && value.Environment == configEnvironment)?.ConfigurationValue;
        }

        /// <summary>
        /// This method tries to get the LEC remote configuration values for given names, these values are stored in tsysremoteconfig table as json data.
        /// If some setting should overrule the other it will be the already loaded value a json objectkey is overwritten with the new json value.
        /// To make sure it works correctly add new settings in json in priority order (lowest as first).
        /// </summary>
        /// <param name="settingNamesToFind">The names of the settings to look for</param>
        /// <returns>The json string of each found setting, keyed by setting name</returns>
        public virtual Dictionary<string, string> GetLecRemoteConfigSettingsByNames(List<string> settingNamesToFind)
        {
            // The response of 1 setting from the remote config table is the json string object of that setting.
            Dictionary<string, string> remoteConfigSettingsResponse = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            // Any exception returns whatever was collected so far, so callers may get a partial
            // result rather than an error.
            try
            {
                // The environment is resolved once, so both lookups below read rows from the same
                // environment.
                ConfigurationEnvironment currentEnvironmentForComponent = EnvironmentHelper.GetCurrentEnvironmentForComponent(RalvorixComponent.LanElementsCharts);

                // The first json configuration should have the less priority so that remaining json objects with the same key can overwite these values
                TryGetJsonObjectsByNames(ConfigurationKey.LecOptionalRemoteSettings, settingNamesToFind, currentEnvironmentForComponent, remoteConfigSettingsResponse);

                // In this example both would have a charts option setting with the same name though different value
                // priorityKeyName has priority so the value of logOptions.webServices.chart.priorityKeyName: true will be set

                // optionalRemoteSettings = { "charts" : { "priorityKeyName" : false, "importantKeyName" : false, "unknownKeyName" : true } } 
                // prioRemoteSettings = { "charts" : { "priorityKeyName" : true } } 
                TryGetJsonObjectsByNames(ConfigurationKey.LecPriorityRemoteSettings, settingNamesToFind, currentEnvironmentForComponent, remoteConfigSettingsResponse);

                // An empty result is only logged as a warning and is still returned to the caller.
                if (!remoteConfigSettingsResponse.Any())
                {
                    Logging.Warn("No remote config settings found");
                }

                return remoteConfigSettingsResponse;
            }
            catch (Exception ex)
            {
                Logging.Error("Something went wrong while trying to get the lan elements charts remote config settings by name", ex);
                return remoteConfigSettingsResponse;
            }
        }

        private void TryGetJsonObjectsByNames(string configurationKey, List<string> settingNamesToFind, ConfigurationEnvironment currentEnvironmentForComponent, IDictionary<string, string> resultDictionary)
        {
            string configValuesJsonString = GetValue(configurationKey, currentEnvironmentForComponent);

            // A missing value, or JSON whose root is not an object such as an array, is skipped
            // silently; malformed JSON throws to the caller's catch.
            if (configValuesJsonString == null || !(JsonConvert.DeserializeObject(configValuesJsonString) is JObject jsonObject))
            {
                return;
            }

            foreach (var validSettingsNameToFind in settingNamesToFind)
            {
                string deserializedSettingFromJson = JsonHelper.GetJObjectByKey(jsonObject, validSettingsNameToFind);
                if (deserializedSettingFromJson != null)
                {
                    // Existing entries are replaced, which means the later lookup wins over earlier
                    // ones for the same name.
                    resultDictionary[validSettingsNameToFind] = deserializedSettingFromJson;
                }
            }
        }
    }
}
