using System;
using System.Collections.Generic;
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
            Dictionary<string, CredentialMapping> mappings = Controllers.CredentialMappingsController.GetClonedCachedCredentialMappings();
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
