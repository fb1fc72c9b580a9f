/*
 * Checks that the current user has the Configure_web_users permission and then passes loading to
 * CF.WebUserActions.Load.
 */
using System;


using LS;
using LS.Enums;

public partial class configuration_WebUsers_WebUserActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configure_web_users);
        CF.WebUserActions.Load(sender, e);
    }
}
