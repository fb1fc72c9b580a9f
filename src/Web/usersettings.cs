using System;
using System.Data;
using LS;

/// <summary>
/// The rest of ~/usersettings.aspx, the user's settings popup: the values its form shows (date
/// format, language, the agent's e-mail settings) and the user it is for.
/// </summary>
public partial class usersettings
{
    /// <summary>
    /// The web console user (usersettings.aspx.cs calls User.SetDateFormat and the like).
    /// </summary>
    protected new LS.User User
    {
        get { return LS.User.Current(); }
    }

    public string dateformat = "";
    public LS.Enums.Language language;

    /// <summary>
    /// The agent's e-mail settings (agentconfiguration), one row.
    /// </summary>
    public DataTable agconf = new DataTable();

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
        agconf = DB.ExecuteDataset("SELECT TOP 1 emailoncreation, emailonassigned, emailonstatechange, emailonteamchange, emailonmyupdate, emailonagentupdate, emailonclientupdate, shortcuts FROM agentconfiguration");
    }
}
