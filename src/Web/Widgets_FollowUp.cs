/*
 * Code-behind for the follow-up widget. Page_Load requires an agent, then passes the form and its
 * state fields by reference to LS.Widgets.FollowUp.Load, which may replace any of them. It then
 * sets the save button's translated label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using LS;

public partial class Widgets_FollowUp : LS.BaseControl
{
#pragma warning disable 1591
    protected System.Web.UI.WebControls.Button save;
    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;
    public string title = "Follow ups";
    public int report = 1;
    public string options;
    public DataTable tickets;
    public int height;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckAgentRedirect();

        LS.Widgets.FollowUp.Load(sender, e, ref WidgetForm, ref title, ref options, ref tickets, ref height, ref report);

        save.Text = Tr.Do("Save Settings");
    }

    #pragma warning restore 1591
}
