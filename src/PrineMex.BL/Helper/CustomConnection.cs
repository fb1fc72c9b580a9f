/*
 * Points the scan configuration at a database chosen in configuration. If a PrineMex.BL.dll.config
 * file sits beside the executing assembly, its "EntityContainer" connection string replaces
 * ConnectionString. Otherwise the application's own configuration is checked only for its
 * provider. Either way, a provider other than System.Data.SqlClient sets IsSqlServer to false.
 */
using PrineMex.IBL;
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using PrineMex.BL.DatabaseCache;

namespace PrineMex.BL.Helper
{
    public static class CustomConnection
    {
        public static void CheckCustomConnectionString(IScanConfig scanConfig)
        {
            // Builds the path from the directory of the running assembly, not from the current
            // working directory.
            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\PrineMex.BL.dll.config";

            if (File.Exists(assemblyPath))
            {
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap { ExeConfigFilename = assemblyPath };
                System.Configuration.Configuration mappedCfg = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);

                string connectionString = mappedCfg.ConnectionStrings.ConnectionStrings["EntityContainer"].ConnectionString;
                string providerName = mappedCfg.ConnectionStrings.ConnectionStrings["EntityContainer"].ProviderName;

                scanConfig.ConnectionString = connectionString;
                // The comparison is case-insensitive. This code only ever clears IsSqlServer, so
                // for SqlClient the existing value is left unchanged.
                if (providerName.ToLowerInvariant() != "system.data.sqlclient")
                {
                    scanConfig.IsSqlServer = false;
                }
            }
            else if (ConfigurationManager.ConnectionStrings["EntityContainer"].ProviderName.ToLower() != "system.data.sqlclient")
            {
                scanConfig.IsSqlServer = false;
            }
        }
    }
}
