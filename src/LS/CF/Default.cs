using System;
using System.Data;
using System.Linq;
using LS.Controllers;
using LS.DAL;
using LS.Enums;

namespace LS.CF
{
    /// <summary>
    /// The licence page: the licence's edition, state and end date, the scanning servers with
    /// their versions, the helpdesk agents in use and the agent trial. Agent licence keys,
    /// standard licences and API keys are read from the licence, which holds none until a key
    /// has been verified, so those lists are empty.
    /// </summary>
    public static class Default
    {
        public static void Load(ref DataTable dsservices, ref LicenseType licenseEdition, ref LicenseStatus licenseStatus, ref string serviceversion,
            ref string validuntil, ref string webversion, ref bool updates, ref DataTable agentlicenses, ref DataTable standardlicense,
            ref bool standardused, ref DataTable apikeys, ref int activeagents, ref bool agenttrial, ref string agenttrialvalidto, ref int trialleft)
        {
            var license = (License)CacheController.GetFromCache(CacheItem.License);
            dsservices = DB.ExecuteDataset("SELECT Servername AS servername, Version AS version FROM tsysASServers ORDER BY Servername");
            licenseEdition = license.Edition;
            licenseStatus = license.Status;
            validuntil = license.Validto == default(DateTime) ? "" : license.Validto.ToString(User.Current().DateFormat);
            webversion = General.GetWebversion();
            serviceversion = dsservices.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["version"])).Where(v => v != "")
                .OrderByDescending(v => v, System.Collections.Generic.Comparer<string>.Create((a, b) => General.CompareVersions(a, b))).FirstOrDefault() ?? "";
            // The web console and the scanning service are updated together; a service on
            // another version than this console means an update is pending.
            updates = serviceversion != "" && General.CompareVersions(serviceversion, webversion) != 0;

            agentlicenses = new DataTable();
            foreach (string column in new[] { "licenseid", "agentlicensequantity", "agentvalidto", "agentlicensestatus", "agentorderreference", "agentOrderedby", "assigned" })
            {
                agentlicenses.Columns.Add(column);
            }
            standardlicense = agentlicenses.Clone();
            standardused = false;
            apikeys = new DataTable();
            object agents = DB.ExecuteScalar("SELECT COUNT(1) FROM htblagents WHERE active = 1");
            activeagents = agents == null ? 0 : Convert.ToInt32(agents);
            agenttrial = license.AgentTrial;
            agenttrialvalidto = license.AgentTrialValidTo == default(DateTime) ? "" : license.AgentTrialValidTo.ToString(User.Current().DateFormat);
            trialleft = license.Edition == LicenseType.Trial && license.Validto > DateTime.Now ? (license.Validto - DateTime.Now).Days : 0;
            User.Current().SessionObjects["assetcount"] = new AssetRepository().GetAssetCount();
        }
    }
}
