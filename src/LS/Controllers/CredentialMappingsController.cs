using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Extensions;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// The credential mappings of the domain scanning targets (DomainCredentialsView), of the
    /// IP ranges (tsysCredentialSettings), of single IP addresses (UniqueIPCredential) and Windows
    /// computers (UniqueWindowsCredential) and of the cloud scanning targets (where
    /// ScanningTargetRepository maps them), keyed by "type|target id", with their credentials in
    /// priority order. The web console keeps no cache of them: they are read on each call.
    /// </summary>
    public static class CredentialMappingsController
    {
        public static Dictionary<string, CredentialMapping> GetClonedCachedCredentialMappings()
        {
            DataTable rows = DB.ExecuteDataset(@"SELECT v.ScanTargetId, v.DomainName, v.CredentialId, v.IsWorkgroup, v.Priority, c.Credname, c.Credtype
FROM DomainCredentialsView v INNER JOIN tsysCredentials c ON c.CredID = v.CredentialId ORDER BY v.DomainName, v.Priority");
            var mappings = new Dictionary<string, CredentialMapping>();
            foreach (DataRow row in rows.Rows)
            {
                Add(mappings, CredentialMappingType.Domain, row["ScanTargetId"].ToString(), row["DomainName"].ToString(), row);
            }
            // The IP ranges' credentials (tsysCredentialSettings), which the scanning service tries
            // on the range's addresses.
            rows = DB.ExecuteDataset(@"SELECT s.IPRangeID, r.Ipstart, r.Ipend, s.CredentialID AS CredentialId, s.Priority, c.Credname, c.Credtype
FROM tsysCredentialSettings s INNER JOIN tsysIPScanRanges r ON r.IprangeID = s.IPRangeID INNER JOIN tsysCredentials c ON c.CredID = s.CredentialID ORDER BY r.Ipstart, s.Priority");
            foreach (DataRow row in rows.Rows)
            {
                Add(mappings, CredentialMappingType.IpRange, row["IPRangeID"].ToString(), row["Ipstart"] + " - " + row["Ipend"], row);
            }
            // The credentials of single IP addresses and Windows computers ("Domain\Computername"), named by them.
            rows = DB.ExecuteDataset(@"SELECT m.IpAddress AS Target, m.CredId AS CredentialId, m.Priority, c.Credname, c.Credtype
FROM UniqueIPCredential m INNER JOIN tsysCredentials c ON c.CredID = m.CredId ORDER BY m.IpAddress, m.Priority");
            foreach (DataRow row in rows.Rows)
            {
                Add(mappings, CredentialMappingType.IpAddress, row["Target"].ToString(), row["Target"].ToString(), row);
            }
            rows = DB.ExecuteDataset(@"SELECT m.AssetUnique AS Target, m.CredId AS CredentialId, NULL AS Priority, c.Credname, c.Credtype
FROM UniqueWindowsCredential m INNER JOIN tsysCredentials c ON c.CredID = m.CredId ORDER BY m.AssetUnique");
            foreach (DataRow row in rows.Rows)
            {
                Add(mappings, CredentialMappingType.WindowsComputer, row["Target"].ToString(), row["Target"].ToString(), row);
            }
            var cloud = new[]
            {
                Tuple.Create(CredentialMappingType.AwsRegion, ScanningTargetRepository.AwsRegions), Tuple.Create(CredentialMappingType.Azure, ScanningTargetRepository.Azure),
                Tuple.Create(CredentialMappingType.Office365, ScanningTargetRepository.Office365), Tuple.Create(CredentialMappingType.Intune, ScanningTargetRepository.Intune),
                Tuple.Create(CredentialMappingType.ChromeOs, ScanningTargetRepository.ChromeOs), Tuple.Create(CredentialMappingType.AirWatch, ScanningTargetRepository.AirWatch),
                Tuple.Create(CredentialMappingType.Sccm, ScanningTargetRepository.Sccm)
            };
            foreach (var kind in cloud)
            {
                DataTable targets = kind.Item2.GetTargets("");
                foreach (DataRow row in kind.Item2.GetCredentials().Rows)
                {
                    DataRow target = targets.Select("Id = " + row["TargetId"]).FirstOrDefault();
                    if (target != null)
                    {
                        Add(mappings, kind.Item1, row["TargetId"].ToString(), (targets.Columns.Contains("Name") ? target["Name"] : target["Description"]).ToString(), row);
                    }
                }
            }
            return mappings;
        }

        /// <summary>
        /// Adds a credential row (CredentialId, Priority, Credname, Credtype) to the mapping of
        /// the target it is mapped to.
        /// </summary>
        private static void Add(Dictionary<string, CredentialMapping> mappings, CredentialMappingType type, string itemId, string target, DataRow row)
        {
            string key = type + "|" + itemId;
            CredentialMapping mapping;
            if (!mappings.TryGetValue(key, out mapping))
            {
                mapping = new CredentialMapping { ItemID = itemId, Type = type, Mapping = target };
                mappings[key] = mapping;
            }
            int priority = row["Priority"] == DBNull.Value ? mapping.Credentials.Count : Convert.ToInt32(row["Priority"]);
            while (mapping.Credentials.ContainsKey(priority))
            {
                priority++;
            }
            mapping.Credentials[priority] = new MappedCredential
            {
                CredID = Convert.ToInt32(row["CredentialId"]),
                Name = row["Credname"].ToString(),
                Icon = row["Credtype"] == DBNull.Value ? "" : ((CredentialType)Convert.ToInt32(row["Credtype"])).GetIcon()
            };
        }
    }
}
