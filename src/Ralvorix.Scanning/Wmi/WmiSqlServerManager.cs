using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using PrineMex.Domain.SQL_Server;
using PrineMex.Utilities.Logging;

namespace Ralvorix.Scanning.Wmi
{
    /// <summary>
    /// Reads the SQL Server instances of a host from the SQL Server WMI provider
    /// (root\Microsoft\SqlServer\ComputerManagementNN): the engine services' advanced properties and every
    /// SQL Server service of the instance. The newest provider on the host is asked first; an instance is
    /// taken from the first provider that lists it.
    /// </summary>
    public class WmiSqlServerManager : IWmiSqlServerManager
    {
        private const int SqlServerEngine = 1;
        private static readonly int[] ProviderVersions = { 16, 15, 14, 13, 12, 11, 10 };

        public List<SqlServer> ScanSqlServerInfo(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var servers = new Dictionary<string, SqlServer>(StringComparer.OrdinalIgnoreCase);
            var host = scope.Path.Server;
            foreach (var version in ProviderVersions)
            {
                var sqlScope = new ManagementScope($@"\\{host}\root\Microsoft\SqlServer\ComputerManagement{version}", connectionOptions);
                try
                {
                    sqlScope.Connect();
                }
                catch (ManagementException)
                {
                    // This provider version is not installed.
                    continue;
                }

                try
                {
                    ReadInstances(sqlScope, servers);
                }
                catch (ManagementException ex)
                {
                    Logging.LogSection(LogSection.Scanning, LogLevel.Debug, ex, $"Reading SQL Server instances from ComputerManagement{version} on {host} failed");
                }
            }
            return servers.Values.ToList();
        }

        private static void ReadInstances(ManagementScope scope, Dictionary<string, SqlServer> servers)
        {
            var found = new Dictionary<string, SqlServer>(StringComparer.OrdinalIgnoreCase);
            using (var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT ServiceName, PropertyName, PropertyStrValue, PropertyNumValue, PropertyValueType FROM SqlServiceAdvancedProperty WHERE SQLServiceType = " + SqlServerEngine)))
            {
                foreach (ManagementObject property in searcher.Get())
                {
                    using (property)
                    {
                        var serviceName = property["ServiceName"] as string;
                        if (string.IsNullOrEmpty(serviceName) || servers.ContainsKey(serviceName))
                            continue;
                        if (!found.TryGetValue(serviceName, out var server))
                        {
                            server = new SqlServer
                            {
                                ServiceName = serviceName,
                                InstanceName = serviceName.StartsWith("MSSQL$", StringComparison.OrdinalIgnoreCase) ? serviceName.Substring(6) : serviceName
                            };
                            found.Add(serviceName, server);
                        }
                        SetProperty(server, property["PropertyName"] as string, property["PropertyStrValue"] as string, property["PropertyNumValue"]);
                    }
                }
            }

            if (found.Count == 0)
                return;

            using (var searcher = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT ServiceName, State, StartMode, SQLServiceType FROM SqlService")))
            {
                foreach (ManagementObject service in searcher.Get())
                {
                    using (service)
                    {
                        var serviceName = service["ServiceName"] as string;
                        var owner = found.Values.FirstOrDefault(s => BelongsTo(serviceName, s.InstanceName));
                        owner?.Services.Add(new SqlServerService
                        {
                            Name = serviceName,
                            State = ToInt(service["State"]),
                            StartupType = ToInt(service["StartMode"])
                        });
                    }
                }
            }

            foreach (var server in found)
                servers.Add(server.Key, server.Value);
        }

        /// <summary>
        /// The engine's own service, or an agent, reporting or search service named after the instance
        /// (SQLAgent$NAME, ...); the default instance owns the services without a $ in the name.
        /// </summary>
        private static bool BelongsTo(string serviceName, string instanceName)
        {
            if (string.IsNullOrEmpty(serviceName))
                return false;
            var dollar = serviceName.IndexOf('$');
            return string.Equals(instanceName, "MSSQLSERVER", StringComparison.OrdinalIgnoreCase)
                ? dollar < 0
                : dollar >= 0 && string.Equals(serviceName.Substring(dollar + 1), instanceName, StringComparison.OrdinalIgnoreCase);
        }

        private static void SetProperty(SqlServer server, string name, string text, object number)
        {
            switch ((name ?? string.Empty).ToUpperInvariant())
            {
                case "DATAPATH": server.DataPath = text; break;
                case "FILEVERSION": server.FileVersion = text; break;
                case "INSTALLPATH": server.InstallPath = text; break;
                case "ISWOW64": server.IsWow64 = ToInt(number); break;
                case "LANGUAGE": server.Language = ToInt(number); break;
                case "SKUNAME": server.SkuName = text; break;
                case "SPLEVEL": server.SpLevel = ToInt(number); break;
                case "VERSION": server.Version = text; break;
                case "CLUSTERED": server.IsClustered = ToInt(number) == 1; break;
                case "INSTANCEID": server.InstanceId = text; break;
            }
        }

        private static int? ToInt(object value)
        {
            return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
    }
}
