/*
 * Checks that the user holds the settings-edit permission, then loads the helpdesk email setup
 * into public fields for the page to read. The loaded data covers email accounts, the setup row,
 * filters, templates, rules, automatic-closing rules and scan servers. It also offers a helper
 * that turns a boolean string into a checkbox attribute.
 */
using LS.Models.Helpdesk;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Profile;
using System.Web.SessionState;

public class configuration_HelpdeskSetup_Default : LS.NoViewStatePage, IReadOnlySessionState, IRequiresSessionState
{
    public DataTable DsEmailAccounts;
    public DataRow DsSetup;
    public DataTable DsFilters;
    public Dictionary<int, EmailTemplate> DsTemplates;
    public DataTable DsRules;
    public Dictionary<int, AutomaticClosingRule> DsAutomaticClose;
    public DataTable scanservers;
    /// <summary>
    /// Stays false until Page_Load fills it through the load call.
    /// </summary>
    public bool hasherror = false;

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The role check runs before any data is loaded.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EDIT_SETTINGS);
        LS.WS.HelpdeskEmail.Load(out this.DsEmailAccounts, out this.DsSetup, out this.DsFilters, out this.DsTemplates, out this.DsRules, out this.DsAutomaticClose, out this.scanservers, out this.hasherror);
    }

    public string ConvertChecked(string s)
    {
        // bool.Parse throws on null or on text other than "True" or "False" in any letter case, so
        // "1" fails. For example, "true" gives the checked attribute and "False" gives an empty
        // string.
        bool isChecked = bool.Parse(s);
        if (isChecked) { return "checked='checked'"; }
        return "";
    }
}
