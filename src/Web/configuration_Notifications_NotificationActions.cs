/*
 * Runs the current user's SystemConfiguration role check on each page load, then calls
 * LS.CF.NotificationOptions.LoadActions.
 */
using System;
using System.Web.UI;

public partial class configuration_Notifications_NotificationActions : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SystemConfiguration);
        LS.CF.NotificationOptions.LoadActions();
    }
}
