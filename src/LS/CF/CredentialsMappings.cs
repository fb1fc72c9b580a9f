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
    /// order (DomainCredentialsView), filtered by the request's mappingtypefilter and
    /// mappingfilter, sorted by mappingssort (2 type, 3 mapped to) and mappingsorder.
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
    }
}
