/*
 * Checks the configuration permission before handing the rest of page loading to
 * HelpdeskLookActions.Load.
 */
using LS;
using System;
using System.Web.UI;

public partial class configuration_HelpdeskLook_HelpdeskLookActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);

        LS.CF.HelpdeskLookActions.Load();
    }
}
