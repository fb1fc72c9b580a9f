using System;
using System.Collections.Generic;
using System.Data;
using LS.Enums;
using LS.Extensions;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// The credential mappings of the domain scanning targets (DomainCredentialsView), keyed by
    /// "type|target id", with their credentials in priority order. The web console keeps no cache
    /// of them: they are read on each call.
    /// </summary>
    public static class CredentialMappingsController
    {
        public static Dictionary<string, CredentialMapping> GetClonedCachedCredentialMappings()
        {
            DataTable rows = DB.ExecuteDataset(@"SELECT v.ScanTargetId, v.DomainName, v.CredentialId, v.Priority, c.Credname, c.Credtype
FROM DomainCredentialsView v INNER JOIN tsysCredentials c ON c.CredID = v.CredentialId ORDER BY v.DomainName, v.Priority");
            var mappings = new Dictionary<string, CredentialMapping>();
            foreach (DataRow row in rows.Rows)
            {
                string key = CredentialMappingType.Domain + "|" + row["ScanTargetId"];
                CredentialMapping mapping;
                if (!mappings.TryGetValue(key, out mapping))
                {
                    mapping = new CredentialMapping { ItemID = row["ScanTargetId"].ToString(), Type = CredentialMappingType.Domain, Mapping = row["DomainName"].ToString() };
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
            return mappings;
        }
    }
}
