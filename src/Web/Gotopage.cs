/*
 * Checks the current user's website access before handing page loading to Goto.Load.
 */
using System;
using LS;

public partial class Gotopage : NoViewStatePage {
    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckUserWebsiteAccess();
        LS.WS.Goto.Load(sender, e);
    }
}
