/*
 * Backs AuthorActions.aspx. Page_Load checks the ManageSoftware permission, then passes its sender
 * and arguments to LS.CF.AuthorActions.Load. The properties only cast the request context's
 * profile and application object.
 */
using System;

using LS;

public class software_Authorization_AuthorActions : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ManageSoftware);
        LS.CF.AuthorActions.Load(sender, e);
    }
}
