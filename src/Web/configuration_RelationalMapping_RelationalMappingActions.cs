/*
 * Checks the current user's role for the SystemSettings permission, then passes the page load,
 * with its sender and event arguments, to RelationalMappingActions.Load.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;
public partial class configuration_RelationalMapping_RelationalMappingActions : LS.NoViewStatePage
{
    protected TextBox name;
    protected TextBox reversename;
    protected TextBox icon10;
    protected TextBox icon16;
    protected HtmlForm Form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This check comes first, so the actions loader runs only after it returns.
        LS.User.Current().CheckRoleRedirect(Enums.Permission.SystemSettings);
        LS.CF.RelationalMappingActions.Load(sender, e);
    }
}
