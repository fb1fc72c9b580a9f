using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Extensions;
using LS.Models;

namespace LS.CF
{
    /// <summary>
    /// The credential mappings list: the credentials of each domain or workgroup in priority
    /// order (DomainCredentialsView) and of each IP range (tsysCredentialSettings), filtered by
    /// the request's mappingtypefilter and mappingfilter, sorted by mappingssort (2 type, 3
    /// mapped to) and mappingsorder.
    /// </summary>
    public static class CredentialsMappings
    {
        public static void Load(object sender, EventArgs e, ref Tuple<int, Dictionary<string, CredentialMapping>> credentialMappings)
        {
            User.Current().CheckRoleRedirect(Permission.ManageCredentials);
            HttpRequest request = HttpContext.Current.Request;
            DataTable rows = DB.ExecuteDataset(@"SELECT v.ScanTargetId, v.DomainName, v.CredentialId, v.IsWorkgroup, v.Priority, c.Credname, c.Credtype
FROM DomainCredentialsView v INNER JOIN tsysCredentials c ON c.CredID = v.CredentialId ORDER BY v.DomainName, v.Priority");
            var mappings = new Dictionary<string, CredentialMapping>();
            foreach (DataRow row in rows.Rows)
            {
                Add(mappings, CredentialMappingType.Domain, row["ScanTargetId"].ToString(), row["DomainName"].ToString(), row);
            }
            // The IP ranges' credentials (tsysCredentialSettings), which the scanning service tries
            // on the range's addresses.
            rows = DB.ExecuteDataset(@"SELECT s.IPRangeID, r.Ipstart, r.Ipend, s.CredentialID AS CredentialId, NULL AS Priority, c.Credname, c.Credtype
FROM tsysCredentialSettings s INNER JOIN tsysIPScanRanges r ON r.IprangeID = s.IPRangeID INNER JOIN tsysCredentials c ON c.CredID = s.CredentialID ORDER BY r.Ipstart");
            foreach (DataRow row in rows.Rows)
            {
                Add(mappings, CredentialMappingType.IpRange, row["IPRangeID"].ToString(), row["Ipstart"] + " - " + row["Ipend"], row);
            }
            IEnumerable<KeyValuePair<string, CredentialMapping>> result = mappings;
            int type;
            if (int.TryParse(request["mappingtypefilter"], out type) && type > 0)
            {
                result = result.Where(m => (int)m.Value.Type == type);
            }
            string filter = request["mappingfilter"];
            if (!string.IsNullOrEmpty(filter))
            {
                result = result.Where(m => m.Value.Mapping.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            bool descending = string.Equals(request["mappingsorder"], "desc", StringComparison.OrdinalIgnoreCase);
            Func<KeyValuePair<string, CredentialMapping>, string> sortKey = request["mappingssort"] == "2" ? (Func<KeyValuePair<string, CredentialMapping>, string>)(m => m.Value.Type.GetDescription()) : m => m.Value.Mapping;
            result = descending ? result.OrderByDescending(sortKey) : result.OrderBy(sortKey);
            var list = result.ToList();
            credentialMappings = Tuple.Create(list.Count, list.ToDictionary(m => m.Key, m => m.Value));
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
