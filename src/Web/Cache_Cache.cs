/*
 * Base class of the Cache master page: on every load it sends the user to default.aspx under the
 * path prefix unless the ShowHiddenCache app setting is "1".
 */
using System;
using System.Configuration;
using LS;

public class Cache_Cache : System.Web.UI.MasterPage
{
    protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing setting reads as null, which is not "1", so it also redirects.
        if (ConfigurationManager.AppSettings["ShowHiddenCache"] != "1")
        {
            System.Web.HttpContext.Current.Response.Redirect(General.PathPrefix() + "default.aspx");
        }
    }
}
