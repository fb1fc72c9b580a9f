/*
 * Checks website access when the page loads and then sets the session key "browser" to "2". Typed
 * Profile and ApplicationInstance accessors cast the current context's profile and application
 * objects.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.Models;
using Newtonsoft.Json;
using LS;

public partial class BrowserUpgrade : LS.NoViewStatePage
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
        General.CheckWebsiteAccess(); 
        Session["browser"] = "2";
    }
}
