/*
 * Runs the SystemSettingsEdit permission check for the current user before UserActions.Load runs.
 */
using System;
using LS;

public partial class UserActions : NoViewStatePage {
    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SystemSettingsEdit);
        LS.WS.UserActions.Load();
    }
}
