/*
 * Code-behind for the dashboard widget's settings form. Page_Load hands the form, the page
 * selector, the pages and reports tables and AlertReportRefresh by reference to
 * LS.Widgets.DashBoard.Load, and then sets the translated save-button label. Unlike the other
 * widgets, this Page_Load makes no permission check of its own.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Models;
using LS.Models.Helpdesk;

public class DashBoard : LS.BaseControl, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    public int AlertReportRefresh = 0;
    protected DropDownList SelectPage;
    protected Button save;
    protected HtmlForm WidgetForm;
    /// <summary>
    /// Starts as an empty table, so it is never null unless Load assigns null through its ref
    /// parameter.
    /// </summary>
    public DataTable dspages = new DataTable();
    public DataTable dsreports = new DataTable();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Passed by ref, so Load may replace the tables, the selector and the refresh value it
        // receives.
        LS.Widgets.DashBoard.Load(sender, e, ref WidgetForm, ref SelectPage, ref dspages, ref dsreports, ref AlertReportRefresh);
        save.Text = Tr.Do("Save Settings", Tr.TranslationEncoding.None);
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
