/*
 * Handles loads of a helpdesk setup page by running an Admin permission check on the current user,
 * then passing the load event to CF.HelpdeskSetupActions.Load.
 */
using System;
using System.Security.Cryptography;
using System.Web;
using System.Web.Profile;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using LS;

public partial class configuration_HelpdeskSetup_HelpdeskSetupActions : LS.NoViewStatePage
{

    /// <summary>
    /// Direct cast of the context profile, so a profile of another type throws
    /// InvalidCastException.
    /// </summary>
    protected DefaultProfile Profile
    {
        get
        { return (DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The Admin check runs before the setup handler is called.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Admin);
        CF.HelpdeskSetupActions.Load(sender, e);        
    }
}
