/*
 * Code-behind for the monthly-tickets widget's settings form. Page_Load redirects users who are
 * not agents, translates the save button, and fills the chart-type list with three options. It
 * then passes the form, the data table, the year range, the title, both lists and elementtype by
 * reference to LS.Widgets.MonthlyTickets.Load. Because the options are added before the call, Load
 * sees a complete type list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models;

public class Widgets_MonthlyTickets : LS.BaseControl, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected DropDownList monthwidgettype;
    protected DropDownList monthwidgetyear;
    protected Button save;
    protected HtmlForm WidgetForm;
    public DataTable data = new DataTable();
    /// <summary>
    /// These are defaults only: minyear and year are passed by ref to Load, which may overwrite
    /// them. year starts as the server's current year when the control is created.
    /// </summary>
    public int minyear = 2014;
    public int year = DateTime.Now.Year;
    public string title = "";
    public string elementtype = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Non-agents are redirected before any list is filled or any data is loaded.
        LS.User.Current().CheckAgentRedirect();
        save.Text = Tr.Do("Save Settings", Tr.TranslationEncoding.None);
        // The three options are appended on every load, and their display text is translated with
        // no encoding applied.
        monthwidgettype.Items.Add(new ListItem(Tr.Do("Ticket Priority", Tr.TranslationEncoding.None), "2"));
        monthwidgettype.Items.Add(new ListItem(Tr.Do("Ticket Type", Tr.TranslationEncoding.None), "3"));
        monthwidgettype.Items.Add(new ListItem(Tr.Do("Ticket Source", Tr.TranslationEncoding.None), "4"));
        // Runs after the type options exist, so Load can read or select among them.
        LS.Widgets.MonthlyTickets.Load(sender, e, ref WidgetForm, ref data, ref minyear, ref year, ref title, ref monthwidgettype, ref monthwidgetyear, ref elementtype);
    }
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
}
