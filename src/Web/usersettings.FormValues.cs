using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS;

/// <summary>
/// The rest of ~/usersettings.aspx, the user's settings popup: the values its form shows (date
/// format, language, the agent's e-mail settings) and the user it is for.
/// </summary>
public partial class usersettings
{
    /// <summary>
    /// The web console user (usersettings.cs calls User.SetDateFormat and the like).
    /// </summary>
    protected new LS.User User
    {
        get { return LS.User.Current(); }
    }

    /// <summary>
    /// The dashboards' layout choice (action savetemplate: tabID, template) is stored as the tab's
    /// TemplateID (WidgetHandler.SaveTemplate), which the dashboard reads; the page answers nothing.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        if (Request["action"] == "savetemplate")
        {
            LS.WS.WidgetHandler.SaveTemplate(Context);
            Response.End();
            return;
        }
        base.OnLoad(e);
    }

    public string dateformat = "";
    public LS.Enums.Language language;

    /// <summary>
    /// The agent's e-mail settings (agentconfiguration), one row.
    /// </summary>
    public DataTable agconf = new DataTable();

    /// <summary>
    /// The helpdesk's settings (htblSystemSettings), one row.
    /// </summary>
    public DataTable hdSettings = new DataTable();

    /// <summary>
    /// The template types (htbltemplates.templatetypeid) that have templates, with their count.
    /// </summary>
    public Dictionary<int, int> templatetypes = new Dictionary<int, int>();

    /// <summary>
    /// Fills the form from the user's settings: a date format that is not one of the accepted
    /// ones shows as the user's current format.
    /// </summary>
    private void CleanUp(ref string format)
    {
        LS.User user = LS.User.Current();
        if (string.IsNullOrEmpty(format) || !user.AcceptedDateFormats.ContainsKey(format))
        {
            format = user.DateFormat;
        }
        language = user.Lang;
        webusername = user.Displayname;
        agconf = DB.ExecuteDataset("SELECT TOP 1 emailoncreation, emailonassigned, emailonstatechange, emailonteamchange, emailonmyupdate, emailonagentupdate, emailonclientupdate, shortcuts FROM agentconfiguration WHERE agentid = @agentid OR agentid IS NULL ORDER BY agentid DESC", DB.NewDBParameter("@agentid", user.AgentId));
        hdSettings = Application["hdsetup"] as DataTable ?? DB.ExecuteDataset("SELECT * FROM htblSystemSettings");
        templatetypes = LS.Controllers.Helpdesk.TemplateController.GetCachedTemplates().Values.GroupBy(t => t.TemplateTypeID).ToDictionary(g => g.Key, g => g.Count());
    }
}
