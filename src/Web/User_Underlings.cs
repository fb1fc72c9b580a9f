/*
 * Code-behind for the Direct Reports sub page: on load it reads the user's domain and name from
 * the request and fills Underlings, which the page markup then renders.
 */
using System;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using LS.Root;
using System.Data.SqlClient;

public class User_Underlings : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{

    public DataTable Underlings;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Underlings stays null unless both values are non-empty; the markup checks for null and then
    /// writes nothing.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        var domainName = Request["userdomain"];
        var userName = Request["username"];
        if (!String.IsNullOrEmpty(domainName) && !String.IsNullOrEmpty(userName))
        {
            var activeDirectoryController = new LS.Controllers.ActiveDirectoryController(new LS.DAL.ActiveDirectoryRepository());
            this.Underlings = activeDirectoryController.GetUnderlings(domainName, userName);
        }
    }
}
