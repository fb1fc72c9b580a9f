/*
 * Serves a user settings page, where the request's "action" parameter selects one of three paths:
 * "datelang" applies date, language, sorting, filter and week-start preferences through User
 * setters. "agentmails" stores the current agent's notification and shortcut flags in the
 * agentconfiguration table. Any other value only prepares page fields for display. Every response
 * is marked uncacheable.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using LS.WS;

public partial class usersettings : System.Web.UI.Page
{

    /// <summary>
    /// Current time converted by the TimeZone setting, which is read as a date string; computed
    /// once per page instance.
    /// </summary>
    public DateTime datetimenow = GeneralController.ConvertToLocal(DateTime.Now, LS.WS.DataActions.ConvertStringToDate(LS.WS.DataActions.GetSetting(LS.Enums.Setting.TimeZone)));
    public string webusername = "";

    protected void Page_Load(object sender, EventArgs e)
    {

        // These three headers together stop browsers from reusing an earlier copy, so each request
        // reaches the server.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // A missing or unknown action falls to the default branch, so a plain page load saves
        // nothing.
        switch (Request["action"])
        {
            case "datelang":
                DateLang();
                break;
            case "agentmails":
                UpdateAgentmails();
                break;
            default:
                BindSettings();
                break;
        }
    }

    private void BindSettings()
    {
        CleanUp(ref dateformat);

        // Prepends one space to whatever webusername holds; an empty value becomes " ".
        webusername = " " + webusername;
    }

    private void DateLang()
    {

        // Each setting is applied only when its parameter is present, so one request may change
        // any subset of them.
        if (Request["dateformat"] != null)
        {
            User.SetDateFormat(Request["dateformat"]);
            HttpCookie UserCookie = LS.General.GetUserCookie();
            // The date format is also kept in the user cookie for a year; re-adding the cookie
            // sends it back to the browser.
            UserCookie.Values["dateformat"] = Request["dateformat"];
            UserCookie.Expires = DateTime.Now.AddYears(1);
            HttpContext.Current.Response.Cookies.Add(UserCookie);
        }

        if (Request["language"] != null)
        {
            uint langid;
            // Language is saved only if it parses as an unsigned integer; "12" is stored, while
            // "-1" or "en" is ignored.
            if (UInt32.TryParse(Request["language"], out langid))
                User.SetLanguage(langid.ToString());
        }

        if (Request["sortascending"] != null)
        {
            User.SetNoteSorting(Request["sortascending"]);
        }

        if (Request["ticketfilters"] != null)
        {
            User.SetDefaultFilters(Request["ticketfilters"]);
        }

        if (Request["ticketssort"] != null)
        {
            User.SetDefaultSorting(Request["ticketssort"]);
        }

        if (Request["firstdayoftheweek"] != null)
        {
            User.SetFirstDayOfWeek(Request["firstdayoftheweek"]);
        }

    }

    /// <summary>
    /// Inserts an agentconfiguration row for the current agent if none exists, then overwrites all
    /// eight flags at once. An absent flag becomes 0. A present one must read "true" or "false" in
    /// any case, or bool.Parse throws before the command runs.
    /// </summary>
    private void UpdateAgentmails() {

        DB.ExecuteNonQuery(string.Format("INSERT INTO agentconfiguration (agentid) SELECT @agentid WHERE NOT EXISTS (SELECT 1 FROM agentconfiguration WHERE agentid = @agentid); UPDATE agentconfiguration SET emailoncreation={0}, emailonassigned={1}, emailonstatechange = {2}, emailonteamchange = {3}, emailonmyupdate = {4}, emailonagentupdate = {5}, emailonclientupdate = {6}, shortcuts= {7} WHERE agentid = @agentid",
            bool.Parse(Request["emailoncreation"] == null ? "false" : Request["emailoncreation"]) ? 1 : 0,
            bool.Parse(Request["emailonassigned"] == null ? "false" : Request["emailonassigned"]) ? 1 : 0,
            bool.Parse(Request["emailonstatechange"] == null ? "false" : Request["emailonstatechange"]) ? 1 : 0,
            bool.Parse(Request["emailonteamchange"] == null ? "false" : Request["emailonteamchange"]) ? 1 : 0,
            bool.Parse(Request["emailonmyupdate"] == null ? "false" : Request["emailonmyupdate"]) ? 1 : 0,
            bool.Parse(Request["emailonagentupdate"] == null ? "false" : Request["emailonagentupdate"]) ? 1 : 0,
            bool.Parse(Request["emailonclientupdate"] == null ? "false" : Request["emailonclientupdate"]) ? 1 : 0,
            bool.Parse(Request["shortcuts"] == null ? "false" : Request["shortcuts"]) ? 1 : 0), DB.NewDBParameter("@agentid", LS.User.Current().AgentId));

    }

}
