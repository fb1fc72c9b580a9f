/*
 * Abandons the session on load, so session state is discarded once this request ends and the next
 * request starts with a new session. Typed profile and application accessors are also provided.
 */
using System.Web.UI;
using Newtonsoft.Json;
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using LS;

public partial class InvalidCertificate : System.Web.UI.Page
{
    #region web form
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        Session.Abandon();
    }
}
