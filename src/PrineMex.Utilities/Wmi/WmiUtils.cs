using System;
using System.Collections.Generic;
using System.Management;
using System.Text.RegularExpressions;

namespace PrineMex.Utilities.Wmi
{
    /// <summary>
    /// WMI helpers of the computer scan: scopes, forward-only queries, values and object paths.
    /// </summary>
    public static class WmiUtils
    {
        private static readonly Regex PathKey = new Regex("(?<key>\\w+)=\"(?<value>(?:[^\"\\\\]|\\\\.)*)\"", RegexOptions.Compiled);

        /// <summary>
        /// A connected scope for another namespace (e.g. root\wmi) on the machine of an existing
        /// scope, with the same credentials; packet privacy encrypts the traffic where the
        /// namespace requires it.
        /// </summary>
        public static ManagementScope GetScope(string wmiNamespace, ManagementScope machineScope, ConnectionOptions options, bool packetPrivacy = false)
        {
            if (packetPrivacy)
            {
                options = (ConnectionOptions)options.Clone();
                options.Authentication = AuthenticationLevel.PacketPrivacy;
            }

            var scope = new ManagementScope("\\\\" + machineScope.Path.Server + "\\" + wmiNamespace.TrimStart('\\'), options);
            scope.Connect();
            return scope;
        }

        /// <summary>
        /// Runs the query as a forward-only enumeration (not rewindable, results returned at once)
        /// in the scope, or in the root namespace of the scope's machine when addRoot is set,
        /// waiting at most timeoutMinutes.
        /// </summary>
        public static ManagementObjectCollection GetForwardOnlyObjectCollection(string query, ManagementScope scope, bool addRoot = false, int timeoutMinutes = 15)
        {
            var queryScope = addRoot ? new ManagementScope("\\\\" + scope.Path.Server + "\\root", scope.Options) : scope;
            using (var searcher = new ManagementObjectSearcher(queryScope, new ObjectQuery(query)))
            {
                searcher.Options.ReturnImmediately = true;
                searcher.Options.Rewindable = false;
                searcher.Options.Timeout = TimeSpan.FromMinutes(timeoutMinutes);
                return searcher.Get();
            }
        }

        /// <summary>
        /// Each object of the collection as its property values by property name; the objects are
        /// disposed as they are read.
        /// </summary>
        public static List<Dictionary<string, object>> ManagementObjectToDictionary(ManagementObjectCollection collection)
        {
            var result = new List<Dictionary<string, object>>();
            foreach (ManagementBaseObject item in collection)
            {
                using (item)
                {
                    var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    foreach (PropertyData property in item.Properties)
                    {
                        values[property.Name] = property.Value;
                    }

                    result.Add(values);
                }
            }

            return result;
        }

        /// <summary>
        /// A WMI (DMTF) date such as 20240131123000.000000+060 as a local DateTime; DBNull when the
        /// text is no such date.
        /// </summary>
        public static object WmiDateToDate(string dmtfDate)
        {
            if (string.IsNullOrWhiteSpace(dmtfDate))
            {
                return DBNull.Value;
            }

            try
            {
                return ManagementDateTimeConverter.ToDateTime(dmtfDate.Trim());
            }
            catch (ArgumentOutOfRangeException)
            {
                return DBNull.Value;
            }
            catch (FormatException)
            {
                return DBNull.Value;
            }
        }

        /// <summary>The Name of a Win32_GroupUser GroupComponent path.</summary>
        public static string GetGroupName(string groupComponent)
        {
            return KeyValue(groupComponent, "Name");
        }

        /// <summary>The Domain of a Win32_GroupUser PartComponent path.</summary>
        public static string GetDomainName(string partComponent)
        {
            return KeyValue(partComponent, "Domain");
        }

        /// <summary>The Name of a Win32_GroupUser PartComponent path.</summary>
        public static string GetUsername(string partComponent)
        {
            return KeyValue(partComponent, "Name");
        }

        /// <summary>
        /// The kind of member a PartComponent path points to: its class without "Win32_"
        /// ("UserAccount", "Group", "SystemAccount").
        /// </summary>
        public static string GetAccountType(string partComponent)
        {
            var match = Regex.Match(partComponent ?? string.Empty, ":(?:Win32_)?(?<class>\\w+)\\.");
            return match.Success ? match.Groups["class"].Value : string.Empty;
        }

        private static string KeyValue(string path, string key)
        {
            foreach (Match match in PathKey.Matches(path ?? string.Empty))
            {
                if (string.Equals(match.Groups["key"].Value, key, StringComparison.OrdinalIgnoreCase))
                {
                    return match.Groups["value"].Value.Replace("\\\\", "\\").Replace("\\\"", "\"");
                }
            }

            return string.Empty;
        }
    }
}
