using System;
using System.Data;
using System.Web.UI.HtmlControls;
using LS;
using LS.Widgets;

/// <summary>
/// Base of the SLA widget (~/Widgets/Unresolved.aspx): the open tickets whose initial response
/// or resolution is due under their SLA, soonest first. The widget's settings choose which of
/// the two deadlines are shown (at least one) and the list's height.
/// </summary>
public class LsPage : LS.BaseControl
{
    private const string TicketQuery = @"SELECT htblticket.ticketid, htblticket.subject, htblticket.resolvecalc, htblticket.slaname, GETDATE() AS datenow,
    CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial ELSE htblticket.slaresolved END AS slatime
FROM htblticket
WHERE htblticket.slaname IS NOT NULL AND htblticket.slaname <> '' AND htblticket.ticketstateid <> 1
    AND ((htblticket.resolvecalc = 0 AND @initial = 1) OR (htblticket.resolvecalc <> 0 AND @resolved = 1))
    AND CASE WHEN htblticket.resolvecalc = 0 THEN htblticket.slainitial ELSE htblticket.slaresolved END IS NOT NULL
ORDER BY slatime";

    public string title = "";
    public DataTable tickets = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckAgentRedirect();
        title = Tr.Do("SLA", Tr.TranslationEncoding.JavaScript);
        var initial = (HtmlInputCheckBox)FindControl("initial");
        var resolved = (HtmlInputCheckBox)FindControl("resolved");
        var height = (HtmlInputText)FindControl("slawidgetheight");
        var form = (HtmlForm)FindControl("WidgetForm");
        if (form != null)
        {
            form.Action = FormAction;
        }
        WidgetSettings settings = WidgetSettings.ForRequest();
        if (IsPostBack)
        {
            settings.Set("initial", Request.Form["initial"] != null);
            settings.Set("resolved", Request.Form["resolved"] != null);
            settings.Set("height", Request.Form["slawidgetheight"] ?? "");
            settings.Save();
        }
        bool showInitial = settings.GetBool("initial", true);
        bool showResolved = settings.GetBool("resolved", true);
        if (!showInitial && !showResolved)
        {
            showInitial = showResolved = true;
        }
        if (initial != null)
        {
            initial.Checked = showInitial;
        }
        if (resolved != null)
        {
            resolved.Checked = showResolved;
        }
        if (height != null)
        {
            height.Value = settings.GetInt("height", 200).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        tickets = DB.ExecuteDataset(TicketQuery, DB.NewDBParameter("@initial", showInitial ? 1 : 0), DB.NewDBParameter("@resolved", showResolved ? 1 : 0));
    }
}
