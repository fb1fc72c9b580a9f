using System.Collections.Generic;
using System.Data;
using System.Web;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;

namespace LS.WS
{
    /// <summary>
    /// The data of the helpdesk e-mail setup page.
    /// </summary>
    public static class HelpdeskEmail
    {
        public static void Load(out DataTable emailAccounts, out DataRow setup, out DataTable filters, out Dictionary<int, EmailTemplate> templates, out DataTable rules, out Dictionary<int, AutomaticClosingRule> automaticClose, out DataTable scanservers, out bool hasherror)
        {
            emailAccounts = DB.ExecuteDataset("SELECT * FROM htblemailaccounts");
            DataTable hdsetup = HttpContext.Current.Application["hdsetup"] as DataTable;
            setup = hdsetup != null && hdsetup.Rows.Count > 0 ? hdsetup.Rows[0] : null;
            filters = DB.ExecuteDataset("SELECT * FROM htblemailfilters");
            templates = EmailTemplateController.GetClonedCachedEmailTemplates();
            rules = DB.ExecuteDataset("SELECT * FROM htblspecialrules");
            automaticClose = AutomaticClosingRuleController.GetClonedCachedAutomaticClosingRules();
            scanservers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            hasherror = emailAccounts.HasErrors || filters.HasErrors || rules.HasErrors;
        }
    }
}
