/*
 * Backs the Active-X form page. It holds the form's controls, which the derived page fills while
 * building its tree. Page_Load checks the ManageSoftware permission, then hands off to
 * LS.CF.ActiveX_ActivexActions.Load.
 */
using System;
using System.Web.UI.WebControls;

public class software_ActiveX_ActivexActions : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// These fields are set by the derived page's build methods during FrameworkInitialize.
    /// </summary>
    protected TextBox guid;
    protected TextBox remark;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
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
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageSoftware);
            LS.CF.ActiveX_ActivexActions.Load(sender, e);
        }
}
