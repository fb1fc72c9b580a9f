/*
 * Drives a helpdesk report widget. On load it sets the translated save caption and calls
 * CheckAgentRedirect on the current user. It then passes the form controls and every state field
 * by reference to LS.Widgets.HelpdeskReport.Load, so that method can both read and assign them.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.SessionState;
using LS;

public partial class Widgets_HelpdeskReport : LS.BaseControl, IReadOnlySessionState, IRequiresSessionState
{
    public string errormessage = "";
    public bool hasassetid;
    public bool hasthestate;
    public string height;
    public int top;
    public int count;
    public string title;
    public DataTable result;
    public DataTable dschanges;

    /// <summary>
    /// Controls bound from the markup. Passing them by reference lets the loader read or replace
    /// them.
    /// </summary>
    protected DropDownList report;
    protected TextBox txtheight;
    protected TextBox txtTop;
    protected Button save;
    protected HtmlForm WidgetForm;

    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        save.Text = LS.Tr.Do("Save Settings");

        LS.User.Current().CheckAgentRedirect();
        LS.Widgets.HelpdeskReport.Load(sender, e, 
            ref WidgetForm,
            ref count,
            ref dschanges,
            ref errormessage,
            ref hasassetid,
            ref hasthestate,
            ref height,
            ref result,
            ref title,
            ref report,
            ref txtheight,
            ref txtTop,
            ref top
        );
    }
}
